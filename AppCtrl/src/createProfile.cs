/*
 * Runs a Windows Forms dialog that gathers a colour profile's red, green and blue primaries, white
 * point, gamma, filter type, name and author, then builds and saves the profile through
 * Program.mainCtrl. The preset combo boxes copy fixed coordinates into cs_val and ct_val and
 * reformat the text boxes, which fires each box's TextChanged handler to parse the text back into
 * the same arrays. A key typed in any coordinate box switches its combo to Custom and re-runs the
 * wide-gamut warning test. Create re-checks the name, range-checks every coordinate, calls
 * makeColorProfile, fills the shared header and opens the save dialog, whose FileOk handler packs
 * the header and writes the file. All handlers share one warning label and help icon, most of them
 * shown only while onFocusHelp is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AppCtrl
{
    public partial class createProfile : Form
    {
        private const double THD_X = 0.275;
        private const double THD_Y = 0.675;
        private const int MATRIX_NUM = 9;

        /// <summary>
        /// cs_val holds the red, green and blue primaries as rows of [x, y]. ct_val is a single row
        /// holding the white point's [x, y].
        /// </summary>
        private double[,] cs_val;
        private double[,] ct_val;
        /// <summary>
        /// Gamma picked in gm_box, from 1.8 to 2.6 in steps of 0.1, and passed to makeColorProfile
        /// on Create.
        /// </summary>
        private double gm_val;
        /// <summary>
        /// True when filter_box is on Wide. It sets the header's filter byte and turns off the
        /// green wide-gamut warning.
        /// </summary>
        private bool filter_type;
        /// <summary>
        /// Set only by profilename_TextChanged: true after a name of 1 to 10 printable ASCII bytes
        /// passes its check. Create stops with str_error_8 while it is false.
        /// </summary>
        private bool name_flag;
        private double[] calc_xy;
        /// <summary>
        /// Set on the first click of the return-to-top button and never cleared, since the form
        /// closes right after.
        /// </summary>
        private bool click_flag;

        //pre-set
        private double[,] hdtv;
        /// <summary>
        /// Each colour-space preset is three rows, red, green and blue, of [x, y], laid out like
        /// cs_val. hdtv and srgb hold the same numbers, and pal differs from hdtv only in green x.
        /// </summary>
        private double[,] ntsc;
        private double[,] pal;
        private double[,] dci;
        private double[,] srgb;
        private double[,] adobe;
        /// <summary>
        /// Each white-point preset is a single [x, y] row, laid out like ct_val, and is copied into
        /// it by ct_box_SelectedIndexChanged.
        /// </summary>
        private double[,] d50;
        private double[,] d55;
        private double[,] d65;
        private double[,] d75;
        private double[,] d93;
        private double[,] ila;
        private double[,] ilb;
        private double[,] ilc;
        private double[,] ile;
        private double[,] d63;

        //form初期化
        public createProfile()
        {
            // The working arrays must exist before the combo indices are set further down, because
            // those handlers write into them.
            cs_val = new double[3, 2];
            ct_val = new double[1, 2];
            calc_xy = new double[9];

            //pre-set
            hdtv = new double[,]
            {
                {0.640, 0.330},{0.300, 0.600},{0.150, 0.060}
            };
            ntsc = new double[,]
            {
                {0.670, 0.330},{0.210, 0.710},{0.140, 0.080}
            };
            pal = new double[,]
            {
                {0.640, 0.330},{0.290, 0.600},{0.150, 0.060}
            };
            dci = new double[,]
            {
                {0.680, 0.320},{0.265, 0.690},{0.150, 0.060}
            };
            srgb = new double[,]
            {
                {0.640, 0.330},{0.300, 0.600},{0.150, 0.060}
            };
            adobe = new double[,]
            {
                {0.640, 0.330},{0.210, 0.710},{0.150, 0.060}
            };

            d50 = new double[,]
            {
                {0.3457, 0.3585}
            };
            d55 = new double[,]
            {
                {0.3324, 0.3474}
            };
            d65 = new double[,]
            {
                {0.3127, 0.3290}
            };
            d75 = new double[,]
            {
                {0.2990, 0.3149}
            };
            d93 = new double[,]
            {
                {0.2831, 0.2971}
            };
            ila = new double[,]
            {
                {0.4476, 0.4074}
            };
            ilb = new double[,]
            {
                {0.3484, 0.3516}
            };
            ilc = new double[,]
            {
                {0.3101, 0.3162}
            };
            ile = new double[,]
            {
                {0.3333, 0.3333}
            };
            // This white point is listed in ct_box as "DCI".
            d63 = new double[,]
            {
                {0.3140, 0.3510}
            };

            // Creates the controls and wires up their handlers. Nothing before this line may touch
            // a control.
            InitializeComponent();
            
            // Title and wizard text come from the resource manager on mainCtrl, so they follow the
            // app's language.
            Title.Text = Program.mainCtrl.rm.GetString("str_title_createProfile");
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_createProfile");

            // The flags are set before the combo indices below, because those index changes run
            // handlers that read filter_type.
            filter_type = false;
            name_flag = false;
            click_flag = false;

            // Setting these indices fires the SelectedIndexChanged handlers, which fill cs_val,
            // ct_val, gm_val and filter_type. This is why they must come after InitializeComponent
            // and after the preset arrays are built.
            cs_box.SelectedIndex = 1;   //HDTV
            // D65 fills ct_val with 0.3127 and 0.3290, and gm_box index 4 sets gm_val to 2.2. HDTV
            // green is 0.300 and 0.600, so no warning shows at start.
            ct_box.SelectedIndex = 3;   //D65
            gm_box.SelectedIndex = 4;   //2.2
            // Index 0 is Normal, which leaves filter_type false.
            filter_box.SelectedIndex = 0;

            // X500 and X550 have no filter choice, so the box stays on Normal and filter_type
            // stays false.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
            {
                filter_box.Enabled = false;
            }
        }

        //ヘッダーデータの設定
        private void setHeaderParam()
        {
            //日付
            int year = int.Parse(System.DateTime.Now.ToString("yy"));
            // "yy" gives the two-digit year, for example "07" is parsed to 7 and formatted back as
            // "07". The year, month and day are each stored as two ASCII digits.
            string year_string = string.Format("{0,0:D2}", year);
            // Each field holds ASCII digit bytes, not numbers: month 3 becomes the string "03",
            // then the two bytes for '0' and '3'.
            Program.mainCtrl.h_colorProf.year = System.Text.Encoding.ASCII.GetBytes(year_string);
            byte month = (byte)System.DateTime.Now.Month;
            string month_string = string.Format("{0,0:D2}", month);
            Program.mainCtrl.h_colorProf.month = System.Text.Encoding.ASCII.GetBytes(month_string);
            byte day = (byte)System.DateTime.Now.Day;
            string day_string = string.Format("{0,0:D2}", day);
            Program.mainCtrl.h_colorProf.day = System.Text.Encoding.ASCII.GetBytes(day_string);

            //作成者
            byte[] author_bytes = System.Text.Encoding.ASCII.GetBytes(author.Text);
            // For a one-dimensional array GetLength(0) is its length. With ASCII encoding, each
            // character of the text gives one byte.
            int author_bytes_length = author_bytes.GetLength(0);
            // The header author field is a fixed 30 bytes, filled with spaces after the text.
            // Extra bytes beyond 30 are dropped, so "Ann" is written as "Ann" plus 27 spaces.
            for (int i = 0; i < 30; i++)
            {
                if (i < author_bytes_length)
                {
                    Program.mainCtrl.h_colorProf.author[i] = author_bytes[i];
                }
                else
                {
                    Program.mainCtrl.h_colorProf.author[i] = 0x20;  //スペース
                }
            }

            //カラープロファイル名
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(profilename.Text);
            int bytes_length = bytes.GetLength(0);
            // The header name field is a fixed 10 bytes, padded with spaces, the same limit
            // profilename_TextChanged enforces.
            for (int i = 0; i < 10; i++)
            {
                if (i < bytes_length)
                {
                    Program.mainCtrl.h_colorProf.profile_name[i] = bytes[i];
                }
                else
                {
                    Program.mainCtrl.h_colorProf.profile_name[i] = 0x20;    //スペース
                }
            }

            //フィルタータイプ
            if (filter_type == true)
            {
                Program.mainCtrl.h_colorProf.filter_type[0] = 0x01;
            }
            else
            {
                Program.mainCtrl.h_colorProf.filter_type[0] = 0x00;
            }
            return;
        }

        //色空間のプリセット値参照--------------------------------------------------------
        private void cs_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i, j;
            // Index 0, Custom, copies nothing, so the boxes below are reformatted from the values
            // already in cs_val. Any other index outside 1 to 6 does the same.
            switch (cs_box.SelectedIndex)
            {
                case 0 :    //Custom
                    break;
                case 1 :    //HDTV
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            // Values are copied element by element, so cs_val stays a separate
                            // array and later edits to it leave the preset arrays unchanged.
                            cs_val[i, j] = hdtv[i, j];
                        }
                    }
                    break;
                case 2 :    //NTSC
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            cs_val[i, j] = ntsc[i, j];
                        }
                    }
                    break;
                case 3 :    //PAL
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            cs_val[i, j] = pal[i, j];
                        }
                    }
                    break;
                case 4 :    //DCI
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            cs_val[i, j] = dci[i, j];
                        }
                    }
                    break;
                case 5 :    //sRGB
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            cs_val[i, j] = srgb[i, j];
                        }
                    }
                    break;
                case 6 :    //Adobe RGB
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            cs_val[i, j] = adobe[i, j];
                        }
                    }
                    break;
            }
            // Preset primaries are shown with three decimals, matching the six-character box
            // limit, for example 0.640.
            red_x.Text = String.Format("{0,0:F3}", (object)cs_val[0, 0]);
            red_y.Text = String.Format("{0,0:F3}", (object)cs_val[0, 1]);
            green_x.Text = String.Format("{0,0:F3}", (object)cs_val[1, 0]);
            green_y.Text = String.Format("{0,0:F3}", (object)cs_val[1, 1]);
            blue_x.Text = String.Format("{0,0:F3}", (object)cs_val[2, 0]);
            blue_y.Text = String.Format("{0,0:F3}", (object)cs_val[2, 1]);

            // Both are hidden first, so after any colour-space change the warning stays up only if
            // the test below passes again.
            warning_help.Visible = false;
            help_icon.Visible = false;
            // Of the presets, NTSC and Adobe RGB (green 0.210, 0.710) and DCI (0.265, 0.690) meet
            // this test, so picking them with the Normal filter shows the warning.
            if (cs_val[1, 0] <= 0.275 && cs_val[1, 1] >= 0.675 &&
                filter_type == false &&
                Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X500 && Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X550
               )
            {
                //警告表示
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning13");
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = true;
                }
                // button40_a is the warning icon. The hover help on the buttons uses button50_a.
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = true;
                }
            }
            return;
        }

        //色温度のプリセット値参照--------------------------------------------------------
        private void ct_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i, j;
            // Same pattern as the colour-space handler: index 0 keeps ct_val as it is and only
            // reformats the two white boxes.
            switch (ct_box.SelectedIndex)
            {
                case 0 :    //Custom
                    break;
                case 1 :    //D50
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            // The loop runs once, for row 0, copying x and then y.
                            ct_val[i, j] = d50[i, j];
                        }
                    }
                    break;
                case 2 :    //D55
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = d55[i, j];
                        }
                    }
                    break;
                case 3 :    //D65
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = d65[i, j];
                        }
                    }
                    break;
                case 4 :    //D75
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = d75[i, j];
                        }
                    }
                    break;
                case 5 :    //D93
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = d93[i, j];
                        }
                    }
                    break;
                case 6 :    //illuminant A
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = ila[i, j];
                        }
                    }
                    break;
                case 7 :    //illuminant B
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = ilb[i, j];
                        }
                    }
                    break;
                case 8 :    //illuminant C
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = ilc[i, j];
                        }
                    }
                    break;
                case 9 :    //illuminant E
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = ile[i, j];
                        }
                    }
                    break;
                case 10 :   //DCI
                    for (i = 0; i < 1; i++)
                    {
                        for (j = 0; j < 2; j++)
                        {
                            ct_val[i, j] = d63[i, j];
                        }
                    }
                    break;
            }
            // White points use four decimals, for example D65 shows 0.3127 and 0.3290. Hand-edited
            // whites that fail to parse are reset to three decimals instead.
            white_x.Text = String.Format("{0,0:F4}", (object)ct_val[0, 0]);
            white_y.Text = String.Format("{0,0:F4}", (object)ct_val[0, 1]);

            // A change of white point hides any warning, the wide-gamut one included, without
            // running the green test again.
            warning_help.Visible = false;
            help_icon.Visible = false;

            return;
        }

        //ガンマのプリセット値参照--------------------------------------------------------
        private void gm_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index n gives 1.8 plus 0.1 times n, so index 4 gives 2.2. An index outside 0 to 8
            // leaves gm_val as it was.
            switch (gm_box.SelectedIndex)
            {
                case 0 :    //1.8
                    gm_val = 1.8;
                    break;
                case 1 :    //1.9
                    gm_val = 1.9;
                    break;
                case 2 :    //2.0
                    gm_val = 2.0;
                    break;
                case 3 :    //2.1
                    gm_val = 2.1;
                    break;
                case 4 :    //2.2
                    gm_val = 2.2;
                    break;
                case 5 :    //2.3
                    gm_val = 2.3;
                    break;
                case 6 :    //2.4
                    gm_val = 2.4;
                    break;
                case 7 :    //2.5
                    gm_val = 2.5;
                    break;
                case 8 :    //2.6
                    gm_val = 2.6;
                    break;
            }
            return;
        }

        //ColorProfile名入力-------------------------------------------------------------
        private void profilename_TextChanged(object sender, EventArgs e)
        {
            string profileName = profilename.Text;
            // bytes is taken from the text before it is written back, so the checks below see one
            // byte per character, with '?' for each non-ASCII one.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(profileName);
            int bytes_length = bytes.GetLength(0);
            // Writing Text back re-enters this handler. ASCII.GetBytes turns every non-ASCII
            // character into '?', so the second pass sees only ASCII and the text settles after
            // one round. The caret position is not kept by this assignment.
            profilename.Text = System.Text.Encoding.ASCII.GetString(bytes);

            //ASCII or not
            bool check = true;
            // Once one byte falls outside 0x20..0x7E, check stays false for the rest of the loop.
            // The '?' that replaces a non-ASCII character is in that range, so such characters are
            // not rejected here.
            foreach (byte byte_num in bytes)
            {
                // ASCII.GetBytes yields only bytes up to 0x7F, so this rejects control characters
                // such as tab (0x09) and DEL (0x7F).
                if ((byte_num >= 0x20 && byte_num <= 0x7e) && check == true)
                {
                    check = true;
                }
                else
                {
                    check = false;
                }
            }
            //Not0~10
            if (bytes_length > 10 || bytes_length == 0 || check == false)
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning12");
                warning_help.Visible = true;
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                help_icon.Visible = true;
                // Clearing the flag makes Create show str_error_8 until a valid name is typed.
                name_flag = false;
                return;
            }
            else
            {
                warning_help.Visible = false;
                help_icon.Visible = false;
            }

            // Success hides the warning label and icon outright, whatever onFocusHelp is set to.
            name_flag = true;
            return;
        }

        //Author名入力-------------------------------------------------------------
        private void author_TextChanged(object sender, EventArgs e)
        {
            // Validates the author in the same way as the profile name, but with a 30-byte limit
            // and no flag, so an author that fails here still does not block Create.
            string profileAuthor = author.Text;
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(profileAuthor);
            int bytes_length = bytes.GetLength(0);
            // Re-assigning Text re-enters this handler once. The second pass sees ASCII-only text
            // and stops changing it.
            author.Text = System.Text.Encoding.ASCII.GetString(bytes);

            //ASCII or not
            bool check = true;
            foreach (byte byte_num in bytes)
            {
                if ((byte_num >= 0x20 && byte_num <= 0x7e) && check == true)
                {
                    check = true;
                }
                else
                {
                    check = false;
                }
            }
            //Not0~30
            if (bytes_length > 30 || check == false)
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning16");
                warning_help.Visible = true;
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                help_icon.Visible = true;
                return;
            }
            else
            {
                warning_help.Visible = false;
                help_icon.Visible = false;
            }
            return;
        }

        //フィルタータイプ入力--------------------------------------------------------
        private void filter_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any index other than 0 or 1 leaves filter_type unchanged.
            switch (filter_box.SelectedIndex)
            {
                case 0 :    //Normal
                    // Going back to Normal does not re-show the wide-gamut warning. It returns on
                    // the next colour-space change or key typed in a primary box.
                    filter_type = false;
                    break;
                case 1 :    //Wide
                    filter_type = true;
                    // Choosing Wide removes the wide-gamut warning, since that warning applies
                    // only to the Normal filter.
                    if (Program.mainCtrl.onFocusHelp == true)
                    {
                        warning_help.Visible = false;
                    }
                    if (Program.mainCtrl.onFocusHelp == true)
                    {
                        help_icon.Visible = false;
                    }
                    break;
            }
            return;
        }

        //色空間Redx入力-------------------------------------------------------------
        private void red_x_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = red_x.Text;
            // TryParse reads the text with the current culture's number format. A parsed value is
            // stored straight into cs_val, so cs_val always holds the last number accepted.
            bool isNum = double.TryParse(red_x.Text, out num);
            if (isNum == false)
            {
                // Partial input such as "", "0." or ".5" is left as typed so the user can keep
                // typing, and the last good value stays in the array. Any other text that won't
                // parse is replaced by the stored value.
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    red_x.Text = String.Format("{0,0:F3}", (object)cs_val[0, 0]);
                }
            }
            else
            {
                // Negative numbers are rejected by restoring the last stored value into the box,
                // which fires TextChanged again with a valid number.
                if(num >= 0)
                {
                    // Values above 1 are stored here and only rejected later by checkInputNum when
                    // Create is clicked.
                    cs_val[0, 0] = num;
                }
                else
                {
                    red_x.Text = String.Format("{0,0:F3}", (object)cs_val[0, 0]);
                }
            }
            return;
        }

        //色空間Redxの入力値再設定
        private void red_x_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key typed in a primary box marks the colour space as Custom. Index 0 copies
            // nothing, so the typed values in cs_val are kept, and only the boxes are re-formatted
            // to three decimals.
            cs_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            // The wide-gamut warning fires when green reaches x <= 0.275 and y >= 0.675 (the THD_X
            // and THD_Y values) on a Normal filter. It is skipped on X500 and X550, where the
            // filter box is disabled.
            if (cs_val[1, 0] <= 0.275 && cs_val[1, 1] >= 0.675 && filter_type == false &&
                Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X500 && Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X550)
            {
                //警告表示
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning13");
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = true;
                }
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = true;
                }
            }
            return;
        }

        //色空間Redy入力-------------------------------------------------------------
        private void red_y_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = red_y.Text;
            // Same parse-and-store steps as red_x_TextChanged, for red y in cs_val[0, 1].
            bool isNum = double.TryParse(red_y.Text, out num);
            if (isNum == false)
            {
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    red_y.Text = String.Format("{0,0:F3}", (object)cs_val[0, 1]);
                }
            }
            else
            {
                if (num >= 0)
                {
                    cs_val[0, 1] = num;
                }
                else
                {
                    red_y.Text = String.Format("{0,0:F3}", (object)cs_val[0, 1]);
                }
            }
            return;
        }

        //色空間Redyの入力値再設定
        private void red_y_KeyUp(object sender, KeyEventArgs e)
        {
            // Same steps as red_x_KeyUp: switch to Custom, then hide the help and re-test green.
            cs_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            if (cs_val[1, 0] <= 0.275 && cs_val[1, 1] >= 0.675 && filter_type == false &&
                Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X500 && Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X550)
            {
                //警告表示
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning13");
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = true;
                }
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = true;
                }
            }
            return;
        }

        //色空間Greenx入力-----------------------------------------------------------
        private void green_x_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = green_x.Text;
            // Same parse-and-store steps as red_x_TextChanged, for green x in cs_val[1, 0], one of
            // the two values the wide-gamut test reads.
            bool isNum = double.TryParse(green_x.Text, out num);
            if (isNum == false)
            {
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    green_x.Text = String.Format("{0,0:F3}", (object)cs_val[1, 0]);
                }
            }
            else
            {
                if (num >= 0)
                {
                    cs_val[1, 0] = num;
                }
                else
                {
                    green_x.Text = String.Format("{0,0:F3}", (object)cs_val[1, 0]);
                }
            }
            return;
        }
        //色空間Greenxの入力値再設定
        private void green_x_KeyUp(object sender, KeyEventArgs e)
        {
            // Typing green x to 0.270 while green y is 0.700 and the filter is Normal passes both
            // limits, so the warning appears.
            cs_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            if (cs_val[1, 0] <= 0.275 && cs_val[1, 1] >= 0.675 && filter_type == false &&
                Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X500 && Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X550)
            {
                //警告表示
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning13");
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = true;
                }
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = true;
                }
            }
            return;
        }

        //色空間Greeny入力-----------------------------------------------------------
        private void green_y_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = green_y.Text;
            // Same parse-and-store steps as red_x_TextChanged, for green y in cs_val[1, 1], the
            // other value the wide-gamut test reads.
            bool isNum = double.TryParse(green_y.Text, out num);
            if (isNum == false)
            {
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    green_y.Text = String.Format("{0,0:F3}", (object)cs_val[1, 1]);
                }
            }
            else
            {
                if (num >= 0)
                {
                    cs_val[1, 1] = num;
                }
                else
                {
                    green_y.Text = String.Format("{0,0:F3}", (object)cs_val[1, 1]);
                }
            }
            return;
        }
        //色空間Greenyの入力値再設定
        private void green_y_KeyUp(object sender, KeyEventArgs e)
        {
            // Same steps as red_x_KeyUp. Here the key edits cs_val[1, 1] directly, one half of the
            // test below.
            cs_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            if (cs_val[1, 0] <= 0.275 && cs_val[1, 1] >= 0.675 && filter_type == false &&
                Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X500 && Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X550)
            {
                //警告表示
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning13");
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = true;
                }
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = true;
                }
            }
            return;
        }

        //色空間Bluex入力------------------------------------------------------------
        private void blue_x_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = blue_x.Text;
            // Same parse-and-store steps as red_x_TextChanged, for blue x in cs_val[2, 0].
            bool isNum = double.TryParse(blue_x.Text, out num);
            if (isNum == false)
            {
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    blue_x.Text = String.Format("{0,0:F3}", (object)cs_val[2, 0]);
                }
            }
            else
            {
                if (num >= 0)
                {
                    cs_val[2, 0] = num;
                }
                else
                {
                    blue_x.Text = String.Format("{0,0:F3}", (object)cs_val[2, 0]);
                }
            }
            return;
        }
        //色空間Bluexの入力値再設定
        private void blue_x_KeyUp(object sender, KeyEventArgs e)
        {
            // Same steps as red_x_KeyUp. Blue values play no part in the test below, which reads
            // only green.
            cs_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            if (cs_val[1, 0] <= 0.275 && cs_val[1, 1] >= 0.675 && filter_type == false &&
                Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X500 && Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X550)
            {
                //警告表示
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning13");
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = true;
                }
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = true;
                }
            }
            return;
        }

        //色空間Bluey入力------------------------------------------------------------
        private void blue_y_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = blue_y.Text;
            // Same parse-and-store steps as red_x_TextChanged, for blue y in cs_val[2, 1].
            bool isNum = double.TryParse(blue_y.Text, out num);
            if (isNum == false)
            {
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    blue_y.Text = String.Format("{0,0:F3}", (object)cs_val[2, 1]);
                }
            }
            else
            {
                if (num >= 0)
                {
                    cs_val[2, 1] = num;
                }
                else
                {
                    blue_y.Text = String.Format("{0,0:F3}", (object)cs_val[2, 1]);
                }
            }
            return;
        }
        //色空間Blueyの入力値再設定
        private void blue_y_KeyUp(object sender, KeyEventArgs e)
        {
            // Same steps as red_x_KeyUp, run after a key in the blue y box.
            cs_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            if (cs_val[1, 0] <= 0.275 && cs_val[1, 1] >= 0.675 && filter_type == false &&
                Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X500 && Program.mainCtrl.PJ_Type != AppControl.ProjectorType.X550)
            {
                //警告表示
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning13");
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = true;
                }
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = true;
                }
            }
            return;
        }

        //色温度White_x入力---------------------------------------------------------
        private void white_x_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = white_x.Text;
            // Same parse-and-store steps as the primary boxes, but writing the white point's x
            // into ct_val[0, 0].
            bool isNum = double.TryParse(white_x.Text, out num);
            if (isNum == false)
            {
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    white_x.Text = String.Format("{0,0:F3}", (object)ct_val[0, 0]);
                }
            }
            else
            {
                if (num >= 0)
                {
                    ct_val[0, 0] = num;
                }
                else
                {
                    white_x.Text = String.Format("{0,0:F3}", (object)ct_val[0, 0]);
                }
            }
            return;
        }

        //色温度Whitexの入力値再設定
        private void white_x_KeyUp(object sender, KeyEventArgs e)
        {
            // Typing in a white box marks the colour temperature as Custom, so the typed ct_val is
            // kept rather than replaced by a preset.
            ct_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            return;
        }

        //色温度White_y入力---------------------------------------------------------
        private void white_y_TextChanged(object sender, EventArgs e)
        {
            double num;
            string str = white_y.Text;
            // Same parse-and-store steps as white_x_TextChanged, for the white point's y in
            // ct_val[0, 1].
            bool isNum = double.TryParse(white_y.Text, out num);
            if (isNum == false)
            {
                if (str != "" && str != "0." && !str.StartsWith("."))
                {
                    white_y.Text = String.Format("{0,0:F3}", (object)ct_val[0, 1]);
                }
            }
            else
            {
                if (num >= 0)
                {
                    ct_val[0, 1] = num;
                }
                else
                {
                    white_y.Text = String.Format("{0,0:F3}", (object)ct_val[0, 1]);
                }
            }
            return;
        }

        //色温度Whiteyの入力値再設定
        private void white_y_KeyUp(object sender, KeyEventArgs e)
        {
            // Same steps as white_x_KeyUp. No gamut test runs here, since white coordinates do not
            // affect it.
            ct_box.SelectedIndex = 0;   //preset Custom
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
            return;
        }

        /*-------- Button --------------------------*/
        //作成
        private void do_button_MouseUp(object sender, MouseEventArgs e)
        {
            // Re-running the name check here refreshes name_flag and the warning text before
            // saving. The profile name is validated on every edit, but the form can also be
            // submitted with its name box never touched.
            profilename_TextChanged(sender, e);

            //入力項目の再チェック
            bool error_flag = checkInputNum();
            // A false result means some coordinate is 0 or above 1. The warning str_warning11
            // shows at once, whatever onFocusHelp is set to.
            if (error_flag == false)
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning11");
                warning_help.Visible = true;
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                help_icon.Visible = true;
                return;
            }

            //Color Profile作成
            bool check = Program.mainCtrl.makeColorProfile(cs_val, ct_val, gm_val);
            if (check == false)
            {
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_7"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                return;
            }
            if (name_flag == false)
            {
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_8"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                return;
            }

            // The header is filled only after the profile data has been built and the name is
            // known valid. The save dialog then writes both together in
            // saveColorProfDialog_FileOk.
            setHeaderParam();   //ヘッダー部用のデータを作成
            //save
            saveColorProfDialog.ShowDialog();
        }

        //"作成"入力項目をチェック
        private bool checkInputNum()
        {
            // Returns false at the first coordinate that is 0 or above 1, white point first, then
            // red, green and blue. D65 (0.3127, 0.3290) passes, and a typed 1.2 fails.
            int i, j;
            double num;
            for (i = 0; i < 1; i++)
            {
                for (j = 0; j < 2; j++)
                {
                    num = ct_val[i, j];
                    // Every coordinate must lie in (0, 1]. Negative values never reach these
                    // arrays, because the TextChanged handlers accept only num >= 0.
                    if (num > 1 || num == 0)
                    {
                        return false;
                    }
                }
            }
            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 2; j++)
                {
                    num = cs_val[i, j];
                    if (num > 1 || num == 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void do_button_MouseEnter(object sender, EventArgs e)
        {
            // Text and icon are always set, but both are only shown when onFocusHelp is true.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn17");
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = true;
            }
            help_icon.BackgroundImage = AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = true;
            }
        }

        private void do_button_MouseLeave(object sender, EventArgs e)
        {
            // Only hides the help when onFocusHelp is true. Otherwise a warning shown by a check
            // stays up after the pointer leaves.
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
        }

        //フォーム保存
        private void saveColorProfDialog_FileOk(object sender, CancelEventArgs e)
        {
            //数値ヘッダー部とカラープロファイルを一つにまとめる
            string strpath = saveColorProfDialog.FileName;
            // The header fields are packed into bytes in the shared h_ColorProfile buffer just
            // before writing, so the file always has the header set at the last successful Create.
            Program.mainCtrl.changeHeaderToBytes(Program.mainCtrl.h_colorProf, ref Program.mainCtrl.h_ColorProfile);

            //カラープロファイルデータの保存
            Program.mainCtrl.saveColorProfile(strpath, Program.mainCtrl.h_ColorProfile);
        }

        //Simpleムードに戻る--------------------
        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            // click_flag stops a second click from running the return-to-top steps again while the
            // form is closing.
            if (click_flag == true)
            {
                // A repeat click after the first one returns here without touching any window.
                return;
            }
            click_flag = true;
            // The top menu is shown before this form is hidden, so at least one window stays
            // visible.
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.ShowInTaskbar = false;
            this.Visible = false;

            // Close raises createProfile_FormClosing, which resets focusForm and ends the network
            // when it is open.
            this.Close();
        }

        //Simpleムードに戻る > パーツがフォーカスされた時--------------------
        private void totop_MouseEnter(object sender, EventArgs e)
        {
            // Same hover help as do_button_MouseEnter, with the return-to-top text str_help_btn16.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn16");
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = true;
            }
            help_icon.BackgroundImage = AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = true;
            }
        }

        //Simpleムードに戻る > パーツのフォーカスが外れた時--------------------
        private void totop_MouseLeave(object sender, EventArgs e)
        {
            // Same as do_button_MouseLeave: the help is hidden only when onFocusHelp is true.
            if (Program.mainCtrl.onFocusHelp == true)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                help_icon.Visible = false;
            }
        }

        private void createProfile_Load(object sender, EventArgs e)
        {
        }
        
        //フォームを閉じた時の処理
        private void createProfile_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing resets focusForm to 0, and if a network is open it is shut down, whichever
            // way the form was closed.
            Program.mainCtrl.focusForm = 0;

            //ネットワークを終了させる
            if (Program.mainCtrl.OkNetWork == true)
            {
                // Runs only when OkNetWork is true, so closing without an open network skips the
                // shutdown.
                Program.mainCtrl.shutDownNetwork();
            }
        }
    }
}
