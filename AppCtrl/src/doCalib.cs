using System;
using System.Text;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace AppCtrl
{
	public partial class doCalib : System.Windows.Forms.Form
	{
        #region--委譲----------------------------------------------
        //ステータス位置用
        private delegate void delegateChangeStatusLocation();

        //ログ値用
        private delegate void delegateMeasureIt(double sec, AppControl.measureType type);
        /// <summary>
        /// Worker threads call these through Invoke so that the Log TextBox is only touched on the
        /// UI thread.
        /// </summary>
        private delegate void delegateGammaLogToText(int color, int step, double value);
        /// <summary>
        /// Matches colorLogToText. The step passed is the colour pattern index 0 to 3, which picks
        /// the White, Red, Green or Blue heading. The three values are the X, Y and Z readings
        /// after the run has divided them by 1000.
        /// </summary>
        private delegate void delegateColorLogToText(int step, double value_x, double value_y, double value_z);
        /// <summary>
        /// Matches logLogToText. The run methods pass one of the 15 log pattern indexes with the
        /// matching log_before or log_after values, and logLogToText turns them into chromaticity
        /// x, y and luminance before appending them.
        /// </summary>
        private delegate void delegateLogLogToText(int step, double value_x, double value_y, double value_z);

        //メッセージ用
        private delegate void delegateMessageToText(string str_message);
        /// <summary>
        /// Runs showMessage on the UI thread after each projector command. showMessage does nothing
        /// unless process_type reports a failure.
        /// </summary>
        private delegate bool delegateOnMeasureFlag();
        /// <summary>
        /// Takes no arguments, so the run methods can pass it to Invoke after each projector
        /// command without building an argument list.
        /// </summary>
        private delegate void delegateShowMessage();
        /// <summary>
        /// Runs showErrorMessage on the UI thread when the sensor reports -1. The worker waits
        /// inside Invoke until the dialog is closed.
        /// </summary>
        private delegate void delegateShowErrorMessage();

        //ウィンドウ閉じる用
        private delegate void delegateCloseThisForm();
        #endregion

        /// <summary>
        /// Top-left of the spinner for phases 0 and 1. The spinner moves down OFFFSET pixels for
        /// each phase after that.
        /// </summary>
        private const int PROGRESS_X = 220;
        /// <summary>
        /// With OFFFSET at 110, the spinner rows fall at y = 75 for phases 0 and 1, 185 for phase
        /// 2, 295 for phase 3 and 405 for phase 4. The x position stays at 220 in every row.
        /// </summary>
        private const int PROGRESS_Y = 75;
        private const int STATUS_X = 218;
        private const int STATUS_Y = 198;
        /// <summary>
        /// Spacing between phase rows. It has to match the 110-pixel spacing used for the labels
        /// and triangles in progress_label_Paint.
        /// </summary>
        private const int OFFFSET = 110;

        /// <summary>
        /// Steps in the gamma write-back: 3 makeP1Data calls plus 3 colours × 32 LUT blocks = 3 +
        /// 96 = 99.
        /// </summary>
        private const int GAMMA_CALC_STEP = 99;
        /// <summary>
        /// Steps in the colour write-back: makeM2Data, two readMatrixFromSAX calls, makeM0Data and
        /// two writeMatrixToSAX calls = 6.
        /// </summary>
        private const int COLOR_CALC_STEP = 6;

        /// <summary>
        /// Wait in milliseconds before setBypass at the start of a run: 5 seconds.
        /// </summary>
        private const int START_WAIT_TIME = 5000;
        /// <summary>
        /// Pause in milliseconds between a pattern command and the sensor read in the LEOCI gamma
        /// and colour loops.
        /// </summary>
        private const int MEASURE_WAIT_TIME = 10;

        /// <summary>
        /// Phase of the calibration run, read by both worker threads and the paint handlers: 0 is
        /// the log before calibration, 1 gamma, 2 colour, 3 calculation and write-back, 4 the log
        /// after calibration. The run loops end when it reaches 5. Stop and sensor-retry set it
        /// back to 0.
        /// </summary>
        private int status;
        /// <summary>
        /// Steps done in the current phase. The worker thread raises it and progress_Paint divides
        /// it by that phase's total to get the percentage, so every skipped branch adds the steps
        /// it would have taken.
        /// </summary>
        private int cntStep;
        /// <summary>
        /// Gamma measurement points per colour. doCalib_Load presets it from gammaCalibType, and
        /// startCalib replaces it once a run reaches phase 1. A skipped gamma phase and the phase-1
        /// progress total both use it.
        /// </summary>
        private int stepGamma;
        /// <summary>
        /// Set to 1 only when low latency was on and was switched off for the run. The run switches
        /// it back on at its end, or when it stops, only if this is non-zero.
        /// </summary>
        private int ll_status_before = 0;
        /// <summary>
        /// CMD status read after low latency is switched off. Non-zero means it was forced to 0 and
        /// is written back at the run's end, or when it stops.
        /// </summary>
        private int cmd_status_before = 0;
        /// <summary>
        /// True while worker threads are running. Stop_MouseUp uses it to decide between aborting
        /// and restarting.
        /// </summary>
        private bool calibStart_Stop;
        /// <summary>
        /// Animation frame from 0 to 6. showProgress advances it and the spinner drawing in
        /// progress_Paint reads it.
        /// </summary>
        private int cntProgress;
        /// <summary>
        /// Keeps a second click on the top button from opening a second dialog while the first is
        /// still open. It is cleared again only when that dialog is cancelled.
        /// </summary>
        private Boolean click_flag = false;

        /// <summary>
        /// Runs one of DoCalib, DoCalib_ZEUS or DoCalib_LEOCI, chosen by projector type. It is
        /// stopped with Abort from the Stop button, from the error dialogs and when the form
        /// closes.
        /// </summary>
        private Thread calibThread;
        /// <summary>
        /// Runs showProgress, which never returns by itself and ends only when aborted.
        /// </summary>
        private Thread progressThread;


        /// <summary>
        /// CMS register that holds the projector's test-pattern setting. It is read at the start of
        /// a run and written back at the end or on abort.
        /// </summary>
        ushort TEST_PATTERN_ZEUS = 0x28;
        /// <summary>
        /// -1 means no test-pattern value has been captured. Every restore checks for this and sets
        /// the field back to -1 afterwards, so a value is written back only once.
        /// </summary>
        private int test_pattern_status_before = -1;

        /// <summary>
        /// CMS register set to 1 while calibration runs and to 0 on finish or abort.
        /// </summary>
        ushort VP_CALIB_FLAG_ZEUS = 0x16;

        /// <summary>
        /// Lamp power saved before the ZEUS colour phase forces it to '1'. -1 means nothing is
        /// pending, so the value is restored only once, whichever path ends the run.
        /// </summary>
        private int lamp_power_status_before = -1;

        /// <summary>
        /// Only prepares the form: it sets the title and the counters but starts no thread. The run
        /// itself begins in doCalib_Load, which the framework raises after construction, before the
        /// form is first shown.
        /// </summary>
        public doCalib()
		{
			//
			// WIN フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            // The title text comes from the resource table, so it follows the selected UI
            // language.
            Title.Text = Program.mainCtrl.rm.GetString("str_title_doCalib");

            //スタートポイント初期化
            status = 0;
            // A zero count makes progress_Paint show 0% until the first phase adds steps, whatever
            // divisor that phase uses.
            cntStep = 0;
            // Frame 0 leaves the spinner blank in phases 0, 1, 2 and 4, so the first repaint after
            // construction shows no dots in those phases.
            cntProgress = 0;
            // Placeholder only. doCalib_Load replaces it from gammaCalibType before any thread
            // starts.
            stepGamma = 20;
            // Stays false until doCalib_Load starts both threads and sets it to true. Stop_MouseUp
            // and Stop_MouseEnter both read it, to choose their action and their help text.
            calibStart_Stop = false;
            click_flag = false;
		}

        /// <summary>
        /// Gives other code access to the current phase.
        /// </summary>
        public int statusCalib
        {
            // The getter and setter use the same field that the worker thread advances after each
            // phase, with no lock, so a caller sees whatever value was last written.
            get
            {
                return status;
            }
            set
            {
                // A new value changes which switch case the run loop enters on its next pass and
                // which row the paint handlers draw. It does not stop, start or restart either
                // thread.
                status = value;
            }
        }

        #region--測定処理----------------------------------------------------
        /// <summary>
        /// Writes one gamma reading to the log. The step is shown 1-based with two digits and the
        /// value with four integer and three decimal places: step 4, value 12.3456 gives " Step
        /// 05: -&gt;   Value :  0012.346". The colour index is not printed.
        /// </summary>
        private void gammaLogToText(int color, int step, double value)
        {
            // The line is built in full and appended once per reading, so each gamma point adds
            // exactly one line to the log.
            string str_point;

            // {0,0:D2} pads to two digits but never cuts: index 0 prints as 01 and index 32 as 33.
            // {1,7:0000.000} keeps four integer digits, so 0.5 prints as 0000.500.
            str_point = string.Format(" Step  {0,0:D2}: ->   Value :  {1, 7:0000.000}\r\n",
                                      step + 1, value);

            // Touches the Log control, so it has to run on the UI thread. The run methods reach it
            // only through Invoke with deleGammaLog.
            Log.AppendText(str_point);
            return;
        }

        /// <summary>
        /// Writes one colour reading. Steps 0 to 3 match the four colorCalib patterns: white, red,
        /// green, blue. Any other step gets only a blank label.
        /// </summary>
        private void colorLogToText(int step, double value_x, double value_y, double value_z)
        {
            // str_point holds the heading chosen by step, and str_temp holds the formatted X, Y, Z
            // line. The two are appended together below.
            string str_point, str_temp;

            switch (step)
            {
                case 0:
                    str_point = " White\r\n";
                    break;
                case 1:
                    str_point = " Red\r\n";
                    break;
                case 2:
                    str_point = " Green\r\n";
                    break;
                case 3:
                    str_point = " Blue\r\n";
                    break;
                default:
                    // The fallback is a single space with no line break, so for an unexpected step
                    // the values follow on the same line as that space.
                    str_point = " ";
                    break;
            }

            // Each value uses the pattern 0000.000 in a field of width 7. So 0.25 prints as
            // 0000.250 and 12.3456 as 0012.346. A larger number widens the field instead of being
            // cut.
            str_temp = string.Format("    X :    {0, 7:0000.000},    Y :    {1, 7:0000.000},    Z :    {2, 7:0000.000}\r\n",
                                     value_x, value_y, value_z);
            
            // Heading and values go out in one AppendText call, so they always land in the log
            // together.
            Log.AppendText(str_point + str_temp);

            return;
        }

        /// <summary>
        /// Writes one of the 15 log patterns as chromaticity x, y and luminance. Step 6 prints
        /// neither a label nor values, so only its line break is left out as well.
        /// </summary>
        private void logLogToText(int step, double value_x, double value_y, double value_z)
        {
            // str_point is the pattern label and hoge the formatted line of values. x_val and
            // y_val are the chromaticity, and y_hoge is the luminance shown.
            string str_point;
            string hoge;
            double x_val, y_val, y_hoge;

            // The gray labels follow the index: step n from 7 to 13 shows (n − 6) × 12.5%, so step
            // 7 is 12.5% and step 13 is 87.5%. Step 14 is full white.
            switch (step)
            {

                case 0:
                    str_point = " Red\t(100.0%) ->";
                    break;
                case 1:
                    str_point = " Green\t(100.0%) ->";
                    break;
                case 2:
                    str_point = " Blue\t(100.0%) ->";
                    break;
                case 3:
                    str_point = " Cyan\t(100.0%) ->";
                    break;
                case 4:
                    str_point = " Magenta\t(100.0%) ->";
                    break;
                case 5:
                    str_point = " Yellow\t(100.0%) ->";
                    break;
                case 7:
                    str_point = " Gray\t(  12.5%) ->";
                    break;
                case 8:
                    str_point = " Gray\t(  25.0%) ->";
                    break;
                case 9:
                    str_point = " Gray\t(  37.5%) ->";
                    break;
                case 10:
                    str_point = " Gray\t(  50.0%) ->";
                    break;
                case 11:
                    str_point = " Gray\t(  62.5%) ->";
                    break;
                case 12:
                    str_point = " Gray\t(  75.0%) ->";
                    break;
                case 13:
                    str_point = " Gray\t(  87.5%) ->";
                    break;
                case 14:
                    str_point = " White\t(100.0%) ->";
                    break;
                // Index 6 and any index outside 0 to 14 land here with an empty label.
                default:
                    str_point = "";
                    break;
            }

            // Chromaticity is X/(X+Y+Z) and Y/(X+Y+Z). When the sum is 0, as with a dark reading
            // clamped to zero, everything is shown as 0 so there is no division by zero. Example:
            // X=0.3, Y=0.3, Z=0.4 gives x=0.300, y=0.300, Lv=0.300.
            if ((value_x + value_y + value_z) > 0)
            {
                x_val = value_x / (value_x + value_y + value_z);
                y_val = value_y / (value_x + value_y + value_z);
                // Lv is the Y value itself, which the callers have already divided by 1000, so a
                // raw sensor Y of 120000 is shown as 0120.000.
                y_hoge = value_y;
            }
            else
            {
                // A sum of 0 or below shows x, y and Lv as 0. The callers clamp each value to 0
                // before passing it, so only an all-zero reading reaches this branch from them.
                x_val = 0;
                y_val = 0;
                y_hoge = 0;
            }

            if (step != 6)
            {
                // x and y use F3 in width 7, so 0.3127 prints as "  0.313". Lv uses the same
                // 0000.000 pattern as the other log methods.
                hoge = string.Format("  x :{0, 7:F3},  y :{1, 07:F3},  Lv :  {2, 7:0000.000}\r\n",
                                x_val, y_val, y_hoge);
            }
            else
            {
                hoge = "";
            }

            //同じ位置に表示
            Log.AppendText(str_point + hoge);
            return;
        }

        /// <summary>
        /// Appends the string exactly as given, with no line break added. Callers put \r\n wherever
        /// a line has to end, and several calls can build one line, as the ** status markers do.
        /// </summary>
        private void messageToText(string str_message)
        {
            Log.AppendText(str_message);
            return;
        }
        #endregion

        /// <summary>
        /// Moves the spinner to the row of the current phase. Phases 0 and 1 share the top row.
        /// Example: phase 3 puts it at y = 75 + 2×110 = 295. Any other value leaves it where it is.
        /// </summary>
        private void changeStatusLocation()
        {
            // Runs on the UI thread through Invoke from showProgress, so the Location change
            // happens on the thread that owns the control.
            switch (status)
            {
                // Phases 0 and 1 share the top row, where progress_label_Paint also draws the
                // arrow for both.
                case 0:
                    progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
                    break;
                case 1:
                    progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
                    break;
                case 2:
                    progress.Location = new Point(PROGRESS_X, PROGRESS_Y + OFFFSET);
                    break;
                case 3:
                    progress.Location = new Point(PROGRESS_X, PROGRESS_Y + OFFFSET*2);
                    break;
                case 4:
                    progress.Location = new Point(PROGRESS_X, PROGRESS_Y + OFFFSET*3);
                    break;
                // status 5, reached when the run loop ends, falls here, so the spinner stays on
                // the Log row where phase 4 left it.
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on progressThread. Moving the control must go through Invoke, but Invalidate only
        /// queues a repaint, so it is called here directly. The loop never exits and the thread is
        /// ended with Abort.
        /// </summary>
        private void showProgress()
        {
            // Created once before the loop and reused on every pass, so each pass only pays for
            // the Invoke.
            delegateChangeStatusLocation deleLocation = new delegateChangeStatusLocation(changeStatusLocation);
            // Each pass sleeps 200 ms, so one full cycle of seven frames takes about 1.4 seconds
            // plus the time spent in Invoke.
            while (true)
            {
                //状態によってプログレスの位置を変更
                Invoke(deleLocation);

                //プログレスバーを動かす
                Thread.Sleep(200);
                // Only this thread writes cntProgress. progress_Paint reads it on the UI thread
                // when the repaint queued below runs.
                cntProgress++;
                // The frame wraps after 6, giving seven frames: 0 shows nothing, 1 to 6 light one
                // dot each.
                if (cntProgress == 7)
                {
                    cntProgress = 0;
                }
                // One repaint draws both the percentage text and the spinner, because
                // progress_Paint handles both.
                this.progress.Invalidate();

                //右ログのバナー表示もかえる
                this.progress_label.Invalidate();
            }
        }

        /// <summary>
        /// Draws the percentage and the dot spinner inside the progress picture box. It runs on the
        /// UI thread and reads status, cntStep and stepGamma, which the worker thread writes.
        /// </summary>
        private void progress_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // d is the step total for the current phase, and str_count is the text drawn above the
            // spinner.
            int d;
            String str_count;

            // Antialiasing smooths the edges of the dots, which are only 7.5 to 14 pixels across.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // d is the number of steps in the current phase, so cntStep×100/d is the percentage.
            // Phase 0 has 15 log patterns, or 1 when both gamma and colour are off, because only a
            // single cntStep++ happens then.
            switch (status)
            {
                case 0:
                    
                    if (Program.mainCtrl.swGamma || Program.mainCtrl.swColor) d = 15;
                    else d = 1;
                    break;
                case 1:
                    // Three colours × stepGamma points. Example: stepGamma 20 gives d = 60, and
                    // cntStep 30 shows 50%.
                    d = stepGamma * 3;
                    break;
                case 2:
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        // On ZEUS the colour phase repeats for 4 LD current steps. Each step has 4
                        // readings plus 6 calculation and write steps, so d = 16 + 24 = 40.
                        d = 16 + 24;
                    }
                    else
                    {
                        // Other projectors take one reading per colour pattern (white, red, green
                        // and blue), so the phase has 4 steps.
                        d = 4;
                    }
                    break;
                case 3:
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        // On ZEUS the colour data is written during phase 2, so phase 3 counts
                        // only the gamma write-back.
                        d = GAMMA_CALC_STEP;
                    }
                    else
                    {
                        // Example: 99 + 6 = 105 steps. After the 3 P1 calculations and 32 LUT
                        // writes, cntStep 35 shows 35 × 100 / 105 = 33%.
                        d = GAMMA_CALC_STEP + COLOR_CALC_STEP;
                    }
                    break;
                case 4:
                    // Phase 4 takes 15 log readings.
                    d = 15;
                    break;
                default:
                    // After the loop ends, status is 5 and the run sets cntStep to 1, so d = 1
                    // shows 100%.
                    d = 1;
                    break;
                
            }

            // パーセントを計算
            str_count=string.Format(@" {0,3:D}%", cntStep * 100 / d);

            //画面に現在の進捗っぱーせんぐをかく
            SolidBrush str_brush = new SolidBrush(Color.FromArgb(210, 190, 190));
            // The percentage uses integer division, so it rounds down. 59 of 60 gamma steps gives
            // 5900 / 60 = 98%, and only the last step shows 100%.
            Font str_font = new Font("Arial", 9, FontStyle.Bold);
            // The {0,3:D} field pads the number to three characters, so 5% and 100% end at the
            // same place.
            g.DrawString(str_count, str_font, str_brush, new PointF(40, 115));

            // The colour sets differ by phase: pastel for measuring phases 0, 2 and 4, a grey ramp
            // for gamma, and one highlight with a dim colour for the calculation phase.
            SolidBrush Cir0_brush, Cir1_brush, Cir2_brush, Cir3_brush, Cir4_brush, Cir5_brush;
            switch (status)
            {

                case 0:
                    // Phase 0 uses six pastel colours, one per dot: red, yellow, green, cyan, blue
                    // and magenta, from left to right.
                    Cir0_brush = new SolidBrush(Color.FromArgb(224, 160, 160));
                    Cir1_brush = new SolidBrush(Color.FromArgb(224, 224, 160));
                    Cir2_brush = new SolidBrush(Color.FromArgb(160, 224, 160));
                    Cir3_brush = new SolidBrush(Color.FromArgb(160, 224, 224));
                    Cir4_brush = new SolidBrush(Color.FromArgb(160, 160, 224));
                    Cir5_brush = new SolidBrush(Color.FromArgb(224, 160, 224));
                    break;

                case 1:
                    // The gamma ramp rises from 96 to 255 in each channel, so the six dots
                    // brighten from left to right.
                    Cir0_brush = new SolidBrush(Color.FromArgb(96, 96, 96));
                    Cir1_brush = new SolidBrush(Color.FromArgb(128, 128, 128));
                    Cir2_brush = new SolidBrush(Color.FromArgb(160, 160, 160));
                    Cir3_brush = new SolidBrush(Color.FromArgb(192, 192, 192));
                    Cir4_brush = new SolidBrush(Color.FromArgb(204, 204, 204));
                    Cir5_brush = new SolidBrush(Color.FromArgb(255, 255, 255));
                    break;

                case 2:
                    Cir0_brush = new SolidBrush(Color.FromArgb(224, 160, 160));
                    Cir1_brush = new SolidBrush(Color.FromArgb(224, 224, 160));
                    Cir2_brush = new SolidBrush(Color.FromArgb(160, 224, 160));
                    Cir3_brush = new SolidBrush(Color.FromArgb(160, 224, 224));
                    Cir4_brush = new SolidBrush(Color.FromArgb(160, 160, 224));
                    Cir5_brush = new SolidBrush(Color.FromArgb(224, 160, 224));
                    break;

                case 3:
                    // Phase 3 draws only with Cir0 and Cir1. Cir0 at 224 is the moving highlight,
                    // and Cir1 at 96 fills the other five dots.
                    Cir0_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    Cir1_brush = new SolidBrush(Color.FromArgb(96, 96, 96));
                    Cir2_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    Cir3_brush = new SolidBrush(Color.FromArgb(128, 128, 128));
                    Cir4_brush = new SolidBrush(Color.FromArgb(128, 128, 128));
                    Cir5_brush = new SolidBrush(Color.FromArgb(128, 128, 128));
                    break;

                case 4:
                    Cir0_brush = new SolidBrush(Color.FromArgb(224, 160, 160));
                    Cir1_brush = new SolidBrush(Color.FromArgb(224, 224, 160));
                    Cir2_brush = new SolidBrush(Color.FromArgb(160, 224, 160));
                    Cir3_brush = new SolidBrush(Color.FromArgb(160, 224, 224));
                    Cir4_brush = new SolidBrush(Color.FromArgb(160, 160, 224));
                    Cir5_brush = new SolidBrush(Color.FromArgb(224, 160, 224));
                    break;

                default:
                    // status 5, after the run ends, gets light brushes, but none of the drawing
                    // branches below handles 5, so only the 100% text appears.
                    Cir0_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    Cir1_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    Cir2_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    Cir3_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    Cir4_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    Cir5_brush = new SolidBrush(Color.FromArgb(224, 224, 224));
                    break;

            }

            //大きいくるくるを書く場合
            if (status == 1 | status == 2)
            {
                // The nested tests make the spinner cumulative: frame n draws dots 1 to n. Frame 3
                // shows three dots and frame 6 all six, growing from 7.5 to 14 pixels wide.
                if (cntProgress != 0)
                {
                    g.FillEllipse(Cir0_brush, 20, 56.25f, 7.5f, 7.5f);
                    if (cntProgress != 1)
                    {
                        g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                        if (cntProgress != 2)
                        {
                            g.FillEllipse(Cir2_brush, 44, 55.25f, 9.5f, 9.5f);
                            if (cntProgress != 3)
                            {
                                g.FillEllipse(Cir3_brush, 57+0.5f, 54.5f, 11f, 11f);
                                if (cntProgress != 4)
                                {
                                    g.FillEllipse(Cir4_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                                    // Only frame 6 reaches this largest dot at x = 89.
                                    if (cntProgress != 5) g.FillEllipse(Cir5_brush, 89, 53f, 14f, 14f);
                                }
                            }
                        }
                    }
                }
            }
            else if (status == 3)
            {
                // Phase 3 draws all six dots every frame, with one highlighted dot that moves
                // along the row. Frame 0 shows them all dim.
                if (cntProgress == 1)
                {
                    g.FillEllipse(Cir0_brush, 20, 56.25f, 7.5f, 7.5f);
                    g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                    g.FillEllipse(Cir1_brush, 44, 55.25f, 9.5f, 9.5f);
                    g.FillEllipse(Cir1_brush, 57+0.5f, 54.5f, 11f, 11f);
                    g.FillEllipse(Cir1_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                    g.FillEllipse(Cir1_brush, 89, 53f, 14f, 14f);
                }
                else if (cntProgress == 2)
                {
                    g.FillEllipse(Cir1_brush, 20, 56.25f, 7.5f, 7.5f);
                    g.FillEllipse(Cir0_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                    g.FillEllipse(Cir1_brush, 44, 55.25f, 9.5f, 9.5f);
                    g.FillEllipse(Cir1_brush, 57+0.5f, 54.5f, 11f, 11f);
                    g.FillEllipse(Cir1_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                    g.FillEllipse(Cir1_brush, 89, 53f, 14f, 14f);
                }
                else if (cntProgress == 3)
                {
                    g.FillEllipse(Cir1_brush, 20, 56.25f, 7.5f, 7.5f);
                    g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                    g.FillEllipse(Cir0_brush, 44, 55.25f, 9.5f, 9.5f);
                    g.FillEllipse(Cir1_brush, 57+0.5f, 54.5f, 11f, 11f);
                    g.FillEllipse(Cir1_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                    g.FillEllipse(Cir1_brush, 89, 53f, 14f, 14f);
                }
                else if (cntProgress == 4)
                {
                    g.FillEllipse(Cir1_brush, 20, 56.25f, 7.5f, 7.5f);
                    g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                    g.FillEllipse(Cir1_brush, 44, 55.25f, 9.5f, 9.5f);
                    g.FillEllipse(Cir0_brush, 57+0.5f, 54.5f, 11f, 11f);
                    g.FillEllipse(Cir1_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                    g.FillEllipse(Cir1_brush, 89, 53f, 14f, 14f);
                }
                else if (cntProgress == 5)
                {
                    g.FillEllipse(Cir1_brush, 20, 56.25f, 7.5f, 7.5f);
                    g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                    g.FillEllipse(Cir1_brush, 44, 55.25f, 9.5f, 9.5f);
                    g.FillEllipse(Cir1_brush, 57+0.5f, 54.5f, 11f, 11f);
                    g.FillEllipse(Cir0_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                    g.FillEllipse(Cir1_brush, 89, 53f, 14f, 14f);
                }
                else if (cntProgress == 6)
                {
                    g.FillEllipse(Cir1_brush, 20, 56.25f, 7.5f, 7.5f);
                    g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                    g.FillEllipse(Cir1_brush, 44, 55.25f, 9.5f, 9.5f);
                    g.FillEllipse(Cir1_brush, 57+0.5f, 54.5f, 11f, 11f);
                    g.FillEllipse(Cir1_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                    g.FillEllipse(Cir0_brush, 89, 53f, 14f, 14f);
                }
                else
                {
                    g.FillEllipse(Cir1_brush, 20, 56.25f, 7.5f, 7.5f);
                    g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                    g.FillEllipse(Cir1_brush, 44, 55.25f, 9.5f, 9.5f);
                    g.FillEllipse(Cir1_brush, 57+0.5f, 54.5f, 11f, 11f);
                    g.FillEllipse(Cir1_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                    g.FillEllipse(Cir1_brush, 89, 53f, 14f, 14f);
                }
            }
            //小さいくるくるを書く場合
            else if (status == 0 | status == 4)
            {
                // Phases 0 and 4 draw only a single dot, at the position given by the frame. Frame
                // 0 shows nothing.
                if (cntProgress == 1)
                {
                    g.FillEllipse(Cir0_brush, 20, 56.25f, 7.5f, 7.5f);
                }
                else if (cntProgress == 2)
                {
                    g.FillEllipse(Cir1_brush, 31+0.5f, 55.75f, 8.5f, 8.5f);
                }
                else if (cntProgress == 3)
                {
                    g.FillEllipse(Cir2_brush, 44, 55.25f, 9.5f, 9.5f);
                }
                else if (cntProgress == 4)
                {
                    g.FillEllipse(Cir3_brush, 57+0.5f, 54.5f, 11f, 11f);
                }
                else if (cntProgress == 5)
                {
                    g.FillEllipse(Cir4_brush, 72.5f, 53.75f, 12.5f, 12.5f);
                }
                else if (cntProgress == 6)
                {
                    g.FillEllipse(Cir5_brush, 89, 53f, 14f, 14f);
                }
            }

            // Brushes and font are made again on every paint, so they are disposed here. Without
            // this, each 200 ms repaint would leave GDI handles behind.
            str_brush.Dispose();
            str_font.Dispose();
            Cir0_brush.Dispose();
            Cir1_brush.Dispose();
            Cir2_brush.Dispose();
            Cir3_brush.Dispose();
            Cir4_brush.Dispose();
            Cir5_brush.Dispose();
        }


        /// <summary>
        /// Draws the four phase labels with an arrow at the active row. The triangles step down by
        /// 110 pixels like the spinner. The active label uses the upright font in orange, the
        /// others italic in grey.
        /// </summary>
        private void progress_label_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            string str_gamma = " Gamma ";
            string str_color = " Color ";
            string str_data = " Data ";
            string str_log = " Log ";

            // Both fonts are Arial 20 and differ only in style: italic for the inactive labels,
            // upright for the active one.
            Font str_large_font = new Font("Arial", 20, FontStyle.Italic);
            Font str_small_font = new Font("Arial", 20);

            // Alpha 204 leaves the grey labels slightly transparent, while the orange brush at
            // alpha 255 is opaque.
            SolidBrush str_gray_brush = new SolidBrush(Color.FromArgb(204, 160, 160, 160));
            SolidBrush str_orange_brush = new SolidBrush(Color.FromArgb(255, 240, 160, 0));
            // Alpha 64 draws the arrow as a faint wash behind the label text.
            SolidBrush triRight_brush = new SolidBrush(Color.FromArgb(64, 192, 192, 192));

            PointF[] triRight;
            PointF[] triRightG;
            PointF[] triRightC;
            PointF[] triRightD;
            PointF[] triRightL;


            switch (status)
            {

                // Phase 0 shows only the "Log" label, in the top row.
                case 0:
                    // Each arrow spans x 5 to 180 and 80 pixels of height, with its tip halfway
                    // down at y + 40. The phase rows add 0, 110, 220 or 330 to y.
                    triRight = new PointF[]
					   {
							new PointF(5,20),
							new PointF(180,20+40),
							new PointF(5,20+80)
					   };

                    g.FillPolygon(triRight_brush, triRight);
                    // Phase 0 draws its Log label in the italic grey style on the top row, where
                    // the Gamma label sits in phase 1.
                    g.DrawString(str_log, str_large_font, str_gray_brush, new PointF(20, 30+12));
                    break;
                case 1:
                    triRightG = new PointF[]
					   {
							new PointF(5,20),
							new PointF(180,20+40),
							new PointF(5,20+80)
					   };

                    g.FillPolygon(triRight_brush, triRightG);
                    // Labels step 5 pixels right and 110 down per row, at x 5, 10, 15 and 20, so
                    // they form a slanted column beside the arrow.
                    g.DrawString(str_gamma, str_small_font, str_orange_brush, new PointF(5, 30+12));

                    g.DrawString(str_color, str_large_font, str_gray_brush, new PointF(10, 30+110+12));
                    g.DrawString(str_data, str_large_font, str_gray_brush, new PointF(15, 30+220+12));
                    g.DrawString(str_log, str_large_font, str_gray_brush, new PointF(20, 30+330+12));
                    break;
                case 2:
                    triRightC = new PointF[]
					   {
							new PointF(5,20+110),
							new PointF(180,20+40+110),
							new PointF(5,20+80+110)
					   };

                    g.FillPolygon(triRight_brush, triRightC);
                    g.DrawString(str_gamma, str_large_font, str_gray_brush, new PointF(5, 30+12));

                    g.DrawString(str_color, str_small_font, str_orange_brush, new PointF(10, 30+110+12));
                    g.DrawString(str_data, str_large_font, str_gray_brush, new PointF(15, 30+220+12));
                    g.DrawString(str_log, str_large_font, str_gray_brush, new PointF(20, 30+330+12));
                    break;
                case 3:
                    triRightD = new PointF[]
					   {
							new PointF(5,20+220),
							new PointF(180,20+40+220),
							new PointF(5,20+80+220)
					   };
                    g.FillPolygon(triRight_brush, triRightD);

                    g.DrawString(str_gamma, str_large_font, str_gray_brush, new PointF(5, 30+12));
                    g.DrawString(str_color, str_large_font, str_gray_brush, new PointF(10, 30+110+12));
                    g.DrawString(str_data, str_small_font, str_orange_brush, new PointF(15, 30+220+12));
                    g.DrawString(str_log, str_large_font, str_gray_brush, new PointF(20, 30+330+12));
                    break;
                case 4:
                    triRightL = new PointF[]
					   {
							new PointF(5,20+330),
							new PointF(180,20+40+330),
							new PointF(5,20+80+330)
					   };
                    g.FillPolygon(triRight_brush, triRightL);

                    g.DrawString(str_gamma, str_large_font, str_gray_brush, new PointF(5, 30+12));
                    g.DrawString(str_color, str_large_font, str_gray_brush, new PointF(10, 30+110+12));
                    g.DrawString(str_data, str_large_font, str_gray_brush, new PointF(15, 30+220+12));
                    g.DrawString(str_log, str_small_font, str_orange_brush, new PointF(20, 30+330+12));
                    break;
                // status 5 after the run draws all four labels grey with no arrow, so no phase is
                // marked once the run ends.
                default:
                    g.DrawString(str_gamma, str_large_font, str_gray_brush, new PointF(5, 30+12));
                    g.DrawString(str_color, str_large_font, str_gray_brush, new PointF(10, 30+110+12));
                    g.DrawString(str_data, str_large_font, str_gray_brush, new PointF(15, 30+220+12));
                    g.DrawString(str_log, str_large_font, str_gray_brush, new PointF(20, 30+330+12));
                    break;
            }

            // The fonts and brushes are made on each repaint and disposed here. showProgress
            // requests a repaint about every 200 ms.
            str_large_font.Dispose();
            str_small_font.Dispose();
            str_gray_brush.Dispose();
            str_orange_brush.Dispose();
            triRight_brush.Dispose();
        }


        /// <summary>
        /// Wraps a sensor read so it can be called through a delegate. The run methods call
        /// getValue directly instead.
        /// </summary>
        private void measureIt(double sec, AppControl.measureType type)
        {
            // Whatever getValue stores in X_val, Y_val and Z_val stays there for the caller to
            // read. This method returns nothing.
            Program.mainCtrl.getValue(sec, type);
            return;
        }

        #region-- 計算処理 ----------------------------------------
        /// <summary>
        /// Runs on the UI thread at the end of a successful run. The result form is shown before
        /// this form closes, so one window is always visible.
        /// </summary>
        private void closeThisForm()
        {
            //次画面へ
            resultCalib fCalib = new resultCalib();

            // The result form goes into the taskbar because this form is about to hide and close.
            fCalib.ShowInTaskbar = true;
            fCalib.Visible = true;

            this.Visible = false;

            // Close raises doCalib_FormClosing, which aborts calibThread. The run method that
            // invoked this method is still waiting inside that Invoke at this point.
            Close();
        }



        /// <summary>
        /// Run for projectors other than ZEUS_Z1 and the NX models. It goes through phases 0 to 4
        /// on calibThread and sends every UI change through Invoke.
        /// </summary>
        private void DoCalib()
        {
            int i;            //繰り返しカウンタ用
            int j;            //繰り返しカウンタ用

            // Holds the value each pattern command returns for one reading. It is passed to
            // getValue and not kept afterwards.
            double retval;        //計算戻り値格納用
            string str_temp;    //テンポラリ文字列
            // The gamma value read back from measureVal_GR, GG or GB for the log line.
            double measureVal;

            // Each delegate wraps a method that touches the form. The worker calls them only
            // through Invoke, which blocks until the UI thread has run them, so log lines appear
            // in run order.
            delegateGammaLogToText deleGammaLog = new delegateGammaLogToText(gammaLogToText);
            delegateColorLogToText deleColorLog = new delegateColorLogToText(colorLogToText);
            delegateLogLogToText deleLogLog = new delegateLogLogToText(logLogToText);
            delegateMessageToText deleMessage = new delegateMessageToText(messageToText);
            delegateShowMessage deleShowMessage = new delegateShowMessage(showMessage);
            delegateShowErrorMessage deleShowError = new delegateShowErrorMessage(showErrorMessage);

            delegateMeasureIt deleMeasureIt = new delegateMeasureIt(measureIt);
            delegateCloseThisForm deleCloseThisForm = new delegateCloseThisForm(closeThisForm);

            Boolean fullmode = false;
            // For the custom colour profiles, colour temperature and gamma are logged as " - "
            // instead of their OSD names.
            if (Program.mainCtrl.osdName.colorProfile == "Custom1") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom2") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom3") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom4") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom5") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom6") fullmode = true;
            else fullmode = false;

            // status is both the loop index and the phase the paint handlers show, so each pass
            // moves the arrow and the spinner to the next row.
            do
            {
                switch (status)
                {
                    case 0:  //キャリブレーション前の測定
                        // The banner goes out in three appends. The middle line has no trailing
                        // line break, because the next string starts with one.
                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "                                Start Calibration" ;
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n start time :";
                        // The "/" in the pattern is the current culture's date separator, so the
                        // printed separator follows the system's culture settings. HH gives a
                        // 24-hour clock.
                        str_temp += DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
                        Invoke(deleMessage, str_temp);

                        // Picture mode, colour profile, colour temperature, gamma and serial
                        // number are joined into one string and logged with a single Invoke.
                        str_temp = "\r\n  Picture Mode\t: ";
                        str_temp += Program.mainCtrl.osdName.pictureMode;

                        str_temp += "\r\n  Color Profile\t: ";
                        str_temp += Program.mainCtrl.osdName.colorProfile;

                        str_temp += "\r\n  Color Temp.\t: ";
                        if (!fullmode) str_temp += Program.mainCtrl.osdName.colorTemp;
                        else str_temp += " - ";

                        str_temp += "\r\n  Gamma \t\t: ";
                        if (!fullmode) str_temp += Program.mainCtrl.osdName.gamma;
                        else str_temp += " - ";

                        str_temp += "\r\n\r\n  Serial No. \t: ";
                        str_temp += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];

                        Invoke(deleMessage, str_temp);

                        
                        // Only these projector types are put into bypass, after a 5-second wait.
                        // They are the same types that get resetDDR and resetBypass at the end.
                        if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        {
                            Thread.Sleep(START_WAIT_TIME);
                            Program.mainCtrl.setBypass();

                        }

                        // The 15-pattern log is taken when either measurement is on. With both
                        // off, the run still passes through every phase, adding the skip counts.
                        if (Program.mainCtrl.swGamma || Program.mainCtrl.swColor)
                        {
                            str_temp = "\r\n\r\n >>>> Log before calibration \r\n";
                            Invoke(deleMessage, str_temp);
                            // The count restarts so that the 15 steps below are counted against
                            // this phase's d of 15.
                            cntStep = 0;

                            // An adjust pattern that is showing is cleared before the log pattern
                            // is set, and showMessage checks that command on its own.
                            if (Program.mainCtrl.OnDDAdjustPattern)
                            {
                                Program.mainCtrl.setAdjustPattern(0);
                                Invoke(deleShowMessage);
                            }

                            // Pattern mode follows the input signal: 0 for the 2D formats, 2 for
                            // 3D 24 Hz, 4 for 3D 60 Hz. For any other source the pattern is
                            // switched off.
                            if (Program.mainCtrl.source_type == AppControl.SourceType._2D60Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D4K60Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
                            {
                                Program.mainCtrl.setSaxPattern(0, true);

                            }else if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz)
                            {
                                Program.mainCtrl.setSaxPattern(2, true);
                            }
                            else if(Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                            {
                                Program.mainCtrl.setSaxPattern(4, true);
                            }
                            else
                            {
                                Program.mainCtrl.setSaxPattern(0, false);
                            }
                            
                            // If process_type reports a failure, showMessage aborts this thread
                            // from inside the Invoke, so the run goes no further than this point.
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            // The 15 log patterns are measured in compatible mode. setToCEDIA
                            // after the loop switches the mode back.
                            Program.mainCtrl.setToCompatible();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n\r\n";
                            Invoke(deleMessage, str_temp);

                            // Each of the 15 patterns is shown with logCalib, then the sensor is
                            // read. The value logCalib returns is passed to getValue as its first
                            // argument.
                            for (i = 0; i < 15; i++)
                            {
                                retval = Program.mainCtrl.logCalib(i);
                                Invoke(deleShowMessage);

                                Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                // A Y value of -1 from the sensor brings up the retry dialog. This
                                // test must come before the clamping below, which would turn -1
                                // into 0.
                                if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                // Sensor values are divided by 1000 before they are stored and
                                // logged.
                                Program.mainCtrl.log_before[0, i] = Program.mainCtrl.X_val / 1000;
                                // Example: a raw Y of 12345 is stored as 12.345, and a clamped
                                // negative reading as 0.
                                Program.mainCtrl.log_before[1, i] = Program.mainCtrl.Y_val / 1000;
                                Program.mainCtrl.log_before[2, i] = Program.mainCtrl.Z_val / 1000;

                                // The logged values are the ones just stored, so the log shows
                                // exactly what log_before holds.
                                Invoke(deleLogLog, i, Program.mainCtrl.log_before[0, i],
                                    Program.mainCtrl.log_before[1, i],
                                    Program.mainCtrl.log_before[2, i]);

                                // One step per pattern: after all 15, cntStep × 100 / 15 = 100%.
                                cntStep++;
                            }

                            // Switches back from the compatible mode entered before the loop. Both
                            // calls sit inside this branch, so when the log is skipped neither is
                            // made.
                            Program.mainCtrl.setToCEDIA();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            // The pattern is switched off with false, whichever source type picked
                            // the mode before the log.
                            Program.mainCtrl.setSaxPattern(0, false);
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            // With both gamma and colour off, one step out of d = 1 brings phase 0
                            // to 100%.
                            cntStep++;
                        }

                        break;

                    case 1:  //ガンマ調整
                        // Here startCalib runs only when gamma is on. A skipped gamma phase uses
                        // the stepGamma that doCalib_Load set from gammaCalibType.
                        if (Program.mainCtrl.swGamma)
                        {
                            str_temp = "\r\n\r\n >>>> Gamma Calibration \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep = 0;

                            System.Threading.Thread.Sleep(500);
                            // startCalib returns the number of gamma points, and the loops and the
                            // phase-1 percentage use it.
                            stepGamma = Program.mainCtrl.startCalib();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            // D2 pads to at least two digits: 9 points prints as 09 and 33 as 33.
                            str_temp = string.Format("\r\n gamma step : {0, 0:D2}\r\n", stepGamma);
                            Invoke(deleMessage, str_temp);

                            // j is the channel: 0 red, 1 green, 2 blue. It also picks which
                            // measureVal_G array receives the readings.
                            for (j = 0; j < 3; j++)
                            {
                                if (j == 0)
                                {
                                    str_temp = "\r\n <  Start Red  >\r\n";
                                    Invoke(deleMessage, str_temp);
                                }
                                else if (j == 1)
                                {
                                    str_temp = "\r\n <  Start Green  >\r\n";
                                    Invoke(deleMessage, str_temp);
                                }
                                else
                                {
                                    str_temp = "\r\n <  Start Blue  >\r\n";
                                    Invoke(deleMessage, str_temp);
                                }

                                // stepGamma points per channel, so the default of 20 gives 3 × 20
                                // = 60 readings in this phase.
                                for (i = 0; i < stepGamma; i++)
                                {
                                    // gammaCalib(j, i) sets point i of channel j, and a
                                    // showMessage check follows before the sensor is read.
                                    retval = Program.mainCtrl.gammaCalib(j, i);
                                    Invoke(deleShowMessage);

                                    Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                    if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                    if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                    if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                    if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                    // With getValType set, each channel stores its own primary: X
                                    // for red, Y for green, Z for blue. Otherwise all three store
                                    // Y.
                                    switch (j)
                                    {
                                        case 0:
                                            if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GR[i] = Program.mainCtrl.X_val / 1000;
                                            else Program.mainCtrl.measureVal_GR[i] = Program.mainCtrl.Y_val / 1000;
                                            break;
                                        // For green, both settings store Y, so getValType changes
                                        // only the red and blue arrays.
                                        case 1:
                                            if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GG[i] = Program.mainCtrl.Y_val / 1000;
                                            else Program.mainCtrl.measureVal_GG[i] = Program.mainCtrl.Y_val / 1000;
                                            break;
                                        case 2:
                                            if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GB[i] = Program.mainCtrl.Z_val / 1000;
                                            else Program.mainCtrl.measureVal_GB[i] = Program.mainCtrl.Y_val / 1000;
                                            break;
                                    }

                                    // Reads back the value just stored, so the log line shows the
                                    // scaled and clamped value for the current channel.
                                    switch (j)
                                    {
                                        case 0:
                                            measureVal = Program.mainCtrl.measureVal_GR[i];
                                            break;
                                        case 1:
                                            measureVal = Program.mainCtrl.measureVal_GG[i];
                                            break;
                                        case 2:
                                            measureVal = Program.mainCtrl.measureVal_GB[i];
                                            break;
                                        // j is 0 to 2 in this loop. The default gives measureVal a
                                        // value on every path, which C# requires before the
                                        // variable is passed.
                                        default:
                                            measureVal = 0;
                                            break;
                                    }

                                    // gammaLogToText ignores j, so in the log the three channels
                                    // are told apart only by the Start Red, Green and Blue
                                    // headings.
                                    Invoke(deleGammaLog, j, i, measureVal);
                                    cntStep++;
                                }
                            }
                        }
                        else
                        {
                            str_temp = "\r\n >>>> Skip Gamma \r\n";
                            Invoke(deleMessage, str_temp);
                            // Skipping still adds the full count, so the bar for this phase
                            // reaches 100%.
                            cntStep += (stepGamma * 3);
                        }
                        break;

                    case 2:  //ｶﾗｰ調整
                        if (Program.mainCtrl.swColor)
                        {
                            str_temp = "\r\n\r\n >>>> Color Calibration \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep = 0;

                            System.Threading.Thread.Sleep(500);
                            
                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            // X2 prints COLOR_MEASUREVAL as at least two hex digits after the
                            // literal 0x.
                            str_temp = string.Format("\r\n color signal level : 0x{0, 0:X2}\r\n", Program.mainCtrl.COLOR_MEASUREVAL);
                            Invoke(deleMessage, str_temp);

                            str_temp = "\r\n <  Start Color  >\r\n";
                            Invoke(deleMessage, str_temp);

                            // Four colour patterns, in the order that colorLogToText labels:
                            // white, red, green, blue.
                            for (i = 0; i < 4; i++)
                            {
                                // colorCalib(i) shows pattern i. On this model the sensor is read
                                // right after the showMessage check with no pause, while the NX
                                // run waits MEASURE_WAIT_TIME here.
                                retval = Program.mainCtrl.colorCalib(i);

                                Invoke(deleShowMessage);

                                Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                // Index i is the pattern (0 white, 1 red, 2 green, 3 blue),
                                // matching the headings colorLogToText prints.
                                Program.mainCtrl.measureVal_CX[i] = Program.mainCtrl.X_val / 1000;
                                Program.mainCtrl.measureVal_CY[i] = Program.mainCtrl.Y_val / 1000;
                                Program.mainCtrl.measureVal_CZ[i] = Program.mainCtrl.Z_val / 1000;

                                Invoke(deleColorLog, i,
                                    Program.mainCtrl.measureVal_CX[i],
                                    Program.mainCtrl.measureVal_CY[i],
                                    Program.mainCtrl.measureVal_CZ[i]);

                                cntStep++;
                            }

                        }
                        else
                        {
                            str_temp = "\r\n >>>> Skip Color \r\n";
                            Invoke(deleMessage, str_temp);
                            // Four colour steps are skipped, but d for this phase is 4 only on
                            // projectors other than ZEUS.
                            cntStep += 4;
                        }

                        // The colour and gamma test patterns end here, whether or not either
                        // measurement ran.
                        Program.mainCtrl.stopCalib();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        // The same six types that got setBypass in phase 0 get resetDDR here.
                        // resetDDR is sent to them again after the loop ends.
                        if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        {
                            Program.mainCtrl.resetDDR();

                        }

                        break;

                    // Computes the correction tables from the measurements and writes them to the
                    // projector. The Stop button and the top-button prompt treat this phase
                    // specially.
                    case 3:  //戻し
                        // The count restarts whatever the switches are, since both the gamma part
                        // and the colour part below add to it.
                        cntStep = 0;

                        if (Program.mainCtrl.swGamma)
                        {
                            str_temp = "\r\n\r\n >>>> Gamma Calculation \r\n";
                            Invoke(deleMessage, str_temp);
                            System.Threading.Thread.Sleep(500);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            //P1品番計算
                            for (j = 0; j < 3; j++)
                            {
                                // One P1 calculation per channel, j = 0 to 2, which are the first
                                // 3 of the 99 steps.
                                Program.mainCtrl.makeP1Data(j);
                                cntStep++;

                                str_temp = "**";
                                // Each ** marks a finished step. messageToText adds no line break,
                                // so the markers build one status line.
                                Invoke(deleMessage, str_temp);
                            }

                            str_temp = "\r\n";
                            Invoke(deleMessage, str_temp);

                            //Programへ転送
                            str_temp = "\r\n\r\n >>>> Send gamma data to projector \r\n";
                            Invoke(deleMessage, str_temp);

                            // The gamma LUTs are written in compatible mode, and setToCEDIA
                            // switches the mode back when they are written.
                            Program.mainCtrl.setToCompatible();
                            Invoke(deleShowMessage);

                            // No showMessage check follows sendN_Comp. The next check comes after
                            // the first LUT block is written.
                            Program.mainCtrl.sendN_Comp();

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            int k;
                            // 3 colours × 32 LUT blocks, one step each: 96 of the 99
                            // GAMMA_CALC_STEP.
                            for (j = 0; j < 3; j++)
                            {
                                for (k = 0; k < 32; k++)
                                {
                                    // Only the channel j and the block k (0 to 31) change between
                                    // calls. The first two arguments are the same for every block.
                                    Program.mainCtrl.writeEachLutToSAX(2, false, j, k);
                                    Invoke(deleShowMessage);

                                    cntStep++;
                                }

                                str_temp = "**";
                                Invoke(deleMessage, str_temp);
                            }
                            str_temp = "\r\n";
                            Invoke(deleMessage, str_temp);

                            //TPへ戻す
                            Program.mainCtrl.setToCEDIA();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            // Skipping adds the full 99, so the gamma share of the phase-3 total
                            // is still counted.
                            cntStep += GAMMA_CALC_STEP;
                        }


                        // The colour part follows the gamma write. With both on, its six steps
                        // take cntStep from 99 to 105.
                        if (Program.mainCtrl.swColor)
                        {
                            str_temp = "\r\n\r\n >>>> Color Calculation \r\n";
                            Invoke(deleMessage, str_temp);
                            System.Threading.Thread.Sleep(500);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            //M2品番計算
                            Program.mainCtrl.makeM2Data();
                            // makeM2Data is the only colour step here with no showMessage check
                            // after it.
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            //M1取得
                            Program.mainCtrl.readMatrixFromSAX(2, true/*ノイズ付き*/);
                            // Bank 2 is read first with true and bank 1 next with false. Both
                            // reads come after makeM2Data and before makeM0Data.
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            //Bank1取得
                            Program.mainCtrl.readMatrixFromSAX(1, false /*ノイズ無し*/);
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            //M0計算
                            Program.mainCtrl.makeM0Data();
                            // makeM0Data is the last calculation, and both writes below come after
                            // it.
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**\r\n";
                            Invoke(deleMessage, str_temp);

                            //Programへ転送
                            str_temp = "\r\n\r\n >>>> Send color data to projector \r\n";
                            Invoke(deleMessage, str_temp);
                            System.Threading.Thread.Sleep(500);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            //Programへ転送(M2,M0両方)
                            Program.mainCtrl.writeMatrixToSAX(2, false /*Delay無し*/);
                            // Matrix 2 is written before matrix 0, and each write has its own
                            // showMessage check.
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            Program.mainCtrl.writeMatrixToSAX(0, false /*Delay無し*/);
                            Invoke(deleShowMessage);
                            // The sixth colour step. With gamma on as well, cntStep ends at 105 of
                            // 105.
                            cntStep++;

                            str_temp = "**\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            // 4 + 1 + 1 = 6 = COLOR_CALC_STEP: four calculation and read steps
                            // plus two writes.
                            cntStep += (4 + 1 + 1);
                        }

                        break;

                    case 4:  //ｷｬﾘﾌﾞ後の測定
                        str_temp = "\r\n\r\n >>>> Log after calibration \r\n";
                        Invoke(deleMessage, str_temp);
                        cntStep = 0;

                        // One-minute wait before the log after calibration.
                        System.Threading.Thread.Sleep(60000);

                        // The same source-to-pattern choice as phase 0, so the log after
                        // calibration runs in the same pattern mode as the log before it.
                        if (Program.mainCtrl.source_type == AppControl.SourceType._2D60Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D4K60Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
                        {
                            Program.mainCtrl.setSaxPattern(0, true);

                        }
                        else if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz)
                        {
                            Program.mainCtrl.setSaxPattern(2, true);
                        }
                        else if (Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                        {
                            Program.mainCtrl.setSaxPattern(4, true);
                        }
                        else
                        {
                            Program.mainCtrl.setSaxPattern(0, false);
                        }
                        
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        Program.mainCtrl.setToCompatible();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        // The same 15 patterns as phase 0, now stored in log_after, so index i
                        // pairs with log_before at the same i.
                        for (i = 0; i < 15; i++)
                        {
                            retval = Program.mainCtrl.logCalib(i);
                            Invoke(deleShowMessage);

                            Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                            if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                            if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                            if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                            if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                            Program.mainCtrl.log_after[0, i] = Program.mainCtrl.X_val / 1000;
                            Program.mainCtrl.log_after[1, i] = Program.mainCtrl.Y_val / 1000;
                            Program.mainCtrl.log_after[2, i] = Program.mainCtrl.Z_val / 1000;

                            Invoke(deleLogLog, i, Program.mainCtrl.log_after[0, i],
                                Program.mainCtrl.log_after[1, i],
                                Program.mainCtrl.log_after[2, i]);

                            cntStep++;
                        }

                        Program.mainCtrl.setToCEDIA();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        Program.mainCtrl.setSaxPattern(0, false);
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        // The finish time and the closing banner are logged before the loop ends
                        // and status reaches 5.
                        str_temp = "\r\n\r\n finish time :";
                        str_temp += DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "                                Finish Calibration";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        break;
                }

                // Each case finishes its phase. status then advances, and the loop stops after
                // phase 4.
                status++;

            } while (status != 5);

            // With status at 5, progress_Paint divides by 1, so this shows 100%.
            cntStep = 1;            //プログレスバー100%

            // A one-second pause with the bar at 100%, before the reset commands and the switch to
            // the result form.
            System.Threading.Thread.Sleep(1000);
            // For these types resetDDR was already sent at the end of phase 2. Here it is followed
            // by resetBypass.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                // リセットコマンド送信
                Program.mainCtrl.resetDDR();

                // テストパターン解除
                Program.mainCtrl.resetBypass();
            }
            //次画面へ
            this.Invoke(deleCloseThisForm);
        }
        /// <summary>
        /// Run for ZEUS_Z1. Each projector setting it changes is saved first and restored in phase
        /// 4 or by the abort paths: calibration flag, test pattern, dynamic control, lamp power and
        /// the M2 bank. Gamma and colour are always entered, and the switches decide only whether
        /// measuring happens. Colour data is computed and written inside phase 2.
        /// </summary>
        private void DoCalib_ZEUS()
        {
            int i;            //繰り返しカウンタ用
            int j;            //繰り返しカウンタ用

            double retval;        //計算戻り値格納用
            string str_temp;    //テンポラリ文字列
            double measureVal;

            delegateGammaLogToText deleGammaLog = new delegateGammaLogToText(gammaLogToText);
            delegateColorLogToText deleColorLog = new delegateColorLogToText(colorLogToText);
            delegateLogLogToText deleLogLog = new delegateLogLogToText(logLogToText);
            delegateMessageToText deleMessage = new delegateMessageToText(messageToText);
            delegateShowMessage deleShowMessage = new delegateShowMessage(showMessage);
            delegateShowErrorMessage deleShowError = new delegateShowErrorMessage(showErrorMessage);

            delegateMeasureIt deleMeasureIt = new delegateMeasureIt(measureIt);
            delegateCloseThisForm deleCloseThisForm = new delegateCloseThisForm(closeThisForm);

            // The same custom-profile test as DoCalib. DoCalib_LEOCI instead sets fullmode to
            // false for ZEUS_Z1 before testing the profile.
            Boolean fullmode = false;
            if (Program.mainCtrl.osdName.colorProfile == "Custom1") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom2") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom3") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom4") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom5") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom6") fullmode = true;
            else fullmode = false;

            do
            {
                switch (status)
                {
                    case 0:  //キャリブレーション前の測定
                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "                                Start Calibration";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n start time :";
                        str_temp += DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n  Picture Mode\t: ";
                        str_temp += Program.mainCtrl.osdName.pictureMode;

                        str_temp += "\r\n  Color Profile\t: ";
                        str_temp += Program.mainCtrl.osdName.colorProfile;

                        str_temp += "\r\n  Color Temp.\t: ";
                        if (!fullmode) str_temp += Program.mainCtrl.osdName.colorTemp;
                        else str_temp += " - ";

                        str_temp += "\r\n  Gamma \t\t: ";
                        if (!fullmode) str_temp += Program.mainCtrl.osdName.gamma;
                        else str_temp += " - ";

                        str_temp += "\r\n\r\n  Serial No. \t: ";
                        str_temp += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];

                        Invoke(deleMessage, str_temp);

                        // ZEUS always waits and enters bypass, with no projector-type check.
                        Thread.Sleep(START_WAIT_TIME);

                        // Bypass is set before any saved setting is changed. resetBypass is sent
                        // after the loop and by the abort paths.
                        Program.mainCtrl.setBypass(); 

                        // lowLatency holds ASCII text, and "1" means on. It is switched off and
                        // the CMD status is read 3 seconds later. CMD status is forced to 0 only
                        // when it was non-zero.
                        if (Program.mainCtrl.adjParam.lowLatency != null && System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency) == "1")
                        {
                            // Set before low latency is switched off, so any later restore, in
                            // phase 4 or an abort path, switches it back on.
                            ll_status_before = 1;
                            Program.mainCtrl.setLowLatencyStatus(0);

                            Thread.Sleep(3000);
                            // cmd_status_before is filled only inside this branch. When low
                            // latency is already off it stays 0, and nothing is written back for
                            // it.
                            Program.mainCtrl.getCMDStatus(out cmd_status_before);

                            if (cmd_status_before != 0)
                            {
                                Program.mainCtrl.setCMDStatus(0);
                            }
                        }

                        Thread.Sleep(50);
                        // The calibration flag is raised before the current test pattern is read,
                        // so the value saved is the one that phase 4 or an abort path writes back.
                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 1, true);

                        Thread.Sleep(50);
                        ushort data;
                        // The register is read as a 16-bit value and cast to int, so any reading
                        // from 0 to 65535 counts as captured and differs from -1.
                        Program.mainCtrl.getCMSRegister(TEST_PATTERN_ZEUS, out data);
                        test_pattern_status_before = (int)data;

                        // Only captured when no earlier run left a value pending (-1). It is saved
                        // only when non-zero, so a restore happens only if it was actually
                        // changed.
                        if (-1 == Program.mainCtrl.dynamic_ctrl_status_before)
                        {
                            int dyn_status = 0;
                            // When this reads 0, nothing is switched off and the field stays at
                            // -1.
                            Program.mainCtrl.getDynamicCtrlStatus(out dyn_status);

                            if (dyn_status != 0)
                            {
                                Program.mainCtrl.setDynamicCtrlStatus(0);
                                Program.mainCtrl.dynamic_ctrl_status_before = dyn_status;
                            }
                        }

                        // This calc-type setting is reversed with (false, true) at the end of the
                        // run and in every abort path.
                        Program.mainCtrl.writeCmsM2calcType(true, true);
                        Thread.Sleep(50);

                        if (Program.mainCtrl.swGamma || Program.mainCtrl.swColor)
                        {
                            str_temp = "\r\n\r\n >>>> Log before calibration \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep = 0;

                            if (Program.mainCtrl.OnDDAdjustPattern)
                            {
                                Program.mainCtrl.setAdjustPattern(0);
                                Invoke(deleShowMessage);
                            }

                            if (Program.mainCtrl.source_type == AppControl.SourceType._2D60Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D4K60Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
                            {
                                Program.mainCtrl.setSaxPattern(0, true);

                            }else if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz)
                            {
                                Program.mainCtrl.setSaxPattern(2, true);
                            }
                            else if(Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                            {
                                Program.mainCtrl.setSaxPattern(4, true);
                            }
                            else
                            {
                                Program.mainCtrl.setSaxPattern(0, false);
                            }
                            
                            Invoke(deleShowMessage);
                            // Two seconds for the pattern to settle before compatible mode and the
                            // readings.
                            System.Threading.Thread.Sleep(2000);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            Program.mainCtrl.setToCompatible();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n\r\n";
                            Invoke(deleMessage, str_temp);

                            for (i = 0; i < 15; i++)
                            {
                                retval = Program.mainCtrl.logCalib(i);
                                Invoke(deleShowMessage);
                                // 200 ms between showing each pattern and reading the sensor.
                                System.Threading.Thread.Sleep(200);

                                Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                Program.mainCtrl.log_before[0, i] = Program.mainCtrl.X_val / 1000;
                                Program.mainCtrl.log_before[1, i] = Program.mainCtrl.Y_val / 1000;
                                Program.mainCtrl.log_before[2, i] = Program.mainCtrl.Z_val / 1000;

                                Invoke(deleLogLog, i, Program.mainCtrl.log_before[0, i],
                                    Program.mainCtrl.log_before[1, i],
                                    Program.mainCtrl.log_before[2, i]);

                                cntStep++;
                            }

                            Program.mainCtrl.setToCEDIA();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            Program.mainCtrl.setSaxPattern(0, false);
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            cntStep++;
                        }

                        break;

                    case 1:  //ガンマ調整
                        
                            str_temp = "\r\n\r\n >>>> Gamma Calibration \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep = 0;

                            System.Threading.Thread.Sleep(500);
                            // startCalib is called even when gamma is off, so stepGamma is set
                            // before any skip adds stepGamma×3.
                            stepGamma = Program.mainCtrl.startCalib();
                            // If startCalib reports a failure, showMessage ends the run here, even
                            // when gamma is switched off.
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            str_temp = string.Format("\r\n gamma step : {0, 0:D2}\r\n", stepGamma);
                            Invoke(deleMessage, str_temp);

                            if (Program.mainCtrl.swGamma)
                            {
                                for (j = 0; j < 3; j++)
                                {
                                    if (j == 0)
                                    {
                                        str_temp = "\r\n <  Start Red  >\r\n";
                                        Invoke(deleMessage, str_temp);
                                    }
                                    else if (j == 1)
                                    {
                                        str_temp = "\r\n <  Start Green  >\r\n";
                                        Invoke(deleMessage, str_temp);
                                    }
                                    else
                                    {
                                        str_temp = "\r\n <  Start Blue  >\r\n";
                                        Invoke(deleMessage, str_temp);
                                    }

                                    // No pause between gammaCalib and getValue on this model,
                                    // while DoCalib_LEOCI waits MEASURE_WAIT_TIME there.
                                    for (i = 0; i < stepGamma; i++)
                                    {
                                        retval = Program.mainCtrl.gammaCalib(j, i);
                                        Invoke(deleShowMessage);

                                        Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                        if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                        if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                        if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                        if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                        switch (j)
                                        {
                                            case 0:
                                                if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GR[i] = Program.mainCtrl.X_val / 1000;
                                                else Program.mainCtrl.measureVal_GR[i] = Program.mainCtrl.Y_val/1000 ;
                                                break;
                                            case 1:
                                                if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GG[i] = Program.mainCtrl.Y_val / 1000;
                                                else Program.mainCtrl.measureVal_GG[i] = Program.mainCtrl.Y_val / 1000;
                                                break;
                                            case 2:
                                                if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GB[i] = Program.mainCtrl.Z_val / 1000;
                                                else Program.mainCtrl.measureVal_GB[i] = Program.mainCtrl.Y_val / 1000;
                                                break;
                                        }

                                        switch (j)
                                        {
                                            case 0:
                                                measureVal = Program.mainCtrl.measureVal_GR[i];
                                                break;
                                            case 1:
                                                measureVal = Program.mainCtrl.measureVal_GG[i];
                                                break;
                                            case 2:
                                                measureVal = Program.mainCtrl.measureVal_GB[i];
                                                break;
                                            default:
                                                measureVal = 0;
                                                break;
                                        }

                                        Invoke(deleGammaLog, j, i, measureVal);
                                        cntStep++;
                                    }
                                }
                            }
                            else
                            {
                                str_temp = "\r\n >>>> Skip Gamma \r\n";
                                Invoke(deleMessage, str_temp);
                                cntStep += (stepGamma * 3);
                            }
                        
                        break;

                    case 2:  //ｶﾗｰ調整
                        
                            str_temp = "\r\n\r\n >>>> Color Calibration \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep = 0;

                            System.Threading.Thread.Sleep(500);
                            
                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            str_temp = string.Format("\r\n color signal level : 0x{0, 0:X2}\r\n", Program.mainCtrl.COLOR_MEASUREVAL);
                            Invoke(deleMessage, str_temp);

                        // Cleared before every colour phase, whether colour runs or not.
                        Program.mainCtrl.spi_m2data_reset_flag = false;

                            if (Program.mainCtrl.swColor)
                            {
                                // The M2 bank backup is taken only on this colour path. The abort
                                // paths call resetM2BankZeus on ZEUS whether or not the colour
                                // phase was reached.
                                str_temp = "\r\n <  Start Color  >\r\n";
                                Invoke(deleMessage, str_temp);

                                // Bank3 バックアップ
                                Program.mainCtrl.backupM2BankZeus();

                                // lampPower is ASCII hex: "A" parses to 10. Text that does not
                                // parse is saved as 0. When the field is null nothing is saved and
                                // the value stays -1, so nothing is restored later.
                                if(Program.mainCtrl.adjParam.lampPower != null)
                                {
                                    string str = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
                                    int num;
                                    if (!Int32.TryParse(str, System.Globalization.NumberStyles.AllowHexSpecifier, null, out num))
                                    {
                                        num = 0;
                                    }
                                    // Saved before lamp power is forced. From here on, any end
                                    // path that finds a value other than -1 writes it back.
                                    lamp_power_status_before = num;
                                }
                                // Forces lamp power to '1' for the colour measurements.
                                // setPctAdjParam(6) sends the change to the projector.
                                Program.mainCtrl.adjParam.lampPower = new byte[] { (byte)'1' };
                                Program.mainCtrl.setPctAdjParam(6);

                                // ColorCalib No.1 ~ 4
                                for (i = 0; i < 4; i++)
                                {
                                    int ld_current;
                                    int sensor_val0, sensor_val1, sensor_val2;
                                    int wb_index;

                                    // The outer loop runs four LD current steps, i = 0 to 3. Each
                                    // step repeats all four colour readings and a full M2
                                    // calculation and write.
                                    str_temp = "\r\n\r\n >>>> Change LD Current \r\n";
                                    Invoke(deleMessage, str_temp);

                                    // LD 選択
                                    Program.mainCtrl.changeLDCurrentStep(i, true);

                                    // j is the colour pattern here, so measureVal_CX, CY and CZ
                                    // are overwritten on each LD step. After the loop they hold
                                    // the readings from the last step.
                                    for (j = 0; j < 4; j++)
                                    {
                                        str_temp = "\r\n\r\n >>>> Color Calibration \r\n";
                                        Invoke(deleMessage, str_temp);

                                        // Bank1 (hardware CMS) スルーにセット
                                        Program.mainCtrl.setToCompatible();

                                        // setToCompatible and colorCalib share the single
                                        // showMessage check that follows, so a failure in either
                                        // ends the run there.
                                        retval = Program.mainCtrl.colorCalib(j);

                                        Invoke(deleShowMessage);
                                        Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                        if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);
                                        if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                        if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                        if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;
                                        Program.mainCtrl.measureVal_CX[j] = Program.mainCtrl.X_val / 1000;
                                        Program.mainCtrl.measureVal_CY[j] = Program.mainCtrl.Y_val / 1000;
                                        Program.mainCtrl.measureVal_CZ[j] = Program.mainCtrl.Z_val / 1000;
                                        Invoke(deleColorLog, j, Program.mainCtrl.measureVal_CX[j], Program.mainCtrl.measureVal_CY[j], Program.mainCtrl.measureVal_CZ[j]);

                                        // Four readings per LD step make 16 of the 40 steps in
                                        // this phase.
                                        cntStep++;
                                    }

                                    str_temp = "\r\n\r\n >>>> Color Calculation \r\n";
                                    Invoke(deleMessage, str_temp);

                                    System.Threading.Thread.Sleep(500);

                                    str_temp = "\r\n status  ";
                                    Invoke(deleMessage, str_temp);

                                    // コマンドM2品番計算
                                    Program.mainCtrl.makeM2Data();
                                    cntStep++;
                                    str_temp = "**";
                                    Invoke(deleMessage, str_temp);

                                    Program.mainCtrl.readMatrixFromSAX(2, true/*ノイズ付き*/);

                                    Invoke(deleShowMessage);
                                    cntStep++;
                                    str_temp = "**";
                                    Invoke(deleMessage, str_temp);

                                    // M1(Bank1)読み込み
                                    Program.mainCtrl.readMatrixFromSAX(1, false/*ノイズ無し*/);

                                    Invoke(deleShowMessage);
                                    cntStep++;
                                    str_temp = "**";
                                    Invoke(deleMessage, str_temp);

                                    // M0品番計算
                                    Program.mainCtrl.makeM0Data();

                                    Invoke(deleShowMessage);
                                    // Eight steps so far in this LD step. The SPI write and the
                                    // white balance add two more, so each LD step counts 10 and
                                    // four steps make 40.
                                    cntStep++;
                                    str_temp = "**\r\n";
                                    Invoke(deleMessage, str_temp);

                                    str_temp = "\r\n\r\n >>>> Send color data to projector \r\n";
                                    Invoke(deleMessage, str_temp);
                                    System.Threading.Thread.Sleep(500);

                                    str_temp = " >>>>\r\n";
                                    Invoke(deleMessage, str_temp);

                                    str_temp = "\r\n status  ";
                                    Invoke(deleMessage, str_temp);

                                    // The value written to adjParam.ldCurrent for each step. The
                                    // same i also chooses the white-balance slot below.
                                    switch (i)
                                    {
                                        case 0:
                                            // The values 1.5, 2.0, 1.2 and 0.9 go with i = 0, 1, 2
                                            // and 3. For example, i = 2 converts 1.2 into
                                            // ld_current.
                                            Program.mainCtrl.convertLDCurrentValue(1.5, out ld_current);
                                            break;
                                        case 1:
                                            Program.mainCtrl.convertLDCurrentValue(2.0, out ld_current);
                                            break;
                                        case 2:
                                            Program.mainCtrl.convertLDCurrentValue(1.2, out ld_current);
                                            break;
                                        // Only i = 3, the last LD step, reaches the default.
                                        default:
                                            Program.mainCtrl.convertLDCurrentValue(0.9, out ld_current);
                                            break;
                                    }
                                    Program.mainCtrl.adjParam.ldCurrent = ld_current;
                                    // M2 goes to SPI ROM for every LD step, not through
                                    // writeMatrixToSAX as on the other models. Both the write and
                                    // saveM2DataResult count as one progress step.
                                    Program.mainCtrl.writeM2ToSPIROM();
                                    // saveM2DataResult gets the LD step index i, so each of the
                                    // four steps is passed separately.
                                    Program.mainCtrl.saveM2DataResult(i);
                                    cntStep++;
                                    str_temp = "**";
                                    Invoke(deleMessage, str_temp);

                                    // Three sensor values are stored as the initial white balance
                                    // for this LD step. The slot order does not follow i: 0→1,
                                    // 1→0, 2→2, 3→3.
                                    Program.mainCtrl.getColorSensorStatus(0, out sensor_val0, out sensor_val1, out sensor_val2);
                                    switch (i)
                                    {
                                        case 0:
                                            wb_index = 1;
                                            break;
                                        case 1:
                                            wb_index = 0;
                                            break;
                                        case 2:
                                            wb_index = 2;
                                            break;
                                        default:
                                            wb_index = 3;
                                            break;
                                    }
                                    // The third argument is the channel (0, 1, 2), written with
                                    // sensor_val0 to sensor_val2 in turn. Only the last of the
                                    // three writes counts a progress step.
                                    Program.mainCtrl.setWhiteBalanceInitialValue(0, wb_index, 0, sensor_val0);
                                    str_temp = "**";
                                    Invoke(deleMessage, str_temp);

                                    Program.mainCtrl.setWhiteBalanceInitialValue(0, wb_index, 1, sensor_val1);
                                    str_temp = "**";
                                    Invoke(deleMessage, str_temp);

                                    Program.mainCtrl.setWhiteBalanceInitialValue(0, wb_index, 2, sensor_val2);
                                    cntStep++;
                                    str_temp = "**\r\n";
                                    Invoke(deleMessage, str_temp);
                                }

                                // Step 4 is selected after the loop. It is not one of the measured
                                // steps 0 to 3.
                                str_temp = "\r\n\r\n >>>> Change LD Current \r\n";
                                Invoke(deleMessage, str_temp);

                                // LD 選択
                                Program.mainCtrl.changeLDCurrentStep(4, true);

                                // After the LD step loop, changeLDCurrentStep(4, true) is followed
                                // by reloadCMSData. Lamp power is then restored, and
                                // lamp_power_status_before goes back to -1 so the abort paths do
                                // not restore it a second time.
                                Program.mainCtrl.reloadCMSData();

                                if (lamp_power_status_before != -1)
                                {
                                    // X1 turns the saved number back into at least one hex digit,
                                    // so 10 becomes "A", the reverse of the parse before the loop.
                                    string str = string.Format(@"{0,0:X1}", lamp_power_status_before);
                                    Program.mainCtrl.adjParam.lampPower = System.Text.Encoding.ASCII.GetBytes(str);
                                    Program.mainCtrl.setPctAdjParam(6);
                                    lamp_power_status_before = -1;
                                }

                            }
                            else
                            {
                                str_temp = "\r\n >>>> Skip Color \r\n";
                                Invoke(deleMessage, str_temp);
                                // 16 readings plus 24 calculation steps, so the skipped ZEUS
                                // colour phase reads 100%.
                                cntStep += (16 + 24);
                            }

                            // stopCalib runs on both branches. On the colour path it comes after
                            // lamp power is restored.
                            Program.mainCtrl.stopCalib();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            // ZEUS resets the DDR here unconditionally, before phase 3.
                            Program.mainCtrl.resetDDR();

                        

                        break;

                    // On ZEUS only the gamma LUTs are written here. Colour data was already
                    // written in phase 2, which is why d for ZEUS is only GAMMA_CALC_STEP.
                    case 3:  //戻し
                        cntStep = 0;

                        if (Program.mainCtrl.swGamma)
                        {
                            str_temp = "\r\n\r\n >>>> Gamma Calculation \r\n";
                            Invoke(deleMessage, str_temp);
                            System.Threading.Thread.Sleep(500);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            //P1品番計算
                            for (j = 0; j < 3; j++)
                            {
                                Program.mainCtrl.makeP1Data(j);
                                cntStep++;

                                str_temp = "**";
                                Invoke(deleMessage, str_temp);
                            }

                            str_temp = "\r\n";
                            Invoke(deleMessage, str_temp);

                            //Programへ転送
                            str_temp = "\r\n\r\n >>>> Send gamma data to projector \r\n";
                            Invoke(deleMessage, str_temp);

                            Program.mainCtrl.setToCompatible();
                            Invoke(deleShowMessage);

                            Program.mainCtrl.sendN_Comp();

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            int k;
                            for (j = 0; j < 3; j++)
                            {
                                for (k = 0; k < 32; k++)
                                {
                                    Program.mainCtrl.writeEachLutToSAX(2, false, j, k);
                                    Invoke(deleShowMessage);
                                    // 20 ms between LUT block writes on ZEUS.
                                    System.Threading.Thread.Sleep(20);


                                    cntStep++;
                                }

                                str_temp = "**";
                                Invoke(deleMessage, str_temp);
                            }
                            str_temp = "\r\n";
                            Invoke(deleMessage, str_temp);

                            //TPへ戻す
                            Program.mainCtrl.setToCEDIA();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            cntStep += GAMMA_CALC_STEP;
                        }



                        break;

                    case 4:  //ｷｬﾘﾌﾞ後の測定
                        str_temp = "\r\n\r\n >>>> Log after calibration \r\n";
                        Invoke(deleMessage, str_temp);
                        cntStep = 0;

                        // ZEUS waits 500 ms before the log after calibration, not the full minute
                        // that DoCalib waits.
                        System.Threading.Thread.Sleep(500);

                        if (Program.mainCtrl.source_type == AppControl.SourceType._2D60Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D4K60Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
                        {
                            Program.mainCtrl.setSaxPattern(0, true);

                        }
                        else if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz)
                        {
                            Program.mainCtrl.setSaxPattern(2, true);
                        }
                        else if (Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                        {
                            Program.mainCtrl.setSaxPattern(4, true);
                        }
                        else
                        {
                            Program.mainCtrl.setSaxPattern(0, false);
                        }
                        
                        Invoke(deleShowMessage);
                        System.Threading.Thread.Sleep(2000);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        Program.mainCtrl.setToCompatible();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        // The same 15 patterns, with the same 200 ms pause per pattern as the ZEUS
                        // log before calibration, now stored in log_after.
                        for (i = 0; i < 15; i++)
                        {
                            retval = Program.mainCtrl.logCalib(i);
                            Invoke(deleShowMessage);
                            System.Threading.Thread.Sleep(200);

                            Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                            if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                            if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                            if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                            if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                            Program.mainCtrl.log_after[0, i] = Program.mainCtrl.X_val / 1000;
                            Program.mainCtrl.log_after[1, i] = Program.mainCtrl.Y_val / 1000;
                            Program.mainCtrl.log_after[2, i] = Program.mainCtrl.Z_val / 1000;

                            Invoke(deleLogLog, i, Program.mainCtrl.log_after[0, i],
                                Program.mainCtrl.log_after[1, i],
                                Program.mainCtrl.log_after[2, i]);

                            cntStep++;
                        }

                        Program.mainCtrl.setToCEDIA();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        // No showMessage check follows this command. The next check comes after
                        // the restores below.
                        Program.mainCtrl.setSaxPattern(0, false);

                        // Phase 4 undoes the start-of-run changes: calibration flag off, saved
                        // test pattern, dynamic control, the calc type, then CMD status and low
                        // latency. Each saved field goes back to -1 (or 0) once restored.
                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                        if (test_pattern_status_before != -1)
                        {
                            Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                            test_pattern_status_before = -1;
                        }
                        // dynamic_ctrl_status_before is held on mainCtrl, not on this form, so a
                        // value left pending by an earlier run is restored here too. Phase 0 skips
                        // its capture while a value is pending.
                        if (Program.mainCtrl.dynamic_ctrl_status_before != -1)
                        {
                            Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                            Program.mainCtrl.dynamic_ctrl_status_before = -1;
                        }

                        Program.mainCtrl.writeCmsM2calcType(false, true);

                        Thread.Sleep(50);
                        // restoreLowLatencyStatus writes CMD status first and waits a second
                        // before low latency, the same order DoCalib_LEOCI uses inline.
                        restoreLowLatencyStatus();

                        Invoke(deleShowMessage);
                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n\r\n finish time :";
                        str_temp += DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "                                Finish Calibration";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        break;
                }

                status++;

            } while (status != 5);

            // ZEUS always sends the DDR reset and clears bypass, with no projector-type check.
            cntStep = 1;            //プログレスバー100%

            System.Threading.Thread.Sleep(1000);


            {
                // リセットコマンド送信
                Program.mainCtrl.resetDDR();

                // テストパターン解除
                Program.mainCtrl.resetBypass();
            }

            //次画面へ
            this.Invoke(deleCloseThisForm);
        }

        /// <summary>
        /// Run for NX9, NX7 and NX5. It also saves and restores the HDR10 and HLG picture modes,
        /// low latency and CMD status, and writes colour matrices in phase 3 as DoCalib does.
        /// </summary>
        private void DoCalib_LEOCI()
        {
            int i;            //繰り返しカウンタ用
            int j;            //繰り返しカウンタ用

            double retval;        //計算戻り値格納用
            string str_temp;    //テンポラリ文字列
            double measureVal;

            delegateGammaLogToText deleGammaLog = new delegateGammaLogToText(gammaLogToText);
            delegateColorLogToText deleColorLog = new delegateColorLogToText(colorLogToText);
            delegateLogLogToText deleLogLog = new delegateLogLogToText(logLogToText);
            delegateMessageToText deleMessage = new delegateMessageToText(messageToText);
            delegateShowMessage deleShowMessage = new delegateShowMessage(showMessage);
            delegateShowErrorMessage deleShowError = new delegateShowErrorMessage(showErrorMessage);

            delegateMeasureIt deleMeasureIt = new delegateMeasureIt(measureIt);
            delegateCloseThisForm deleCloseThisForm = new delegateCloseThisForm(closeThisForm);

            Boolean fullmode = false;
            // These models always log their colour temperature and gamma names, even with a custom
            // profile.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5) fullmode = false;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom1") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom2") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom3") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom4") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom5") fullmode = true;
            else if (Program.mainCtrl.osdName.colorProfile == "Custom6") fullmode = true;
            else fullmode = false;

            do
            {
                switch (status)
                {
                    case 0:  //キャリブレーション前の測定
                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "                                Start Calibration";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n start time :";
                        str_temp += DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
                        Invoke(deleMessage, str_temp);

                        // Each label here has one more tab than in the other two runs.
                        str_temp = "\r\n  Picture Mode\t\t: ";
                        str_temp += Program.mainCtrl.osdName.pictureMode;

                        str_temp += "\r\n  Color Profile\t\t: ";
                        str_temp += Program.mainCtrl.osdName.colorProfile;

                        str_temp += "\r\n  Color Temp.\t\t: ";
                        if (!fullmode) str_temp += Program.mainCtrl.osdName.colorTemp;
                        else str_temp += " - ";

                        str_temp += "\r\n  Gamma \t\t\t: ";
                        if (!fullmode) str_temp += Program.mainCtrl.osdName.gamma;
                        else str_temp += " - ";

                        // Only this run logs the gamma calibration result from the OSD.
                        str_temp += "\r\n  Gamma Calib. Result\t: ";
                        str_temp += Program.mainCtrl.osdName.gammaCalibResult;

                        str_temp += "\r\n\r\n  Serial No. \t\t: ";
                        str_temp += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];

                        Invoke(deleMessage, str_temp);

                        // This method runs only for NX9, NX7 and NX5, which are all in this list,
                        // so the wait and the bypass always happen here.
                        if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        {
                            Thread.Sleep(START_WAIT_TIME);
                            Program.mainCtrl.setBypass();
                        }

                        Thread.Sleep(50);
                        // The NX models use the same calibration flag and test pattern registers
                        // as ZEUS, set and read in the same order.
                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 1, true);

                        Thread.Sleep(50);
                        ushort data;
                        Program.mainCtrl.getCMSRegister(TEST_PATTERN_ZEUS, out data);
                        test_pattern_status_before = (int)data;

                        // HDR10 and HLG picture modes are switched to 0 only if they were
                        // non-zero. The old value is kept so phase 4 or an abort can restore it.
                        // -1 means nothing is pending.
                        if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        {
                            if (-1 == Program.mainCtrl.hdr10_picturemode_before)
                            {
                                int hdr_status = 0;
                                Program.mainCtrl.getHDR10PictureMode(out hdr_status);
                                if (hdr_status != 0)
                                {
                                    Program.mainCtrl.setHDR10PictureMode(0);
                                    Program.mainCtrl.hdr10_picturemode_before = hdr_status;
                                }
                            }
                            if (-1 == Program.mainCtrl.hlg_picturemode_before)
                            {
                                int hlg_status = 0;
                                Program.mainCtrl.getHLGPictureMode(out hlg_status);
                                if (hlg_status != 0)
                                {
                                    Program.mainCtrl.setHLGPictureMode(0);
                                    Program.mainCtrl.hlg_picturemode_before = hlg_status;
                                }
                            }
                        }

                        Program.mainCtrl.writeCmsM2calcType(true, true);
                        Thread.Sleep(50);

                        // Here low latency is handled after the calc type is set. In the ZEUS run
                        // it comes before the calibration flag.
                        if (Program.mainCtrl.adjParam.lowLatency != null && System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency) == "1")
                        {
                            ll_status_before = 1;
                            Program.mainCtrl.setLowLatencyStatus(0);

                            Thread.Sleep(3000);
                            Program.mainCtrl.getCMDStatus(out cmd_status_before);

                            if (cmd_status_before != 0)
                            {
                                Program.mainCtrl.setCMDStatus(0);
                            }
                        }

                        if (Program.mainCtrl.swGamma || Program.mainCtrl.swColor)
                        {
                            str_temp = "\r\n\r\n >>>> Log before calibration \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep = 0;

                            if (Program.mainCtrl.OnDDAdjustPattern)
                            {
                                Program.mainCtrl.setAdjustPattern(0);
                                Invoke(deleShowMessage);
                            }

                            if (Program.mainCtrl.source_type == AppControl.SourceType._2D60Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D4K60Hz |
                                Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
                            {
                                Program.mainCtrl.setSaxPattern(0, true);

                            }else if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz)
                            {
                                Program.mainCtrl.setSaxPattern(2, true);
                            }
                            else if(Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                            {
                                Program.mainCtrl.setSaxPattern(4, true);
                            }
                            else
                            {
                                Program.mainCtrl.setSaxPattern(0, false);
                            }
                            
                            Invoke(deleShowMessage);
                            System.Threading.Thread.Sleep(2000);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            Program.mainCtrl.setToCompatible();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n\r\n";
                            Invoke(deleMessage, str_temp);

                            for (i = 0; i < 15; i++)
                            {
                                retval = Program.mainCtrl.logCalib(i);
                                Invoke(deleShowMessage);
                                System.Threading.Thread.Sleep(200);

                                Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                Program.mainCtrl.log_before[0, i] = Program.mainCtrl.X_val / 1000;
                                Program.mainCtrl.log_before[1, i] = Program.mainCtrl.Y_val / 1000;
                                Program.mainCtrl.log_before[2, i] = Program.mainCtrl.Z_val / 1000;

                                Invoke(deleLogLog, i, Program.mainCtrl.log_before[0, i],
                                    Program.mainCtrl.log_before[1, i],
                                    Program.mainCtrl.log_before[2, i]);

                                cntStep++;
                            }

                            Program.mainCtrl.setToCEDIA();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            // After the log, the pattern level is set to 0,0,0 in compatible mode
                            // before the pattern is switched off.
                            Program.mainCtrl.setToCompatible();
                            // The level is set while compatible mode is still on, and no
                            // setToCEDIA follows before phase 1.
                            Program.mainCtrl.setSaxPatternLevel(0, 0, 0);
                            Program.mainCtrl.setSaxPattern(0, false);
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            cntStep++;
                        }

                        break;

                    case 1:  //ガンマ調整
                        str_temp = "\r\n\r\n >>>> Gamma Calibration \r\n";
                        Invoke(deleMessage, str_temp);
                        cntStep = 0;

                        System.Threading.Thread.Sleep(500);
                        // stepGamma comes from startCalib before the swGamma test, as in
                        // DoCalib_ZEUS, so a skipped phase adds the count that startCalib
                        // reported.
                        stepGamma = Program.mainCtrl.startCalib();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = string.Format("\r\n gamma step : {0, 0:D2}\r\n", stepGamma);
                        Invoke(deleMessage, str_temp);

                        if (Program.mainCtrl.swGamma)
                        {
                            for (j = 0; j < 3; j++)
                            {
                                if (j == 0)
                                {
                                    str_temp = "\r\n <  Start Red  >\r\n";
                                    Invoke(deleMessage, str_temp);
                                }
                                else if (j == 1)
                                {
                                    str_temp = "\r\n <  Start Green  >\r\n";
                                    Invoke(deleMessage, str_temp);
                                }
                                else
                                {
                                    str_temp = "\r\n <  Start Blue  >\r\n";
                                    Invoke(deleMessage, str_temp);
                                }

                                for (i = 0; i < stepGamma; i++)
                                {
                                    retval = Program.mainCtrl.gammaCalib(j, i);
                                    Invoke(deleShowMessage);
                                    // Short pause after each pattern command before the sensor is
                                    // read.
                                    System.Threading.Thread.Sleep(MEASURE_WAIT_TIME);

                                    Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                    if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                    if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                    if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                    if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                    switch (j)
                                    {
                                        case 0:
                                            if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GR[i] = Program.mainCtrl.X_val / 1000;
                                            else Program.mainCtrl.measureVal_GR[i] = Program.mainCtrl.Y_val / 1000;
                                            break;
                                        case 1:
                                            if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GG[i] = Program.mainCtrl.Y_val / 1000;
                                            else Program.mainCtrl.measureVal_GG[i] = Program.mainCtrl.Y_val / 1000;
                                            break;
                                        case 2:
                                            if (Program.mainCtrl.getValType) Program.mainCtrl.measureVal_GB[i] = Program.mainCtrl.Z_val / 1000;
                                            else Program.mainCtrl.measureVal_GB[i] = Program.mainCtrl.Y_val / 1000;
                                            break;
                                    }

                                    switch (j)
                                    {
                                        case 0:
                                            measureVal = Program.mainCtrl.measureVal_GR[i];
                                            break;
                                        case 1:
                                            measureVal = Program.mainCtrl.measureVal_GG[i];
                                            break;
                                        case 2:
                                            measureVal = Program.mainCtrl.measureVal_GB[i];
                                            break;
                                        default:
                                            measureVal = 0;
                                            break;
                                    }

                                    Invoke(deleGammaLog, j, i, measureVal);
                                    cntStep++;
                                }
                            }

                        }
                        else
                        {
                            str_temp = "\r\n >>>> Skip Gamma \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep += (stepGamma * 3);
                        }

                        break;

                    case 2:  //ｶﾗｰ調整
                        str_temp = "\r\n\r\n >>>> Color Calibration \r\n";
                        Invoke(deleMessage, str_temp);
                        cntStep = 0;

                        System.Threading.Thread.Sleep(500);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = string.Format("\r\n color signal level : 0x{0, 0:X2}\r\n", Program.mainCtrl.COLOR_MEASUREVAL);
                        Invoke(deleMessage, str_temp);

                        if (Program.mainCtrl.swColor)
                        {
                            str_temp = "\r\n <  Start Color  >\r\n";
                            Invoke(deleMessage, str_temp);

                            for (i = 0; i < 4; i++)
                            {
                                retval = Program.mainCtrl.colorCalib(i);

                                Invoke(deleShowMessage);
                                // The same 10 ms MEASURE_WAIT_TIME as the gamma loop, between the
                                // pattern check and the sensor read.
                                System.Threading.Thread.Sleep(MEASURE_WAIT_TIME);

                                Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                                if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                                if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                                if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                                if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                                Program.mainCtrl.measureVal_CX[i] = Program.mainCtrl.X_val / 1000;
                                Program.mainCtrl.measureVal_CY[i] = Program.mainCtrl.Y_val / 1000;
                                Program.mainCtrl.measureVal_CZ[i] = Program.mainCtrl.Z_val / 1000;

                                Invoke(deleColorLog, i,
                                    Program.mainCtrl.measureVal_CX[i],
                                    Program.mainCtrl.measureVal_CY[i],
                                    Program.mainCtrl.measureVal_CZ[i]);

                                cntStep++;
                            }
                        }
                        else
                        {
                            str_temp = "\r\n >>>> Skip Color \r\n";
                            Invoke(deleMessage, str_temp);
                            cntStep += 4;
                        }

                        Program.mainCtrl.stopCalib();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        {
                            Program.mainCtrl.resetDDR();
                        }

                        break;

                    case 3:  //戻し
                        cntStep = 0;

                        if (Program.mainCtrl.swGamma)
                        {
                            str_temp = "\r\n\r\n >>>> Gamma Calculation \r\n";
                            Invoke(deleMessage, str_temp);
                            System.Threading.Thread.Sleep(500);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            //P1品番計算
                            for (j = 0; j < 3; j++)
                            {
                                Program.mainCtrl.makeP1Data(j);
                                cntStep++;

                                str_temp = "**";
                                Invoke(deleMessage, str_temp);
                            }

                            str_temp = "\r\n";
                            Invoke(deleMessage, str_temp);

                            //Programへ転送
                            str_temp = "\r\n\r\n >>>> Send gamma data to projector \r\n";
                            Invoke(deleMessage, str_temp);

                            Program.mainCtrl.setToCompatible();
                            Invoke(deleShowMessage);

                            Program.mainCtrl.sendN_Comp();

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            int k;
                            for (j = 0; j < 3; j++)
                            {
                                for (k = 0; k < 32; k++)
                                {
                                    Program.mainCtrl.writeEachLutToSAX(2, false, j, k);
                                    Invoke(deleShowMessage);
                                    // 20 ms between LUT block writes, as on ZEUS, while DoCalib
                                    // writes the blocks back to back.
                                    System.Threading.Thread.Sleep(20);
                                    cntStep++;
                                }

                                str_temp = "**";
                                Invoke(deleMessage, str_temp);
                            }
                            str_temp = "\r\n";
                            Invoke(deleMessage, str_temp);

                            //TPへ戻す
                            Program.mainCtrl.setToCEDIA();
                            Invoke(deleShowMessage);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            cntStep += GAMMA_CALC_STEP;
                        }

                        // Unlike ZEUS, the NX run writes its colour matrices here in phase 3, with
                        // the same six steps as DoCalib.
                        if (Program.mainCtrl.swColor)
                        {
                            str_temp = "\r\n\r\n >>>> Color Calculation \r\n";
                            Invoke(deleMessage, str_temp);
                            System.Threading.Thread.Sleep(500);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            //M2品番計算
                            Program.mainCtrl.makeM2Data();
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            //M1取得
                            Program.mainCtrl.readMatrixFromSAX(2, true/*ノイズ付き*/);
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            //Bank1取得
                            Program.mainCtrl.readMatrixFromSAX(1, false /*ノイズ無し*/);
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            //M0計算
                            Program.mainCtrl.makeM0Data();
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**\r\n";
                            Invoke(deleMessage, str_temp);

                            //Programへ転送
                            str_temp = "\r\n\r\n >>>> Send color data to projector \r\n";
                            Invoke(deleMessage, str_temp);
                            System.Threading.Thread.Sleep(500);

                            str_temp = " >>>>\r\n";
                            Invoke(deleMessage, str_temp);

                            str_temp = "\r\n status  ";
                            Invoke(deleMessage, str_temp);

                            //Programへ転送(M2,M0両方)
                            Program.mainCtrl.writeMatrixToSAX(2, false /*Delay無し*/);
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**";
                            Invoke(deleMessage, str_temp);

                            Program.mainCtrl.writeMatrixToSAX(0, false /*Delay無し*/);
                            Invoke(deleShowMessage);
                            cntStep++;

                            str_temp = "**\r\n";
                            Invoke(deleMessage, str_temp);
                        }
                        else
                        {
                            cntStep += (4 + 1 + 1);
                        }

                        break;

                    case 4:  //ｷｬﾘﾌﾞ後の測定
                        str_temp = "\r\n\r\n >>>> Log after calibration \r\n";
                        Invoke(deleMessage, str_temp);
                        cntStep = 0;

                        // The one-minute wait applies only to ZEUS_Z1. In practice this method
                        // runs for the NX models, which wait 500 ms.
                        if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) System.Threading.Thread.Sleep(60000);
                        else System.Threading.Thread.Sleep(500);

                        if (Program.mainCtrl.source_type == AppControl.SourceType._2D60Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D4K60Hz |
                            Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
                        {
                            Program.mainCtrl.setSaxPattern(0, true);

                        }
                        else if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz)
                        {
                            Program.mainCtrl.setSaxPattern(2, true);
                        }
                        else if (Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                        {
                            Program.mainCtrl.setSaxPattern(4, true);
                        }
                        else
                        {
                            Program.mainCtrl.setSaxPattern(0, false);
                        }
                        
                        Invoke(deleShowMessage);
                        System.Threading.Thread.Sleep(2000);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        Program.mainCtrl.setToCompatible();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        for (i = 0; i < 15; i++)
                        {
                            retval = Program.mainCtrl.logCalib(i);
                            Invoke(deleShowMessage);
                            System.Threading.Thread.Sleep(200);

                            Program.mainCtrl.getValue(retval, AppControl.measureType.BACK_XYZ);
                            if (Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR) Invoke(deleShowError);

                            if (Program.mainCtrl.X_val < 0) Program.mainCtrl.X_val = 0;
                            if (Program.mainCtrl.Y_val < 0) Program.mainCtrl.Y_val = 0;
                            if (Program.mainCtrl.Z_val < 0) Program.mainCtrl.Z_val = 0;

                            Program.mainCtrl.log_after[0, i] = Program.mainCtrl.X_val / 1000;
                            Program.mainCtrl.log_after[1, i] = Program.mainCtrl.Y_val / 1000;
                            Program.mainCtrl.log_after[2, i] = Program.mainCtrl.Z_val / 1000;

                            Invoke(deleLogLog, i, Program.mainCtrl.log_after[0, i],
                                Program.mainCtrl.log_after[1, i],
                                Program.mainCtrl.log_after[2, i]);

                            cntStep++;
                        }

                        Program.mainCtrl.setToCEDIA();
                        Invoke(deleShowMessage);

                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        Program.mainCtrl.setSaxPattern(0, false);

                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                        if (test_pattern_status_before != -1)
                        {
                            Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                            test_pattern_status_before = -1;
                        }

                        // Only the NX models saved these picture modes in phase 0, so the restore
                        // uses the same type check.
                        if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                           Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                           Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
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

                        Program.mainCtrl.writeCmsM2calcType(false, true);

                        Thread.Sleep(50);

                        Invoke(deleShowMessage);
                        str_temp = " >>>>\r\n";
                        Invoke(deleMessage, str_temp);

                        // CMD status is restored before low latency, with one second between them.
                        // This is the reverse of the order in which they were switched off.
                        if (cmd_status_before != 0)
                        {
                            Program.mainCtrl.setCMDStatus(cmd_status_before);
                            cmd_status_before = 0;
                        }

                        Thread.Sleep(1000);

                        // Low latency is switched back on only when this run switched it off. The
                        // field is then cleared so the change is not repeated.
                        if (ll_status_before != 0)
                        {
                            Program.mainCtrl.setLowLatencyStatus(ll_status_before);
                            ll_status_before = 0;
                        }

                        str_temp = "\r\n\r\n finish time :";
                        str_temp += DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        str_temp = "                                Finish Calibration";
                        Invoke(deleMessage, str_temp);

                        str_temp = "\r\n**************************************************\r\n";
                        Invoke(deleMessage, str_temp);

                        break;
                }

                status++;

            } while (status != 5);

            cntStep = 1;            //プログレスバー100%

            System.Threading.Thread.Sleep(1000);
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                // リセットコマンド送信
                Program.mainCtrl.resetDDR();

                // テストパターン解除
                Program.mainCtrl.resetBypass();
            }

            //次画面へ
            this.Invoke(deleCloseThisForm);
        }

        #endregion

        /// <summary>
        /// Writes back the CMD status and low latency saved at the start of a run, then clears the
        /// saved values.
        /// </summary>
        private void restoreLowLatencyStatus()
        {
            // CMD status goes back first. A saved 0 means nothing was forced, either because low
            // latency was off at the start or because the status was already 0.
            if (cmd_status_before != 0)
            {
                Program.mainCtrl.setCMDStatus(cmd_status_before);
                cmd_status_before = 0;
            }
            if (ll_status_before != 0)
            {
                // The one-second wait happens only when low latency is restored, so when low
                // latency was never touched this method returns at once.
                Thread.Sleep(1000);
                Program.mainCtrl.setLowLatencyStatus(ll_status_before);
                // Both fields end at 0, so a second call writes nothing.
                ll_status_before = 0;
            }
        }

        //NG時メッセージダイアログ表示
        private void showMessage()
        {

            // Called after every projector command. It acts only when process_type shows a
            // failure: it aborts both worker threads, restores projector settings if the network
            // is up, reports the error and returns to the top menu.
            if (Program.mainCtrl.process_type != AppControl.ProcessType.DO)
            {
                //実行スレッドの終了
                if (calibThread != null) calibThread.Abort();
                // The progress thread is aborted too, so the spinner stops where it was while the
                // dialog below is open.
                if (progressThread != null) progressThread.Abort();

                // Restoring is attempted only while the network connection is up. With no
                // connection, the form just closes.
                if (Program.mainCtrl.OkNetWork)
                {
                    //一度網戻す
                    if (Program.mainCtrl.OnReonInternalPattern) Program.mainCtrl.setTestPattern(0);
                    if (Program.mainCtrl.OnDDAdjustPattern) Program.mainCtrl.setAdjustPattern(0);
                    if (Program.mainCtrl.OnSAXPattern) Program.mainCtrl.setSaxPattern(0, false);

                    // X750 and X550 get the same reset pair as the ZEUS and NX models in the next
                    // branch. Any other type gets no reset here.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                    {
                        Program.mainCtrl.resetDDR();
                        Program.mainCtrl.resetBypass();
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        Program.mainCtrl.resetDDR();
                        // テストパターン解除
                        Program.mainCtrl.resetBypass();
                    }

                    // The ZEUS-only settings are put back, including the M2 bank backed up in
                    // phase 2 and the lamp power. Each saved field is cleared to -1 afterwards.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        // The M2 bank comes first, then the calibration flag, test pattern, lamp
                        // power, dynamic control and calc type.
                        Program.mainCtrl.resetM2BankZeus();

                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                        if (test_pattern_status_before != -1)
                        {
                            Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                            test_pattern_status_before = -1;
                        }

                        if (lamp_power_status_before != -1)
                        {
                            string str = string.Format(@"{0,0:X1}", lamp_power_status_before);
                            Program.mainCtrl.adjParam.lampPower = System.Text.Encoding.ASCII.GetBytes(str);
                            Program.mainCtrl.setPctAdjParam(6);
                            lamp_power_status_before = -1;
                        }

                        if (Program.mainCtrl.dynamic_ctrl_status_before != -1)
                        {
                            Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                            Program.mainCtrl.dynamic_ctrl_status_before = -1;
                        }

                        Program.mainCtrl.writeCmsM2calcType(false, true);

                        Thread.Sleep(50);
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        // The NX branch restores the HDR10 and HLG picture modes in place of the
                        // M2 bank, lamp power and dynamic control.
                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                        if (test_pattern_status_before != -1)
                        {
                            Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                            test_pattern_status_before = -1;
                        }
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

                        Program.mainCtrl.writeCmsM2calcType(false, true);

                        Thread.Sleep(50);
                    }

                    // Low latency and CMD status are handled after either branch. DoCalib does not
                    // set them, so on other types both fields are 0 and nothing is written.
                    restoreLowLatencyStatus();

                    //自動認識モードへ戻しす
                    Program.mainCtrl.setToCEDIA();
                    // The mode is reset while the network is still up, and shutDownNetwork comes
                    // after every other command.
                    Program.mainCtrl.shutDownNetwork();
                }

                //メッセージ
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);

                //topメニュー表示
                Program.mainCtrl.focusForm = 0;
                // The top menu is made visible before this form hides, so a window stays on
                // screen.
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;

                this.Visible = false;

                // Close raises doCalib_FormClosing, which calls Abort on both threads again.
                Close();
            }
        }

        //RGBごとのリトライダイアログとセンサーリトライ/キャンセルダイアログ表示
        private void showErrorMessage()
        {
            // The sensor type is saved before shutDownSensor and set again before initSensor, so
            // Retry reconnects the same kind of sensor.
            AppControl.SensorType backup_type;

            backup_type = Program.mainCtrl.sensor_type;

            //とりあえず接続を解除
            Program.mainCtrl.shutDownSensor();

            //エラーのセンサーメッセージ表示
            DialogResult ret = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_2_2"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.RetryCancel);
            // Retry reconnects the sensor. Cancel skips straight to the error text and the restore
            // path below.
            if (ret == DialogResult.Retry)
            {
                Program.mainCtrl.sensor_type = backup_type;
                Program.mainCtrl.initSensor();

                // After a successful reconnect, both threads are aborted and the form goes back to
                // its stopped state. The user has to press start again, and the run begins at
                // phase 0 with an empty log. The form stays open.
                if (Program.mainCtrl.OkConnectSensor)
                {
                    //実行スレッドの終了
                    if (calibThread != null) calibThread.Abort();
                    if (progressThread != null) progressThread.Abort();

                    progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
                    calibStart_Stop = false;
                    status = 0;
                    Log.Clear();
                    warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_2");
                    // SwitchType 7 is the same value Stop_MouseUp sets after a stop, so the button
                    // is ready to start a new run.
                    Stop.SwitchType = 7;
                    Stop.changeImageType(Icon_Library.Switch.ImageType.NORMAL);
                    return;
                }
                else
                {
                    //メッセージ
                    MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_4"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                }
            }
            else
            {
                //メッセージ
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_3"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
            }

            // Reached on Cancel or on a failed reconnect. Projector settings are restored as in
            // showMessage, then the top menu is shown.
            if (Program.mainCtrl.OkNetWork)
            {
                //一度網戻す
                if (Program.mainCtrl.OnReonInternalPattern) Program.mainCtrl.setTestPattern(0);
                if (Program.mainCtrl.OnDDAdjustPattern) Program.mainCtrl.setAdjustPattern(0);
                if (Program.mainCtrl.OnSAXPattern) Program.mainCtrl.setSaxPattern(0, false);

                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                {
                    Program.mainCtrl.resetDDR();
                    Program.mainCtrl.resetBypass();
                }
                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                {
                    Program.mainCtrl.resetDDR();
                    // テストパターン解除
                    Program.mainCtrl.resetBypass();
                }

                // The same ZEUS restore order as showMessage: M2 bank, calibration flag, test
                // pattern, lamp power, dynamic control, calc type.
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                {
                    Program.mainCtrl.resetM2BankZeus();

                    Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                    if (test_pattern_status_before != -1)
                    {
                        Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                        test_pattern_status_before = -1;
                    }

                    if (lamp_power_status_before != -1)
                    {
                        string str = string.Format(@"{0,0:X1}", lamp_power_status_before);
                        Program.mainCtrl.adjParam.lampPower = System.Text.Encoding.ASCII.GetBytes(str);
                        Program.mainCtrl.setPctAdjParam(6);
                        lamp_power_status_before = -1;
                    }

                    if (Program.mainCtrl.dynamic_ctrl_status_before != -1)
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                        Program.mainCtrl.dynamic_ctrl_status_before = -1;
                    }

                    Program.mainCtrl.writeCmsM2calcType(false, true);

                    Thread.Sleep(50);
                }
                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                {
                    // The NX restore also matches showMessage: flag, test pattern, HDR10 and HLG
                    // modes, then calc type.
                    Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                    if (test_pattern_status_before != -1)
                    {
                        Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                        test_pattern_status_before = -1;
                    }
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

                    Program.mainCtrl.writeCmsM2calcType(false, true);

                    Thread.Sleep(50);
                }

                // Runs after either type branch. For other projector types both saved fields are
                // 0, and nothing is sent.
                restoreLowLatencyStatus();

                //自動認識モードへ戻しす(一度網切ったら抜いて刺すのと同じになっちゃうので網を残す)
                if (Program.mainCtrl.OkNetWork)
                {
                    Program.mainCtrl.setToCEDIA();
                    Program.mainCtrl.shutDownNetwork();
                }
            }

            //topメニュー表示
            Program.mainCtrl.focusForm = 0;
            // This runs on the UI thread, since the worker reaches showErrorMessage only through
            // Invoke.
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;

            this.Visible = false;

            Close();

            return;
        }

        //topボタンのクリックイベント
        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            // Blocks repeat clicks while the confirmation dialog is open. The flag is cleared only
            // on Cancel, because OK closes the form.
            if (click_flag) return;
            click_flag = true;

            //ダイアログ表示
            DialogResult ret;
            // Phase 3 writes data to the projector, so it gets its own confirmation text.
            if (status != 3)
            {
                ret = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message3"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OKCancel);
            }
            else
            {
                ret = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message4"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OKCancel);
            }

            // CompareTo returns 0 only when the result is DialogResult.OK, so any other result
            // takes the Cancel branch.
            if (ret.CompareTo(DialogResult.OK) == 0)
            {
                // On OK, the projector settings changed by the run are restored as in the error
                // paths, and then the top menu is shown.
                if (Program.mainCtrl.OkNetWork)
                {
                    //一度網戻す
                    if (Program.mainCtrl.OnReonInternalPattern) Program.mainCtrl.setTestPattern(0);
                    if (Program.mainCtrl.OnDDAdjustPattern) Program.mainCtrl.setAdjustPattern(0);
                    if (Program.mainCtrl.OnSAXPattern) Program.mainCtrl.setSaxPattern(0, false);

                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                    {
                        Program.mainCtrl.resetDDR();
                        Program.mainCtrl.resetBypass();
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        Program.mainCtrl.resetDDR();
                        // テストパターン解除
                        Program.mainCtrl.resetBypass();
                    }

                    // The ZEUS restore order here matches showMessage and showErrorMessage.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        Program.mainCtrl.resetM2BankZeus();

                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                        if (test_pattern_status_before != -1)
                        {
                            Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                            test_pattern_status_before = -1;
                        }

                        if (lamp_power_status_before != -1)
                        {
                            string str = string.Format(@"{0,0:X1}", lamp_power_status_before);
                            Program.mainCtrl.adjParam.lampPower = System.Text.Encoding.ASCII.GetBytes(str);
                            Program.mainCtrl.setPctAdjParam(6);
                            lamp_power_status_before = -1;
                        }

                        if (Program.mainCtrl.dynamic_ctrl_status_before != -1)
                        {
                            Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                            Program.mainCtrl.dynamic_ctrl_status_before = -1;
                        }

                        Program.mainCtrl.writeCmsM2calcType(false, true);

                        Thread.Sleep(50);
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);

                        if (test_pattern_status_before != -1)
                        {
                            Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
                            test_pattern_status_before = -1;
                        }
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

                        Program.mainCtrl.writeCmsM2calcType(false, true);

                        Thread.Sleep(50);
                    }

                    restoreLowLatencyStatus();

                    //自動認識モードへ戻しす(一度網切ったら抜いて刺すのと同じになっちゃうので網を残す)
                    if (Program.mainCtrl.OkNetWork)
                    {
                        Program.mainCtrl.setToCEDIA();
                        Program.mainCtrl.shutDownNetwork();
                    }
                }

                //topメニュー表示
                Program.mainCtrl.focusForm = 0;
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;

                this.Visible = false;

                Close();
            }
            else
            {
                // Cancel leaves the run going and lets the button be clicked again.
                click_flag = false;
            }
        }

        //toTopボタンにマウスが入った時
        private void totop_MouseEnter(object sender, System.EventArgs e)
        {
            //help&warning更新
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn7");

            // The help text is updated on every hover but is shown only when onFocusHelp is on.
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = true;

            // The same icon image that Stop_MouseEnter sets.
            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) help_icon.Visible = true;
        }

        //toTopボタンからマウスが出した時
        private void totop_MouseLeave(object sender, System.EventArgs e)
        {
            // Hides only when onFocusHelp is on, matching MouseEnter, which shows the help only in
            // that case.
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp) help_icon.Visible = false;
        }

        //start/stopボタンのクリックイベント
        private void Stop_MouseUp(object sender, MouseEventArgs e)
        {
            // Stop and start are ignored during phase 3, so the write-back to the projector cannot
            // be interrupted.
            if (status != 3)
            {
                if (calibStart_Stop)
                {
                    //実行スレッドの終了
                    if (calibThread != null) calibThread.Abort();
                    if (progressThread != null) progressThread.Abort();

                    // The spinner goes back to the top row at once, since the aborted progress
                    // thread no longer moves it.
                    progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
                    calibStart_Stop = false;
                    // Restarting begins again at phase 0. The log is cleared and the button
                    // switches to its start image.
                    status = 0;
                    Log.Clear();
                    warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_2");
                    Stop.SwitchType = 7;
                    Stop.changeImageType(Icon_Library.Switch.ImageType.NORMAL);
                }
                else
                {
                    // The same choice of run method as in doCalib_Load: ZEUS_Z1, then the NX
                    // models, then everything else.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        calibThread = new Thread(new ThreadStart(DoCalib_ZEUS));
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                             Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        calibThread = new Thread(new ThreadStart(DoCalib_LEOCI));
                    }
                    else
                    {
                        calibThread = new Thread(new ThreadStart(DoCalib));
                    }
                    // Here the calibration thread starts before the progress thread, the reverse
                    // of the order in doCalib_Load.
                    calibThread.Start();
                    progressThread = new Thread(new ThreadStart(showProgress));
                    progressThread.Start();

                    calibStart_Stop = true;
                    warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_1");
                    // SwitchType 6 shows the button as a stop button while the run is active. 7 is
                    // used after a stop.
                    Stop.SwitchType = 6;
                    Stop.changeImageType(Icon_Library.Switch.ImageType.NORMAL);
                }
            }
            return;
        }

        //startボタンにマウスが入った時
        private void Stop_MouseEnter(object sender, System.EventArgs e)
        {
            //help&warning更新
            if (calibStart_Stop) warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_1");
            else warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_2");

            // As with the top button, the help shows only when onFocusHelp is on.
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = true;

            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) help_icon.Visible = true;
        }

        //startボタンからマウスが出した時
        private void Stop_MouseLeave(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp) help_icon.Visible = false;
        }
        //フォームクロージング
        private void doCalib_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            //実行スレッドの終了
            if (calibThread != null) calibThread.Abort();
            // Aborting on close keeps both threads from calling Invoke on a disposed form.
            if (progressThread != null) progressThread.Abort();
        }

        //フォームロード
        private void doCalib_Load(object sender, System.EventArgs e)
        {
            //各数値セット
            if (Program.mainCtrl.gammaCalibType == 0) stepGamma = 20;
            else if (Program.mainCtrl.gammaCalibType == 1) stepGamma = 9;
            else if (Program.mainCtrl.gammaCalibType == 2) stepGamma = 33;
            else stepGamma = 17;

            // stepGamma is set from gammaCalibType before initCalib and before the threads start.
            // A run that skips gamma before startCalib is reached still has a step count. Types
            // outside 0 to 2 use 17.
            Program.mainCtrl.initCalib();

            //実行スレッドの開始
            progressThread = new Thread(new ThreadStart(showProgress));
            // The progress thread starts before the calibration thread, so the spinner is already
            // moving when the first phase begins.
            progressThread.Start();

            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
            {
                calibThread = new Thread(new ThreadStart(DoCalib_ZEUS));
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                calibThread = new Thread(new ThreadStart(DoCalib_LEOCI));
            }
            else
            {
                calibThread = new Thread(new ThreadStart(DoCalib));
            }
            calibThread.Start();
            // Calibration starts at once on load, so the Stop button starts out as a stop.
            calibStart_Stop = true;
            return;
        }
    }
}
