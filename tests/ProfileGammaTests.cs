/*
 * Drives AppControl's colour profile and gamma operations against an in-process
 * ProjectorStub.Projector. XDG_CONFIG_HOME and the stub's pattern file point into a temporary
 * folder made for each test. The constructor sets this controller into Program.mainCtrl by
 * reflection, points it at the stub's port, opens the network in NORMAL mode and reads the model,
 * expecting process_type DO. Tests that write to the projector wrap the writes in setToCompatible
 * and setToCEDIA, and the last test shows that a gamma read outside that pair is refused.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AppCtrl;
using Network_Library;
using ProjectorStub;
using Xunit;

namespace Tests
{
    // createProfile and createGamma: the AppControl calls the two forms make, against
    // the projector stand-in in-process.
    public class ProfileGammaTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "profgamma-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can restore the caller's value, null included.
        /// </summary>
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Projector _stub;
        private readonly AppControl _ctrl;

        public ProfileGammaTests()
        {
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
            Environment.SetEnvironmentVariable("PROJECTOR_STUB_PATTERN", Path.Combine(_dir, "pattern.txt"));
            _stub = new Projector("B2A1", "06", true);
            _ctrl = new AppControl();
            // Program is looked up by name and its static mainCtrl field is set to this controller
            // before any form is created.
            typeof(AppControl).Assembly.GetType("AppCtrl.Program").GetField("mainCtrl").SetValue(null, _ctrl);
            _ctrl.IP_adrs = "127.0.0.1";
            _ctrl.portNum = _stub.Start(0);
            // as TopMenu's icon2 and icon7 do before opening the forms
            _ctrl.initNetwork(CmdProc.CommandMode.NORMAL);
            _ctrl.getModelType();
            // DO after the model check is the starting state every test below relies on.
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
        }

        public void Dispose()
        {
            _ctrl.shutDownNetwork();
            _stub.Stop();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ProfileTablesAreComputedWrittenSavedAndOpened()
        {
            // These are the BT.709 chromaticities of red, green and blue, used below with the D65
            // white point and a gamma of 2.2.
            double[,] hdtv = { { 0.640, 0.330 }, { 0.300, 0.600 }, { 0.150, 0.060 } };
            Assert.True(_ctrl.makeColorProfile(hdtv, new double[,] { { 0.3127, 0.3290 } }, 2.2));
            // Index 0 is the black corner, so the table starts at 0.
            Assert.Equal(0, _ctrl.l2proGreen[0]);
            Assert.InRange(_ctrl.l2proGreen[4912], 65000, 65535);   // white corner: Y of D65 is full scale
            Assert.InRange(_ctrl.l2proRed[4096], 25000, 30000);      // red face: X of the red primary, about 0.41/0.95

            // the first block of each colour reaches the projector and reads back the same (check)
            _ctrl.setToCompatible();
            _ctrl.sendN_Comp();
            for (int color = 0; color < 3; color++)
                Assert.True(_ctrl.writeEachL2ProToSPIROM(color, 0, true, 1));
            _ctrl.setToCEDIA();

            // The name is padded with spaces to ten bytes; the read-back below finds it at offset
            // 50 of the header.
            Encoding.ASCII.GetBytes("Ann       ").CopyTo(_ctrl.h_colorProf.profile_name, 0);
            // saveColorProfile takes the byte form, so the header structure is converted into
            // h_ColorProfile first.
            _ctrl.changeHeaderToBytes(_ctrl.h_colorProf, ref _ctrl.h_ColorProfile);
            string path = Path.Combine(_dir, "a.prof");
            Assert.True(_ctrl.saveColorProfile(path, _ctrl.h_ColorProfile));
            // Copies are kept and the live tables cleared, so the equality checks below pass only
            // if openColorProfile refilled the tables from the file.
            ushort[] red = (ushort[])_ctrl.l2proRed.Clone(), ip = (ushort[])_ctrl.l2ipBlue.Clone();
            Array.Clear(_ctrl.l2proRed, 0, red.Length);
            Array.Clear(_ctrl.l2ipBlue, 0, ip.Length);
            byte[] header = new byte[128];
            Assert.True(_ctrl.openColorProfile(path, ref header));
            Assert.Equal(red, _ctrl.l2proRed);
            Assert.Equal(ip, _ctrl.l2ipBlue);
            Assert.Equal("Ann", Encoding.ASCII.GetString(header, 50, 10).Trim());
        }

        [Fact]
        public void PrimaryWithZeroYIsRefused()
        {
            // The green primary has y 0, which leaves the conversion from xy to XYZ (X = x·Y/y)
            // undefined, and makeColorProfile has to return false.
            Assert.False(_ctrl.makeColorProfile(new double[,] { { 0.64, 0.33 }, { 0.3, 0 }, { 0.15, 0.06 } }, new double[,] { { 0.3127, 0.329 } }, 2.2));
        }

        [Fact]
        public void GammaCurveIsSentReadBackSavedAndOpened()
        {
            // Twelve points per channel; the read-back of the written bank must return exactly
            // these values.
            ushort[] curve = { 40, 84, 128, 176, 276, 375, 689, 584, 693, 804, 911, 967 };
            ushort[] back;
            // icon7 entered a second time: a new link, the model already known
            _ctrl.shutDownNetwork();
            _ctrl.initNetwork(CmdProc.CommandMode.NORMAL);
            _ctrl.getModelType();
            _ctrl.getColorProfile();
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            _ctrl.setToCompatible();
            for (ushort ch = 0; ch < 3; ch++)
            {
                // Bank 1 is written for channels 0, 1 and 2, and process_type must still be DO
                // after each write.
                _ctrl.setManualGammaData(1, ch, curve);
                Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            }
            _ctrl.getManualGammaData(1, 2, out back);
            Assert.Equal(curve, back);
            _ctrl.getManualGammaData(0, 2, out back);                  // Custom1 was not written
            Assert.Equal(new ushort[12], back);
            _ctrl.setToCEDIA();

            string path = Path.Combine(_dir, "g.jgd");
            // r is the same array as curve, and g and b hold zeros, so green read back from the
            // file must be all zeros.
            ushort[] r = curve, g = new ushort[12], b = new ushort[12];
            Assert.True(_ctrl.saveGammaData(path, ref r, ref g, ref b));
            Assert.True(_ctrl.openGammaData(path));
            Assert.Equal(curve, _ctrl.jgd_param.red);
            Assert.Equal(g, _ctrl.jgd_param.green);
        }

        [Fact]
        public void LeavingGammaEditingGivesBackTheHdr10Mode()
        {
            // HDR10 picture mode 3 is set before the form opens, so the test can later check that
            // it comes back.
            _ctrl.setHDR10PictureMode(3);
            Type program = typeof(AppControl).Assembly.GetType("AppCtrl.Program");
            var top = new TopMenu();
            program.GetField("topMenu").SetValue(null, top);
            var form = new createGamma();
            form.ShowInTaskbar = true;
            form.Visible = true;
            // Processes pending window messages so the form's start-up work reaches the stub
            // before the check.
            Application.DoEvents();
            // While the form is open, the stub holds HD as 0.
            Assert.Equal("0", _stub.Stored("IS", "HD"));

            // totop_MouseUp is private; it is called with a null sender and null arguments, as
            // when the button that returns to the top menu is released.
            typeof(createGamma).GetMethod("totop_MouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { null, null });
            Application.DoEvents();
            // Leaving the form puts back the mode 3 set at the start.
            Assert.Equal("3", _stub.Stored("IS", "HD"));
            top.Dispose();
        }

        [Fact]
        public void GammaReadOutsideCompatibleModeSendsNothingAndGoesToTop()
        {
            ushort[] back;
            // No setToCompatible comes before this call, so the read yields null and process_type
            // changes to TOP.
            _ctrl.getManualGammaData(0, 0, out back);
            Assert.Null(back);
            Assert.Equal(AppControl.ProcessType.TOP, _ctrl.process_type);
        }
    }
}
