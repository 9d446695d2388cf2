namespace Icon_Library
{
    partial class Menu_slider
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
            this.menu_name = new System.Windows.Forms.Label();
            this.slider_base = new System.Windows.Forms.PictureBox();
            this.slider_top = new System.Windows.Forms.PictureBox();
            this.slider_num = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.slider_base)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_top)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_num)).BeginInit();
            this.SuspendLayout();
            // 
            // menu_name
            // 
            this.menu_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.menu_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.menu_name.Location = new System.Drawing.Point(5, 0);
            this.menu_name.Name = "menu_name";
            this.menu_name.Size = new System.Drawing.Size(130, 25);
            this.menu_name.TabIndex = 2;
            this.menu_name.Text = "PictureTone - W";
            this.menu_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.menu_name.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_name_Paint);
            this.menu_name.MouseEnter += new System.EventHandler(this.menu_name_MouseEnter);
            this.menu_name.MouseLeave += new System.EventHandler(this.menu_name_MouseLeave);
            // 
            // slider_base
            // 
            this.slider_base.BackgroundImage = global::Icon_Library.Properties.Resources.slider_base;
            this.slider_base.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.slider_base.Location = new System.Drawing.Point(170, 3);
            this.slider_base.Name = "slider_base";
            this.slider_base.Size = new System.Drawing.Size(139, 19);
            this.slider_base.TabIndex = 4;
            this.slider_base.TabStop = false;
            this.slider_base.MouseEnter += new System.EventHandler(this.slider_base_MouseEnter);
            this.slider_base.MouseLeave += new System.EventHandler(this.slider_base_MouseLeave);
            // 
            // slider_top
            // 
            this.slider_top.BackgroundImage = global::Icon_Library.Properties.Resources.slider_top;
            this.slider_top.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.slider_top.Location = new System.Drawing.Point(235, 4);
            this.slider_top.Name = "slider_top";
            this.slider_top.Size = new System.Drawing.Size(9, 17);
            this.slider_top.TabIndex = 5;
            this.slider_top.TabStop = false;
            this.slider_top.Paint += new System.Windows.Forms.PaintEventHandler(this.slider_top_Paint);
            this.slider_top.MouseDown += new System.Windows.Forms.MouseEventHandler(this.slider_top_MouseDown);
            this.slider_top.MouseEnter += new System.EventHandler(this.Slider_top_MouseEnter);
            this.slider_top.MouseLeave += new System.EventHandler(this.Slider_top_MouseLeave);
            this.slider_top.MouseMove += new System.Windows.Forms.MouseEventHandler(this.slider_top_MouseMove);
            this.slider_top.MouseUp += new System.Windows.Forms.MouseEventHandler(this.slider_top_MouseUp);
            // 
            // slider_num
            // 
            this.slider_num.BackgroundImage = global::Icon_Library.Properties.Resources.slider_num;
            this.slider_num.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.slider_num.Location = new System.Drawing.Point(141, 3);
            this.slider_num.Name = "slider_num";
            this.slider_num.Size = new System.Drawing.Size(25, 19);
            this.slider_num.TabIndex = 6;
            this.slider_num.TabStop = false;
            this.slider_num.Paint += new System.Windows.Forms.PaintEventHandler(this.slider_num_Paint);
            this.slider_num.MouseEnter += new System.EventHandler(this.slider_num_MouseEnter);
            this.slider_num.MouseLeave += new System.EventHandler(this.slider_num_MouseLeave);
            // 
            // Menu_slider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::Icon_Library.Properties.Resources.menu_base;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.slider_num);
            this.Controls.Add(this.slider_top);
            this.Controls.Add(this.slider_base);
            this.Controls.Add(this.menu_name);
            this.DoubleBuffered = true;
            this.Name = "Menu_slider";
            this.Size = new System.Drawing.Size(320, 25);
            this.MouseEnter += new System.EventHandler(this.Menu_slider_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.Menu_slider_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.slider_base)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_top)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slider_num)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label menu_name;
        private System.Windows.Forms.PictureBox slider_base;
        private System.Windows.Forms.PictureBox slider_top;
        private System.Windows.Forms.PictureBox slider_num;
    }
}
