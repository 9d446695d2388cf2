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
    // The environment setting as envStep and envResult join it: two ambient readings with the
    // sensor stand-in, the offsets AppControl computes, and envResult's values applied to the
    // projector stand-in and read back from it.
    [Collection("sensor stand-ins")]
    public class EnvironmentTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "env-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _pattern;
        private readonly AppControl _ctrl;
        private readonly Projector _stub;

        public EnvironmentTests()
        {
            Directory.CreateDirectory(_dir);
            _pattern = Path.Combine(_dir, "pattern.txt");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
            Environment.SetEnvironmentVariable("PROJECTOR_STUB_PATTERN", _pattern);
            _stub = new Projector("B2A1", "06", true);
            _ctrl = new AppControl();
            typeof(AppControl).Assembly.GetType("AppCtrl.Program").GetField("mainCtrl").SetValue(null, _ctrl);
            _ctrl.IP_adrs = "127.0.0.1";
            _ctrl.portNum = _stub.Start(0);
        }

        public void Dispose()
        {
            _ctrl.shutDownSensor();
            _ctrl.shutDownNetwork();
            _stub.Stop();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Only non-public instance methods are searched. A public method of that name makes
        /// GetMethod return null, and several overloads make it throw.
        /// </summary>
        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        [Fact]
        public void AmbientReadingsGiveOffsetsThatReachTheProjector()
        {
            _ctrl.initNetwork(CmdProc.CommandMode.NORMAL);
            _ctrl.getModelType();
            _ctrl.sensor_type = AppControl.SensorType.I1PRO;
            _ctrl.initSensor();
            Assert.True(_ctrl.OkConnectSensor);

            var step = new envStep();
            // Runs the form's Load handler directly, with the form itself as sender, without
            // showing the form.
            Call(step, "envStep_Load", step, EventArgs.Empty);
            _ctrl.envMeasureType = true;
            File.WriteAllText(_pattern, "0.05 0.05 0.05\n");
            Assert.True((bool)Call(step, "getParameter"));
            // Setting stepStatus to 1 before the second getParameter call makes the 1 1 1 reading
            // count as the bright one, as the env_bright assertion shows.
            typeof(envStep).GetField("stepStatus", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(step, 1);
            File.WriteAllText(_pattern, "1 1 1\n");
            Assert.True((bool)Call(step, "getParameter"));
            // The bright reading must exceed ten times the dark one. If it does not, the message
            // shows both values.
            Assert.True(_ctrl.env_dark > 0 && _ctrl.env_bright > 10 * _ctrl.env_dark, _ctrl.env_dark + " / " + _ctrl.env_bright);

            _ctrl.screen_size = 100;
            _ctrl.viewing_distance = 2.0;
            var result = new envResult();
            _ctrl.calcEnvParam(out short pt, out short dl, out short bl, out short cl);
            // With screen size 100, distance 2.0 and these readings, calcEnvParam is expected to
            // give pt 2, dl -2, bl -7 and cl 0.
            Assert.Equal(new short[] { 2, -2, -7, 0 }, new[] { pt, dl, bl, cl });
            // The offsets go into envResult's private fields directly, as the form would hold
            // them, because the form's own calculation is not run here.
            foreach (var f in new[] { "offset_pt_val", "offset_dl_val", "offset_bl_val", "offset_cl_val" })
                typeof(envResult).GetField(f, BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(result, f == "offset_pt_val" ? pt : f == "offset_dl_val" ? dl : f == "offset_bl_val" ? bl : cl);

            // getEnvParam fills envOriginParam before offsetEnvParam runs. Items 0 to 4 are then
            // sent one by one, and each send must leave process_type at DO.
            _ctrl.getEnvParam(false);
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            Call(result, "offsetEnvParam");
            for (byte i = 0; i < 5; i++)
            {
                _ctrl.setEnvParam(i, true);
                Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            }
            _ctrl.getEnvParam(false);
            // Values come back as four hex digits. pt 2 reads 0002, and bl -7 reads FFF9, its
            // 16-bit two's complement (65536 - 7 = 65529 = 0xFFF9).
            Assert.Equal("0002", Encoding.ASCII.GetString(_ctrl.envOriginParam.pictureTone));
            Assert.Equal("FFF9", Encoding.ASCII.GetString(_ctrl.envOriginParam.brightLevel));
        }

        // envResult's picture-mode list on an NX model: the mode picked is the one the projector gets
        [Fact]
        public void PictureModeChosenInTheListReachesTheProjector()
        {
            _ctrl.initNetwork(CmdProc.CommandMode.NORMAL);
            _ctrl.getModelType();
            var result = new envResult();
            // Reading Handle creates the form's window handle without showing the form.
            Assert.NotEqual(IntPtr.Zero, result.Handle);
            Call(result, "setMenulistVal");
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            ((ListBox)typeof(envResult).GetField("menuList", flags).GetValue(result)).SelectedItem = "HLG";
            // Selecting HLG is expected to start getEnvParamThread. The loop pumps messages with
            // DoEvents until the thread ends, so work it posts to this thread can run.
            var reading = (System.Threading.Thread)typeof(envResult).GetField("getEnvParamThread", flags).GetValue(result);
            while (reading.IsAlive) Application.DoEvents();
            // HLG is expected to reach the projector as picture mode 14.
            Assert.Equal("14", Encoding.ASCII.GetString(_ctrl.envOriginParam.pictureMode));
            result.Dispose();
        }

        // without a sensor the reading fails, as ambient light or as XYZ: envStep keeps the old
        // value and shows its retry message
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AFailedReadingIsRefusedAndKeepsTheStoredValue(bool ambient)
        {
            // initSensor is never called, so both reading modes have no sensor.
            _ctrl.envMeasureType = ambient;
            _ctrl.env_dark = 3.5;
            // getParameter must return false and leave env_dark at the 3.5 set above.
            Assert.False((bool)Call(new envStep(), "getParameter"));
            Assert.Equal(3.5, _ctrl.env_dark);
        }
    }
}
