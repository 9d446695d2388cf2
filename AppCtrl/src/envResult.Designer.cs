using System;
using System.Windows.Forms;

namespace AppCtrl
{
  public class envResult : System.Windows.Forms.Form
  {
    /// <summary>
    /// 必要なデザイナー変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナーで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(envResult));
        this.Title = new System.Windows.Forms.Label();
        this.topLine = new System.Windows.Forms.PictureBox();
        this.Wizard = new System.Windows.Forms.Label();
        this.totop = new Icon_Library.Switch();
        this.help_icon = new System.Windows.Forms.PictureBox();
        this.warning_help = new System.Windows.Forms.Label();
        this.OK_CANCEL = new Icon_Library.Switch();
        this.env_flare_name = new System.Windows.Forms.Label();
        this.pt_offset_name = new System.Windows.Forms.Label();
        this.dl_offset_name = new System.Windows.Forms.Label();
        this.bl_offset_name = new System.Windows.Forms.Label();
        this.color_offset_name = new System.Windows.Forms.Label();
        this.sldr_darkLevel = new Icon_Library.Menu_slider();
        this.sldr_brightLevel = new Icon_Library.Menu_slider();
        this.sldr_color = new Icon_Library.Menu_slider();
        this.sldr_pictureToneW = new Icon_Library.Menu_slider();
        this.pictureMode = new Icon_Library.Menu_text();
        this.offset_pt = new System.Windows.Forms.Label();
        this.offset_dl = new System.Windows.Forms.Label();
        this.offset_bl = new System.Windows.Forms.Label();
        this.offset_cl = new System.Windows.Forms.Label();
        this.flare_level = new System.Windows.Forms.Label();
        this.er_line2 = new System.Windows.Forms.PictureBox();
        this.offset_name = new System.Windows.Forms.Label();
        this.menuList = new System.Windows.Forms.ListBox();
        this.loading_label = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.er_line2)).BeginInit();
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
        this.Title.TabIndex = 16;
        this.Title.Text = "Title";
        this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // topLine
        // 
        this.topLine.BackColor = System.Drawing.Color.LightGray;
        this.topLine.Location = new System.Drawing.Point(0, 60);
        this.topLine.Name = "topLine";
        this.topLine.Size = new System.Drawing.Size(800, 1);
        this.topLine.TabIndex = 17;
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
        this.Wizard.TabIndex = 18;
        this.Wizard.Text = "Wizard";
        // 
        // totop
        // 
        this.totop.BackColor = System.Drawing.Color.Transparent;
        this.totop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("totop.BackgroundImage")));
        this.totop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.totop.Cursor = System.Windows.Forms.Cursors.Hand;
        this.totop.Language = Icon_Library.Switch.LanguageType.Japanese;
        this.totop.Location = new System.Drawing.Point(32, 540);
        this.totop.Name = "totop";
        this.totop.Size = new System.Drawing.Size(57, 35);
        this.totop.SwitchType = Icon_Library.Switch.SwitchName.back_menu;
        this.totop.TabIndex = 64;
        this.totop.TabStop = false;
        this.totop.MouseEnter += new System.EventHandler(this.totop_MouseEnter);
        this.totop.MouseLeave += new System.EventHandler(this.totop_MouseLeave);
        this.totop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.totop_MouseUp);
        // 
        // help_icon
        // 
        this.help_icon.BackColor = System.Drawing.Color.Transparent;
        this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
        this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.help_icon.Location = new System.Drawing.Point(147, 544);
        this.help_icon.Name = "help_icon";
        this.help_icon.Size = new System.Drawing.Size(30, 30);
        this.help_icon.TabIndex = 65;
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
        this.warning_help.TabIndex = 66;
        this.warning_help.Text = "help & warning";
        this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.warning_help.Visible = false;
        // 
        // OK_CANCEL
        // 
        this.OK_CANCEL.BackColor = System.Drawing.Color.Transparent;
        this.OK_CANCEL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OK_CANCEL.BackgroundImage")));
        this.OK_CANCEL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.OK_CANCEL.Cursor = System.Windows.Forms.Cursors.Hand;
        this.OK_CANCEL.Language = Icon_Library.Switch.LanguageType.Japanese;
        this.OK_CANCEL.Location = new System.Drawing.Point(657, 540);
        this.OK_CANCEL.Name = "OK_CANCEL";
        this.OK_CANCEL.Size = new System.Drawing.Size(113, 35);
        this.OK_CANCEL.SwitchType = Icon_Library.Switch.SwitchName.OK_Cancel;
        this.OK_CANCEL.TabIndex = 67;
        this.OK_CANCEL.MouseEnter += new System.EventHandler(this.OK_CANCEL_MouseEnter);
        this.OK_CANCEL.MouseLeave += new System.EventHandler(this.OK_CANCEL_MouseLeave);
        this.OK_CANCEL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OK_CANCEL_MouseUp);
        // 
        // env_flare_name
        // 
        this.env_flare_name.BackColor = System.Drawing.Color.Transparent;
        this.env_flare_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.env_flare_name.ForeColor = System.Drawing.Color.Silver;
        this.env_flare_name.Location = new System.Drawing.Point(53, 167);
        this.env_flare_name.Name = "env_flare_name";
        this.env_flare_name.Size = new System.Drawing.Size(226, 23);
        this.env_flare_name.TabIndex = 68;
        this.env_flare_name.Text = "環境光 (フレア) レベル";
        this.env_flare_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // pt_offset_name
        // 
        this.pt_offset_name.BackColor = System.Drawing.Color.Transparent;
        this.pt_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.pt_offset_name.ForeColor = System.Drawing.Color.Silver;
        this.pt_offset_name.Location = new System.Drawing.Point(32, 300);
        this.pt_offset_name.Name = "pt_offset_name";
        this.pt_offset_name.Size = new System.Drawing.Size(231, 23);
        this.pt_offset_name.TabIndex = 69;
        this.pt_offset_name.Text = "Picture Tone -W";
        this.pt_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // dl_offset_name
        // 
        this.dl_offset_name.BackColor = System.Drawing.Color.Transparent;
        this.dl_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.dl_offset_name.ForeColor = System.Drawing.Color.Silver;
        this.dl_offset_name.Location = new System.Drawing.Point(32, 350);
        this.dl_offset_name.Name = "dl_offset_name";
        this.dl_offset_name.Size = new System.Drawing.Size(231, 23);
        this.dl_offset_name.TabIndex = 70;
        this.dl_offset_name.Text = "Dark Level ";
        this.dl_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // bl_offset_name
        // 
        this.bl_offset_name.BackColor = System.Drawing.Color.Transparent;
        this.bl_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.bl_offset_name.ForeColor = System.Drawing.Color.Silver;
        this.bl_offset_name.Location = new System.Drawing.Point(32, 400);
        this.bl_offset_name.Name = "bl_offset_name";
        this.bl_offset_name.Size = new System.Drawing.Size(231, 23);
        this.bl_offset_name.TabIndex = 71;
        this.bl_offset_name.Text = "Bright Level ";
        this.bl_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // color_offset_name
        // 
        this.color_offset_name.BackColor = System.Drawing.Color.Transparent;
        this.color_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.color_offset_name.ForeColor = System.Drawing.Color.Silver;
        this.color_offset_name.Location = new System.Drawing.Point(32, 450);
        this.color_offset_name.Name = "color_offset_name";
        this.color_offset_name.Size = new System.Drawing.Size(231, 23);
        this.color_offset_name.TabIndex = 72;
        this.color_offset_name.Text = "Color";
        this.color_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // sldr_darkLevel
        // 
        this.sldr_darkLevel.BackColor = System.Drawing.Color.Transparent;
        this.sldr_darkLevel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_darkLevel.BackgroundImage")));
        this.sldr_darkLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.sldr_darkLevel.Enabled = false;
        this.sldr_darkLevel.Location = new System.Drawing.Point(439, 350);
        this.sldr_darkLevel.MenuType = Icon_Library.Menu_slider.MenuName.DarkLevel;
        this.sldr_darkLevel.Name = "sldr_darkLevel";
        this.sldr_darkLevel.selectIndex = 0;
        this.sldr_darkLevel.Size = new System.Drawing.Size(320, 25);
        this.sldr_darkLevel.sliderNum = 0;
        this.sldr_darkLevel.TabIndex = 73;
        // 
        // sldr_brightLevel
        // 
        this.sldr_brightLevel.BackColor = System.Drawing.Color.Transparent;
        this.sldr_brightLevel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_brightLevel.BackgroundImage")));
        this.sldr_brightLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.sldr_brightLevel.Enabled = false;
        this.sldr_brightLevel.Location = new System.Drawing.Point(439, 400);
        this.sldr_brightLevel.MenuType = Icon_Library.Menu_slider.MenuName.BrightLevel;
        this.sldr_brightLevel.Name = "sldr_brightLevel";
        this.sldr_brightLevel.selectIndex = 0;
        this.sldr_brightLevel.Size = new System.Drawing.Size(320, 25);
        this.sldr_brightLevel.sliderNum = 0;
        this.sldr_brightLevel.TabIndex = 74;
        // 
        // sldr_color
        // 
        this.sldr_color.BackColor = System.Drawing.Color.Transparent;
        this.sldr_color.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_color.BackgroundImage")));
        this.sldr_color.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.sldr_color.Enabled = false;
        this.sldr_color.Location = new System.Drawing.Point(439, 450);
        this.sldr_color.MenuType = Icon_Library.Menu_slider.MenuName.Color;
        this.sldr_color.Name = "sldr_color";
        this.sldr_color.selectIndex = 0;
        this.sldr_color.Size = new System.Drawing.Size(320, 25);
        this.sldr_color.sliderNum = 0;
        this.sldr_color.TabIndex = 75;
        // 
        // sldr_pictureToneW
        // 
        this.sldr_pictureToneW.BackColor = System.Drawing.Color.Transparent;
        this.sldr_pictureToneW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_pictureToneW.BackgroundImage")));
        this.sldr_pictureToneW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.sldr_pictureToneW.Enabled = false;
        this.sldr_pictureToneW.Location = new System.Drawing.Point(439, 300);
        this.sldr_pictureToneW.MenuType = Icon_Library.Menu_slider.MenuName.PictureTone_W;
        this.sldr_pictureToneW.Name = "sldr_pictureToneW";
        this.sldr_pictureToneW.selectIndex = 0;
        this.sldr_pictureToneW.Size = new System.Drawing.Size(320, 25);
        this.sldr_pictureToneW.sliderNum = 0;
        this.sldr_pictureToneW.TabIndex = 76;
        // 
        // pictureMode
        // 
        this.pictureMode.BackColor = System.Drawing.Color.Transparent;
        this.pictureMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureMode.BackgroundImage")));
        this.pictureMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.pictureMode.Location = new System.Drawing.Point(439, 236);
        this.pictureMode.MenuType = Icon_Library.Menu_text.MenuName.PictureMode;
        this.pictureMode.Name = "pictureMode";
        this.pictureMode.selectIndex = 0;
        this.pictureMode.Size = new System.Drawing.Size(320, 25);
        this.pictureMode.TabIndex = 77;
        this.pictureMode.textBase_DClk += new System.EventHandler(this.pictureMode_textBase_DClk);
        this.pictureMode.WindowText = null;
        // 
        // offset_pt
        // 
        this.offset_pt.BackColor = System.Drawing.Color.Transparent;
        this.offset_pt.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.offset_pt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
        this.offset_pt.Location = new System.Drawing.Point(269, 300);
        this.offset_pt.Name = "offset_pt";
        this.offset_pt.Size = new System.Drawing.Size(76, 23);
        this.offset_pt.TabIndex = 78;
        this.offset_pt.Text = " + 3";
        this.offset_pt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // offset_dl
        // 
        this.offset_dl.BackColor = System.Drawing.Color.Transparent;
        this.offset_dl.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.offset_dl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
        this.offset_dl.Location = new System.Drawing.Point(269, 350);
        this.offset_dl.Name = "offset_dl";
        this.offset_dl.Size = new System.Drawing.Size(76, 23);
        this.offset_dl.TabIndex = 79;
        this.offset_dl.Text = " + 3";
        this.offset_dl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // offset_bl
        // 
        this.offset_bl.BackColor = System.Drawing.Color.Transparent;
        this.offset_bl.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.offset_bl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
        this.offset_bl.Location = new System.Drawing.Point(269, 400);
        this.offset_bl.Name = "offset_bl";
        this.offset_bl.Size = new System.Drawing.Size(76, 23);
        this.offset_bl.TabIndex = 80;
        this.offset_bl.Text = " + 3";
        this.offset_bl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // offset_cl
        // 
        this.offset_cl.BackColor = System.Drawing.Color.Transparent;
        this.offset_cl.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.offset_cl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
        this.offset_cl.Location = new System.Drawing.Point(269, 450);
        this.offset_cl.Name = "offset_cl";
        this.offset_cl.Size = new System.Drawing.Size(76, 23);
        this.offset_cl.TabIndex = 81;
        this.offset_cl.Text = " + 3";
        this.offset_cl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // flare_level
        // 
        this.flare_level.BackColor = System.Drawing.Color.Transparent;
        this.flare_level.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.flare_level.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.flare_level.Location = new System.Drawing.Point(274, 159);
        this.flare_level.Name = "flare_level";
        this.flare_level.Size = new System.Drawing.Size(117, 36);
        this.flare_level.TabIndex = 82;
        this.flare_level.Text = "0.67%";
        this.flare_level.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // er_line2
        // 
        this.er_line2.BackColor = System.Drawing.Color.Gray;
        this.er_line2.Location = new System.Drawing.Point(32, 205);
        this.er_line2.Name = "er_line2";
        this.er_line2.Size = new System.Drawing.Size(736, 1);
        this.er_line2.TabIndex = 83;
        this.er_line2.TabStop = false;
        // 
        // offset_name
        // 
        this.offset_name.BackColor = System.Drawing.Color.Transparent;
        this.offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.offset_name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.offset_name.Location = new System.Drawing.Point(294, 263);
        this.offset_name.Name = "offset_name";
        this.offset_name.Size = new System.Drawing.Size(74, 23);
        this.offset_name.TabIndex = 84;
        this.offset_name.Text = "オフセット";
        this.offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // menuList
        // 
        this.menuList.BackColor = System.Drawing.Color.Black;
        this.menuList.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.menuList.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.menuList.ForeColor = System.Drawing.Color.DeepSkyBlue;
        this.menuList.FormattingEnabled = true;
        this.menuList.ItemHeight = 15;
        this.menuList.Items.AddRange(new object[] {
            "list"});
        this.menuList.Location = new System.Drawing.Point(690, 250);
        this.menuList.Name = "menuList";
        this.menuList.Size = new System.Drawing.Size(78, 30);
        this.menuList.TabIndex = 91;
        this.menuList.Visible = false;
        this.menuList.SelectedIndexChanged += new System.EventHandler(this.menuList_SelectedIndexChanged);
        // 
        // loading_label
        // 
        this.loading_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.loading_label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.loading_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.loading_label.Location = new System.Drawing.Point(310, 350);
        this.loading_label.Name = "loading_label";
        this.loading_label.Size = new System.Drawing.Size(180, 50);
        this.loading_label.TabIndex = 92;
        this.loading_label.Text = "Loading . . .";
        this.loading_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.loading_label.Visible = false;
        // 
        // envResult
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.Black;
        this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
        this.ClientSize = new System.Drawing.Size(800, 600);
        this.ControlBox = false;
        this.Controls.Add(this.loading_label);
        this.Controls.Add(this.menuList);
        this.Controls.Add(this.offset_name);
        this.Controls.Add(this.er_line2);
        this.Controls.Add(this.flare_level);
        this.Controls.Add(this.offset_cl);
        this.Controls.Add(this.offset_bl);
        this.Controls.Add(this.offset_dl);
        this.Controls.Add(this.offset_pt);
        this.Controls.Add(this.pictureMode);
        this.Controls.Add(this.sldr_pictureToneW);
        this.Controls.Add(this.sldr_color);
        this.Controls.Add(this.sldr_brightLevel);
        this.Controls.Add(this.sldr_darkLevel);
        this.Controls.Add(this.color_offset_name);
        this.Controls.Add(this.bl_offset_name);
        this.Controls.Add(this.dl_offset_name);
        this.Controls.Add(this.pt_offset_name);
        this.Controls.Add(this.env_flare_name);
        this.Controls.Add(this.OK_CANCEL);
        this.Controls.Add(this.warning_help);
        this.Controls.Add(this.help_icon);
        this.Controls.Add(this.totop);
        this.Controls.Add(this.Wizard);
        this.Controls.Add(this.topLine);
        this.Controls.Add(this.Title);
        this.DoubleBuffered = true;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "envResult";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Projector Calibration Software";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.envResult_FormClosing);
        this.Load += new System.EventHandler(this.envResult_Load);
        ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.er_line2)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.PictureBox topLine;
        private System.Windows.Forms.Label Wizard;
        private Icon_Library.Switch totop;
        private System.Windows.Forms.PictureBox help_icon;
        private System.Windows.Forms.Label warning_help;
        private Icon_Library.Switch OK_CANCEL;
        private System.Windows.Forms.Label env_flare_name;
        private System.Windows.Forms.Label pt_offset_name;
        private System.Windows.Forms.Label dl_offset_name;
        private System.Windows.Forms.Label bl_offset_name;
        private System.Windows.Forms.Label color_offset_name;
        private Icon_Library.Menu_slider sldr_darkLevel;
        private Icon_Library.Menu_slider sldr_brightLevel;
        private Icon_Library.Menu_slider sldr_color;
        private Icon_Library.Menu_slider sldr_pictureToneW;
        private Icon_Library.Menu_text pictureMode;
        private System.Windows.Forms.Label offset_pt;
        private System.Windows.Forms.Label offset_dl;
        private System.Windows.Forms.Label offset_bl;
        private System.Windows.Forms.Label offset_cl;
        private System.Windows.Forms.Label flare_level;
        private System.Windows.Forms.PictureBox er_line2;
        private System.Windows.Forms.Label offset_name;
        private System.Windows.Forms.ListBox menuList;
        private System.Windows.Forms.Label loading_label;

        private byte[] param00 = { 0x30, 0x30 };
        private byte[] param01 = { 0x30, 0x31 };
        private byte[] param02 = { 0x30, 0x32 };
        private byte[] param03 = { 0x30, 0x33 };
        private byte[] param04 = { 0x30, 0x34 };
        private byte[] param05 = { 0x30, 0x35 };
        private byte[] param06 = { 0x30, 0x36 };
        private byte[] param07 = { 0x30, 0x37 };
        private byte[] param08 = { 0x30, 0x38 };
        private byte[] param09 = { 0x30, 0x39 };
        private byte[] param0A = { 0x30, 0x41 };
        private byte[] param0B = { 0x30, 0x42 };
        private byte[] param0C = { 0x30, 0x43 };
        private byte[] param0D = { 0x30, 0x44 };
        private byte[] param0E = { 0x30, 0x45 };
        private byte[] param0F = { 0x30, 0x46 };
        private byte[] param10 = { 0x31, 0x30 };
        private byte[] param11 = { 0x31, 0x31 };
        private byte[] param12 = { 0x31, 0x32 };
        private byte[] param13 = { 0x31, 0x33 };
        private byte[] param14 = { 0x31, 0x34 };
        private byte[] param15 = { 0x31, 0x35 };
        private byte[] param0 = { 0x30 };
        private byte[] param1 = { 0x31 };
        private byte[] param2 = { 0x32 };
        private byte[] param3 = { 0x33 };
        private byte[] param4 = { 0x34 };
        private byte[] param5 = { 0x35 };
        private byte[] param6 = { 0x36 };
        private byte[] param7 = { 0x37 };
        private byte[] param8 = { 0x38 };
        private byte[] param9 = { 0x39 };
        private byte[] paramA = { 0x41 };
        private byte[] paramB = { 0x42 };
        private byte[] paramC = { 0x43 };
        private byte[] paramD = { 0x44 };
        private byte[] paramE = { 0x45 };
        private byte[] paramF = { 0x46 };

        private bool onCalc;
        private short offset_pt_val;
        private short offset_dl_val;
        private short offset_bl_val;
        private short offset_cl_val;
        private double flare_val;

        private delegate void delegateSetOSDVal( bool sw );
        private delegate void delegateGetOSDVal( bool sw );
        private delegate void delegateOnEnabled( bool sw );
        private delegate void delegateSwLoading( bool sw );
        private delegate void delegateSwOK_Cancel();
        private delegate void delegateShowMessage();

        private short ptOriginVal = 0;
        private short dlOriginVal = 0;
        private short blOriginVal = 0;
        private short clOriginVal = 0;

        public envResult()
        {
            InitializeComponent();
            this.onCalc = false;
            this.click_flag = false;
            this.Title.Text = Program.mainCtrl.rm.GetString( "str_title_envResult" );
            this.Wizard.Text = Program.mainCtrl.rm.GetString( "str_wizard_envResult" );
            this.env_flare_name.Text = Program.mainCtrl.rm.GetString( "str_envResult_0" );
            this.pt_offset_name.Text = Program.mainCtrl.rm.GetString( "str_envResult_1" );
            this.dl_offset_name.Text = Program.mainCtrl.rm.GetString( "str_envResult_2" );
            this.bl_offset_name.Text = Program.mainCtrl.rm.GetString( "str_envResult_3" );
            this.color_offset_name.Text = Program.mainCtrl.rm.GetString( "str_envResult_4" );
            this.offset_name.Text = Program.mainCtrl.rm.GetString( "str_envResult_5" );
        }

        private void onEnabled( bool sw )
        {
            if( sw )
            {
                this.pictureMode.Enabled = true;
                this.sldr_pictureToneW.Enabled = false;
                this.sldr_darkLevel.Enabled = false;
                this.sldr_brightLevel.Enabled = false;
                this.sldr_color.Enabled = false;
                this.OK_CANCEL.Enabled = true;
                this.Invalidate();
            }
            else
            {
                this.pictureMode.Enabled = false;
                this.sldr_pictureToneW.Enabled = false;
                this.sldr_darkLevel.Enabled = false;
                this.sldr_brightLevel.Enabled = false;
                this.sldr_color.Enabled = false;
                this.OK_CANCEL.Enabled = false;
            }
        }

        private void swLoadingLabel( bool sw )
        {
            if( sw == true )
            {
                this.loading_label.Visible = true;
            }
            else
            {
                this.loading_label.Visible = false;
            }
        }

        private void swOKCancel()
        {
            if( this.onCalc == true )
            {
                this.OK_CANCEL.SwitchType = Icon_Library.Switch.SwitchName.OK_on;
            }
            else
            {
                this.OK_CANCEL.SwitchType = Icon_Library.Switch.SwitchName.OK_Cancel;
            }
            this.OK_CANCEL.changeImageType( Icon_Library.Switch.ImageType.cutomImage );
        }

        private void setOSDVal( bool sw )
        {
            string pmode;
            string ptone;
            string dLvl;
            string bLvl;
            string clr;

            if( !sw )
            {
                if( Program.mainCtrl.envOriginParam.pictureMode != null )
                {
                    pmode = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envOriginParam.pictureMode );
                }
                else
                {
                    pmode = "";
                }
                if( Program.mainCtrl.envOriginParam.pictureTone != null )
                {
                    ptone = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envOriginParam.pictureTone );
                }
                else
                {
                    ptone = "";
                }
                if( Program.mainCtrl.envOriginParam.darkLevel != null )
                {
                    dLvl = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envOriginParam.darkLevel );
                }
                else
                {
                    dLvl = "";
                }
                if( Program.mainCtrl.envOriginParam.brightLevel != null )
                {
                    bLvl = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envOriginParam.brightLevel );
                }
                else
                {
                    bLvl = "";
                }
                if( Program.mainCtrl.envOriginParam.color != null )
                {
                    clr = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envOriginParam.color );
                }
                else
                {
                    clr = "";
                }
            }
            else
            {
                if( Program.mainCtrl.envCalcParam.pictureMode != null )
                {
                    pmode = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envCalcParam.pictureMode );
                }
                else
                {
                    pmode = "";
                }
                if( Program.mainCtrl.envCalcParam.pictureTone != null )
                {
                    ptone = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envCalcParam.pictureTone );
                }
                else
                {
                    ptone = "";
                }
                if( Program.mainCtrl.envCalcParam.darkLevel != null )
                {
                    dLvl = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envCalcParam.darkLevel );
                }
                else
                {
                    dLvl = "";
                }
                if( Program.mainCtrl.envCalcParam.brightLevel != null )
                {
                    bLvl = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envCalcParam.brightLevel );
                }
                else
                {
                    bLvl = "";
                }
                if( Program.mainCtrl.envCalcParam.color != null )
                {
                    clr = System.Text.Encoding.ASCII.GetString( Program.mainCtrl.envCalcParam.color );
                }
                else
                {
                    clr = "";
                }
            }

            switch( pmode )
            {
                case "00":
                    this.pictureMode.WindowText = "Film";
                    break;
                case "01":
                    this.pictureMode.WindowText = "Cinema";
                    break;
                case "02":
                    this.pictureMode.WindowText = "Animation";
                    break;
                case "03":
                    this.pictureMode.WindowText = "Natural";
                    break;
                case "04":
                    if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 )
                    {
                        this.pictureMode.WindowText = "Stage";
                    }
                    else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 )
                    {
                        this.pictureMode.WindowText = "HDR";
                    }
                    else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5 )
                    {
                        this.pictureMode.WindowText = "HDR10";
                    }
                    else
                    {
                        this.pictureMode.WindowText = "Stage";
                    }
                    break;
                case "05":
                    this.pictureMode.WindowText = "-";
                    break;
                case "06":
                    this.pictureMode.WindowText = "THX";
                    break;
                case "07":
                    this.pictureMode.WindowText = "-";
                    break;
                case "08":
                    this.pictureMode.WindowText = "-";
                    break;
                case "09":
                    this.pictureMode.WindowText = "-";
                    break;
                case "0A":
                    this.pictureMode.WindowText = "-";
                    break;
                case "0B":
                    if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 )
                    {
                        this.pictureMode.WindowText = "3D";
                    }
                    else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 )
                    {
                        this.pictureMode.WindowText = "4K 50/60p";
                    }
                    else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5 )
                    {
                        this.pictureMode.WindowText = "-";
                    }
                    break;
                case "0C":
                    this.pictureMode.WindowText = "User1";
                    break;
                case "0D":
                    this.pictureMode.WindowText = "User2";
                    break;
                case "0E":
                    this.pictureMode.WindowText = "User3";
                    break;
                case "0F":
                    this.pictureMode.WindowText = "User4";
                    break;
                case "10":
                    this.pictureMode.WindowText = "User5";
                    break;
                case "11":
                    this.pictureMode.WindowText = "User6";
                    break;
                case "12":
                    this.pictureMode.WindowText = "Photo";
                    break;
                case "14":
                    this.pictureMode.WindowText = "HLG";
                    break;
                default:
                    this.pictureMode.WindowText = "-";
                    break;
            }

            short pTone;
            var ptRslt = short.TryParse( ptone, System.Globalization.NumberStyles.HexNumber, null, out pTone );
            if( ptRslt == true )
            {
                this.sldr_pictureToneW.sliderNum = pTone;
                if( sw == false )
                {
                    this.ptOriginVal = pTone;
                }
            }
            else
            {
                this.sldr_pictureToneW.sliderNum = 0;
                if( sw == false )
                {
                    this.ptOriginVal = 0;
                }
            }
            short drkLevel;
            var dlRslt = short.TryParse( dLvl, System.Globalization.NumberStyles.HexNumber, null, out drkLevel );
            if( dlRslt == true )
            {
                this.sldr_darkLevel.sliderNum = drkLevel;
                if( sw == false )
                {
                    this.dlOriginVal = drkLevel;
                }
            }
            else
            {
                this.sldr_darkLevel.sliderNum = 0;
                if( sw == false )
                {
                    this.dlOriginVal = 0;
                }
            }
            short brtLevel;
            var blRslt = short.TryParse( bLvl, System.Globalization.NumberStyles.HexNumber, null, out brtLevel );
            if( blRslt == true )
            {
                this.sldr_brightLevel.sliderNum = brtLevel;
                if( sw == false )
                {
                    this.blOriginVal = brtLevel;
                }
            }
            else
            {
                this.sldr_brightLevel.sliderNum = 0;
                if( sw == false )
                {
                    this.blOriginVal = 0;
                }
            }
            short color;
            var clRslt = short.TryParse( clr, System.Globalization.NumberStyles.HexNumber, null, out color );
            if( clRslt == true )
            {
                this.sldr_color.sliderNum = color;
                if( sw == false )
                {
                    this.clOriginVal = color;
                }
            }
            else
            {
                this.sldr_color.sliderNum = 0;
                if( sw == false )
                {
                    this.clOriginVal = 0;
                }
            }
        }

        private void getOSDVal( bool sw )
        {
            string strMode = this.pictureMode.WindowText;
            switch( strMode )
            {
                case "Film":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param00;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param00;
                    }
                    break;
                case "Cinema":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param01;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param01;
                    }
                    break;
                case "Animation":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param02;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param02;
                    }
                    break;
                case "Natural":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param03;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param03;
                    }
                    break;
                case "Stage":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param04;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param04;
                    }
                    break;
                case "-":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param05;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param05;
                    }
                    break;
                case "THX":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param06;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param06;
                    }
                    break;
                case "isf-Day":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param07;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param07;
                    }
                    break;
                case "isf-Night":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param08;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param08;
                    }
                    break;
                case "THX-Bright":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param09;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param09;
                    }
                    break;
                case "THX-Dark":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0A;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0A;
                    }
                    break;
                case "3D":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0B;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0B;
                    }
                    break;
                case "4K 50/60p":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0B;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0B;
                    }
                    break;
                case "User1":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0C;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0C;
                    }
                    break;
                case "User2":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0D;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0D;
                    }
                    break;
                case "User3":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0E;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0E;
                    }
                    break;
                case "User4":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0F;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0F;
                    }
                    break;
                case "User5":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param10;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param10;
                    }
                    break;
                case "User6":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param11;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param11;
                    }
                    break;
                case "Photo":
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param12;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param12;
                    }
                    break;
                default:
                    if( !sw )
                    {
                        Program.mainCtrl.envOriginParam.pictureMode = this.param0C;
                    }
                    else
                    {
                        Program.mainCtrl.envCalcParam.pictureMode = this.param0C;
                    }
                    break;
            }

            var ptValue = this.sldr_pictureToneW.sliderNum;
            var ptStr = string.Format( "{0, 0:X4}", ( short )ptValue );
            var ptData = System.Text.Encoding.ASCII.GetBytes( ptStr );
            if( !sw )
            {
                Program.mainCtrl.envOriginParam.pictureTone = ptData;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = ptData;
            }

            var dlValue = this.sldr_darkLevel.sliderNum;
            var dlStr = string.Format( "{0, 0:X4}", ( short )dlValue );
            var dlData = System.Text.Encoding.ASCII.GetBytes( dlStr );
            if( !sw )
            {
                Program.mainCtrl.envOriginParam.pictureTone = dlData;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = dlData;
            }

            var blValue = this.sldr_brightLevel.sliderNum;
            var blStr = string.Format( "{0, 0:X4}", ( short )blValue );
            var blData = System.Text.Encoding.ASCII.GetBytes( blStr );
            if( !sw )
            {
                Program.mainCtrl.envOriginParam.pictureTone = blData;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = blData;
            }

            var clValue = this.sldr_color.sliderNum;
            var clStr = string.Format( "{0, 0:X4}", ( short )clValue );
            var clData = System.Text.Encoding.ASCII.GetBytes( clStr );
            if( !sw )
            {
                Program.mainCtrl.envOriginParam.pictureTone = clData;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = clData;
            }
        }

        private void offsetEnvParam()
        {
            Program.mainCtrl.envCalcParam.pictureMode = Program.mainCtrl.envOriginParam.pictureMode;

            short ptVal = ( short )( ( int )this.offset_pt_val + ( int )this.ptOriginVal );
            if( ptVal > 16 )
            {
                ptVal = 16;
            }
            if( ptVal < -16 )
            {
                ptVal = -16;
            }
            var ptStr = string.Format( "{0, 0:X4}", ptVal );
            var ptData = System.Text.Encoding.ASCII.GetBytes( ptStr );
            Program.mainCtrl.envCalcParam.pictureTone = ptData;

            short dlVal = ( short )( ( int )this.offset_dl_val + ( int )this.dlOriginVal );
            if( dlVal > 7 )
            {
                dlVal = 7;
            }
            if( dlVal < -7 )
            {
                dlVal = -7;
            }
            var dlStr = string.Format( "{0, 0:X4}", dlVal );
            var dlData = System.Text.Encoding.ASCII.GetBytes( dlStr );
            Program.mainCtrl.envCalcParam.darkLevel = dlData;

            short blVal = ( short )( ( int )this.offset_bl_val + ( int )this.blOriginVal );
            if( blVal > 7 )
            {
                blVal = 7;
            }
            if( blVal < -7 )
            {
                blVal = -7;
            }
            var blStr = string.Format( "{0, 0:X4}", blVal);
            var blData = System.Text.Encoding.ASCII.GetBytes( blStr );
            Program.mainCtrl.envCalcParam.brightLevel = blData;

            short clVal = ( short )( ( int )this.offset_cl_val + ( int )this.clOriginVal );
            if( clVal > 50 )
            {
                clVal = 50;
            }
            if( clVal < -50 )
            {
                clVal = -50;
            }
            var clStr = string.Format( "{0, 0:X4}", clVal );
            var clData = System.Text.Encoding.ASCII.GetBytes( clStr );
            Program.mainCtrl.envCalcParam.color = clData;
        }

        private void doGetEnvParam()
        {
            delegateOnEnabled onEnab = new delegateOnEnabled( this.onEnabled );
            delegateSetOSDVal setOsd = new delegateSetOSDVal( this.setOSDVal );
            delegateShowMessage showMsg = new delegateShowMessage( this.showMessage );
            delegateSwLoading swLoad = new delegateSwLoading( this.swLoadingLabel );

            this.Invoke( onEnab, false );
            this.Invoke( swLoad, true );

            if( Program.mainCtrl.OkNetWork == false )
            {
                Program.mainCtrl.initNetwork( Network_Library.CmdProc.CommandMode.I2C );
                if( Program.mainCtrl.OkNetWork == false )
                {
                    Program.mainCtrl.process_type = AppControl.ProcessType.RE_BOOT;
                    this.Invoke( showMsg );
                    return;
                }
            }

            Program.mainCtrl.getEnvParam( false );
            this.Invoke( showMsg );

            this.Invoke( setOsd, false );
            this.Invoke( swLoad, false );
            this.Invoke( onEnab, true );

            this.click_flag = false;
        }

        private void doSetEnvParam()
        {
            bool mode = this.onCalc;
            delegateOnEnabled onEnab = new delegateOnEnabled( this.onEnabled );
            delegateSetOSDVal setOsd = new delegateSetOSDVal( this.setOSDVal );
            delegateSwOK_Cancel swOkCnc = new delegateSwOK_Cancel( this.swOKCancel );
            delegateShowMessage showMsg = new delegateShowMessage( this.showMessage );
            delegateSwLoading swLoad = new delegateSwLoading( this.swLoadingLabel );

            this.Invoke( onEnab, false );
            this.Invoke( swLoad, true );

            this.Invoke( setOsd, mode );

            if( Program.mainCtrl.OkNetWork == false )
            {
                Program.mainCtrl.initNetwork( Network_Library.CmdProc.CommandMode.I2C );
                if( Program.mainCtrl.OkNetWork == false )
                {
                    Program.mainCtrl.process_type = AppControl.ProcessType.RE_BOOT;
                    this.Invoke( showMsg );
                    return;
                }
            }

            for( byte i = 0; i < 5; i++ )
            {
                Program.mainCtrl.setEnvParam( i, mode );
                this.Invoke( showMsg );
            }

            this.Invoke( swOkCnc );

            this.Invoke( swLoad, false );
            this.Invoke( onEnab, true );

            this.click_flag = false;
        }

        private void showMessage()
        {
            if( Program.mainCtrl.process_type != default( AppControl.ProcessType ) )
            {
                MessageBox.Show( this, Program.mainCtrl.rm.GetString( "str_error_1" ), Program.mainCtrl.rm.GetString( "str_title_message1" ), MessageBoxButtons.OK );
                Program.mainCtrl.focusForm = 0;
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;
                this.Visible = false;
                this.Close();
            }
        }

        private System.Threading.Thread getEnvParamThread;
        private System.Threading.Thread setEnvParamThread;
        private void envResult_Load( object sender, EventArgs e )
        {
            // Under Mono leaving through totop (a ShowInTaskbar change) recreates the window and
            // raises Load again; the values are computed and read at the first load only.
            if( this.click_flag == true )
            {
                return;
            }
            this.flare_val = Program.mainCtrl.calcEnvParam( out this.offset_pt_val, out this.offset_dl_val, out this.offset_bl_val, out this.offset_cl_val );
            if( this.flare_val == 0 )
            {
                this.flare_level.Text = " < 0.1% ";
            }
            else
            {
                this.flare_level.Text = string.Format( "{0,0:F2}%", ( this.flare_val * 100 ) );
            }

            if( this.offset_pt_val > 0 )
            {
                this.offset_pt.Text = string.Format( "+ {0,0:D}", this.offset_pt_val );
            }
            else if( this.offset_pt_val < 0 )
            {
                this.offset_pt.Text = string.Format( "- {0,0:D}", ( this.offset_pt_val * -1 ) );
            }
            else
            {
                this.offset_pt.Text = string.Format( "  {0,0:D}", this.offset_pt_val );
            }
            if( this.offset_dl_val > 0 )
            {
                this.offset_dl.Text = string.Format( "+ {0,0:D}", this.offset_dl_val );
            }
            else if( this.offset_dl_val < 0 )
            {
                this.offset_dl.Text = string.Format( "- {0,0:D}", ( this.offset_dl_val * -1 ) );
            }
            else
            {
                this.offset_dl.Text = string.Format( "  {0,0:D}", this.offset_dl_val );
            }
            if( this.offset_bl_val > 0 )
            {
                this.offset_bl.Text = string.Format( "+ {0,0:D}", this.offset_bl_val );
            }
            else if( this.offset_bl_val < 0 )
            {
                this.offset_bl.Text = string.Format( "- {0,0:D}", ( this.offset_bl_val * -1 ) );
            }
            else
            {
                this.offset_bl.Text = string.Format( "  {0,0:D}", this.offset_bl_val );
            }
            if( this.offset_cl_val > 0 )
            {
                this.offset_cl.Text = string.Format( "+ {0,0:D}", this.offset_cl_val );
            }
            else if( this.offset_cl_val < 0 )
            {
                this.offset_cl.Text = string.Format( "- {0,0:D}", ( this.offset_cl_val * -1 ) );
            }
            else
            {
                this.offset_cl.Text = string.Format( "  {0,0:D}", this.offset_cl_val );
            }

            this.getEnvParamThread = new System.Threading.Thread( this.doGetEnvParam );
            // Under Mono Load is raised while the window is still being created, before Invoke
            // knows the form's thread, so the worker's Invoke calls would run on the worker itself;
            // it starts once the window is made.
            this.BeginInvoke( new MethodInvoker( this.getEnvParamThread.Start ) );
        }

        private void envResult_FormClosing( object sender, FormClosingEventArgs e )
        {
            if( this.getEnvParamThread != null )
            {
                this.getEnvParamThread.Abort();
            }
            if( this.setEnvParamThread != null )
            {
                this.setEnvParamThread.Abort();
            }
            if( Program.mainCtrl.OkNetWork == true )
            {
                Program.mainCtrl.shutDownNetwork();
            }
            if( Program.mainCtrl.OkConnectSensor == true )
            {
                Program.mainCtrl.shutDownSensor();
            }
        }

        private bool click_flag = false;
        private void OK_CANCEL_MouseUp( object sender, MouseEventArgs e )
        {
            if( this.click_flag == true )
            {
                return;
            }
            this.click_flag = true;

            if( this.onCalc == true )
            {
                this.onCalc = false;
            }
            else
            {
                this.onCalc = true;
            }

            this.offsetEnvParam();

            this.setEnvParamThread = new System.Threading.Thread( this.doSetEnvParam );
            this.setEnvParamThread.Start();

        }

        private void OK_CANCEL_MouseEnter( object sender, EventArgs e )
        {
            if( this.onCalc == true )
            {
                warning_help.Text = Program.mainCtrl.rm.GetString( "str_help_btn15_2" );
            }
            else
            {
                warning_help.Text = Program.mainCtrl.rm.GetString( "str_help_btn15_1" );
            }
            if( Program.mainCtrl.onFocusHelp == true )
            {
                warning_help.Visible = true;
            }

            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if( Program.mainCtrl.onFocusHelp == true )
            {
                help_icon.Visible = true;
            }
        }

        private void OK_CANCEL_MouseLeave( object sender, EventArgs e )
        {
            if( Program.mainCtrl.onFocusHelp == true )
            {
                warning_help.Visible = false;
            }
            if( Program.mainCtrl.onFocusHelp == true )
            {
                help_icon.Visible = false;
            }
        }

        private void totop_MouseUp( object sender, MouseEventArgs e )
        {
            if( this.click_flag == true )
            {
                return;
            }
            this.click_flag = true;

            Program.mainCtrl.focusForm = 0;
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.Visible = false;
            this.Close();
        }

        private void totop_MouseEnter( object sender, EventArgs e )
        {
            warning_help.Text = Program.mainCtrl.rm.GetString( "str_help_btn14" );
            if( Program.mainCtrl.onFocusHelp == true )
            {
                warning_help.Visible = true;
            }

            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if( Program.mainCtrl.onFocusHelp == true )
            {
                help_icon.Visible = true;
            }
        }

        private void totop_MouseLeave( object sender, EventArgs e )
        {
            if( Program.mainCtrl.onFocusHelp == true )
            {
                warning_help.Visible = false;
            }
            if( Program.mainCtrl.onFocusHelp == true )
            {
                help_icon.Visible = false;
            }
        }

        private void pictureMode_textBase_DClk( object sender, EventArgs e )
        {
            this.setMenulistVal();

            const int LIST_LOCATE1X = 690;
            const int LIST_LOCATE1Y = 250;
            const int LIST_SIZEX = 75;
            const int LIST_SIZEOFF = 15;
            int count = this.menuList.Items.Count;
            this.menuList.Location = new System.Drawing.Point( LIST_LOCATE1X, LIST_LOCATE1Y );
            this.menuList.Size = new System.Drawing.Size( LIST_SIZEX, ( LIST_SIZEOFF * count ) );
            this.menuList.Visible = true;
            this.onEnabled( false );
        }

        private void setMenulistVal()
        {
            this.menuList.SelectedIndexChanged -= new System.EventHandler( this.menuList_SelectedIndexChanged );
            this.menuList.Items.Clear();
            this.menuList.SelectedIndexChanged += new System.EventHandler( this.menuList_SelectedIndexChanged );

            if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 )
            {
                this.menuList.Items.AddRange( new object[] { "Film", "Cinema", "Animation", "Natural", "Stage", "3D", "THX", "User1", "User2", "User3", "User4", "User5" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 )
            {
                this.menuList.Items.AddRange( new object[] { "Cinema", "Animation", "Natural", "Stage", "User1", "User2", "User3", "User4" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 )
            {
                this.menuList.Items.AddRange( new object[] { "Film", "Cinema", "Animation", "Natural", "Photo", "Stage", "THX", "User1", "User2", "User3","User4" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 )
            {
                this.menuList.Items.AddRange( new object[] { "Cinema", "Animation", "Natural", "User1", "User2", "User3", "User4", "User5", "User6" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 )
            {
                this.menuList.Items.AddRange( new object[] { "Film", "Cinema", "Animation", "Natural", "THX", "User1", "User2", "User3", "User4", "User5", "User6" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 )
            {
                this.menuList.Items.AddRange( new object[] { "Film", "Cinema", "Natural", "HDR", "THX", "User1", "User2", "User3", "User4", "User5", "User6" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 )
            {
                this.menuList.Items.AddRange( new object[] { "Natural", "Cinema", "HDR10", "HLG", "Film", "THX", "User1", "User2", "User3", "User4", "User5", "User6" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 )
            {
                this.menuList.Items.AddRange( new object[] { "Natural", "Cinema", "HDR10", "HLG", "Film", "User1", "User2", "User3", "User4", "User5", "User6" } );
            }
            else if( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5 )
            {
                this.menuList.Items.AddRange( new object[] { "Natural", "Cinema", "HDR10", "HLG", "User1", "User2", "User3", "User4", "User5", "User6" } );
            }
            else
            {
                this.menuList.Items.AddRange( new object[] { "-" } );
            }
        }

        private void setOSDValue()
        {
            object item = this.menuList.SelectedItem;
            this.pictureMode.WindowText = ( string )item;
            this.menuList.Visible = false;
        }

        private void menuList_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.setOSDValue();

            string strMode = this.pictureMode.WindowText;
            switch( strMode )
            {
                case "Film":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param00;
                    break;
                case "Cinema":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param01;
                    break;
                case "Animation":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param02;
                    break;
                case "Natural":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param03;
                    break;
                case "Stage":
                case "HDR":
                case "HDR10":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param04;
                    break;
                case "HLG":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param14;
                    break;
                case "-":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param05;
                    break;
                case "THX":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param06;
                    break;
                case "isf-Day":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param07;
                    break;
                case "isf-Night":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param08;
                    break;
                case "THX-Bright":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param09;
                    break;
                case "THX-Dark":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param0A;
                    break;
                case "3D":
                case "4K 50/60p":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param0B;
                    break;
                case "User1":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param0C;
                    break;
                case "User2":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param0D;
                    break;
                case "User3":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param0E;
                    break;
                case "User4":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param0F;
                    break;
                case "User5":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param10;
                    break;
                case "User6":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param11;
                    break;
                case "Photo":
                    Program.mainCtrl.envOriginParam.pictureMode = this.param12;
                    break;
                default:
                    Program.mainCtrl.envOriginParam.pictureMode = this.param0C;
                    break;
            }

            Program.mainCtrl.setEnvParam( 0, false );
            this.onCalc = false;
            this.swOKCancel();

            this.getEnvParamThread = new System.Threading.Thread( this.doGetEnvParam );
            this.getEnvParamThread.Start();
        }
    }
}
