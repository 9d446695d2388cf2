/*
 * Every change of the number goes through the Value setter, which clamps it, moves the thumb with
 * placeThumb and raises ValueChanged, whether the change comes from code, an arrow click or a
 * drag. The arrows step by SmallChange or walk ValueList, while the drag turns pixels moved into
 * value units over TRACK_PIXEL and snaps the result with nearest. MouseDown on the thumb stores
 * the press point and value, MouseMove uses them only while slide_drag is set, and MouseUp clears
 * it. Changing Minimum or Maximum re-places the thumb but leaves Value's number as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Icon_Library
{
    /// <summary>
    /// Horizontal slider, 205x20: a left arrow (custom_slider_left), a right arrow
    /// (custom_slider_right) and between them a thumb (custom_slider_top) that can be dragged.
    /// With a ValueList (ascending) the arrows and the drag land only on its entries.
    /// </summary>
    public class Custom_slider : UserControl
    {
        #region [ variable ] ####################################################
        /// <summary>
        /// Pixels the thumb's left edge travels from Minimum (x=20) to Maximum (x=175).
        /// </summary>
        private const int TRACK_PIXEL = 155;
        /// <summary>
        /// Thumb x at Minimum, just right of the 20-pixel left arrow; at Maximum the 10-pixel thumb
        /// spans 175 to 185, where the right arrow begins.
        /// </summary>
        private const int TRACK_LEFT = 20;

        private int val = 0;
        private int min_val = 0;
        private int max_val = 100;
        private int small_change = 1;
        /// <summary>
        /// Null means the arrows step by SmallChange and the drag is not snapped; the arrow scans
        /// rely on ascending order.
        /// </summary>
        private int[] value_list;
        private bool slider_enable = true;

        private bool slide_drag = false;
        private int press_x;
        /// <summary>
        /// The drag always computes from the value at the press, so rounding in each move does not
        /// add up.
        /// </summary>
        private int press_val;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox slider_left;
        private System.Windows.Forms.PictureBox slider_right;
        private System.Windows.Forms.PictureBox slider_top;
        #endregion

        #region [ Constructor ] #################################################
        public Custom_slider()
        {
            InitializeComponent();
        }
        #endregion

        #region [ Method ] ######################################################
        public event EventHandler ValueChanged;
        public event EventHandler LeftClick;
        public event EventHandler RightClick;
        public event EventHandler SliderMouseUp;

        /// <summary>
        /// Held between Minimum and Maximum. A change moves the thumb and raises ValueChanged.
        /// </summary>
        public int Value
        {
            get { return val; }
            set
            {
                int v = Math.Max(min_val, Math.Min(max_val, value));
                // No event when clamping leaves the number unchanged, so moves that land on the
                // same value raise nothing.
                if (v == val) return;
                val = v;
                placeThumb();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        public int Minimum
        {
            get { return min_val; }
            set { min_val = value; placeThumb(); }
        }

        public int Maximum
        {
            get { return max_val; }
            set { max_val = value; placeThumb(); }
        }

        public int SmallChange
        {
            get { return small_change; }
            set { small_change = value; }
        }

        public int[] ValueList
        {
            get { return value_list; }
            set { value_list = value; }
        }

        /// <summary>
        /// False makes the arrows and the thumb ignore the pointer; Value can still be set.
        /// </summary>
        public bool SliderEnabled
        {
            get { return slider_enable; }
            set { slider_enable = value; }
        }

        private void placeThumb()
        {
            int range = max_val - min_val;
            // Integer arithmetic truncates: Minimum 0, Maximum 100 and Value 50 give 50 * 155 /
            // 100 = 77, so the thumb sits at x = 97. An empty or inverted range puts it at the
            // left end.
            int x = range > 0 ? (val - min_val) * TRACK_PIXEL / range : 0;
            slider_top.Location = new Point(TRACK_LEFT + x, 0);
        }

        /// <summary>
        /// The ValueList entry nearest to v, or v itself without a list.
        /// </summary>
        private int nearest(int v)
        {
            if (value_list == null || value_list.Length == 0) return v;
            int best = value_list[0];
            foreach (int item in value_list)
            {
                // Strict less-than keeps the earlier entry on a tie: list {0, 10} and v = 5 gives
                // 0.
                if (Math.Abs(item - v) < Math.Abs(best - v)) best = item;
            }
            return best;
        }
        #endregion

        #region [ eventHandler ] ################################################
        /// <summary>
        /// One step down: the last ValueList entry below Value, or Value - SmallChange.
        /// </summary>
        private void slider_left_MouseClick(object sender, MouseEventArgs e)
        {
            if (!slider_enable) return;
            int next = val - small_change;
            if (value_list != null)
            {
                // Starting from val means that with no entry below, Value stays unchanged, yet
                // LeftClick is still raised.
                next = val;
                foreach (int item in value_list)
                {
                    // No break: in an ascending list the last match is the largest entry below, so
                    // {0, 10, 20} with Value 15 gives 10.
                    if (item < val) next = item;
                }
            }
            Value = next;
            if (LeftClick != null)
                LeftClick(this, e);
        }

        /// <summary>
        /// One step up: the first ValueList entry above Value, or Value + SmallChange.
        /// </summary>
        private void slider_right_MouseClick(object sender, MouseEventArgs e)
        {
            if (!slider_enable) return;
            int next = val + small_change;
            if (value_list != null)
            {
                next = val;
                foreach (int item in value_list)
                {
                    // Breaking at the first match gives the smallest entry above: {0, 10, 20} with
                    // Value 15 gives 20.
                    if (item > val) { next = item; break; }
                }
            }
            Value = next;
            if (RightClick != null)
                RightClick(this, e);
        }

        /// <summary>
        /// The drag is measured in this control's coordinates from the press, so it holds while
        /// the thumb moves under the pointer.
        /// </summary>
        private void slider_top_MouseDown(object sender, MouseEventArgs e)
        {
            if (!slider_enable) return;
            // e.X is relative to the thumb, which moves during the drag; adding its Left gives a
            // position in this control that stays comparable across moves.
            press_x = slider_top.Left + e.X;
            press_val = val;
            slide_drag = true;
        }

        private void slider_top_MouseMove(object sender, MouseEventArgs e)
        {
            if (!slide_drag) return;
            int dif = slider_top.Left + e.X - press_x;
            // With range 100, a 31-pixel drag from 50 gives 50 + 31 * 100 / 155 = 70, which
            // nearest then snaps and the setter clamps.
            Value = nearest(press_val + dif * (max_val - min_val) / TRACK_PIXEL);
        }

        private void slider_top_MouseUp(object sender, MouseEventArgs e)
        {
            if (!slide_drag) return;
            // Cleared before SliderMouseUp is raised, so its handlers see the drag as finished.
            slide_drag = false;
            if (SliderMouseUp != null)
                SliderMouseUp(this, e);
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
        private void InitializeComponent()
        {
            this.slider_left = new System.Windows.Forms.PictureBox();
            this.slider_right = new System.Windows.Forms.PictureBox();
            this.slider_top = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.slider_left)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_right)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_top)).BeginInit();
            this.SuspendLayout();
            // 
            // slider_left
            // 
            this.slider_left.BackgroundImage = global::Icon_Library.Properties.Resources.custom_slider_left;
            this.slider_left.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.slider_left.Cursor = System.Windows.Forms.Cursors.Hand;
            this.slider_left.Location = new System.Drawing.Point(0, 0);
            this.slider_left.Name = "slider_left";
            this.slider_left.Size = new System.Drawing.Size(20, 20);
            this.slider_left.TabStop = false;
            this.slider_left.MouseClick += new System.Windows.Forms.MouseEventHandler(this.slider_left_MouseClick);
            // 
            // slider_right
            // 
            this.slider_right.BackgroundImage = global::Icon_Library.Properties.Resources.custom_slider_right;
            this.slider_right.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.slider_right.Cursor = System.Windows.Forms.Cursors.Hand;
            this.slider_right.Location = new System.Drawing.Point(185, 0);
            this.slider_right.Name = "slider_right";
            this.slider_right.Size = new System.Drawing.Size(20, 20);
            this.slider_right.TabStop = false;
            this.slider_right.MouseClick += new System.Windows.Forms.MouseEventHandler(this.slider_right_MouseClick);
            // 
            // slider_top
            // 
            this.slider_top.BackgroundImage = global::Icon_Library.Properties.Resources.custom_slider_top;
            this.slider_top.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.slider_top.Cursor = System.Windows.Forms.Cursors.Hand;
            this.slider_top.Location = new System.Drawing.Point(20, 0);
            this.slider_top.Name = "slider_top";
            this.slider_top.Size = new System.Drawing.Size(10, 20);
            this.slider_top.TabStop = false;
            this.slider_top.MouseDown += new System.Windows.Forms.MouseEventHandler(this.slider_top_MouseDown);
            this.slider_top.MouseMove += new System.Windows.Forms.MouseEventHandler(this.slider_top_MouseMove);
            this.slider_top.MouseUp += new System.Windows.Forms.MouseEventHandler(this.slider_top_MouseUp);
            // 
            // Custom_slider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.slider_top);
            this.Controls.Add(this.slider_right);
            this.Controls.Add(this.slider_left);
            this.DoubleBuffered = true;
            this.Name = "Custom_slider";
            this.Size = new System.Drawing.Size(205, 20);
            ((System.ComponentModel.ISupportInitialize)(this.slider_left)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_right)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_top)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
