/*
 * Lets the user choose Spyder5 or i1Pro, connects it through mainCtrl, then opens envStep or
 * SetItem depending on focusForm. A failed connection shows an error and goes back to the top
 * menu, and so does Back. click_flag makes each button act only once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static AppCtrl.AppControl;
using Icon_Library;

namespace AppCtrl
{
    /// <summary>
    /// First step of calibration (TopMenu icon1) and of the environment setting (icon4): the
    /// measuring item, the sensor, is chosen and connected, then SetItem or envStep follows as
    /// focusForm says. Back returns to the top menu.
    /// </summary>
    public class SelectItem : Form
    {
        private Label Title;
        private PictureBox topLine;
        private RadioButton spyder;
        private RadioButton i1pro;
        private Switch Back;
        private Switch Next;

        private bool click_flag;

        public SelectItem()
        {
            InitializeComponent();

            // focusForm chooses the title: the environment setting or calibration.
            Title.Text = Program.mainCtrl.rm.GetString(
                Program.mainCtrl.focusForm == (int)TargetForm.Environment ? "str_icon4" : "str_icon1");
            i1pro.Text = Program.mainCtrl.rm.GetString("str_icon8");
            // The previous choice is preselected; any other sensor_type, including NOT_SENSOR,
            // selects Spyder5.
            i1pro.Checked = (Program.mainCtrl.sensor_type == SensorType.I1PRO);
            spyder.Checked = !i1pro.Checked;
            click_flag = false;
        }

        private void InitializeComponent()
        {
            this.Title = new Label();
            this.topLine = new PictureBox();
            this.spyder = new RadioButton();
            this.i1pro = new RadioButton();
            this.Back = new Icon_Library.Switch();
            this.Next = new Icon_Library.Switch();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            this.SuspendLayout();

            this.Title.AutoSize = true;
            this.Title.BackColor = Color.Transparent;
            this.Title.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Title.ForeColor = Color.WhiteSmoke;
            this.Title.Location = new Point(15, 20);
            this.Title.Name = "Title";

            this.topLine.BackColor = Color.LightGray;
            this.topLine.Location = new Point(0, 60);
            this.topLine.Size = new Size(800, 1);

            this.spyder.AutoSize = true;
            this.spyder.Font = new Font("Arial", 12F);
            this.spyder.ForeColor = Color.Gainsboro;
            this.spyder.Location = new Point(300, 230);
            this.spyder.Name = "spyder";
            this.spyder.Text = "Spyder5";

            this.i1pro.AutoSize = true;
            this.i1pro.Font = new Font("Arial", 12F);
            this.i1pro.ForeColor = Color.Gainsboro;
            this.i1pro.Location = new Point(300, 290);
            this.i1pro.Name = "i1pro";

            this.Back.BackColor = Color.Transparent;
            this.Back.Cursor = Cursors.Hand;
            this.Back.Language = 0;
            this.Back.Location = new Point(32, 540);
            this.Back.Name = "Back";
            this.Back.Size = new Size(57, 35);
            this.Back.SwitchType = 2;
            this.Back.MouseUp += new MouseEventHandler(this.Back_MouseUp);

            this.Next.BackColor = Color.Transparent;
            this.Next.Cursor = Cursors.Hand;
            this.Next.Language = 0;
            this.Next.Location = new Point(711, 540);
            this.Next.Name = "Next";
            this.Next.Size = new Size(57, 35);
            this.Next.SwitchType = 1;
            this.Next.MouseUp += new MouseEventHandler(this.Next_MouseUp);

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.BackgroundImage = AppCtrl.Properties.Resources.back;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.Title);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.spyder);
            this.Controls.Add(this.i1pro);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.Next);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SelectItem";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Connects the chosen sensor (a different one already open is closed first) and opens
        /// the next step; a failed connection shows the connect error and returns to the top menu.
        /// </summary>
        private void Next_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag == true) return;
            click_flag = true;

            SensorType chosen = i1pro.Checked ? SensorType.I1PRO : SensorType.SPYDER5;
            // A different open sensor is closed first, because initSensor returns at once while a
            // sensor is connected.
            if (Program.mainCtrl.OkConnectSensor && Program.mainCtrl.sensor_type != chosen)
                Program.mainCtrl.shutDownSensor();
            // Setting the type before initSensor means only that kind is tried, instead of every
            // USB sensor in turn.
            Program.mainCtrl.sensor_type = chosen;
            if (!Program.mainCtrl.OkConnectSensor)
                Program.mainCtrl.initSensor();
            if (!Program.mainCtrl.OkConnectSensor)
            {
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_4"),
                    Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                // Cleared so that the click_flag guard in Back_MouseUp does not stop the return to
                // the top menu.
                click_flag = false;
                Back_MouseUp(sender, e);
                return;
            }

            Form next;
            // The Environment target opens envStep; any other focusForm opens SetItem.
            if (Program.mainCtrl.focusForm == (int)TargetForm.Environment)
                next = new envStep();
            else
                next = new SetItem();
            next.ShowInTaskbar = true;
            next.Visible = true;
            this.Visible = false;
            this.Close();
        }

        private void Back_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag == true) return;
            click_flag = true;

            Program.mainCtrl.focusForm = (int)TargetForm.Main;
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.Visible = false;
            this.Close();
        }
    }
}
