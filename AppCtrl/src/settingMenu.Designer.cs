namespace AppCtrl
{
    partial class settingMenu
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(settingMenu));
            this.Title = new System.Windows.Forms.Label();
            this.topLine = new System.Windows.Forms.PictureBox();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.warning_help = new System.Windows.Forms.Label();
            this.IPadrs_name = new System.Windows.Forms.Label();
            this.port_name = new System.Windows.Forms.Label();
            this.language_name = new System.Windows.Forms.Label();
            this.language_box = new System.Windows.Forms.ComboBox();
            this.network = new System.Windows.Forms.GroupBox();
            this.check_status = new System.Windows.Forms.Label();
            this.check = new Icon_Library.Switch();
            this.nw_line = new System.Windows.Forms.PictureBox();
            this.portNo = new System.Windows.Forms.TextBox();
            this.IP_ADRS = new Icon_Library.IP_ADRS();
            this.Display = new System.Windows.Forms.GroupBox();
            this.onMessage = new System.Windows.Forms.CheckBox();
            this.Function = new System.Windows.Forms.GroupBox();
            this.m_name = new System.Windows.Forms.Label();
            this.viewing_distance = new System.Windows.Forms.TextBox();
            this.viewing_distance_name = new System.Windows.Forms.Label();
            this.inch_name = new System.Windows.Forms.Label();
            this.screen_size = new System.Windows.Forms.TextBox();
            this.screen_size_name = new System.Windows.Forms.Label();
            this.gmStep_box = new System.Windows.Forms.ComboBox();
            this.gamma_step_name = new System.Windows.Forms.Label();
            this.log_rb = new System.Windows.Forms.RadioButton();
            this.g_c_rb = new System.Windows.Forms.RadioButton();
            this.color_rb = new System.Windows.Forms.RadioButton();
            this.gamma_rb = new System.Windows.Forms.RadioButton();
            this.calb_type_name = new System.Windows.Forms.Label();
            this.backup_path = new System.Windows.Forms.TextBox();
            this.path_bt = new System.Windows.Forms.Button();
            this.backup_path_name = new System.Windows.Forms.Label();
            this.totop = new Icon_Library.Switch();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.Backup = new System.Windows.Forms.GroupBox();
            this.bu_line = new System.Windows.Forms.PictureBox();
            this.import_name = new System.Windows.Forms.Label();
            this.progress = new System.Windows.Forms.PictureBox();
            this.import = new Icon_Library.Switch();
            this.serialNo = new System.Windows.Forms.TextBox();
            this.serialnum_name = new System.Windows.Forms.Label();
            this.openCalibDataFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.OK = new Icon_Library.Switch();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            this.network.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nw_line)).BeginInit();
            this.Display.SuspendLayout();
            this.Function.SuspendLayout();
            this.Backup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bu_line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).BeginInit();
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
            this.Title.TabIndex = 56;
            this.Title.Text = "Title";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // topLine
            // 
            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(800, 1);
            this.topLine.TabIndex = 57;
            this.topLine.TabStop = false;
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 61;
            this.help_icon.TabStop = false;
            this.help_icon.Visible = false;
            // 
            // warning_help
            // 
            this.warning_help.AutoSize = true;
            this.warning_help.BackColor = System.Drawing.Color.Transparent;
            this.warning_help.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.warning_help.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.warning_help.Location = new System.Drawing.Point(185, 551);
            this.warning_help.Name = "warning_help";
            this.warning_help.Size = new System.Drawing.Size(83, 14);
            this.warning_help.TabIndex = 62;
            this.warning_help.Text = "help & warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
            // 
            // IPadrs_name
            // 
            this.IPadrs_name.BackColor = System.Drawing.Color.Transparent;
            this.IPadrs_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.IPadrs_name.ForeColor = System.Drawing.Color.Silver;
            this.IPadrs_name.Location = new System.Drawing.Point(20, 31);
            this.IPadrs_name.Name = "IPadrs_name";
            this.IPadrs_name.Size = new System.Drawing.Size(100, 20);
            this.IPadrs_name.TabIndex = 64;
            this.IPadrs_name.Text = "IP address";
            this.IPadrs_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // port_name
            // 
            this.port_name.BackColor = System.Drawing.Color.Transparent;
            this.port_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.port_name.ForeColor = System.Drawing.Color.Silver;
            this.port_name.Location = new System.Drawing.Point(20, 64);
            this.port_name.Name = "port_name";
            this.port_name.Size = new System.Drawing.Size(100, 20);
            this.port_name.TabIndex = 65;
            this.port_name.Text = "Port No.";
            this.port_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // language_name
            // 
            this.language_name.BackColor = System.Drawing.Color.Transparent;
            this.language_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.language_name.ForeColor = System.Drawing.Color.Silver;
            this.language_name.Location = new System.Drawing.Point(17, 32);
            this.language_name.Name = "language_name";
            this.language_name.Size = new System.Drawing.Size(100, 20);
            this.language_name.TabIndex = 66;
            this.language_name.Text = "Language";
            this.language_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // language_box
            // 
            this.language_box.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.language_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.language_box.DropDownWidth = 100;
            this.language_box.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.language_box.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.language_box.FormattingEnabled = true;
            this.language_box.Items.AddRange(new object[] {
            "English",
            "Japanese"});
            this.language_box.Location = new System.Drawing.Point(123, 32);
            this.language_box.Name = "language_box";
            this.language_box.Size = new System.Drawing.Size(100, 20);
            this.language_box.TabIndex = 80;
            this.language_box.SelectedIndexChanged += new System.EventHandler(this.language_box_SelectedIndexChanged);
            // 
            // network
            // 
            this.network.BackColor = System.Drawing.Color.Transparent;
            this.network.Controls.Add(this.check_status);
            this.network.Controls.Add(this.check);
            this.network.Controls.Add(this.nw_line);
            this.network.Controls.Add(this.portNo);
            this.network.Controls.Add(this.IPadrs_name);
            this.network.Controls.Add(this.IP_ADRS);
            this.network.Controls.Add(this.port_name);
            this.network.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.network.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.network.Location = new System.Drawing.Point(32, 67);
            this.network.Name = "network";
            this.network.Size = new System.Drawing.Size(736, 100);
            this.network.TabIndex = 69;
            this.network.TabStop = false;
            this.network.Text = " Network ";
            // 
            // check_status
            // 
            this.check_status.AutoSize = true;
            this.check_status.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.check_status.Location = new System.Drawing.Point(592, 48);
            this.check_status.Name = "check_status";
            this.check_status.Size = new System.Drawing.Size(88, 14);
            this.check_status.TabIndex = 92;
            this.check_status.Text = "Connect OK";
            // 
            // check
            // 
            this.check.BackColor = System.Drawing.Color.Transparent;
            this.check.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("check.BackgroundImage")));
            this.check.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.check.Cursor = System.Windows.Forms.Cursors.Hand;
            this.check.Language = 0;
            this.check.Location = new System.Drawing.Point(507, 37);
            this.check.Name = "check";
            this.check.Size = new System.Drawing.Size(57, 35);
            this.check.SwitchType = 15;
            this.check.TabIndex = 91;
            this.check.TabStop = false;
            this.check.MouseEnter += new System.EventHandler(this.check_MouseEnter);
            this.check.MouseLeave += new System.EventHandler(this.check_MouseLeave);
            this.check.MouseUp += new System.Windows.Forms.MouseEventHandler(this.check_MouseUp);
            // 
            // nw_line
            // 
            this.nw_line.BackColor = System.Drawing.Color.DimGray;
            this.nw_line.Location = new System.Drawing.Point(480, 17);
            this.nw_line.Name = "nw_line";
            this.nw_line.Size = new System.Drawing.Size(1, 75);
            this.nw_line.TabIndex = 90;
            this.nw_line.TabStop = false;
            // 
            // portNo
            // 
            this.portNo.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.portNo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.portNo.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.portNo.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.portNo.Location = new System.Drawing.Point(165, 65);
            this.portNo.MaxLength = 8;
            this.portNo.Name = "portNo";
            this.portNo.Size = new System.Drawing.Size(80, 16);
            this.portNo.TabIndex = 69;
            this.portNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.portNo.TextChanged += new System.EventHandler(this.portNo_TextChanged);
            // 
            // IP_ADRS
            // 
            this.IP_ADRS.BackColor = System.Drawing.Color.Transparent;
            this.IP_ADRS.CheckCorrectNum = false;
            this.IP_ADRS.IpAdrs = null;
            this.IP_ADRS.Location = new System.Drawing.Point(160, 26);
            this.IP_ADRS.Name = "IP_ADRS";
            this.IP_ADRS.Size = new System.Drawing.Size(240, 25);
            this.IP_ADRS.TabIndex = 68;
            this.IP_ADRS.changeTextVal += new System.EventHandler(this.IP_ADRS_changeTextVal);
            // 
            // Display
            // 
            this.Display.BackColor = System.Drawing.Color.Transparent;
            this.Display.Controls.Add(this.onMessage);
            this.Display.Controls.Add(this.language_name);
            this.Display.Controls.Add(this.language_box);
            this.Display.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Display.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.Display.Location = new System.Drawing.Point(527, 173);
            this.Display.Name = "Display";
            this.Display.Size = new System.Drawing.Size(241, 193);
            this.Display.TabIndex = 70;
            this.Display.TabStop = false;
            this.Display.Text = " Display ";
            // 
            // onMessage
            // 
            this.onMessage.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.onMessage.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.onMessage.ForeColor = System.Drawing.Color.Silver;
            this.onMessage.Location = new System.Drawing.Point(20, 73);
            this.onMessage.Name = "onMessage";
            this.onMessage.Size = new System.Drawing.Size(117, 20);
            this.onMessage.TabIndex = 68;
            this.onMessage.TabStop = false;
            this.onMessage.Text = "Message ";
            this.onMessage.UseVisualStyleBackColor = true;
            this.onMessage.CheckedChanged += new System.EventHandler(this.onMessage_CheckedChanged);
            // 
            // Function
            // 
            this.Function.BackColor = System.Drawing.Color.Transparent;
            this.Function.Controls.Add(this.m_name);
            this.Function.Controls.Add(this.viewing_distance);
            this.Function.Controls.Add(this.viewing_distance_name);
            this.Function.Controls.Add(this.inch_name);
            this.Function.Controls.Add(this.screen_size);
            this.Function.Controls.Add(this.screen_size_name);
            this.Function.Controls.Add(this.gmStep_box);
            this.Function.Controls.Add(this.gamma_step_name);
            this.Function.Controls.Add(this.log_rb);
            this.Function.Controls.Add(this.g_c_rb);
            this.Function.Controls.Add(this.color_rb);
            this.Function.Controls.Add(this.gamma_rb);
            this.Function.Controls.Add(this.calb_type_name);
            this.Function.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Function.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.Function.Location = new System.Drawing.Point(32, 173);
            this.Function.Name = "Function";
            this.Function.Size = new System.Drawing.Size(481, 193);
            this.Function.TabIndex = 71;
            this.Function.TabStop = false;
            this.Function.Text = " Function ";
            // 
            // m_name
            // 
            this.m_name.BackColor = System.Drawing.Color.Transparent;
            this.m_name.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.m_name.ForeColor = System.Drawing.Color.Silver;
            this.m_name.Location = new System.Drawing.Point(246, 156);
            this.m_name.Name = "m_name";
            this.m_name.Size = new System.Drawing.Size(33, 20);
            this.m_name.TabIndex = 95;
            this.m_name.Text = "m";
            this.m_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // viewing_distance
            // 
            this.viewing_distance.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.viewing_distance.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.viewing_distance.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.viewing_distance.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.viewing_distance.Location = new System.Drawing.Point(163, 156);
            this.viewing_distance.MaxLength = 8;
            this.viewing_distance.Name = "viewing_distance";
            this.viewing_distance.Size = new System.Drawing.Size(80, 16);
            this.viewing_distance.TabIndex = 72;
            this.viewing_distance.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.viewing_distance.TextChanged += new System.EventHandler(this.viewing_distance_TextChanged);
            // 
            // viewing_distance_name
            // 
            this.viewing_distance_name.BackColor = System.Drawing.Color.Transparent;
            this.viewing_distance_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.viewing_distance_name.ForeColor = System.Drawing.Color.Silver;
            this.viewing_distance_name.Location = new System.Drawing.Point(20, 152);
            this.viewing_distance_name.Name = "viewing_distance_name";
            this.viewing_distance_name.Size = new System.Drawing.Size(134, 20);
            this.viewing_distance_name.TabIndex = 93;
            this.viewing_distance_name.Text = "Viewing Distance";
            this.viewing_distance_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // inch_name
            // 
            this.inch_name.BackColor = System.Drawing.Color.Transparent;
            this.inch_name.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.inch_name.ForeColor = System.Drawing.Color.Silver;
            this.inch_name.Location = new System.Drawing.Point(246, 116);
            this.inch_name.Name = "inch_name";
            this.inch_name.Size = new System.Drawing.Size(33, 20);
            this.inch_name.TabIndex = 92;
            this.inch_name.Text = "inch";
            this.inch_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // screen_size
            // 
            this.screen_size.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.screen_size.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.screen_size.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.screen_size.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.screen_size.Location = new System.Drawing.Point(163, 115);
            this.screen_size.MaxLength = 8;
            this.screen_size.Name = "screen_size";
            this.screen_size.Size = new System.Drawing.Size(80, 16);
            this.screen_size.TabIndex = 71;
            this.screen_size.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.screen_size.TextChanged += new System.EventHandler(this.screen_size_TextChanged);
            // 
            // screen_size_name
            // 
            this.screen_size_name.BackColor = System.Drawing.Color.Transparent;
            this.screen_size_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.screen_size_name.ForeColor = System.Drawing.Color.Silver;
            this.screen_size_name.Location = new System.Drawing.Point(20, 113);
            this.screen_size_name.Name = "screen_size_name";
            this.screen_size_name.Size = new System.Drawing.Size(134, 20);
            this.screen_size_name.TabIndex = 72;
            this.screen_size_name.Text = "Screen Size";
            this.screen_size_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gmStep_box
            // 
            this.gmStep_box.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.gmStep_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gmStep_box.DropDownWidth = 100;
            this.gmStep_box.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gmStep_box.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gmStep_box.FormattingEnabled = true;
            this.gmStep_box.Items.AddRange(new object[] {
            "Speed",
            "Normal",
            "Quality"});
            this.gmStep_box.Location = new System.Drawing.Point(160, 72);
            this.gmStep_box.Name = "gmStep_box";
            this.gmStep_box.Size = new System.Drawing.Size(100, 20);
            this.gmStep_box.TabIndex = 70;
            this.gmStep_box.SelectedIndexChanged += new System.EventHandler(this.gmStep_box_SelectedIndexChanged);
            // 
            // gamma_step_name
            // 
            this.gamma_step_name.BackColor = System.Drawing.Color.Transparent;
            this.gamma_step_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gamma_step_name.ForeColor = System.Drawing.Color.Silver;
            this.gamma_step_name.Location = new System.Drawing.Point(20, 72);
            this.gamma_step_name.Name = "gamma_step_name";
            this.gamma_step_name.Size = new System.Drawing.Size(134, 20);
            this.gamma_step_name.TabIndex = 71;
            this.gamma_step_name.Text = "Gamma Step";
            this.gamma_step_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // log_rb
            // 
            this.log_rb.AutoSize = true;
            this.log_rb.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.log_rb.Checked = true;
            this.log_rb.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.log_rb.Location = new System.Drawing.Point(408, 25);
            this.log_rb.Name = "log_rb";
            this.log_rb.Size = new System.Drawing.Size(52, 29);
            this.log_rb.TabIndex = 70;
            this.log_rb.TabStop = true;
            this.log_rb.Text = "Log only";
            this.log_rb.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.log_rb.UseVisualStyleBackColor = true;
            this.log_rb.CheckedChanged += new System.EventHandler(this.log_rb_CheckedChanged);
            // 
            // g_c_rb
            // 
            this.g_c_rb.AutoSize = true;
            this.g_c_rb.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.g_c_rb.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.g_c_rb.Location = new System.Drawing.Point(160, 25);
            this.g_c_rb.Name = "g_c_rb";
            this.g_c_rb.Size = new System.Drawing.Size(88, 29);
            this.g_c_rb.TabIndex = 69;
            this.g_c_rb.Text = "Gamma + Color";
            this.g_c_rb.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.g_c_rb.UseVisualStyleBackColor = true;
            this.g_c_rb.CheckedChanged += new System.EventHandler(this.g_c_rb_CheckedChanged);
            // 
            // color_rb
            // 
            this.color_rb.AutoSize = true;
            this.color_rb.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.color_rb.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.color_rb.Location = new System.Drawing.Point(346, 25);
            this.color_rb.Name = "color_rb";
            this.color_rb.Size = new System.Drawing.Size(36, 29);
            this.color_rb.TabIndex = 68;
            this.color_rb.Text = "Color";
            this.color_rb.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.color_rb.UseVisualStyleBackColor = true;
            this.color_rb.CheckedChanged += new System.EventHandler(this.color_rb_CheckedChanged);
            // 
            // gamma_rb
            // 
            this.gamma_rb.AutoSize = true;
            this.gamma_rb.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.gamma_rb.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gamma_rb.Location = new System.Drawing.Point(265, 25);
            this.gamma_rb.Name = "gamma_rb";
            this.gamma_rb.Size = new System.Drawing.Size(47, 29);
            this.gamma_rb.TabIndex = 67;
            this.gamma_rb.Text = "Gamma";
            this.gamma_rb.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.gamma_rb.UseVisualStyleBackColor = true;
            this.gamma_rb.CheckedChanged += new System.EventHandler(this.gamma_rb_CheckedChanged);
            // 
            // calb_type_name
            // 
            this.calb_type_name.BackColor = System.Drawing.Color.Transparent;
            this.calb_type_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.calb_type_name.ForeColor = System.Drawing.Color.Silver;
            this.calb_type_name.Location = new System.Drawing.Point(20, 32);
            this.calb_type_name.Name = "calb_type_name";
            this.calb_type_name.Size = new System.Drawing.Size(134, 20);
            this.calb_type_name.TabIndex = 66;
            this.calb_type_name.Text = "Calibration Type";
            this.calb_type_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // backup_path
            // 
            this.backup_path.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.backup_path.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.backup_path.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.backup_path.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.backup_path.Location = new System.Drawing.Point(113, 35);
            this.backup_path.Name = "backup_path";
            this.backup_path.ReadOnly = true;
            this.backup_path.Size = new System.Drawing.Size(310, 13);
            this.backup_path.TabIndex = 96;
            this.backup_path.TabStop = false;
            // 
            // path_bt
            // 
            this.path_bt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.path_bt.ForeColor = System.Drawing.Color.Black;
            this.path_bt.Location = new System.Drawing.Point(435, 32);
            this.path_bt.Name = "path_bt";
            this.path_bt.Size = new System.Drawing.Size(25, 20);
            this.path_bt.TabIndex = 95;
            this.path_bt.TabStop = false;
            this.path_bt.Text = "...";
            this.path_bt.UseVisualStyleBackColor = true;
            this.path_bt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.path_bt_MouseUp);
            // 
            // backup_path_name
            // 
            this.backup_path_name.BackColor = System.Drawing.Color.Transparent;
            this.backup_path_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.backup_path_name.ForeColor = System.Drawing.Color.Silver;
            this.backup_path_name.Location = new System.Drawing.Point(11, 31);
            this.backup_path_name.Name = "backup_path_name";
            this.backup_path_name.Size = new System.Drawing.Size(77, 20);
            this.backup_path_name.TabIndex = 93;
            this.backup_path_name.Text = "File Path";
            this.backup_path_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totop
            // 
            this.totop.BackColor = System.Drawing.Color.Transparent;
            this.totop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("totop.BackgroundImage")));
            this.totop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.totop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.totop.Language = 0;
            this.totop.Location = new System.Drawing.Point(32, 540);
            this.totop.Name = "totop";
            this.totop.Size = new System.Drawing.Size(57, 35);
            this.totop.SwitchType = 5;
            this.totop.TabIndex = 63;
            this.totop.TabStop = false;
            this.totop.MouseEnter += new System.EventHandler(this.totop_MouseEnter);
            this.totop.MouseLeave += new System.EventHandler(this.totop_MouseLeave);
            this.totop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.totop_MouseUp);
            // 
            // Backup
            // 
            this.Backup.BackColor = System.Drawing.Color.Transparent;
            this.Backup.Controls.Add(this.bu_line);
            this.Backup.Controls.Add(this.import_name);
            this.Backup.Controls.Add(this.progress);
            this.Backup.Controls.Add(this.import);
            this.Backup.Controls.Add(this.serialNo);
            this.Backup.Controls.Add(this.serialnum_name);
            this.Backup.Controls.Add(this.backup_path_name);
            this.Backup.Controls.Add(this.path_bt);
            this.Backup.Controls.Add(this.backup_path);
            this.Backup.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Backup.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.Backup.Location = new System.Drawing.Point(32, 372);
            this.Backup.Name = "Backup";
            this.Backup.Size = new System.Drawing.Size(736, 138);
            this.Backup.TabIndex = 97;
            this.Backup.TabStop = false;
            this.Backup.Text = " Backup (Calibration data) ";
            // 
            // bu_line
            // 
            this.bu_line.BackColor = System.Drawing.Color.DimGray;
            this.bu_line.Location = new System.Drawing.Point(480, 19);
            this.bu_line.Name = "bu_line";
            this.bu_line.Size = new System.Drawing.Size(1, 110);
            this.bu_line.TabIndex = 93;
            this.bu_line.TabStop = false;
            // 
            // import_name
            // 
            this.import_name.BackColor = System.Drawing.Color.Transparent;
            this.import_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.import_name.ForeColor = System.Drawing.Color.Silver;
            this.import_name.Location = new System.Drawing.Point(507, 22);
            this.import_name.Name = "import_name";
            this.import_name.Size = new System.Drawing.Size(200, 20);
            this.import_name.TabIndex = 100;
            this.import_name.Text = "Import backup file (*.cbd)";
            this.import_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progress
            // 
            this.progress.BackColor = System.Drawing.Color.Transparent;
            this.progress.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.progress.Location = new System.Drawing.Point(547, 47);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(160, 35);
            this.progress.TabIndex = 99;
            this.progress.TabStop = false;
            this.progress.Visible = false;
            this.progress.Paint += new System.Windows.Forms.PaintEventHandler(this.progress_Paint);
            // 
            // import
            // 
            this.import.BackColor = System.Drawing.Color.Transparent;
            this.import.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("import.BackgroundImage")));
            this.import.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.import.Cursor = System.Windows.Forms.Cursors.Hand;
            this.import.Language = 0;
            this.import.Location = new System.Drawing.Point(550, 90);
            this.import.Name = "import";
            this.import.Size = new System.Drawing.Size(113, 35);
            this.import.SwitchType = 13;
            this.import.TabIndex = 98;
            this.import.TabStop = false;
            this.import.MouseEnter += new System.EventHandler(this.import_MouseEnter);
            this.import.MouseLeave += new System.EventHandler(this.import_MouseLeave);
            this.import.MouseUp += new System.Windows.Forms.MouseEventHandler(this.import_MouseUp);
            // 
            // serialNo
            // 
            this.serialNo.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.serialNo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.serialNo.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.serialNo.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.serialNo.Location = new System.Drawing.Point(113, 73);
            this.serialNo.MaxLength = 8;
            this.serialNo.Name = "serialNo";
            this.serialNo.Size = new System.Drawing.Size(80, 16);
            this.serialNo.TabIndex = 90;
            this.serialNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // serialnum_name
            // 
            this.serialnum_name.BackColor = System.Drawing.Color.Transparent;
            this.serialnum_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.serialnum_name.ForeColor = System.Drawing.Color.Silver;
            this.serialnum_name.Location = new System.Drawing.Point(11, 73);
            this.serialnum_name.Name = "serialnum_name";
            this.serialnum_name.Size = new System.Drawing.Size(77, 20);
            this.serialnum_name.TabIndex = 97;
            this.serialnum_name.Text = "Serial No.";
            this.serialnum_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openCalibDataFileDialog
            // 
            this.openCalibDataFileDialog.Filter = "\"Calibration Backup Data (*.cbd) |*.cbd|All Files|*.*\"";
            this.openCalibDataFileDialog.Title = "Open Calibration BackUp Data";
            this.openCalibDataFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openCalibDataFileDialog_FileOk);
            // 
            // OK
            // 
            this.OK.BackColor = System.Drawing.Color.Transparent;
            this.OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OK.BackgroundImage")));
            this.OK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.OK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OK.Language = 0;
            this.OK.Location = new System.Drawing.Point(711, 540);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(57, 35);
            this.OK.SwitchType = 10;
            this.OK.TabIndex = 98;
            this.OK.TabStop = false;
            this.OK.MouseEnter += new System.EventHandler(this.OK_MouseEnter);
            this.OK.MouseLeave += new System.EventHandler(this.OK_MouseLeave);
            this.OK.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OK_MouseUp);
            // 
            // settingMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Backup);
            this.Controls.Add(this.Function);
            this.Controls.Add(this.Display);
            this.Controls.Add(this.network);
            this.Controls.Add(this.totop);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "settingMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.settingMenu_FormClosing);
            this.Load += new System.EventHandler(this.settingMenu_Load);
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            this.network.ResumeLayout(false);
            this.network.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nw_line)).EndInit();
            this.Display.ResumeLayout(false);
            this.Function.ResumeLayout(false);
            this.Function.PerformLayout();
            this.Backup.ResumeLayout(false);
            this.Backup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bu_line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.PictureBox topLine;
        private System.Windows.Forms.PictureBox help_icon;
        private System.Windows.Forms.Label warning_help;
        private Icon_Library.Switch totop;
        private System.Windows.Forms.Label IPadrs_name;
        private System.Windows.Forms.Label port_name;
        private System.Windows.Forms.Label language_name;
        private System.Windows.Forms.ComboBox language_box;
        private Icon_Library.IP_ADRS IP_ADRS;
        private System.Windows.Forms.GroupBox network;
        private System.Windows.Forms.TextBox portNo;
        private System.Windows.Forms.PictureBox nw_line;
        private System.Windows.Forms.GroupBox Display;
        private System.Windows.Forms.CheckBox onMessage;
        private System.Windows.Forms.GroupBox Function;
        private System.Windows.Forms.Label calb_type_name;
        private System.Windows.Forms.RadioButton log_rb;
        private System.Windows.Forms.RadioButton g_c_rb;
        private System.Windows.Forms.RadioButton color_rb;
        private System.Windows.Forms.RadioButton gamma_rb;
        private System.Windows.Forms.Label gamma_step_name;
        private System.Windows.Forms.ComboBox gmStep_box;
        private System.Windows.Forms.Label inch_name;
        private System.Windows.Forms.TextBox screen_size;
        private System.Windows.Forms.Label screen_size_name;
        private System.Windows.Forms.Button path_bt;
        private System.Windows.Forms.Label backup_path_name;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.TextBox backup_path;
        private Icon_Library.Switch check;
        private System.Windows.Forms.Label check_status;
        private System.Windows.Forms.Label m_name;
        private System.Windows.Forms.TextBox viewing_distance;
        private System.Windows.Forms.Label viewing_distance_name;
        private System.Windows.Forms.GroupBox Backup;
        private System.Windows.Forms.TextBox serialNo;
        private System.Windows.Forms.Label serialnum_name;
        private System.Windows.Forms.PictureBox progress;
        private Icon_Library.Switch import;
        private System.Windows.Forms.OpenFileDialog openCalibDataFileDialog;
        private Icon_Library.Switch OK;
        private System.Windows.Forms.Label import_name;
        private System.Windows.Forms.PictureBox bu_line;
    }
}
