/*
 * Builds a 320×25 menu row with a name label on the left and a picture-box value field on the
 * right. Hovering the row, the label or the field turns the row background to menu_base_orange and
 * the label text to DimGray; leaving restores menu_base and Gainsboro, and each change is then
 * passed on to onFocus or offFocus subscribers. The label text comes from MenuType and the field
 * text from WindowText, and both are read only while painting. Double-clicking the field raises
 * textBase_DClk.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Icon_Library
{
    public class Menu_text : UserControl
    {
        #region [ variable ] ####################################################
        /// <summary>
        /// Backing delegates for textBase_DClk, onFocus and offFocus. They stay null until a
        /// handler is added, which is why every call site checks for null first.
        /// </summary>
        private EventHandler doubleClick;
        private EventHandler mouseEnter;
        private EventHandler mouseLeave;

        /// <summary>
        /// menu_type chooses the label text and window_text is drawn into textBase. sel_index is
        /// only stored, and nothing in this class reads it.
        /// </summary>
        private MenuName menu_type;
        private int sel_index;
        private string window_text;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox textBase;
        private System.Windows.Forms.Label menu_name;
        #endregion

        #region [ Constructor ] #################################################
        public Menu_text()
        {
            InitializeComponent();
        }
        #endregion

        #region [ event Handler define ] ########################################
        /// <summary>
        /// All three enter handlers do the same thing, so hovering any part highlights the whole
        /// row. The sender passed on is whichever control raised the event, so subscribers may
        /// receive the label or the picture box instead of this control.
        /// </summary>
        private void Menu_text_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.menu_base_orange;
            menu_name.ForeColor = System.Drawing.Color.DimGray;
            if (mouseEnter != null)
                mouseEnter(sender, e);
        }

        /// <summary>
        /// Mirrors the enter handler: it restores the resting background and label color, then
        /// raises offFocus.
        /// </summary>
        private void Menu_text_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.menu_base;
            menu_name.ForeColor = System.Drawing.Color.Gainsboro;
            if (mouseLeave != null)
                mouseLeave(sender, e);
        }

        private void menu_name_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.menu_base_orange;
            menu_name.ForeColor = System.Drawing.Color.DimGray;
            if (mouseEnter != null)
                mouseEnter(sender, e);
        }

        private void menu_name_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.menu_base;
            menu_name.ForeColor = System.Drawing.Color.Gainsboro;
            if (mouseLeave != null)
                mouseLeave(sender, e);
        }

        private void textBase_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.menu_base_orange;
            menu_name.ForeColor = System.Drawing.Color.DimGray;
            if (mouseEnter != null)
                mouseEnter(sender, e);
        }

        private void textBase_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.menu_base;
            menu_name.ForeColor = System.Drawing.Color.Gainsboro;
            if (mouseLeave != null)
                mouseLeave(sender, e);
        }
        #endregion

        #region [ Method ] ######################################################
        /// <summary>
        /// Forwards only the value field's double-click. Double-clicks on the label or on the row
        /// background are not passed on.
        /// </summary>
        public event EventHandler textBase_DClk
        {
            add { doubleClick += value; }
            remove { doubleClick -= value; }
        }

        public event EventHandler changeText;
        
        /// <summary>
        /// onFocus and offFocus store their handlers in mouseEnter and mouseLeave, which the hover
        /// handlers call after the colors change.
        /// </summary>
        public event EventHandler onFocus
        {
            add { mouseEnter += value; }
            remove { mouseEnter -= value; }
        }
        public event EventHandler offFocus
        {
            add { mouseLeave += value; }
            remove { mouseLeave -= value; }
        }

        #endregion

        #region [ Event ] #######################################################
        /// <summary>
        /// Passes on the picture box as sender and the original MouseEventArgs unchanged, so a
        /// subscriber can cast e to read the button and position.
        /// </summary>
        private void textBase_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (doubleClick != null)
                doubleClick(sender, e);
        }

        /// <summary>
        /// The first twelve names take the values 0 to 11, and the later names are aliases of those
        /// values, so menu_name_Paint shows the aliased item's label. For example, ImagePatch
        /// equals ColorTemp and is shown as "Color Temp".
        /// </summary>
        public enum MenuName
        {
            PictureMode = 0,
            ColorProfile,
            ColorTemp,
            Gamma,
            LampPower,
            Filter,
            ColorManagement,
            ClearMotionDrive,
            ScreenAdjust,
            GammaTable,
            GammaCorrection,
            GammaCalibResult,
            // names the screens use for the same items
            pictureMode = PictureMode,
            PanelModel = ColorProfile,
            ImagePatch = ColorTemp,
            ImageFormat = Gamma,
            PointModel = LampPower,
            GammaMethod = Filter,
            PatternOption = ClearMotionDrive,
            Grating = GammaCalibResult,
        }

        /// <summary>
        /// The setter does not invalidate, so the label text changes only when menu_name next
        /// paints.
        /// </summary>
        public MenuName MenuType
        {
            get { return menu_type; }
            set
            {
                menu_type = value;
            }
        }

        public int selectIndex
        {
            get { return sel_index; }
            set { sel_index = value; }
        }

        /// <summary>
        /// Recomputes the label text on every label paint from menu_type. GammaTable shows "Gamma",
        /// the same as Gamma, and any value outside 0 to 11 falls to the default case and clears
        /// the text.
        /// </summary>
        private void menu_name_Paint(object sender, PaintEventArgs e)
        {
            switch (menu_type)
            {
                case MenuName.PictureMode:
                    menu_name.Text = "Picture Mode";
                    break;
                case MenuName.ColorProfile:
                    menu_name.Text = "Color Profile";
                    break;
                case MenuName.ColorTemp:
                    menu_name.Text = "Color Temp";
                    break;
                case MenuName.Gamma:
                    menu_name.Text = "Gamma";
                    break;
                case MenuName.LampPower:
                    menu_name.Text = "Lamp Power";
                    break;
                case MenuName.Filter:
                    menu_name.Text = "Filter";
                    break;
                case MenuName.ColorManagement:
                    menu_name.Text = "Color Management";
                    break;
                case MenuName.ClearMotionDrive:
                    menu_name.Text = "Clear Motion Drive";
                    break;
                case MenuName.ScreenAdjust:
                    menu_name.Text = "Screen Adjust";
                    break;
                case MenuName.GammaTable:
                    menu_name.Text = "Gamma";
                    break;
                case MenuName.GammaCorrection:
                    menu_name.Text = "Correction Value";
                    break;
                case MenuName.GammaCalibResult:
                    menu_name.Text = "Gamma Calib. Result";
                    break;
                default:
                    menu_name.Text = "";
                    break;
            }
        }


        /// <summary>
        /// Like MenuType, setting this does not repaint textBase, so the new text appears at the
        /// picture box's next paint.
        /// </summary>
        public string WindowText
        {
            get { return window_text; }
            set 
            { 
                window_text = value;               
            }
        }

        /// <summary>
        /// Draws WindowText in bold 10-point Arial, colored DeepSkyBlue, one pixel below the top of
        /// the picture box, with the left edge chosen from the string length.
        /// </summary>
        private void textBase_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Font font = new Font("Arial", 10, System.Drawing.FontStyle.Bold);
            int str_length;
            int x_point;
            int y_point = 1;
            if (window_text == null)
            {
                str_length = 0;
            }
            else
            {
                str_length = window_text.Length; 
            }

            // A null text counts as length 0. For lengths 1 to 14 the left edge is 75 minus 5
            // times the length, so 6 characters start at 75 − 30 = 45. Length 0 and any length
            // above 14 start at 0.
            switch (str_length)
            { 
                case 0:
                    x_point = 0;
                    break;
                case 1:
                    x_point = 70;
                    break;
                case 2:
                    x_point = 65;
                    break;
                case 3:
                    x_point = 60;
                    break;
                case 4:
                    x_point = 55;
                    break;
                case 5:
                    x_point = 50;
                    break;
                case 6:
                    x_point = 45;
                    break;
                case 7:
                    x_point = 40;
                    break;
                case 8:
                    x_point = 35;
                    break;
                case 9:
                    x_point = 30;
                    break;
                case 10:
                    x_point = 25;
                    break;
                case 11:
                    x_point = 20;
                    break;
                case 12:
                    x_point = 15;
                    break;
                case 13:
                    x_point = 10;
                    break;
                case 14:
                    x_point = 5;
                    break;
                default:
                    x_point = 0;
                    break;
            }
            g.DrawString(window_text, font, Brushes.DeepSkyBlue, x_point, y_point);
            // A new Font is created on each paint, so it is disposed here once drawing is done.
            font.Dispose();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Adds menu_name before textBase, places the label at (5,0) and the picture box at
        /// (170,3), and hooks the matching enter and leave handlers on all three controls. The
        /// label's initial text is overwritten by menu_name_Paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBase = new System.Windows.Forms.PictureBox();
            this.menu_name = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.textBase)).BeginInit();
            this.SuspendLayout();
            // 
            // textBase
            // 
            this.textBase.BackgroundImage = global::Icon_Library.Properties.Resources.text_base;
            this.textBase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.textBase.Location = new System.Drawing.Point(170, 3);
            this.textBase.Name = "textBase";
            this.textBase.Size = new System.Drawing.Size(139, 19);
            this.textBase.TabIndex = 0;
            this.textBase.TabStop = false;
            this.textBase.Paint += new System.Windows.Forms.PaintEventHandler(this.textBase_Paint);
            this.textBase.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBase_MouseDoubleClick);
            this.textBase.MouseEnter += new System.EventHandler(this.textBase_MouseEnter);
            this.textBase.MouseLeave += new System.EventHandler(this.textBase_MouseLeave);
            // 
            // menu_name
            // 
            this.menu_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.menu_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.menu_name.Location = new System.Drawing.Point(5, 0);
            this.menu_name.Name = "menu_name";
            this.menu_name.Size = new System.Drawing.Size(155, 25);
            this.menu_name.TabIndex = 1;
            this.menu_name.Text = "Picture Mode";
            this.menu_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.menu_name.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_name_Paint);
            this.menu_name.MouseEnter += new System.EventHandler(this.menu_name_MouseEnter);
            this.menu_name.MouseLeave += new System.EventHandler(this.menu_name_MouseLeave);
            // 
            // Menu_text
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.menu_name);
            this.Controls.Add(this.textBase);
            this.DoubleBuffered = true;
            this.Name = "Menu_text";
            this.Size = new System.Drawing.Size(320, 25);
            this.MouseEnter += new System.EventHandler(this.Menu_text_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.Menu_text_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.textBase)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
