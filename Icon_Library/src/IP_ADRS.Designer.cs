namespace Icon_Library
{
    partial class IP_ADRS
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
            this.adrs_0 = new System.Windows.Forms.TextBox();
            this.adrs_1 = new System.Windows.Forms.TextBox();
            this.adrs_2 = new System.Windows.Forms.TextBox();
            this.adrs_3 = new System.Windows.Forms.TextBox();
            this.period_0 = new System.Windows.Forms.Label();
            this.period1 = new System.Windows.Forms.Label();
            this.period2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // adrs_0
            // 
            this.adrs_0.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.adrs_0.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.adrs_0.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.adrs_0.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.adrs_0.Location = new System.Drawing.Point(5, 4);
            this.adrs_0.MaxLength = 3;
            this.adrs_0.Name = "adrs_0";
            this.adrs_0.Size = new System.Drawing.Size(50, 17);
            this.adrs_0.TabIndex = 0;
            this.adrs_0.Text = "0";
            this.adrs_0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.adrs_0.TextChanged += new System.EventHandler(this.adrs_0_TextChanged);
            this.adrs_0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.adrs_0_KeyUp);
            // 
            // adrs_1
            // 
            this.adrs_1.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.adrs_1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.adrs_1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.adrs_1.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.adrs_1.Location = new System.Drawing.Point(65, 4);
            this.adrs_1.MaxLength = 3;
            this.adrs_1.Name = "adrs_1";
            this.adrs_1.Size = new System.Drawing.Size(50, 17);
            this.adrs_1.TabIndex = 1;
            this.adrs_1.Text = "0";
            this.adrs_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.adrs_1.TextChanged += new System.EventHandler(this.adrs_1_TextChanged);
            this.adrs_1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.adrs_1_KeyUp);
            // 
            // adrs_2
            // 
            this.adrs_2.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.adrs_2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.adrs_2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.adrs_2.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.adrs_2.Location = new System.Drawing.Point(125, 4);
            this.adrs_2.MaxLength = 3;
            this.adrs_2.Name = "adrs_2";
            this.adrs_2.Size = new System.Drawing.Size(50, 17);
            this.adrs_2.TabIndex = 2;
            this.adrs_2.Text = "0";
            this.adrs_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.adrs_2.TextChanged += new System.EventHandler(this.adrs_2_TextChanged);
            this.adrs_2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.adrs_2_KeyUp);
            // 
            // adrs_3
            // 
            this.adrs_3.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.adrs_3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.adrs_3.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.adrs_3.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.adrs_3.Location = new System.Drawing.Point(185, 4);
            this.adrs_3.MaxLength = 3;
            this.adrs_3.Name = "adrs_3";
            this.adrs_3.Size = new System.Drawing.Size(50, 17);
            this.adrs_3.TabIndex = 3;
            this.adrs_3.Text = "0";
            this.adrs_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.adrs_3.TextChanged += new System.EventHandler(this.adrs_3_TextChanged);
            this.adrs_3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.adrs_3_KeyUp);
            // 
            // period_0
            // 
            this.period_0.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.period_0.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.period_0.Location = new System.Drawing.Point(55, 5);
            this.period_0.Name = "period_0";
            this.period_0.Size = new System.Drawing.Size(8, 15);
            this.period_0.TabIndex = 4;
            this.period_0.Text = ".";
            // 
            // period1
            // 
            this.period1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.period1.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.period1.Location = new System.Drawing.Point(115, 5);
            this.period1.Name = "period1";
            this.period1.Size = new System.Drawing.Size(8, 15);
            this.period1.TabIndex = 5;
            this.period1.Text = ".";
            // 
            // period2
            // 
            this.period2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.period2.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.period2.Location = new System.Drawing.Point(175, 5);
            this.period2.Name = "period2";
            this.period2.Size = new System.Drawing.Size(8, 15);
            this.period2.TabIndex = 6;
            this.period2.Text = ".";
            // 
            // IP_ADRS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.period2);
            this.Controls.Add(this.period1);
            this.Controls.Add(this.period_0);
            this.Controls.Add(this.adrs_3);
            this.Controls.Add(this.adrs_2);
            this.Controls.Add(this.adrs_1);
            this.Controls.Add(this.adrs_0);
            this.Name = "IP_ADRS";
            this.Size = new System.Drawing.Size(240, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox adrs_0;
        private System.Windows.Forms.TextBox adrs_1;
        private System.Windows.Forms.TextBox adrs_2;
        private System.Windows.Forms.TextBox adrs_3;
        private System.Windows.Forms.Label period_0;
        private System.Windows.Forms.Label period1;
        private System.Windows.Forms.Label period2;
    }
}
