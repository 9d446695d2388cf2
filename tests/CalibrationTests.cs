using System;
using System.IO;
using AppCtrl;
using ProjectorStub;
using Xunit;

namespace Tests
{
    // Connecting and calibrating through AppControl as the top menu and doCalib call it, against the projector
    // stand-in (in-process) and the i1Pro sensor stand-in, which reads the pattern the projector shows.
    [Collection("sensor stand-ins")]
    public class CalibrationTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "calib-" + Guid.NewGuid().ToString("N"));
        private readonly Projector _stub;
        private readonly AppControl _ctrl;

        public CalibrationTests()
        {
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
            Environment.SetEnvironmentVariable("PROJECTOR_STUB_PATTERN", Path.Combine(_dir, "pattern.txt"));
            // With these constructor arguments, getModelType is expected to report NX9.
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
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ConnectReadsTheModelAndNoProjectorLeavesTheNetworkDown()
        {
            // initNetwork and getModelType report through OkNetWork, OkModelType and process_type
            // rather than return values, so each flag is read after its call.
            _ctrl.initNetwork(Network_Library.CmdProc.CommandMode.NORMAL);
            Assert.True(_ctrl.OkNetWork);
            _ctrl.getModelType();
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            Assert.True(_ctrl.OkModelType);
            Assert.Equal(AppControl.ProjectorType.NX9, _ctrl.PJ_Type);

            _ctrl.shutDownNetwork();
            _stub.Stop();
            _ctrl.initNetwork(Network_Library.CmdProc.CommandMode.NORMAL);
            Assert.False(_ctrl.OkNetWork);
        }

        [Fact]
        public void MatrixReachesTheProjectorAndLogStepsKeepTheirTime()
        {
            _ctrl.initNetwork(Network_Library.CmdProc.CommandMode.NORMAL);
            _ctrl.getModelType();
            _ctrl.dataM0 = new ushort[] { 0x1111, 0x2222, 0x3333 };
            _ctrl.writeMatrixToSAX(0, false);
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            Assert.Equal("3333", _stub.Stored("C01", "0036"));

            _ctrl.setToCompatible();
            // After setToCompatible, logCalib(0) is expected to return 2.0, the step's time.
            Assert.Equal(2.0, _ctrl.logCalib(0));
        }

        [Fact]
        public void GammaStepsShowThePatternAndTheSensorReadsMoreLightAtAHigherStep()
        {
            // gammaCalibType, source_type and sensor_type are all set before the init calls that
            // follow.
            _ctrl.gammaCalibType = 1;
            _ctrl.source_type = AppControl.SourceType._2D60Hz;
            _ctrl.initNetwork(Network_Library.CmdProc.CommandMode.NORMAL);
            _ctrl.sensor_type = AppControl.SensorType.I1PRO;
            _ctrl.initSensor();
            Assert.True(_ctrl.OkConnectSensor);

            _ctrl.initCalib();
            // startCalib is expected to return 9 for this setup.
            Assert.Equal(9, _ctrl.startCalib());
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            double[] y = new double[2];
            for (int k = 0; k < 2; k++)
            {
                // The steps used are 2 and 6 (2 + 4 * k for k = 0 and 1). The nonzero time that
                // gammaCalib returns is passed to getValue with BACK_XYZ, and Y_val then holds the
                // Y reading.
                double time = _ctrl.gammaCalib(1, 2 + 4 * k);
                Assert.NotEqual(0, time);
                _ctrl.getValue(time, AppControl.measureType.BACK_XYZ);
                y[k] = _ctrl.Y_val;
            }
            // The lower step must read some light, and the higher step more than twice as much.
            Assert.True(y[0] > 0 && y[1] > 2 * y[0]);
            _ctrl.stopCalib();
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            // After stopCalib the pattern flag is expected to be cleared.
            Assert.False(_ctrl.OnSAXPattern);
        }
    }
}
