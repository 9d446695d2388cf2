using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Icon_Library
{
    /// <summary>
    /// Command button of the screens (Back, Next, Start, OK and the like), 57x35 unless the screen
    /// sizes it: switch_a at rest, switch_b under the pointer and switch_c while pressed.
    /// </summary>
    public class Switch : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private int switch_type;
        private int language;

        #region [ Constructor ] #################################################
        public Switch()
        {
            InitializeComponent();
        }
        #endregion

        #region [ Method ] ######################################################
        public enum ImageType
        {
            NORMAL,
            FRONT_TYPE,
            BACKWORD_TYPE,
            cutomImage,
        }

        // The screens set SwitchType and Language as plain numbers as well as by these names, so
        // the names are int constants. The values of the names no screen sets as a number are free.
        public static class SwitchName
        {
            public const int back_menu = 5;
            public const int OK_Cancel = 8;
            public const int OK_on = 9;
        }

        public static class IconType
        {
            public const int BTN_LEFT1 = 20;
        }

        public static class LANG
        {
            public const int ENG = 0;
        }

        public static class LanguageType
        {
            public const int Japanese = 1;
        }

        /// <summary>
        /// Which command the button stands for. The screen calls changeImageType after changing it.
        /// </summary>
        public int SwitchType
        {
            get { return switch_type; }
            set { switch_type = value; }
        }

        public int Language
        {
            get { return language; }
            set { language = value; }
        }

        /// <summary>
        /// Puts back the resting picture, after the screen has changed SwitchType or size.
        /// </summary>
        public void changeImageType(ImageType type)
        {
            this.BackgroundImage = Properties.Resources.switch_a;
        }
        #endregion

        #region [ eventHandler ] ################################################
        private void Switch_MouseUp(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = Properties.Resources.switch_b;
        }

        private void Switch_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = Properties.Resources.switch_c;
        }

        private void Switch_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.switch_b;
        }

        private void Switch_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.switch_a;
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
            this.BackgroundImage = global::Icon_Library.Properties.Resources.switch_a;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DoubleBuffered = true;
            this.Name = "Switch";
            this.Size = new System.Drawing.Size(57, 35);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Switch_MouseDown);
            this.MouseEnter += new System.EventHandler(this.Switch_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.Switch_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Switch_MouseUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
