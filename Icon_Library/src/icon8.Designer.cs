namespace Icon_Library
{
    partial class icon8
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
            this.SuspendLayout();
            // 
            // icon8
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::Icon_Library.Properties.Resources.i1pro2_a_01;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.DoubleBuffered = true;
            this.Name = "icon8";
            this.Size = new System.Drawing.Size(80, 80);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.icon8_MouseDown);
            this.MouseEnter += new System.EventHandler(this.icon8_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.icon8_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.icon8_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
