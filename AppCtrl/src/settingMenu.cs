/*
 * A settings screen that, on Load, fills its controls from Program.mainCtrl. Each edit is written
 * straight back into mainCtrl, and the OK button persists the values with saveInitParameter. It
 * also imports a calibration backup (.cbd) file. The dialog's FileOk handler turns the file header
 * into bank numbers and four sw_ flags. import_MouseUp then checks the network and eco mode and
 * starts a spinner thread and an import thread. doImport sends color (M2) and gamma (P1) data and
 * counts them in cntStep, which progress_Paint divides by a maxStep derived from the same flags.
 * On finish, on error, or when the back button is used during an import, the projector modes saved
 * in mainCtrl's *_before fields are put back; -1 in those fields means nothing was saved.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace AppCtrl
{
    public partial class settingMenu : Form
    {
        /// <summary>
        /// Eight characters, the same count as the literal 8 checked in checkSerialNum and the
        /// MaxLength of the serial number box.
        /// </summary>
        private const int SN_CHAR_NUM = 8;
        /// <summary>
        /// Steps counted for one gamma bank: doImport writes 3 passes of 32 entries, 3 × 32 = 96.
        /// </summary>
        private const int P1_STEP_NUM = 96;
        /// <summary>
        /// Steps counted for a non-initial color import: doImport adds one to cntStep however many
        /// writes it makes.
        /// </summary>
        private const int M2_STEP_NUM = 1;

        /// <summary>
        /// Runs doImport. showMessage and settingMenu_FormClosing abort it.
        /// </summary>
        Thread importThread;
        /// <summary>
        /// Runs showProgress, which never ends on its own. importDone, showMessage and
        /// settingMenu_FormClosing abort it.
        /// </summary>
        Thread progressThread;

        /// <summary>
        /// Steps finished by doImport. It is reset to 0 at the start of each import and read by
        /// progress_Paint to compute the percentage.
        /// </summary>
        int cntStep;

        /// <summary>
        /// True while doImport is talking to the projector. totop_MouseUp asks for confirmation and
        /// restores the saved projector modes only while it is set.
        /// </summary>
        bool onSave;
        /// <summary>
        /// Spinner phase, kept in 0..7 by showProgress and read by progress_Paint to choose which
        /// dot is lit.
        /// </summary>
        int cntProgress;
        /// <summary>
        /// Set by openCalibDataFileDialog_FileOk from the header: sw_color/sw_gamma say whether
        /// that data is sent at all, sw_init_* say whether the bank-0 (all banks) path is taken
        /// instead of a single bank.
        /// </summary>
        bool sw_color;
        bool sw_gamma;
        bool sw_init_color;
        bool sw_init_gamma;
        /// <summary>
        /// Bank numbers taken from the header. 0xff means no data of that kind, which FileOk maps
        /// to both flags false.
        /// </summary>
        byte bankM2_num;
        byte bankP1_num;
        /// <summary>
        /// Serial number read from the backup file header, compared with the currently selected
        /// serial number to set checkSN.
        /// </summary>
        string serialNumOfCBD;

        /// <summary>
        /// Results of the FileOk handler. The dialog raises FileOk before ShowDialog returns OK, so
        /// import_MouseUp reads values for the file just chosen.
        /// </summary>
        bool checkSN;
        bool checkFile;

        /// <summary>
        /// Signatures for the UI-thread callbacks that doImport runs through Control.Invoke from
        /// its background thread.
        /// </summary>
        private delegate void delegateDone();
        private delegate void delegateShowInfoMessage();
        private delegate void delegateShowMessage();

        // 画面を表示してから１回だけ行う処理
        public settingMenu()
        {
            // Must run first: it creates Title and every other control that the lines below and
            // the event handlers touch.
            InitializeComponent();

            onSave = false;
            cntProgress = 0;

            sw_color = false;
            sw_gamma = false;
            sw_init_color = false;
            sw_init_gamma = false;
            // Start with "no bank" so that, before any file is read, the flags and bank numbers
            // agree with FileOk's 0xff case.
            bankM2_num = 0xff;
            bankP1_num = 0xff;

            // The title is looked up in the resource manager held by mainCtrl, so it follows the
            // language currently loaded there.
            Title.Text = Program.mainCtrl.rm.GetString("str_title_settingMenu");
        }

        /// <summary>
        /// Spinner loop for progressThread. Every 150 ms it advances the phase and asks the
        /// progress box to repaint. It has no exit condition and stops only when the thread is
        /// aborted.
        /// </summary>
        void showProgress()
        {
            while (true)
            {
                Thread.Sleep(150);
                cntProgress++;
                // Wraps after 7, so the phase cycles 0,1,…,7,0. Phase 0 paints every dot dark.
                if (cntProgress == 8)
                {
                    cntProgress = 0;
                }
                progress.Invalidate();
            }
        }

        /// <summary>
        /// Draws the import percentage and a six-dot spinner. maxStep is the total number of steps
        /// doImport will count for the current flags and projector type. The cases below are
        /// mutually exclusive, so at most one assignment applies. Example: ZEUS_Z1 with both init
        /// flags gives 12 × 96 + 32 = 1184, which matches doImport's 32 color steps plus 12 gamma
        /// banks × 96.
        /// </summary>
        private void progress_Paint(object sender, PaintEventArgs e)
        {
            int maxStep = 1;
            if (sw_init_color && sw_init_gamma)
            {
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                {
                    // ZEUS_Z1 uses the 32-bank color path but only 12 gamma banks in doImport,
                    // hence 32 and not 16 × 96.
                    maxStep = 12 * 96 + 32;
                }
                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                {
                    // NX9/NX7/NX5: 16 gamma banks × 96 = 1536 plus 32 color banks, 1568 in all.
                    maxStep = 16 * 96 + 32;
                }
                else
                {
                    // Any other type: 12 gamma banks and 16 color banks, 1152 + 16 = 1168.
                    maxStep = 12 * 96 + 16;
                }
            }
            if (sw_init_color && !sw_init_gamma && sw_gamma)
            {
                // Color初期化、Gamma+1D
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                {
                    // 32 initial color steps plus one gamma bank (96), for 128 steps.
                    maxStep = 32 + 96;
                }
                else
                {
                    maxStep = 16 + 96;
                }
            }
            if (sw_init_color && !sw_init_gamma && !sw_gamma)
            {
                // Color初期化
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                {
                    // Only the initial color pass: 32 steps on these four types, 16 on the rest,
                    // matching doImport's loop bounds.
                    maxStep = 32;
                }
                else
                {
                    maxStep = 16;
                }
            }
            if (!sw_init_color && sw_color && sw_init_gamma)
            {
                // Color+1D、Gamma初期化
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                {
                    // One non-initial color step plus every gamma bank: 1536 + 1 = 1537 on NX
                    // types, 1152 + 1 = 1153 otherwise. ZEUS_Z1 falls in the 12-bank branch, as in
                    // doImport.
                    maxStep = 16 * 96 + 1;
                }
                else
                {
                    maxStep = 12 * 96 + 1;
                }
            }
            if (!sw_init_color && !sw_color && sw_init_gamma)
            {
                // Gamma初期化
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                {
                    // Gamma banks only: NX types 16 × 96 = 1536, every other type 12 × 96 = 1152.
                    maxStep = 16 * 96;
                }
                else
                {
                    maxStep = 12 * 96;
                }
            }
            if (!sw_init_color && !sw_init_gamma && sw_color && sw_gamma)
            {
                // Single color bank (1 step) plus single gamma bank (96 steps) = 97.
                maxStep = M2_STEP_NUM + P1_STEP_NUM;
            }
            if (!sw_init_color && !sw_init_gamma && !sw_color && sw_gamma)
            {
                // One gamma bank only: 96 steps.
                maxStep = P1_STEP_NUM;
            }
            if (!sw_init_color && !sw_init_gamma && sw_color && !sw_gamma)
            {
                // Color+1Dのみ
                maxStep = M2_STEP_NUM;
            }
            if (!sw_init_color && !sw_init_gamma && !sw_color && !sw_gamma)
            {
                // ない場合はないが、その場合はimportButtonが押されないため。
                maxStep = 1;
            }

			// Runs on the UI thread when showProgress invalidates the box. Every branch above
			// leaves maxStep at 1 or more, so the division below never divides by zero.
			Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

			// Progress %
			string str = string.Format(@" {0,3:D}%", (cntStep * 100) / (maxStep));
			// Brushes and the font are created on every paint and disposed at the end of this
			// method.
			SolidBrush brushWord = new SolidBrush(Color.FromArgb(210, 190, 190));
			System.Drawing.Font fontMsg = new Font("Arial", 9, FontStyle.Bold);
			g.DrawString(str, fontMsg, brushWord, new PointF(110.0f, 11.5f));

			SolidBrush brushPink = new SolidBrush(Color.FromArgb(224, 224, 224));
			SolidBrush brushGray = new SolidBrush(Color.FromArgb(108, 108, 108));
			SolidBrush brushGrayMore = new SolidBrush(Color.FromArgb(80, 80, 80));

			// Six dots 16 px apart, from x = 5 to x = 85. In phase n (1–6), dot n is drawn light
			// and dot n-1 mid gray as a trail. Phase 7 leaves only the last dot mid gray, and
			// phase 0 (the else branch) shows all six dark.
			if (cntProgress == 1)
			{
				g.FillEllipse(brushPink, 5, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 21, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 37, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 53, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 69, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 85, 12.5f, 12, 12);
			}
			else if (cntProgress == 2)
			{
				g.FillEllipse(brushGray, 5, 12.5f, 12, 12);
				g.FillEllipse(brushPink, 21, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 37, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 53, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 69, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 85, 12.5f, 12, 12);
			}
			else if (cntProgress == 3)
			{
				g.FillEllipse(brushGrayMore, 5, 12.5f, 12, 12);
				g.FillEllipse(brushGray, 21, 12.5f, 12, 12);
				g.FillEllipse(brushPink, 37, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 53, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 69, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 85, 12.5f, 12, 12);
			}
			else if (cntProgress == 4)
			{
				g.FillEllipse(brushGrayMore, 5, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 21, 12.5f, 12, 12);
				g.FillEllipse(brushGray, 37, 12.5f, 12, 12);
				g.FillEllipse(brushPink, 53, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 69, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 85, 12.5f, 12, 12);
			}
			else if (cntProgress == 5)
			{
				g.FillEllipse(brushGrayMore, 5, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 21, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 37, 12.5f, 12, 12);
				g.FillEllipse(brushGray, 53, 12.5f, 12, 12);
				g.FillEllipse(brushPink, 69, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 85, 12.5f, 12, 12);
			}
			else if (cntProgress == 6)
			{
				g.FillEllipse(brushGrayMore, 5, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 21, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 37, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 53, 12.5f, 12, 12);
				g.FillEllipse(brushGray, 69, 12.5f, 12, 12);
				g.FillEllipse(brushPink, 85, 12.5f, 12, 12);
			}
			else if (cntProgress == 7)
			{
				g.FillEllipse(brushGrayMore, 5, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 21, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 37, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 53, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 69, 12.5f, 12, 12);
				g.FillEllipse(brushGray, 85, 12.5f, 12, 12);
			}
			else
			{
				g.FillEllipse(brushGrayMore, 5, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 21, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 37, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 53, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 69, 12.5f, 12, 12);
				g.FillEllipse(brushGrayMore, 85, 12.5f, 12, 12);
			}

			// Disposes every GDI object created above, so repeated repaints do not pile up
			// handles.
			brushWord.Dispose();
			fontMsg.Dispose();
			brushPink.Dispose();
			brushGray.Dispose();
			brushGrayMore.Dispose();
		}

        /// <summary>
        /// Runs on the UI thread through Invoke from doImport, on success, on network failure and
        /// from its catch block. It hides the spinner, enables the check, OK and import switches
        /// again, and aborts the spinner thread.
        /// </summary>
        private void importDone()
        {
            progress.Visible = false;

            check.Enabled = true;
            OK.Enabled = true;
            import.Enabled = true;

            if (progressThread != null)
            {
                progressThread.Abort();
            }
        }

        /// <summary>
        /// Body of importThread. It opens the network, reads the model type if still unknown, and
        /// switches off dynamic contrast (ZEUS_Z1) or the HDR10/HLG picture modes (NX types),
        /// saving the old values. It then moves to Compatible mode, sends color then gamma data
        /// according to the sw_ flags, restores the saved modes, returns to CEDIA mode and closes
        /// the network.
        /// </summary>
        private void doImport()
        {
            cntStep = 0;
            onSave = true;
            // Gamma bank count for the initial gamma path. The value set here is overwritten with
            // 16 or 12 before it is used.
            int cntSend = 16;

            // Bound here so that each Invoke below runs these methods on the UI thread; Invoke
            // blocks this thread until they return.
            delegateDone doneH = importDone;
            delegateShowMessage showMsgH = showMessage;
            delegateShowInfoMessage showInfoMsgH = showInfoMessage;

            // Every projector call sits inside this try. On any exception other than an abort, the
            // catch still lets importDone put the screen back.
            try
            {
                //  Networkポートの初期化
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.AdditionalSets);

                // OKだったら処理を実行
                if (Program.mainCtrl.OkNetWork)
                {
                    // プロジェクタの種類を取得する
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.OTHER)
                    {
                        // NP=プロジェクタの種類を取得
                        Program.mainCtrl.getModelType();
                    }

                    // ZEUS_Z1の場合のみダイナミックコントラスト停止
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        && (Program.mainCtrl.dynamic_ctrl_status_before == -1))
                    {
                        // Only when nothing has been saved yet (-1). A nonzero status is turned
                        // off and remembered; a status of 0 leaves the field at -1, so the restore
                        // code later does nothing.
                        int status;
                        Program.mainCtrl.getDynamicCtrlStatus(out status);
                        if (status != 0)
                        {
                            Program.mainCtrl.setDynamicCtrlStatus(0);
                            Program.mainCtrl.dynamic_ctrl_status_before = status;
                            Thread.Sleep(50);
                        }
                    }
                    // NX5/7/9のみ、HDR-PictureをOFF
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        // Same save-and-clear pattern for the HDR10 and HLG picture modes, each
                        // with its own -1 "nothing saved" marker.
                        if (Program.mainCtrl.hdr10_picturemode_before == -1)
                        {
                            int picturemode;
                            Program.mainCtrl.getHDR10PictureMode(out picturemode);
                            if (picturemode != 0)
                            {
                                Program.mainCtrl.setHDR10PictureMode(0);
                                Program.mainCtrl.hdr10_picturemode_before = picturemode;
                            }
                        }
                        if (Program.mainCtrl.hlg_picturemode_before == -1)
                        {
                            int picturemode;
                            Program.mainCtrl.getHLGPictureMode(out picturemode);
                            if (picturemode != 0)
                            {
                                Program.mainCtrl.setHLGPictureMode(0);
                                Program.mainCtrl.hlg_picturemode_before = picturemode;
                            }
                        }
                    }

                    // Compatibleモードに移行
                    Program.mainCtrl.setToCompatible();

                    // showMessage acts only when process_type is not DO: it aborts both threads,
                    // reports the error and closes the form. Each Invoke of it between sends
                    // therefore works as a checkpoint.
                    this.Invoke(showMsgH);

                    // M2 data(color)
                    Program.mainCtrl.sendN_Comp();
                    // Color (M2) section, skipped entirely when the file has no color bank.
                    if (sw_color == true)
                    {
                        if (sw_init_color == false)
                        {
                            // Bank 128: four indexes are loaded in turn, and after each load the
                            // bank number mainCtrl.bankNo_M2 then holds is written. bankM2_num
                            // ends up holding the last of these.
                            if (bankM2_num == 128)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    Program.mainCtrl.loadM2DataFromResult(i);
                                    bankM2_num = Program.mainCtrl.bankNo_M2;
                                    Program.mainCtrl.importEachM2ToSPIROM(false, bankM2_num);
                                    this.Invoke(showMsgH);
                                }
                            }
                            else
                            {
                                // color 通常
                                Program.mainCtrl.importEachM2ToSPIROM(false, bankM2_num);
                                this.Invoke(showMsgH);
                            }
                            // One step for the whole single-bank color import, whatever the number
                            // of writes, which is why M2_STEP_NUM is 1.
                            cntStep++;
                        }
                        else
                        {
                            // Initial color path. These four types use 32 banks; all others use
                            // 16.
                            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                                 Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                                 Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                // bankC ⇒ bank0
                                if (Program.mainCtrl.flagB == true)
                                {                                    
                                    // With flagB set, a single copy command is sent, and cntStep
                                    // jumps by the full 32 so the percentage still matches
                                    // progress_Paint's maxStep.
                                    Program.mainCtrl.setCMSM2Copy(true);
                                    this.Invoke(showMsgH);
                                    cntStep += (32);
                                }
                                else
                                {
                                    // Otherwise banks 1..32 are written one by one, one step each,
                                    // with a 20 ms pause between writes.
                                    for (byte i = 1; i <= 32; i++)
                                    {
                                        Program.mainCtrl.importEachM2ToSPIROM(true, i);
                                        this.Invoke(showMsgH);
                                        cntStep++;
                                        Thread.Sleep(20);
                                    }
                                }
                            }
                            else
                            {
                                // bankC ⇒ bank0
                                if (Program.mainCtrl.flagB == true)
                                {
                                    Program.mainCtrl.setCMSM2Copy(true);
                                    this.Invoke(showMsgH);
                                    // Same as above for the 16-bank types: one copy command
                                    // counted as 16 steps.
                                    cntStep += (16);
                                }
                                else
                                {
                                    for (byte i = 1; i <= 16; i++)
                                    {
                                        Program.mainCtrl.importEachM2ToSPIROM(true, i);
                                        this.Invoke(showMsgH);
                                        cntStep++;
                                        Thread.Sleep(20);
                                    }
                                }
                            }
                        }
                    }
                    // sendN_Comp is sent both before and after the color section.
                    Program.mainCtrl.sendN_Comp();

                    // P1 Data(Gamma)
                    if (sw_gamma == true)
                    {
                        // Single gamma bank: 3 × 32 = 96 writes to bankP1_num, one step each, so
                        // the total equals P1_STEP_NUM.
                        if (sw_init_gamma == false)
                        {
                            for (int n = 0; n < 3; n++)
                            {
                                for (ushort i = 0; i < 32; i++)
                                {
                                    Program.mainCtrl.importEachP1ToSPIROM(n, i, false, bankP1_num);
                                    this.Invoke(showMsgH);
                                    cntStep++;
                                    Thread.Sleep(20);
                                }
                            }
                        }
                        else
                        {
                            // Initial gamma path: NX types write 16 banks, every other type,
                            // ZEUS_Z1 included, writes 12. Example: 12 banks × 3 × 32 = 1152
                            // writes and steps.
                            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                cntSend = 16;
                            }
                            else
                            {
                                cntSend = 12;
                            }

                            // Banks are numbered from 1. Each bank gets the same 3 × 32 entry
                            // pattern as the single-bank path.
                            for (byte i = 1; i <= cntSend; i++)
                            {
                                for (int n = 0; n < 3; n++)
                                {
                                    for (ushort j = 0; j < 32; j++)
                                    {
                                        Program.mainCtrl.importEachP1ToSPIROM(n, j, false, i);
                                        this.Invoke(showMsgH);
                                        cntStep++;
                                        Thread.Sleep(20);
                                    }
                                }
                            }
                        }
                    }


                    // ZEUS_Z1の場合のみダイナミックコントラスト再開始
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        && (Program.mainCtrl.dynamic_ctrl_status_before != -1))
                    {
                        // Restores dynamic contrast only if doImport (or an earlier run) saved a
                        // value, then marks it as restored with -1.
                        Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                        Program.mainCtrl.dynamic_ctrl_status_before = -1;
                    }
                    // NX5/7/9のみ、HDR-PictureのON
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

                    // Back to CEDIA mode before the last checkpoint and the network shutdown.
                    Program.mainCtrl.setToCEDIA();

                    this.Invoke(showMsgH);

                    // Cleared before the network is closed, so the back button no longer prompts
                    // or tries to restore modes.
                    onSave = false;

                    Program.mainCtrl.shutDownNetwork();

                    // importDone hides the spinner and enables the buttons again.
                    this.Invoke(doneH);
                }
                else
                {
                    // NGの時、インポートボタンで何も処理しない
                    onSave = false;
                    // Network could not be opened: the warning box is shown, then the screen is
                    // restored. No projector mode was changed on this path.
                    this.Invoke(showInfoMsgH);
                    this.Invoke(doneH);
                    return;
                }

            }
            catch (Exception ex)
            {
                // importDone still runs, so the progress box goes and the buttons come back,
                // unless the thread is aborted or the form is already gone.
                if (!(ex is ThreadAbortException) && !this.IsDisposed)
                {
                    // The inner try drops any failure of the Invoke itself, so the catch block
                    // never throws.
                    try { this.Invoke(doneH); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Selects the serial number slot for the text in serialNo. It scans the 10 slots in order.
        /// The first slot equal to the text becomes current. Failing that, the first slot whose
        /// stored value is not 8 characters long is taken over, but only when the text is 8
        /// characters: the text is stored, the slot is selected and onInitCalibData is flagged. If
        /// neither happens, current_num is unchanged.
        /// </summary>
        private void checkSerialNum()
        {
            int n;
            for (n = 0; n < 10; n++)
            {
                string sn = Program.mainCtrl.serial_number[n];
                int sn_len = sn.Length;

                // The equality test comes before the takeover test within each slot. Example:
                // slots "A1234567", "", "B7654321" with text "B7654321": slot 0 differs and has 8
                // characters; slot 1 differs and is empty, so it is overwritten and selected, and
                // slot 2 is never reached.
                if (sn.CompareTo(serialNo.Text) == 0)
                {
                    Program.mainCtrl.current_num = n;
                    break;
                }
                if (sn_len != 8 && serialNo.Text.Length == 8)
                {
                    Program.mainCtrl.serial_number[n] = serialNo.Text;
                    Program.mainCtrl.current_num = n;
                    Program.mainCtrl.onInitCalibData[n] = true;
                    break;
                }
            }
        }

        /// <summary>
        /// UI-thread checkpoint run by doImport. When process_type is DO it does nothing. Otherwise
        /// it aborts both threads, shows the error, restores any saved projector modes if the
        /// network is up, and returns to the top menu. Close then runs settingMenu_FormClosing,
        /// which also switches to CEDIA and shuts the network down.
        /// </summary>
        private void showMessage()
        {
            if (Program.mainCtrl.process_type != AppControl.ProcessType.DO)
            {
                if (importThread != null)
                {
                    importThread.Abort();
                }
                if (progressThread != null)
                {
                    progressThread.Abort();
                }

                MessageBox.Show(this,
                    Program.mainCtrl.rm.GetString("str_error_1"),
                    Program.mainCtrl.rm.GetString("str_title_message1"),
                    MessageBoxButtons.OK);

                if (Program.mainCtrl.OkNetWork == true)
                {
                    // ZEUS_Z1の場合のみダイナミックコントラスト再開始
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        && (Program.mainCtrl.dynamic_ctrl_status_before != -1))
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                        Program.mainCtrl.dynamic_ctrl_status_before = -1;
                    }
                    // NX5/7/9のみ、HDR-PictureのON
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
                }

                // Same hand-back pattern as the back and OK buttons: show the top menu, take this
                // form off the taskbar, hide it, then close.
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;
                ShowInTaskbar = false;
                this.Visible = false;
                Close();
            }
        }

        /// <summary>
        /// Shown by doImport when the network could not be opened.
        /// </summary>
        private void showInfoMessage()
        {
            MessageBox.Show(this,
                Program.mainCtrl.rm.GetString("str_warning1"),
                Program.mainCtrl.rm.GetString("str_title_message3"),
                MessageBoxButtons.OK);
        }

        /// <summary>
        /// Reloads mainCtrl from the parameter file, then fills the controls. Setting these
        /// controls raises their change handlers, which write the values back into mainCtrl. For
        /// example, setting language_box.SelectedIndex calls setLanguage, and the formatted numbers
        /// are parsed again by the TextChanged handlers.
        /// </summary>
        private void settingMenu_Load(object sender, EventArgs e)
        {
            // ファイルからの値を取得
            Program.mainCtrl.openInitParameter();

            IP_ADRS.IpAdrs = Program.mainCtrl.IP_adrs;
            IP_ADRS.getString();
            // Plain integer with no padding, e.g. 8080 → "8080".
            portNo.Text = string.Format(@"{0,0:D}", Program.mainCtrl.portNum);
            language_box.SelectedIndex = Program.mainCtrl.languageType;
            onMessage.Checked = Program.mainCtrl.onFocusHelp;

            // Maps the two flags to one radio button: both → Gamma + Color, gamma only → Gamma,
            // color only → Color, neither → Log only.
            if (Program.mainCtrl.swGamma && Program.mainCtrl.swColor)
            {
                g_c_rb.Checked = true;
            }
            else if (Program.mainCtrl.swGamma && (Program.mainCtrl.swColor == false))
            {
                gamma_rb.Checked = true;
            }
            else if ((Program.mainCtrl.swGamma == false) && Program.mainCtrl.swColor)
            {
                color_rb.Checked = true;
            }
            else
            {
                log_rb.Checked = true;
            }
            // The stored type and the list index differ: 0 (Normal) is index 1, 1 (Speed) is index
            // 0, 2 (Quality) is index 2. Any other value leaves the list without a selection.
            // gmStep_box_SelectedIndexChanged applies the reverse mapping.
            switch (Program.mainCtrl.gammaCalibType)
            {
                case 0:
                    // Normal
                    gmStep_box.SelectedIndex = 1;
                    break;
                case 1:
                    // Speed
                    gmStep_box.SelectedIndex = 0;
                    break;
                case 2:
                    // Quality
                    gmStep_box.SelectedIndex = 2;
                    break;
            }
            backup_path.Text = Program.mainCtrl.backup_path;
            // One and two decimals, e.g. 100 → "100.0" and 3.5 → "3.50". Because the TextChanged
            // handlers parse these strings, mainCtrl ends up holding the value as rounded for
            // display.
            screen_size.Text = string.Format(@"{0,0:F1}", Program.mainCtrl.screen_size);
            viewing_distance.Text = string.Format(@"{0,0:F2}", Program.mainCtrl.viewing_distance);

            // A null slot is shown as "-". If kept, that text is not 8 characters, so
            // checkSerialNum cannot use it to take over a slot.
            if (Program.mainCtrl.serial_number[Program.mainCtrl.current_num] != null)
            {
                serialNo.Text = Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
            }
            else
            {
                serialNo.Text = "-";
            }

        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on every Close, including those from showMessage, the back button and OK. It aborts
        /// both threads, resets focusForm to 0, and if the network is still open puts the projector
        /// back in CEDIA mode and shuts the network down.
        /// </summary>
        private void settingMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (importThread != null)
            {
                importThread.Abort();
            }
            if (progressThread != null)
            {
                progressThread.Abort();
            }

            Program.mainCtrl.focusForm = 0;

            if (Program.mainCtrl.OkNetWork == true)
            {
                // 通信を止める際は、Showingモードに戻しておく
                Program.mainCtrl.setToCEDIA();
                // Networkポートの終了
                Program.mainCtrl.shutDownNetwork();
            }
        }

        /// <summary>
        /// Back button. During an import it asks for confirmation, and Cancel leaves everything
        /// running. On OK it restores the saved projector modes (only while importing), returns to
        /// CEDIA mode, closes the network, reloads the parameter file and goes back to the top
        /// menu.
        /// </summary>
        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            DialogResult result;
            if (onSave == true)
            {
                // キャンセル処理
                result = MessageBox.Show(this,
                                         Program.mainCtrl.rm.GetString("str_message2"),
                                         Program.mainCtrl.rm.GetString("str_title_message1"),
                                         MessageBoxButtons.OKCancel);
            }
            else
            {
                result = DialogResult.OK;
            }

            // CompareTo returns 0 only when the result equals DialogResult.OK; this is always the
            // case when no import is running.
            if (result.CompareTo(DialogResult.OK) == 0)
            {
                if (Program.mainCtrl.OkNetWork == true)
                {
                    if (onSave == true)
                    {
                        // ZEUS_Z1の場合のみダイナミックコントラスト再開始
                        if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            && (Program.mainCtrl.dynamic_ctrl_status_before != -1))
                        {
                            Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                            Program.mainCtrl.dynamic_ctrl_status_before = -1;
                        }
                        // NX5/7/9のみ、HDR-PictureのON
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
                    }

                    // 通信を止める際は、Showingモードに戻しておく
                    Program.mainCtrl.setToCEDIA();
                    // Networkポートの終了
                    Program.mainCtrl.shutDownNetwork();
                }

                // setting Menu 初期化処理
                Program.mainCtrl.openInitParameter();
                // The reload undoes every edit made on this screen, since the handlers wrote them
                // into mainCtrl at once. setLanguage then applies the language from the file
                // again.
                Program.mainCtrl.setLanguage();

                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;
                ShowInTaskbar = false;
                this.Visible = false;
                Close();
            }
        }

        /// <summary>
        /// Hover help: the text is always set, but it and the icon are shown only when onFocusHelp
        /// is on. button50_a is the icon used for help, button40_a the one used for warnings.
        /// </summary>
        private void totop_MouseEnter(object sender, EventArgs e)
        {
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn22");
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

        /// <summary>
        /// Hides both regardless of onFocusHelp, which also clears any warning shown by the
        /// validation handlers.
        /// </summary>
        private void totop_MouseLeave(object sender, EventArgs e)
        {
            warning_help.Visible = false;
            help_icon.Visible = false;
        }

        /// <summary>
        /// OK button. It picks the serial number slot before saving, so the saved parameters
        /// include the updated serial list and current_num. The network is left alone here, but
        /// FormClosing still shuts it down if OkNetWork is true.
        /// </summary>
        private void OK_MouseUp(object sender, MouseEventArgs e)
        {
            // ネットワーク設定を入れ替えた際に、
            // 継続処理すると別のプロジェクタを見ることになるため、
            // ネットワーク接続はしていないのでNWの閉じ処理は不要とする

            // SN入力をチェック
            checkSerialNum();

            // Persists every value the change handlers wrote into mainCtrl while this screen was
            // open.
            Program.mainCtrl.saveInitParameter();

            // Menuへ戻る
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            ShowInTaskbar = false;
            this.Visible = false;

            Close();
        }

        private void OK_MouseEnter(object sender, EventArgs e)
        {
            // Same hover-help pattern as the back button, with this button's text.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn23");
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

        private void OK_MouseLeave(object sender, EventArgs e)
        {
            // Hides the hover help, as for the other switches.
            warning_help.Visible = false;
            help_icon.Visible = false;
        }

        /// <summary>
        /// Import button. The FileOk handler has already parsed the chosen file by the time
        /// ShowDialog returns OK. This method then refuses an unreadable file, asks before
        /// importing a file for a different serial number, checks the connection, process type and
        /// eco mode, and only then starts the spinner and import threads. Cancel does nothing.
        /// </summary>
        private void import_MouseUp(object sender, MouseEventArgs e)
        {
            DialogResult result;
            // The dialog opens in the folder chosen with path_bt.
            openCalibDataFileDialog.InitialDirectory = Program.mainCtrl.backup_path;
            result = openCalibDataFileDialog.ShowDialog();

            if (result.CompareTo(DialogResult.OK) == 0)
            {
                bool open = checkFile;
                // 開かなかったら「キャンセルしました」
                if (open == false)
                {
                    MessageBox.Show(this,
                        Program.mainCtrl.rm.GetString("str_error_14"),
                        Program.mainCtrl.rm.GetString("str_title_message1"),
                        MessageBoxButtons.OK);
                    return;
                }

                // A serial number mismatch can still be imported if the user answers Yes.
                if (checkSN == false)
                {
                    DialogResult answer = MessageBox.Show(this,
                                      Program.mainCtrl.rm.GetString("str_message8"),
                                      Program.mainCtrl.rm.GetString("str_title_message1"),
                                      MessageBoxButtons.YesNo);

                    if (answer == DialogResult.No)
                    {
                        return;
                    }
                }

                //  Networkポートの初期化
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.AdditionalSets);

                // OKだったら処理を実行
                if (Program.mainCtrl.OkNetWork == true)
                {
                    // Eco mode is queried with the network open, and process_type is checked next.
                    Program.mainCtrl.getEcoMode();

                    // Not in the DO process type: error, close the network, no import.
                    if (Program.mainCtrl.process_type != AppControl.ProcessType.DO)
                    {
                        MessageBox.Show(this,
                                        Program.mainCtrl.rm.GetString("str_error_1"),
                                        Program.mainCtrl.rm.GetString("str_title_message1"),
                                        MessageBoxButtons.OK);

                        Program.mainCtrl.shutDownNetwork();
                        return;
                    }

                    // Eco mode on: a warning is shown in the help area, the network is closed and
                    // nothing is imported.
                    if (Program.mainCtrl.Ecomode == true)
                    {
                        warning_help.Text = Program.mainCtrl.rm.GetString("str_warning5");
                        warning_help.Visible = true;
                        help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                        help_icon.Visible = true;

                        Program.mainCtrl.shutDownNetwork();
                        return;
                    }

                    // Networkポートの終了
                    Program.mainCtrl.shutDownNetwork();
                }
                else
                {
                    // NGの時エラーメッセージを出す
                    warning_help.Text = Program.mainCtrl.rm.GetString("str_warning1");
                    // Could not connect: a warning is shown in the help area and no threads are
                    // started.
                    warning_help.Visible = true;
                    help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                    help_icon.Visible = true;
                    return;
                }

                // The check connection was already closed above; doImport opens its own.
                progress.Visible = true;

                // Check, OK and import stay disabled until importDone. The back switch stays
                // usable and prompts while onSave is set.
                check.Enabled = false;
                OK.Enabled = false;
                import.Enabled = false;

                // Progress処理を先に処理
                progressThread = new Thread(showProgress);
                // The spinner thread starts first, so the animation runs before the first
                // projector command.
                progressThread.Start();

                // そのあとでインポート処理を実行
                importThread = new Thread(doImport);
                // The import runs off the UI thread and reports back only through Invoke.
                importThread.Start();
            }
        }

        /// <summary>
        /// Parses the chosen backup file. checkCaribData reports whether the file has a header, and
        /// the file is opened with openCalibData if it does or openInitCalibData if not, into
        /// h_CalibrationData. On failure only checkFile changes, and the bank numbers and flags
        /// from any earlier file stay as they were.
        /// </summary>
        private void openCalibDataFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string calibDatapath = openCalibDataFileDialog.FileName;
            bool head;
            // Headerの中身チェック
            FileIO_Library.FileIO.checkCaribData(calibDatapath, out head);
            bool open;
            if (head == false)
            {
                // Headerのみない不正データ
                open = Program.mainCtrl.openInitCalibData(calibDatapath, ref Program.mainCtrl.h_CalibrationData);
            }
            else
            {
                 // 正常データ
                 open = Program.mainCtrl.openCalibData(calibDatapath, ref Program.mainCtrl.h_CalibrationData);
            }

            if (open == false)
            {
                // ダメだったらdoNothing
                checkFile = false;
                return;
            }
            checkFile = true;

            // Headerに情報をセットする
            Program.mainCtrl.changeBytesToHeader(Program.mainCtrl.h_CalibrationData, Program.mainCtrl.h_calibData);
            // Only the first entry of each header bank array is used.
            bankM2_num = Program.mainCtrl.h_calibData.m2_bank[0];
            bankP1_num = Program.mainCtrl.h_calibData.p1_bank[0];
            serialNumOfCBD = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.h_calibData.serial_num);

            // PJ側のColor補正値をセット

            if (bankM2_num == 0xff)
            {
                sw_color = false;
                sw_init_color = false;
            }
            else if (bankM2_num == 0x00)
            {
                sw_color = true;
                sw_init_color = true;
            }
            else if ((bankM2_num >= 1) && (bankM2_num <= 32))
            {
                sw_color = true;
                sw_init_color = false;
            }
            else if (bankM2_num == 128)
            {
                sw_color = true;
                sw_init_color = false;
                // Bankを上から4つセット
                for (int i = 0; i < 4; i++)
                {
                    // Unused slots stay 0 when fewer than four flag bits are set.
                    Program.mainCtrl.bankNo_M2_result[i] = 0;
                }

                // M2Matrixデータ
                int buf = (Program.mainCtrl.h_calibData.m2_bank_flag[0] << 24) | (Program.mainCtrl.h_calibData.m2_bank_flag[1] << 16)
                        | (Program.mainCtrl.h_calibData.m2_bank_flag[2] << 8) | Program.mainCtrl.h_calibData.m2_bank_flag[3];
                int j = 0;
                for (int n = 0; n < 32; n++)
                {
                    if ((buf & (1 << n)) != 0)
                    {
                        Program.mainCtrl.bankNo_M2_result[j] = (byte)(n + 1);
                        j++;
                        // Stops at four banks. The lowest-numbered set bits win.
                        if (j == 4)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                sw_color = false;
                sw_init_color = false;
            }

            // PJ側のGamma補正値をセット
            if (bankP1_num == 0xff)
            {
                sw_gamma = false;
                sw_init_gamma = false;
            }
            else if (bankP1_num == 0)
            {
                sw_gamma = true;
                sw_init_gamma = true;
            }
            else if ((bankP1_num >= 1) && (bankP1_num <= 16))
            {
                sw_gamma = true;
                sw_init_gamma = false;
            }
            else
            {
                sw_gamma = false;
                sw_init_gamma = false;
            }

            // The header serial number decoded as ASCII must equal the current slot's string
            // exactly, length included, for checkSN to be true.
            if (serialNumOfCBD == Program.mainCtrl.serial_number[Program.mainCtrl.current_num])
            {
                checkSN = true;
                return;
            }

            checkSN = false;
        }

        private void import_MouseEnter(object sender, EventArgs e)
        {
            // Same hover-help pattern, with the import text.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn24");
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

        private void import_MouseLeave(object sender, EventArgs e)
        {
            // Hides the hover help, as for the other switches.
            warning_help.Visible = false;
            help_icon.Visible = false;
        }

        /// <summary>
        /// Runs when the address control reports a change. A value the control marks as correct is
        /// copied into mainCtrl. Otherwise mainCtrl keeps the last correct address and the warning
        /// is shown. The connection status text is cleared either way, since it no longer describes
        /// the current address.
        /// </summary>
        private void IP_ADRS_changeTextVal(object sender, EventArgs e)
        {
            check_status.Text = "";
            bool check = IP_ADRS.CheckCorrectNum;
            if (check == true)
            {
                string str = IP_ADRS.IpAdrs;
                Program.mainCtrl.IP_adrs = str;

                // Hiding on success happens only with onFocusHelp on; the warning shown on failure
                // appears whatever onFocusHelp is.
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = false;
                }
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = false;
                }
            }
            else
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning15");
                warning_help.Visible = true;
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                help_icon.Visible = true;
            }
        }

        /// <summary>
        /// Any text int.TryParse accepts is stored unchanged, e.g. "8080" → 8080. Text such as ""
        /// or "80a" keeps the previous port and shows the warning.
        /// </summary>
        private void portNo_TextChanged(object sender, EventArgs e)
        {
            check_status.Text = "";
            bool check = int.TryParse(portNo.Text, out int x);
            if (check == true)
            {
                Program.mainCtrl.portNum = x;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = false;
                }
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = false;
                }
            }
            else
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning15");
                warning_help.Visible = true;
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                help_icon.Visible = true;
            }
        }

        /// <summary>
        /// Connection test run on the UI thread: it opens the network, shows "Connect OK" or
        /// "Connect NG" and closes the network again, whatever the result. The wait cursor covers
        /// the blocking call.
        /// </summary>
        private void check_MouseUp(object sender, MouseEventArgs e)
        {
            check.Cursor = Cursors.WaitCursor;

            //  Networkポートの初期化
            Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.AdditionalSets);

            if (Program.mainCtrl.OkNetWork == true)
            {
                check_status.Text = "Connect OK";
                check_status.ForeColor = Color.Gainsboro;
            }
            else
            {
                check_status.Text = "Connect NG";
                check_status.ForeColor = Color.Red;
            }

            // Networkポートの終了
            Program.mainCtrl.shutDownNetwork();

            check.Cursor = Cursors.Default;
        }

        private void check_MouseEnter(object sender, EventArgs e)
        {
            // Same hover-help pattern, with the check button's text.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn25");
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

        private void check_MouseLeave(object sender, EventArgs e)
        {
            // Hides the hover help, as for the other switches.
            warning_help.Visible = false;
            help_icon.Visible = false;
        }

        /// <summary>
        /// Stores the chosen index as the language type and calls setLanguage. Only the title is
        /// re-read here. Other texts are looked up when they are next shown.
        /// </summary>
        private void language_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            Program.mainCtrl.languageType = language_box.SelectedIndex;

            Program.mainCtrl.setLanguage();

            Title.Text = Program.mainCtrl.rm.GetString("str_title_settingMenu");
            Title.Invalidate();
        }

        private void onMessage_CheckedChanged(object sender, EventArgs e)
        {
            // Read by the hover and validation handlers to decide whether help text and icon are
            // shown.
            Program.mainCtrl.onFocusHelp = onMessage.Checked;
        }

        /// <summary>
        /// Radio buttons raise CheckedChanged both when checked and when unchecked. Only the newly
        /// checked one writes, so the two flags always follow the selected button.
        /// </summary>
        private void g_c_rb_CheckedChanged(object sender, EventArgs e)
        {
            if (g_c_rb.Checked)
            {
                Program.mainCtrl.swGamma = true;
                Program.mainCtrl.swColor = true;
            }
        }

        private void gamma_rb_CheckedChanged(object sender, EventArgs e)
        {
            if (gamma_rb.Checked)
            {
                Program.mainCtrl.swGamma = true;
                Program.mainCtrl.swColor = false;
            }
        }

        private void color_rb_CheckedChanged(object sender, EventArgs e)
        {
            if (color_rb.Checked)
            {
                Program.mainCtrl.swGamma = false;
                Program.mainCtrl.swColor = true;
            }
        }

        private void log_rb_CheckedChanged(object sender, EventArgs e)
        {
            if (log_rb.Checked)
            {
                Program.mainCtrl.swGamma = false;
                Program.mainCtrl.swColor = false;
            }
        }

        /// <summary>
        /// Reverse of the mapping in settingMenu_Load: index 0 → 1 (Speed), 1 → 0 (Normal), 2 → 2
        /// (Quality). Index -1 changes nothing.
        /// </summary>
        private void gmStep_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            int temp = gmStep_box.SelectedIndex;

            switch (temp)
            {
                case 0:
                    // Speed
                    Program.mainCtrl.gammaCalibType = 1;
                    break;
                case 1:
                    // Normal
                    Program.mainCtrl.gammaCalibType = 0;
                    break;
                case 2:
                    // Quality
                    Program.mainCtrl.gammaCalibType = 2;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Parsed with the current culture, the same one Load used to format it. On failure the
        /// previous size is kept and the warning is shown.
        /// </summary>
        private void screen_size_TextChanged(object sender, EventArgs e)
        {
            bool check = double.TryParse(screen_size.Text, out double x);
            if (check == true)
            {
                Program.mainCtrl.screen_size = x;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = false;
                }
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = false;
                }
            }
            else
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning15");
                warning_help.Visible = true;
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                help_icon.Visible = true;
            }
        }

        private void viewing_distance_TextChanged(object sender, EventArgs e)
        {
            // Same rules as screen_size: a parsed value is stored at once; anything else keeps the
            // old value and shows the warning.
            bool check = double.TryParse(viewing_distance.Text, out double x);
            if (check == true)
            {
                Program.mainCtrl.viewing_distance = x;
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    warning_help.Visible = false;
                }
                if (Program.mainCtrl.onFocusHelp == true)
                {
                    help_icon.Visible = false;
                }
            }
            else
            {
                warning_help.Text = Program.mainCtrl.rm.GetString("str_warning15");
                warning_help.Visible = true;
                help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
                help_icon.Visible = true;
            }
        }

        /// <summary>
        /// A chosen folder updates both the read-only text box and mainCtrl.backup_path, which
        /// import_MouseUp uses as the file dialog's starting folder. Cancel leaves both unchanged.
        /// </summary>
        private void path_bt_MouseUp(object sender, MouseEventArgs e)
        {
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                string path = folderBrowserDialog.SelectedPath;
                backup_path.Text = path;
                Program.mainCtrl.backup_path = path;
            }
        }
    }
}
