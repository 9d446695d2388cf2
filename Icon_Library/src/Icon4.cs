/*
 * Shows an 80×80 picture with a hand cursor that reflects mouse state through its background:
 * icon4_a while resting, icon4_b during hover and after release, and icon4_c during a press. The
 * designer method sets icon4_a and wires MouseDown, MouseEnter, MouseLeave and MouseUp, while
 * changeImageType lets callers choose one of those three images directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Icon_Library
{
    public class Icon4 : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        #region [ Constructor ] #################################################
        public Icon4()
        {
            InitializeComponent();
        }

        #endregion

        #region [ Method ] ######################################################
        /// <summary>
        /// ENABLE and LEAVE share one value, so changeImageType(ENABLE) takes the LEAVE branch. A
        /// second case label with that value is not allowed.
        /// </summary>
        public enum ImageType
        {
            ENTER,
            LEAVE,
            ONFORCUS,
            // the resting picture, as LEAVE shows it
            ENABLE = LEAVE,
        }

        /// <summary>
        /// A value outside ENTER, LEAVE and ONFORCUS hits no branch and keeps the current image.
        /// </summary>
        public void changeImageType(ImageType type)
        {
            switch (type)
            {
                case ImageType.ENTER:
                    this.BackgroundImage = Properties.Resources.icon4_b;
                    break;
                case ImageType.LEAVE:
                    this.BackgroundImage = Properties.Resources.icon4_a;
                    break;
                case ImageType.ONFORCUS:
                    this.BackgroundImage = Properties.Resources.icon4_c;
                    break;
            }
        }
        #endregion

        #region [ eventHandler ] ################################################

        /// <summary>
        /// Release shows the hover image; the resting icon4_a is set again only by MouseLeave.
        /// </summary>
        private void Icon4_MouseUp(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = Properties.Resources.icon4_b;
        }

        private void Icon4_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = Properties.Resources.icon4_c;
        }

        private void Icon4_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.icon4_b;
        }

        private void Icon4_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.icon4_a;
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
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::Icon_Library.Properties.Resources.icon4_a;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DoubleBuffered = true;
            this.Name = "Icon4";
            this.Size = new System.Drawing.Size(80, 80);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Icon4_MouseDown);
            this.MouseEnter += new System.EventHandler(this.Icon4_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.Icon4_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Icon4_MouseUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
