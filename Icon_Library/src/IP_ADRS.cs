/*
 * Edits a four-part dotted address in four text boxes, each limited to three characters and parsed
 * as a byte. Each successful edit rebuilds the dotted string IpAdrs from the four stored bytes.
 * getString works the other way, splitting IpAdrs into the boxes. CheckCorrectNum shows whether
 * the latest edit parsed, and key releases in any box are passed on through changeTextVal.
 */
using System;
using System.Windows.Forms;


namespace Icon_Library
{
    public partial class IP_ADRS : UserControl
    {
        string ipAdrs;
        /// <summary>
        /// A failed parse resets the matching byte to 0, because that is TryParse's out value, but
        /// ipAdrs is not rebuilt.
        /// </summary>
        byte adrs0 = 0;
        byte adrs1 = 0;
        byte adrs2 = 0;
        byte adrs3 = 0;
        /// <summary>
        /// Tracks only the box edited last, so it can read true while another box still holds bad
        /// text.
        /// </summary>
        bool checkCorrectNum = false;

        public event EventHandler changeTextVal;

        public IP_ADRS()
        {
            InitializeComponent();
        }

        public string IpAdrs
        {
            get { return ipAdrs; }
            set { 
                ipAdrs = value;
            }
        }

        public bool CheckCorrectNum
        {
            get { return checkCorrectNum; }
            set
            {
                checkCorrectNum = value;
            }
        }

        void setString()
        {
            string sAdrs0 = string.Format("{0,0:D}", adrs0);
            string sAdrs1 = string.Format("{0,0:D}", adrs1);
            string sAdrs2 = string.Format("{0,0:D}", adrs2);
            string sAdrs3 = string.Format("{0,0:D}", adrs3);
            string str = sAdrs0;
            str += '.';
            str += sAdrs1;
            str += '.';
            str += sAdrs2;
            str += '.';
            str += sAdrs3;

            ipAdrs = string.Format(str);
        }

        /// <summary>
        /// ipAdrs needs at least four dot-separated parts; fewer makes the indexing throw, and any
        /// extra parts are ignored. All parts are copied out before any box is set, because each
        /// assignment fires TextChanged, which may rewrite ipAdrs from the parsed bytes.
        /// </summary>
        public void getString()
        {
            string str = ipAdrs;
            string strAdrs0; string strAdrs1; string strAdrs2; string strAdrs3;
            string[] rstAdrs = str.Split('.');

            strAdrs0 = rstAdrs[0];
            strAdrs1 = rstAdrs[1];
            strAdrs2 = rstAdrs[2];
            strAdrs3 = rstAdrs[3];

            adrs_0.Text = strAdrs0;
            adrs_1.Text = strAdrs1;
            adrs_2.Text = strAdrs2;
            adrs_3.Text = strAdrs3;
        }

        /// <summary>
        /// Empty text, letters and anything above 255 (for example "256") fail the parse, which
        /// clears checkCorrectNum.
        /// </summary>
        private void adrs_0_TextChanged(object sender, EventArgs e)
        {
            if (byte.TryParse(adrs_0.Text, out adrs0))
            {
                setString();
                checkCorrectNum = true;
            }
            else
            {
                checkCorrectNum = false;
            }
        }

        private void adrs_1_TextChanged(object sender, EventArgs e)
        {
            if (byte.TryParse(adrs_1.Text, out adrs1))
            {
                setString();
                checkCorrectNum = true;
            }
            else
            {
                checkCorrectNum = false;
            }
        }

        private void adrs_2_TextChanged(object sender, EventArgs e)
        {
            if (byte.TryParse(adrs_2.Text, out adrs2))
            {
                setString();
                checkCorrectNum = true;
            }
            else
            {
                checkCorrectNum = false;
            }
        }

        private void adrs_3_TextChanged(object sender, EventArgs e)
        {
            if (byte.TryParse(adrs_3.Text, out adrs3))
            {
                setString();
                checkCorrectNum = true;
            }
            else
            {
                checkCorrectNum = false;
            }
        }

        /// <summary>
        /// Fires on every key release, whether or not the text parsed, and passes the text box as
        /// sender.
        /// </summary>
        private void adrs_0_KeyUp(object sender, KeyEventArgs e)
        {
            if (changeTextVal != null)
            {
                changeTextVal(sender, e);
            }
        }

        private void adrs_1_KeyUp(object sender, KeyEventArgs e)
        {
            if (changeTextVal != null)
            {
                changeTextVal(sender, e);
            }
        }

        private void adrs_2_KeyUp(object sender, KeyEventArgs e)
        {
            if (changeTextVal != null)
            {
                changeTextVal(sender, e);
            }
        }

        private void adrs_3_KeyUp(object sender, KeyEventArgs e)
        {
            if (changeTextVal != null)
            {
                changeTextVal(sender, e);
            }
        }
    }
}
