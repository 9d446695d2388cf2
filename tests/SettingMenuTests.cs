/*
 * Opens settingMenu the way the program does, with an AppControl and a TopMenu placed in Program's
 * static fields, and drives its private controls and handlers through reflection. The first test
 * types into the fields, checks that bad input is refused, presses OK, and has a second AppControl
 * read the saved settings back from the config under XDG_CONFIG_HOME. The second test saves an app
 * info file naming the stub's port and writes a calibration result file. It then runs the import
 * and asks the stub over its own CmdProc link for bank 1's data, to see what arrived.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AppCtrl;
using AppSetingInfoFile;
using FileIO_Library;
using Icon_Library;
using Network_Library;
using ProjectorStub;
using Xunit;

namespace Tests
{
    // The Setting screen as the top menu opens it, run against the projector stand-in in-process.
    public class SettingMenuTests : IDisposable
    {
        /// <summary>
        /// A folder for each test that serves as XDG_CONFIG_HOME, so settings saved by OK land
        /// here.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "setting-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Projector _stub;
        private readonly int _port;
        private AppControl _ctrl;
        private TopMenu _top;
        private settingMenu _form;

        public SettingMenuTests()
        {
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
            Environment.SetEnvironmentVariable("PROJECTOR_STUB_PATTERN", Path.Combine(_dir, "pattern.txt"));
            _stub = new Projector("B2A1", "06", true);
            _port = _stub.Start(0);
        }

        public void Dispose()
        {
            _form.Dispose();
            _top.Dispose();
            _stub.Stop();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            Directory.Delete(_dir, true);
        }

        // The program's start, then icon5's screen.
        private void Open()
        {
            Type program = typeof(AppControl).Assembly.GetType("AppCtrl.Program");
            _ctrl = new AppControl();
            program.GetField("mainCtrl").SetValue(null, _ctrl);
            _top = new TopMenu();
            program.GetField("topMenu").SetValue(null, _top);
            _form = new settingMenu();
            // Show followed by DoEvents processes pending window messages before the test reads
            // any field.
            _form.Show();
            Application.DoEvents();
        }

        private T Get<T>(string name)
        {
            // Reads a private field of the form by name; a wrong name gives null from GetField,
            // and the call then throws.
            return (T)typeof(settingMenu).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_form);
        }

        private static void Raise(object target, Type type, string method, params object[] args)
        {
            type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        // Types into the IP address field as the keyboard does: text, then the key's release.
        private void TypeIp(string part, string text)
        {
            Control box = Get<IP_ADRS>("IP_ADRS").Controls[part];
            box.Text = text;
            // The field reacts on key release, so the text is set first and OnKeyUp is then raised
            // with a digit key.
            Raise(box, typeof(Control), "OnKeyUp", new KeyEventArgs(Keys.D0));
        }

        [Fact]
        public void OkSavesTheScreenAndTheNextStartReadsItBackRefusingBadInput()
        {
            Open();
            Label warning = Get<Label>("warning_help");
            TypeIp("adrs_0", "300");
            Assert.Equal("192.168.0.2", _ctrl.IP_adrs);
            Assert.True(warning.Visible);
            TypeIp("adrs_0", "127");
            TypeIp("adrs_1", "0");
            TypeIp("adrs_2", "0");
            TypeIp("adrs_3", "1");
            // Empty and non-numeric port text both leave portNum at 20554.
            Get<TextBox>("portNo").Text = "";
            Get<TextBox>("portNo").Text = "abc";
            Assert.Equal(20554, _ctrl.portNum);
            Get<TextBox>("portNo").Text = _port.ToString();
            // Language index 1 becomes languageType 1, and gmStep index 0 becomes gammaCalibType
            // 1, as the reload below expects.
            Get<ComboBox>("language_box").SelectedIndex = 1;
            Get<ComboBox>("gmStep_box").SelectedIndex = 0;
            Get<TextBox>("screen_size").Text = "120.5";
            Get<TextBox>("serialNo").Text = "AB123456";
            // Releasing the OK switch saves the settings; the new AppControl built next reads them
            // back from the same config.
            Raise(Get<Switch>("OK"), typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

            var next = new AppControl();
            Assert.Equal("127.0.0.1", next.IP_adrs);
            Assert.Equal(_port, next.portNum);
            Assert.Equal(1, next.languageType);
            Assert.Equal(1, next.gammaCalibType);
            Assert.Equal(120.5, next.screen_size);
            // The serial is stored in serial_number at current_num.
            Assert.Equal("AB123456", next.serial_number[next.current_num]);
        }

        [Fact]
        public void ImportWritesTheCalibrationFilesColourBankToTheProjector()
        {
            var info = new AppInfo { IPAdrs = "127.0.0.1", portNum = _port };
            info.serialNum[0] = "AB123456";
            // Saved before Open, so the AppControl created there starts with the stub's address
            // and the serial AB123456.
            new AppInfoReadWrite("/ProjectorCalib/appinfo.config").AppInfoSaveXML(info);
            Open();

            // A result file for serial AB123456: colour bank 1 only (no gamma bank).
            var header = new byte[128];
            // The serial written at GSTEP_ORIGIN matches the saved one, so checkSN comes out true
            // below.
            Encoding.ASCII.GetBytes("AB123456").CopyTo(header, AppControl.GSTEP_ORIGIN);
            header[28] = 1;
            header[29] = 0xff;
            // A 3×3 matrix with 1024 on the diagonal and 1 to 7 elsewhere.
            ushort[] m2 = { 1024, 1, 2, 3, 1024, 5, 6, 7, 1024 };
            string path = Path.Combine(_dir, "AB123456_Natural.cbd");
            FileIO.SaveCaribData(path, header, new ushort[4096], new ushort[4096], new ushort[4096], m2);

            OpenFileDialog dialog = Get<OpenFileDialog>("openCalibDataFileDialog");
            dialog.FileName = path;
            // The dialog's FileOk handler is called directly after its FileName is set, as if the
            // user had picked that file.
            Raise(_form, typeof(settingMenu), "openCalibDataFileDialog_FileOk", dialog, new CancelEventArgs());
            Assert.True(Get<bool>("checkFile"));
            Assert.True(Get<bool>("checkSN"));
            Raise(_form, typeof(settingMenu), "doImport");

            // Bank 1's matrix as the projector now answers it.
            var lan = new CmdProc();
            byte[] bank = null;
            var answered = new AutoResetEvent(false);
            // Either callback releases the wait, so an error answer does not hold the test for the
            // full timeout.
            lan.SetReceiveDataCallback(n => { bank = lan.GetData(n); answered.Set(); });
            lan.SetErrorCallback(code => answered.Set());
            Assert.Equal(CmdProc.Result.CONNECTED, lan.Connect("127.0.0.1", _port));
            lan.SetCommandMode(CmdProc.CommandMode.COMPATIBLE);
            // Waits up to 5 seconds for the mode change to be answered before the read is sent.
            answered.WaitOne(5000);
            lan.ParamNum = 1;
            // A get of SE1 at 2CA0 for one block of 256 bytes, the same form as the block read in
            // the network tests.
            lan.SendCommand(new CmdProc.CommandParam { cmd = Encoding.ASCII.GetBytes("SE1"), param1 = Encoding.ASCII.GetBytes("2CA0"), b_set = false, data_transmit_times = 1, receive_data_length = 256, timeout = (CmdProc.TimeOutType)5000 });
            answered.WaitOne(5000);
            lan.DisConnect();
            // The first ten bytes hold the first five matrix words, high byte first: 1024 (0x0400)
            // gives 4, 0, then 1, 2 and 3 give 0, 1 / 0, 2 / 0, 3, and the second diagonal 1024
            // gives 4, 0 again.
            Assert.Equal(new byte[] { 4, 0, 0, 1, 0, 2, 0, 3, 4, 0 }, bank.Take(10).ToArray());
        }
    }
}
