namespace AppCtrl
{
    partial class SetItem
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetItem));
            this.Projector = new System.Windows.Forms.PictureBox();
            this.Screen = new System.Windows.Forms.PictureBox();
            this.Item = new System.Windows.Forms.PictureBox();
            this.PC = new System.Windows.Forms.PictureBox();
            this.centerLine = new System.Windows.Forms.PictureBox();
            this.Range = new System.Windows.Forms.PictureBox();
            this.itemLine = new System.Windows.Forms.PictureBox();
            this.projector_name = new System.Windows.Forms.Label();
            this.screen_name = new System.Windows.Forms.Label();
            this.PC_name = new System.Windows.Forms.Label();
            this.item_name = new System.Windows.Forms.Label();
            this.topLine = new System.Windows.Forms.PictureBox();
            this.Title = new System.Windows.Forms.Label();
            this.Wizard = new System.Windows.Forms.Label();
            this.warning_help = new System.Windows.Forms.Label();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.Next = new Icon_Library.Switch();
            this.Back = new Icon_Library.Switch();
            ((System.ComponentModel.ISupportInitialize)(this.Projector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Screen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.centerLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Range)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // Projector
            // 
            this.Projector.BackColor = System.Drawing.Color.Transparent;
            this.Projector.BackgroundImage = AppCtrl.Properties.Resources.projector_a;
            this.Projector.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Projector.Location = new System.Drawing.Point(600, 265);
            this.Projector.Name = "Projector";
            this.Projector.Size = new System.Drawing.Size(120, 120);
            this.Projector.TabIndex = 0;
            this.Projector.TabStop = false;
            // 
            // Screen
            // 
            this.Screen.BackColor = System.Drawing.Color.Transparent;
            this.Screen.BackgroundImage = AppCtrl.Properties.Resources.screen_a;
            this.Screen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Screen.Location = new System.Drawing.Point(90, 175);
            this.Screen.Name = "Screen";
            this.Screen.Size = new System.Drawing.Size(7, 300);
            this.Screen.TabIndex = 1;
            this.Screen.TabStop = false;
            // 
            // Item
            // 
            this.Item.BackColor = System.Drawing.Color.Transparent;
            this.Item.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Item.Image = AppCtrl.Properties.Resources.Spider1_a;
            this.Item.Location = new System.Drawing.Point(550, 310);
            this.Item.Name = "Item";
            this.Item.Size = new System.Drawing.Size(20, 30);
            this.Item.TabIndex = 4;
            this.Item.TabStop = false;
            this.Item.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);
            // 
            // PC
            // 
            this.PC.BackColor = System.Drawing.Color.Transparent;
            this.PC.BackgroundImage = AppCtrl.Properties.Resources.PC_a;
            this.PC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PC.Location = new System.Drawing.Point(530, 400);
            this.PC.Name = "PC";
            this.PC.Size = new System.Drawing.Size(60, 60);
            this.PC.TabIndex = 5;
            this.PC.TabStop = false;
            // 
            // centerLine
            // 
            this.centerLine.BackColor = System.Drawing.Color.Gray;
            this.centerLine.Location = new System.Drawing.Point(110, 325);
            this.centerLine.Name = "centerLine";
            this.centerLine.Size = new System.Drawing.Size(490, 1);
            this.centerLine.TabIndex = 6;
            this.centerLine.TabStop = false;
            // 
            // Range
            // 
            this.Range.BackColor = System.Drawing.Color.Transparent;
            this.Range.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Range.Location = new System.Drawing.Point(218, 285);
            this.Range.Name = "Range";
            this.Range.Size = new System.Drawing.Size(189, 80);
            this.Range.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.Range.TabIndex = 7;
            this.Range.TabStop = false;
            this.Range.Paint += new System.Windows.Forms.PaintEventHandler(this.Range_Paint);
            // 
            // itemLine
            // 
            this.itemLine.BackColor = System.Drawing.Color.Gray;
            this.itemLine.Location = new System.Drawing.Point(560, 341);
            this.itemLine.Name = "itemLine";
            this.itemLine.Size = new System.Drawing.Size(1, 60);
            this.itemLine.TabIndex = 8;
            this.itemLine.TabStop = false;
            // 
            // projector_name
            // 
            this.projector_name.AutoSize = true;
            this.projector_name.BackColor = System.Drawing.Color.Transparent;
            this.projector_name.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.projector_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.projector_name.Location = new System.Drawing.Point(633, 259);
            this.projector_name.Name = "projector_name";
            this.projector_name.Size = new System.Drawing.Size(60, 12);
            this.projector_name.TabIndex = 9;
            this.projector_name.Text = "Projector";
            // 
            // screen_name
            // 
            this.screen_name.AutoSize = true;
            this.screen_name.BackColor = System.Drawing.Color.Transparent;
            this.screen_name.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.screen_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.screen_name.Location = new System.Drawing.Point(103, 177);
            this.screen_name.Name = "screen_name";
            this.screen_name.Size = new System.Drawing.Size(46, 12);
            this.screen_name.TabIndex = 10;
            this.screen_name.Text = "Screen";
            // 
            // PC_name
            // 
            this.PC_name.AutoSize = true;
            this.PC_name.BackColor = System.Drawing.Color.Transparent;
            this.PC_name.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PC_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.PC_name.Location = new System.Drawing.Point(530, 387);
            this.PC_name.Name = "PC_name";
            this.PC_name.Size = new System.Drawing.Size(22, 12);
            this.PC_name.TabIndex = 11;
            this.PC_name.Text = "PC";
            // 
            // item_name
            // 
            this.item_name.AutoSize = true;
            this.item_name.BackColor = System.Drawing.Color.Transparent;
            this.item_name.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.item_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.item_name.Location = new System.Drawing.Point(535, 297);
            this.item_name.Name = "item_name";
            this.item_name.Size = new System.Drawing.Size(53, 12);
            this.item_name.TabIndex = 12;
            this.item_name.Text = "Spyder5";
            // 
            // topLine
            // 
            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(800, 1);
            this.topLine.TabIndex = 13;
            this.topLine.TabStop = false;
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
            this.Title.TabIndex = 14;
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
            this.Wizard.TabIndex = 16;
            this.Wizard.Text = "Wizard";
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
            this.warning_help.TabIndex = 24;
            this.warning_help.Text = "help & warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 26;
            this.help_icon.TabStop = false;
            this.help_icon.Visible = false;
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
            this.Next.TabIndex = 3;
            this.Next.MouseEnter += new System.EventHandler(this.Next_MouseEnter);
            this.Next.MouseLeave += new System.EventHandler(this.Next_MouseLeave);
            this.Next.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Next_MouseUp);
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
            this.Back.TabIndex = 2;
            this.Back.MouseEnter += new System.EventHandler(this.Back_MouseEnter);
            this.Back.MouseLeave += new System.EventHandler(this.Back_MouseLeave);
            this.Back.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Back_MouseUp);
            // 
            // SetItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = AppCtrl.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.item_name);
            this.Controls.Add(this.PC_name);
            this.Controls.Add(this.screen_name);
            this.Controls.Add(this.projector_name);
            this.Controls.Add(this.itemLine);
            this.Controls.Add(this.Item);
            this.Controls.Add(this.centerLine);
            this.Controls.Add(this.PC);
            this.Controls.Add(this.Next);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.Screen);
            this.Controls.Add(this.Projector);
            this.Controls.Add(this.Range);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SetItem";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetItem_FormClosing);
            this.Load += new System.EventHandler(this.SetItem_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SetItem_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SetItem_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.Projector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Screen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.centerLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Range)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox Projector;
        private System.Windows.Forms.PictureBox Screen;
        private Icon_Library.Switch Back;
        private Icon_Library.Switch Next;
        private System.Windows.Forms.PictureBox Item;
        private System.Windows.Forms.PictureBox PC;
        private System.Windows.Forms.PictureBox centerLine;
        private System.Windows.Forms.PictureBox Range;
        private System.Windows.Forms.PictureBox itemLine;
        private System.Windows.Forms.Label projector_name;
        private System.Windows.Forms.Label screen_name;
        private System.Windows.Forms.Label PC_name;
        private System.Windows.Forms.Label item_name;
        private System.Windows.Forms.PictureBox topLine;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.Label Wizard;
        private System.Windows.Forms.Label warning_help;
        private System.Windows.Forms.PictureBox help_icon;
    }
}
