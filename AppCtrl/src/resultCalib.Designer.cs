namespace AppCtrl
{
    partial class resultCalib
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(resultCalib));
            this.topLine = new System.Windows.Forms.PictureBox();
            this.colorBox = new System.Windows.Forms.PictureBox();
            this.totop = new Icon_Library.Switch();
            this.save = new Icon_Library.Switch();
            this.color_space = new System.Windows.Forms.RadioButton();
            this.gamma = new System.Windows.Forms.RadioButton();
            this.color_temp = new System.Windows.Forms.RadioButton();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.warning_help = new System.Windows.Forms.Label();
            this.Title = new System.Windows.Forms.Label();
            this.colorTemp_result = new System.Windows.Forms.GroupBox();
            this.ct_line2 = new System.Windows.Forms.PictureBox();
            this.ct_line1 = new System.Windows.Forms.PictureBox();
            this.gray_delta = new System.Windows.Forms.Label();
            this.gray_ct = new System.Windows.Forms.Label();
            this.ctgray_name = new System.Windows.Forms.Label();
            this.delta_name = new System.Windows.Forms.Label();
            this.temp_name = new System.Windows.Forms.Label();
            this.ctwhite_name = new System.Windows.Forms.Label();
            this.white_delta = new System.Windows.Forms.Label();
            this.white_ct = new System.Windows.Forms.Label();
            this.information = new System.Windows.Forms.GroupBox();
            this.info_line = new System.Windows.Forms.PictureBox();
            this.sensor_label = new System.Windows.Forms.Label();
            this.sensor_name = new System.Windows.Forms.Label();
            this.pm_label = new System.Windows.Forms.Label();
            this.info_pm = new System.Windows.Forms.Label();
            this.red_x = new System.Windows.Forms.Label();
            this.red_y = new System.Windows.Forms.Label();
            this.red_lv = new System.Windows.Forms.Label();
            this.red_name = new System.Windows.Forms.Label();
            this.x_name = new System.Windows.Forms.Label();
            this.y_name = new System.Windows.Forms.Label();
            this.lv_name = new System.Windows.Forms.Label();
            this.green_name = new System.Windows.Forms.Label();
            this.green_x = new System.Windows.Forms.Label();
            this.green_y = new System.Windows.Forms.Label();
            this.green_lv = new System.Windows.Forms.Label();
            this.blue_name = new System.Windows.Forms.Label();
            this.blue_x = new System.Windows.Forms.Label();
            this.blue_y = new System.Windows.Forms.Label();
            this.blue_lv = new System.Windows.Forms.Label();
            this.cyan_name = new System.Windows.Forms.Label();
            this.cyan_x = new System.Windows.Forms.Label();
            this.cyan_y = new System.Windows.Forms.Label();
            this.cyan_lv = new System.Windows.Forms.Label();
            this.magenta_name = new System.Windows.Forms.Label();
            this.magenta_x = new System.Windows.Forms.Label();
            this.magenta_y = new System.Windows.Forms.Label();
            this.magenta_lv = new System.Windows.Forms.Label();
            this.yellow_name = new System.Windows.Forms.Label();
            this.yellow_x = new System.Windows.Forms.Label();
            this.yellow_y = new System.Windows.Forms.Label();
            this.yellow_lv = new System.Windows.Forms.Label();
            this.color_line1 = new System.Windows.Forms.PictureBox();
            this.color_line2 = new System.Windows.Forms.PictureBox();
            this.white_name = new System.Windows.Forms.Label();
            this.white_x = new System.Windows.Forms.Label();
            this.white_y = new System.Windows.Forms.Label();
            this.white_lv = new System.Windows.Forms.Label();
            this.color_result = new System.Windows.Forms.GroupBox();
            this.progress = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            this.colorTemp_result.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ct_line2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ct_line1)).BeginInit();
            this.information.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.info_line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_line1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_line2)).BeginInit();
            this.color_result.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).BeginInit();
            this.SuspendLayout();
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
            // colorBox
            // 
            this.colorBox.BackColor = System.Drawing.Color.FromArgb(24, 24, 24);
            this.colorBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.colorBox.Location = new System.Drawing.Point(32, 73);
            this.colorBox.Name = "colorBox";
            this.colorBox.Size = new System.Drawing.Size(440, 430);
            this.colorBox.TabIndex = 34;
            this.colorBox.TabStop = false;
            this.colorBox.Paint += new System.Windows.Forms.PaintEventHandler(this.colorBox_Paint);
            this.colorBox.MouseEnter += new System.EventHandler(this.colorBox_MouseEnter);
            this.colorBox.MouseLeave += new System.EventHandler(this.colorBox_MouseLeave);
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
            this.totop.TabIndex = 38;
            this.totop.MouseEnter += new System.EventHandler(this.totop_MouseEnter);
            this.totop.MouseLeave += new System.EventHandler(this.totop_MouseLeave);
            this.totop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.totop_MouseUp);
            // 
            // save
            // 
            this.save.BackColor = System.Drawing.Color.Transparent;
            this.save.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("save.BackgroundImage")));
            this.save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.save.Cursor = System.Windows.Forms.Cursors.Hand;
            this.save.Language = 0;
            this.save.Location = new System.Drawing.Point(657, 540);
            this.save.Name = "save";
            this.save.Size = new System.Drawing.Size(113, 35);
            this.save.SwitchType = 4;
            this.save.TabIndex = 40;
            this.save.MouseEnter += new System.EventHandler(this.save_MouseEnter);
            this.save.MouseLeave += new System.EventHandler(this.save_MouseLeave);
            this.save.MouseUp += new System.Windows.Forms.MouseEventHandler(this.save_MouseUp);
            // 
            // color_space
            // 
            this.color_space.BackColor = System.Drawing.Color.Transparent;
            this.color_space.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.color_space.ForeColor = System.Drawing.Color.LightGray;
            this.color_space.Location = new System.Drawing.Point(199, 509);
            this.color_space.Name = "color_space";
            this.color_space.Size = new System.Drawing.Size(110, 20);
            this.color_space.TabIndex = 42;
            this.color_space.TabStop = true;
            this.color_space.Text = "Color (CIE xy)";
            this.color_space.UseVisualStyleBackColor = false;
            this.color_space.Click += new System.EventHandler(this.color_space_Click);
            this.color_space.MouseEnter += new System.EventHandler(this.color_space_MouseEnter);
            this.color_space.MouseLeave += new System.EventHandler(this.color_space_MouseLeave);
            // 
            // gamma
            // 
            this.gamma.BackColor = System.Drawing.Color.Transparent;
            this.gamma.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gamma.ForeColor = System.Drawing.Color.LightGray;
            this.gamma.Location = new System.Drawing.Point(118, 509);
            this.gamma.Name = "gamma";
            this.gamma.Size = new System.Drawing.Size(75, 20);
            this.gamma.TabIndex = 43;
            this.gamma.Text = "Gamma";
            this.gamma.UseVisualStyleBackColor = false;
            this.gamma.Click += new System.EventHandler(this.gamma_Click);
            this.gamma.MouseEnter += new System.EventHandler(this.gamma_MouseEnter);
            this.gamma.MouseLeave += new System.EventHandler(this.gamma_MouseLeave);
            // 
            // color_temp
            // 
            this.color_temp.BackColor = System.Drawing.Color.Transparent;
            this.color_temp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.color_temp.ForeColor = System.Drawing.Color.LightGray;
            this.color_temp.Location = new System.Drawing.Point(315, 509);
            this.color_temp.Name = "color_temp";
            this.color_temp.Size = new System.Drawing.Size(105, 20);
            this.color_temp.TabIndex = 44;
            this.color_temp.TabStop = true;
            this.color_temp.Text = "Color Temp";
            this.color_temp.UseVisualStyleBackColor = false;
            this.color_temp.Click += new System.EventHandler(this.color_temp_Click);
            this.color_temp.MouseEnter += new System.EventHandler(this.color_temp_MouseEnter);
            this.color_temp.MouseLeave += new System.EventHandler(this.color_temp_MouseLeave);
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 49;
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
            this.warning_help.TabIndex = 48;
            this.warning_help.Text = "help & warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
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
            this.Title.TabIndex = 52;
            this.Title.Text = "Title";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colorTemp_result
            // 
            this.colorTemp_result.BackColor = System.Drawing.Color.Transparent;
            this.colorTemp_result.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.colorTemp_result.Controls.Add(this.ct_line2);
            this.colorTemp_result.Controls.Add(this.ct_line1);
            this.colorTemp_result.Controls.Add(this.gray_delta);
            this.colorTemp_result.Controls.Add(this.gray_ct);
            this.colorTemp_result.Controls.Add(this.ctgray_name);
            this.colorTemp_result.Controls.Add(this.delta_name);
            this.colorTemp_result.Controls.Add(this.temp_name);
            this.colorTemp_result.Controls.Add(this.ctwhite_name);
            this.colorTemp_result.Controls.Add(this.white_delta);
            this.colorTemp_result.Controls.Add(this.white_ct);
            this.colorTemp_result.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.colorTemp_result.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.colorTemp_result.Location = new System.Drawing.Point(490, 167);
            this.colorTemp_result.Name = "colorTemp_result";
            this.colorTemp_result.Size = new System.Drawing.Size(280, 105);
            this.colorTemp_result.TabIndex = 56;
            this.colorTemp_result.TabStop = false;
            this.colorTemp_result.Text = " Color Temperature";
            this.colorTemp_result.UseCompatibleTextRendering = true;
            // 
            // ct_line2
            // 
            this.ct_line2.BackColor = System.Drawing.Color.DimGray;
            this.ct_line2.Location = new System.Drawing.Point(94, 23);
            this.ct_line2.Name = "ct_line2";
            this.ct_line2.Size = new System.Drawing.Size(1, 75);
            this.ct_line2.TabIndex = 55;
            this.ct_line2.TabStop = false;
            // 
            // ct_line1
            // 
            this.ct_line1.BackColor = System.Drawing.Color.DimGray;
            this.ct_line1.Location = new System.Drawing.Point(15, 43);
            this.ct_line1.Name = "ct_line1";
            this.ct_line1.Size = new System.Drawing.Size(250, 1);
            this.ct_line1.TabIndex = 54;
            this.ct_line1.TabStop = false;
            // 
            // gray_delta
            // 
            this.gray_delta.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gray_delta.ForeColor = System.Drawing.Color.Gainsboro;
            this.gray_delta.Location = new System.Drawing.Point(181, 73);
            this.gray_delta.Name = "gray_delta";
            this.gray_delta.Size = new System.Drawing.Size(66, 20);
            this.gray_delta.TabIndex = 10;
            this.gray_delta.Text = "-0.012";
            this.gray_delta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gray_ct
            // 
            this.gray_ct.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gray_ct.ForeColor = System.Drawing.Color.Gainsboro;
            this.gray_ct.Location = new System.Drawing.Point(109, 73);
            this.gray_ct.Name = "gray_ct";
            this.gray_ct.Size = new System.Drawing.Size(50, 20);
            this.gray_ct.TabIndex = 9;
            this.gray_ct.Text = "6590";
            this.gray_ct.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ctgray_name
            // 
            this.ctgray_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ctgray_name.ForeColor = System.Drawing.Color.DarkGray;
            this.ctgray_name.Location = new System.Drawing.Point(13, 73);
            this.ctgray_name.Name = "ctgray_name";
            this.ctgray_name.Size = new System.Drawing.Size(75, 20);
            this.ctgray_name.TabIndex = 8;
            this.ctgray_name.Text = "Gray (50%)";
            this.ctgray_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // delta_name
            // 
            this.delta_name.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.delta_name.ForeColor = System.Drawing.Color.DarkGray;
            this.delta_name.Location = new System.Drawing.Point(180, 23);
            this.delta_name.Name = "delta_name";
            this.delta_name.Size = new System.Drawing.Size(85, 20);
            this.delta_name.TabIndex = 6;
            this.delta_name.Text = "delta u'v'";
            this.delta_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // temp_name
            // 
            this.temp_name.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.temp_name.ForeColor = System.Drawing.Color.DarkGray;
            this.temp_name.Location = new System.Drawing.Point(114, 23);
            this.temp_name.Name = "temp_name";
            this.temp_name.Size = new System.Drawing.Size(50, 20);
            this.temp_name.TabIndex = 5;
            this.temp_name.Text = "T (K)";
            this.temp_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ctwhite_name
            // 
            this.ctwhite_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ctwhite_name.ForeColor = System.Drawing.Color.White;
            this.ctwhite_name.Location = new System.Drawing.Point(14, 48);
            this.ctwhite_name.Name = "ctwhite_name";
            this.ctwhite_name.Size = new System.Drawing.Size(81, 20);
            this.ctwhite_name.TabIndex = 4;
            this.ctwhite_name.Text = "White (100%)";
            this.ctwhite_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // white_delta
            // 
            this.white_delta.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.white_delta.ForeColor = System.Drawing.Color.Gainsboro;
            this.white_delta.Location = new System.Drawing.Point(181, 47);
            this.white_delta.Name = "white_delta";
            this.white_delta.Size = new System.Drawing.Size(66, 20);
            this.white_delta.TabIndex = 2;
            this.white_delta.Text = "0.021";
            this.white_delta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // white_ct
            // 
            this.white_ct.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.white_ct.ForeColor = System.Drawing.Color.Gainsboro;
            this.white_ct.Location = new System.Drawing.Point(109, 48);
            this.white_ct.Name = "white_ct";
            this.white_ct.Size = new System.Drawing.Size(50, 20);
            this.white_ct.TabIndex = 1;
            this.white_ct.Text = "6500";
            this.white_ct.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // information
            // 
            this.information.BackColor = System.Drawing.Color.Transparent;
            this.information.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.information.Controls.Add(this.info_line);
            this.information.Controls.Add(this.sensor_label);
            this.information.Controls.Add(this.sensor_name);
            this.information.Controls.Add(this.pm_label);
            this.information.Controls.Add(this.info_pm);
            this.information.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.information.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.information.Location = new System.Drawing.Point(490, 73);
            this.information.Name = "information";
            this.information.Size = new System.Drawing.Size(280, 79);
            this.information.TabIndex = 57;
            this.information.TabStop = false;
            this.information.Text = " Information ";
            this.information.UseCompatibleTextRendering = true;
            // 
            // info_line
            // 
            this.info_line.BackColor = System.Drawing.Color.DimGray;
            this.info_line.Location = new System.Drawing.Point(112, 18);
            this.info_line.Name = "info_line";
            this.info_line.Size = new System.Drawing.Size(1, 50);
            this.info_line.TabIndex = 56;
            this.info_line.TabStop = false;
            // 
            // sensor_label
            // 
            this.sensor_label.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.sensor_label.ForeColor = System.Drawing.Color.Gainsboro;
            this.sensor_label.Location = new System.Drawing.Point(121, 49);
            this.sensor_label.Name = "sensor_label";
            this.sensor_label.Size = new System.Drawing.Size(144, 15);
            this.sensor_label.TabIndex = 59;
            this.sensor_label.Text = "Spyder3";
            this.sensor_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sensor_name
            // 
            this.sensor_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.sensor_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.sensor_name.Location = new System.Drawing.Point(11, 50);
            this.sensor_name.Name = "sensor_name";
            this.sensor_name.Size = new System.Drawing.Size(95, 14);
            this.sensor_name.TabIndex = 58;
            this.sensor_name.Text = "Sensor";
            this.sensor_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pm_label
            // 
            this.pm_label.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pm_label.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.pm_label.Location = new System.Drawing.Point(122, 25);
            this.pm_label.Name = "pm_label";
            this.pm_label.Size = new System.Drawing.Size(144, 15);
            this.pm_label.TabIndex = 57;
            this.pm_label.Text = "Cinema";
            this.pm_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // info_pm
            // 
            this.info_pm.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.info_pm.ForeColor = System.Drawing.Color.Gainsboro;
            this.info_pm.Location = new System.Drawing.Point(11, 25);
            this.info_pm.Name = "info_pm";
            this.info_pm.Size = new System.Drawing.Size(95, 14);
            this.info_pm.TabIndex = 4;
            this.info_pm.Text = "Picture Mode";
            this.info_pm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // red_x
            // 
            this.red_x.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.red_x.ForeColor = System.Drawing.Color.Gainsboro;
            this.red_x.Location = new System.Drawing.Point(80, 43);
            this.red_x.Name = "red_x";
            this.red_x.Size = new System.Drawing.Size(50, 20);
            this.red_x.TabIndex = 1;
            this.red_x.Text = "0.640";
            this.red_x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // red_y
            // 
            this.red_y.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.red_y.ForeColor = System.Drawing.Color.Gainsboro;
            this.red_y.Location = new System.Drawing.Point(140, 43);
            this.red_y.Name = "red_y";
            this.red_y.Size = new System.Drawing.Size(50, 20);
            this.red_y.TabIndex = 2;
            this.red_y.Text = "0.330";
            this.red_y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // red_lv
            // 
            this.red_lv.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.red_lv.ForeColor = System.Drawing.Color.Gainsboro;
            this.red_lv.Location = new System.Drawing.Point(210, 43);
            this.red_lv.Name = "red_lv";
            this.red_lv.Size = new System.Drawing.Size(50, 20);
            this.red_lv.TabIndex = 3;
            this.red_lv.Text = "30.57";
            this.red_lv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // red_name
            // 
            this.red_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.red_name.ForeColor = System.Drawing.Color.Red;
            this.red_name.Location = new System.Drawing.Point(10, 43);
            this.red_name.Name = "red_name";
            this.red_name.Size = new System.Drawing.Size(65, 20);
            this.red_name.TabIndex = 4;
            this.red_name.Text = "Red";
            this.red_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // x_name
            // 
            this.x_name.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.x_name.ForeColor = System.Drawing.Color.DarkGray;
            this.x_name.Location = new System.Drawing.Point(80, 16);
            this.x_name.Name = "x_name";
            this.x_name.Size = new System.Drawing.Size(50, 20);
            this.x_name.TabIndex = 5;
            this.x_name.Text = "x";
            this.x_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // y_name
            // 
            this.y_name.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.y_name.ForeColor = System.Drawing.Color.DarkGray;
            this.y_name.Location = new System.Drawing.Point(140, 16);
            this.y_name.Name = "y_name";
            this.y_name.Size = new System.Drawing.Size(50, 20);
            this.y_name.TabIndex = 6;
            this.y_name.Text = "y";
            this.y_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lv_name
            // 
            this.lv_name.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lv_name.ForeColor = System.Drawing.Color.DarkGray;
            this.lv_name.Location = new System.Drawing.Point(210, 16);
            this.lv_name.Name = "lv_name";
            this.lv_name.Size = new System.Drawing.Size(50, 20);
            this.lv_name.TabIndex = 7;
            this.lv_name.Text = "L";
            this.lv_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // green_name
            // 
            this.green_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.green_name.ForeColor = System.Drawing.Color.Lime;
            this.green_name.Location = new System.Drawing.Point(10, 68);
            this.green_name.Name = "green_name";
            this.green_name.Size = new System.Drawing.Size(65, 20);
            this.green_name.TabIndex = 8;
            this.green_name.Text = "Green";
            this.green_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // green_x
            // 
            this.green_x.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.green_x.ForeColor = System.Drawing.Color.Gainsboro;
            this.green_x.Location = new System.Drawing.Point(80, 68);
            this.green_x.Name = "green_x";
            this.green_x.Size = new System.Drawing.Size(50, 20);
            this.green_x.TabIndex = 9;
            this.green_x.Text = "0.300";
            this.green_x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // green_y
            // 
            this.green_y.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.green_y.ForeColor = System.Drawing.Color.Gainsboro;
            this.green_y.Location = new System.Drawing.Point(140, 68);
            this.green_y.Name = "green_y";
            this.green_y.Size = new System.Drawing.Size(50, 20);
            this.green_y.TabIndex = 10;
            this.green_y.Text = "0.600";
            this.green_y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // green_lv
            // 
            this.green_lv.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.green_lv.ForeColor = System.Drawing.Color.Gainsboro;
            this.green_lv.Location = new System.Drawing.Point(210, 68);
            this.green_lv.Name = "green_lv";
            this.green_lv.Size = new System.Drawing.Size(50, 20);
            this.green_lv.TabIndex = 11;
            this.green_lv.Text = "60.21";
            this.green_lv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // blue_name
            // 
            this.blue_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.blue_name.ForeColor = System.Drawing.Color.Blue;
            this.blue_name.Location = new System.Drawing.Point(10, 93);
            this.blue_name.Name = "blue_name";
            this.blue_name.Size = new System.Drawing.Size(65, 20);
            this.blue_name.TabIndex = 12;
            this.blue_name.Text = "Blue";
            this.blue_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // blue_x
            // 
            this.blue_x.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.blue_x.ForeColor = System.Drawing.Color.Gainsboro;
            this.blue_x.Location = new System.Drawing.Point(80, 93);
            this.blue_x.Name = "blue_x";
            this.blue_x.Size = new System.Drawing.Size(50, 20);
            this.blue_x.TabIndex = 13;
            this.blue_x.Text = "0.150";
            this.blue_x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // blue_y
            // 
            this.blue_y.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.blue_y.ForeColor = System.Drawing.Color.Gainsboro;
            this.blue_y.Location = new System.Drawing.Point(140, 93);
            this.blue_y.Name = "blue_y";
            this.blue_y.Size = new System.Drawing.Size(50, 20);
            this.blue_y.TabIndex = 14;
            this.blue_y.Text = "0.060";
            this.blue_y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // blue_lv
            // 
            this.blue_lv.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.blue_lv.ForeColor = System.Drawing.Color.Gainsboro;
            this.blue_lv.Location = new System.Drawing.Point(210, 93);
            this.blue_lv.Name = "blue_lv";
            this.blue_lv.Size = new System.Drawing.Size(50, 20);
            this.blue_lv.TabIndex = 15;
            this.blue_lv.Text = "10.28";
            this.blue_lv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cyan_name
            // 
            this.cyan_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cyan_name.ForeColor = System.Drawing.Color.Aqua;
            this.cyan_name.Location = new System.Drawing.Point(10, 118);
            this.cyan_name.Name = "cyan_name";
            this.cyan_name.Size = new System.Drawing.Size(65, 20);
            this.cyan_name.TabIndex = 16;
            this.cyan_name.Text = "Cyan";
            this.cyan_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cyan_x
            // 
            this.cyan_x.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cyan_x.ForeColor = System.Drawing.Color.Gainsboro;
            this.cyan_x.Location = new System.Drawing.Point(80, 118);
            this.cyan_x.Name = "cyan_x";
            this.cyan_x.Size = new System.Drawing.Size(50, 20);
            this.cyan_x.TabIndex = 17;
            this.cyan_x.Text = "0.150";
            this.cyan_x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cyan_y
            // 
            this.cyan_y.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cyan_y.ForeColor = System.Drawing.Color.Gainsboro;
            this.cyan_y.Location = new System.Drawing.Point(140, 118);
            this.cyan_y.Name = "cyan_y";
            this.cyan_y.Size = new System.Drawing.Size(50, 20);
            this.cyan_y.TabIndex = 18;
            this.cyan_y.Text = "0.150";
            this.cyan_y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cyan_lv
            // 
            this.cyan_lv.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cyan_lv.ForeColor = System.Drawing.Color.Gainsboro;
            this.cyan_lv.Location = new System.Drawing.Point(210, 118);
            this.cyan_lv.Name = "cyan_lv";
            this.cyan_lv.Size = new System.Drawing.Size(50, 20);
            this.cyan_lv.TabIndex = 19;
            this.cyan_lv.Text = "0.150";
            this.cyan_lv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // magenta_name
            // 
            this.magenta_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.magenta_name.ForeColor = System.Drawing.Color.Magenta;
            this.magenta_name.Location = new System.Drawing.Point(10, 143);
            this.magenta_name.Name = "magenta_name";
            this.magenta_name.Size = new System.Drawing.Size(65, 20);
            this.magenta_name.TabIndex = 20;
            this.magenta_name.Text = "Magenta";
            this.magenta_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // magenta_x
            // 
            this.magenta_x.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.magenta_x.ForeColor = System.Drawing.Color.Gainsboro;
            this.magenta_x.Location = new System.Drawing.Point(80, 143);
            this.magenta_x.Name = "magenta_x";
            this.magenta_x.Size = new System.Drawing.Size(50, 20);
            this.magenta_x.TabIndex = 21;
            this.magenta_x.Text = "0.150";
            this.magenta_x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // magenta_y
            // 
            this.magenta_y.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.magenta_y.ForeColor = System.Drawing.Color.Gainsboro;
            this.magenta_y.Location = new System.Drawing.Point(140, 143);
            this.magenta_y.Name = "magenta_y";
            this.magenta_y.Size = new System.Drawing.Size(50, 20);
            this.magenta_y.TabIndex = 22;
            this.magenta_y.Text = "0.150";
            this.magenta_y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // magenta_lv
            // 
            this.magenta_lv.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.magenta_lv.ForeColor = System.Drawing.Color.Gainsboro;
            this.magenta_lv.Location = new System.Drawing.Point(210, 143);
            this.magenta_lv.Name = "magenta_lv";
            this.magenta_lv.Size = new System.Drawing.Size(50, 20);
            this.magenta_lv.TabIndex = 23;
            this.magenta_lv.Text = "0.150";
            this.magenta_lv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // yellow_name
            // 
            this.yellow_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.yellow_name.ForeColor = System.Drawing.Color.Yellow;
            this.yellow_name.Location = new System.Drawing.Point(10, 168);
            this.yellow_name.Name = "yellow_name";
            this.yellow_name.Size = new System.Drawing.Size(65, 20);
            this.yellow_name.TabIndex = 24;
            this.yellow_name.Text = "Yellow";
            this.yellow_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // yellow_x
            // 
            this.yellow_x.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.yellow_x.ForeColor = System.Drawing.Color.Gainsboro;
            this.yellow_x.Location = new System.Drawing.Point(80, 168);
            this.yellow_x.Name = "yellow_x";
            this.yellow_x.Size = new System.Drawing.Size(50, 20);
            this.yellow_x.TabIndex = 25;
            this.yellow_x.Text = "0.150";
            this.yellow_x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // yellow_y
            // 
            this.yellow_y.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.yellow_y.ForeColor = System.Drawing.Color.Gainsboro;
            this.yellow_y.Location = new System.Drawing.Point(140, 168);
            this.yellow_y.Name = "yellow_y";
            this.yellow_y.Size = new System.Drawing.Size(50, 20);
            this.yellow_y.TabIndex = 26;
            this.yellow_y.Text = "0.150";
            this.yellow_y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // yellow_lv
            // 
            this.yellow_lv.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.yellow_lv.ForeColor = System.Drawing.Color.Gainsboro;
            this.yellow_lv.Location = new System.Drawing.Point(210, 168);
            this.yellow_lv.Name = "yellow_lv";
            this.yellow_lv.Size = new System.Drawing.Size(50, 20);
            this.yellow_lv.TabIndex = 27;
            this.yellow_lv.Text = "0.150";
            this.yellow_lv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // color_line1
            // 
            this.color_line1.BackColor = System.Drawing.Color.DimGray;
            this.color_line1.Location = new System.Drawing.Point(12, 38);
            this.color_line1.Name = "color_line1";
            this.color_line1.Size = new System.Drawing.Size(250, 1);
            this.color_line1.TabIndex = 54;
            this.color_line1.TabStop = false;
            // 
            // color_line2
            // 
            this.color_line2.BackColor = System.Drawing.Color.DimGray;
            this.color_line2.Location = new System.Drawing.Point(76, 21);
            this.color_line2.Name = "color_line2";
            this.color_line2.Size = new System.Drawing.Size(1, 195);
            this.color_line2.TabIndex = 55;
            this.color_line2.TabStop = false;
            // 
            // white_name
            // 
            this.white_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.white_name.ForeColor = System.Drawing.Color.White;
            this.white_name.Location = new System.Drawing.Point(11, 193);
            this.white_name.Name = "white_name";
            this.white_name.Size = new System.Drawing.Size(65, 20);
            this.white_name.TabIndex = 56;
            this.white_name.Text = "White";
            this.white_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // white_x
            // 
            this.white_x.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.white_x.ForeColor = System.Drawing.Color.Gainsboro;
            this.white_x.Location = new System.Drawing.Point(80, 193);
            this.white_x.Name = "white_x";
            this.white_x.Size = new System.Drawing.Size(50, 20);
            this.white_x.TabIndex = 57;
            this.white_x.Text = "0.150";
            this.white_x.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // white_y
            // 
            this.white_y.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.white_y.ForeColor = System.Drawing.Color.Gainsboro;
            this.white_y.Location = new System.Drawing.Point(140, 193);
            this.white_y.Name = "white_y";
            this.white_y.Size = new System.Drawing.Size(50, 20);
            this.white_y.TabIndex = 58;
            this.white_y.Text = "0.150";
            this.white_y.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // white_lv
            // 
            this.white_lv.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.white_lv.ForeColor = System.Drawing.Color.Gainsboro;
            this.white_lv.Location = new System.Drawing.Point(210, 193);
            this.white_lv.Name = "white_lv";
            this.white_lv.Size = new System.Drawing.Size(50, 20);
            this.white_lv.TabIndex = 59;
            this.white_lv.Text = "0.150";
            this.white_lv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // color_result
            // 
            this.color_result.BackColor = System.Drawing.Color.Transparent;
            this.color_result.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.color_result.Controls.Add(this.white_lv);
            this.color_result.Controls.Add(this.white_y);
            this.color_result.Controls.Add(this.white_x);
            this.color_result.Controls.Add(this.white_name);
            this.color_result.Controls.Add(this.color_line2);
            this.color_result.Controls.Add(this.color_line1);
            this.color_result.Controls.Add(this.yellow_lv);
            this.color_result.Controls.Add(this.yellow_y);
            this.color_result.Controls.Add(this.yellow_x);
            this.color_result.Controls.Add(this.yellow_name);
            this.color_result.Controls.Add(this.magenta_lv);
            this.color_result.Controls.Add(this.magenta_y);
            this.color_result.Controls.Add(this.magenta_x);
            this.color_result.Controls.Add(this.magenta_name);
            this.color_result.Controls.Add(this.cyan_lv);
            this.color_result.Controls.Add(this.cyan_y);
            this.color_result.Controls.Add(this.cyan_x);
            this.color_result.Controls.Add(this.cyan_name);
            this.color_result.Controls.Add(this.blue_lv);
            this.color_result.Controls.Add(this.blue_y);
            this.color_result.Controls.Add(this.blue_x);
            this.color_result.Controls.Add(this.blue_name);
            this.color_result.Controls.Add(this.green_lv);
            this.color_result.Controls.Add(this.green_y);
            this.color_result.Controls.Add(this.green_x);
            this.color_result.Controls.Add(this.green_name);
            this.color_result.Controls.Add(this.lv_name);
            this.color_result.Controls.Add(this.y_name);
            this.color_result.Controls.Add(this.x_name);
            this.color_result.Controls.Add(this.red_name);
            this.color_result.Controls.Add(this.red_lv);
            this.color_result.Controls.Add(this.red_y);
            this.color_result.Controls.Add(this.red_x);
            this.color_result.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.color_result.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.color_result.Location = new System.Drawing.Point(490, 278);
            this.color_result.Name = "color_result";
            this.color_result.Size = new System.Drawing.Size(280, 225);
            this.color_result.TabIndex = 53;
            this.color_result.TabStop = false;
            this.color_result.Text = " Color ";
            this.color_result.UseCompatibleTextRendering = true;
            // 
            // progress
            // 
            this.progress.BackColor = System.Drawing.Color.Transparent;
            this.progress.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.progress.Location = new System.Drawing.Point(489, 540);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(160, 35);
            this.progress.TabIndex = 84;
            this.progress.TabStop = false;
            this.progress.Paint += new System.Windows.Forms.PaintEventHandler(this.progress_Paint);
            // 
            // resultCalib
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.information);
            this.Controls.Add(this.colorTemp_result);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.color_temp);
            this.Controls.Add(this.gamma);
            this.Controls.Add(this.color_space);
            this.Controls.Add(this.save);
            this.Controls.Add(this.totop);
            this.Controls.Add(this.colorBox);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.color_result);
            this.Controls.Add(this.progress);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "resultCalib";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.resultCalib_FormClosing);
            this.Load += new System.EventHandler(this.resultCalib_Load);
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            this.colorTemp_result.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ct_line2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ct_line1)).EndInit();
            this.information.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.info_line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_line1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_line2)).EndInit();
            this.color_result.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox topLine;
        private System.Windows.Forms.PictureBox colorBox;
        private Icon_Library.Switch totop;
        private Icon_Library.Switch save;
        private System.Windows.Forms.RadioButton color_space;
        private System.Windows.Forms.RadioButton gamma;
        private System.Windows.Forms.RadioButton color_temp;
        private System.Windows.Forms.PictureBox help_icon;
        private System.Windows.Forms.Label warning_help;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.GroupBox colorTemp_result;
        private System.Windows.Forms.PictureBox ct_line2;
        private System.Windows.Forms.PictureBox ct_line1;
        private System.Windows.Forms.Label gray_delta;
        private System.Windows.Forms.Label gray_ct;
        private System.Windows.Forms.Label ctgray_name;
        private System.Windows.Forms.Label delta_name;
        private System.Windows.Forms.Label temp_name;
        private System.Windows.Forms.Label ctwhite_name;
        private System.Windows.Forms.Label white_delta;
        private System.Windows.Forms.Label white_ct;
        private System.Windows.Forms.GroupBox information;
        private System.Windows.Forms.Label pm_label;
        private System.Windows.Forms.Label info_pm;
        private System.Windows.Forms.Label red_x;
        private System.Windows.Forms.Label red_y;
        private System.Windows.Forms.Label red_lv;
        private System.Windows.Forms.Label red_name;
        private System.Windows.Forms.Label x_name;
        private System.Windows.Forms.Label y_name;
        private System.Windows.Forms.Label lv_name;
        private System.Windows.Forms.Label green_name;
        private System.Windows.Forms.Label green_x;
        private System.Windows.Forms.Label green_y;
        private System.Windows.Forms.Label green_lv;
        private System.Windows.Forms.Label blue_name;
        private System.Windows.Forms.Label blue_x;
        private System.Windows.Forms.Label blue_y;
        private System.Windows.Forms.Label blue_lv;
        private System.Windows.Forms.Label cyan_name;
        private System.Windows.Forms.Label cyan_x;
        private System.Windows.Forms.Label cyan_y;
        private System.Windows.Forms.Label cyan_lv;
        private System.Windows.Forms.Label magenta_name;
        private System.Windows.Forms.Label magenta_x;
        private System.Windows.Forms.Label magenta_y;
        private System.Windows.Forms.Label magenta_lv;
        private System.Windows.Forms.Label yellow_name;
        private System.Windows.Forms.Label yellow_x;
        private System.Windows.Forms.Label yellow_y;
        private System.Windows.Forms.Label yellow_lv;
        private System.Windows.Forms.PictureBox color_line1;
        private System.Windows.Forms.PictureBox color_line2;
        private System.Windows.Forms.Label white_name;
        private System.Windows.Forms.Label white_x;
        private System.Windows.Forms.Label white_y;
        private System.Windows.Forms.Label white_lv;
        private System.Windows.Forms.GroupBox color_result;
        private System.Windows.Forms.PictureBox info_line;
        private System.Windows.Forms.Label sensor_label;
        private System.Windows.Forms.Label sensor_name;
        private System.Windows.Forms.PictureBox progress;
    }
}
