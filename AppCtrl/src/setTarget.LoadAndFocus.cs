/*
 * Runs this form's buttons, hover help and lifetime. Start and Back each open another form and
 * close this one, and both are guarded by the shared click_flag. Pointer and focus handlers fill
 * the shared warning_help label and help_icon, and only show them when onFocusHelp is on. Load
 * runs initOSD on a worker thread, and FormClosing aborts that thread and osdThread if they are
 * still running. On X75 projectors, disabling certain OSD items swaps their text for a fixed
 * marker.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace AppCtrl
{
    public partial class setTarget : Form
    {
        #region variable
        delegate void delegateSwLoading(bool sw);
		#endregion

		#region User Interface
		void start_MouseUp(object sender, MouseEventArgs e)
		{
			// The flag is set before the next form is built, so a second MouseUp that arrives
			// before Close completes returns at once instead of opening a second form. Nothing in
			// these handlers clears it, so Start and Back together allow one navigation.
			if (click_flag) return;
			click_flag = true;

			// The calibration form is shown modeless. This form is then hidden and closed, so only
			// the new window remains.
			doCalib calibForm = new doCalib();
			calibForm.ShowInTaskbar = true;
			calibForm.Visible = true;
			this.Visible = false;
			this.Close();
		}

        private void start_MouseEnter(object sender, EventArgs e)
        {
            // The text is set whether or not onFocusHelp is on. With the option off, the label
            // still updates but stays hidden.
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn6");
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = true;
        }

        private void start_MouseLeave(object sender, EventArgs e)
        {
            // This mirrors the enter handler: the help elements are hidden only under the same
            // onFocusHelp setting that showed them.
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = false;
        }

		void Back_MouseUp(object sender, MouseEventArgs e)
		{
			if (click_flag) return;
			click_flag = true;

			SetItem setItemForm = new SetItem();
			setItemForm.ShowInTaskbar = true;
			setItemForm.Visible = true;
			this.Visible = false;
			this.Close();
		}

        private void Back_MouseEnter(object sender, EventArgs e)
        {
            // Back uses help string btn5 where Start uses btn6, but both show the same icon.
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn5");
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = true;
        }

        private void Back_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = false;
        }
        
        #region OSD Controls Focus event
        /// <summary>
        /// Keyboard focus and mouse hover on osdItem6 set the same string and icon, so both give
        /// identical help.
        /// </summary>
        private void osdItem6_onFocus(object sender, EventArgs e)
        {
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_focus1");
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = true;
        }

        private void osdItem6_offFocus(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = false;
        }

        private void osdItem6_MouseEnter(object sender, EventArgs e)
        {
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_focus1");
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = true;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = true;
        }

        private void osdItem6_MouseLeave(object sender, EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp) this.warning_help.Visible = false;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = false;
        }
        #endregion

        #region UI Events
        private void setTarget_Load(object sender, EventArgs e)
		{
            //Immediately start initialize OSD Thread
            this.initOSDThread = new Thread(initOSD);
            // The job runs off the UI thread, so Load returns at once; the thread is kept in a
            // field so FormClosing can stop it. Under Mono Load is raised while the window is still
            // being created, before Invoke knows the form's thread, so the worker's Invoke calls
            // would run on the worker itself; it starts once the window is made.
            this.BeginInvoke(new MethodInvoker(this.initOSDThread.Start));

		}

        /// <summary>
        /// Both threads are checked because the close can come while either the loader or the OSD
        /// worker is still running.
        /// </summary>
        private void setTarget_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Kill OSD Thread if it is active
            if (this.osdThread != null)
            {
                // Threads that never started or have already finished are skipped, so Abort only
                // targets one that is running or blocked.
                if (this.osdThread.ThreadState != ThreadState.Stopped && this.osdThread.ThreadState != ThreadState.Unstarted) this.osdThread.Abort();
            }

            //if the initialize OSD Thread is active, kill it
            if (this.initOSDThread != null)
            {
                // The Unstarted test matters because Load only queues the start through
                // BeginInvoke, so the form can close before this thread ever runs.
                if (this.initOSDThread.ThreadState != ThreadState.Stopped && this.initOSDThread.ThreadState != ThreadState.Unstarted) this.initOSDThread.Abort();
            }
        }

        #region Workaround Code that fixs label
        private delegate void onOSDEnable(bool sw);

        private delegate void setOSD();

        /// <summary>
        /// EnabledChanged Event
        /// </summary>
        private void osdItem3_EnabledChanged(object sender, EventArgs e)
        {
            // Only X75 projectors change the text, and other types keep whatever the item showed.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
            {
                if (!osdItem3.Enabled)
                {
                    // The text changes only when the item becomes disabled. Enabling it again does
                    // not restore the old value here.
                    osdItem3.WindowText = "-";
                }
            }
        }

        /// <summary>
        /// EnabledChanged Event
        /// </summary>
        private void osdItem4_EnabledChanged(object sender, EventArgs e)
        {
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
            {
                if (!osdItem4.Enabled)
                {
                    osdItem4.WindowText = "-";
                }
            }
        }

        /// <summary>
        /// EnabledChanged Event
        /// </summary>
        private void osdItem5_EnabledChanged(object sender, EventArgs e)
        {
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
            {
                if (!osdItem5.Enabled)
                {
                    // Unlike items 3 and 4, which show "-", this item shows "Off" when disabled.
                    osdItem5.WindowText = "Off";
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
