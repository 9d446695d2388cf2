/*
 * Builds a fixed 800x600 borderless screen. All nine osdItem rows start disabled, and the loading
 * label, the single-entry menuList and the help controls start hidden. InitializeComponent only
 * creates, places and wires the controls. Load later starts initOSD on its own thread, and
 * FormClosing aborts that thread or osdThread if either is still running.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Drawing.Imaging;
using FileIO_Library;
using Network_Library;
using Icon_Library;
using Sensor_Library;
using AppSetingInfoFile;

namespace AppCtrl
{
  public partial class setTarget: System.Windows.Forms.Form
  {
    const int LIST_LOCATE1X = 330;
    const int LIST_LOCATE2X = 665;
    const int LIST_SIZEX = 95;
    const int LIST_SIZEOFF = 15;
    System.ComponentModel.IContainer components = null;
    private PictureBox topLine;
    private Label Title;
    private Label Wizard;
    private PictureBox help_icon;
    private Label warning_help;
    private Icon_Library.Switch start;
    private Icon_Library.Switch Back;
    private Menu_text osdItem1;
    private PictureBox pictureAdjust;
    private PictureBox boxLine1;
    private PictureBox boxLine2;
    private Menu_text osdItem2;
    private Menu_text osdItem3;
    private Menu_text osdItem4;
    private Menu_text osdItem5;
    private Menu_text osdItem6;
    private Menu_text osdItem7;
    private Menu_slider osdItem8;
    private Label advance_name;
    private PictureBox boxLine3;
    private ListBox menuList;
    private Label ref_name;
    private Label loading_label;
    private Menu_text osdItem9;
    private PictureBox pictureBox1;
    private Label GammaCalibResult_name;
    /// <summary>
    /// FormClosing reads both thread fields, so either may stay null; a null or unstarted thread is
    /// never aborted.
    /// </summary>
    private Thread osdThread; //OSD Control
    private Thread initOSDThread;
    private int item_index = -1;
    /// <summary>
    /// Shared by start and Back and never reset in this class, so only the first click leaves the
    /// screen.
    /// </summary>
    private bool click_flag = false;
    private string str_pm = "" ;
    private string str_cp = "" ;
    private string str_ct = "" ;
    private string str_gm = "" ;
    private string str_cmd = "" ;
    private string str_la = "" ;
    private string str_lp = "" ;
    private string str_cf = "" ;
    private string str_gdt = "";
    /// <summary>
    /// base.Dispose runs whether or not disposing is set, so the window handle is still released;
    /// components is disposed only on an explicit Dispose.
    /// </summary>
    protected override void Dispose( bool disposing ){
      // components is not assigned in InitializeComponent, so this null check is what lets Dispose
      // run without it.
      if( disposing && components != null ){
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    /// <summary>
    /// Controls added earlier sit higher in the z-order, so loading_label and the hidden menuList
    /// draw over the osdItem rows when shown. AutoScaleMode None keeps the fixed 800x600 pixel
    /// layout at any DPI.
    /// </summary>
    private void InitializeComponent(){
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(setTarget));
      this.topLine = new System.Windows.Forms.PictureBox();
      this.pictureAdjust = new System.Windows.Forms.PictureBox();
      this.boxLine1 = new System.Windows.Forms.PictureBox();
      this.boxLine2 = new System.Windows.Forms.PictureBox();
      this.advance_name = new System.Windows.Forms.Label();
      this.boxLine3 = new System.Windows.Forms.PictureBox();
      this.menuList = new System.Windows.Forms.ListBox();
      this.help_icon = new System.Windows.Forms.PictureBox();
      this.warning_help = new System.Windows.Forms.Label();
      this.Title = new System.Windows.Forms.Label();
      this.Wizard = new System.Windows.Forms.Label();
      this.ref_name = new System.Windows.Forms.Label();
      this.loading_label = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.GammaCalibResult_name = new System.Windows.Forms.Label();
      this.start = new Icon_Library.Switch();
      this.osdItem8 = new Icon_Library.Menu_slider();
      this.osdItem9 = new Icon_Library.Menu_text();
      this.osdItem7 = new Icon_Library.Menu_text();
      this.osdItem6 = new Icon_Library.Menu_text();
      this.osdItem5 = new Icon_Library.Menu_text();
      this.osdItem4 = new Icon_Library.Menu_text();
      this.osdItem3 = new Icon_Library.Menu_text();
      this.osdItem2 = new Icon_Library.Menu_text();
      this.osdItem1 = new Icon_Library.Menu_text();
      this.Back = new Icon_Library.Switch();
      ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureAdjust)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxLine1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxLine2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxLine3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // topLine
      // 
      this.topLine.BackColor = System.Drawing.Color.LightGray;
      this.topLine.Location = new System.Drawing.Point(0, 60);
      this.topLine.Name = "topLine";
      this.topLine.Size = new System.Drawing.Size(800, 1);
      this.topLine.TabIndex = 14;
      this.topLine.TabStop = false;
      // 
      // pictureAdjust
      // 
      this.pictureAdjust.BackColor = System.Drawing.Color.Transparent;
      this.pictureAdjust.BackgroundImage = global::AppCtrl.Properties.Resources.picture_adj;
      this.pictureAdjust.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.pictureAdjust.Location = new System.Drawing.Point(40, 100);
      this.pictureAdjust.Name = "pictureAdjust";
      this.pictureAdjust.Size = new System.Drawing.Size(79, 50);
      this.pictureAdjust.TabIndex = 19;
      this.pictureAdjust.TabStop = false;
      // 
      // boxLine1
      // 
      this.boxLine1.BackColor = System.Drawing.Color.DarkGray;
      this.boxLine1.Location = new System.Drawing.Point(40, 190);
      this.boxLine1.Name = "boxLine1";
      this.boxLine1.Size = new System.Drawing.Size(350, 1);
      this.boxLine1.TabIndex = 20;
      this.boxLine1.TabStop = false;
      // 
      // boxLine2
      // 
      this.boxLine2.BackColor = System.Drawing.Color.DarkGray;
      this.boxLine2.Location = new System.Drawing.Point(410, 190);
      this.boxLine2.Name = "boxLine2";
      this.boxLine2.Size = new System.Drawing.Size(350, 1);
      this.boxLine2.TabIndex = 21;
      this.boxLine2.TabStop = false;
      // 
      // advance_name
      // 
      this.advance_name.BackColor = System.Drawing.Color.Transparent;
      this.advance_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.advance_name.ForeColor = System.Drawing.Color.Gainsboro;
      this.advance_name.Location = new System.Drawing.Point(430, 161);
      this.advance_name.Name = "advance_name";
      this.advance_name.Size = new System.Drawing.Size(75, 19);
      this.advance_name.TabIndex = 29;
      this.advance_name.Text = "Advanced";
      this.advance_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // boxLine3
      // 
      this.boxLine3.BackColor = System.Drawing.Color.DimGray;
      this.boxLine3.Location = new System.Drawing.Point(410, 355);
      this.boxLine3.Name = "boxLine3";
      this.boxLine3.Size = new System.Drawing.Size(350, 1);
      this.boxLine3.TabIndex = 30;
      this.boxLine3.TabStop = false;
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
      this.menuList.Location = new System.Drawing.Point(277, 428);
      this.menuList.Name = "menuList";
      this.menuList.Size = new System.Drawing.Size(78, 30);
      this.menuList.TabIndex = 32;
      this.menuList.Visible = false;
      this.menuList.SelectedIndexChanged += new System.EventHandler(this.menuList_SelectedIndexChanged);
      // 
      // help_icon
      // 
      this.help_icon.BackColor = System.Drawing.Color.Transparent;
      this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
      this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.help_icon.Location = new System.Drawing.Point(147, 544);
      this.help_icon.Name = "help_icon";
      this.help_icon.Size = new System.Drawing.Size(30, 30);
      this.help_icon.TabIndex = 34;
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
      this.warning_help.TabIndex = 33;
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
      this.Title.TabIndex = 36;
      this.Title.Text = "Title";
      this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
      this.Wizard.TabIndex = 37;
      this.Wizard.Text = "Wizard";
      // 
      // ref_name
      // 
      this.ref_name.BackColor = System.Drawing.Color.Transparent;
      this.ref_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ref_name.ForeColor = System.Drawing.Color.LightGray;
      this.ref_name.Location = new System.Drawing.Point(429, 367);
      this.ref_name.Name = "ref_name";
      this.ref_name.Size = new System.Drawing.Size(86, 19);
      this.ref_name.TabIndex = 38;
      this.ref_name.Text = "Reference";
      this.ref_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // loading_label
      // 
      this.loading_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.loading_label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.loading_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.loading_label.Location = new System.Drawing.Point(310, 285);
      this.loading_label.Name = "loading_label";
      this.loading_label.Size = new System.Drawing.Size(180, 50);
      this.loading_label.TabIndex = 39;
      this.loading_label.Text = "Loading . . .";
      this.loading_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.loading_label.Visible = false;
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.DarkGray;
      this.pictureBox1.Location = new System.Drawing.Point(410, 440);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(350, 1);
      this.pictureBox1.TabIndex = 21;
      this.pictureBox1.TabStop = false;
      // 
      // GammaCalibResult_name
      // 
      this.GammaCalibResult_name.BackColor = System.Drawing.Color.Transparent;
      this.GammaCalibResult_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.GammaCalibResult_name.ForeColor = System.Drawing.Color.LightGray;
      this.GammaCalibResult_name.Location = new System.Drawing.Point(429, 458);
      this.GammaCalibResult_name.Name = "GammaCalibResult_name";
      this.GammaCalibResult_name.Size = new System.Drawing.Size(284, 19);
      this.GammaCalibResult_name.TabIndex = 38;
      this.GammaCalibResult_name.Text = "Option";
      this.GammaCalibResult_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // start
      // 
      this.start.BackColor = System.Drawing.Color.Transparent;
      this.start.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("start.BackgroundImage")));
      this.start.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.start.Cursor = System.Windows.Forms.Cursors.Hand;
      this.start.Language = 0;
      this.start.Location = new System.Drawing.Point(657, 540);
      this.start.Name = "start";
      this.start.Size = new System.Drawing.Size(113, 35);
      this.start.SwitchType = 3;
      this.start.TabIndex = 35;
      this.start.MouseEnter += new System.EventHandler(this.start_MouseEnter);
      this.start.MouseLeave += new System.EventHandler(this.start_MouseLeave);
      this.start.MouseUp += new System.Windows.Forms.MouseEventHandler(this.start_MouseUp);
      // 
      // osdItem8
      // 
      this.osdItem8.BackColor = System.Drawing.Color.Transparent;
      this.osdItem8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem8.BackgroundImage")));
      this.osdItem8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem8.Enabled = false;
      this.osdItem8.Location = new System.Drawing.Point(425, 260);
      this.osdItem8.MenuType = Icon_Library.Menu_slider.MenuName.LensAperture;
      this.osdItem8.Name = "osdItem8";
      this.osdItem8.selectIndex = 0;
      this.osdItem8.Size = new System.Drawing.Size(320, 25);
      this.osdItem8.sliderNum = 0;
      this.osdItem8.TabIndex = 28;
      this.osdItem8.slider_Up += new System.EventHandler(this.osdItem8_slider_Up);
      // 
      // osdItem9
      // 
      this.osdItem9.BackColor = System.Drawing.Color.Transparent;
      this.osdItem9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem9.BackgroundImage")));
      this.osdItem9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem9.Enabled = false;
      this.osdItem9.Location = new System.Drawing.Point(425, 486);
      this.osdItem9.MenuType = Icon_Library.Menu_text.MenuName.GammaCalibResult;
      this.osdItem9.Name = "osdItem9";
      this.osdItem9.selectIndex = 0;
      this.osdItem9.Size = new System.Drawing.Size(320, 25);
      this.osdItem9.TabIndex = 27;
      this.osdItem9.WindowText = null;
      this.osdItem9.textBase_DClk += new System.EventHandler(this.osdItem9_textBase_DClk);
      // 
      // osdItem7
      // 
      this.osdItem7.BackColor = System.Drawing.Color.Transparent;
      this.osdItem7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem7.BackgroundImage")));
      this.osdItem7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem7.Enabled = false;
      this.osdItem7.Location = new System.Drawing.Point(425, 394);
      this.osdItem7.MenuType = Icon_Library.Menu_text.MenuName.Filter;
      this.osdItem7.Name = "osdItem7";
      this.osdItem7.selectIndex = 0;
      this.osdItem7.Size = new System.Drawing.Size(320, 25);
      this.osdItem7.TabIndex = 27;
      this.osdItem7.WindowText = null;
      this.osdItem7.textBase_DClk += new System.EventHandler(this.osdItem7_textBase_DClk);
      // 
      // osdItem6
      // 
      this.osdItem6.BackColor = System.Drawing.Color.Transparent;
      this.osdItem6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem6.BackgroundImage")));
      this.osdItem6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem6.Enabled = false;
      this.osdItem6.Location = new System.Drawing.Point(425, 310);
      this.osdItem6.MenuType = Icon_Library.Menu_text.MenuName.LampPower;
      this.osdItem6.Name = "osdItem6";
      this.osdItem6.selectIndex = 0;
      this.osdItem6.Size = new System.Drawing.Size(320, 25);
      this.osdItem6.TabIndex = 26;
      this.osdItem6.WindowText = null;
      this.osdItem6.textBase_DClk += new System.EventHandler(this.osdItem6_textBase_DClk);
      this.osdItem6.onFocus += new System.EventHandler(this.osdItem6_onFocus);
      this.osdItem6.offFocus += new System.EventHandler(this.osdItem6_offFocus);
      this.osdItem6.MouseEnter += new System.EventHandler(this.osdItem6_MouseEnter);
      this.osdItem6.MouseLeave += new System.EventHandler(this.osdItem6_MouseLeave);
      // 
      // osdItem5
      // 
      this.osdItem5.BackColor = System.Drawing.Color.Transparent;
      this.osdItem5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem5.BackgroundImage")));
      this.osdItem5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem5.Enabled = false;
      this.osdItem5.Location = new System.Drawing.Point(425, 210);
      this.osdItem5.MenuType = Icon_Library.Menu_text.MenuName.ClearMotionDrive;
      this.osdItem5.Name = "osdItem5";
      this.osdItem5.selectIndex = 0;
      this.osdItem5.Size = new System.Drawing.Size(320, 25);
      this.osdItem5.TabIndex = 25;
      this.osdItem5.WindowText = null;
      this.osdItem5.textBase_DClk += new System.EventHandler(this.osdItem5_textBase_DClk);
      this.osdItem5.EnabledChanged += new System.EventHandler(this.osdItem5_EnabledChanged);
      // 
      // osdItem4
      // 
      this.osdItem4.BackColor = System.Drawing.Color.Transparent;
      this.osdItem4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem4.BackgroundImage")));
      this.osdItem4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem4.Enabled = false;
      this.osdItem4.Location = new System.Drawing.Point(50, 310);
      this.osdItem4.MenuType = Icon_Library.Menu_text.MenuName.Gamma;
      this.osdItem4.Name = "osdItem4";
      this.osdItem4.selectIndex = 0;
      this.osdItem4.Size = new System.Drawing.Size(320, 25);
      this.osdItem4.TabIndex = 24;
      this.osdItem4.WindowText = null;
      this.osdItem4.textBase_DClk += new System.EventHandler(this.osdItem4_textBase_DClk);
      this.osdItem4.EnabledChanged += new System.EventHandler(this.osdItem4_EnabledChanged);
      // 
      // osdItem3
      // 
      this.osdItem3.BackColor = System.Drawing.Color.Transparent;
      this.osdItem3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem3.BackgroundImage")));
      this.osdItem3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem3.Enabled = false;
      this.osdItem3.Location = new System.Drawing.Point(50, 260);
      this.osdItem3.MenuType = Icon_Library.Menu_text.MenuName.ColorTemp;
      this.osdItem3.Name = "osdItem3";
      this.osdItem3.selectIndex = 0;
      this.osdItem3.Size = new System.Drawing.Size(320, 25);
      this.osdItem3.TabIndex = 23;
      this.osdItem3.WindowText = null;
      this.osdItem3.textBase_DClk += new System.EventHandler(this.osdItem3_textBase_DClk);
      this.osdItem3.EnabledChanged += new System.EventHandler(this.osdItem3_EnabledChanged);
      // 
      // osdItem2
      // 
      this.osdItem2.BackColor = System.Drawing.Color.Transparent;
      this.osdItem2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem2.BackgroundImage")));
      this.osdItem2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem2.Enabled = false;
      this.osdItem2.Location = new System.Drawing.Point(50, 210);
      this.osdItem2.MenuType = Icon_Library.Menu_text.MenuName.ColorProfile;
      this.osdItem2.Name = "osdItem2";
      this.osdItem2.selectIndex = 0;
      this.osdItem2.Size = new System.Drawing.Size(320, 25);
      this.osdItem2.TabIndex = 22;
      this.osdItem2.WindowText = null;
      this.osdItem2.textBase_DClk += new System.EventHandler(this.osdItem2_textBase_DClk);
      // 
      // osdItem1
      // 
      this.osdItem1.BackColor = System.Drawing.Color.Transparent;
      this.osdItem1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem1.BackgroundImage")));
      this.osdItem1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.osdItem1.Enabled = false;
      this.osdItem1.Location = new System.Drawing.Point(50, 155);
      this.osdItem1.MenuType = Icon_Library.Menu_text.MenuName.PictureMode;
      this.osdItem1.Name = "osdItem1";
      this.osdItem1.selectIndex = 0;
      this.osdItem1.Size = new System.Drawing.Size(320, 25);
      this.osdItem1.TabIndex = 16;
      this.osdItem1.WindowText = null;
      this.osdItem1.textBase_DClk += new System.EventHandler(this.osdItem1_textBase_DClk);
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
      this.Back.TabIndex = 15;
      this.Back.MouseEnter += new System.EventHandler(this.Back_MouseEnter);
      this.Back.MouseLeave += new System.EventHandler(this.Back_MouseLeave);
      this.Back.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Back_MouseUp);
      // 
      // setTarget
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.Black;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ClientSize = new System.Drawing.Size(800, 600);
      this.ControlBox = false;
      this.Controls.Add(this.loading_label);
      this.Controls.Add(this.GammaCalibResult_name);
      this.Controls.Add(this.ref_name);
      this.Controls.Add(this.Wizard);
      this.Controls.Add(this.Title);
      this.Controls.Add(this.start);
      this.Controls.Add(this.help_icon);
      this.Controls.Add(this.warning_help);
      this.Controls.Add(this.menuList);
      this.Controls.Add(this.boxLine3);
      this.Controls.Add(this.advance_name);
      this.Controls.Add(this.osdItem8);
      this.Controls.Add(this.osdItem9);
      this.Controls.Add(this.osdItem7);
      this.Controls.Add(this.osdItem6);
      this.Controls.Add(this.osdItem5);
      this.Controls.Add(this.osdItem4);
      this.Controls.Add(this.osdItem3);
      this.Controls.Add(this.osdItem2);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.boxLine2);
      this.Controls.Add(this.boxLine1);
      this.Controls.Add(this.pictureAdjust);
      this.Controls.Add(this.osdItem1);
      this.Controls.Add(this.Back);
       this.Controls.Add(this.topLine);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "setTarget";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Projector Calibration Software";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.setTarget_FormClosing);
      this.Load += new System.EventHandler(this.setTarget_Load);
      ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureAdjust)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxLine1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxLine2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.boxLine3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

  }
}
