/*
 * Shows an 80×80 icon whose background image follows the pointer. It shows the a image when idle,
 * the b image on hover or after release, and the c image while pressed. changeImageType lets a
 * host set the same three images directly.
 */
using System;
using System.Windows.Forms;

namespace Icon_Library
{
    public partial class icon8 : UserControl
    {
        public enum ImageType { ENTER, LEAVE, ONFORCUS };

        public icon8()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ENTER, LEAVE and ONFORCUS pick the same images the hover, leave and press handlers use.
        /// Any other value leaves the image as it is.
        /// </summary>
        public void changeImageType(ImageType type)
        {
            switch (type)
            {
                case ImageType.ENTER:
                    this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_b_01;
                    break;

                case ImageType.LEAVE:
                    this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_a_01;
                    break;

                case ImageType.ONFORCUS:
                    this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_c_01;
                    break;
            }
         }

        /// <summary>
        /// Goes back to the hover image, not the idle one, since the pointer is usually still over
        /// the icon.
        /// </summary>
        private void icon8_MouseUp(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_b_01;
        }

        private void icon8_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_c_01;
        }

        private void icon8_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_b_01;
        }

        private void icon8_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_a_01;
        }

    }
}
