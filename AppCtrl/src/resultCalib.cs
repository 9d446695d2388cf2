/*
 * Shows the result of a projector calibration and, on request, writes it to the projector and to
 * files. The constructor turns the measured logs and the reference tables from Program.mainCtrl
 * into pixel points, fills the result labels and asks colorBox to paint. colorBox_Paint then draws
 * one of three charts, picked by the radio buttons through graph_type. Pressing save starts a
 * background save routine chosen by projector type, plus a second thread that animates the
 * progress indicator. The save routine counts finished steps in cntStep and hands each message and
 * the final close back to the UI thread with Invoke. On leaving, the projector settings that
 * resultCalib_Load switched off are put back.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

using Icon_Library;

namespace AppCtrl
{
    public partial class resultCalib : Form
    {
        /// <summary>
        /// Multiplier for the progress percentage: cntStep * 100 / total steps gives a whole-number
        /// percent.
        /// </summary>
        private const int PROGRESS_TIME = 100;
        /// <summary>
        /// Marker for a chromaticity that could not be computed. Real x and y of positive
        /// tristimulus values lie between 0 and 1, so -1 cannot occur as a result.
        /// </summary>
        private const double ERROR_VAL = -1.000;
        /// <summary>
        /// Step total for doSave: 16 backup steps + 1 color step + 3 * 32 gamma steps = 113, so the
        /// percentage ends at exactly 100.
        /// </summary>
        private const int SAVE_STEP_NUM = 113;
        /// <summary>
        /// Step total for doSave_ZEUS and doSave_LEOCI: 32 backup steps + 1 color step + 3 * 32
        /// gamma steps = 129.
        /// </summary>
        private const int SAVE_STEP_NUM_ZEUS = 129;
        /// <summary>
        /// Pixel origin of every chart inside colorBox. With LINEX and LINEY of 384, the plot area
        /// runs from x 40 to 424 and from y 400 up to 16, which fits the 440 x 430 box.
        /// </summary>
        private const float ORIGINX = 40;
        private const float ORIGINY = 400;
        /// <summary>
        /// Gamma grid spacing: 384 / 24 = 16 cells, matching GAMMA_LEN - 1, so each line is a step
        /// of 1/16.
        /// </summary>
        private const float OFFSET_GM = 24;
        private const float OFFSET_CSX = 24;
        /// <summary>
        /// Vertical spacing of the CIE xy grid: SCALE_CSY / 20, so each line is 0.05 in y; 18 lines
        /// reach 18 * 21.333 = 384, which is y = 0.9.
        /// </summary>
        private const float OFFSET_CSY = 21.333f;
        /// <summary>
        /// Color temperature grid spacing: SCALE_CTX / 80 = 38.4 px, which is 0.0125 in x or y; ten
        /// cells span 384 px.
        /// </summary>
        private const float OFFSET_CT = 38.400f;
        /// <summary>
        /// Width and height of the square plot frame in pixels, shared by all three chart types.
        /// </summary>
        private const float LINEX = 384;
        private const float LINEY = 384;
        /// <summary>
        /// Pixels per unit of CIE x: 480 * 0.05 = 24 = OFFSET_CSX, so the 384 px frame covers x
        /// from 0 to 0.8.
        /// </summary>
        private const float SCALE_CSX = 480;
        private const float SCALE_CSY = 426.667f;
        private const float SCALE_GMX = 384;
        private const float SCALE_GMY = 384;
        /// <summary>
        /// Pixels per unit for the color temperature chart: 384 / 3072 = 0.125, so the frame covers
        /// a span of 0.125 in x and in y.
        /// </summary>
        private const float SCALE_CTX = 3072;
        private const float SCALE_CTY = 3072;
        /// <summary>
        /// Point counts of the reference and log arrays; each one is passed to doubleToPointF or
        /// sizes the arrays that logToPointF fills.
        /// </summary>
        private const int CIEXY_LEN = 81;
        private const int BBR_LEN = 39;
        private const int GAMMA_LEN = 17;
        private const int CTEMP_LEN = 9;
        private const int CSPACE_LEN = 4;
        private const int LGAMMA_LEN = 9;
        private const int LCSPACE_LEN = 6;
        private const int LCTEMP_LEN = 8;
        /// <summary>
        /// Chart values at the color temperature origin, used only to label the axes: the label at
        /// grid step i reads 0.25 + i / 80.
        /// </summary>
        private float ct_originX = 0.25f;
        private float ct_originY = 0.25f;
        /// <summary>
        /// Diameter of the circle drawn around the 100% color temperature point: 61.44 / 3072 =
        /// 0.02 chart units, which is a radius of 0.01.
        /// </summary>
        private float ct_range = 61.44f;

        /// <summary>
        /// One extra slot so that the last point can repeat the first; DrawLines then closes the
        /// locus.
        /// </summary>
        private PointF[] CIEXY = new PointF[CIEXY_LEN + 1];
        /// <summary>
        /// Reference curves in pixel coordinates, filled once in the constructor and only read by
        /// colorBox_Paint.
        /// </summary>
        private PointF[] BBR = new PointF[BBR_LEN];
        private PointF[] refGamma = new PointF[GAMMA_LEN];
        private PointF[] refColorTemp = new PointF[CTEMP_LEN];
        private PointF[] refColorSpace = new PointF[CSPACE_LEN];
        /// <summary>
        /// The three primaries of refColorSpace with the first one repeated, so DrawLines closes
        /// the triangle.
        /// </summary>
        private PointF[] refColorGamut = new PointF[CSPACE_LEN];
        /// <summary>
        /// Set from the last entry of refColorSpace in the constructor.
        /// </summary>
        private PointF refWhitePoint = new PointF();

        /// <summary>
        /// Measured points from logToPointF(true, ...). The colour space entries 0 to 5 are painted
        /// red, green, blue, cyan, magenta and yellow, and logWPoint_A is painted white.
        /// </summary>
        private PointF[] logGamma_A = new PointF[LGAMMA_LEN];
        private PointF[] logCTemp_A = new PointF[LCTEMP_LEN];
        private PointF[] logCSpace_A = new PointF[LCSPACE_LEN];
        private PointF logWPoint_A = new PointF();

        /// <summary>
        /// Second set of measured points from logToPointF(false, ...), drawn behind set A only when
        /// the matching calibration switch is on.
        /// </summary>
        private PointF[] logGamma_B = new PointF[LGAMMA_LEN];
        private PointF[] logCTemp_B = new PointF[LCTEMP_LEN];
        private PointF[] logCSpace_B = new PointF[LCSPACE_LEN];
        private PointF logWPoint_B = new PointF();

        /// <summary>
        /// Both threads are kept so that showMessage and resultCalib_FormClosing can abort them.
        /// </summary>
        private Thread saveThread;
        private Thread progressThread;
        /// <summary>
        /// Number of finished save steps, written by the save thread and read by progress_Paint on
        /// the UI thread.
        /// </summary>
        private int cntStep;
        /// <summary>
        /// Set when save is pressed; totop_MouseUp uses it to pick which confirmation text to show.
        /// </summary>
        private bool onSave;
        /// <summary>
        /// Animation frame of the progress dots, cycling 0 to 7 in showProgress.
        /// </summary>
        private int cntProgress;
        /// <summary>
        /// Guards save_MouseUp and totop_MouseUp against running again while one of them is still
        /// being handled.
        /// </summary>
        private bool click_flag;
        /// <summary>
        /// Chart that colorBox_Paint draws; changed by the three radio button handlers.
        /// </summary>
        private GraphType graph_type;

        /// <summary>
        /// Builds the form, converts all reference and log data to pixel points, then fills the
        /// labels and requests the first paint. InitializeComponent must come first, because every
        /// later step writes to controls it creates.
        /// </summary>
        public resultCalib()
        {
            InitializeComponent();

            // Title text is taken from the resource string table of mainCtrl.
            Title.Text = Program.mainCtrl.rm.GetString("str_title_resultCalib");

            onSave = false;
            cntProgress = 0;
            graph_type = GraphType.GAMMA;

            // CIE xy data and the colour space reference share one scale, so they overlay on one
            // chart; BBR and refColorTemp share the colour temperature scale.
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.CIE_XY, CIEXY_LEN, SCALE_CSX, SCALE_CSY, ref CIEXY, ORIGINX, ORIGINY);
            // Closes the locus outline by repeating the first point in the extra slot.
            CIEXY[CIEXY_LEN] = CIEXY[0];
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.BLACK_BODY_RADIATION, BBR_LEN, SCALE_CTX, SCALE_CTY, ref BBR, ORIGINX, ORIGINY);
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.GAMMA22, GAMMA_LEN, SCALE_GMX, SCALE_GMY, ref refGamma, ORIGINX, ORIGINY);
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.COLORTEMP, CTEMP_LEN, SCALE_CTX, SCALE_CTY, ref refColorTemp, ORIGINX, ORIGINY);
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.REC709, CSPACE_LEN, SCALE_CSX, SCALE_CSY, ref refColorSpace, ORIGINX, ORIGINY);

            // Index CSPACE_LEN - 1 = 3 is taken as the white point; indices 0 to 2 are the
            // primaries copied just below.
            refWhitePoint = refColorSpace[CSPACE_LEN - 1];
            refColorGamut[0] = refColorSpace[0];
            refColorGamut[1] = refColorSpace[1];
            refColorGamut[2] = refColorSpace[2];
            refColorGamut[3] = refColorSpace[0];

            // Fills the A and B log arrays with the same origin and scales as the reference data,
            // so measured and reference points line up on each chart.
            Program.mainCtrl.logToPointF(true, ORIGINX, ORIGINY, SCALE_GMX, SCALE_CTX, SCALE_CSX, SCALE_CSY,
                ref logGamma_A, ref logCSpace_A, ref logCTemp_A, ref logWPoint_A);
            Program.mainCtrl.logToPointF(false, ORIGINX, ORIGINY, SCALE_GMX, SCALE_CTX, SCALE_CSX, SCALE_CSY,
                ref logGamma_B, ref logCSpace_B, ref logCTemp_B, ref logWPoint_B);          
            // Matches the radio button to the initial graph_type of GAMMA set above.
            gamma.Checked = true;

            // Label values come straight from Program.mainCtrl.log_after; the chart itself is
            // drawn later in colorBox_Paint.
            showColorResult();
            showColorTempResult();
            showInfoResult();
            showGraphResult();

            // Cleared last, so clicks become possible only once the form is fully built.
            click_flag = false;
        }
        /// <summary>
        /// Body of progressThread: every 150 ms it moves the dot animation one frame and repaints
        /// the indicator. The loop has no exit; it ends only when the thread is aborted in
        /// showMessage or resultCalib_FormClosing.
        /// </summary>
        private void showProgress()
        {
            while (true)
            {
                // 8 frames at 150 ms give a 1.2 s animation cycle.
                Thread.Sleep(150);
                cntProgress++;
                // (5 * 1) + 3 = 8, so cntProgress takes the values 0 to 7 and wraps from 7 back to
                // 0.
                if (cntProgress == ((5 * 1) + 3))
                {
                    cntProgress = 0;
                }
                // Invalidate queues a repaint of progress; the drawing itself happens in
                // progress_Paint.
                progress.Invalidate();
            }
        }
        /// <summary>
        /// Draws the percentage text and a row of six dots whose bright dot follows cntProgress.
        /// The percent comes from cntStep divided by the step total of the save routine that the
        /// projector type selects.
        /// </summary>
        private void progress_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            string str;

            // These four types run doSave_ZEUS or doSave_LEOCI, which both count to 129 steps; the
            // others run doSave with 113.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                // Integer arithmetic truncates: with cntStep 64, 6400 / 129 = 49 gives " 49%", and
                // 129 steps give " 100%"; {0,3:D} pads to three characters.
                str = string.Format(" {0,3:D}%", cntStep * PROGRESS_TIME / SAVE_STEP_NUM_ZEUS);
            }
            else
            {
                str = string.Format(" {0,3:D}%", cntStep * PROGRESS_TIME / SAVE_STEP_NUM);
            }
            // Brushes and font are made on every paint and disposed at the end of the method.
            SolidBrush drawBrush = new SolidBrush(Color.FromArgb(210, 190, 190));
            Font drawFont = new Font("Arial", 9, FontStyle.Bold);
            g.DrawString(str, drawFont, drawBrush, new PointF(110.0f, 11.5f));

            SolidBrush touchBrush = new SolidBrush(Color.FromArgb(224, 224, 224));
            SolidBrush circleBrush1 = new SolidBrush(Color.FromArgb(4 * 27, 4 * 27, 4 * 27));
            SolidBrush circleBrush2 = new SolidBrush(Color.FromArgb(4 * 20, 4 * 20, 4 * 20));

            // Anti-aliasing for the round dots; the dots sit 16 px apart starting at x 5.
            g.SmoothingMode = SmoothingMode.HighQuality;

            // Frames 1 to 6 put the bright dot at positions 1 to 6 with a mid-grey trail dot just
            // behind it; frame 7 shows only the trail on the last dot, and frame 0 leaves all six
            // dim.
            if (cntProgress == 1)
            {
                // ●○○○○○
                g.FillEllipse(touchBrush, 5, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 21, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 37, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 53, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 69, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 85, 12.5f, 12, 12);
            }
            else if (cntProgress == 2)
            {
                // ○●○○○○
                g.FillEllipse(circleBrush1, 5, 12.5f, 12, 12);
                g.FillEllipse(touchBrush, 21, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 37, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 53, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 69, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 85, 12.5f, 12, 12);
            }
            else if (cntProgress == 3)
            {
                // ○○●○○○
                g.FillEllipse(circleBrush2, 5, 12.5f, 12, 12);
                g.FillEllipse(circleBrush1, 21, 12.5f, 12, 12);
                g.FillEllipse(touchBrush, 37, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 53, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 69, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 85, 12.5f, 12, 12);
            }
            else if (cntProgress == 4)
            {
                // ○○○●○○
                g.FillEllipse(circleBrush2, 5, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 21, 12.5f, 12, 12);
                g.FillEllipse(circleBrush1, 37, 12.5f, 12, 12);
                g.FillEllipse(touchBrush, 53, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 69, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 85, 12.5f, 12, 12);
            }
            else if (cntProgress == 5)
            {
                // ○○○○●○
                g.FillEllipse(circleBrush2, 5, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 21, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 37, 12.5f, 12, 12);
                g.FillEllipse(circleBrush1, 53, 12.5f, 12, 12);
                g.FillEllipse(touchBrush, 69, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 85, 12.5f, 12, 12);
            }
            else if (cntProgress == 6)
            {
                // ○○○○○●
                g.FillEllipse(circleBrush2, 5, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 21, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 37, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 53, 12.5f, 12, 12);
                g.FillEllipse(circleBrush1, 69, 12.5f, 12, 12);
                g.FillEllipse(touchBrush, 85, 12.5f, 12, 12);
            }
            else if (cntProgress == 7)
            {
                // ○○○○○○
                g.FillEllipse(circleBrush2, 5, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 21, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 37, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 53, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 69, 12.5f, 12, 12);
                g.FillEllipse(circleBrush1, 85, 12.5f, 12, 12);
            }
            else
            {
                // ○○○○○○
                g.FillEllipse(circleBrush2, 5, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 21, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 37, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 53, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 69, 12.5f, 12, 12);
                g.FillEllipse(circleBrush2, 85, 12.5f, 12, 12);
            }
            // Every GDI+ object made in this method is released here, once per repaint.
            drawBrush.Dispose();
            drawFont.Dispose();
            touchBrush.Dispose();
            circleBrush1.Dispose();
            circleBrush2.Dispose();
        }
        /// <summary>
        /// Final step of a successful save, run on the UI thread through Invoke(df). It shows the
        /// info message, puts back the projector settings saved in resultCalib_Load, shows the top
        /// menu again and closes the form.
        /// </summary>
        private void formClose()
        {
            // Blocks until the user dismisses the message, so the projector settings are restored
            // only afterwards.
            showInfoMessage();

            // Same restore steps as in showMessage and totop_MouseUp; each exit path needs them.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
            {
                Program.mainCtrl.resetM2BankZeus();

                // -1 marks that nothing was saved; resetting to -1 after the restore stops a
                // second exit path from restoring it again.
                if (-1 != Program.mainCtrl.dynamic_ctrl_status_before)
                {
                    Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                    Program.mainCtrl.dynamic_ctrl_status_before = -1;
                }
                // Pairs with writeCmsM2calcType(true, true) at the start of doSave_ZEUS and
                // doSave_LEOCI; the 50 ms sleep follows the write.
                Program.mainCtrl.writeCmsM2calcType(false, true);
                Thread.Sleep(50);
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || 
                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                // The HDR10 and HLG modes are restored separately, each only when resultCalib_Load
                // replaced it.
                if (-1 != Program.mainCtrl.hdr10_picturemode_before)
                {
                    Program.mainCtrl.setHDR10PictureMode(Program.mainCtrl.hdr10_picturemode_before);
                    Program.mainCtrl.hdr10_picturemode_before = -1;
                }
                if (-1 != Program.mainCtrl.hlg_picturemode_before)
                {
                    Program.mainCtrl.setHLGPictureMode(Program.mainCtrl.hlg_picturemode_before);
                    Program.mainCtrl.hlg_picturemode_before = -1;
                }
                Program.mainCtrl.writeCmsM2calcType(false, true);
                Thread.Sleep(50);
            }

            // The top menu comes back before this form hides and closes.
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.Visible = false;

            // Close raises resultCalib_FormClosing, which aborts the threads and shuts the network
            // down.
            this.Close();
        }
        /// <summary>
        /// Save routine for projector types other than ZEUS_Z1, NX9, NX7 and NX5, run on
        /// saveThread. It connects if needed, backs up initial data on the first save, writes the
        /// log and calibration files, then writes the colour and gamma data to the projector. Every
        /// skipped branch still adds its step count, so cntStep always reaches 113.
        /// </summary>
        private void doSave()
        {
            // Delegates let this background thread run formClose and showMessage on the UI thread
            // through Invoke.
            delegateFormClose df = new delegateFormClose(formClose);
            delegateShowMessage dm = new delegateShowMessage(showMessage);

            // Reconnects only when no link is up; a second failure sets RE_BOOT and shows the
            // error through showMessage, ending the save.
            if (Program.mainCtrl.OkNetWork != true)
            {
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.NET);
                if (Program.mainCtrl.OkNetWork != true)
                {
                    // Any process_type other than DO makes showMessage abort the threads, show the
                    // error and close the form.
                    Program.mainCtrl.process_type = AppControl.ProcessType.RE_BOOT;
                    Invoke(dm);

                    return;
                }
            }

            // Reset here so a repeat save starts again from 0%.
            cntStep = 0;

            // First save for this projector: the M2 data is backed up before anything is
            // overwritten, and the flag is then cleared and stored.
            if (true == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
            {
                // Each Invoke(dm) after a device call lets showMessage stop the save if
                // process_type has left DO.
                Program.mainCtrl.setToCompatible();
                Invoke(dm);
                Program.mainCtrl.sendN_Comp();

                // 16 backup steps, each adding one to cntStep; the 20 ms sleep paces the calls.
                for (int i = 0; i < 16; i++)
                {
                    Program.mainCtrl.backUpM2ToFile(i);
                    Invoke(dm);
                    cntStep++;
                    Thread.Sleep(20);
                }
                Program.mainCtrl.setToCEDIA();
                Invoke(dm);

                // Writes the initial data file while the onInitCalibData flag is still true, so
                // setHeaderParam writes bank number 0.
                saveInitCalibFile();

                // Cleared only after the initial file is written; saveInitParameter then stores
                // the flag.
                Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num] = false;
                Program.mainCtrl.saveInitParameter();
            }
            else
            {
                // Skipped backup still counts 16 steps so the percentage stays on the same total.
                cntStep += 16;
            }

            // The init branch above has already cleared the flag, so the inner check passes
            // whenever this point is reached.
            if (Program.mainCtrl.swColor || Program.mainCtrl.swGamma)
            {
                // Runs after the init backup, so the log and data headers describe the new
                // calibration.
                if (false == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
                {
                    saveCalibFile();
                }
            }

            // One step whether or not colour data was written.
            if (Program.mainCtrl.swColor)
            {
                Program.mainCtrl.writeM2ToSPIROM();
                Invoke(dm);
                cntStep++;
            }
            else
            {
                cntStep++;
            }

            // Gamma data goes out as 3 channels x 32 blocks = 96 calls, each one step.
            if (Program.mainCtrl.swGamma)
            {
                Program.mainCtrl.setToCompatible();
                Invoke(dm);
                Program.mainCtrl.sendN_Comp();

                // The RGB loop runs over 0 to 2 and the octant loop over 0 to 31; the last
                // argument false is passed on every call.
                for (int RGB = 0; RGB < 3; RGB++)
                {
                    for (ushort octant = 0; octant < 32; octant++)
                    {
                        Program.mainCtrl.writeEachP1ToSPIROM(RGB, octant, false);
                        Invoke(dm);
                        cntStep++;
                        Thread.Sleep(20);
                    }
                }
                Program.mainCtrl.setToCEDIA();
                Invoke(dm);
            }
            else
            {
                // Skipped gamma write counts its 96 steps so the total stays 113.
                cntStep += 3 * 32;
            }

            // All steps done: formClose shows the info message and closes the form on the UI
            // thread.
            Invoke(df);
        }
        /// <summary>
        /// Save routine for the ZEUS_Z1 type. It differs from doSave in backing up 32 blocks, in
        /// not writing colour data to ROM, and in reading and then setting a P1 bank flag for the
        /// two 24 Hz source types, after which a reboot message is shown. The totals are 32 + 1 +
        /// 96 = 129 steps, matching SAVE_STEP_NUM_ZEUS.
        /// </summary>
        private void doSave_ZEUS()
        {
            delegateFormClose df = new delegateFormClose(formClose);
            delegateShowMessage dm = new delegateShowMessage(showMessage);
            delegateRebootMessage dg = new delegateRebootMessage(showRebootMessage);

            if (Program.mainCtrl.OkNetWork != true)
            {
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.NET);
                if (Program.mainCtrl.OkNetWork != true)
                {
                    Program.mainCtrl.process_type = AppControl.ProcessType.RE_BOOT;
                    Invoke(dm);

                    return;
                }
            }

            cntStep = 0;

            // Stays 0 for other source types, and the final flag block is skipped for them as
            // well.
            byte no_bank_flag = 0;
            // Reads the flag before anything is written; the block at the end decides from this
            // earlier value.
            if (
                (Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz) ||
                (Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
            )
            {
                Program.mainCtrl.setToCompatible();
                Program.mainCtrl.getP1BankFlag(out no_bank_flag);
            }

            // Paired with writeCmsM2calcType(false, true) in every exit path; the sleep follows
            // the write.
            Program.mainCtrl.writeCmsM2calcType(true, true);
            Thread.Sleep(50);

            // Same first-save backup as in doSave, but over 32 blocks.
            if (true == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
            {
                Program.mainCtrl.setToCompatible();
                Invoke(dm);
                Program.mainCtrl.sendN_Comp();

                // 32 backup steps, which is why the total here is 129 rather than 113.
                for (int octant = 0; octant < 32; octant++)
                {
                    Program.mainCtrl.backUpM2ToFile(octant);
                    Invoke(dm);
                    cntStep++;
                    Thread.Sleep(20);
                }
                Program.mainCtrl.setToCEDIA();
                Invoke(dm);

                saveInitCalibFile();

                Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num] = false;
                Program.mainCtrl.saveInitParameter();
            }
            else
            {
                // Skipped backup counts 32 steps to keep the total at 129.
                cntStep += 32;
            }

            if (Program.mainCtrl.swColor || Program.mainCtrl.swGamma)
            {
                if (false == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
                {
                    saveCalibFile();
                }
            }

            // Colour data is not written to ROM on this type; only spi_m2data_reset_flag is
            // cleared, and one step is counted either way.
            if (Program.mainCtrl.swColor)
            {
                Program.mainCtrl.spi_m2data_reset_flag = false;
                cntStep++;
            }
            else
            {
                cntStep++;
            }

            if (Program.mainCtrl.swGamma)
            {
                Program.mainCtrl.setToCompatible();
                Invoke(dm);
                Program.mainCtrl.sendN_Comp();

                for (int RGB = 0; RGB < 3; RGB++)
                {
                    for (ushort octant = 0; octant < 32; octant++)
                    {
                        Program.mainCtrl.writeEachP1ToSPIROM(RGB, octant, false);
                        Invoke(dm);
                        cntStep++;
                        Thread.Sleep(20);
                    }
                }
                Program.mainCtrl.setToCEDIA();
                Invoke(dm);
            }
            else
            {
                cntStep += 3 * 32;
            }

            // Same source type test as at the start, so no_bank_flag here holds the value read
            // there.
            if (
                (Program.mainCtrl.source_type == AppControl.SourceType._2D24Hz) ||
                (Program.mainCtrl.source_type == AppControl.SourceType._2D4K24Hz)
            )
            {
                // Only a flag read as 0 is changed to 1, so the reboot message is shown once, on
                // the save that sets it.
                if(no_bank_flag == 0)
                {
                    no_bank_flag = 1;
                    Program.mainCtrl.setToCompatible();
                    Program.mainCtrl.setP1BankFlag(no_bank_flag);
                    Program.mainCtrl.setToCEDIA();

                    // showRebootMessage blocks on the UI thread before formClose shows its own
                    // message.
                    Invoke(dg);
                }
            }

            // Last UI step of the save: formClose restores settings and closes the form.
            Invoke(df);
        }
        /// <summary>
        /// Save routine for the NX9, NX7 and NX5 types. It follows doSave_ZEUS with 32 backup
        /// blocks and 129 steps, but writes colour data to ROM as doSave does and has no bank flag
        /// handling.
        /// </summary>
        private void doSave_LEOCI()
        {
            delegateFormClose df = new delegateFormClose(formClose);
            delegateShowMessage dm = new delegateShowMessage(showMessage);

            if (Program.mainCtrl.OkNetWork != true)
            {
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.NET);
                if (Program.mainCtrl.OkNetWork != true)
                {
                    Program.mainCtrl.process_type = AppControl.ProcessType.RE_BOOT;
                    Invoke(dm);

                    return;
                }
            }

            cntStep = 0;

            // Paired with writeCmsM2calcType(false, true) in formClose, showMessage and
            // totop_MouseUp.
            Program.mainCtrl.writeCmsM2calcType(true, true);
            Thread.Sleep(50);

            if (true == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
            {
                Program.mainCtrl.setToCompatible();
                Invoke(dm);
                Program.mainCtrl.sendN_Comp();

                for (int octant = 0; octant < 32; octant++)
                {
                    Program.mainCtrl.backUpM2ToFile(octant);
                    Invoke(dm);
                    cntStep++;
                    Thread.Sleep(20);
                }
                Program.mainCtrl.setToCEDIA();
                Invoke(dm);

                saveInitCalibFile();

                Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num] = false;
                Program.mainCtrl.saveInitParameter();
            }
            else
            {
                cntStep += 32;
            }

            if (Program.mainCtrl.swColor || Program.mainCtrl.swGamma)
            {
                if (false == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
                {
                    saveCalibFile();
                }
            }

            // Writes colour data to ROM, then clears spi_m2data_reset_flag; one step either way.
            if (Program.mainCtrl.swColor)
            {
                Program.mainCtrl.writeM2ToSPIROM();
                Invoke(dm);
                Program.mainCtrl.spi_m2data_reset_flag = false;
                cntStep++;
            }
            else
            {
                cntStep++;
            }

            if (Program.mainCtrl.swGamma)
            {
                Program.mainCtrl.setToCompatible();
                Invoke(dm);
                Program.mainCtrl.sendN_Comp();

                for (int RGB = 0; RGB < 3; RGB++)
                {
                    for (ushort octant = 0; octant < 32; octant++)
                    {
                        Program.mainCtrl.writeEachP1ToSPIROM(RGB, octant, false);
                        Invoke(dm);
                        cntStep++;
                        Thread.Sleep(20);
                    }
                }
                Program.mainCtrl.setToCEDIA();
                Invoke(dm);
            }
            else
            {
                cntStep += 3 * 32;
            }

            Invoke(df);
        }
        /// <summary>
        /// Error path, run on the UI thread after each device call of a save. While process_type is
        /// DO it does nothing; otherwise it stops both threads, tells the user, restores the
        /// projector settings as formClose does and closes the form.
        /// </summary>
        private void showMessage()
        {
            // DO is the only value that lets the save go on.
            if (Program.mainCtrl.process_type != AppControl.ProcessType.DO)
            {
                // Either thread may still be null if this runs before save was pressed.
                if (null != saveThread)
                {
                    saveThread.Abort();
                }
                if (null != progressThread)
                {
                    progressThread.Abort();
                }
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"), Program.mainCtrl.rm.GetString("str_title_message1"),
                    MessageBoxButtons.OK);

                // Restore steps match formClose, so the projector is left as it was before
                // resultCalib_Load.
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                {
                    Program.mainCtrl.resetM2BankZeus();

                    if(-1 != Program.mainCtrl.dynamic_ctrl_status_before)
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                        Program.mainCtrl.dynamic_ctrl_status_before = -1;
                    }
                    Program.mainCtrl.writeCmsM2calcType(false, true);
                    Thread.Sleep(50);
                }
                else if(Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5
                    )
                {
                    if(-1 != Program.mainCtrl.hdr10_picturemode_before)
                    {
                        Program.mainCtrl.setHDR10PictureMode(Program.mainCtrl.hdr10_picturemode_before);
                        Program.mainCtrl.hdr10_picturemode_before = -1;
                    }
                    if (-1 != Program.mainCtrl.hlg_picturemode_before)
                    {
                        Program.mainCtrl.setHLGPictureMode(Program.mainCtrl.hlg_picturemode_before);
                        Program.mainCtrl.hlg_picturemode_before = -1;
                    }
                    Program.mainCtrl.writeCmsM2calcType(false, true);
                    Thread.Sleep(50);
                }

                // Closing raises resultCalib_FormClosing, which also shuts the network down.
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;
                this.Visible = false;
                Close();
            }
        }
        /// <summary>
        /// Shown once by doSave_ZEUS after the bank flag is set; it blocks the save thread until
        /// dismissed, because Invoke waits.
        /// </summary>
        private void showRebootMessage()
        {
            MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message9"), Program.mainCtrl.rm.GetString("str_title_message3"),
                MessageBoxButtons.OK);
        }
        /// <summary>
        /// Shown by formClose before the restore steps; it blocks until dismissed.
        /// </summary>
        private void showInfoMessage()
        {
            MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message7"), Program.mainCtrl.rm.GetString("str_title_message3"),
                MessageBoxButtons.OK);
        }
        /// <summary>
        /// Fills the shared header fields: type true writes h_calibData and false writes
        /// h_calibLog. Date, serial number and bank numbers go into both; the P1 and M2 bank bytes
        /// follow the calibration switches and the init flag, and the log header also gets the
        /// gamma step and colour level.
        /// </summary>
        private void setHeaderParam(bool type)
        {
            // "yy" gives two digits; the parse drops a leading zero and D2 puts it back, so year 7
            // becomes "07" and is stored as two ASCII bytes.
            int year = int.Parse(DateTime.Now.ToString("yy"));
            // The alignment 0 in {0,0:D2} adds no padding; D2 alone sets the two digit minimum, so
            // month 3 gives "03".
            String year_str = String.Format("{0,0:D2}", year);

            // The same branch on type repeats for each field, so both headers can be filled by
            // calling this twice.
            if (type)
            {
                Program.mainCtrl.h_calibData.year = Encoding.ASCII.GetBytes(year_str);
            }
            else
            {
                Program.mainCtrl.h_calibLog.year = Encoding.ASCII.GetBytes(year_str);
            }

            byte month = (byte)DateTime.Now.Month;
            String month_str = String.Format("{0,0:D2}", month);

            if (type)
            {
                Program.mainCtrl.h_calibData.month = Encoding.ASCII.GetBytes(month_str);
            }
            else
            {
                Program.mainCtrl.h_calibLog.month = Encoding.ASCII.GetBytes(month_str);
            }

            byte day = (byte)DateTime.Now.Day;
            String day_str = String.Format("{0,0:D2}", day);

            if (type)
            {
                Program.mainCtrl.h_calibData.day = Encoding.ASCII.GetBytes(day_str);

            }
            else
            {
                Program.mainCtrl.h_calibLog.day = Encoding.ASCII.GetBytes(day_str);
            }

            if (type)
            {
                // Serial number of the projector chosen by current_num, stored as ASCII bytes.
                Program.mainCtrl.h_calibData.serial_num = Encoding.ASCII.GetBytes(Program.mainCtrl.serial_number[Program.mainCtrl.current_num]);

            }
            else
            {
                Program.mainCtrl.h_calibLog.serial_num = Encoding.ASCII.GetBytes(Program.mainCtrl.serial_number[Program.mainCtrl.current_num]);
            }

            // Three cases for the P1 bank: no gamma calibration and no init gives 255, the init
            // save gives 0, and any other case gives bankNo_P1.
            if (!Program.mainCtrl.swGamma && !Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
            {
                if (type)
                {
                    Program.mainCtrl.h_calibData.p1_bank[0] = 255;
                }
                else
                {
                    Program.mainCtrl.h_calibLog.p1_bank[0] = 255;
                }
            }
            else if (true == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
            {
                if (type)
                {
                    Program.mainCtrl.h_calibData.p1_bank[0] = 0;
                }
                else
                {
                    Program.mainCtrl.h_calibLog.p1_bank[0] = 0;
                }
            }
            else
            {
                // Read once into a local so both header branches write the same value.
                byte bankNo_P1_local = Program.mainCtrl.bankNo_P1;
                if (type)
                {
                    Program.mainCtrl.h_calibData.p1_bank[0] = bankNo_P1_local;
                }
                else
                {
                    Program.mainCtrl.h_calibLog.p1_bank[0] = bankNo_P1_local;
                }
            }

            // The M2 bank follows the same three cases as P1, with swColor in place of swGamma.
            if (!Program.mainCtrl.swColor && !Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
            {
                if (type)
                {
                    Program.mainCtrl.h_calibData.m2_bank[0] = 255;
                }
                else
                {
                    Program.mainCtrl.h_calibLog.m2_bank[0] = 255;
                }
            }
            else if (true == Program.mainCtrl.onInitCalibData[Program.mainCtrl.current_num])
            {
                if (type)
                {
                    Program.mainCtrl.h_calibData.m2_bank[0] = 0;
                }
                else
                {
                    Program.mainCtrl.h_calibLog.m2_bank[0] = 0;
                }
            }
            else
            {
                byte bankNo_M2_local = Program.mainCtrl.bankNo_M2;
                if (type)
                {
                    // For ZEUS_Z1 the data header gets 128 as the bank byte and a 32-bit bank
                    // mask; the log header still gets bankNo_M2.
                    if(AppControl.ProjectorType.ZEUS_Z1 == Program.mainCtrl.PJ_Type)
                    {
                        Program.mainCtrl.h_calibData.m2_bank[0] = 128;

                        // Bit n - 1 is set for each mode whose result bank n is above 0; with
                        // results 1, 3, 0, 0 the bits 0 and 2 give 0x00000005.
                        UInt32 bank_flags = 0x00;
                        for (UInt32 mode = 0; mode < 4; mode++)
                        {
                            // A result of 0 or below sets no bit; a bank above 32 would shift past
                            // the 32-bit mask.
                            if (0 < Program.mainCtrl.bankNo_M2_result[mode])
                            {
                                bank_flags |= ((UInt32)1 << (Program.mainCtrl.bankNo_M2_result[mode] - 1));
                            }
                        }
                        // The mask is stored most significant byte first, so 0x00000005 becomes
                        // the bytes 0, 0, 0, 5.
                        Program.mainCtrl.h_calibData.m2_bank_flag[0] = (byte)((bank_flags & 0xFF000000) >> 24);
                        Program.mainCtrl.h_calibData.m2_bank_flag[1] = (byte)((bank_flags & 0x00FF0000) >> 16);
                        Program.mainCtrl.h_calibData.m2_bank_flag[2] = (byte)((bank_flags & 0x0000FF00) >> 8);
                        Program.mainCtrl.h_calibData.m2_bank_flag[3] = (byte)((bank_flags & 0x000000FF) >> 0);
                    }
                    else
                    {
                        Program.mainCtrl.h_calibData.m2_bank[0] = bankNo_M2_local;
                    }
                }
                else
                {
                    // The log header takes bankNo_M2 for all projector types.
                    Program.mainCtrl.h_calibLog.m2_bank[0] = bankNo_M2_local;
                }
            }

            // Only the log header carries the gamma step type and the colour measurement level.
            if (!type)
            {
                Program.mainCtrl.h_calibLog.gamma_step[0] = Program.mainCtrl.gammaCalibType;

                Program.mainCtrl.h_calibLog.color_level[0] = Program.mainCtrl.COLOR_MEASUREVAL;
            }
        }
        /// <summary>
        /// Writes one log file under the user's application data folder and one calibration data
        /// file under backup_path. Both names combine the serial number, the picture mode name and
        /// the current time. The bank registers are set and both headers filled before either file
        /// is written.
        /// </summary>
        private void saveCalibFile()
        {
            String str;
            String strData;

            // Log path: application data folder + str_logPath + serial_pictureMode_ + year, month,
            // day, hour and minute with no separators + ".clog".
            str = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            str += Properties.Resources.str_logPath;
            str += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
            str += "_";
            str += Program.mainCtrl.osdName.pictureMode;
            str += "_";
            // D2 is a minimum width, so the year keeps all four digits while month, day, hour and
            // minute get two each.
            str += String.Format("{0,0:D2}{1,0:D2}{2,0:D2}{3,0:D2}{4,0:D2}",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                DateTime.Now.Hour, DateTime.Now.Minute);
            str += ".clog";

            // Data path: backup_path + separator + serial_pictureMode_ + year-monthday-hourminute
            // + ".cbd".
            strData = Program.mainCtrl.backup_path;
            strData += System.IO.Path.DirectorySeparatorChar;
            strData += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
            strData += "_";
            strData += Program.mainCtrl.osdName.pictureMode;
            strData += "_";
            // DateTime.Now is read again for each part of the name; the log and data names come
            // from separate reads.
            strData += string.Format("{0,0:D2}-{1,0:D2}{2,0:D2}-{3,0:D2}{4,0:D2}",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                DateTime.Now.Hour, DateTime.Now.Minute);
            strData += ".cbd";

            // Called before setHeaderParam, which copies bankNo_P1 and bankNo_M2 into the headers.
            Program.mainCtrl.setRegP1BankNo();
            Program.mainCtrl.setRegM2BankNo();

            // Log header first, then data header; the shared fields get the same values in both.
            setHeaderParam(false);
            setHeaderParam(true);

            // Each header is turned into its byte buffer just before the file that uses it is
            // written.
            Program.mainCtrl.changeHeaderToBytes(Program.mainCtrl.h_calibLog, ref Program.mainCtrl.h_CalibrationLog);
            Program.mainCtrl.changeHeaderToBytes(Program.mainCtrl.h_calibData, ref Program.mainCtrl.h_CalibrationData);

            // The log file is written first, then the calibration data file.
            Program.mainCtrl.saveCalibLog(str, Program.mainCtrl.h_CalibrationLog);
            Program.mainCtrl.saveCalibData(strData, Program.mainCtrl.h_CalibrationData);
        }
        /// <summary>
        /// Writes the initial data file on the first save of a projector, named serial_Init_ +
        /// year-monthday-hourminute + ".cbd" under backup_path. Only the data header is filled;
        /// with onInitCalibData still true it gets 0 for both bank bytes.
        /// </summary>
        private void saveInitCalibFile()
        {
            String strData;

            strData = Program.mainCtrl.backup_path;
            strData += System.IO.Path.DirectorySeparatorChar;
            strData += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
            strData += "_";
            // The literal "Init" takes the place of the picture mode used in saveCalibFile.
            strData += "Init";
            strData += "_";
            strData += string.Format("{0,0:D2}-{1,0:D2}{2,0:D2}-{3,0:D2}{4,0:D2}",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                DateTime.Now.Hour, DateTime.Now.Minute);
            strData += ".cbd";

            // The log header is not touched here, and no log file is written.
            setHeaderParam(true);
            Program.mainCtrl.changeHeaderToBytes(Program.mainCtrl.h_calibData, ref Program.mainCtrl.h_CalibrationData);
            Program.mainCtrl.saveInitCalibData(strData, Program.mainCtrl.h_CalibrationData);
        }
        
        /// <summary>
        /// Fills the seven colour rows from log_after, whose rows 0, 1 and 2 hold X, Y and Z.
        /// Columns 0 to 5 are red, green, blue, cyan, magenta and yellow, and column 14 is used for
        /// white. Each row shows chromaticity x and y plus luminance relative to the white Y.
        /// </summary>
        private void showColorResult()
        {
            double x;
            double y;
            double X;
            double Y;
            double Z;

            // Column 14 supplies the white row and the divisor for every luminance value.
            double X_AVE = Program.mainCtrl.log_after[0, 14];
            double Y_AVE_AVE = Program.mainCtrl.log_after[1, 14];
            double Z_AVE = Program.mainCtrl.log_after[2, 14];

            // color 6 is white and takes the column 14 values instead of column 6.
            for (int color = 0; color < 7; color++)
            {
                if (color != 6)
                {
                    X = Program.mainCtrl.log_after[0, color];
                    Y = Program.mainCtrl.log_after[1, color];
                    Z = Program.mainCtrl.log_after[2, color];
                }
                else
                {
                    X = X_AVE;
                    Y = Y_AVE_AVE;
                    Z = Z_AVE;
                }

                // A zero sum would divide by zero in x and y, and a zero white Y would divide by
                // zero in the luminance, so either case sets the Error marker.
                if ((X + Y + Z != 0.000) && (Y_AVE_AVE != 0.000))
                {
                    // x = X / (X + Y + Z): with X 0.412, Y 0.213 and Z 0.019 the sum is 0.644, so
                    // x = 0.640 and y = 0.331.
                    x = X / (X + Y + Z);
                    y = Y / (X + Y + Z);
                }
                else
                {
                    // Only x is tested afterwards; y is set to the same marker so both always go
                    // together.
                    x = ERROR_VAL; y = ERROR_VAL;
                }

                // The switch maps color 0 to 6 onto the red, green, blue, cyan, magenta, yellow
                // and white labels.
                switch (color)
                {
                    case 0:
                        if (x != ERROR_VAL)
                        {
                            red_x.Text = string.Format("{0,0:F3}", x);
                            red_y.Text = string.Format("{0,0:F3}", y);
                            // Luminance relative to white: Y 0.213 with white Y 1.0 shows 0.213;
                            // the white row always shows 1.000.
                            red_lv.Text = string.Format("{0,0:F3}", Y / Y_AVE_AVE);
                        }
                        else
                        {
                            red_x.Text = string.Format("Error");
                            red_y.Text = string.Format("Error");
                            red_lv.Text = string.Format("Error");
                        }
                        break;
                    case 1:
                        if (x != ERROR_VAL)
                        {
                            green_x.Text = string.Format("{0,0:F3}", x);
                            green_y.Text = string.Format("{0,0:F3}", y);
                            green_lv.Text = string.Format("{0,0:F3}", Y / Y_AVE_AVE);
                        }
                        else
                        {
                            green_x.Text = string.Format("Error");
                            green_y.Text = string.Format("Error");
                            green_lv.Text = string.Format("Error");
                        }
                        break;
                    case 2:
                        if (x != ERROR_VAL)
                        {
                            blue_x.Text = string.Format("{0,0:F3}", x);
                            blue_y.Text = string.Format("{0,0:F3}", y);
                            blue_lv.Text = string.Format("{0,0:F3}", Y / Y_AVE_AVE);
                        }
                        else
                        {
                            blue_x.Text = string.Format("Error");
                            blue_y.Text = string.Format("Error");
                            blue_lv.Text = string.Format("Error");
                        }
                        break;
                    case 3:
                        if (x != ERROR_VAL)
                        {
                            cyan_x.Text = string.Format("{0,0:F3}", x);
                            cyan_y.Text = string.Format("{0,0:F3}", y);
                            cyan_lv.Text = string.Format("{0,0:F3}", Y / Y_AVE_AVE);
                        }
                        else
                        {
                            cyan_x.Text = string.Format("Error");
                            cyan_y.Text = string.Format("Error");
                            cyan_lv.Text = string.Format("Error");
                        }
                        break;
                    case 4:
                        if (x != ERROR_VAL)
                        {
                            magenta_x.Text = string.Format("{0,0:F3}", x);
                            magenta_y.Text = string.Format("{0,0:F3}", y);
                            magenta_lv.Text = string.Format("{0,0:F3}", Y / Y_AVE_AVE);
                        }
                        else
                        {
                            magenta_x.Text = string.Format("Error");
                            magenta_y.Text = string.Format("Error");
                            magenta_lv.Text = string.Format("Error");
                        }
                        break;
                    case 5:
                        if (x != ERROR_VAL)
                        {
                            yellow_x.Text = string.Format("{0,0:F3}", x);
                            yellow_y.Text = string.Format("{0,0:F3}", y);
                            yellow_lv.Text = string.Format("{0,0:F3}", Y / Y_AVE_AVE);
                        }
                        else
                        {
                            yellow_x.Text = string.Format("Error");
                            yellow_y.Text = string.Format("Error");
                            yellow_lv.Text = string.Format("Error");
                        }
                        break;
                    case 6:
                        if (x != ERROR_VAL)
                        {
                            white_x.Text = string.Format("{0,0:F3}", x);
                            white_y.Text = string.Format("{0,0:F3}", y);
                            white_lv.Text = string.Format("{0,0:F3}", Y / Y_AVE_AVE);
                        }
                        else
                        {
                            white_x.Text = string.Format("Error");
                            white_y.Text = string.Format("Error");
                            white_lv.Text = string.Format("Error");
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Shows colour temperature and a distance value for white (column 14 of log_after) and for
        /// column 10, labelled Gray (50%). Both come from calcColotTemp, and its return value of 1
        /// selects the numeric display.
        /// </summary>
        private void showColorTempResult()
        {
            double x;
            double y;
            double Y;

            // The white input is the same column 14 that showColorResult uses for its white row.
            double X_AVE = Program.mainCtrl.log_after[0, 14];
            double Y_AVE_AVE = Program.mainCtrl.log_after[1, 14];
            double Z_AVE = Program.mainCtrl.log_after[2, 14];

            // Column 10 rows 0, 1 and 2 are read into these locals and passed to calcColotTemp in
            // the same argument order as the white values.
            x = Program.mainCtrl.log_after[0, 10];
            y = Program.mainCtrl.log_after[1, 10];
            Y = Program.mainCtrl.log_after[2, 10];

            double whiteColortemp;
            double grayColortemp;
            int whiteResult;
            int grayResult;
            double whiteDist;
            double grayDist;

            // Each call reports through its return value and two out values; any return value
            // other than 1 shows Error.
            whiteResult = Program.mainCtrl.calcColotTemp(X_AVE, Y_AVE_AVE, Z_AVE, out whiteColortemp, out whiteDist);
            grayResult = Program.mainCtrl.calcColotTemp(x, y, Y, out grayColortemp, out grayDist);

            // Only a return value of exactly 1 is treated as valid.
            if (1 == whiteResult)
            {
                // The cast truncates (6503.9 becomes 6503), and D4 pads smaller values, so 950
                // shows as "0950".
                white_ct.Text = string.Format("{0, 0:D4}", (int)whiteColortemp);
                white_delta.Text = string.Format("{0, 0:F3}", whiteDist);
            }
            else
            {
                white_ct.Text = string.Format("Error");
                white_delta.Text = string.Format("Error");
            }

            if (1 == grayResult)
            {
                gray_ct.Text = string.Format("{0, 0:D4}", (int)grayColortemp);
                gray_delta.Text = string.Format("{0, 0:F3}", grayDist);
            }
            else
            {
                gray_ct.Text = string.Format("Error");
                gray_delta.Text = string.Format("Error");
            }
        }
        /// <summary>
        /// Shows the picture mode name and a sensor name chosen by sensor_type; no sensor and
        /// unmatched values both show "-".
        /// </summary>
        private void showInfoResult()
        {
            pm_label.Text = Program.mainCtrl.osdName.pictureMode;

            // The label text is fixed per enum value.
            switch (Program.mainCtrl.sensor_type)
            {
                case AppControl.SensorType.NOT_SENSOR:
                    sensor_label.Text = string.Format("{0}", "-");
                    break;
                case AppControl.SensorType.SPYDER3:
                    sensor_label.Text = string.Format("{0}", "Spyder3");
                    break;
                case AppControl.SensorType.SPYDER4:
                    sensor_label.Text = string.Format("{0}", "Spyder4");
                    break;
                case AppControl.SensorType.COLORMUNKI:
                    sensor_label.Text = string.Format("{0}", "ColorMunki");
                    break;
                case AppControl.SensorType.I1PRO:
                    sensor_label.Text = string.Format("{0}", "i1 Pro2");
                    break;
                case AppControl.SensorType.CL200:
                    sensor_label.Text = string.Format("{0}", "CL200");
                    break;
                case AppControl.SensorType.CS1000:
                    sensor_label.Text = string.Format("{0}", "CS1000");
                    break;
                case AppControl.SensorType.CS2000:
                    sensor_label.Text = string.Format("{0}", "CS2000");
                    break;
                case AppControl.SensorType.SPYDER5:
                    sensor_label.Text = string.Format("{0}", "Spyder5");
                    break;
                // Any sensor_type not listed above shows the same "-" as NOT_SENSOR.
                default:
                    sensor_label.Text = string.Format("{0}", "-");
                    break;
            }
        }
        /// <summary>
        /// Only asks for a repaint; colorBox_Paint does the drawing, picking the chart from
        /// graph_type.
        /// </summary>
        private void showGraphResult()
        {
            colorBox.Invalidate();
        }
        /// <summary>
        /// Draws the chart for graph_type in four layers: grid and frame, axis labels, reference
        /// curves, then the measured A and B data, with a caption on top. All pixel positions come
        /// from ORIGINX and ORIGINY and the per-chart offsets, matching the scales used in the
        /// constructor.
        /// </summary>
        private void colorBox_Paint(object sender, PaintEventArgs e)
        {
            // Base size for text and markers: colour text 6.5, colour temperature dots 14, colour
            // space dots 9, reference dots 4.
            float GRAPH_SIZE = 8.0f;
            float COLOR_SIZE = GRAPH_SIZE * 0.8125f;
            float CT_POINT = GRAPH_SIZE * 1.75f;
            float CS_POINT = GRAPH_SIZE * 1.125f;
            float COLOR_PATH = GRAPH_SIZE * 0.5f;

            Graphics g = e.Graphics;
            // Anti-aliasing for every line, curve and ellipse drawn below.
            g.SmoothingMode = SmoothingMode.HighQuality;
            Pen lightGuideLine = new Pen(Color.FromArgb(192, 192, 192));
            Pen darkGuideLine = new Pen(Color.FromArgb(80, 80, 80));
            SolidBrush guideBrush = new SolidBrush(Color.FromArgb(160, 160, 160));
            SolidBrush guideBrush2 = new SolidBrush(Color.FromArgb(0, 160, 160));
            Font guideFont = new Font("Arial", GRAPH_SIZE);

            // First layer: dark inner grid lines, drawn before the frame so the frame lies on top.
            switch (graph_type)
            {
                case GraphType.GAMMA:
                    // i runs 1 to 15, so 15 inner lines split the 384 px square into 16 cells of
                    // 24 px.
                    for (int i = 1; i < GAMMA_LEN - 1; i++)
                    {
                        g.DrawLine(darkGuideLine, ORIGINX, ORIGINY - (OFFSET_GM) * i, ORIGINX + LINEX, ORIGINY - (OFFSET_GM) * i);
                    }
                    for (int i = 1; i < GAMMA_LEN - 1; i++)
                    {
                        g.DrawLine(darkGuideLine, ORIGINX + (OFFSET_GM) * i, ORIGINY, ORIGINX + (OFFSET_GM) * i, ORIGINY - LINEY);
                    }
                    break;
                case GraphType.COLOR_SPACE:
                    // 17 lines at 21.333 px mark y from 0.05 to 0.85; the frame edge at 18 steps
                    // is y 0.9.
                    for (int i = 1; i < 18; i++)
                    {
                        g.DrawLine(darkGuideLine, ORIGINX, ORIGINY - (OFFSET_CSY) * i, ORIGINX + LINEX, ORIGINY - (OFFSET_CSY) * i);
                    }
                    // Vertical lines reuse GAMMA_LEN as the count: 15 lines at 24 px, each 0.05 in
                    // x, up to x 0.75.
                    for (int i = 1; i < GAMMA_LEN - 1; i++)
                    {
                        g.DrawLine(darkGuideLine, ORIGINX + (OFFSET_CSX) * i, ORIGINY, ORIGINX + (OFFSET_CSX) * i, ORIGINY - LINEY);
                    }
                    break;
                case GraphType.COLOR_TEMP:
                    // 9 lines at 38.4 px each way divide the chart into ten cells of 0.0125.
                    for (int i = 1; i < 10; i++)
                    {
                        g.DrawLine(darkGuideLine, ORIGINX, ORIGINY - (OFFSET_CT) * i, ORIGINX + LINEX, ORIGINY - (OFFSET_CT) * i);
                    }
                    for (int i = 1; i < 10; i++)
                    {
                        g.DrawLine(darkGuideLine, ORIGINX + (OFFSET_CT) * i, ORIGINY, ORIGINX + (OFFSET_CT) * i, ORIGINY - LINEY);
                    }
                    break;
                default:
                    break;
            }

            // The frame is the same 384 px square for every chart type.
            g.DrawLine(lightGuideLine, ORIGINX, ORIGINY, ORIGINX + LINEX, ORIGINY);
            g.DrawLine(lightGuideLine, ORIGINX, ORIGINY, ORIGINX, ORIGINY - LINEY);
            g.DrawLine(lightGuideLine, ORIGINX, ORIGINY - LINEY, ORIGINX + LINEX, ORIGINY - LINEY);
            g.DrawLine(lightGuideLine, ORIGINX + LINEX, ORIGINY, ORIGINX + LINEX, ORIGINY - LINEY);

            // Second layer: axis labels, placed by the same offsets as the grid.
            switch (graph_type)
            {
                case GraphType.GAMMA:
                    // i starts at 1 on the y axis so the 0.00 label is printed only once, on the x
                    // axis.
                    for (int i = 1; i < GAMMA_LEN; i++)
                    {
                        if ((i % 4) == 0)
                        {
                            // Every fourth line is labelled: i = 4, 8, 12 and 16 give 0.25, 0.50,
                            // 0.75 and 1.00.
                            string str = string.Format("{0,0:F2}", (double)i / (GAMMA_LEN - 1));
                            // Labels are pulled left of the axis by 8 * 0.40625 * 8 = 26 px and
                            // raised by 6.4 px to sit on their line.
                            PointF pos = new PointF(ORIGINX - GRAPH_SIZE * 0.40625f * 8, ORIGINY - OFFSET_GM * i - GRAPH_SIZE / 1.25f);
                            g.DrawString(str, guideFont, guideBrush, pos);
                        }
                    }
                    // x axis labels start at i = 0, giving 0.00, 0.25, 0.50, 0.75 and 1.00.
                    for (int i = 0; i < GAMMA_LEN; i++)
                    {
                        if ((i % 4) == 0)
                        {
                            string str = string.Format("{0,0:F2}", (double)i / (GAMMA_LEN - 1));
                            PointF pos = new PointF(ORIGINX + OFFSET_GM * i - GRAPH_SIZE * 0.875f * 2, ORIGINY);
                            g.DrawString(str, guideFont, guideBrush, pos);
                        }
                    }
                    break;
                case GraphType.COLOR_SPACE:
                    {
                        string str;

                        // Axis names sit at the middle of each axis: 8 steps of x (0.4) and 9
                        // steps of y (0.45).
                        str = string.Format(" x ");
                        g.DrawString(str, guideFont, guideBrush2, new PointF(ORIGINX + OFFSET_CSX * 8 - GRAPH_SIZE * 1.05f, ORIGINY + GRAPH_SIZE * 2));
                        str = string.Format(" y ");
                        g.DrawString(str, guideFont, guideBrush2, new PointF(ORIGINX - GRAPH_SIZE * 4, ORIGINY - OFFSET_CSY * 9 - GRAPH_SIZE / 1.25f));

                        // Even i from 2 to 18 gives the y labels 0.1 to 0.9, one per 2 * 21.333
                        // px.
                        for (int i = 1; i < 19; i++)
                        {
                            if ((i % 2) == 0)
                            {
                                str = string.Format("{0,0:F1}", (double)i / 20);
                                PointF pos = new PointF(ORIGINX - GRAPH_SIZE * 2.5f, ORIGINY - OFFSET_CSY * i - GRAPH_SIZE / 1.25f);
                                g.DrawString(str, guideFont, guideBrush, pos);
                            }
                        }
                        // Even i from 0 to 16 gives the x labels 0.0 to 0.8; the bound is reused
                        // from GAMMA_LEN.
                        for (int i = 0; i < GAMMA_LEN; i++)
                        {
                            if ((i % 2) == 0)
                            {
                                str = string.Format("{0,0:F1}", (double)i / 20);
                                PointF pos = new PointF(ORIGINX + OFFSET_CSX * i - GRAPH_SIZE * 1.05f, ORIGINY);
                                g.DrawString(str, guideFont, guideBrush, pos);
                            }
                        }
                    }
                    break;
                case GraphType.COLOR_TEMP:
                    {
                        string str;

                        str = string.Format(" x ");
                        g.DrawString(str, guideFont, guideBrush2, new PointF(ORIGINX + OFFSET_CT * 4.8f, ORIGINY + GRAPH_SIZE * 1.5f));
                        str = string.Format(" y ");
                        g.DrawString(str, guideFont, guideBrush2, new PointF(ORIGINX - GRAPH_SIZE * 4.5f, ORIGINY - OFFSET_CT * 5.2f));

                        // Even i from 2 to 10: i = 2 gives 0.25 + 0.025 = 0.275 and i = 10 gives
                        // 0.375.
                        for (int i = 1; i < 11; i++)
                        {
                            if ((i % 2) == 0)
                            {
                                // Labels add the origin value ct_originY to the grid step i / 80.
                                str = string.Format("{0,0:F3}", ct_originY + (double)i / 80);
                                PointF pos = new PointF(ORIGINX - GRAPH_SIZE * 4, ORIGINY - OFFSET_CT * i - GRAPH_SIZE / 1.25f);
                                g.DrawString(str, guideFont, guideBrush, pos);
                            }
                        }
                        for (int i = 0; i < 11; i++)
                        {
                            if ((i % 2) == 0)
                            {
                                // x labels run from 0.250 at i = 0 to 0.375 at i = 10.
                                str = string.Format("{0,0:F3}", ct_originX + (double)i / 80);
                                PointF pos = new PointF(ORIGINX + OFFSET_CT * i - GRAPH_SIZE * 2.25f, ORIGINY);
                                g.DrawString(str, guideFont, guideBrush, pos);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // The guide objects are released before the curve objects are made.
            lightGuideLine.Dispose();
            darkGuideLine.Dispose();
            guideBrush.Dispose();
            guideBrush2.Dispose();
            guideFont.Dispose();

            // colorBrush is made and disposed but no drawing call below uses it.
            Pen mainLine = new Pen(Color.FromArgb(0, 160, 0));
            Pen subLine = new Pen(Color.FromArgb(64, 128, 64));
            Pen gammaLine = new Pen(Color.FromArgb(0, 160, 0));
            Pen colGamutLine = new Pen(Color.FromArgb(160, 128, 128));
            SolidBrush colorBrush = new SolidBrush(Color.FromArgb(160, 160, 96));
            Font ctFont = new Font("Arial", COLOR_SIZE);
            SolidBrush pathBrush = new SolidBrush(Color.FromArgb(192, 160, 160));

            // Third layer: reference curves, always drawn under the measured data.
            switch (graph_type)
            {
                case GraphType.GAMMA:
                    // DrawLines joins the 17 points of refGamma with straight segments.
                    g.DrawLines(gammaLine, refGamma);
                    break;
                case GraphType.COLOR_SPACE:
                    // The closed locus and the closed reference triangle come from the repeated
                    // first points set in the constructor.
                    g.DrawLines(mainLine, CIEXY);
                    g.DrawLines(colGamutLine, refColorGamut);
                    break;
                case GraphType.COLOR_TEMP:
                    PointF tempPoint = new PointF();
                    // The BBR curve is an open line through its 39 points.
                    g.DrawLines(subLine, BBR);
                    // The 9 reference points get fixed names by index: A, B, C, D50, D55, D65,
                    // D75, D93 and E.
                    for (int count = 0; count < 9; count++)
                    {
                        tempPoint = refColorTemp[count];
                        // The dot is placed with its top at Y + 2, so it sits just below the point
                        // rather than centred on it.
                        g.FillEllipse(pathBrush, tempPoint.X - COLOR_PATH / 2, tempPoint.Y + COLOR_PATH / 2, COLOR_PATH, COLOR_PATH);
                        string str;
                        // Any index outside 0 to 8 would fall to " - "; the loop bound of 9 never
                        // reaches it.
                        switch (count)
                        {
                            case 0:
                                str = " A ";
                                break;
                            case 1:
                                str = " B ";
                                break;
                            case 2:
                                str = " C ";
                                break;
                            case 3:
                                str = "D50";
                                break;
                            case 4:
                                str = "D55";
                                break;
                            case 5:
                                str = "D65";
                                break;
                            case 6:
                                str = "D75";
                                break;
                            case 7:
                                str = "D93";
                                break;
                            case 8:
                                str = " E ";
                                break;
                            default: 
                                str = " - ";
                                break;
                        }
                        // Each name is drawn up and to the left of its point so it does not cover
                        // the dot.
                        g.DrawString(str, ctFont, pathBrush, new PointF(tempPoint.X - 1 * COLOR_SIZE, tempPoint.Y - 1.2f * COLOR_SIZE));
                    }
                    break;
                default:
                    break;
            }

            mainLine.Dispose();
            subLine.Dispose();
            gammaLine.Dispose();
            colGamutLine.Dispose();
            colorBrush.Dispose();
            pathBrush.Dispose();
            ctFont.Dispose();

            // Grey level 224 shared by the path pen and the primary and white dot brushes.
            int num = 224;
            // Seven points: six measured colours plus the first one again to close the outline.
            PointF[] outlineA = new PointF[LCSPACE_LEN + 1];
            PointF[] outlineB = new PointF[LCSPACE_LEN + 1];
            Pen lampLine1 = new Pen(Color.FromArgb(236, 224, 224), 2.0f);
            Pen lampLine2 = new Pen(Color.FromArgb(96, 160, 160), 2.0f);
            Pen lampPath = new Pen(Color.FromArgb(num, num, num), 2.0f);
            Pen lampSquare = new Pen(Color.FromArgb(160, 0, 0), 1.0f);
            SolidBrush pathBrush1 = new SolidBrush(Color.FromArgb(num, 0, 0));
            SolidBrush pathBrush2 = new SolidBrush(Color.FromArgb(0, num, 0));
            SolidBrush pathBrush3 = new SolidBrush(Color.FromArgb(0, 0, num));
            SolidBrush pathBrush4 = new SolidBrush(Color.FromArgb(0, num, num));
            SolidBrush pathBrush5 = new SolidBrush(Color.FromArgb(num, 0, num));
            SolidBrush pathBrush6 = new SolidBrush(Color.FromArgb(num, num, 0));
            SolidBrush pathBrush7 = new SolidBrush(Color.FromArgb(num, num, num));
            SolidBrush pathBrush8 = new SolidBrush(Color.FromArgb(32, 32, 32));
            SolidBrush pathBrush9 = new SolidBrush(Color.FromArgb(64, 64, 64));
            SolidBrush pathBrush10 = new SolidBrush(Color.FromArgb(96, 96, 96));
            SolidBrush pathBrush11 = new SolidBrush(Color.FromArgb(128, 128, 128));
            SolidBrush pathBrush12 = new SolidBrush(Color.FromArgb(160, 160, 160));
            SolidBrush pathBrush13 = new SolidBrush(Color.FromArgb(192, 192, 192));
            SolidBrush pathBrush14 = new SolidBrush(Color.FromArgb(224, 224, 224));
            SolidBrush pathBrush15 = new SolidBrush(Color.FromArgb(255, 255, 255));
            Font idealFont = new Font("Arial", COLOR_SIZE);
            SolidBrush idealBrush = new SolidBrush(Color.FromArgb(4 * 51, 4 * 51, 4 * 51));

            // Order 0, 5, 1, 3, 2, 4, 0 goes red, yellow, green, cyan, blue, magenta and back to
            // red, so the outline follows the hues around the hexagon.
            outlineA[0] = logCSpace_A[0];
            outlineA[1] = logCSpace_A[5];
            outlineA[2] = logCSpace_A[1];
            outlineA[3] = logCSpace_A[3];
            outlineA[4] = logCSpace_A[2];
            outlineA[5] = logCSpace_A[4];
            outlineA[6] = logCSpace_A[0];

            outlineB[0] = logCSpace_B[0];
            outlineB[1] = logCSpace_B[5];
            outlineB[2] = logCSpace_B[1];
            outlineB[3] = logCSpace_B[3];
            outlineB[4] = logCSpace_B[2];
            outlineB[5] = logCSpace_B[4];
            outlineB[6] = logCSpace_B[0];

            // Fourth layer: measured data. Set B is drawn first and set A on top, so A stays
            // visible where they overlap.
            switch (graph_type)
            {
                case GraphType.GAMMA:
                    {
                        // Set B is shown only when the matching calibration switch is on.
                        if(Program.mainCtrl.swGamma)
                        {
                            g.DrawCurve(lampLine2, logGamma_B, 0.4f);
                        }
                        // DrawCurve with tension 0.4 draws a smoothed curve through the 9 log
                        // points instead of straight segments.
                        g.DrawCurve(lampLine1, logGamma_A, 0.4f);
                    }
                    break;
                case GraphType.COLOR_SPACE:
                    {
                        // The B outline is teal and the A outline light grey; both use the same
                        // index order.
                        if(Program.mainCtrl.swColor)
                        {
                            g.DrawLines(lampLine2, outlineB);
                        }
                        g.DrawLines(lampPath, outlineA);

                        // Each measured colour gets a 9 px dot centred on its point, coloured by
                        // index as noted on outlineA.
                        g.FillEllipse(pathBrush1, logCSpace_A[0].X - CS_POINT / 2, logCSpace_A[0].Y - CS_POINT / 2, CS_POINT, CS_POINT);
                        g.FillEllipse(pathBrush2, logCSpace_A[1].X - CS_POINT / 2, logCSpace_A[1].Y - CS_POINT / 2, CS_POINT, CS_POINT);
                        g.FillEllipse(pathBrush3, logCSpace_A[2].X - CS_POINT / 2, logCSpace_A[2].Y - CS_POINT / 2, CS_POINT, CS_POINT);
                        g.FillEllipse(pathBrush4, logCSpace_A[3].X - CS_POINT / 2, logCSpace_A[3].Y - CS_POINT / 2, CS_POINT, CS_POINT);
                        g.FillEllipse(pathBrush5, logCSpace_A[4].X - CS_POINT / 2, logCSpace_A[4].Y - CS_POINT / 2, CS_POINT, CS_POINT);
                        g.FillEllipse(pathBrush6, logCSpace_A[5].X - CS_POINT / 2, logCSpace_A[5].Y - CS_POINT / 2, CS_POINT, CS_POINT);
                        // The measured white point gets a grey dot of the same size.
                        g.FillEllipse(pathBrush7, logWPoint_A.X - CS_POINT / 2, logWPoint_A.Y - CS_POINT / 2, CS_POINT, CS_POINT);
                    }
                    break;
                case GraphType.COLOR_TEMP:
                    {
                        // The 8 measured points go from nearly black (32) up to white (255), so a
                        // brighter dot marks a later index.
                        g.FillEllipse(pathBrush8, logCTemp_A[0].X - CT_POINT / 2, logCTemp_A[0].Y - CT_POINT / 2, CT_POINT, CT_POINT);
                        g.FillEllipse(pathBrush9, logCTemp_A[1].X - CT_POINT / 2, logCTemp_A[1].Y - CT_POINT / 2, CT_POINT, CT_POINT);
                        g.FillEllipse(pathBrush10, logCTemp_A[2].X - CT_POINT / 2, logCTemp_A[2].Y - CT_POINT / 2, CT_POINT, CT_POINT);
                        g.FillEllipse(pathBrush11, logCTemp_A[3].X - CT_POINT / 2, logCTemp_A[3].Y - CT_POINT / 2, CT_POINT, CT_POINT);
                        g.FillEllipse(pathBrush12, logCTemp_A[4].X - CT_POINT / 2, logCTemp_A[4].Y - CT_POINT / 2, CT_POINT, CT_POINT);
                        g.FillEllipse(pathBrush13, logCTemp_A[5].X - CT_POINT / 2, logCTemp_A[5].Y - CT_POINT / 2, CT_POINT, CT_POINT);
                        g.FillEllipse(pathBrush14, logCTemp_A[6].X - CT_POINT / 2, logCTemp_A[6].Y - CT_POINT / 2, CT_POINT, CT_POINT);
                        g.FillEllipse(pathBrush15, logCTemp_A[7].X - CT_POINT / 2, logCTemp_A[7].Y - CT_POINT / 2, CT_POINT, CT_POINT);

                        // Circle of diameter ct_range centred on point 7.
                        g.DrawEllipse(lampSquare,
                            logCTemp_A[7].X - ct_range / 2, logCTemp_A[7].Y - ct_range / 2,
                            ct_range, ct_range);

                        // Geometric mean of the x and y gaps between points 3 and 7: gaps of 20
                        // and 5 px give sqrt(100) = 10, just enough to draw the 50% label.
                        double ct_range_50 = Math.Sqrt(Math.Abs( (logCTemp_A[3].X - logCTemp_A[7].X) * (logCTemp_A[3].Y - logCTemp_A[7].Y) ));
                        // Below 10 the two points are close enough that the 50% label would
                        // collide with the 100% label, so it is left out.
                        if (ct_range_50 >= 10.0)
                        {
                            g.DrawString(" 50%", idealFont, idealBrush,
                                new PointF(logCTemp_A[3].X - CT_POINT * 0.8f, logCTemp_A[3].Y - CT_POINT * 1.2f));
                        }
                        // The 100% label is always drawn, at the same offset from point 7 as the
                        // 50% label from point 3.
                        g.DrawString("100%", idealFont, idealBrush,
                            new PointF(logCTemp_A[7].X - CT_POINT * 0.8f, logCTemp_A[7].Y - CT_POINT * 1.2f));
                    }
                    break;
                default:
                    break;
            }

            lampLine1.Dispose();
            lampLine2.Dispose();
            lampPath.Dispose();
            pathBrush1.Dispose();
            pathBrush2.Dispose();
            pathBrush3.Dispose();
            pathBrush4.Dispose();
            pathBrush5.Dispose();
            pathBrush6.Dispose();
            pathBrush7.Dispose();
            pathBrush8.Dispose();
            pathBrush9.Dispose();
            pathBrush10.Dispose();
            pathBrush11.Dispose();
            pathBrush12.Dispose();
            pathBrush13.Dispose();
            pathBrush14.Dispose();
            pathBrush15.Dispose();
            idealFont.Dispose();
            idealBrush.Dispose();

            // Custom1 to Custom6 count as custom profiles; any other profile name, including an
            // empty one, does not.
            bool isCustomProfile = false;
            if (Program.mainCtrl.osdName.colorProfile == "Custom1")
            {
                isCustomProfile = true;
            }
            else if (Program.mainCtrl.osdName.colorProfile == "Custom2")
            {
                isCustomProfile = true;
            }
            else if (Program.mainCtrl.osdName.colorProfile == "Custom3")
            {
                isCustomProfile = true;
            }
            else if (Program.mainCtrl.osdName.colorProfile == "Custom4")
            {
                isCustomProfile = true;
            }
            else if (Program.mainCtrl.osdName.colorProfile == "Custom5")
            {
                isCustomProfile = true;
            }
            else if (Program.mainCtrl.osdName.colorProfile == "Custom6")
            {
                isCustomProfile = true;
            }
            else
            {
                isCustomProfile = false;
            }

            Font fileFont = new Font("Arial", 10);
            SolidBrush fileBrush = new SolidBrush(Color.FromArgb(0, 192, 192));

            string drawString;
            string subString;

            // Caption text depends on the chart: gamma name, colour profile name or colour
            // temperature name.
            switch (graph_type)
            {
                case GraphType.GAMMA:
                    // For custom profiles the gamma and colour temperature captions show " - "
                    // instead of a name.
                    if (false == isCustomProfile)
                    {
                        subString = Program.mainCtrl.osdName.gamma;
                    }
                    else
                    {
                        subString = " - ";
                    }
                    drawString = " gamma :  " + subString;
                    break;
                case GraphType.COLOR_SPACE:
                    subString = Program.mainCtrl.osdName.colorProfile;
                    drawString = " color profile :  " + subString;
                    break;
                case GraphType.COLOR_TEMP:
                    if (false == isCustomProfile)
                    {
                        subString = Program.mainCtrl.osdName.colorTemp;
                    }
                    else
                    {
                        subString = " - ";
                    }
                    drawString = " color temperature :  " + subString;
                    break;
                default:
                    drawString = "-";
                    break;
            }
            // The caption is drawn last, at the top left of the chart area.
            g.DrawString(drawString, fileFont, fileBrush, new PointF(42.0f, 18.0f));

            fileFont.Dispose();
            fileBrush.Dispose();
        }
        /// <summary>
        /// Starts the save: hides nothing, shows the progress indicator, disables save, then starts
        /// the save thread chosen by projector type and the animation thread. Both are background
        /// threads, so neither keeps the process running once the last foreground thread ends.
        /// </summary>
        private void save_MouseUp(object sender, MouseEventArgs e)
        {
            // Ignores a click that arrives while this handler or totop_MouseUp is being handled.
            if (true == click_flag) { return; }
            click_flag = true;

            // progress was hidden in resultCalib_Load and stays visible from here on.
            progress.Visible = true;
            save.Enabled = false;

            // From now on totop_MouseUp shows the message for leaving during a save.
            onSave = true;

            // ZEUS_Z1 runs doSave_ZEUS, NX9, NX7 and NX5 run doSave_LEOCI, and every other type
            // runs doSave; progress_Paint picks its step total by the same test.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
            {
                saveThread = new Thread(new ThreadStart(doSave_ZEUS));
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                saveThread = new Thread(new ThreadStart(doSave_LEOCI));
            }
            else
            {
                saveThread = new Thread(new ThreadStart(doSave));
            }
            // IsBackground must be set before Start.
            saveThread.IsBackground = true;
            saveThread.Start();

            // A new animation thread is made on every save; showMessage and
            // resultCalib_FormClosing abort the latest one.
            progressThread = new Thread(new ThreadStart(showProgress));
            progressThread.IsBackground = true;
            progressThread.Start();

            // Cleared right away; save stays disabled, so this handler cannot start a second save.
            click_flag = false;
        }
        /// <summary>
        /// Sets the help text for save; the text and icon are shown only when onFocusHelp is on.
        /// </summary>
        private void save_MouseEnter(object sender, EventArgs e)
        {
            // The text is set even when help is off, so it is ready when another handler makes the
            // label visible.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn10");
            if (Program.mainCtrl.onFocusHelp) { warning_help.Visible = true; }
            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) { help_icon.Visible = true; }
        }
        /// <summary>
        /// Hides the help only when onFocusHelp is on, since only then was it shown.
        /// </summary>
        private void save_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) { warning_help.Visible = false; }
            if (Program.mainCtrl.onFocusHelp) { help_icon.Visible = false; }
        }
        /// <summary>
        /// Leaves for the top menu. When colour or gamma calibration is on, the user must confirm,
        /// with a different message during a save; after OK the projector settings are restored as
        /// in formClose and the form closes.
        /// </summary>
        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            // Same guard as in save_MouseUp against a second click.
            if (true == click_flag) { return; }
            click_flag = true;

            DialogResult result;

            // With both calibrations off there is nothing to lose, so the form closes without
            // asking.
            if (Program.mainCtrl.swColor || Program.mainCtrl.swGamma)
            {
                // onSave picks the text and title: one before a save starts, another once save has
                // been pressed.
                if (onSave == false)
                {
                    result = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message1"), Program.mainCtrl.rm.GetString("str_title_message2"),
                        MessageBoxButtons.OKCancel);
                }
                else
                {
                    result = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message2"), Program.mainCtrl.rm.GetString("str_title_message1"),
                        MessageBoxButtons.OKCancel);
                }
            }
            else
            {
                // Treated exactly like an OK from the message box.
                result = DialogResult.OK;
            }

            // CompareTo returns 0 only for the same value, so this is true just for OK.
            if (result.CompareTo(DialogResult.OK) == 0)
            {
                // Restore steps match formClose and showMessage.
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                {
                    Program.mainCtrl.resetM2BankZeus();

                    if (-1 != Program.mainCtrl.dynamic_ctrl_status_before)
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
                    if (-1 != Program.mainCtrl.hdr10_picturemode_before)
                    {
                        Program.mainCtrl.setHDR10PictureMode(Program.mainCtrl.hdr10_picturemode_before);
                        Program.mainCtrl.hdr10_picturemode_before = -1;
                    }
                    if (-1 != Program.mainCtrl.hlg_picturemode_before)
                    {
                        Program.mainCtrl.setHLGPictureMode(Program.mainCtrl.hlg_picturemode_before);
                        Program.mainCtrl.hlg_picturemode_before = -1;
                    }
                    Program.mainCtrl.writeCmsM2calcType(false, true);
                    Thread.Sleep(50);
                }

                // The top menu is shown before this form hides; Close then raises
                // resultCalib_FormClosing.
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;
                this.Visible = false;
                Close();
            }
            else
            {
                // On Cancel the guard is cleared so the button works again.
                click_flag = false;
            }
        }
        /// <summary>
        /// Sets the help text for totop; shown only when onFocusHelp is on.
        /// </summary>
        private void totop_MouseEnter(object sender, EventArgs e)
        {
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn9");
            if (Program.mainCtrl.onFocusHelp) { warning_help.Visible = true; }
            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) { help_icon.Visible = true; }
        }
        /// <summary>
        /// Hides the help shown by totop_MouseEnter.
        /// </summary>
        private void totop_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) { warning_help.Visible = false; }
            if (Program.mainCtrl.onFocusHelp) { help_icon.Visible = false; }
        }
        /// <summary>
        /// The three radio handlers set graph_type and repaint the chart.
        /// </summary>
        private void gamma_Click(object sender, EventArgs e)
        {
            graph_type = GraphType.GAMMA;
            colorBox.Invalidate();
        }
        private void color_space_Click(object sender, EventArgs e)
        {
            graph_type = GraphType.COLOR_SPACE;
            colorBox.Invalidate();
        }
        private void color_temp_Click(object sender, EventArgs e)
        {
            graph_type = GraphType.COLOR_TEMP;
            colorBox.Invalidate();
        }
        /// <summary>
        /// The help text describes the chart being shown, chosen by graph_type; the label and icon
        /// appear only when onFocusHelp is on.
        /// </summary>
        private void colorBox_MouseEnter(object sender, EventArgs e)
        {
            if (graph_type == GraphType.GAMMA)
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_focus2");
            }
            else if (graph_type == GraphType.COLOR_SPACE)
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_focus3");
            }
            else if (graph_type == GraphType.COLOR_TEMP)
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_focus4");
            }
            if (Program.mainCtrl.onFocusHelp) { warning_help.Visible = true; }
            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) { help_icon.Visible = true; }
        }
        private void colorBox_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) { warning_help.Visible = false; }
            if (Program.mainCtrl.onFocusHelp) { help_icon.Visible = false; }
        }
        private void gamma_MouseEnter(object sender, EventArgs e)
        {
        }
        private void gamma_MouseLeave(object sender, EventArgs e)
        {
        }
        private void color_space_MouseEnter(object sender, EventArgs e)
        {
        }
        private void color_space_MouseLeave(object sender, EventArgs e)
        {
        }
        private void color_temp_MouseEnter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Hides the help, although color_temp_MouseEnter shows nothing.
        /// </summary>
        private void color_temp_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) { warning_help.Visible = false; }
            if (Program.mainCtrl.onFocusHelp) { help_icon.Visible = false; }
        }
        /// <summary>
        /// Prepares the form and the projector for viewing. It hides the progress indicator,
        /// disables save when there is nothing to save, and for some projector types switches
        /// chosen settings to 0 while keeping the old value in a *_before field of mainCtrl. The
        /// exit paths put those values back and reset the fields to -1.
        /// </summary>
        private void resultCalib_Load(object sender, EventArgs e)
        {
            progress.Visible = false;
            // With both calibration switches off there is no data to save.
            if (!Program.mainCtrl.swColor && !Program.mainCtrl.swGamma)
            {
                save.Enabled = false;
            }

            // The dynamic control status is switched to 0 only on ZEUS_Z1.
            if(Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
            {
                // -1 means no value is kept yet; an already kept value is not overwritten by the
                // current, already zeroed one.
                if (-1 == Program.mainCtrl.dynamic_ctrl_status_before)
                {
                    int currentStatus = 0;
                    Program.mainCtrl.getDynamicCtrlStatus(out currentStatus);
                    // A status of 0 needs no change, so the field stays -1 and nothing is restored
                    // later.
                    if (0 != currentStatus)
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(0);
                        Program.mainCtrl.dynamic_ctrl_status_before = currentStatus;
                    }
                }
            }
            
            // On NX9, NX7 and NX5 the HDR10 and HLG picture modes are each set to 0, with the same
            // -1 rule as above.
            if(Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
               Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
               Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                if (-1 == Program.mainCtrl.hdr10_picturemode_before)
                {
                    int currentPictureMode = 0;
                    Program.mainCtrl.getHDR10PictureMode(out currentPictureMode);
                    if(0 != currentPictureMode)
                    {
                        Program.mainCtrl.setHDR10PictureMode(0);
                        Program.mainCtrl.hdr10_picturemode_before = currentPictureMode;
                    }
                }
                // HLG is handled separately from HDR10, so either one can be kept without the
                // other.
                if (-1 == Program.mainCtrl.hlg_picturemode_before)
                {
                    int currentPictureMode = 0;
                    Program.mainCtrl.getHLGPictureMode(out currentPictureMode);
                    if (0 != currentPictureMode)
                    {
                        Program.mainCtrl.setHLGPictureMode(0);
                        Program.mainCtrl.hlg_picturemode_before = currentPictureMode;
                    }
                }
            }
        }
        /// <summary>
        /// Runs on every close, from the save path, the error path or totop. It aborts any running
        /// threads, clears focusForm and, when the link is up, calls setToCEDIA before shutting the
        /// network down.
        /// </summary>
        private void resultCalib_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each thread is null until save has been pressed.
            if (null != saveThread)
            {
                saveThread.Abort();
            }
            if (null != progressThread)
            {
                progressThread.Abort();
            }

            // focusForm is reset to 0 on every close.
            Program.mainCtrl.focusForm = 0;

            // setToCEDIA is called before shutDownNetwork, and only while the link is up.
            if (Program.mainCtrl.OkNetWork == true)
            {
                Program.mainCtrl.setToCEDIA();
                Program.mainCtrl.shutDownNetwork();
            }
        }
        /// <summary>
        /// Parameterless delegates used with Invoke to run formClose, showMessage and
        /// showRebootMessage on the UI thread from the save threads.
        /// </summary>
        private delegate void delegateFormClose();
        private delegate void delegateShowMessage();
        private delegate void delegateRebootMessage();
        /// <summary>
        /// The three charts colorBox_Paint can draw; the radio buttons select among them.
        /// </summary>
        private enum GraphType
        {
            GAMMA,
            COLOR_SPACE,
            COLOR_TEMP
        };
    };
}
