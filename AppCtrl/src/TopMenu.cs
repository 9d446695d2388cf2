/*
 * Runs the top menu of the calibration software: six clickable icons each lead to another form,
 * and a switch button closes the menu. State is shared through Program.mainCtrl. Click handlers
 * call its network and query methods in a fixed order, check each step with showMessage, and read
 * the flags and projector type it exposes. They then set focusForm, show the next form and hide
 * the form held in Program.topMenu. Hover handlers swap pictures and show name and help text
 * according to onFocusName and onFocusHelp. Showing the form again resets every icon, and closing
 * it saves parameters and shuts down the network and sensor.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Network_Library;
using static AppCtrl.AppControl;

namespace AppCtrl
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class TopMenu : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set to true the first time the selected serial number has exactly 8 characters. Nothing
        /// in this form sets it back to false, so once one Calibration click has passed the length
        /// check, later clicks go on to the network steps even if the selected serial number
        /// changes.
        /// </summary>
        private bool checkSN_flag;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TopMenu()
        {
            // Builds every control and hooks up the event handlers; it has to run before anything
            // in this class reads a control.
            InitializeComponent();

            // Starts false, so the Calibration icon shows the str_warning0 state until an
            // 8-character serial number has been seen.
            this.checkSN_flag = false;
        }

        /// <summary>
        /// メッセージの表示
        /// </summary>
        /// <returns>エラー発生成否フラグ</returns>
        private bool showMessage()
        {
            // Callers run this straight after each Program.mainCtrl query. Any process_type other
            // than ProcessType.DO is treated as a failed step, so one error box appears and the
            // caller stops.
            if (Program.mainCtrl.process_type != ProcessType.DO)
            {
                // エラー発生メッセージを表示する。
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"),
                    Program.mainCtrl.rm.GetString("str_title_message1")
                    , MessageBoxButtons.OK);

                // False tells the calling click handler to restore the hand cursor and return
                // without opening a form, leaving the menu on screen.
                return false;
            }
            return true;
        }

        /// <summary>
        /// ソフトウェアバージョン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void soft_ver_name_Paint(object sender, PaintEventArgs e)
        {
            // Draws the version text itself on the transparent 360x25 picture box placed under the
            // logo, instead of using a Label.
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // Near-white (240,240,240) brush. The brush and font are created on every paint and
            // disposed right after drawing, so no GDI objects are kept between repaints.
            SolidBrush blackBrush = new SolidBrush(Color.FromArgb(240, 240, 240));
            Font f = new Font("Arial", 13.5f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);

            // Offset (6,1) keeps the 13.5-point bold italic text inside the box. The text comes
            // from the str_ver project resource, not from Program.mainCtrl.rm like the other texts
            // on this form.
            g.DrawString(Properties.Resources.str_ver, f, blackBrush, new PointF(6, 1));
            blackBrush.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// 著作権
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rights_name_Paint(object sender, PaintEventArgs e)
        {
            // Same drawing steps as the version text, but dimmer (200,200,200) and at 7 points to
            // fit the 320x15 box near the bottom edge.
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            SolidBrush blackBrush = new SolidBrush(Color.FromArgb(200, 200, 200));
            Font f = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, 0);

            // Reads str_rights from the project resources rather than from Program.mainCtrl.rm.
            g.DrawString(Properties.Resources.str_rights, f, blackBrush, new PointF(6, 1));
            blackBrush.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// Icon:Calibrationクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon1_MouseUp(object sender, MouseEventArgs e)
        {
            // Calibration click. The name label and the b hover picture stay in place while the
            // network steps run. The wait cursor set just below is switched back to the hand on
            // every return path.
            if (Program.mainCtrl.onFocusName)
                this.icon1_name.Visible = true;
            this.icon1_ref.BackgroundImage = Properties.Resources.icon1_b_ref;
            this.icon1.Cursor = Cursors.WaitCursor;

            // シリアルナンバーから対応機種を選択
            string str = Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
            // Only an 8-character serial number at current_num sets the flag. For example, a
            // 7-character entry leaves the flag as it was, and if it is still false, the
            // str_warning0 branch is taken with no network call.
            if (str.Length == 8)
            { this.checkSN_flag = true; }

            if (this.checkSN_flag == true)
            {
                // ネットワークの初期化
                Program.mainCtrl.initNetwork(CmdProc.CommandMode.NORMAL);

                // ネットワーク初期化成功？
                if (Program.mainCtrl.OkNetWork == true)
                {
                    // 機種情報取得
                    Program.mainCtrl.getModelType();
                    // After each query the handler checks showMessage. A failed step shows one
                    // error box and returns with the hand cursor restored, and the menu stays
                    // open.
                    if (!showMessage())
                    {
                        this.icon1.Cursor = Cursors.Hand;
                        return;
                    }
                    // OkModelType gates the input queries. When it is false, the str_warning2 text
                    // and the button40_a warning picture are used instead.
                    if (Program.mainCtrl.OkModelType == true)
                    {
                        // 入力activeの取得
                        Program.mainCtrl.getEnableInput();
                        // getEnableInput and then getInputType run in that order, each checked by
                        // showMessage, before any input field is read below.
                        if (!showMessage())
                        {
                            this.icon1.Cursor = Cursors.Hand;
                            return;
                        }
                        // 入力信号可否を取得
                        Program.mainCtrl.getInputType();
                        if (!showMessage())
                        {
                            this.icon1.Cursor = Cursors.Hand;
                            return;
                        }

                        // Irisタイプ確認
                        bool check_flag = Program.mainCtrl.checkDynamicIris();
                        // checkDynamicIris must report true before any form can open. Otherwise
                        // str_error_11 appears in a message box and the menu stays.
                        if (check_flag == true)
                        {
                            // 入力信号可否を取得
                            bool input_check = false;
                            // These six models accept any source except NOSIG and _OTHER, while
                            // every other model also rejects the two 4K sources. For example,
                            // _2D4K60Hz passes on an NX7 but fails on an X700, which then gets the
                            // str_warning3 state.
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.source_type != SourceType.NOSIG &&
                                    Program.mainCtrl.source_type != SourceType._OTHER)
                                    input_check = true;
                            }
                            else
                            {
                                // Models outside the list above additionally refuse _2D4K24Hz and
                                // _2D4K60Hz.
                                if (Program.mainCtrl.source_type != SourceType.NOSIG &&
                                    Program.mainCtrl.source_type != SourceType._OTHER &&
                                    Program.mainCtrl.source_type != SourceType._2D4K24Hz &&
                                    Program.mainCtrl.source_type != SourceType._2D4K60Hz)
                                    input_check = true;
                            }

                            // With a usable input, focusForm 1 records which icon led to
                            // SelectItem. The Environment Setting icon opens the same form with
                            // focusForm 4.
                            if (input_check == true)
                            {
                                // フォームの状態を変更しておく
                                Program.mainCtrl.focusForm = 1;
                                // Selectフォームへ
                                SelectItem selectForm = new SelectItem();
                                // ShowInTaskbar moves to the new form, so the taskbar shows the
                                // form in use while the menu is hidden.
                                selectForm.ShowInTaskbar = true;
                                selectForm.Visible = true;
                                // The new form is shown before the menu is hidden. Hiding fires
                                // TopMenu_VisibleChanged, which does nothing while Visible is
                                // false.
                                Program.topMenu.ShowInTaskbar = false;
                                Program.topMenu.Visible = false;
                            }
                            else
                            {
                                // A rejected input leaves the menu open and turns the shared help
                                // area into a warning: str_warning3 text with the button40_a
                                // picture in place of the usual button50_a.
                                this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning3");
                                this.warning_help.Visible = true;
                                this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                                this.help_icon.Visible = true;
                            }
                        }
                        else
                        {
                            // エラー発生メッセージを表示する。
                            MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_11"),
                                Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        // Reached when OkModelType is false after getModelType. The menu stays
                        // open with the str_warning2 text and the warning picture.
                        this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning2");
                        this.warning_help.Visible = true;
                        this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                        this.help_icon.Visible = true;
                    }
                }
                else
                {
                    // Reached when OkNetWork is false after initNetwork. The help text becomes
                    // str_warning1 and the help picture switches to button40_a.
                    this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning1");
                    this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                    this.help_icon.Visible = true;
                }
            }
            else
            {
                // Reached while checkSN_flag is still false, so initNetwork is never called on
                // this click.
                this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning0");
                this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                this.help_icon.Visible = true;
            }
            // Every path that does not return early ends here, including the one where the menu
            // has just been hidden.
            this.icon1.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Icon1:MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon1_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressed state: the reference picture switches to the c image. MouseUp then sets b,
            // and MouseLeave sets a.
            if (Program.mainCtrl.onFocusName)
                this.icon1_name.Visible = true;
            this.icon1_ref.BackgroundImage = Properties.Resources.icon1_c_ref;
        }

        /// <summary>
        /// Icon1:MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon1_MouseEnter(object sender, EventArgs e)
        {
            // Text is reloaded from the resource manager on each enter. Each label or help item is
            // made visible only when its onFocus setting is on.
            this.icon1_name.Text = Program.mainCtrl.rm.GetString("str_icon1");
            if (Program.mainCtrl.onFocusName)
                this.icon1_name.Visible = true;

            this.icon1_ref.BackgroundImage = Properties.Resources.icon1_b_ref;

            // The help line and help picture are shared by all icons and the switch button. Each
            // enter handler therefore rewrites both and resets the picture from any warning back
            // to button50_a.
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_icon1");
            if (Program.mainCtrl.onFocusHelp)
                this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
                this.help_icon.Visible = true;
        }

        /// <summary>
        /// Icon1:MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon1_MouseLeave(object sender, EventArgs e)
        {
            // Leaving hides the shared help items whatever the settings are, which also clears any
            // warning left by a failed click.
            if (Program.mainCtrl.onFocusName)
                this.icon1_name.Visible = false;
            this.icon1_ref.BackgroundImage = Properties.Resources.icon1_a_ref;

            this.warning_help.Visible = false;
            this.help_icon.Visible = false;
        }

        /// <summary>
        /// Icon1:MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon1_MouseMove(object sender, MouseEventArgs e)
        {
            // Re-runs the enter handler while the name label is hidden, for example when the menu
            // is shown again with the pointer already over the icon. If onFocusName is off, the
            // label never becomes visible, so every mouse move repeats the enter work.
            if (this.icon1_name.Visible == false)
                icon1_MouseEnter(sender, e);
        }

        /// <summary>
        /// Icon2:MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon2_MouseUp(object sender, MouseEventArgs e)
        {
            // Create click. Unlike the other network icons, a failed connection or an unknown
            // model does not stop it. Only a failed showMessage check after getModelType keeps the
            // menu open.
            if (Program.mainCtrl.onFocusName)
                this.icon2_name.Visible = true;
            this.icon2_ref.BackgroundImage = Properties.Resources.icon2_b_ref;
            this.icon2.Cursor = Cursors.WaitCursor;

            // ネットワークの初期化
            Program.mainCtrl.initNetwork(CmdProc.CommandMode.NORMAL);
            // ネットワーク初期化成功？
            if (Program.mainCtrl.OkNetWork == true)
            {
                // 機種情報取得
                Program.mainCtrl.getModelType();
                if (!showMessage())
                {
                    this.icon2.Cursor = Cursors.Hand;
                    return;
                }
            }

            // フォームの状態を変更しておく
            Program.mainCtrl.focusForm = 2;

            // Createフォームへ
            createProfile CreateForm = new createProfile();
            // createProfile opens with focusForm 2 whether OkNetWork was true or false, and
            // OkModelType is never read on this path.
            CreateForm.ShowInTaskbar = true;
            CreateForm.Visible = true;
            Program.topMenu.ShowInTaskbar = false;
            Program.topMenu.Visible = false;

            this.icon2.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Icon2:MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon2_MouseDown(object sender, MouseEventArgs e)
        {
            // Same press pattern as the Calibration icon, using the icon2 c image.
            if (Program.mainCtrl.onFocusName)
                this.icon2_name.Visible = true;
            this.icon2_ref.BackgroundImage = Properties.Resources.icon2_c_ref;
        }

        /// <summary>
        /// Icon2:MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon2_MouseEnter(object sender, EventArgs e)
        {
            // Loads str_icon2 and str_help_icon2. Otherwise it follows the same visibility rules
            // as the Calibration enter handler.
            this.icon2_name.Text = Program.mainCtrl.rm.GetString("str_icon2");
            if (Program.mainCtrl.onFocusName)
                this.icon2_name.Visible = true;

            this.icon2_ref.BackgroundImage = Properties.Resources.icon2_b_ref;

            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_icon2");
            if (Program.mainCtrl.onFocusHelp)
                this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
                this.help_icon.Visible = true;
        }

        /// <summary>
        /// Icon2:MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon2_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon2_name.Visible = false;
            // Back to the resting a image, and the shared help items are hidden.
            this.icon2_ref.BackgroundImage = Properties.Resources.icon2_a_ref;

            this.warning_help.Visible = false;
            this.help_icon.Visible = false;
        }

        /// <summary>
        /// Icon2:MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon2_MouseMove(object sender, MouseEventArgs e)
        {
            // Same re-entry rule as the Calibration icon, keyed on icon2_name.
            if (this.icon2_name.Visible == false)
                icon2_MouseEnter(sender, e);
        }

        /// <summary>
        /// Icon3:MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon3_MouseUp(object sender, MouseEventArgs e)
        {
            // Import / Export click. The query order matches Calibration: initNetwork,
            // getModelType, getEnableInput and getInputType, each query followed by showMessage.
            // There is no serial number or iris check.
            if (Program.mainCtrl.onFocusName)
                this.icon3_name.Visible = true;
            this.icon3_ref.BackgroundImage = Properties.Resources.icon3_b_ref;
            this.icon3.Cursor = Cursors.WaitCursor;

            // ネットワークの初期化
            Program.mainCtrl.initNetwork(CmdProc.CommandMode.NORMAL);
            // ネットワーク初期化成功？
            if (Program.mainCtrl.OkNetWork == true)
            {
                // 機種情報取得
                Program.mainCtrl.getModelType();
                if (!showMessage())
                {
                    this.icon3.Cursor = Cursors.Hand;
                    return;
                }
                if (Program.mainCtrl.OkModelType == true)
                {
                    // 入力activeの取得
                    Program.mainCtrl.getEnableInput();
                    if (!showMessage())
                    {
                        this.icon3.Cursor = Cursors.Hand;
                        return;
                    }
                    // 入力信号可否を取得
                    Program.mainCtrl.getInputType();
                    if (!showMessage())
                    {
                        this.icon3.Cursor = Cursors.Hand;
                        return;
                    }

                    // 入力信号可否を取得
                    bool input_check = false;
                    // NX9, NX7 and NX5 judge the input by source_type, while every other model
                    // uses the EnableInput flag. For example, an NX5 with source NOSIG fails and
                    // gets the str_warning3 state.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        if (Program.mainCtrl.source_type != SourceType.NOSIG &&
                            Program.mainCtrl.source_type != SourceType._OTHER)
                            input_check = true;
                    }
                    else
                    {
                        input_check = Program.mainCtrl.EnableInput;
                    }

                    // focusForm 3 is set before IEport is created and shown, and the menu is then
                    // hidden.
                    if (input_check == true)
                    {
                        // フォームの状態を変更しておく
                        Program.mainCtrl.focusForm = 3;
                        // IEportフォームへ
                        IEport IExportForm = new IEport();
                        IExportForm.ShowInTaskbar = true;
                        IExportForm.Visible = true;
                        Program.topMenu.ShowInTaskbar = false;
                        Program.topMenu.Visible = false;
                    }
                    else
                    {
                        // An unusable input leaves the menu open with the str_warning3 warning.
                        this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning3");
                        this.warning_help.Visible = true;
                        this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                        this.help_icon.Visible = true;
                    }
                }
                else
                {
                    // OkModelType false gives the str_warning2 state.
                    this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning2");
                    this.warning_help.Visible = true;
                    this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                    this.help_icon.Visible = true;
                }
            }
            else
            {
                // OkNetWork false gives the str_warning1 text with the warning picture.
                this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning1");
                this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                this.help_icon.Visible = true;
            }
            this.icon3.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Icon3:MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon3_MouseDown(object sender, MouseEventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon3_name.Visible = true;
            // Pressed c image for icon3.
            this.icon3_ref.BackgroundImage = Properties.Resources.icon3_c_ref;
        }

        /// <summary>
        /// Icon3:MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon3_MouseEnter(object sender, EventArgs e)
        {
            // Loads str_icon3 and str_help_icon3 into the name label and the shared help line.
            this.icon3_name.Text = Program.mainCtrl.rm.GetString("str_icon3");
            if (Program.mainCtrl.onFocusName)
                this.icon3_name.Visible = true;

            this.icon3_ref.BackgroundImage = Properties.Resources.icon3_b_ref;

            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_icon3");
            if (Program.mainCtrl.onFocusHelp)
                this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
                this.help_icon.Visible = true;
        }

        /// <summary>
        /// Icon3:MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon3_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon3_name.Visible = false;
            // Resting a image for icon3; the shared help items are hidden.
            this.icon3_ref.BackgroundImage = Properties.Resources.icon3_a_ref;

            this.warning_help.Visible = false;
            this.help_icon.Visible = false;
        }

        /// <summary>
        /// Icon3:MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon3_MouseMove(object sender, MouseEventArgs e)
        {
            // Same re-entry rule, keyed on icon3_name.
            if (this.icon3_name.Visible == false)
                icon3_MouseEnter(sender, e);
        }

        /// <summary>
        /// Icon4:MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon4_MouseUp(object sender, MouseEventArgs e)
        {
            // Environment Setting click. Same query order as Import / Export, followed by a color
            // profile check that applies to some models only.
            if (Program.mainCtrl.onFocusName)
                this.icon4_name.Visible = true;
            this.icon4_ref.BackgroundImage = Properties.Resources.icon4_b_ref;
            this.icon4.Cursor = Cursors.WaitCursor;

            // ネットワークの初期化
            Program.mainCtrl.initNetwork(CmdProc.CommandMode.NORMAL);
            // ネットワーク初期化成功？
            if (Program.mainCtrl.OkNetWork == true)
            {
                // 機種情報取得
                Program.mainCtrl.getModelType();
                if (!showMessage())
                {
                    this.icon4.Cursor = Cursors.Hand;
                    return;
                }
                if (Program.mainCtrl.OkModelType == true)
                {
                    // 入力activeの取得
                    Program.mainCtrl.getEnableInput();
                    if (!showMessage())
                    {
                        this.icon4.Cursor = Cursors.Hand;
                        return;
                    }
                    // 入力信号可否を取得
                    Program.mainCtrl.getInputType();
                    if (!showMessage())
                    {
                        this.icon4.Cursor = Cursors.Hand;
                        return;
                    }


                    bool color_check;
                    // Only X700, X500, X750 and X550 call checkColorProfile, and the result is
                    // also written to the console. All other models count as passing.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.X550)
                    {// XGシリーズ
                        // ColorProfile確認
                        color_check = Program.mainCtrl.checkColorProfile();
                        System.Console.WriteLine(string.Format("ColorProfile check : {0}", color_check));
                    }
                    else
                        color_check = true; // Colorprofile無し機種

                    // 入力信号可否を取得
                    bool input_check = false;
                    // Same input test as Import / Export. It is evaluated even when the color
                    // check has already failed.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        if (Program.mainCtrl.source_type != SourceType.NOSIG &&
                            Program.mainCtrl.source_type != SourceType._OTHER)
                            input_check = true;
                    }
                    else
                    {
                        input_check = Program.mainCtrl.EnableInput;
                    }

                    // The color check is tested first. A failed check shows str_error_12 in a
                    // message box even when the input would have been usable.
                    if (color_check == true)
                    {
                        if (input_check == true)
                        {
                            // フォームの状態を変更しておく
                            Program.mainCtrl.focusForm = 4;
                            // Selectフォームへ
                            SelectItem selectForm = new SelectItem();
                            // Opens the same SelectItem form as the Calibration icon; only
                            // focusForm 4 tells the two apart.
                            selectForm.ShowInTaskbar = true;
                            selectForm.Visible = true;
                            Program.topMenu.ShowInTaskbar = false;
                            Program.topMenu.Visible = false;
                        }
                        else
                        {
                            // An unusable input gives the str_warning3 state.
                            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning3");
                            this.warning_help.Visible = true;
                            this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                            this.help_icon.Visible = true;
                        }
                    }
                    else
                    {
                        // エラー発生メッセージを表示する。
                        MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_12"),
                            Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                    }
                }
                else
                {
                    // OkModelType false gives the str_warning2 state.
                    this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning2");
                    this.warning_help.Visible = true;
                    this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                    this.help_icon.Visible = true;
                }
            }
            else
            {
                // OkNetWork false gives the str_warning1 text.
                this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning1");
                this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                this.help_icon.Visible = true;
            }
            this.icon4.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Icon4:MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon4_MouseDown(object sender, MouseEventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon4_name.Visible = true;
            // Pressed c image for icon4.
            this.icon4_ref.BackgroundImage = Properties.Resources.icon4_c_ref;
        }

        /// <summary>
        /// Icon4:MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon4_MouseEnter(object sender, EventArgs e)
        {
            // Loads str_icon4 and str_help_icon4.
            this.icon4_name.Text = Program.mainCtrl.rm.GetString("str_icon4");
            if (Program.mainCtrl.onFocusName)
                this.icon4_name.Visible = true;

            this.icon4_ref.BackgroundImage = Properties.Resources.icon4_b_ref;

            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_icon4");
            if (Program.mainCtrl.onFocusHelp)
                this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
                this.help_icon.Visible = true;
        }

        /// <summary>
        /// Icon4:MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon4_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon4_name.Visible = false;
            // Resting a image for icon4; the shared help items are hidden.
            this.icon4_ref.BackgroundImage = Properties.Resources.icon4_a_ref;

            this.warning_help.Visible = false;
            this.help_icon.Visible = false;
        }

        /// <summary>
        /// Icon4:MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon4_MouseMove(object sender, MouseEventArgs e)
        {
            // Same re-entry rule, keyed on icon4_name.
            if (this.icon4_name.Visible == false)
                icon4_MouseEnter(sender, e);
        }

        /// <summary>
        /// Icon5:MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon5_MouseUp(object sender, MouseEventArgs e)
        {
            // Setting click. No network or model query is made, so settingMenu always opens and
            // the cursor never switches to the wait cursor.
            if (Program.mainCtrl.onFocusName)
                this.icon5_name.Visible = true;
            this.icon5_ref.BackgroundImage = Properties.Resources.icon5_b_ref;

            // フォームの状態を変更しておく
            Program.mainCtrl.focusForm = 5;
            // settingMenuフォームへ
            settingMenu SettingMenuForm = new settingMenu();
            // Same hand-over as the other icons, with focusForm set to 5 just above.
            SettingMenuForm.ShowInTaskbar = true;
            SettingMenuForm.Visible = true;
            Program.topMenu.ShowInTaskbar = false;
            Program.topMenu.Visible = false;
        }

        /// <summary>
        /// Icon5:MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon5_MouseDown(object sender, MouseEventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon5_name.Visible = true;
            // Pressed c image for icon5.
            this.icon5_ref.BackgroundImage = Properties.Resources.icon5_c_ref;
        }

        /// <summary>
        /// Icon5:MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon5_MouseEnter(object sender, EventArgs e)
        {
            // Loads str_icon5 and str_help_icon5.
            this.icon5_name.Text = Program.mainCtrl.rm.GetString("str_icon5");
            if (Program.mainCtrl.onFocusName)
                this.icon5_name.Visible = true;

            this.icon5_ref.BackgroundImage = Properties.Resources.icon5_b_ref;

            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_icon5");
            if (Program.mainCtrl.onFocusHelp)
                this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
                this.help_icon.Visible = true;
        }

        /// <summary>
        /// Icon5:MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon5_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon5_name.Visible = false;
            // Resting a image for icon5; the shared help items are hidden.
            this.icon5_ref.BackgroundImage = Properties.Resources.icon5_a_ref;

            this.warning_help.Visible = false;
            this.help_icon.Visible = false;
        }

        /// <summary>
        /// Icon5:MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon5_MouseMove(object sender, MouseEventArgs e)
        {
            // Same re-entry rule, keyed on icon5_name.
            if (this.icon5_name.Visible == false)
                icon5_MouseEnter(sender, e);
        }

        /// <summary>
        /// Icon7:MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon7_MouseUp(object sender, MouseEventArgs e)
        {
            // Gamma click. After the model query, only X750, X550, ZEUS_Z1, NX9, NX7 and NX5 go on
            // to getColorProfile. Any other model gets the same str_warning2 state as an unknown
            // model.
            if (Program.mainCtrl.onFocusName)
                this.icon7_name.Visible = true;
            this.icon7_ref.BackgroundImage = Properties.Resources.icon7_b_ref;
            this.icon7.Cursor = Cursors.WaitCursor; 
            
            // ネットワークの初期化
            Program.mainCtrl.initNetwork(CmdProc.CommandMode.NORMAL);
            // ネットワーク初期化成功？
            if (Program.mainCtrl.OkNetWork == true)
            {
                // 機種情報取得
                Program.mainCtrl.getModelType();
                if (!showMessage())
                {
                    this.icon7.Cursor = Cursors.Hand;
                    return;
                }
                if (Program.mainCtrl.OkModelType == true)
                {
                    // Gamma対応機種？
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        // ガンマ情報取得
                        Program.mainCtrl.getColorProfile();
                        // A failed getColorProfile step stops here, before focusForm is changed.
                        if (!showMessage())
                        {
                            this.icon7.Cursor = Cursors.Hand;
                            return;
                        }

                        // フォームの状態を変更しておく
                        Program.mainCtrl.focusForm = 7;
                        // createGammaフォームへ
                        createGamma GammaForm = new createGamma();
                        // createGamma opens with focusForm 7. There are no enable-input or
                        // input-signal queries on this path.
                        GammaForm.ShowInTaskbar = true;
                        GammaForm.Visible = true;
                        Program.topMenu.ShowInTaskbar = false;
                        Program.topMenu.Visible = false;
                    }
                    else
                    {
                        // A model outside the Gamma list shows str_warning2 with the warning
                        // picture.
                        this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning2");
                        this.warning_help.Visible = true;
                        this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                        this.help_icon.Visible = true;
                    }
                }
                else
                {
                    this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning2");
                    this.warning_help.Visible = true;
                    this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                    this.help_icon.Visible = true;
                }
            }
            else
            {
                // OkNetWork false gives the str_warning1 text.
                this.warning_help.Text = Program.mainCtrl.rm.GetString("str_warning1");
                this.help_icon.BackgroundImage = Properties.Resources.button40_a;
                this.help_icon.Visible = true;
            }
            this.icon7.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Icon7:MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon7_MouseDown(object sender, MouseEventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon7_name.Visible = true;
            // Pressed c image for icon7.
            this.icon7_ref.BackgroundImage = Properties.Resources.icon7_c_ref;
        }

        /// <summary>
        /// Icon7:MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon7_MouseEnter(object sender, EventArgs e)
        {
            // Loads str_icon7 and str_help_icon7.
            this.icon7_name.Text = Program.mainCtrl.rm.GetString("str_icon7");
            if (Program.mainCtrl.onFocusName)
                this.icon7_name.Visible = true;

            this.icon7_ref.BackgroundImage = Properties.Resources.icon7_b_ref;

            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_icon7");
            if (Program.mainCtrl.onFocusHelp)
                this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
                this.help_icon.Visible = true;
        }

        /// <summary>
        /// Icon7:MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon7_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusName)
                this.icon7_name.Visible = false;
            // Resting a image for icon7; the shared help items are hidden.
            this.icon7_ref.BackgroundImage = Properties.Resources.icon7_a_ref;

            this.warning_help.Visible = false;
            this.help_icon.Visible = false;
        }

        /// <summary>
        /// Icon7:MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon7_MouseMove(object sender, MouseEventArgs e)
        {
            // Same re-entry rule, keyed on icon7_name.
            if (this.icon7_name.Visible == false)
                icon7_MouseEnter(sender, e);
        }

        /// <summary>
        /// Button1 MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_MouseUp(object sender, MouseEventArgs e)
        {
            // Closing runs TopMenu_FormClosing, which saves parameters and releases the
            // connections.
            this.Close();
        }

        /// <summary>
        /// Button1 MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_MouseEnter(object sender, EventArgs e)
        {
            // Shows str_help_btn1 in the shared help area. This button has no name label, so only
            // onFocusHelp matters.
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn1");
            if (Program.mainCtrl.onFocusHelp)
                this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
                this.help_icon.Visible = true;
        }

        /// <summary>
        /// Button1 MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_MouseLeave(object sender, EventArgs e)
        {
            // Hides the shared help items whatever onFocusHelp is set to.
            this.warning_help.Visible = false;
            this.help_icon.Visible = false;
        }

        /// <summary>
        /// フォーム　終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            // パラメータ保存
            Program.mainCtrl.saveInitParameter();

            // ネットワーク切断
            if (Program.mainCtrl.OkNetWork == true)
                Program.mainCtrl.shutDownNetwork();

            // 輝度センサ切断
            if (Program.mainCtrl.OkConnectSensor == true)
            {
                // センサ消灯
                if (Program.mainCtrl.OnSensorLED == true)
                    Program.mainCtrl.setLEDStatus(false);
                // The LED is switched off first, and only when OnSensorLED reports it lit; then
                // the sensor connection is shut down. Saving parameters and closing the network
                // happen earlier in this handler.
                Program.mainCtrl.shutDownSensor();
            }
        }

        /// <summary>
        /// フォーム　起動時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopMenu_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 本画面の再表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopMenu_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when a click handler hides the menu, and only the change
            // back to visible is handled. At the click, the name labels and reference pictures
            // keep their hover or pressed state, so each icon is put back to rest here.
            if (this.Visible == true)
            {
                // 初期化
                if (Program.mainCtrl.onFocusName == true)
                    this.icon1_name.Visible = false;
                // changeImageType(LEAVE) puts back the resting image of each icon control; the
                // icon_ref picture boxes are reset separately to their "a" images.
                this.icon1.changeImageType(Icon_Library.Icon1.ImageType.LEAVE);
                // The reference pictures go back to their a images, the same ones MouseLeave sets.
                this.icon1_ref.BackgroundImage = Properties.Resources.icon1_a_ref;
                this.warning_help.Visible = false;
                this.help_icon.Visible = false;

                if (Program.mainCtrl.onFocusName == true)
                    this.icon2_name.Visible = false;
                this.icon2.changeImageType(Icon_Library.Icon2.ImageType.LEAVE);
                this.icon2_ref.BackgroundImage = Properties.Resources.icon2_a_ref;
                this.warning_help.Visible = false;
                this.help_icon.Visible = false;

                if (Program.mainCtrl.onFocusName == true)
                    this.icon3_name.Visible = false;
                this.icon3.changeImageType(Icon_Library.Icon3.ImageType.LEAVE);
                this.icon3_ref.BackgroundImage = Properties.Resources.icon3_a_ref;
                this.warning_help.Visible = false;
                this.help_icon.Visible = false;

                if (Program.mainCtrl.onFocusName == true)
                    this.icon4_name.Visible = false;
                this.icon4.changeImageType(Icon_Library.Icon4.ImageType.LEAVE);
                this.icon4_ref.BackgroundImage = Properties.Resources.icon4_a_ref;
                this.warning_help.Visible = false;
                this.help_icon.Visible = false;

                if (Program.mainCtrl.onFocusName == true)
                    this.icon5_name.Visible = false;
                this.icon5.changeImageType(Icon_Library.Icon5.ImageType.LEAVE);
                this.icon5_ref.BackgroundImage = Properties.Resources.icon5_a_ref;
                this.warning_help.Visible = false;
                this.help_icon.Visible = false;

                // Name labels are hidden only when onFocusName is on, the same condition under
                // which the hover handlers show them.
                if (Program.mainCtrl.onFocusName == true)
                    this.icon7_name.Visible = false;
                this.icon7.changeImageType(Icon_Library.Icon7.ImageType.LEAVE);
                this.icon7_ref.BackgroundImage = Properties.Resources.icon7_a_ref;
                this.warning_help.Visible = false;
                this.help_icon.Visible = false;


            }
        }

    }
}
