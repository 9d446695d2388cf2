/*
 * Backs up projector data to files in the backup folder and restores it, using the shared
 * Program.mainCtrl for every projector and file step. A click on Export or Import copies the
 * checkbox and combo choices into fields, disables both buttons and runs the job on a worker
 * thread. The worker reaches the form only through Invoke, to show status text or the error
 * dialog. After each projector step, check() reads process_type, and anything but DO shows the
 * error, returns to the top menu and ends the job. Gamma and profile work runs between
 * setToCompatible and setToCEDIA.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using static AppCtrl.AppControl;
using Icon_Library;

namespace AppCtrl
{
    /// <summary>
    /// Import / export (TopMenu icon3): backs up the projector's picture adjust data, one custom
    /// gamma table and the colour profile tables to files in the backup folder, and restores
    /// them to the projector, through AppControl's own read, write, save and open methods.
    /// </summary>
    public class IEport : Form
    {
        private const string PICTURE_FILE = "PictureAdjust.jpd";
        /// <summary>
        /// {0} is filled with target + 1, so Custom2 is saved to and read from Gamma_Custom2.jgd.
        /// </summary>
        private const string GAMMA_FILE = "Gamma_Custom{0}.jgd";
        private const string PROFILE_FILE = "ColorProfile.cpf";

        /// <summary>
        /// Both delegates are used only with Invoke, so the worker thread can change controls on
        /// the UI thread.
        /// </summary>
        private delegate void delegateStatus(string text);
        private delegate void delegateDone();

        private Label Title;
        private PictureBox topLine;
        private Label folder;
        private CheckBox chkPicture;
        private CheckBox chkGamma;
        private CheckBox chkProfile;
        private ComboBox gammaTarget;
        private ComboBox profileNo;
        private Button export;
        private Button import;
        private Label status;
        private Switch totop;

        /// <summary>
        /// Only one job runs at a time: start and the top button both test IsAlive before acting.
        /// </summary>
        private Thread workThread;
        // What the running job covers, taken from the controls when it starts.
        private bool onPicture, onGamma, onProfile;
        /// <summary>
        /// Zero-based custom gamma index, 0 to 2, as the projector calls take it.
        /// </summary>
        private ushort target;
        /// <summary>
        /// One-based profile number, 1 to 6, so index 2 in profileNo gives profile 3.
        /// </summary>
        private byte profile;
        /// <summary>
        /// Set by backToTop so that closing runs once, whether it comes from the top button or from
        /// the error dialog.
        /// </summary>
        private bool click_flag;

        public IEport()
        {
            InitializeComponent();
            Title.Text = Program.mainCtrl.rm.GetString("str_icon3");
            folder.Text = Program.mainCtrl.backup_path;
            // Starting at index 0 keeps start from casting -1 into target and profile; the
            // DropDownList style stops the user from clearing the choice.
            gammaTarget.SelectedIndex = 0;
            profileNo.SelectedIndex = 0;
            click_flag = false;
        }

        private void InitializeComponent()
        {
            this.Title = new Label();
            this.topLine = new PictureBox();
            this.folder = new Label();
            this.chkPicture = new CheckBox();
            this.chkGamma = new CheckBox();
            this.chkProfile = new CheckBox();
            this.gammaTarget = new ComboBox();
            this.profileNo = new ComboBox();
            this.export = new Button();
            this.import = new Button();
            this.status = new Label();
            this.totop = new Icon_Library.Switch();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            this.SuspendLayout();

            this.Title.AutoSize = true;
            this.Title.BackColor = Color.Transparent;
            this.Title.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Title.ForeColor = Color.WhiteSmoke;
            this.Title.Location = new Point(15, 20);

            this.topLine.BackColor = Color.LightGray;
            this.topLine.Location = new Point(0, 60);
            this.topLine.Size = new Size(800, 1);

            this.folder.AutoSize = true;
            this.folder.ForeColor = Color.Gainsboro;
            this.folder.Location = new Point(40, 90);

            Control[] rows = { chkPicture, chkGamma, chkProfile };
            string[] names = { "Picture adjust", "Gamma", "Color profile" };
            for (int i = 0; i < rows.Length; i++)
            {
                CheckBox c = (CheckBox)rows[i];
                c.AutoSize = true;
                c.Checked = true;
                c.Font = new Font("Arial", 12F);
                c.ForeColor = Color.Gainsboro;
                c.Location = new Point(120, 160 + 60 * i);
                c.Text = names[i];
            }

            this.gammaTarget.DropDownStyle = ComboBoxStyle.DropDownList;
            this.gammaTarget.Items.AddRange(new object[] { "Custom1", "Custom2", "Custom3" });
            this.gammaTarget.Location = new Point(360, 220);

            this.profileNo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.profileNo.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6" });
            this.profileNo.Location = new Point(360, 280);

            this.export.Location = new Point(120, 380);
            this.export.Size = new Size(150, 35);
            this.export.Text = "Export";
            this.export.BackColor = Color.Gainsboro;
            this.export.Click += new EventHandler(this.export_Click);

            this.import.Location = new Point(360, 380);
            this.import.Size = new Size(150, 35);
            this.import.Text = "Import";
            this.import.BackColor = Color.Gainsboro;
            this.import.Click += new EventHandler(this.import_Click);

            this.status.AutoSize = true;
            this.status.ForeColor = Color.Gainsboro;
            this.status.Location = new Point(120, 450);

            this.totop.BackColor = Color.Transparent;
            this.totop.Cursor = Cursors.Hand;
            this.totop.Language = 0;
            this.totop.Location = new Point(32, 540);
            this.totop.Size = new Size(57, 35);
            this.totop.SwitchType = 5;
            this.totop.MouseUp += new MouseEventHandler(this.totop_MouseUp);

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.BackgroundImage = AppCtrl.Properties.Resources.back;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(800, 600);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] { Title, topLine, folder, chkPicture, chkGamma, chkProfile,
                gammaTarget, profileNo, export, import, status, totop });
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "IEport";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void export_Click(object sender, EventArgs e) { start(new ThreadStart(doExport)); }

        private void import_Click(object sender, EventArgs e) { start(new ThreadStart(doImport)); }

        private void start(ThreadStart job)
        {
            // A click while a job is still running is ignored.
            if (workThread != null && workThread.IsAlive) return;
            export.Enabled = import.Enabled = false;
            onPicture = chkPicture.Checked;
            onGamma = chkGamma.Checked;
            onProfile = chkProfile.Checked;
            target = (ushort)gammaTarget.SelectedIndex;
            profile = (byte)(profileNo.SelectedIndex + 1);
            // A folder or file that cannot be written ends the job with its message.
            workThread = new Thread(() =>
            {
                try { job(); }
                catch (IOException ex) { report(ex.Message); }
                catch (UnauthorizedAccessException ex) { report(ex.Message); }
            });
            workThread.Start();
        }

        private string file(string name)
        {
            return Path.Combine(Program.mainCtrl.backup_path, name);
        }

        /// <summary>
        /// Backs up the checked data from the projector into the backup folder.
        /// </summary>
        private void doExport()
        {
            AppControl ctrl = Program.mainCtrl;
            // Results are combined with &=, so one failed save makes the final message "Export
            // failed", while the remaining sections still run.
            bool saved = true;
            // This does nothing when the folder already exists.
            Directory.CreateDirectory(ctrl.backup_path);

            if (onPicture)
            {
                report("Picture adjust ...");
                // Fills ctrl.jpd_param from the projector before that field is saved to
                // PICTURE_FILE.
                ctrl.initJPDParam();
                ctrl.getJPD(ref ctrl.jpd_param);
                if (!check()) return;
                saved &= ctrl.savePictureData(file(PICTURE_FILE));
            }
            if (onGamma)
            {
                report("Gamma ...");
                ushort[][] data = new ushort[3][];
                // The gamma table is read in compatible mode; setToCEDIA restores the mode only on
                // the success path, because a failed check returns first.
                ctrl.setToCompatible();
                if (!check()) return;
                for (ushort ch = 0; ch < 3; ch++)
                {
                    // Channels 0, 1 and 2 each fill one array in data, and all three arrays are
                    // passed to saveGammaData.
                    ctrl.getManualGammaData(target, ch, out data[ch]);
                    if (!check()) return;
                }
                ctrl.setToCEDIA();
                if (!check()) return;
                saved &= ctrl.saveGammaData(file(string.Format(GAMMA_FILE, target + 1)), ref data[0], ref data[1], ref data[2]);
            }
            if (onProfile)
            {
                report("Color profile ...");
                // Both tables, 0 and then 1, are read before the header in h_colorProf is turned
                // into the h_ColorProfile bytes that are saved.
                ctrl.readLutFromSAX(0, false);
                if (!check()) return;
                ctrl.readLutFromSAX(1, false);
                if (!check()) return;
                ctrl.changeHeaderToBytes(ctrl.h_colorProf, ref ctrl.h_ColorProfile);
                saved &= ctrl.saveColorProfile(file(PROFILE_FILE), ctrl.h_ColorProfile);
            }
            // This final text has no trailing "...", so showStatus enables the buttons again.
            report(saved ? "Export done: " + ctrl.backup_path : "Export failed: " + ctrl.backup_path);
        }

        /// <summary>
        /// Restores the checked data from the backup folder to the projector: the picture adjust
        /// commands the file holds, the gamma table into the chosen custom target, and the colour
        /// profile tables into the chosen profile, which is then selected.
        /// </summary>
        private void doImport()
        {
            AppControl ctrl = Program.mainCtrl;

            if (onPicture)
            {
                report("Picture adjust ...");
                // A file that cannot be read stops the whole import with its path; any later
                // checked sections are not run.
                if (!ctrl.openPictureData(file(PICTURE_FILE))) { report("Cannot read " + file(PICTURE_FILE)); return; }
                ctrl.getIEportOSDParam();
                if (!check()) return;
                // Walks every command from 0 up to DUMMY_END, skipping those that checkSetEnable
                // rejects.
                for (EnvCmdType c = 0; c < EnvCmdType.DUMMY_END; c++)
                {
                    if (!ctrl.checkSetEnable(c, true, true, true)) continue;
                    // DR, DG and DB go through setJPD_Gamma; every other command goes through
                    // setJPD, and LA also gets setJPD_SSLD_MK6 afterwards.
                    if (c == EnvCmdType.DR || c == EnvCmdType.DG || c == EnvCmdType.DB)
                        ctrl.setJPD_Gamma(c);
                    else
                        ctrl.setJPD(c);
                    if (!check()) return;
                    if (c == EnvCmdType.LA)
                    {
                        ctrl.setJPD_SSLD_MK6(c);
                        if (!check()) return;
                    }
                }
                ctrl.setJPD_AdjustName();
                if (!check()) return;
            }
            if (onGamma)
            {
                report("Gamma ...");
                // The file name follows the chosen target, so a table exported from Custom1 is
                // only found when Custom1 is chosen again.
                string path = file(string.Format(GAMMA_FILE, target + 1));
                if (!ctrl.openGammaData(path)) { report("Cannot read " + path); return; }
                ctrl.setToCompatible();
                if (!check()) return;
                for (ushort ch = 0; ch < 3; ch++)
                {
                    ctrl.setJGD(target, ch);
                    if (!check()) return;
                }
                ctrl.setToCEDIA();
                if (!check()) return;
            }
            if (onProfile)
            {
                report("Color profile ...");
                if (!ctrl.openColorProfile(file(PROFILE_FILE), ref ctrl.h_ColorProfile)) { report("Cannot read " + file(PROFILE_FILE)); return; }
                bool zeus = ctrl.PJ_Type == ProjectorType.ZEUS_Z1 || ctrl.PJ_Type == ProjectorType.NX9
                    || ctrl.PJ_Type == ProjectorType.NX7 || ctrl.PJ_Type == ProjectorType.NX5;
                // Blocks per colour: the L2PRO table is 4913 entries, 128 (64 on ZEUS) a block;
                // the L2IP table is 4096 entries, 128 a block.
                int proBlocks = zeus ? 78 : 39;
                ctrl.setToCompatible();
                if (!check()) return;
                ctrl.sendN_Comp();
                for (int color = 0; color < 3; color++)
                {
                    for (ushort offset = 0; offset < proBlocks; offset++)
                        if (!ctrl.writeEachL2ProToSPIROM(color, offset, false, profile) && !check()) return;
                    // 4096 entries at 128 a block gives the 32 blocks of each colour's L2IP table.
                    for (ushort offset = 0; offset < 32; offset++)
                        if (!ctrl.writeEachL2IPToSPIROM(color, offset, false, profile) && !check()) return;
                }
                // The version is written once, after all three colours are done.
                ctrl.writeVersionToSPIROM();
                if (!check()) return;
                ctrl.setToCEDIA();
                if (!check()) return;
                // The profile command carries the cine filter, read first.
                ctrl.getPctAdjParam(7);
                if (!check()) return;
                // Selects the restored profile number, 1 to 6, on the projector.
                ctrl.setIEportFilterType(profile);
                if (!check()) return;
            }
            report("Import done");
        }

        private void report(string text)
        {
            // Invoke blocks the worker until showStatus has run on the UI thread.
            Invoke(new delegateStatus(showStatus), text);
        }

        private void showStatus(string text)
        {
            status.Text = text;
            // Progress messages end in "..." and keep the buttons disabled; any other text is a
            // final result and enables them again.
            if (text.EndsWith("...")) return;
            export.Enabled = import.Enabled = true;
        }

        /// <summary>
        /// After each projector step: anything but DO ends the job with the error message and
        /// returns to the top menu, as the other screens do.
        /// </summary>
        private bool check()
        {
            if (Program.mainCtrl.process_type == ProcessType.DO) return true;
            // Runs on the UI thread; when it returns, backToTop has already closed the form and
            // the job stops on the false result.
            Invoke(new delegateDone(showMessage));
            return false;
        }

        private void showMessage()
        {
            MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"),
                Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
            backToTop();
        }

        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            // The form cannot be closed under a running job.
            if (workThread != null && workThread.IsAlive) return;
            backToTop();
        }

        private void backToTop()
        {
            if (click_flag == true) return;
            click_flag = true;
            Program.mainCtrl.focusForm = (int)TargetForm.Main;
            // As the other screens do on closing: the next icon opens its own link.
            if (Program.mainCtrl.OkNetWork)
                Program.mainCtrl.shutDownNetwork();
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.ShowInTaskbar = false;
            this.Visible = false;
            this.Close();
        }
    }
}
