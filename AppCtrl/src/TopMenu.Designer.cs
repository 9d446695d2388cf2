namespace AppCtrl {
    partial class TopMenu {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopMenu));
            this.icon1_ref = new System.Windows.Forms.PictureBox();
            this.icon2_ref = new System.Windows.Forms.PictureBox();
            this.icon3_ref = new System.Windows.Forms.PictureBox();
            this.icon4_ref = new System.Windows.Forms.PictureBox();
            this.icon5_ref = new System.Windows.Forms.PictureBox();
            this.icon1_name = new System.Windows.Forms.Label();
            this.icon2_name = new System.Windows.Forms.Label();
            this.icon3_name = new System.Windows.Forms.Label();
            this.icon4_name = new System.Windows.Forms.Label();
            this.icon5_name = new System.Windows.Forms.Label();
            this.icon5 = new Icon_Library.Icon5();
            this.icon4 = new Icon_Library.Icon4();
            this.icon3 = new Icon_Library.Icon3();
            this.icon2 = new Icon_Library.Icon2();
            this.icon1 = new Icon_Library.Icon1();
            this.D_ILA = new System.Windows.Forms.PictureBox();
            this.btn1_name = new System.Windows.Forms.Label();
            this.warning_help = new System.Windows.Forms.Label();
            this.button1 = new Icon_Library.Switch();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.soft_ver_name = new System.Windows.Forms.PictureBox();
            this.rights_name = new System.Windows.Forms.PictureBox();
            this.icon7 = new Icon_Library.Icon7();
            this.icon7_name = new System.Windows.Forms.Label();
            this.icon7_ref = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.icon1_ref)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon2_ref)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon3_ref)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon4_ref)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon5_ref)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.D_ILA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.soft_ver_name)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rights_name)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon7_ref)).BeginInit();
            this.SuspendLayout();
            // 
            // icon1_ref
            // 
            this.icon1_ref.BackColor = System.Drawing.Color.Transparent;
            this.icon1_ref.BackgroundImage = global::AppCtrl.Properties.Resources.icon1_a_ref;
            this.icon1_ref.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon1_ref.Location = new System.Drawing.Point(110, 400);
            this.icon1_ref.Name = "icon1_ref";
            this.icon1_ref.Size = new System.Drawing.Size(80, 80);
            this.icon1_ref.TabIndex = 9;
            this.icon1_ref.TabStop = false;
            // 
            // icon2_ref
            // 
            this.icon2_ref.BackColor = System.Drawing.Color.Transparent;
            this.icon2_ref.BackgroundImage = global::AppCtrl.Properties.Resources.icon2_a_ref;
            this.icon2_ref.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon2_ref.Location = new System.Drawing.Point(210, 400);
            this.icon2_ref.Name = "icon2_ref";
            this.icon2_ref.Size = new System.Drawing.Size(80, 80);
            this.icon2_ref.TabIndex = 10;
            this.icon2_ref.TabStop = false;
            // 
            // icon3_ref
            // 
            this.icon3_ref.BackColor = System.Drawing.Color.Transparent;
            this.icon3_ref.BackgroundImage = global::AppCtrl.Properties.Resources.icon3_a_ref;
            this.icon3_ref.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon3_ref.Location = new System.Drawing.Point(410, 400);
            this.icon3_ref.Name = "icon3_ref";
            this.icon3_ref.Size = new System.Drawing.Size(80, 80);
            this.icon3_ref.TabIndex = 11;
            this.icon3_ref.TabStop = false;
            // 
            // icon4_ref
            // 
            this.icon4_ref.BackColor = System.Drawing.Color.Transparent;
            this.icon4_ref.BackgroundImage = global::AppCtrl.Properties.Resources.icon4_a_ref;
            this.icon4_ref.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon4_ref.Location = new System.Drawing.Point(510, 400);
            this.icon4_ref.Name = "icon4_ref";
            this.icon4_ref.Size = new System.Drawing.Size(80, 80);
            this.icon4_ref.TabIndex = 12;
            this.icon4_ref.TabStop = false;
            // 
            // icon5_ref
            // 
            this.icon5_ref.BackColor = System.Drawing.Color.Transparent;
            this.icon5_ref.BackgroundImage = global::AppCtrl.Properties.Resources.icon5_a_ref;
            this.icon5_ref.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon5_ref.Location = new System.Drawing.Point(610, 400);
            this.icon5_ref.Name = "icon5_ref";
            this.icon5_ref.Size = new System.Drawing.Size(80, 80);
            this.icon5_ref.TabIndex = 13;
            this.icon5_ref.TabStop = false;
            // 
            // icon1_name
            // 
            this.icon1_name.BackColor = System.Drawing.Color.Transparent;
            this.icon1_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.icon1_name.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.icon1_name.Location = new System.Drawing.Point(100, 290);
            this.icon1_name.Name = "icon1_name";
            this.icon1_name.Size = new System.Drawing.Size(104, 25);
            this.icon1_name.TabIndex = 15;
            this.icon1_name.Text = "Calibration";
            this.icon1_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.icon1_name.Visible = false;
            // 
            // icon2_name
            // 
            this.icon2_name.BackColor = System.Drawing.Color.Transparent;
            this.icon2_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.icon2_name.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.icon2_name.Location = new System.Drawing.Point(210, 290);
            this.icon2_name.Name = "icon2_name";
            this.icon2_name.Size = new System.Drawing.Size(80, 25);
            this.icon2_name.TabIndex = 16;
            this.icon2_name.Text = "Create";
            this.icon2_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.icon2_name.Visible = false;
            // 
            // icon3_name
            // 
            this.icon3_name.BackColor = System.Drawing.Color.Transparent;
            this.icon3_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.icon3_name.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.icon3_name.Location = new System.Drawing.Point(330, 290);
            this.icon3_name.Name = "icon3_name";
            this.icon3_name.Size = new System.Drawing.Size(240, 25);
            this.icon3_name.TabIndex = 17;
            this.icon3_name.Text = "Import / Export";
            this.icon3_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.icon3_name.Visible = false;
            // 
            // icon4_name
            // 
            this.icon4_name.BackColor = System.Drawing.Color.Transparent;
            this.icon4_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.icon4_name.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.icon4_name.Location = new System.Drawing.Point(471, 290);
            this.icon4_name.Name = "icon4_name";
            this.icon4_name.Size = new System.Drawing.Size(165, 25);
            this.icon4_name.TabIndex = 18;
            this.icon4_name.Text = "Environment Setting";
            this.icon4_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.icon4_name.Visible = false;
            // 
            // icon5_name
            // 
            this.icon5_name.BackColor = System.Drawing.Color.Transparent;
            this.icon5_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.icon5_name.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.icon5_name.Location = new System.Drawing.Point(610, 290);
            this.icon5_name.Name = "icon5_name";
            this.icon5_name.Size = new System.Drawing.Size(80, 25);
            this.icon5_name.TabIndex = 19;
            this.icon5_name.Text = "Setting";
            this.icon5_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.icon5_name.Visible = false;
            // 
            // icon5
            // 
            this.icon5.BackColor = System.Drawing.Color.Transparent;
            this.icon5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("icon5.BackgroundImage")));
            this.icon5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.icon5.Location = new System.Drawing.Point(610, 320);
            this.icon5.Name = "icon5";
            this.icon5.Size = new System.Drawing.Size(80, 80);
            this.icon5.TabIndex = 4;
            this.icon5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.icon5_MouseDown);
            this.icon5.MouseEnter += new System.EventHandler(this.icon5_MouseEnter);
            this.icon5.MouseLeave += new System.EventHandler(this.icon5_MouseLeave);
            this.icon5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.icon5_MouseMove);
            this.icon5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.icon5_MouseUp);
            // 
            // icon4
            // 
            this.icon4.BackColor = System.Drawing.Color.Transparent;
            this.icon4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("icon4.BackgroundImage")));
            this.icon4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.icon4.Location = new System.Drawing.Point(510, 320);
            this.icon4.Name = "icon4";
            this.icon4.Size = new System.Drawing.Size(80, 80);
            this.icon4.TabIndex = 3;
            this.icon4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.icon4_MouseDown);
            this.icon4.MouseEnter += new System.EventHandler(this.icon4_MouseEnter);
            this.icon4.MouseLeave += new System.EventHandler(this.icon4_MouseLeave);
            this.icon4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.icon4_MouseMove);
            this.icon4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.icon4_MouseUp);
            // 
            // icon3
            // 
            this.icon3.BackColor = System.Drawing.Color.Transparent;
            this.icon3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("icon3.BackgroundImage")));
            this.icon3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.icon3.Location = new System.Drawing.Point(410, 320);
            this.icon3.Name = "icon3";
            this.icon3.Size = new System.Drawing.Size(80, 80);
            this.icon3.TabIndex = 2;
            this.icon3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.icon3_MouseDown);
            this.icon3.MouseEnter += new System.EventHandler(this.icon3_MouseEnter);
            this.icon3.MouseLeave += new System.EventHandler(this.icon3_MouseLeave);
            this.icon3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.icon3_MouseMove);
            this.icon3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.icon3_MouseUp);
            // 
            // icon2
            // 
            this.icon2.BackColor = System.Drawing.Color.Transparent;
            this.icon2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("icon2.BackgroundImage")));
            this.icon2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.icon2.Location = new System.Drawing.Point(210, 320);
            this.icon2.Name = "icon2";
            this.icon2.Size = new System.Drawing.Size(80, 80);
            this.icon2.TabIndex = 1;
            this.icon2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.icon2_MouseDown);
            this.icon2.MouseEnter += new System.EventHandler(this.icon2_MouseEnter);
            this.icon2.MouseLeave += new System.EventHandler(this.icon2_MouseLeave);
            this.icon2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.icon2_MouseMove);
            this.icon2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.icon2_MouseUp);
            // 
            // icon1
            // 
            this.icon1.BackColor = System.Drawing.Color.Transparent;
            this.icon1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("icon1.BackgroundImage")));
            this.icon1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.icon1.Location = new System.Drawing.Point(110, 320);
            this.icon1.Name = "icon1";
            this.icon1.Size = new System.Drawing.Size(80, 80);
            this.icon1.TabIndex = 0;
            this.icon1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.icon1_MouseDown);
            this.icon1.MouseEnter += new System.EventHandler(this.icon1_MouseEnter);
            this.icon1.MouseLeave += new System.EventHandler(this.icon1_MouseLeave);
            this.icon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.icon1_MouseMove);
            this.icon1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.icon1_MouseUp);
            // 
            // D_ILA
            // 
            this.D_ILA.BackColor = System.Drawing.Color.Transparent;
            this.D_ILA.BackgroundImage = global::AppCtrl.Properties.Resources.Logo_a;
            this.D_ILA.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.D_ILA.Location = new System.Drawing.Point(295, 35);
            this.D_ILA.Name = "D_ILA";
            this.D_ILA.Size = new System.Drawing.Size(210, 60);
            this.D_ILA.TabIndex = 20;
            this.D_ILA.TabStop = false;
            // 
            // btn1_name
            // 
            this.btn1_name.BackColor = System.Drawing.Color.Transparent;
            this.btn1_name.Font = new System.Drawing.Font("メイリオ", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn1_name.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btn1_name.Location = new System.Drawing.Point(28, 511);
            this.btn1_name.Name = "btn1_name";
            this.btn1_name.Size = new System.Drawing.Size(80, 25);
            this.btn1_name.TabIndex = 21;
            this.btn1_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn1_name.Visible = false;
            // 
            // warning_help
            // 
            this.warning_help.AutoSize = true;
            this.warning_help.BackColor = System.Drawing.Color.Transparent;
            this.warning_help.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.warning_help.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.warning_help.Location = new System.Drawing.Point(185, 551);
            this.warning_help.Name = "warning_help";
            this.warning_help.Size = new System.Drawing.Size(79, 14);
            this.warning_help.TabIndex = 22;
            this.warning_help.Text = "help_warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.Language = Icon_Library.Switch.LANG.ENG;
            this.button1.Location = new System.Drawing.Point(32, 540);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(57, 35);
            this.button1.SwitchType = Icon_Library.Switch.IconType.BTN_LEFT1;
            this.button1.TabIndex = 23;
            this.button1.MouseEnter += new System.EventHandler(this.button1_MouseEnter);
            this.button1.MouseLeave += new System.EventHandler(this.button1_MouseLeave);
            this.button1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button1_MouseUp);
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 24;
            this.help_icon.TabStop = false;
            this.help_icon.Visible = false;
            // 
            // soft_ver_name
            // 
            this.soft_ver_name.BackColor = System.Drawing.Color.Transparent;
            this.soft_ver_name.Location = new System.Drawing.Point(225, 120);
            this.soft_ver_name.Name = "soft_ver_name";
            this.soft_ver_name.Size = new System.Drawing.Size(360, 25);
            this.soft_ver_name.TabIndex = 25;
            this.soft_ver_name.TabStop = false;
            this.soft_ver_name.Paint += new System.Windows.Forms.PaintEventHandler(this.soft_ver_name_Paint);
            // 
            // rights_name
            // 
            this.rights_name.BackColor = System.Drawing.Color.Transparent;
            this.rights_name.Location = new System.Drawing.Point(240, 578);
            this.rights_name.Name = "rights_name";
            this.rights_name.Size = new System.Drawing.Size(320, 15);
            this.rights_name.TabIndex = 26;
            this.rights_name.TabStop = false;
            this.rights_name.Paint += new System.Windows.Forms.PaintEventHandler(this.rights_name_Paint);
            // 
            // icon7
            // 
            this.icon7.BackColor = System.Drawing.Color.Transparent;
            this.icon7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("icon7.BackgroundImage")));
            this.icon7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.icon7.Location = new System.Drawing.Point(310, 320);
            this.icon7.Name = "icon7";
            this.icon7.Size = new System.Drawing.Size(80, 80);
            this.icon7.TabIndex = 5;
            this.icon7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.icon7_MouseDown);
            this.icon7.MouseEnter += new System.EventHandler(this.icon7_MouseEnter);
            this.icon7.MouseLeave += new System.EventHandler(this.icon7_MouseLeave);
            this.icon7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.icon7_MouseMove);
            this.icon7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.icon7_MouseUp);
            // 
            // icon7_name
            // 
            this.icon7_name.BackColor = System.Drawing.Color.Transparent;
            this.icon7_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.icon7_name.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.icon7_name.Location = new System.Drawing.Point(270, 290);
            this.icon7_name.Name = "icon7_name";
            this.icon7_name.Size = new System.Drawing.Size(165, 25);
            this.icon7_name.TabIndex = 27;
            this.icon7_name.Text = "Gamma";
            this.icon7_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.icon7_name.Visible = false;
            // 
            // icon7_ref
            // 
            this.icon7_ref.BackColor = System.Drawing.Color.Transparent;
            this.icon7_ref.BackgroundImage = global::AppCtrl.Properties.Resources.icon7_a_ref;
            this.icon7_ref.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.icon7_ref.Location = new System.Drawing.Point(310, 400);
            this.icon7_ref.Name = "icon7_ref";
            this.icon7_ref.Size = new System.Drawing.Size(80, 80);
            this.icon7_ref.TabIndex = 28;
            this.icon7_ref.TabStop = false;
            // 
            // TopMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back_floor;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.icon7_ref);
            this.Controls.Add(this.icon7_name);
            this.Controls.Add(this.icon7);
            this.Controls.Add(this.rights_name);
            this.Controls.Add(this.soft_ver_name);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.btn1_name);
            this.Controls.Add(this.D_ILA);
            this.Controls.Add(this.icon5_name);
            this.Controls.Add(this.icon4_name);
            this.Controls.Add(this.icon3_name);
            this.Controls.Add(this.icon2_name);
            this.Controls.Add(this.icon1_name);
            this.Controls.Add(this.icon5_ref);
            this.Controls.Add(this.icon4_ref);
            this.Controls.Add(this.icon3_ref);
            this.Controls.Add(this.icon2_ref);
            this.Controls.Add(this.icon1_ref);
            this.Controls.Add(this.icon5);
            this.Controls.Add(this.icon4);
            this.Controls.Add(this.icon3);
            this.Controls.Add(this.icon2);
            this.Controls.Add(this.icon1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TopMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TopMenu_FormClosing);
            this.Load += new System.EventHandler(this.TopMenu_Load);
            this.VisibleChanged += new System.EventHandler(this.TopMenu_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.icon1_ref)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon2_ref)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon3_ref)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon4_ref)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon5_ref)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.D_ILA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.soft_ver_name)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rights_name)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon7_ref)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Icon_Library.Icon1 icon1;
        private Icon_Library.Icon2 icon2;
        private Icon_Library.Icon3 icon3;
        private Icon_Library.Icon4 icon4;
        private Icon_Library.Icon5 icon5;
        private System.Windows.Forms.PictureBox icon1_ref;
        private System.Windows.Forms.PictureBox icon2_ref;
        private System.Windows.Forms.PictureBox icon3_ref;
        private System.Windows.Forms.PictureBox icon4_ref;
        private System.Windows.Forms.PictureBox icon5_ref;
        private System.Windows.Forms.Label icon1_name;
        private System.Windows.Forms.Label icon2_name;
        private System.Windows.Forms.Label icon3_name;
        private System.Windows.Forms.Label icon4_name;
        private System.Windows.Forms.Label icon5_name;
        private System.Windows.Forms.PictureBox D_ILA;
        private System.Windows.Forms.Label btn1_name;
        private System.Windows.Forms.Label warning_help;
        private Icon_Library.Switch button1;
        private System.Windows.Forms.PictureBox help_icon;
        private System.Windows.Forms.PictureBox soft_ver_name;
        private System.Windows.Forms.PictureBox rights_name;
        private Icon_Library.Icon7 icon7;
        private System.Windows.Forms.Label icon7_name;
        private System.Windows.Forms.PictureBox icon7_ref;
    }
}
