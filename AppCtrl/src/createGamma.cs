/*
 * Edits a 12-point output curve for each of three colour channels and sends it to the connected
 * device. Picking a target table reads all three channels on a worker thread into load_data and
 * work_data. One channel is then copied into graph_data for display; with White selected, the
 * green channel is shown. Dragging a point on pbxGraph, moving sliderOutput or choosing a preset
 * changes graph_data. A release or click commits it to work_data through setWorkData, and
 * saveGammaData writes it on a second worker thread. Both transfers wrap device calls in
 * setToCompatible and setToCEDIA, report back through Invoke, and showMessage closes the form when
 * a transfer reports a problem.
 */
using System;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace AppCtrl
{
    public class createGamma : Form
    {
        /// <summary>
        /// Sets the length of gamma_point, graph_data and each gamma_table row, and the first
        /// dimension of load_data and work_data. getCurrentPoint's loop starts at 11, the last
        /// valid index for this count.
        /// </summary>
        private const int POINT_NUM = 12;
        /// <summary>
        /// Top of the input axis in percent. It is the sliderInput maximum and the divisor that
        /// maps an input to an X pixel in the cnvGammaData2 methods.
        /// </summary>
        private const int MAX_X = 100;
        /// <summary>
        /// Top of the output axis. It is the sliderOutput maximum, the scale for Y pixels in every
        /// conversion, and the output of the fixed end point drawn at the top right of the curve.
        /// </summary>
        private const int MAX_Y = 1023;
        private const int BOX_MARGIN_X_START = 0;
        private const int BOX_MARGIN_X_END = 0;
        private const int BOX_MARGIN_Y_START = 0;
        private const int BOX_MARGIN_Y_END = 0;
        private const int MOUSE_CHECK_RANGE = 30;
        /// <summary>
        /// Popup list width used for listTarget and, on projector types other than the four checked
        /// ones, for listCorrection.
        /// </summary>
        private const int LIST_SIZEX = 90;
        /// <summary>
        /// Wider listCorrection width, used only for the four projector types that get the
        /// nine-entry gamma list.
        /// </summary>
        private const int LIST_SIZEX_ZEUS = 125;
        /// <summary>
        /// Used both as the height of one list item and as the vertical gap between a menu and its
        /// popup list. For example, three targets give a list 45 pixels high.
        /// </summary>
        private const int LIST_SIZEOFF = 15;

        /// <summary>
        /// Selected channel for viewing and writing. Its values 1..3 do not equal the channel
        /// columns 0..2 of load_data and work_data, so every use maps them through a switch rather
        /// than a cast.
        /// </summary>
        private enum GColorType
        {
            White = 0,
            Red = 1,
            Green = 2,
            Blue = 3,
        }

        /// <summary>
        /// Each value is used directly as a gamma_table row, so the 16 values here and the 16 table
        /// rows must stay in the same order. The non-film list order also relies on Normal..GC26
        /// being 0..9.
        /// </summary>
        private enum GCorrectionType
        {
            GCNormal = 0,
            GC18 = 1,
            GC19 = 2,
            GC20 = 3,
            GC21 = 4,
            GC22 = 5,
            GC23 = 6,
            GC24 = 7,
            GC25 = 8,
            GC26 = 9,
            GCFilm1 = 10,
            GCFilm2 = 11,
            GCCinema1 = 12,
            GCCinema2 = 13,
            GCHDRST2084 = 14,
            GCHDRHybridLog = 15,
        }

        /// <summary>
        /// Cast to ushort and passed to the device as the table number. It is also produced by
        /// casting the listTarget index, so its order must match that list.
        /// </summary>
        private enum GTargetType
        {
            CUSTOM1 = 0,
            CUSTOM2 = 1,
            CUSTOM3 = 2,
        }

        /// <summary>
        /// Owns timerGraph. It is disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Icon_Library.Switch totop;
        private System.Windows.Forms.Timer timerGraph;
        private PictureBox help_icon;
        private Label warning_help;
        private Label Title;
        private PictureBox topLine;
        private Label Wizard;
        private GroupBox gboxAdjust;
        private Icon_Library.Menu_text menuTarget;
        private Icon_Library.Menu_text menuCorrection;
        private GroupBox gboxColor;
        private Icon_Library.Switch swReset;
        private Icon_Library.Switch swSave;
        private Icon_Library.Custom_slider sliderOutput;
        private Icon_Library.Custom_slider sliderInput;
        private Label label_100;
        private Label label_50;
        private Label label_0;
        private Label label_0_0;
        private Label label_0_512;
        private Label label_0_1023;
        private Label labelOutputValue;
        private Label labelInputValue;
        private Label labelOutput;
        private Label labelInput;
        private PictureBox pbxGraph;
        private Icon_Library.Switch swBlue;
        private Icon_Library.Switch swGreen;
        private Icon_Library.Switch swRed;
        private Icon_Library.Switch swWhite;
        private PictureBox point_cursor;
        private ListBox listCorrection;
        private ListBox listTarget;
        private SaveFileDialog saveFileDialog;

        /// <summary>
        /// Set by the first totop click and never cleared in this class, so only one click ever
        /// restores settings and closes the form.
        /// </summary>
        private bool click_flag;
        /// <summary>
        /// Gates all drawing in pbxGraph_Paint. While it is false, the graph shows only its
        /// background.
        /// </summary>
        private bool graph_enable;
        private GTargetType target_table;
        private GCorrectionType target_correction;
        private GColorType target_color;
        /// <summary>
        /// Index 0..11 of the point picked by sliderInput. It is the point drawn larger and the one
        /// sliderOutput edits.
        /// </summary>
        private int current_point;
        /// <summary>
        /// Index of the point being dragged on the graph, or -1 when no drag is in progress. Both
        /// timerGraph_Tick and pbxGraph_MouseUp check it.
        /// </summary>
        private int mouse_point;
        /// <summary>
        /// True from the start of saveGammaData until doneSaveGammaData. While it is set, graph
        /// mouse presses and releases return early.
        /// </summary>
        private bool do_save_flag;
        /// <summary>
        /// Non-null while a load runs. It doubles as the busy flag that loadGammaData and
        /// showMessage test.
        /// </summary>
        private Thread loadThread;
        /// <summary>
        /// Non-null while a device write runs. saveGammaData, showMessage and the correction
        /// enabling thread all test it as a busy flag.
        /// </summary>
        private Thread saveThread;

        /// <summary>
        /// Input positions, in percent, of the 12 editable points; column i of every gamma_table
        /// row and row i of load_data/work_data belong to gamma_point[i].
        /// </summary>
        private int[] gamma_point = new int[] { 5, 10, 15, 20, 30, 40, 50, 60, 70, 80, 90, 95 };
        /// <summary>
        /// Preset output levels (0..MAX_Y), one row per GCorrectionType value in enum order, so the
        /// enum value is used directly as the row index.
        /// </summary>
        private ushort[,] gamma_table = new ushort[,]
        {
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 },
            { 89, 158, 215, 273, 383, 482, 581, 672, 764, 854, 938, 981 },
            { 78, 142, 197, 254, 363, 462, 563, 656, 752, 845, 933, 979 },
            { 68, 128, 181, 236, 344, 444, 545, 641, 740, 837, 929, 977 },
            { 60, 115, 166, 220, 325, 425, 528, 626, 728, 828, 924, 974 },
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 },
            { 45, 94, 139, 190, 292, 391, 496, 598, 704, 812, 916, 970 },
            { 40, 84, 128, 176, 276, 375, 481, 584, 693, 804, 911, 967 },
            { 35, 76, 117, 164, 261, 360, 466, 571, 682, 796, 907, 965 },
            { 30, 69, 107, 152, 248, 345, 451, 557, 671, 788, 902, 963 },
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 },
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 },
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 },
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 },
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 },
            { 52, 104, 152, 204, 308, 408, 512, 612, 716, 820, 920, 972 }
        };
        /// <summary>
        /// The 12 output levels of the curve being shown and edited. Edits land here first and
        /// reach work_data only through setWorkData.
        /// </summary>
        private ushort[] graph_data = new ushort[POINT_NUM];
        /// <summary>
        /// Curves as read from the device, indexed [point, channel] with channel 0 = red, 1 =
        /// green, 2 = blue. Reset copies these back into work_data.
        /// </summary>
        private ushort[,] load_data = new ushort[POINT_NUM, 3];
        /// <summary>
        /// Curves as currently applied, same layout as load_data. This is what is written to the
        /// device and to the file.
        /// </summary>
        private ushort[,] work_data = new ushort[POINT_NUM, 3];

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from the finalizer,
        /// then lets the base form release its controls.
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
        /// Designer-built layout. It creates all controls, nests them inside gboxAdjust and
        /// gboxColor, and wires every event handler used below. The graph picture box sits at (410,
        /// 30) inside gboxAdjust at (20, 155), which getImagePoint relies on. timerGraph starts
        /// enabled here, but the constructor switches it off through enableGraph.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(createGamma));
            this.timerGraph = new System.Windows.Forms.Timer(this.components);
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.warning_help = new System.Windows.Forms.Label();
            this.Title = new System.Windows.Forms.Label();
            this.topLine = new System.Windows.Forms.PictureBox();
            this.Wizard = new System.Windows.Forms.Label();
            this.gboxAdjust = new System.Windows.Forms.GroupBox();
            this.listCorrection = new System.Windows.Forms.ListBox();
            this.point_cursor = new System.Windows.Forms.PictureBox();
            this.label_100 = new System.Windows.Forms.Label();
            this.label_50 = new System.Windows.Forms.Label();
            this.label_0 = new System.Windows.Forms.Label();
            this.label_0_0 = new System.Windows.Forms.Label();
            this.label_0_512 = new System.Windows.Forms.Label();
            this.label_0_1023 = new System.Windows.Forms.Label();
            this.labelOutputValue = new System.Windows.Forms.Label();
            this.labelInputValue = new System.Windows.Forms.Label();
            this.labelOutput = new System.Windows.Forms.Label();
            this.labelInput = new System.Windows.Forms.Label();
            this.pbxGraph = new System.Windows.Forms.PictureBox();
            this.sliderOutput = new Icon_Library.Custom_slider();
            this.sliderInput = new Icon_Library.Custom_slider();
            this.gboxColor = new System.Windows.Forms.GroupBox();
            this.swBlue = new Icon_Library.Switch();
            this.swGreen = new Icon_Library.Switch();
            this.swRed = new Icon_Library.Switch();
            this.swWhite = new Icon_Library.Switch();
            this.menuCorrection = new Icon_Library.Menu_text();
            this.swSave = new Icon_Library.Switch();
            this.swReset = new Icon_Library.Switch();
            this.menuTarget = new Icon_Library.Menu_text();
            this.totop = new Icon_Library.Switch();
            this.listTarget = new System.Windows.Forms.ListBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            this.gboxAdjust.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.point_cursor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxGraph)).BeginInit();
            this.gboxColor.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerGraph
            // 
            this.timerGraph.Enabled = true;
            this.timerGraph.Tick += new System.EventHandler(this.timerGraph_Tick);
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 59;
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
            this.warning_help.TabIndex = 60;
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
            this.Title.TabIndex = 61;
            this.Title.Text = "Title";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // topLine
            // 
            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(800, 1);
            this.topLine.TabIndex = 62;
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
            this.Wizard.TabIndex = 63;
            this.Wizard.Text = "Wizard";
            // 
            // gboxAdjust
            // 
            this.gboxAdjust.BackColor = System.Drawing.Color.Transparent;
            this.gboxAdjust.Controls.Add(this.listCorrection);
            this.gboxAdjust.Controls.Add(this.point_cursor);
            this.gboxAdjust.Controls.Add(this.label_100);
            this.gboxAdjust.Controls.Add(this.label_50);
            this.gboxAdjust.Controls.Add(this.label_0);
            this.gboxAdjust.Controls.Add(this.label_0_0);
            this.gboxAdjust.Controls.Add(this.label_0_512);
            this.gboxAdjust.Controls.Add(this.label_0_1023);
            this.gboxAdjust.Controls.Add(this.labelOutputValue);
            this.gboxAdjust.Controls.Add(this.labelInputValue);
            this.gboxAdjust.Controls.Add(this.labelOutput);
            this.gboxAdjust.Controls.Add(this.labelInput);
            this.gboxAdjust.Controls.Add(this.pbxGraph);
            this.gboxAdjust.Controls.Add(this.sliderOutput);
            this.gboxAdjust.Controls.Add(this.sliderInput);
            this.gboxAdjust.Controls.Add(this.gboxColor);
            this.gboxAdjust.Controls.Add(this.menuCorrection);
            this.gboxAdjust.Location = new System.Drawing.Point(20, 155);
            this.gboxAdjust.Name = "gboxAdjust";
            this.gboxAdjust.Size = new System.Drawing.Size(760, 370);
            this.gboxAdjust.TabIndex = 64;
            this.gboxAdjust.TabStop = false;
            // 
            // listCorrection
            // 
            this.listCorrection.BackColor = System.Drawing.Color.Black;
            this.listCorrection.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listCorrection.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listCorrection.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.listCorrection.FormattingEnabled = true;
            this.listCorrection.ItemHeight = 15;
            this.listCorrection.Items.AddRange(new object[] { "-" });
            this.listCorrection.Location = new System.Drawing.Point(191, 43);
            this.listCorrection.Name = "listCorrection";
            this.listCorrection.Size = new System.Drawing.Size(114, 15);
            this.listCorrection.TabIndex = 92;
            this.listCorrection.Visible = false;
            this.listCorrection.SelectedIndexChanged += new System.EventHandler(this.listCorrection_SelectedIndexChanged);
            // 
            // point_cursor
            // 
            this.point_cursor.Image = global::AppCtrl.Properties.Resources.pointer;
            this.point_cursor.Location = new System.Drawing.Point(500, 250);
            this.point_cursor.Name = "point_cursor";
            this.point_cursor.Size = new System.Drawing.Size(16, 16);
            this.point_cursor.TabIndex = 15;
            this.point_cursor.TabStop = false;
            // 
            // label_100
            // 
            this.label_100.AutoSize = true;
            this.label_100.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_100.ForeColor = System.Drawing.Color.Gainsboro;
            this.label_100.Location = new System.Drawing.Point(700, 340);
            this.label_100.Name = "label_100";
            this.label_100.Size = new System.Drawing.Size(55, 17);
            this.label_100.TabIndex = 14;
            this.label_100.Text = "100(%)";
            // 
            // label_50
            // 
            this.label_50.AutoSize = true;
            this.label_50.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_50.ForeColor = System.Drawing.Color.Gainsboro;
            this.label_50.Location = new System.Drawing.Point(565, 340);
            this.label_50.Name = "label_50";
            this.label_50.Size = new System.Drawing.Size(24, 17);
            this.label_50.TabIndex = 13;
            this.label_50.Text = "50";
            // 
            // label_0
            // 
            this.label_0.AutoSize = true;
            this.label_0.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_0.ForeColor = System.Drawing.Color.Gainsboro;
            this.label_0.Location = new System.Drawing.Point(405, 340);
            this.label_0.Name = "label_0";
            this.label_0.Size = new System.Drawing.Size(16, 17);
            this.label_0.TabIndex = 12;
            this.label_0.Text = "0";
            // 
            // label_0_0
            // 
            this.label_0_0.AutoSize = true;
            this.label_0_0.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_0_0.ForeColor = System.Drawing.Color.Gainsboro;
            this.label_0_0.Location = new System.Drawing.Point(388, 327);
            this.label_0_0.Name = "label_0_0";
            this.label_0_0.Size = new System.Drawing.Size(16, 17);
            this.label_0_0.TabIndex = 11;
            this.label_0_0.Text = "0";
            // 
            // label_0_512
            // 
            this.label_0_512.AutoSize = true;
            this.label_0_512.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_0_512.ForeColor = System.Drawing.Color.Gainsboro;
            this.label_0_512.Location = new System.Drawing.Point(372, 175);
            this.label_0_512.Name = "label_0_512";
            this.label_0_512.Size = new System.Drawing.Size(32, 17);
            this.label_0_512.TabIndex = 10;
            this.label_0_512.Text = "512";
            // 
            // label_0_1023
            // 
            this.label_0_1023.AutoSize = true;
            this.label_0_1023.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_0_1023.ForeColor = System.Drawing.Color.Gainsboro;
            this.label_0_1023.Location = new System.Drawing.Point(364, 22);
            this.label_0_1023.Name = "label_0_1023";
            this.label_0_1023.Size = new System.Drawing.Size(40, 17);
            this.label_0_1023.TabIndex = 9;
            this.label_0_1023.Text = "1023";
            // 
            // labelOutputValue
            // 
            this.labelOutputValue.BackColor = System.Drawing.Color.Black;
            this.labelOutputValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOutputValue.ForeColor = System.Drawing.Color.Orange;
            this.labelOutputValue.Location = new System.Drawing.Point(77, 298);
            this.labelOutputValue.Name = "labelOutputValue";
            this.labelOutputValue.Size = new System.Drawing.Size(55, 22);
            this.labelOutputValue.TabIndex = 8;
            this.labelOutputValue.Text = "0";
            this.labelOutputValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInputValue
            // 
            this.labelInputValue.BackColor = System.Drawing.Color.Black;
            this.labelInputValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInputValue.ForeColor = System.Drawing.Color.Orange;
            this.labelInputValue.Location = new System.Drawing.Point(77, 245);
            this.labelInputValue.Name = "labelInputValue";
            this.labelInputValue.Size = new System.Drawing.Size(55, 22);
            this.labelInputValue.TabIndex = 7;
            this.labelInputValue.Text = "0%";
            this.labelInputValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelOutput
            // 
            this.labelOutput.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOutput.ForeColor = System.Drawing.Color.Orange;
            this.labelOutput.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelOutput.Location = new System.Drawing.Point(20, 300);
            this.labelOutput.Name = "labelOutput";
            this.labelOutput.Size = new System.Drawing.Size(60, 22);
            this.labelOutput.TabIndex = 6;
            this.labelOutput.Text = "Output";
            // 
            // labelInput
            // 
            this.labelInput.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput.ForeColor = System.Drawing.Color.Orange;
            this.labelInput.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelInput.Location = new System.Drawing.Point(20, 247);
            this.labelInput.Name = "labelInput";
            this.labelInput.Size = new System.Drawing.Size(60, 22);
            this.labelInput.TabIndex = 5;
            this.labelInput.Text = "Input";
            // 
            // pbxGraph
            // 
            this.pbxGraph.BackColor = System.Drawing.Color.Black;
            this.pbxGraph.Location = new System.Drawing.Point(410, 30);
            this.pbxGraph.Name = "pbxGraph";
            this.pbxGraph.Size = new System.Drawing.Size(330, 307);
            this.pbxGraph.TabIndex = 4;
            this.pbxGraph.TabStop = false;
            this.pbxGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxGraph_Paint);
            this.pbxGraph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxGraph_MouseDown);
            this.pbxGraph.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxGraph_MouseUp);
            // 
            // sliderOutput
            // 
            this.sliderOutput.BackColor = System.Drawing.Color.Transparent;
            this.sliderOutput.Location = new System.Drawing.Point(150, 298);
            this.sliderOutput.Maximum = 100;
            this.sliderOutput.Minimum = 0;
            this.sliderOutput.Name = "sliderOutput";
            this.sliderOutput.Size = new System.Drawing.Size(205, 20);
            this.sliderOutput.SliderEnabled = true;
            this.sliderOutput.SmallChange = 1;
            this.sliderOutput.TabIndex = 3;
            this.sliderOutput.Value = 0;
            this.sliderOutput.ValueList = null;
            this.sliderOutput.ValueChanged += new System.EventHandler(this.sliderOutput_ValueChanged);
            this.sliderOutput.LeftClick += new System.EventHandler(this.sliderOutput_LeftClick);
            this.sliderOutput.RightClick += new System.EventHandler(this.sliderOutput_RightClick);
            this.sliderOutput.SliderMouseUp += new System.EventHandler(this.sliderOutput_SliderMouseUp);
            // 
            // sliderInput
            // 
            this.sliderInput.BackColor = System.Drawing.Color.Transparent;
            this.sliderInput.Location = new System.Drawing.Point(150, 247);
            this.sliderInput.Maximum = 100;
            this.sliderInput.Minimum = 0;
            this.sliderInput.Name = "sliderInput";
            this.sliderInput.Size = new System.Drawing.Size(205, 20);
            this.sliderInput.SliderEnabled = true;
            this.sliderInput.SmallChange = 1;
            this.sliderInput.TabIndex = 2;
            this.sliderInput.Value = 0;
            this.sliderInput.ValueList = null;
            this.sliderInput.ValueChanged += new System.EventHandler(this.sliderInput_ValueChanged);
            // 
            // gboxColor
            // 
            this.gboxColor.Controls.Add(this.swBlue);
            this.gboxColor.Controls.Add(this.swGreen);
            this.gboxColor.Controls.Add(this.swRed);
            this.gboxColor.Controls.Add(this.swWhite);
            this.gboxColor.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gboxColor.ForeColor = System.Drawing.Color.Gainsboro;
            this.gboxColor.Location = new System.Drawing.Point(23, 97);
            this.gboxColor.Name = "gboxColor";
            this.gboxColor.Size = new System.Drawing.Size(320, 104);
            this.gboxColor.TabIndex = 1;
            this.gboxColor.TabStop = false;
            this.gboxColor.Text = "Color";
            // 
            // swBlue
            // 
            this.swBlue.BackColor = System.Drawing.Color.Transparent;
            this.swBlue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("swBlue.BackgroundImage")));
            this.swBlue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.swBlue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.swBlue.Language = 0;
            this.swBlue.Location = new System.Drawing.Point(241, 41);
            this.swBlue.Name = "swBlue";
            this.swBlue.Size = new System.Drawing.Size(57, 35);
            this.swBlue.SwitchType = 73;
            this.swBlue.TabIndex = 3;
            this.swBlue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.swBlue_MouseUp);
            // 
            // swGreen
            // 
            this.swGreen.BackColor = System.Drawing.Color.Transparent;
            this.swGreen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("swGreen.BackgroundImage")));
            this.swGreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.swGreen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.swGreen.Language = 0;
            this.swGreen.Location = new System.Drawing.Point(168, 41);
            this.swGreen.Name = "swGreen";
            this.swGreen.Size = new System.Drawing.Size(57, 35);
            this.swGreen.SwitchType = 72;
            this.swGreen.TabIndex = 2;
            this.swGreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.swGreen_MouseUp);
            // 
            // swRed
            // 
            this.swRed.BackColor = System.Drawing.Color.Transparent;
            this.swRed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("swRed.BackgroundImage")));
            this.swRed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.swRed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.swRed.Language = 0;
            this.swRed.Location = new System.Drawing.Point(95, 41);
            this.swRed.Name = "swRed";
            this.swRed.Size = new System.Drawing.Size(57, 35);
            this.swRed.SwitchType = 71;
            this.swRed.TabIndex = 1;
            this.swRed.MouseUp += new System.Windows.Forms.MouseEventHandler(this.swRed_MouseUp);
            // 
            // swWhite
            // 
            this.swWhite.BackColor = System.Drawing.Color.Transparent;
            this.swWhite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("swWhite.BackgroundImage")));
            this.swWhite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.swWhite.Cursor = System.Windows.Forms.Cursors.Hand;
            this.swWhite.Language = 0;
            this.swWhite.Location = new System.Drawing.Point(23, 41);
            this.swWhite.Name = "swWhite";
            this.swWhite.Size = new System.Drawing.Size(57, 35);
            this.swWhite.SwitchType = 70;
            this.swWhite.TabIndex = 0;
            this.swWhite.MouseUp += new System.Windows.Forms.MouseEventHandler(this.swWhite_MouseUp);
            // 
            // menuCorrection
            // 
            this.menuCorrection.BackColor = System.Drawing.Color.Transparent;
            this.menuCorrection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("menuCorrection.BackgroundImage")));
            this.menuCorrection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.menuCorrection.Location = new System.Drawing.Point(23, 45);
            this.menuCorrection.MenuType = ((Icon_Library.Menu_text.MenuName)(10));
            this.menuCorrection.Name = "menuCorrection";
            this.menuCorrection.selectIndex = 0;
            this.menuCorrection.Size = new System.Drawing.Size(320, 25);
            this.menuCorrection.TabIndex = 0;
            this.menuCorrection.WindowText = null;
            this.menuCorrection.textBase_DClk += new System.EventHandler(this.menuCorrection_textBase_DClk);
            // 
            // swSave
            // 
            this.swSave.BackColor = System.Drawing.Color.Transparent;
            this.swSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("swSave.BackgroundImage")));
            this.swSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.swSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.swSave.Language = 0;
            this.swSave.Location = new System.Drawing.Point(650, 540);
            this.swSave.Name = "swSave";
            this.swSave.Size = new System.Drawing.Size(113, 35);
            this.swSave.SwitchType = 4;
            this.swSave.TabIndex = 67;
            this.swSave.MouseEnter += new System.EventHandler(this.swSave_MouseEnter);
            this.swSave.MouseLeave += new System.EventHandler(this.swSave_MouseLeave);
            this.swSave.MouseUp += new System.Windows.Forms.MouseEventHandler(this.swSave_MouseUp);
            // 
            // swReset
            // 
            this.swReset.BackColor = System.Drawing.Color.Transparent;
            this.swReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("swReset.BackgroundImage")));
            this.swReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.swReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.swReset.Language = 0;
            this.swReset.Location = new System.Drawing.Point(480, 540);
            this.swReset.Name = "swReset";
            this.swReset.Size = new System.Drawing.Size(113, 35);
            this.swReset.SwitchType = 18;
            this.swReset.TabIndex = 66;
            this.swReset.MouseEnter += new System.EventHandler(this.swReset_MouseEnter);
            this.swReset.MouseLeave += new System.EventHandler(this.swReset_MouseLeave);
            this.swReset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.swReset_MouseUp);
            // 
            // menuTarget
            // 
            this.menuTarget.BackColor = System.Drawing.Color.Transparent;
            this.menuTarget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("menuTarget.BackgroundImage")));
            this.menuTarget.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.menuTarget.Location = new System.Drawing.Point(43, 115);
            this.menuTarget.MenuType = ((Icon_Library.Menu_text.MenuName)(9));
            this.menuTarget.Name = "menuTarget";
            this.menuTarget.selectIndex = 0;
            this.menuTarget.Size = new System.Drawing.Size(320, 25);
            this.menuTarget.TabIndex = 65;
            this.menuTarget.WindowText = null;
            this.menuTarget.textBase_DClk += new System.EventHandler(this.menuTarget_textBase_DClk);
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
            this.totop.TabIndex = 0;
            this.totop.MouseEnter += new System.EventHandler(this.totop_MouseEnter);
            this.totop.MouseLeave += new System.EventHandler(this.totop_MouseLeave);
            this.totop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.totop_MouseUp);
            // 
            // listTarget
            // 
            this.listTarget.BackColor = System.Drawing.Color.Black;
            this.listTarget.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listTarget.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listTarget.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.listTarget.FormattingEnabled = true;
            this.listTarget.ItemHeight = 15;
            this.listTarget.Items.AddRange(new object[] { "-" });
            this.listTarget.Location = new System.Drawing.Point(211, 115);
            this.listTarget.Name = "listTarget";
            this.listTarget.Size = new System.Drawing.Size(114, 15);
            this.listTarget.TabIndex = 91;
            this.listTarget.Visible = false;
            this.listTarget.SelectedIndexChanged += new System.EventHandler(this.listTarget_SelectedIndexChanged);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Gamma Data (*.jgd)|*.jgd|All Files|*.*";
            this.saveFileDialog.Title = "Save Gamma Data";
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // createGamma
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.listTarget);
            this.Controls.Add(this.swSave);
            this.Controls.Add(this.swReset);
            this.Controls.Add(this.menuTarget);
            this.Controls.Add(this.gboxAdjust);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.totop);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "createGamma";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.createGamma_FormClosing);
            this.Load += new System.EventHandler(this.createGamma_Load);
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            this.gboxAdjust.ResumeLayout(false);
            this.gboxAdjust.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.point_cursor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxGraph)).EndInit();
            this.gboxColor.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
 
        /// <summary>
        /// Starts every channel at the default preset until the device has been read. Adjustment
        /// and graph stay disabled until a target table is picked and loaded.
        /// </summary>
        public createGamma()
        {
            // Must run first, because every statement below sets properties on controls it
            // creates.
            InitializeComponent();

            // Only a default. It is replaced when the user picks from listTarget, which also
            // starts the first device read.
            target_table = GTargetType.CUSTOM1;

            // These projector types have no Normal preset, so 2.2 is their starting correction.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                target_correction = GCorrectionType.GC22;
            }
            else
            {
                target_correction = GCorrectionType.GCNormal;
            }
            
            target_color = GColorType.White;

            // Fills graph_data with the starting preset, then copies it into all three channels of
            // load_data and work_data. Until a device read succeeds, Reset returns to this preset.
            initGraphData(target_correction);
            for (int j = 0; j < 3; j++)
            {
                for (int i = 0; i < POINT_NUM; i++)
                {
                    load_data[i, j] = graph_data[i];
                    work_data[i, j] = graph_data[i];
                }
            }
            // Point 0 is selected first, matching the sliderInput value set to gamma_point[0] just
            // below.
            current_point = 0;
            // No point is being dragged at start, so timerGraph_Tick does nothing.
            mouse_point = -1;

            sliderInput.Maximum = MAX_X;
            // ValueList makes the input slider land on the point positions, so getCurrentPoint
            // always finds an exact point.
            sliderInput.ValueList = gamma_point;
            sliderInput.Value = gamma_point[0];

            // The output slider spans the full 0..1023 output range, so its value can be stored in
            // graph_data unchanged.
            sliderOutput.Maximum = MAX_Y;

            // Parenting the cursor image to the graph makes its Location relative to the graph,
            // matching the draw coordinates set in pbxGraph_Paint.
            pbxGraph.Controls.Add(point_cursor);

            // Both menus show "-" until a target or correction is chosen.
            menuTarget.WindowText = "-";
            menuCorrection.WindowText = "-";

            // Editing and the graph stay off here, and this also stops the designer-enabled timer.
            // Only doneLoadGammaData turns them on.
            enableAdjust(false);
            enableGraph(false);

            // Title and wizard text come from the shared resource manager, so they follow the
            // application's language.
            Title.Text = Program.mainCtrl.rm.GetString("str_title_createGamma");
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_createGamma");
        }

        /// <summary>
        /// Parameterless signatures used to marshal the done handlers onto the UI thread with
        /// Invoke.
        /// </summary>
        delegate void delegateDone();
        /// <summary>
        /// Same signature for showMessage, which the worker threads invoke after each device call.
        /// </summary>
        delegate void delegateShowMessage();

        /// <summary>
        /// Reads all three channels of target_table on a worker thread. A second request while one
        /// is running is ignored. The controls that could start a conflicting action stay disabled
        /// until doneLoadGammaData runs.
        /// </summary>
        private void loadGammaData()
        {
            // A running read owns the UI until it finishes, so a repeated request returns without
            // starting a second thread.
            if(loadThread != null)
            {
                return;
            }

            // The target menu and the back button are disabled so that neither a new table choice
            // nor leaving the screen can overlap the read.
            menuTarget.Enabled = false;

            totop.Enabled = false;

            enableAdjust(false);
            enableGraph(false);

            // The wait cursor stays until doneLoadGammaData sets the arrow cursor again.
            this.Cursor = Cursors.WaitCursor;

            // The read runs off the UI thread so the form keeps painting while the device answers.
            loadThread = new Thread(doLoadGammaData);
            loadThread.Start();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke once every channel is read. Clearing loadThread
        /// last is what allows the next load.
        /// </summary>
        private void doneLoadGammaData()
        {
            // Fills graph_data from the freshly loaded work_data for the selected colour.
            // listTarget_SelectedIndexChanged set White, so the green channel is what is shown.
            setGraphData();

            // The correction choice is reset to "-" because the loaded curve need not match any
            // preset.
            listCorrection.Items.Clear();
            listCorrection.Items.AddRange(new object[] { "-" });
            menuCorrection.WindowText = "-";
            menuCorrection.Invalidate();

            pbxGraph.Invalidate();

            // Shows the current point's loaded output level. The output slider's change handler
            // writes this same value back into graph_data.
            sliderOutput.Value = graph_data[current_point];

            menuTarget.Enabled = true;

            totop.Enabled = true;

            // Editing and graph interaction are enabled only after a successful read or after the
            // catch path re-invokes this method.
            enableAdjust(true);
            enableGraph(true);

            this.Cursor = Cursors.Arrow;

            // Clearing the field last keeps loadGammaData from starting a second read while the
            // controls are still being restored.
            loadThread = null;
        }

        /// <summary>
        /// The device is switched with setToCompatible before the reads and back with setToCEDIA
        /// after. showMessage runs after every read so that an error stops the sequence before the
        /// next channel.
        /// </summary>
        private void doLoadGammaData()
        {
            // Both delegates are built once and reused for every Invoke in this method.
            delegateDone d = new delegateDone(doneLoadGammaData);
            delegateShowMessage e = new delegateShowMessage(showMessage);
            try
            {
                // Every read is bracketed by this mode switch, and setToCEDIA below returns the
                // device when all three channels are done.
                Program.mainCtrl.setToCompatible();

                ushort[] buff;
                // Loop index i is the channel number 0, 1, 2 sent to the device and also the
                // column written in load_data and work_data.
                for (int i = 0; i < 3; i++)
                {
                    // Returns the channel's 12 values through buff. Entry j becomes the level for
                    // gamma_point[j].
                    Program.mainCtrl.getManualGammaData((ushort)target_table, (ushort)i, out buff);
                    // showMessage may close the form and abort this thread here, in which case the
                    // remaining channels are not read.
                    this.Invoke(e);
                    // A null buffer leaves that channel's previous values in load_data and
                    // work_data.
                    if(buff != null)
                    {
                        for (int j = 0; j < POINT_NUM; j++)
                        {
                            load_data[j, i] = buff[j];
                            work_data[j, i] = buff[j];
                        }
                    }
                }

                // Runs only when all three reads return without an exception.
                Program.mainCtrl.setToCEDIA();

                // Invoke blocks until doneLoadGammaData has finished on the UI thread.
                this.Invoke(d);
            }
            catch (System.Exception ex)
            {
                // The done handler still runs, so the controls come back, unless the form is
                // being closed (abort) or already gone.
                if (!(ex is ThreadAbortException) && !this.IsDisposed)
                {
                    // The form's handle may already be gone, so any failure of this last Invoke is
                    // swallowed.
                    try { this.Invoke(d); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Writes work_data to the device on a worker thread. do_save_flag makes the graph ignore
        /// mouse presses until doneSaveGammaData clears it. Calls made while a save is running are
        /// dropped, not queued.
        /// </summary>
        private void saveGammaData()
        {
            // A write already in progress causes this call to be ignored. The curve it would have
            // sent is still kept in work_data.
            if (saveThread != null)
            {
                return;
            }

            // These are the controls that could change work_data or the target while a write is
            // running. doneSaveGammaData re-enables exactly this set.
            menuTarget.Enabled = false;
            menuCorrection.Enabled = false;
            sliderInput.Enabled = false;
            sliderOutput.Enabled = false;

            gboxColor.Enabled = false;

            totop.Enabled = false;

            swReset.Enabled = false;
            swSave.Enabled = false;

            this.Cursor = Cursors.WaitCursor;

            // Set before the thread starts so that no graph press slips in between.
            do_save_flag = true;
            // The worker reads work_data, which the UI thread must not change until
            // doneSaveGammaData runs.
            saveThread = new Thread(doSaveGammaData);
            saveThread.Start();
        }

        /// <summary>
        /// Undoes everything saveGammaData disabled. It leaves gboxAdjust and graph_enable as they
        /// were.
        /// </summary>
        private void doneSaveGammaData()
        {
            menuTarget.Enabled = true;
            menuCorrection.Enabled = true;
            sliderInput.Enabled = true;
            sliderOutput.Enabled = true;

            gboxColor.Enabled = true;

            totop.Enabled = true;

            swReset.Enabled = true;
            swSave.Enabled = true;

            this.Cursor = Cursors.Arrow;

            // Cleared last, so graph mouse handling and new saves become possible only after every
            // control is back.
            do_save_flag = false;
            saveThread = null;
        }

        /// <summary>
        /// Writes only the selected channel, unless White is selected, in which case all three are
        /// written in turn. The same setToCompatible/setToCEDIA bracket as the load is used.
        /// </summary>
        private void doSaveGammaData()
        {
            delegateDone d = new delegateDone(doneSaveGammaData);
            delegateShowMessage e = new delegateShowMessage(showMessage);
            try
            {
                // One buffer is reused for every channel. Each write fills all 12 entries before
                // the call.
                ushort[] buff = new ushort[POINT_NUM];

                Program.mainCtrl.setToCompatible();

                // The switch maps the colour choice to a device channel number and the matching
                // work_data column.
                switch (target_color)
                {
                    case GColorType.Red:
                        for (int i = 0; i < POINT_NUM; i++)
                        {
                            buff[i] = work_data[i, 0];
                        }
                        // Sends channel 0, taken from column 0 of work_data.
                        Program.mainCtrl.setManualGammaData((ushort)target_table, 0, buff);
                        this.Invoke(e);
                        break;

                    case GColorType.Green:
                        for (int i = 0; i < POINT_NUM; i++)
                        {
                            buff[i] = work_data[i, 1];
                        }
                        // Sends channel 1, taken from column 1 of work_data.
                        Program.mainCtrl.setManualGammaData((ushort)target_table, 1, buff);
                        this.Invoke(e);
                        break;

                    case GColorType.Blue:
                        for (int i = 0; i < POINT_NUM; i++)
                        {
                            buff[i] = work_data[i, 2];
                        }
                        // Sends channel 2, taken from column 2 of work_data.
                        Program.mainCtrl.setManualGammaData((ushort)target_table, 2, buff);
                        this.Invoke(e);
                        break;

                    // White, the only remaining value, sends all three channels in order 0, 1, 2.
                    default:
                        for (int j = 0; j < 3; j++)
                        {
                            for (int i = 0; i < POINT_NUM; i++)
                            {
                                buff[i] = work_data[i, j];
                            }
                            // Channel j goes to the same table as the single-channel cases.
                            Program.mainCtrl.setManualGammaData((ushort)target_table, (ushort)j, buff);
                            this.Invoke(e);
                            // Pause between the three channel writes when all of them are sent.
                            Thread.Sleep(100);
                        }
                        break;
                }

                // Returns the device from the mode set before the writes. It runs only when every
                // write finished without an exception.
                Program.mainCtrl.setToCEDIA();
                // Blocks until doneSaveGammaData has re-enabled the controls on the UI thread.
                this.Invoke(d);
            }
            catch (Exception ex)
            {
                // The done handler still runs, so the controls come back, unless the form is
                // being closed (abort) or already gone.
                if (!(ex is ThreadAbortException) && !this.IsDisposed)
                {
                    // Failures of this final Invoke, for example once the form is gone, are
                    // swallowed.
                    try { this.Invoke(d); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Called through Invoke after each device transfer. On an error it stops any running
        /// transfer, returns the device to CEDIA, restores the picture settings saved in
        /// createGamma_Load and goes back to the top menu.
        /// </summary>
        private void showMessage()
        {
            // When process_type is DO, this method does nothing and the transfer continues.
            if (Program.mainCtrl.process_type != AppControl.ProcessType.DO)
            {
                if(loadThread != null)
                {
                    // The worker is waiting on this Invoke. The abort reaches its catch as a
                    // ThreadAbortException, which skips the done handler, so the form is closed
                    // instead.
                    loadThread.Abort();
                    Program.mainCtrl.setToCEDIA();
                }
                if (saveThread != null)
                {
                    saveThread.Abort();
                    Program.mainCtrl.setToCEDIA();
                }
                // The message box is owned by this form and blocks until it is dismissed, before
                // any setting is restored.
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);

                // Device settings are restored only while the network connection is up.
                if (Program.mainCtrl.OkNetWork)
                {
                    // A value of -1 means nothing was saved, so nothing is restored. It is reset
                    // to -1 after restoring so the restore happens only once.
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) && (Program.mainCtrl.dynamic_ctrl_status_before != -1))
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                        Program.mainCtrl.dynamic_ctrl_status_before = -1;
                    }

                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9
                        || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7
                            || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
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

                // Focus returns to the main form and the top menu is shown before this form hides
                // and closes. Closing then runs createGamma_FormClosing.
                Program.mainCtrl.focusForm = (int)AppControl.TargetForm.Main;
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;

                this.Visible = false;
                this.Close();
            }
        }

        /// <summary>
        /// swReset and swSave sit on the form, outside gboxAdjust, so they must be switched
        /// separately from the group box.
        /// </summary>
        private void enableAdjust(bool ena)
        {
            if(ena)
            {
                gboxAdjust.Enabled = true;

                swReset.Enabled = true;
                swSave.Enabled = true;
            }
            else
            {
                gboxAdjust.Enabled = false;

                swReset.Enabled = false;
                swSave.Enabled = false;
            }
        }

        /// <summary>
        /// Turns graph drawing, mouse input, the point cursor image and the drag timer on or off
        /// together.
        /// </summary>
        private void enableGraph(bool ena)
        {
            if(ena)
            {
                graph_enable = true;
                pbxGraph.Enabled = true;
                point_cursor.Visible = true;
                // Restarting the timer lets timerGraph_Tick follow the mouse again while a point
                // is held.
                timerGraph.Enabled = true;
            }
            else
            {
                graph_enable = false;
                pbxGraph.Enabled = false;
                point_cursor.Visible = false;
                timerGraph.Enabled = false;
            }
        }

        /// <summary>
        /// Copies one preset row into graph_data. The enum value is the row index, so it must stay
        /// within the 16 rows of gamma_table.
        /// </summary>
        private void initGraphData(GCorrectionType collection)
        {
            // Fills all 12 entries. The row is chosen by casting the enum.
            for (int i = 0; i < POINT_NUM; i++)
            {
                graph_data[i] = gamma_table[(int)collection, i];
            }
        }

        /// <summary>
        /// Copies one work_data column into graph_data for display. Red, Green and Blue use columns
        /// 0, 1 and 2.
        /// </summary>
        private void setGraphData()
        {
            switch (target_color)
            {
                case GColorType.Red:
                    for (int i = 0; i < POINT_NUM; i++)
                    {
                        graph_data[i] = work_data[i, 0];
                    }
                    break;

                case GColorType.Green:
                    for (int i = 0; i < POINT_NUM; i++)
                    {
                        graph_data[i] = work_data[i, 1];
                    }
                    break;

                case GColorType.Blue:
                    for (int i = 0; i < POINT_NUM; i++)
                    {
                        graph_data[i] = work_data[i, 2];
                    }
                    break;

                default:
                    // White shows column 1, the green channel. Under White, setWorkData writes the
                    // same curve to all three columns.
                    for (int i = 0; i < POINT_NUM; i++)
                    {
                        graph_data[i] = work_data[i, 1];
                    }
                    break;
            }
        }

        /// <summary>
        /// With White selected the shown curve is copied to all three channels. Otherwise only the
        /// selected channel changes.
        /// </summary>
        private void setWorkData()
        {
            // The reverse of setGraphData. It stores the edited graph_data into work_data, which
            // is what saveGammaData sends.
            switch (target_color)
            {
                case GColorType.Red:
                    for (int i = 0; i < POINT_NUM; i++)
                    {
                        work_data[i, 0] = graph_data[i];
                    }
                    break;

                case GColorType.Green:
                    for (int i = 0; i < POINT_NUM; i++)
                    {
                        work_data[i, 1] = graph_data[i];
                    }
                    break;

                case GColorType.Blue:
                    for (int i = 0; i < POINT_NUM; i++)
                    {
                        work_data[i, 2] = graph_data[i];
                    }
                    break;

                default:
                    for (int j = 0; j < 3; j++)
                    {
                        for (int i = 0; i < POINT_NUM; i++)
                        {
                            work_data[i, j] = graph_data[i];
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns the screen cursor position into graph coordinates with Y pointing up, clamped to
        /// 0..width and 0..height. The graph sits inside gboxAdjust, so both offsets are
        /// subtracted. Example: with height 307, a cursor at the graph's top edge gives Y = 307.
        /// </summary>
        private Point getImagePoint()
        {
            // Cursor.Position is in screen coordinates. Converting it to client coordinates lets
            // the nested control offsets be subtracted.
            Point pos = Cursor.Position;
            Point cln = this.PointToClient(pos);
            Point ip = new Point();

            // Example: a client X of 595 gives 595 - 410 - 20 = 165, the middle of the
            // 330-pixel-wide graph.
            ip.X = cln.X - pbxGraph.Location.X - gboxAdjust.Location.X;
            ip.Y = pbxGraph.Size.Height - (cln.Y - pbxGraph.Location.Y - gboxAdjust.Location.Y);

            // The clamps keep a drag outside the graph pinned to its edges. The output therefore
            // stays in 0..1023 and the X range stays within the axis.
            if (ip.X < 0)
            {
                ip.X = 0;
            }
            if (ip.X > pbxGraph.Size.Width)
            {
                ip.X = pbxGraph.Size.Width;
            }
            if (ip.Y < 0)
            {
                ip.Y = 0;
            }
            if (ip.Y > pbxGraph.Size.Height)
            {
                ip.Y = pbxGraph.Size.Height;
            }

            return ip;
        }

        /// <summary>
        /// Scales a graph Y to an output level and truncates. Example: Y 150 of height 307 gives
        /// 150 * 1023 / 307 = 499.
        /// </summary>
        private ushort cnvImage2GammaData(Point ip)
        {
            // Integer arithmetic, so the result is truncated. A Y of 0 gives 0 and a Y equal to
            // the height gives exactly 1023.
            int gd = ip.Y * MAX_Y / pbxGraph.Size.Height;

            // The value is at most 1023, so the narrowing cast cannot overflow for inputs from
            // getImagePoint.
            return (ushort)(gd);
        }

        /// <summary>
        /// Graph position of a point with Y pointing up, as getImagePoint returns. Example: input
        /// 50 and output 512 on a 330 x 307 graph give X = 165, Y = 512 * 307 / 1023 = 153.
        /// </summary>
        private Point cnvGammaData2Image(int gp, int gd)
        {
            Point ip = new Point();

            // The X pixel is proportional to the input percent. Example: input 95 gives 95 * 330 /
            // 100 = 313.
            ip.X = gp * pbxGraph.Size.Width / MAX_X;
            ip.Y = gd * pbxGraph.Size.Height / MAX_Y;

            return ip;
        }

        /// <summary>
        /// Same as cnvGammaData2Image but with Y flipped for drawing. The example point above gets
        /// Y = 307 - 153 = 154.
        /// </summary>
        private Point cnvGammaData2DrawPoint(int gp, int gd)
        {
            Point dp = new Point();

            dp.X = gp * pbxGraph.Size.Width / MAX_X;
            // Output 0 maps to the bottom edge (Y = height) and 1023 to the top edge (Y = 0),
            // since screen Y grows downward.
            dp.Y = pbxGraph.Size.Height - (gd * pbxGraph.Size.Height / MAX_Y);

            return dp;
        }

        /// <summary>
        /// Picks the highest point whose input does not exceed the slider value, scanning from
        /// index 11 down to 1. Anything below gamma_point[1] falls back to point 0. Example: 45
        /// gives index 5 (input 40), and 3 gives 0.
        /// </summary>
        private int getCurrentPoint()
        {
            int cp = 0;
            int val = sliderInput.Value; 

            // The scan starts at the last index, 11. It must change if the number of points
            // changes.
            for(int j = 11; j > 0; j--)
            {
                if(val >= gamma_point[j])
                {
                    cp = j;
                    break;
                }
            }

            return cp;
        }

        /// <summary>
        /// Turns dynamic control, and HDR10/HLG picture modes on the NX models, off while this
        /// screen is open, keeping the old values for restoring. A kept value other than -1 is not
        /// overwritten, so reopening the screen does not lose the first saved state.
        /// </summary>
        private void createGamma_Load(object sender, EventArgs e)
        {
            // The -1 check and the stored value live on the shared mainCtrl. The saved state
            // therefore outlives this form and is shared with showMessage and totop_MouseUp.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) && (-1 == Program.mainCtrl.dynamic_ctrl_status_before))
            {
                int stts = 0;
                // Reads the current status first. Only a nonzero status is switched to 0 and
                // remembered.
                Program.mainCtrl.getDynamicCtrlStatus(out stts);
                // If the status is already 0, nothing is stored, the field stays -1, and nothing
                // is restored on exit.
                if(stts != 0)
                {
                    Program.mainCtrl.setDynamicCtrlStatus(0);
                    Program.mainCtrl.dynamic_ctrl_status_before = stts;
                }
            }

            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7
                    || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                if (-1 == Program.mainCtrl.hdr10_picturemode_before)
                {
                    int hdr = 0;
                    // The HDR10 and HLG modes are handled independently. Each keeps its own saved
                    // value and -1 marker.
                    Program.mainCtrl.getHDR10PictureMode(out hdr);
                    if (hdr != 0)
                    {
                        Program.mainCtrl.setHDR10PictureMode(0);
                        Program.mainCtrl.hdr10_picturemode_before = hdr;
                    }
                }
                if (-1 == Program.mainCtrl.hlg_picturemode_before)
                {
                    int hlg = 0;
                    Program.mainCtrl.getHLGPictureMode(out hlg);
                    if (hlg != 0)
                    {
                        Program.mainCtrl.setHLGPictureMode(0);
                        Program.mainCtrl.hlg_picturemode_before = hlg;
                    }
                }
            }
        }

        /// <summary>
        /// Stops any transfer still running and returns the device to CEDIA before the network is
        /// shut down.
        /// </summary>
        private void createGamma_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Aborting here makes the worker's catch skip its done handler, so no Invoke runs
            // against the closing form.
            if (loadThread != null)
            {
                loadThread.Abort();
            }
            if (saveThread != null)
            {
                saveThread.Abort();
            }
            
            // Focus is handed back to the main form whether or not the network is up.
            Program.mainCtrl.focusForm = (int)AppControl.TargetForm.Main;
            if (Program.mainCtrl.OkNetWork)
            {
                // The device is returned to its normal mode before the connection is shut down,
                // since no device call is possible afterwards.
                Program.mainCtrl.setToCEDIA();
                Program.mainCtrl.shutDownNetwork();
            }
        }

        /// <summary>
        /// click_flag stops a second click from running the restore and close again.
        /// </summary>
        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            // Repeated clicks are ignored, because the device settings may already have been
            // restored and the form closed.
            if (click_flag == true)
            {
                return;
            }
            click_flag = true;

            // Restoring runs only while connected. Each saved value is reset to -1 after use so it
            // is applied once.
            if (Program.mainCtrl.OkNetWork)
            {
                if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) && (Program.mainCtrl.dynamic_ctrl_status_before != -1))
                {
                    Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                    Program.mainCtrl.dynamic_ctrl_status_before = -1;
                }

                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9
                    || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7
                        || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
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

            // The top menu is shown before this form hides, so one window is always visible. Close
            // then runs createGamma_FormClosing.
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            
            this.Visible = false;
            this.Close();
        }

        private void totop_MouseEnter(object sender, EventArgs e)
        {
            // The help text is set on every enter, but the label and icon appear only when
            // onFocusHelp is true.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn16");
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = true;
            }
            // The icon image is replaced each time, whether or not it is shown.
            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = true;
            }
        }

        private void totop_MouseLeave(object sender, EventArgs e)
        {
            // Hiding happens only when onFocusHelp is true, matching the condition under which
            // MouseEnter showed them.
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = false;
            }
        }

        /// <summary>
        /// While a point is held, it follows the cursor on every tick. Setting sliderOutput also
        /// redraws through its ValueChanged handler.
        /// </summary>
        private void timerGraph_Tick(object sender, EventArgs e)
        {
            // With no point held, each tick does nothing. The designer sets no Interval, so the
            // Timer default of 100 ms applies.
            if(mouse_point != -1)
            {
                Point ip = getImagePoint();
                ushort val = cnvImage2GammaData(ip);

                // The dragged point's output follows the cursor height. Its input position is
                // fixed.
                graph_data[mouse_point] = val;

                // MouseDown moved sliderInput to this point, so the slider's change handler writes
                // to the same index.
                sliderOutput.Value = graph_data[mouse_point];

                pbxGraph.Invalidate();
            }
        }

        /// <summary>
        /// Catches the first point, in index order, within 15 pixels of the cursor on both axes. A
        /// miss leaves mouse_point at -1, so nothing is dragged.
        /// </summary>
        private void pbxGraph_MouseDown(object sender, MouseEventArgs e)
        {
            // While a write is running, graph presses are ignored, so mouse_point stays -1 and no
            // drag begins.
            if(do_save_flag)
            {
                return;
            }

            // Both the cursor and the points below use Y-up graph coordinates, so they can be
            // compared directly.
            Point ip = getImagePoint();

            for (int i = 0; i < POINT_NUM; i++)
            {
                // Example: point 6 (input 50, output 512) lies at (165, 153). A press at (170,
                // 160) is within 15 pixels on both axes, so point 6 is caught.
                Point gp = cnvGammaData2Image(gamma_point[i], graph_data[i]);
                if (gp.X - 15 <= ip.X && ip.X <= gp.X + 15 && gp.Y - 15 <= ip.Y && ip.Y <= gp.Y + 15)
                {
                    mouse_point = i;

                    // Moving sliderInput updates current_point through its change handler. The
                    // point then becomes the selected one before the output slider is set.
                    sliderInput.Value = gamma_point[mouse_point];
                    sliderOutput.Value = graph_data[mouse_point];
                    break;
                }
            }

            // Redraws whether or not a point was caught, so the current-point highlight is kept up
            // to date.
            pbxGraph.Invalidate();
        }

        /// <summary>
        /// Takes the final cursor height for the dragged point, then commits the curve and writes
        /// it to the device. The commit and write also happen on a release that did not drag
        /// anything.
        /// </summary>
        private void pbxGraph_MouseUp(object sender, MouseEventArgs e)
        {
            if(do_save_flag)
            {
                return;
            }

            Point ip = getImagePoint();

            // The final value is recomputed from the release position, so the last movement after
            // the timer's most recent tick is not lost.
            if(mouse_point != -1)
            {
                ushort val = cnvImage2GammaData(ip);

                graph_data[mouse_point] = val;
                sliderOutput.Value = graph_data[mouse_point];
            }
            // Ends the drag before the write starts, so timerGraph_Tick stops changing graph_data.
            mouse_point = -1;

            pbxGraph.Invalidate();

            // Commits graph_data into work_data for the selected colour, and White spreads it to
            // all three channels. The write then sends it to the device.
            setWorkData();
            saveGammaData();
        }

        /// <summary>
        /// Draws the 12 points with fixed ends added at (0,0) and (100,1023), so the curve always
        /// spans the full range. The current point is drawn larger and carries the cursor image.
        /// </summary>
        private void pbxGraph_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn while the graph is disabled, so no stale curve appears during a
            // load.
            if(graph_enable)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.HighQuality;

                SolidBrush drawRed;
                Pen drawPen;

                // Point fill and line use the selected channel's colour. White is used for the
                // White selection.
                switch (target_color)
                {
                    case GColorType.Red:
                        drawRed = new SolidBrush(Color.Red);
                        drawPen = new Pen(Color.Red, 2);
                        break;
                    case GColorType.Green:
                        drawRed = new SolidBrush(Color.Green);
                        drawPen = new Pen(Color.Green, 2);
                        break;
                    case GColorType.Blue:
                        drawRed = new SolidBrush(Color.Blue);
                        drawPen = new Pen(Color.Blue, 2);
                        break;
                    default:
                        drawRed = new SolidBrush(Color.White);
                        drawPen = new Pen(Color.White, 2);
                        break;
                }

                // Two extra slots hold the fixed end points: 14 points in total.
                Point[] np = new Point[POINT_NUM + 2];
                // Slot 0 is the bottom-left corner (input 0, output 0), and slot 13 is the
                // top-right corner.
                np[0] = cnvGammaData2DrawPoint(0, 0);
                np[POINT_NUM + 1] = cnvGammaData2DrawPoint(MAX_X, MAX_Y);
                for (int i = 0; i < POINT_NUM; i++)
                {
                    // Entry i is shifted by one to make room for the fixed start point in slot 0.
                    np[i + 1] = cnvGammaData2DrawPoint(gamma_point[i], graph_data[i]);
                    if (current_point == i)
                    {
                        // The selected point is drawn 10 pixels wide, the others 8, both centred
                        // on the draw point.
                        g.FillEllipse(drawRed, np[i + 1].X - 5, np[i + 1].Y - 5, 10, 10);
                        // The pointer image is placed 3 pixels right of and below the point's
                        // centre. Setting Location moves the child control inside pbxGraph.
                        point_cursor.Location = new Point(np[i + 1].X + 3, np[i + 1].Y + 3);
                    }
                    else
                    {
                        g.FillEllipse(drawRed, np[i + 1].X - 4, np[i + 1].Y - 4, 8, 8);
                    }
                }
                // DrawCurve draws a smooth spline through all 14 points. A tension of 0.5 sets how
                // far it bends between them.
                float tension = (float)0.5;

                g.DrawCurve(drawPen, np, tension);
                // Brush and pen are created on every paint, so they are disposed here.
                drawRed.Dispose();
                drawPen.Dispose();
            }
        }


        private void sliderInput_ValueChanged(object sender, EventArgs e)
        {
            // ValueList limits the slider to the 12 point inputs, so the label shows one of them.
            int val = sliderInput.Value;
            labelInputValue.Text = val.ToString() + "%";
            // Picks the point for the new input. Example: 45 selects index 5.
            current_point = getCurrentPoint();
            // Loads that point's output into the output slider. Its change handler then stores the
            // same value back into graph_data.
            sliderOutput.Value = graph_data[current_point];

            pbxGraph.Invalidate();
        }

        /// <summary>
        /// Only graph_data changes while the slider moves. The device is written on click or
        /// release through the handlers below.
        /// </summary>
        private void sliderOutput_ValueChanged(object sender, EventArgs e)
        {
            int val = sliderOutput.Value;
            // The label always shows the raw output level 0..1023.
            labelOutputValue.Text = val.ToString() + " ";
            // current_point is recomputed from sliderInput, so the value goes to the point the
            // input slider currently selects.
            current_point = getCurrentPoint();
            // Only the displayed curve changes. work_data and the device stay as they were until a
            // commit.
            graph_data[current_point] = (ushort)sliderOutput.Value;

            pbxGraph.Invalidate();
        }

        /// <summary>
        /// A step click on the slider commits and writes immediately, like the end of a drag.
        /// </summary>
        private void sliderOutput_LeftClick(object sender, EventArgs e)
        {
            setWorkData();
            saveGammaData();
        }

        /// <summary>
        /// Commits and writes in the same way as the left step.
        /// </summary>
        private void sliderOutput_RightClick(object sender, EventArgs e)
        {
            setWorkData();
            saveGammaData();
        }

        /// <summary>
        /// Releasing the slider thumb commits the dragged value and writes it.
        /// </summary>
        private void sliderOutput_SliderMouseUp(object sender, EventArgs e)
        {
            setWorkData();
            saveGammaData();
        }

        private void setOSDTargetValue()
        {
            // The list holds only strings, so the cast gives the chosen name for the menu text.
            object item = listTarget.SelectedItem;
            menuTarget.WindowText = (string)item;
            listTarget.Visible = false;
            menuTarget.Invalidate();
        }

        private void setListTargetVal()
        {
            // The list is rebuilt on every open, replacing the designer's single "-" entry.
            listTarget.Items.Clear();
            this.listTarget.Items.AddRange(new object[] { "Custom1", "Custom2", "Custom3" });
        }

        /// <summary>
        /// Opens the target list beside the menu, 15 pixels high per item. Editing stays disabled
        /// until a table is chosen and loaded.
        /// </summary>
        private void menuTarget_textBase_DClk(object sender, EventArgs e)
        {
            setListTargetVal();
            // Example: three entries make the list 3 * 15 = 45 pixels high, 230 pixels right of
            // the menu's left edge.
            int csize = listTarget.Items.Count;
            listTarget.Location = new System.Drawing.Point(menuTarget.Location.X + 230, menuTarget.Location.Y + LIST_SIZEOFF);
            listTarget.Size = new System.Drawing.Size(LIST_SIZEX, LIST_SIZEOFF * csize);
            listTarget.Visible = true;

            // Editing stays disabled from the moment the list opens. Only a completed load enables
            // it again.
            enableAdjust(false);
            enableGraph(false);

            pbxGraph.Invalidate();
        }

        /// <summary>
        /// The list order Custom1..Custom3 matches GTargetType, so the index is cast directly. A
        /// new table resets the correction and colour and reloads from the device.
        /// </summary>
        private void listTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0..2 becomes CUSTOM1..CUSTOM3 and is sent to the device as the table number on
            // the load.
            target_table = (GTargetType)listTarget.SelectedIndex;
            setOSDTargetValue();

            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                target_correction = GCorrectionType.GC22;
            }
            else
            {
                target_correction = GCorrectionType.GCNormal;
            }

            // The colour returns to White, so after the load the view shows the green channel.
            target_color = GColorType.White;
            // Ignored if a read is already running. The menu then shows the new name while the old
            // table's data stays.
            loadGammaData();
        }

        private void setOSDCorrectionValue()
        {
            // Copies the chosen text to the menu face and hides the popup.
            object item = listCorrection.SelectedItem;
            menuCorrection.WindowText = (string)item;
            listCorrection.Visible = false;
            menuCorrection.Invalidate();

        }

        /// <summary>
        /// The offered presets depend on the projector type and on the colour profile reported by
        /// the device. A missing profile falls to the full list.
        /// </summary>
        private void setListCorrectionVal()
        {
            listCorrection.Items.Clear();

            // These four projector types get the nine gamma values, without Normal or a
            // profile-specific entry.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                this.listCorrection.Items.AddRange(new object[] { "1.8", "1.9", "2.0", "2.1", "2.2", "2.3", "2.4", "2.5", "2.6"});
            }
            else
            {
                string profile;

                if (Program.mainCtrl.adjParam.colorProfile != null)
                {
                    // The profile bytes are decoded as ASCII and matched as text. Unmatched text,
                    // including the empty string used for null, selects the full list.
                    profile = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
                }
                else
                {
                    profile = "";
                }
                switch (profile)
                {
                    case "01":
                    case "13":
                        this.listCorrection.Items.AddRange(new object[] { "Film1" });
                        break;

                    case "02":
                        this.listCorrection.Items.AddRange(new object[] { "Film2" });
                        break;

                    default:
                        // This order must match GCorrectionType 0..9, because the selection
                        // handler casts the list index.
                        this.listCorrection.Items.AddRange(new object[] { "Normal", "1.8", "1.9", "2.0", "2.1", "2.2", "2.3", "2.4", "2.5", "2.6"});
                        break;
                }
            }
        }

        /// <summary>
        /// While the list is open, other editing controls are disabled. finCloseCorection enables
        /// them again after a choice is made.
        /// </summary>
        private void menuCorrection_textBase_DClk(object sender, EventArgs e)
        {
            setListCorrectionVal();
            // Example: the nine-entry list is 9 * 15 = 135 pixels high and 125 pixels wide.
            int csize = listCorrection.Items.Count;
            listCorrection.Location = new System.Drawing.Point(menuCorrection.Location.X + 230, menuCorrection.Location.Y + LIST_SIZEOFF);
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                listCorrection.Size = new System.Drawing.Size(LIST_SIZEX_ZEUS, LIST_SIZEOFF * csize);
            }
            else
            {
                listCorrection.Size = new System.Drawing.Size(LIST_SIZEX, LIST_SIZEOFF * csize);
            }
            listCorrection.Visible = true;

            // These controls could change the target, colour or curve while a choice is pending.
            // finCloseCorection re-enables the same set.
            menuTarget.Enabled = false;

            gboxColor.Enabled = false;
            sliderInput.Enabled = false;
            sliderOutput.Enabled = false;
            pbxGraph.Enabled = false;

            swReset.Enabled = false;
            swSave.Enabled = false;
        }

        /// <summary>
        /// Counterpart of the disabling in menuCorrection_textBase_DClk. It re-enables each of
        /// those controls.
        /// </summary>
        private void finCloseCorection()
        {
            menuTarget.Enabled = true;

            gboxColor.Enabled = true;
            sliderInput.Enabled = true;
            sliderOutput.Enabled = true;
            pbxGraph.Enabled = true;

            swReset.Enabled = true;
            swSave.Enabled = true;
        }

        /// <summary>
        /// Maps the chosen name to a preset row. In the default branch the list order "Normal",
        /// "1.8" .. "2.6" matches the enum values 0..9, so the index is cast directly.
        /// </summary>
        private void listCorrection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For these projector types the preset is chosen by the item text, not by its index.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                object item = listCorrection.SelectedItem;
                string str = (string)item;
                switch (str)
                {
                    case "1.8":
                        target_correction = GCorrectionType.GC18;
                        break;
                    case "1.9":
                        target_correction = GCorrectionType.GC19;
                        break;
                    case "2.0":
                        target_correction = GCorrectionType.GC20;
                        break;
                    case "2.1":
                        target_correction = GCorrectionType.GC21;
                        break;
                    case "2.2":
                        target_correction = GCorrectionType.GC22;
                        break;
                    case "2.3":
                        target_correction = GCorrectionType.GC23;
                        break;
                    case "2.4":
                        target_correction = GCorrectionType.GC24;
                        break;
                    case "2.5":
                        target_correction = GCorrectionType.GC25;
                        break;
                    case "2.6":
                        target_correction = GCorrectionType.GC26;
                        break;
                    case "Cinema 1":
                        target_correction = GCorrectionType.GCCinema1;
                        break;
                    case "Cinema 2":
                        target_correction = GCorrectionType.GCCinema2;
                        break;
                    case "HDR(ST.2084)":
                        target_correction = GCorrectionType.GCHDRST2084;
                        break;
                    case "HDR(Hybrid Log)":
                        target_correction = GCorrectionType.GCHDRHybridLog;
                        break;
                    default:
                        // Text that matches no case falls back to the 2.2 preset.
                        target_correction = GCorrectionType.GC22;
                        break;
                }
            }
            else
            {
                string profile;

                if (Program.mainCtrl.adjParam.colorProfile != null)
                {
                    profile = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
                }
                else
                {
                    profile = "";
                }
                // The profile is decoded the same way as when the list was built, so the same
                // branch is taken.
                switch (profile)
                {
                    case "01":
                    case "13":
                        // The list held a single film entry here, so the index is not used.
                        target_correction = GCorrectionType.GCFilm1;
                        break;
                    case "02":
                        target_correction = GCorrectionType.GCFilm2;
                        break;
                    default:
                        // Example: "2.2" sits at index 5, which is GCorrectionType.GC22, row 5 of
                        // gamma_table.
                        target_correction = (GCorrectionType)listCorrection.SelectedIndex;
                        break;
                }
            }

            setOSDCorrectionValue();
            // A preset applies to all three channels: White makes setWorkData copy it everywhere
            // before the device write.
            target_color = GColorType.White;

            // Replaces the shown curve with the preset row. Under White, setWorkData then copies
            // it to all three channels before the write.
            initGraphData(target_correction);
            setWorkData();
            saveGammaData();
            pbxGraph.Invalidate();

            // Shows the current point's new preset level. The slider handler stores the same value
            // back.
            sliderOutput.Value = graph_data[current_point];
            
            // Controls are enabled again 200 ms later from a separate thread, marshalled back to
            // the UI thread with Invoke. While the save still runs only the graph is, and
            // doneSaveGammaData enables the rest.
            Thread gettingfin = new Thread(delegate()
            { 
                // The pause runs on its own thread so the UI thread is not blocked.
                Thread.Sleep(200);

                // Invoke runs the body on the UI thread, where the controls and saveThread may be
                // touched safely.
                this.Invoke(new MethodInvoker(delegate()
                {
                    // A null saveThread means the write has finished, so every control can be
                    // re-enabled.
                    if (saveThread == null)
                    {
                        finCloseCorection();
                    }
                    else
                    {
                        pbxGraph.Enabled = true;
                    }
                }));
            });
            gettingfin.Start();
        }

        /// <summary>
        /// Puts back the curves last read from the device, writes them to the device again and
        /// returns the selection to White and the default correction.
        /// </summary>
        private void swReset_MouseUp(object sender, MouseEventArgs e)
        {
            // The correction returns to the same default the constructor uses.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                target_correction = GCorrectionType.GC22;
            }
            else
            {
                target_correction = GCorrectionType.GCNormal;
            }
            target_color = GColorType.White;

            // Copies all three channels back from the last device read. This bypasses setWorkData,
            // so no single channel overwrites the others.
            for (int j = 0; j < 3; j++)
            {
                for (int i = 0; i < POINT_NUM; i++)
                {
                    work_data[i, 0] = load_data[i, 0];
                    work_data[i, 1] = load_data[i, 1];
                    work_data[i, 2] = load_data[i, 2];
                }
            }

            // With White just set, the view shows the restored green channel.
            setGraphData();

            // The correction menu is reset to "-", because the restored curve is not a preset.
            listCorrection.Items.Clear();
            listCorrection.Items.AddRange(new object[] { "-" });
            menuCorrection.WindowText = "-";
            menuCorrection.Invalidate();

            pbxGraph.Invalidate();

            sliderOutput.Value = graph_data[current_point];

            // With White selected, the write sends all three restored channels to the device.
            saveGammaData();
        }

        private void swReset_MouseEnter(object sender, EventArgs e)
        {
            // Same help behaviour as the back button, with the reset help text.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn27");
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = true;
            }
            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = true;
            }
        }

        private void swReset_MouseLeave(object sender, EventArgs e)
        {
            // Hides the help only when onFocusHelp is true, matching MouseEnter.
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = false;
            }
        }

        private void swSave_MouseUp(object sender, MouseEventArgs e)
        {
            // Opens the modal file dialog. Only a confirmed file name reaches
            // saveFileDialog_FileOk, and a cancel saves nothing.
            saveFileDialog.ShowDialog();
        }

        /// <summary>
        /// Saves the applied curves (work_data) for all three channels, not graph_data, so edits
        /// not yet committed are not in the file.
        /// </summary>
        private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The dialog has accepted the name by the time FileOk runs, so FileName holds the
            // target path.
            string filePath = saveFileDialog.FileName;
            ushort[] r = new ushort[POINT_NUM];
            ushort[] g = new ushort[POINT_NUM];
            ushort[] b = new ushort[POINT_NUM];
            // Splits work_data into one array per channel: column 0 to r, 1 to g and 2 to b.
            for (int i = 0; i < POINT_NUM; i++)
            {
                r[i] = work_data[i, 0];
                g[i] = work_data[i, 1];
                b[i] = work_data[i, 2];
            }
            // The three channels and the path are handed to mainCtrl, which does the file writing.
            Program.mainCtrl.saveGammaData(filePath, ref r, ref g, ref b);
        }

        private void swSave_MouseEnter(object sender, EventArgs e)
        {
            // Same help behaviour as the other buttons, with the save help text.
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn28");
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = true;
            }
            help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = true;
            }
        }

        private void swSave_MouseLeave(object sender, EventArgs e)
        {
            // Hides the help only when onFocusHelp is true, matching MouseEnter.
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = false;
            }
        }

        private void swWhite_MouseUp(object sender, MouseEventArgs e)
        {
            // Changing colour only changes the view. Nothing is written to work_data or the device
            // until the next commit.
            target_color = GColorType.White;
            setGraphData();
            pbxGraph.Invalidate();

            // The output slider now shows the new channel's level for the current point. Its
            // handler writes the same value back.
            sliderOutput.Value = graph_data[current_point];
        }

        private void swRed_MouseUp(object sender, MouseEventArgs e)
        {
            // Shows the red channel, column 0 of work_data. Later commits change only that column.
            target_color = GColorType.Red;
            setGraphData();
            pbxGraph.Invalidate();

            sliderOutput.Value = graph_data[current_point];
        }

        private void swGreen_MouseUp(object sender, MouseEventArgs e)
        {
            // Shows the green channel, column 1 of work_data. Later commits change only that
            // column.
            target_color = GColorType.Green;
            setGraphData();
            pbxGraph.Invalidate();

            sliderOutput.Value = graph_data[current_point];
        }

        private void swBlue_MouseUp(object sender, MouseEventArgs e)
        {
            // Shows the blue channel, column 2 of work_data. Later commits change only that
            // column.
            target_color = GColorType.Blue;
            setGraphData();
            pbxGraph.Invalidate();

            sliderOutput.Value = graph_data[current_point];
        }
    }
}
