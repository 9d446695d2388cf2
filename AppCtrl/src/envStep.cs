/*
 * Runs a three-step environment measurement wizard on one borderless 800x600 form, changing
 * screens by updating stepStatus rather than opening new forms. Next_MouseUp drives the steps: on
 * each of the first two it pulses the LED and calls getParameter, which takes a lux or XYZ reading
 * through the shared Program.mainCtrl and stores it as the dark or the lit level. On the third
 * step it parses screen size and viewing distance and hands over to envResult. Back_MouseUp walks
 * the steps in reverse or leaves for SelectItem, and showErrorMessage handles a failed reading by
 * offering a sensor reconnect. click_flag, shared by all the click handlers, keeps one click from
 * being handled twice.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Icon_Library;

namespace AppCtrl
{
    /// <summary>
    /// Form whose only wizard state is stepStatus and click_flag; the designer layout is built
    /// once, and later steps change only texts, images, field visibility and the shape of the Next
    /// button.
    /// </summary>
    public class envStep : Form
    {
        #region 맴버 및 멤버 함수
        #region 컨트롤 들
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label Title;
        private PictureBox topLine;
        private Label Wizard;
        private Switch Back;
        private PictureBox help_icon;
        private Label warning_help;
        /// <summary>
        /// The same Switch is the small forward button on steps 0 and 1 and the wider start button
        /// on step 2; Next_MouseUp and Back_MouseUp swap its size, SwitchType, location and image
        /// type.
        /// </summary>
        private Switch Next;
        private PictureBox settingImage;
        /// <summary>
        /// Size input in inches, hidden until step 2; the designer limits it to 6 characters, and
        /// only Next_MouseUp at step 2 reads it.
        /// </summary>
        private TextBox screen_size;
        private Label screen_size_name;
        private Label inch_name;
        private Label viewing_distance_name;
        /// <summary>
        /// Distance input next to the "m" label, hidden until step 2 and parsed together with
        /// screen_size when Next is clicked there.
        /// </summary>
        private TextBox viewing_distance;
        private Label m_name;
        #endregion Controls

        /// <summary>
        /// Current step: 0 takes the dark reading, 1 the lit reading, 2 the size and distance
        /// input. Only Next_MouseUp moves it forward; Back_MouseUp or a successful step-1 reconnect
        /// moves it back.
        /// </summary>
        private int stepStatus;
        /// <summary>
        /// Set at the start of each handled click. It is cleared again on every path where the form
        /// stays on screen, and envStep_Load does nothing while it is set.
        /// </summary>
        private bool click_flag;
        /// <summary>
        /// Position and width of Next in its small form, matching the designer values (711, 540)
        /// and 57x35; where Next is moved, the Y coordinate and the height are written inline as
        /// 540 and 35.
        /// </summary>
        private const int NEXT_LOCATIONX = 711;
        private const int NEXT_LOCATIONY = 540;
        /// <summary>
        /// Position and width of Next as the start button at step 2.
        /// </summary>
        private const int START_LOCATIONX = 657;
        private const int START_LOCATIONY = 540;
        private const int NEXT_SIZEX = 57;
        private const int NEXT_SIZEY = 35;
        private const int START_SIZEX = 113;
        private const int START_SIZEY = 35;

        /// <summary>
        /// Releases the designer container only on an explicit dispose; the base Form then disposes
        /// the child controls.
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
        /// Builds the step-0 layout, with a hidden help icon and hint at the bottom left, Back and
        /// Next at y 540, and hidden size and distance fields. It also wires the mouse, Load and
        /// FormClosing handlers, so it has to run before anything touches Title or Wizard.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(envStep));
            this.Title = new System.Windows.Forms.Label();
            this.topLine = new System.Windows.Forms.PictureBox();
            this.Wizard = new System.Windows.Forms.Label();
            this.Back = new Icon_Library.Switch();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.warning_help = new System.Windows.Forms.Label();
            this.Next = new Icon_Library.Switch();
            this.settingImage = new System.Windows.Forms.PictureBox();
            this.screen_size = new System.Windows.Forms.TextBox();
            this.screen_size_name = new System.Windows.Forms.Label();
            this.inch_name = new System.Windows.Forms.Label();
            this.viewing_distance_name = new System.Windows.Forms.Label();
            this.viewing_distance = new System.Windows.Forms.TextBox();
            this.m_name = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingImage)).BeginInit();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Title.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Title.Location = new System.Drawing.Point(15, 20);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(59, 26);
            this.Title.TabIndex = 15;
            this.Title.Text = "Title";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // topLine
            // 
            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(800, 1);
            this.topLine.TabIndex = 16;
            this.topLine.TabStop = false;
            // 
            // Wizard
            // 
            this.Wizard.AutoSize = true;
            this.Wizard.BackColor = System.Drawing.Color.Transparent;
            this.Wizard.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Wizard.ForeColor = System.Drawing.Color.Gainsboro;
            this.Wizard.Location = new System.Drawing.Point(20, 70);
            this.Wizard.Name = "Wizard";
            this.Wizard.Size = new System.Drawing.Size(45, 14);
            this.Wizard.TabIndex = 17;
            this.Wizard.Text = "Wizard";
            // 
            // Back
            // 
            this.Back.BackColor = System.Drawing.Color.Transparent;
            this.Back.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Back.BackgroundImage")));
            this.Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Back.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Back.Language = 0;
            this.Back.Location = new System.Drawing.Point(32, 540);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(57, 35);
            this.Back.SwitchType = 2;
            this.Back.TabIndex = 18;
            this.Back.TabStop = false;
            this.Back.MouseEnter += new System.EventHandler(this.Back_MouseEnter);
            this.Back.MouseLeave += new System.EventHandler(this.Back_MouseLeave);
            this.Back.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Back_MouseUp);
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 27;
            this.help_icon.TabStop = false;
            this.help_icon.Visible = false;
            // 
            // warning_help
            // 
            this.warning_help.AutoSize = true;
            this.warning_help.BackColor = System.Drawing.Color.Transparent;
            this.warning_help.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.warning_help.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.warning_help.Location = new System.Drawing.Point(185, 551);
            this.warning_help.Name = "warning_help";
            this.warning_help.Size = new System.Drawing.Size(83, 14);
            this.warning_help.TabIndex = 28;
            this.warning_help.Text = "help & warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
            // 
            // Next
            // 
            this.Next.BackColor = System.Drawing.Color.Transparent;
            this.Next.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Next.BackgroundImage")));
            this.Next.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Next.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Next.Language = 0;
            this.Next.Location = new System.Drawing.Point(711, 540);
            this.Next.Name = "Next";
            this.Next.Size = new System.Drawing.Size(57, 35);
            this.Next.SwitchType = 1;
            this.Next.TabIndex = 29;
            this.Next.TabStop = false;
            this.Next.MouseEnter += new System.EventHandler(this.Next_MouseEnter);
            this.Next.MouseLeave += new System.EventHandler(this.Next_MouseLeave);
            this.Next.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Next_MouseUp);
            // 
            // settingImage
            // 
            this.settingImage.BackColor = System.Drawing.Color.Transparent;
            this.settingImage.BackgroundImage = global::AppCtrl.Properties.Resources.Environment720_310__1;
            this.settingImage.Location = new System.Drawing.Point(40, 200);
            this.settingImage.Name = "settingImage";
            this.settingImage.Size = new System.Drawing.Size(720, 310);
            this.settingImage.TabIndex = 30;
            this.settingImage.TabStop = false;
            // 
            // screen_size
            // 
            this.screen_size.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.screen_size.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.screen_size.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.screen_size.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.screen_size.Location = new System.Drawing.Point(171, 155);
            this.screen_size.MaxLength = 6;
            this.screen_size.Name = "screen_size";
            this.screen_size.Size = new System.Drawing.Size(82, 28);
            this.screen_size.TabIndex = 31;
            this.screen_size.Text = "100";
            this.screen_size.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.screen_size.Visible = false;
            this.screen_size.TextChanged += new System.EventHandler(this.screen_size_TextChanged);
            // 
            // screen_size_name
            // 
            this.screen_size_name.BackColor = System.Drawing.Color.Transparent;
            this.screen_size_name.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.screen_size_name.ForeColor = System.Drawing.Color.Silver;
            this.screen_size_name.Location = new System.Drawing.Point(36, 158);
            this.screen_size_name.Name = "screen_size_name";
            this.screen_size_name.Size = new System.Drawing.Size(132, 22);
            this.screen_size_name.TabIndex = 32;
            this.screen_size_name.Text = "Screen Size";
            this.screen_size_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.screen_size_name.Visible = false;
            // 
            // inch_name
            // 
            this.inch_name.BackColor = System.Drawing.Color.Transparent;
            this.inch_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.inch_name.ForeColor = System.Drawing.Color.Silver;
            this.inch_name.Location = new System.Drawing.Point(258, 161);
            this.inch_name.Name = "inch_name";
            this.inch_name.Size = new System.Drawing.Size(47, 22);
            this.inch_name.TabIndex = 33;
            this.inch_name.Text = "inch";
            this.inch_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.inch_name.Visible = false;
            // 
            // viewing_distance_name
            // 
            this.viewing_distance_name.BackColor = System.Drawing.Color.Transparent;
            this.viewing_distance_name.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.viewing_distance_name.ForeColor = System.Drawing.Color.Silver;
            this.viewing_distance_name.Location = new System.Drawing.Point(363, 158);
            this.viewing_distance_name.Name = "viewing_distance_name";
            this.viewing_distance_name.Size = new System.Drawing.Size(177, 22);
            this.viewing_distance_name.TabIndex = 34;
            this.viewing_distance_name.Text = "Viewing Distance";
            this.viewing_distance_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.viewing_distance_name.Visible = false;
            // 
            // viewing_distance
            // 
            this.viewing_distance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.viewing_distance.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.viewing_distance.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.viewing_distance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.viewing_distance.Location = new System.Drawing.Point(561, 155);
            this.viewing_distance.MaxLength = 6;
            this.viewing_distance.Name = "viewing_distance";
            this.viewing_distance.Size = new System.Drawing.Size(82, 28);
            this.viewing_distance.TabIndex = 35;
            this.viewing_distance.Text = "3.70";
            this.viewing_distance.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.viewing_distance.Visible = false;
            this.viewing_distance.TextChanged += new System.EventHandler(this.viewing_distance_TextChanged);
            // 
            // m_name
            // 
            this.m_name.BackColor = System.Drawing.Color.Transparent;
            this.m_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.m_name.ForeColor = System.Drawing.Color.Silver;
            this.m_name.Location = new System.Drawing.Point(649, 161);
            this.m_name.Name = "m_name";
            this.m_name.Size = new System.Drawing.Size(47, 22);
            this.m_name.TabIndex = 36;
            this.m_name.Text = "m";
            this.m_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_name.Visible = false;
            // 
            // envStep
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.m_name);
            this.Controls.Add(this.viewing_distance);
            this.Controls.Add(this.viewing_distance_name);
            this.Controls.Add(this.inch_name);
            this.Controls.Add(this.screen_size_name);
            this.Controls.Add(this.screen_size);
            this.Controls.Add(this.settingImage);
            this.Controls.Add(this.Next);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "envStep";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.envStep_FormClosing);
            this.Load += new System.EventHandler(this.envStep_Load);
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Public Methods and Constructors

        #region Private Methods

        /// <summary>
        /// Loads the step-0 title and wizard text from the shared resource manager. stepStatus is
        /// not set here but in envStep_Load.
        /// </summary>
        public envStep()
        {
            InitializeComponent();
            this.Title.Text = Program.mainCtrl.rm.GetString("str_title_envStep1");
            this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_envStep1");
            // Cleared so that the first Load runs its setup.
            this.click_flag = false;
        }

        /// <summary>
        /// Takes one light reading and stores it by stepStatus: 0 into env_dark, 1 into env_bright.
        /// A value of -1 is taken as a failed reading, so nothing is stored and false is returned.
        /// Any other stepStatus stores nothing but still returns true.
        /// </summary>
        private bool getParameter()
        {
            double dblVal;
            // envMeasureType selects the sensor path, and each path passes its own float argument
            // to getValue.
            if (Program.mainCtrl.envMeasureType == true)
            {
                Program.mainCtrl.getValue(1.0f, AppControl.measureType.FRONT_LUX);
                // The reading arrives through the shared Lux_val field after getValue returns, not
                // as a return value.
                dblVal = Program.mainCtrl.Lux_val;
            }
            else
            {
                Program.mainCtrl.getValue(4.0f, AppControl.measureType.BACK_XYZ);
                // The XYZ path divides Y_val by 1000 so it lands on the same scale as the lux
                // path; with Y_val = 2500 the stored value is 2.5. A Y_val of -1 is kept as -1
                // without dividing, so the check below still treats it as a failure.
                dblVal = Program.mainCtrl.Y_val == AppControl.MEASURE_ERROR ? -1 : Program.mainCtrl.Y_val / 1000.0f;
            }

            // The lux path maps no error value, so a lux reading counts as failed only when
            // Lux_val is exactly -1.
            if (dblVal != -1)
            {
                if (stepStatus == 0)
                {
                    Program.mainCtrl.env_dark = dblVal;
                }
                else if (stepStatus == 1)
                {
                    Program.mainCtrl.env_bright = dblVal;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// The sensor type is read before shutDownSensor and written back before initSensor, so a
        /// retry reconnects the same kind of sensor.
        /// </summary>
        private void showErrorMessage()
        {
            AppControl.SensorType currType = Program.mainCtrl.sensor_type;
            // The sensor is shut down before the dialog appears, so it stays closed whether the
            // user retries or cancels.
            Program.mainCtrl.shutDownSensor();
            DialogResult dr_ret = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_2_1"),
                            Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.RetryCancel);
            if (dr_ret == DialogResult.Retry)
            {
                Program.mainCtrl.sensor_type = currType;
                Program.mainCtrl.initSensor(); //재 연결 시도
                // OkConnectSensor is read straight after initSensor, and it alone decides whether
                // the retry worked.
                if (Program.mainCtrl.OkConnectSensor)
                {
                    // A successful reconnect on step 0 returns to SelectItem. On step 1 it rewinds
                    // to step 0, because the dark reading has to be taken again before the lit
                    // one.
                    if (stepStatus == 0)
                    {
                        // SelectItem is made visible before this form hides and closes, so a
                        // window stays on screen.
                        SelectItem subFrm = new SelectItem();
                        subFrm.Visible = true;
                        subFrm.ShowInTaskbar = true;
                        this.ShowInTaskbar = false;
                        this.Visible = false;
                        this.Close();
                        return;
                    }
                    else if (stepStatus == 1)
                    {
                        // Clearing click_flag re-arms Next, because this form stays open on step
                        // 0. The env_dark value stored earlier is kept and will be overwritten by
                        // the next reading.
                        this.stepStatus = 0;
                        this.click_flag = false;
                        this.Title.Text = Program.mainCtrl.rm.GetString("str_title_envStep1");
                        this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_envStep1");
                        this.settingImage.BackgroundImage = global::AppCtrl.Properties.Resources.Environment720_310__1;
                    }
                    // Every path that does not return here ends at the main menu: a failed
                    // reconnect and a cancel both come down to the code below.
                    return;
                }
                else  //재 시도 실패
                {
                    // Shown after a failed reconnect, before falling through to the main menu.
                    MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_4"),
                                    Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                }
            }
            else
            {
                // Shown when the user cancels, before falling through to the main menu.
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_3"),
                                Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
            }

            //MainMenu로 돌아간다.
            Program.mainCtrl.focusForm = 0;
            // The top menu is shown before this form hides and closes.
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.ShowInTaskbar = false;
            this.Visible = false;
            this.Close();
        }
        /// <summary>
        /// The test pattern is set only when OnReonInternalPattern is false. X75 gets pattern 5 and
        /// the listed models get 8; any other type gets no pattern.
        /// </summary>
        private void envStep_Load(object sender, EventArgs e)
        {
            // Under Mono a ShowInTaskbar change while a click is handled recreates the window and
            // raises Load again; the pattern and the step are set at the first load only.
            if (click_flag) return;
            // Each first load starts the wizard at the dark-reading step.
            stepStatus = 0;
            if (Program.mainCtrl.OnReonInternalPattern == false)
            {
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    Program.mainCtrl.setTestPattern(5);
                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                         Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    Program.mainCtrl.setTestPattern(8);
            }            
        }
        /// <summary>
        /// Pattern 0 is sent only when OnReonInternalPattern is true, which is the opposite of the
        /// test in envStep_Load.
        /// </summary>
        private void envStep_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Program.mainCtrl.OnReonInternalPattern)
                Program.mainCtrl.setTestPattern(0);
        }
        #region 컨트롤 이벤트 관련
        /// <summary>
        /// Moves one step back. From step 0 it leaves for SelectItem, from 1 it shows step 0 again,
        /// and from 2 it restores the step-1 layout. Readings already stored in env_dark and
        /// env_bright are left as they are.
        /// </summary>
        private void Back_MouseUp(object sender, MouseEventArgs e)
        {
            if (stepStatus == 0)
            {
                if (click_flag == true) return;
                // Stays set because this form is closing, which also keeps envStep_Load from
                // rerunning if the window is recreated by the ShowInTaskbar change below.
                click_flag = true;
                SelectItem subFrm = new SelectItem();
                subFrm.Visible = true;
                subFrm.ShowInTaskbar = true;
                this.ShowInTaskbar = false;
                this.Visible = false;
                this.Close();
            }
            else if (stepStatus == 1)
            {
                if (click_flag == true) return;
                click_flag = true;
                this.stepStatus = 0;
                // click_flag is set and then cleared at once. This screen stays open, so the next
                // click has to be accepted.
                this.click_flag = false;
                this.Title.Text = Program.mainCtrl.rm.GetString("str_title_envStep1");
                this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_envStep1");
                this.settingImage.BackgroundImage = global::AppCtrl.Properties.Resources.Environment720_310__1;
            }
            else if (stepStatus == 2)
            {
                if (click_flag == true) return;
                click_flag = true;
                this.stepStatus = 1;
                this.click_flag = false;
                this.Title.Text = Program.mainCtrl.rm.GetString("str_title_envStep2");
                this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_envStep2");
                this.settingImage.BackgroundImage = global::AppCtrl.Properties.Resources.Environment720_310__2;
                // Puts Next back to its small forward form and position. Step 2 had widened it to
                // the START size and moved it left.
                Next.Size = new System.Drawing.Size(NEXT_SIZEX, 35);
                Next.SwitchType = 1;
                Next.Location = new System.Drawing.Point(NEXT_LOCATIONX, 540);
                // Back_MouseUp and the step-1 branch of Next_MouseUp use these two image types as
                // a pair: BACKWORD_TYPE with the small Next, FRONT_TYPE with the wide one.
                Next.changeImageType(Icon_Library.Switch.ImageType.BACKWORD_TYPE);
                // The fields and their labels are hidden again but keep their text; step 2 refills
                // them from the stored values in any case.
                this.screen_size_name.Visible = false;
                this.inch_name.Visible = false;
                this.screen_size.Visible = false;
                this.viewing_distance_name.Visible = false;
                this.m_name.Visible = false;
                this.viewing_distance.Visible = false;
            }
        }

        /// <summary>
        /// The icon image is set on every enter, but the icon and the hint become visible only
        /// while onFocusHelp is on.
        /// </summary>
        private void Back_MouseEnter(object sender, EventArgs e)
        {
            // The Back hint is the same string at every step.
            if (stepStatus == 0)
                warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn11");
            else if (stepStatus == 1)
                warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn11");
            else if (stepStatus == 2)
                warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn11");

            if(Program.mainCtrl.onFocusHelp == true) 
                warning_help.Visible = true;
            
            help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp == true) 
                help_icon.Visible = true;
        }

        /// <summary>
        /// The hint and icon are hidden only while onFocusHelp is on, so if it is switched off
        /// between enter and leave they stay visible.
        /// </summary>
        private void Back_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp == true) 
                warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp == true) 
                help_icon.Visible = false;
        }

        /// <summary>
        /// Drives the three-step wizard: step 0 takes the dark reading, step 1 the lit reading,
        /// step 2 reads the screen size and viewing distance and opens envResult. click_flag blocks
        /// a second click while a step is being handled; every path that stays on this form clears
        /// it again, otherwise Next would stop responding.
        /// </summary>
        private void Next_MouseUp(object sender, MouseEventArgs e)
        {
            if (stepStatus == 0)
            {
                if (click_flag == true)
                    return;

                bool returnVal;
                click_flag = true;

                // The wait cursor covers only the Next button and is reset after the final LED
                // pulse, before the result is checked.
                Next.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // The LED is pulsed before and after the reading, with 200 ms gaps, to show that a
                // measurement is in progress. The sleeps run on the UI thread, so the form freezes
                // for at least 800 ms plus the time the reading takes.
                Program.mainCtrl.setLEDStatus(true);
                System.Threading.Thread.Sleep(200);
                Program.mainCtrl.setLEDStatus(false);
                System.Threading.Thread.Sleep(200);
                // stepStatus is still 0 here, so a good reading is stored in env_dark.
                returnVal = getParameter();
                System.Threading.Thread.Sleep(200);
                Program.mainCtrl.setLEDStatus(true);
                System.Threading.Thread.Sleep(200);
                Program.mainCtrl.setLEDStatus(false);

                Next.Cursor = System.Windows.Forms.Cursors.Default;

                if (returnVal == true)
                {
                    // The step advances only after a reading was stored. The hint is then hidden
                    // so the step-0 text does not stay on screen under the new step.
                    this.stepStatus = 1;
                    this.click_flag = false;
                    this.Title.Text = Program.mainCtrl.rm.GetString("str_title_envStep2");
                    this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_envStep2");
                    this.settingImage.BackgroundImage = global::AppCtrl.Properties.Resources.Environment720_310__2;

                    if (Program.mainCtrl.onFocusHelp == true)
                        warning_help.Visible = false;
                    if (Program.mainCtrl.onFocusHelp == true)
                        help_icon.Visible = false;
                }
                else
                {
                    // showErrorMessage may close this form. click_flag is left set here; only the
                    // step-1 retry path clears it again.
                    showErrorMessage();
                }
            }
            else if(stepStatus == 1)
            {
                if (click_flag == true) return;
                click_flag = true;

                Next.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                Program.mainCtrl.setLEDStatus(true);
                System.Threading.Thread.Sleep(200);
                Program.mainCtrl.setLEDStatus(false);
                System.Threading.Thread.Sleep(200);
                // stepStatus is 1 here, so a good reading is stored in env_bright.
                bool returnVal = getParameter();
                System.Threading.Thread.Sleep(200);
                Program.mainCtrl.setLEDStatus(true);
                System.Threading.Thread.Sleep(200);
                Program.mainCtrl.setLEDStatus(false);

                Next.Cursor = System.Windows.Forms.Cursors.Default;

                if (returnVal == true)
                {
                    this.stepStatus = 2;
                    this.click_flag = false;
                    this.Title.Text = Program.mainCtrl.rm.GetString("str_title_envStep3");
                    this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_envStep3");
                    this.settingImage.BackgroundImage = global::AppCtrl.Properties.Resources.Environment720_310__3;
                    // At the last step Next becomes the wider START button at START_LOCATIONX. 657
                    // + 113 = 770, which is almost the right edge the small button had (711 + 57 =
                    // 768).
                    Next.Size = new System.Drawing.Size(START_SIZEX, 35);
                    // SwitchType 3 marks the start form of the button; Back_MouseUp sets type 1 to
                    // undo it.
                    Next.SwitchType = 3;
                    Next.Location = new System.Drawing.Point(START_LOCATIONX, 540);
                    Next.changeImageType(Icon_Library.Switch.ImageType.FRONT_TYPE);
                    this.screen_size_name.Visible = true;
                    this.inch_name.Visible = true;
                    this.screen_size.Visible = true;
                    this.viewing_distance_name.Visible = true;
                    this.m_name.Visible = true;
                    this.viewing_distance.Visible = true;
                    // The fields are filled from the stored values, one decimal place for size and
                    // two for distance, so the designer defaults "100" and "3.70" never show here.
                    screen_size.Text = string.Format("{0,0:F1}", Program.mainCtrl.screen_size);
                    viewing_distance.Text = string.Format("{0,0:F2}", Program.mainCtrl.viewing_distance);
                }
                else
                {
                    // A failed lit reading takes the same reconnect dialog. A successful retry
                    // rewinds to step 0, so both readings are taken again.
                    showErrorMessage();
                }
            }
            else if (stepStatus == 2)
            {
                if (click_flag == true) return;
                click_flag = true;
                // The pattern is cleared before the inputs are checked. If parsing then fails, the
                // user stays on this step with the pattern already off.
                if (Program.mainCtrl.OnReonInternalPattern)
                    Program.mainCtrl.setTestPattern(0);
                double r;
                bool errorCheck;
                // TryParse follows the current culture's number format. Empty text or text that is
                // not a number shows str_error_10 and clears click_flag so the user can correct
                // it. Zero or negative values are accepted as they are.
                errorCheck = double.TryParse(screen_size.Text, out r);
                // Under an en-US culture "120.5" gives 120.5, while "12,5" reads the comma as a
                // group separator and gives 125.
                if (errorCheck == true)
                {
                    Program.mainCtrl.screen_size = r;
                }
                else
                {
                    //error Msg.
                    MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_10"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                    click_flag = false;
                    return;
                }
                // screen_size has already been stored at this point. If the distance then fails to
                // parse, the new size is kept.
                errorCheck = double.TryParse(viewing_distance.Text, out r);
                if (errorCheck == true)
                {
                    Program.mainCtrl.viewing_distance = r;
                }
                else
                {
                    //error Msg.
                    MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_10"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                    click_flag = false;
                    return;
                }

                // Reached only with both values stored. envResult is shown before this form hides
                // and closes, and click_flag stays set because the form is going away.
                envResult subFrm = new envResult();
                subFrm.ShowInTaskbar = true;
                subFrm.Visible = true;
                this.ShowInTaskbar = false;
                this.Visible = false;
                this.Close();
            }
            else
            {
                // An unexpected stepStatus only re-arms the button.
                click_flag = false;
            }
        }

        /// <summary>
        /// Steps 0 and 1 share the str_help_btn12 hint; step 2 shows str_help_btn13 for the start
        /// form of the button.
        /// </summary>
        private void Next_MouseEnter(object sender, EventArgs e)
        {
            if(stepStatus == 0)
                warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn12");
            else if(stepStatus == 1)
                warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn12");
            else if(stepStatus == 2)
                warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn13");

            if(Program.mainCtrl.onFocusHelp == true) 
                warning_help.Visible = true;

            help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp == true) 
                help_icon.Visible = true;
        }

        /// <summary>
        /// Like Back_MouseLeave, it acts only while onFocusHelp is on.
        /// </summary>
        private void Next_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp == true) 
                warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp == true)
                help_icon.Visible = false;
        }
        /// <summary>
        /// Empty handler wired in the designer; the size text is read only when Next is clicked at
        /// step 2.
        /// </summary>
        private void screen_size_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empty handler as well; the distance is parsed only at step 2.
        /// </summary>
        private void viewing_distance_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion Control Event Mehtods
        #endregion
    }
}
