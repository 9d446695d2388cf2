/*
 * Builds the target-setting form and holds a set of one- and two-byte arrays as instance fields.
 * The constructor first lets the designer code create the controls, then reads the shared
 * projector type from Program.mainCtrl to blank one label and to show or hide an item and its
 * label. Last, it loads the localized title and wizard texts and clears click_flag.
 */
using System.Text;
using System.Windows.Forms;
using static AppCtrl.AppControl;

using Icon_Library;

namespace AppCtrl
{
    public partial class setTarget : Form
    {
        /// <summary>
        /// Each array is a separate mutable instance field, so a change to one affects only this
        /// form instance.
        /// </summary>
        byte[] param00 = { 0x30, 0x30 };
        byte[] param01 = { 0x30, 0x31 };
        byte[] param02 = { 0x30, 0x32 };
        byte[] param03 = { 0x30, 0x33 };
        byte[] param04 = { 0x30, 0x34 };
        byte[] param05 = { 0x30, 0x35 };
        byte[] param06 = { 0x30, 0x36 };
        byte[] param07 = { 0x30, 0x37 };
        byte[] param08 = { 0x30, 0x38 };
        byte[] param09 = { 0x30, 0x39 };
        byte[] param0A = { 0x30, 0x41 };
        byte[] param0B = { 0x30, 0x42 };
        byte[] param0C = { 0x30, 0x43 };
        byte[] param0D = { 0x30, 0x44 };
        byte[] param0E = { 0x30, 0x45 };
        byte[] param0F = { 0x30, 0x46 };
        byte[] param10 = { 0x31, 0x30 };
        byte[] param11 = { 0x31, 0x31 };
        byte[] param12 = { 0x31, 0x32 };
        byte[] param13 = { 0x31, 0x33 };
        byte[] param14 = { 0x31, 0x34 };
        byte[] param15 = { 0x31, 0x35 };
        byte[] param16 = { 0x31, 0x36 };
        byte[] param17 = { 0x31, 0x37 };
        byte[] param18 = { 0x31, 0x38 };
        byte[] param19 = { 0x31, 0x39 };
        byte[] param1A = { 0x31, 0x41 };
        byte[] param1B = { 0x31, 0x42 };
        byte[] param1C = { 0x31, 0x43 };
        byte[] param1D = { 0x31, 0x44 };
        byte[] param1E = { 0x31, 0x45 };
        byte[] param1F = { 0x31, 0x46 };
        byte[] param20 = { 0x32, 0x30 };
        byte[] param21 = { 0x32, 0x31 };
        byte[] param22 = { 0x32, 0x32 };
        /// <summary>
        /// The single-byte arrays below hold the same kind of values as the two-byte ones above.
        /// </summary>
        byte[] param0 = { 0x30 };
        byte[] param1 = { 0x31 };
        byte[] param2 = { 0x32 };
        byte[] param3 = { 0x33 };
        byte[] param4 = { 0x34 };
        byte[] param5 = { 0x35 };
        byte[] param6 = { 0x36 };
        byte[] param7 = { 0x37 };
        byte[] param8 = { 0x38 };
        byte[] param9 = { 0x39 };
        byte[] paramA = { 0x41 };
        byte[] paramB = { 0x42 };
        byte[] paramC = { 0x43 };
        byte[] paramD = { 0x44 };
        byte[] paramE = { 0x45 };
        byte[] paramF = { 0x46 };


        public setTarget()
        {
            // Must run before any other line, because every control used below is created here.
            InitializeComponent();
            // For any of the eight listed projector types the advance_name label is shown empty,
            // and all other types keep its designer text.
            if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500
                || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550
                || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                advance_name.Text = "";
            }
           
            // Only NX9, NX7 and NX5 show osdItem9 and its GammaCalibResult_name label; every other
            // type hides both, so both branches always leave the two controls in the same
            // visibility state.
            if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                this.osdItem9.Visible = true;
                GammaCalibResult_name.Visible = true;
            }
            else
            {
                this.osdItem9.Visible = false;
                GammaCalibResult_name.Visible = false;
            }


            // Texts come from the shared resource manager by key, so they follow its current
            // culture rather than the designer strings.
            this.Title.Text = Program.mainCtrl.rm.GetString("str_title_setTarget");
            this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_setTarget");
            // click_flag starts out false for each new form.
            this.click_flag = false;
        }
    }
}
