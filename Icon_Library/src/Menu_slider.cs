/*
 * Draws one menu row: a caption, a numeric readout and a draggable thumb that sets an integer
 * value. MenuType chooses the caption, the value range and the pixels per step. Pressing the thumb
 * records the screen cursor X and the current value. Moving the mouse turns the horizontal drag
 * into whole steps, clamps the result, moves the thumb and repaints the readout. Releasing the
 * mouse ends the drag and raises slider_Up. Hovering over any part of the row swaps the background
 * image and the caption colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Icon_Library
{
    public partial class Menu_slider : UserControl
    {
        /// <summary>
        /// Each lower-case alias has the same underlying value as its main name, so the switches
        /// below treat cl_offset exactly like Color, pt_offset like PictureTone_W, and so on.
        /// </summary>
        public enum MenuName { DarkLevel, BrightLevel,
                               PictureTone_W, PictureTone_R, PictureTone_G, PictureTone_B,
                               Contrast, Brightness, Color, Tint, LensAperture,
                               // names the screens use for the same items
                               dark_level = DarkLevel, bright_level = BrightLevel, cl_offset = Color,
                               pt_offset = PictureTone_W, RGaindown = LensAperture};

        /// <summary>
        /// Pixel distance from the thumb's centre position to either end of the track. Each item's
        /// range is spread over this distance.
        /// </summary>
        private const double SLIDER_PIXEL = 59.0;
        /// <summary>
        /// The thumb's x position for value 0 on symmetric ranges. For example, DarkLevel 7 gives
        /// 234 + (int)(7 × 8.43) = 293, and -7 gives 175.
        /// </summary>
        private const int ORIGIN_POINTX = 234;
        /// <summary>
        /// LensAperture's range runs from -15 to 0, so its value 0 sits here at the right end and
        /// negative values move the thumb left.
        /// </summary>
        private const int MAX_POINTX = 292;
        private const int MIN_POINTX = 175;

        MenuName menu_type;
        int sel_index;
        int slide_num;
        /// <summary>
        /// True only between MouseDown and MouseUp on the thumb, so moving the mouse without a
        /// press does nothing.
        /// </summary>
        bool slide_enable = false;

        int max_val;
        int min_val;
        double step;
        int origin_x = 0;
        int origin_y = 0;
        /// <summary>
        /// The value when the drag began. Each move is added to this value rather than to the
        /// running value, so steps do not pile up.
        /// </summary>
        int slide_num_click;

        public Menu_slider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each part of the row, and the row itself, has the same enter and leave pair. The
        /// highlight is cleared by the leave of the part the pointer exits and set again by the
        /// enter of the part it reaches.
        /// </summary>
        private void menu_name_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base_orange;
            menu_name.ForeColor = Color.DimGray;
        }

        private void menu_name_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base;
            menu_name.ForeColor = Color.Gainsboro;
        }

        private void slider_num_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base_orange; ;
            menu_name.ForeColor = Color.DimGray;
        }

        private void slider_num_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base;
            menu_name.ForeColor = Color.Gainsboro;
        }

        private void slider_base_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base_orange;
            menu_name.ForeColor = Color.DimGray;
        }

        private void slider_base_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base;
            menu_name.ForeColor = Color.Gainsboro;
        }

        private void Slider_top_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base_orange; ;
            menu_name.ForeColor = Color.DimGray;
        }

        private void Slider_top_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base;
            menu_name.ForeColor = Color.Gainsboro;
        }

        private void Menu_slider_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base_orange; ;
            menu_name.ForeColor = Color.DimGray;
        }

        private void Menu_slider_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base;
            menu_name.ForeColor = Color.Gainsboro;
        }

        public MenuName MenuType
        {
            get { return menu_type; }
            set 
            { 
                menu_type = value;          
            }
        }

        /// <summary>
        /// Stored and returned as it is; nothing in this class reads it.
        /// </summary>
        public int selectIndex
        {
            get { return sel_index; }
            set { sel_index = value; }
        }

        /// <summary>
        /// The caption is chosen from menu_type each time the label paints, not when MenuType is
        /// set. Values outside the listed names give an empty caption.
        /// </summary>
        private void menu_name_Paint(object sender, PaintEventArgs e)
        {
            switch (menu_type)
            {
                case MenuName.DarkLevel:
                    menu_name.Text = "Dark Level -W";
                    break;
                case MenuName.BrightLevel:
                    menu_name.Text = "Bright Level -W";
                    break;
                case MenuName.PictureTone_W:
                    menu_name.Text = "PictureTone -W";
                    break;
                case MenuName.PictureTone_R:
                    menu_name.Text = "PictureTone -R";
                    break;
                case MenuName.PictureTone_G:
                    menu_name.Text = "PictureTone -G";
                    break;
                case MenuName.PictureTone_B:
                    menu_name.Text = "PictureTone -B";
                    break;
                case MenuName.Contrast:
                    menu_name.Text = "Contrast";
                    break;
                case MenuName.Brightness:
                    menu_name.Text = "Brightness";
                    break;
                case MenuName.Color:
                    menu_name.Text = "Color";
                    break;
                case MenuName.Tint:
                    menu_name.Text = "Tint";
                    break;
                case MenuName.LensAperture:
                    menu_name.Text = "Aperture";
                    break;
                default:
                    menu_name.Text = "";
                    break;
            }
        }

        /// <summary>
        /// The setter neither clamps the value nor repaints. A new value appears when the readout
        /// and thumb next paint, and the thumb is placed from it then.
        /// </summary>
        public int sliderNum
        {
            get { return slide_num; }
            set { slide_num = value; }
        }

        /// <summary>
        /// Uses screen coordinates instead of e.X, because e.X is relative to the thumb, and the
        /// thumb moves during the drag.
        /// </summary>
        private void slider_top_MouseDown(object sender, MouseEventArgs e)
        {
            origin_x = Cursor.Position.X;
            origin_y = Cursor.Position.Y;
            slide_num_click = slide_num;
            slide_enable = true;
        }

        public event EventHandler slider_Up;

        /// <summary>
        /// Raised once per release with the thumb as sender. sliderNum then holds the final value.
        /// </summary>
        private void slider_top_MouseUp(object sender, MouseEventArgs e)
        {
            slide_enable = false;

            if (slider_Up != null)
            {
                slider_Up(sender, e);
            }
        }

        /// <summary>
        /// The range and step are reset on every move, so a change to MenuType takes effect during
        /// a drag. For example, a LensAperture drag of -24 pixels from value 0 gives 0 + (-24 / 7)
        /// = -3, and the thumb moves to 292 + (int)(-3 × 7.87) = 269.
        /// </summary>
        private void slider_top_MouseMove(object sender, MouseEventArgs e)
        {
            if (slide_enable == true)
            {
                int dif = 0;
                int sign_x = 0;
                int sign_y = 0;
                Point p = Cursor.Position;
                sign_x = Cursor.Position.X;
                sign_y = Cursor.Position.X;

                dif = sign_x - origin_x;

                switch (menu_type)
                {
                    case MenuName.DarkLevel:
                        max_val = 7;
                        min_val = -7;
                        step = SLIDER_PIXEL / 7.0;
                        break;
                    case MenuName.BrightLevel:
                        max_val = 7;
                        min_val = -7;
                        step = SLIDER_PIXEL / 7.0;
                        break;
                    case MenuName.PictureTone_W:
                        max_val = 16;
                        min_val = -16;
                        step = SLIDER_PIXEL / 16.0;
                        break;
                    case MenuName.PictureTone_R:
                        max_val = 16;
                        min_val = -16;
                        step = SLIDER_PIXEL / 16.0;
                        break;
                    case MenuName.PictureTone_G:
                        max_val = 16;
                        min_val = -16;
                        step = SLIDER_PIXEL / 16.0;
                        break;
                    case MenuName.PictureTone_B:
                        max_val = 16;
                        min_val = -16;
                        step = SLIDER_PIXEL / 16.0;
                        break;
                    case MenuName.Contrast:
                        max_val = 50;
                        min_val = -50;
                        step = SLIDER_PIXEL / 50.0;
                        break;
                    case MenuName.Brightness:
                        max_val = 50;
                        min_val = -50;
                        step = SLIDER_PIXEL / 50.0;
                        break;
                    case MenuName.Color:
                        max_val = 50;
                        min_val = -50;
                        step = SLIDER_PIXEL / 50.0;
                        break;
                    case MenuName.Tint:
                        max_val = 50;
                        min_val = -50;
                        step = SLIDER_PIXEL / 50.0;
                        break;
                    case MenuName.LensAperture:
                        max_val = 0;
                        min_val = -15;
                        step = SLIDER_PIXEL / 7.5;  
                        break;
                    default:
                        max_val = 0;
                        min_val = 0;
                        // An unlisted type gets a range of 0 to 0 with a large step, so dragging
                        // pins the value at 0.
                        step = 100;
                        break;
                }

                // (int)step truncates the step: 59/7 ≈ 8.43 gives 8, 59/16 ≈ 3.69 gives 3, 59/7.5
                // ≈ 7.87 gives 7, and 59/50 = 1.18 gives 1. The value follows the drag delta
                // divided by that, rounded toward zero. For example, a delta of 16 or 19 on
                // DarkLevel gives base + 2.
                if ((int)step != 0)
                {
                    slide_num = slide_num_click + (dif / (int)step);
                    if (slide_num > max_val)
                    {
                        slide_num = max_val;
                    }

                    if (slide_num < min_val)
                    {
                        slide_num = min_val;
                    }

                    if (menu_type == MenuName.LensAperture)
                    {
                        slider_top.Location = new Point(MAX_POINTX + (int)(slide_num * step), 4);
                    }
                    else
                    {
                        slider_top.Location = new Point(ORIGIN_POINTX + (int)(slide_num * step), 4);
                    }
                    // The readout is invalidated so its paint handler redraws the new number. The
                    // thumb is moved directly here.
                    slider_num.Invalidate();
                }
            }
        }

        /// <summary>
        /// The x offset roughly centres the text by sign and digit count. Two-digit positive values
        /// start at 4, single digits at 8, -1 to -9 at 5, and -10 or lower at 2 (for example -15).
        /// </summary>
        private void slider_num_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // A new font is made on each paint and disposed after drawing.
            Font font = new Font("Arial", 8, FontStyle.Bold);
            string str_num = string.Format("{0}", slide_num);
            int offset = 0;

            if (slide_num >= 10)
            {
                offset = 4;
            }
            else if (slide_num >= 0)
            {
                offset = 8;
            }
            else if (slide_num > -10)
            {
                offset = 5;
            }
            else
            {
                offset = 2;
            }

            g.DrawString(str_num, font, Brushes.DeepSkyBlue, (float)offset, 2.0f);

            font.Dispose();
        }

        /// <summary>
        /// Recomputes step without touching the range, then places the thumb from slide_num. This
        /// is how a value set through sliderNum becomes visible, with the same formula as the drag.
        /// </summary>
        private void slider_top_Paint(object sender, PaintEventArgs e)
        {   
            switch (menu_type)
            {
                case MenuName.DarkLevel:
                    step = SLIDER_PIXEL / 7.0;
                    break;
                case MenuName.BrightLevel:
                    step = SLIDER_PIXEL / 7.0;
                    break;
                case MenuName.PictureTone_W:
                    step = SLIDER_PIXEL / 16.0;
                    break;
                case MenuName.PictureTone_R:
                    step = SLIDER_PIXEL / 16.0;
                    break;
                case MenuName.PictureTone_G:
                    step = SLIDER_PIXEL / 16.0;
                    break;
                case MenuName.PictureTone_B:
                    step = SLIDER_PIXEL / 16.0;
                    break;
                case MenuName.Contrast:
                    step = SLIDER_PIXEL / 50.0;
                    break;
                case MenuName.Brightness:
                    step = SLIDER_PIXEL / 50.0;
                    break;
                case MenuName.Color:
                    step = SLIDER_PIXEL / 50.0;
                    break;
                case MenuName.Tint:
                    step = SLIDER_PIXEL / 50.0;
                    break;
                case MenuName.LensAperture:
                    step = SLIDER_PIXEL / 7.5;
                    break;
                default:
                    step = 100;
                    break;
            }

            if (menu_type == MenuName.LensAperture)
            {
                slider_top.Location = new Point(MAX_POINTX + (int)(slide_num * step), 4);
            }
            else
            {
                slider_top.Location = new Point(ORIGIN_POINTX + (int)(slide_num * step), 4);
            }
        }
    }
}
