/*
 * A wizard step that shows, live, how far the colour sensor sits from the projector. On load it
 * saves and zeroes the projector's dynamic-control or HDR10/HLG picture-mode settings, starts an
 * internal test pattern, and starts a background thread in getMeasuredVal. That thread polls the
 * sensor in a loop. Each reading is turned into a horizontal position for the sensor and PC icons
 * and into an LED on/off state, and both are marshalled to the UI thread with Invoke. Back
 * restores the saved settings; Back and Next each open another form. Closing turns off the pattern
 * and LED and aborts the thread.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using static AppCtrl.AppControl;
using Icon_Library;

namespace AppCtrl
{
    public partial class SetItem : Form
    {
        /// <summary>
        /// Requested LED state, computed on the sensor thread and passed to changeLEDStatus through
        /// Invoke.
        /// </summary>
        private enum LEDStatus {ON, OFF};
        private delegate void displayWarning();
        private delegate void delegateShowErrorMessage();
        /// <summary>
        /// Delegates wrap UI methods so the sensor thread can call them through Control.Invoke
        /// instead of touching controls directly.
        /// </summary>
        private delegate void changeLocation(int x);
        private delegate void displayLEDStatus(LEDStatus status);

        /// <summary>
        /// Created and started at the end of SetItem_Load; both closing paths abort it if it is
        /// running.
        /// </summary>
        private Thread sensorThread;
        //constance
        private const double MAX_VAL = 30000d;			        //max value
        /// <summary>
        /// The _I1PRO constants replace the plain ones when sensor_type is I1PRO. MAX_VAL is the
        /// normalized reading at which the icon reaches its far end.
        /// </summary>
        private const double MAX_VAL_I1PRO = 2500d;			        //max value
        private const double MIN_VAL = 50d;                         //min value
        private const double MIN_VAL_I1PRO = 5d;                    //min value
        /// <summary>
        /// Normalized readings within [MIN_RANGE, MAX_RANGE] (or the I1PRO pair) turn the sensor
        /// LED on; readings outside it turn the LED off.
        /// </summary>
        private const double MAX_RANGE = 11550d;                    //max range
        private const double MAX_RANGE_I1PRO = 2200d;               //max range
        private const double MIN_RANGE = 1000d;                     //min range
        private const double MIN_RANGE_I1PRO = 60d;                 //min range
        /// <summary>
        /// Written into mainCtrl.Y_val when a measurement fails; it is tested before the general
        /// negative-value case, because -1 is also negative.
        /// </summary>
        private const double MEASURE_ERROR = -1d;
        private const double MEASURE_TIME = 0.5d;			        //measure time [sec]
        /// <summary>
        /// The Y constants match the designer positions of PC, PC_name, itemLine, Item and
        /// item_name, so only the x coordinate moves.
        /// </summary>
        private const int PC_Y = 400;                               // PCと直線の位置
        private const int PCNAME_Y = 387;                           // PCの名前の位置
        private const int LINE_Y = 341;                             // センサへの直線
        private const int SENSOR_Y = 310;                           // センサ位置
        private const int SENSORNAME_Y = 297;                       // センサ名の位置
        private const int PC_OFFSETX = -30;                         // PC位置のx座標オフセット
        private const int PCNAME_OFFSETX = -30;                     // PC名のｘ座標オフセット
        private const int LINE_OFFSETX = 0;                         // 直線のx座標オフセット 
        private const int SENSOR_OFFSETX = -10;                     // センサのｘ座標オフセット
        private const int SENSORNAME_OFFSETX = -25;                 // センサ名のｘ座標オフセット
        /// <summary>
        /// The x span of the icon group runs from LENGTH_MIN to LENGTH_MAX, a width of 430 px,
        /// which is the factor used in getMeasuredVal.
        /// </summary>
        private const double LENGTH_MAX = 580.0d;		            // Maximum length of a straight line for pc
        private const double LENGTH_MIN = 150.0d;                   // Minimum length of a straight line for pc

        /// <summary>
        /// The latest reading divided by MIN_RANGE; it is written only by the sensor thread.
        /// </summary>
        private double _Y;                                          // sensor measure value

        /// <summary>
        /// Set on the first Back or Next mouse-up, so repeated clicks cannot open a second form or
        /// close this one twice.
        /// </summary>
        private bool click_flag;                                    // to avoid double click

        /// <summary>
        /// constructor
        /// </summary>
        public SetItem()
        {
            InitializeComponent();

            Title.Text = Program.mainCtrl.rm.GetString("str_title_setItem");   
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_setItem");

            // For the I1PRO sensor only the label text changes; the image set here is the same one
            // the designer assigns.
            if (Program.mainCtrl.sensor_type == SensorType.I1PRO)
            {
                item_name.Text = Program.mainCtrl.rm.GetString("str_icon8");
                Item.Image = AppCtrl.Properties.Resources.Spider1_a;
            }

            click_flag = false;

            //set a target
            showRange();
        }

        /// <summary>
        /// x is the position of the vertical connector line. The sensor icon, its label, the PC
        /// icon and the PC label are placed at fixed offsets from it, so the whole group slides
        /// together. Example: x = 560 puts Item at 550 and PC at 530, which are the designer's
        /// starting spots.
        /// </summary>
        private void changeLocate(int x)
        {
            Point p = new Point(x + SENSOR_OFFSETX, SENSOR_Y);
            Item.Location = p;

            Point p1 = new Point(x + SENSORNAME_OFFSETX, SENSORNAME_Y);
            item_name.Location = p1;

            Point p2 = new Point(x , LINE_Y);
            itemLine.Location = p2;

            Point p3 = new Point(x + PC_OFFSETX, PC_Y);
            PC.Location = p3;

            Point p4 = new Point(x + PCNAME_OFFSETX, PCNAME_Y);
            PC_name.Location = p4;
        }

        /// <summary>
        /// Called on the UI thread once per loop pass, so the LED command is resent on every
        /// reading, not only when the state changes.
        /// </summary>
        private void changeLEDStatus(LEDStatus status)
        {
            switch (status)
            {
                case LEDStatus.ON:
                    Program.mainCtrl.setLEDStatus(true);
                    break;

                case LEDStatus.OFF:
                    Program.mainCtrl.setLEDStatus(false);
                    break;

                default:
                    break;
            }     
        }

        /// <summary>
        /// 警告を表示する
        /// </summary>
        private void displaySensorError() 
        {
            warning_help.Text = Program.mainCtrl.rm.GetString("str_warning5");
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = true;
            }

            help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = true;
            }
        }

         /// <summary>
        /// turn off help and warning
        /// </summary>
        public void offDisplaySensorError()
        {
            // Each control is hidden only while onFocusHelp is set. With help off, the show
            // methods never made them visible.
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = false;
            }

            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = false;
            }
        }

        /// <summary>
        /// Runs on sensorThread. The loop has no exit of its own; it ends only when the thread is
        /// aborted by showErrorMessage or SetItem_FormClosing. Each pass measures, moves the icons,
        /// then updates the LED.
        /// </summary>
        public void getMeasuredVal()
        {
            bool isLoop = true;

            delegateShowErrorMessage dsem = new delegateShowErrorMessage(showErrorMessage);

            while (isLoop)
            {
                Thread.Sleep(100);
                // Takes a MEASURE_TIME (0.5 s) reading and leaves the luminance result in
                // mainCtrl.Y_val, which is read right after. The sleeps space out the polls.
                Program.mainCtrl.getValue(MEASURE_TIME, measureType.BACK_XYZ);
                Thread.Sleep(10);

                // Invoke is synchronous, so the thread waits while the retry dialog is open. If
                // Retry reconnects, the loop goes on measuring.
                if (Program.mainCtrl.Y_val == MEASURE_ERROR)
                {
                    //show error message
                    this.Invoke(dsem);
                    continue;
                }

                // A negative reading other than -1 is clamped to 0 in the shared Y_val. The icons
                // then jump to the position a zero reading would give: LENGTH_MIN normally, or
                // LENGTH_MAX for I1PRO, because the I1PRO axis is mirrored below.
                if (Program.mainCtrl.Y_val < 0)
                {
                    Program.mainCtrl.Y_val = 0.0d;

                    double y;
                    // The empty catch blocks around Invoke keep the loop alive if the call throws,
                    // for example while the form's handle is being destroyed during closing.
                    if (Program.mainCtrl.sensor_type == SensorType.I1PRO)
                        y = LENGTH_MAX;
                    else
                        y = LENGTH_MIN;
                    
                    try
                    {
                        changeLocation cl = new changeLocation(changeLocate);
                        this.Invoke(cl, new object[] { (int)y });
                    }
                    catch { }
                    continue;
                }

                //normalize the measured value
                _Y = Program.mainCtrl.Y_val / MIN_RANGE;
                
                //calc the location where PC should be placed
                //取る値が大きくなると直線の長さが変わる値
                //MAX_VAL = 30000
                double max_val = MAX_VAL;
                // _Y is Y_val divided by MIN_RANGE (1000) for both sensor types; only the
                // full-scale value differs.
                if (Program.mainCtrl.sensor_type == SensorType.I1PRO)
                    max_val = MAX_VAL_I1PRO;
  
                double y_len;
                // A square-root curve spreads low readings over more pixels. Example: Y_val =
                // 7,500,000 gives _Y = 7500; 7500/30000 = 0.25, and its square root is 0.5, so 430
                // × 0.5 + 150 = 365. Readings above max_val are pinned at LENGTH_MAX.
                if (_Y <= max_val)
                    y_len = 430.0d * Math.Pow(_Y / max_val, (1 / 2.0d)) + LENGTH_MIN;
                else
                    y_len = LENGTH_MAX;
 
                // For I1PRO the position is reflected about 365, the middle of 150..580, so 150
                // becomes 580 and 580 becomes 150; larger readings then move the icons left
                // instead of right.
                if (Program.mainCtrl.sensor_type == SensorType.I1PRO)
                {
                    double center_y = 365;
                    y_len = 2 * center_y - y_len;
                }

                try
                {
                    changeLocation cl = new changeLocation(changeLocate);
                    this.Invoke(cl, new object[] { (int)y_len });
                }
                catch { }

                // The LED window is checked against _Y, not against the pixel position. Example:
                // _Y = 7500 is inside [1000, 11550] for the default sensor (LED on), but above
                // 2200 for I1PRO (LED off).
                double max_range = MAX_RANGE;
                double min_range = MIN_RANGE;
                if (Program.mainCtrl.sensor_type == SensorType.I1PRO)
                {
                    max_range = MAX_RANGE_I1PRO;
                    min_range = MIN_RANGE_I1PRO;

                }
                LEDStatus current_led_status;
                if (_Y >= min_range && _Y <= max_range)
                    current_led_status = LEDStatus.ON;
                else
                    current_led_status = LEDStatus.OFF;

                try
                {
                    displayLEDStatus displedstatus = new displayLEDStatus(changeLEDStatus);
                    this.Invoke(displedstatus, new object[] { current_led_status });
                }
                catch { }
            }
        }

        /// <summary>
        /// display the target box
        /// </summary>
        private void showRange()
        {
            // Invalidate queues a repaint, and Range_Paint draws the target box.
            Range.Invalidate();
        }

        private void Range_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Color.FromArgb(240, 154, 0), 2);
            // The rectangle is inset by 1 px so the 2 px pen stroke stays inside the 189×80
            // control.
            g.DrawRectangle(p, 1, 1, 187, 78);
            p.Dispose();
        }

        private void showErrorMessage()
        {
            // The sensor type is captured before shutdown and written back before initSensor, so
            // re-initialization uses the type in effect when the error happened.
            SensorType st = Program.mainCtrl.sensor_type;

            Program.mainCtrl.shutDownSensor();

            DialogResult dr = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_2_1"),
                Program.mainCtrl.rm.GetString("str_title_message1"),
                MessageBoxButtons.RetryCancel);
            // Only a Retry that reconnects returns and keeps the form open. Cancel, or a failed
            // reconnect, shows a message and falls through to tear down the wizard.
            if (dr == DialogResult.Retry)
            {
                Program.mainCtrl.sensor_type = st;
                Program.mainCtrl.initSensor();
                if (true == Program.mainCtrl.OkConnectSensor)
                    return;
                else
                    MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_4"),
                    Program.mainCtrl.rm.GetString("str_title_message1"),
                    MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_3"),
                    Program.mainCtrl.rm.GetString("str_title_message1"),
                    MessageBoxButtons.OK);
            }

            // A value of -1 in the *_before fields means nothing was saved. Each saved setting is
            // written back and reset to -1, so it is restored only once.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 && Program.mainCtrl.dynamic_ctrl_status_before != -1)
            {
                Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                Program.mainCtrl.dynamic_ctrl_status_before = -1;
            }
            if (Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                if (Program.mainCtrl.hdr10_picturemode_before != -1)
                {
                    Program.mainCtrl.setHDR10PictureMode(Program.mainCtrl.hdr10_picturemode_before);
                    Program.mainCtrl.hdr10_picturemode_before = -1;
                }
                if (Program.mainCtrl.hlg_picturemode_before != -1)
                {
                    Program.mainCtrl.setHLGPictureMode(Program.mainCtrl.hlg_picturemode_before);
                    Program.mainCtrl.hlg_picturemode_before = -1;
                }
            }
            if (Program.mainCtrl.OnReonInternalPattern == true)
            {
                Program.mainCtrl.setTestPattern(0x00);
            }
            if (Program.mainCtrl.OnSensorLED == true)
            {
                Program.mainCtrl.setLEDStatus(false);
            }
            // Runs on the UI thread while the sensor thread is blocked in Invoke. The ThreadState
            // check skips Abort for a thread that never started or has already finished.
            if (sensorThread.ThreadState != ThreadState.Stopped &&
                sensorThread.ThreadState != ThreadState.Unstarted)
            {
                sensorThread.Abort();
            }
            // Returns to the top menu. Close then raises SetItem_FormClosing, which repeats the
            // pattern, LED and thread checks.
            Program.mainCtrl.focusForm = (int)TargetForm.Main;
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.Visible=false;
            this.Close();
        }
        #region GUI response

        private void Back_MouseUp(object sender, MouseEventArgs e)
        {
            // The flag is never cleared, because the form closes on both paths.
            if (click_flag == true) return;
            click_flag = true;

            // Restores the settings that SetItem_Load saved, so going back leaves the projector as
            // it was before this step.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 && Program.mainCtrl.dynamic_ctrl_status_before != -1)
            {
                Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                Program.mainCtrl.dynamic_ctrl_status_before = -1;
            }
            if (Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                if (Program.mainCtrl.hdr10_picturemode_before != -1)
                {
                    Program.mainCtrl.setHDR10PictureMode(Program.mainCtrl.hdr10_picturemode_before);
                    Program.mainCtrl.hdr10_picturemode_before = -1;
                }
                if (Program.mainCtrl.hlg_picturemode_before != -1)
                {
                    Program.mainCtrl.setHLGPictureMode(Program.mainCtrl.hlg_picturemode_before);
                    Program.mainCtrl.hlg_picturemode_before = -1;
                }
            }

            // The previous step is opened before this form is hidden and closed, so a visible
            // wizard window is always shown.
            SelectItem sel = new SelectItem();
            sel.ShowInTaskbar = true;
            sel.Visible = true;
            this.Visible = false;
            this.Close();

        }

        private void Back_MouseEnter(object sender, EventArgs e)
        {
            // display the help description
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn3");
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = true;
            }

            // change the image
            help_icon.BackgroundImage = AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = true;
            }
        }

        private void Back_MouseLeave(object sender, EventArgs e)
        {
            // turn off the help description
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = false;
            }

            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = false;
            }

        }

        private void Next_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag == true) return;
            click_flag = true;

            // Unlike Back, this path keeps the saved *_before values in mainCtrl and does not
            // restore them.
            setTarget st = new setTarget();
            st.ShowInTaskbar = true;
            st.Visible = true;
            this.Visible = false;
            this.Close();
        }

        private void Next_MouseEnter(object sender, EventArgs e)
        {
            // display the help description
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn4");
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = true;
            }

            // change the image
            help_icon.BackgroundImage = AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = true;
            }
        }

        private void Next_MouseLeave(object sender, EventArgs e)
        {
            // turn off the help description
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = false;
            }

            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = false;
            }

        }

        #endregion

        /// <summary>
        /// Runs on every close path, including the Back, Next and error paths. It stops only the
        /// pattern, LED and thread; the saved picture settings are restored by Back and
        /// showErrorMessage, not here.
        /// </summary>
        private void SetItem_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Program.mainCtrl.OnReonInternalPattern == true)
            {
                Program.mainCtrl.setTestPattern(0x00);
            }
            if (Program.mainCtrl.OnSensorLED == true)
            {
                Program.mainCtrl.setLEDStatus(false);
            }
            // Abort ends the endless polling loop; without it, the loop would keep calling Invoke
            // on a closed form.
            if (sensorThread.ThreadState != ThreadState.Stopped &&
                sensorThread.ThreadState != ThreadState.Unstarted)
            {
                sensorThread.Abort();
            }
        }

        private void SetItem_Load(object sender, EventArgs e)
        {
            // Each save-and-reset runs only when the matching *_before field is -1. This keeps a
            // later visit from overwriting the original value with the 0 set here.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
            {
                Program.mainCtrl.getPctAdjParam(6);

                if (-1 == Program.mainCtrl.dynamic_ctrl_status_before)
                {
                    int dynamic_ctrl_status = 0;
                    Program.mainCtrl.getDynamicCtrlStatus(out dynamic_ctrl_status);
                    // A value is saved only when it is nonzero. If it is already 0, nothing needs
                    // resetting and the field stays -1, so nothing is restored later.
                    if (dynamic_ctrl_status != 0)
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(0);
                        Program.mainCtrl.dynamic_ctrl_status_before = dynamic_ctrl_status;
                    }
                }
            }
            // HDR10 and HLG modes are saved and zeroed independently, and each has its own -1
            // marker.
            if (Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                if (-1 == Program.mainCtrl.hdr10_picturemode_before)
                {
                    // save the picture mode and reset it
                    int picture_mode = 0;
                    Program.mainCtrl.getHDR10PictureMode(out picture_mode);
                    if (0 != picture_mode)
                    {
                        Program.mainCtrl.setHDR10PictureMode(0);
                        Program.mainCtrl.hdr10_picturemode_before = picture_mode;
                    }
                }

                if (-1 == Program.mainCtrl.hlg_picturemode_before)
                {
                    // save the picture mode and reset it
                    int picture_mode = 0;
                    Program.mainCtrl.getHLGPictureMode(out picture_mode);
                    if (0 != picture_mode)
                    {
                        Program.mainCtrl.setHLGPictureMode(0);
                        Program.mainCtrl.hlg_picturemode_before = picture_mode;
                    }
                }
            }

            //display the internal test pattern
            if (Program.mainCtrl.OnReonInternalPattern == false)
            {
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    Program.mainCtrl.setTestPattern(0x05);
                }
                else if (Program.mainCtrl.PJ_Type == ProjectorType.X700
                         || Program.mainCtrl.PJ_Type == ProjectorType.X500
                         || Program.mainCtrl.PJ_Type == ProjectorType.X750
                         || Program.mainCtrl.PJ_Type == ProjectorType.X550
                         || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1
                         || Program.mainCtrl.PJ_Type == ProjectorType.NX9
                         || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                         || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                {
                    Program.mainCtrl.setTestPattern(0x08);
                }
            }

            // Started last, after the projector has been set up, so the first readings are taken
            // under the pattern chosen here.
            sensorThread = new Thread(new ThreadStart(getMeasuredVal));
            sensorThread.Start();
        }

        private void SetItem_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void SetItem_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void Item_MouseUp(object sender, MouseEventArgs e)
        {
        }
    }
}
