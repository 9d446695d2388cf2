/*
 * Opens each supported meter type through SensorLib against sensor stubs, measures it and closes
 * it. The checks confirm that readings follow the grey level written to the pattern file. Serial
 * meters get a separate serial_stub process that creates a device file under the temp folder; the
 * other meters are opened without a port. Measure pairs SLDoMeasurement with SLGetMeasData,
 * passing on the time the first returns, and then reads Xval and Yval. The xUnit collection keeps
 * these tests from running in parallel with each other.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Sensor_Library;
using Xunit;

namespace Tests
{
    // SensorLib against the sensor stand-ins in stubs/sensor. A reading follows the pattern
    // written to the file that PROJECTOR_STUB_PATTERN names, as the projector stand-in writes it.
    [Collection("sensor stand-ins")]
    public class SensorLibraryDeviceTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, so the pattern path exists from the start;
        /// Dispose deletes it.
        /// </summary>
        private readonly string pattern = Path.GetTempFileName();
        private Process serialStub;
        private string serialPort;

        public SensorLibraryDeviceTests()
        {
            Environment.SetEnvironmentVariable("PROJECTOR_STUB_PATTERN", pattern);
        }

        public void Dispose()
        {
            // Only the serial tests start a helper process, so only they have a process to kill
            // and a port file to remove.
            if (serialStub != null)
            {
                serialStub.Kill();
                serialStub.WaitForExit();
                File.Delete(serialPort);
            }
            File.Delete(pattern);
        }

        private void Show(double level)
        {
            // All three channels get the same level, and the invariant culture keeps the decimal
            // point a dot on any machine, so 0.25 is written as "0.25 0.25 0.25".
            File.WriteAllText(pattern, string.Format(CultureInfo.InvariantCulture, "{0} {0} {0}", level));
        }

        // starts serial_stub (built beside Tests.dll) for the device and gives the port it serves
        private string StartSerialStub(string device)
        {
            // A unique name keeps a file left by an earlier run from being taken for the new port.
            serialPort = Path.Combine(Path.GetTempPath(), "tty" + device + "-" + Guid.NewGuid().ToString("N"));
            string dir = Path.GetDirectoryName(typeof(SensorLibraryDeviceTests).Assembly.Location);
            serialStub = Process.Start(new ProcessStartInfo(Path.Combine(dir, "serial_stub"), device + " " + serialPort) { UseShellExecute = false });
            // Polls every 20 ms, up to 100 times, which is about 2 seconds, until the helper has
            // created the port. If it never appears, the path is still returned and the open then
            // fails.
            for (int i = 0; i < 100 && !File.Exists(serialPort); i++)
            {
                Thread.Sleep(20);
            }
            return serialPort;
        }

        private static double Measure(SensorLib lib, SensorLib.SettingParam param, SensorLib.DataType type)
        {
            // The time from SLDoMeasurement is passed on to SLGetMeasData.
            Assert.Equal(0, lib.SLDoMeasurement(param, out int time));
            Assert.Equal(0, lib.SLGetMeasData(type, param, time));
            return lib.Yval;
        }

        // a dark grey reads darker than white, and both read some light
        private void AssertFollowsPattern(SensorLib lib, SensorLib.SettingParam param)
        {
            Show(0.25);
            double dark = Measure(lib, param, SensorLib.DataType.XYZ);
            Show(1.0);
            double bright = Measure(lib, param, SensorLib.DataType.XYZ);
            // The level rises fourfold, yet the reading must rise more than fivefold; on failure
            // the message prints both values.
            Assert.True(dark > 0 && bright > 5 * dark, dark + " / " + bright);
            // Equal levels on all channels must give an X within 30 percent of Y.
            Assert.InRange(lib.Xval / lib.Yval, 0.7, 1.3);
        }

        [Fact]
        public void Cl500OpensBySerialMeasuresThePatternAndCloses()
        {
            var lib = new SensorLib { deviceType = SensorLib.DeviceType.CL500 };
            var param = new SensorLib.SettingParam();
            param.param_cl500.deviceNum = 1;
            // The serial number found for deviceNum 1 must be nonzero, and it is then used to open
            // that device.
            Assert.Equal(0, lib.SLGetSerialNo(param, out uint[] serial));
            Assert.NotEqual(0u, serial[0]);
            param.param_cl500.serialNo = (int)serial[0];
            Assert.Equal(0, lib.SLOpenDevice(param));
            Assert.Equal(0, lib.SLGetCalibStatus(out int status));
            Assert.Equal(0, status);

            AssertFollowsPattern(lib, param);
            // Yval of the bright XYZ reading must match Xval of the EVXY reading to three
            // decimals, so in EVXY Xval carries the luminance and Yval a value between 0.25 and
            // 0.45.
            double y = lib.Yval;
            Measure(lib, param, SensorLib.DataType.EVXY);
            Assert.Equal(y, lib.Xval, 3);
            Assert.InRange(lib.Yval, 0.25, 0.45);
            Measure(lib, param, SensorLib.DataType.SPC);
            Assert.Equal(421, lib.SPC.Length);
            Assert.Equal(0, lib.SLSetLED(true));
            Assert.Equal(0, lib.SLCloseDevice());
        }

        [Fact]
        public void Cl500WithAnotherSerialIsNotOpenedAndCannotMeasure()
        {
            var lib = new SensorLib { deviceType = SensorLib.DeviceType.CL500 };
            var param = new SensorLib.SettingParam();
            // Device number 2 with serial 1 is refused at open with ER511, and a measurement
            // afterwards fails with ER501.
            param.param_cl500.deviceNum = 2;
            param.param_cl500.serialNo = 1;
            Assert.Equal((int)ErrorCode.ER511, lib.SLOpenDevice(param));
            Assert.Equal((int)ErrorCode.ER501, lib.SLDoMeasurement(param, out int time));
        }

        [Theory]
        [InlineData(SensorLib.DeviceType.CL200, "cl200")]
        [InlineData(SensorLib.DeviceType.SR3, "sr3")]
        public void SerialMeterOpensThePortMeasuresThePatternAndCloses(SensorLib.DeviceType type, string device)
        {
            var lib = new SensorLib { deviceType = type };
            SensorStub.MonoSerialPorts.Attach(lib);
            var param = new SensorLib.SettingParam();
            // Both parameter sets get the same port, so one test body serves both CL200 and SR3.
            param.param_cl200.portName = param.param_sr3.portName = StartSerialStub(device);
            Assert.Equal(0, lib.SLOpenDevice(param));
            Assert.Equal(0, lib.SLSetRemoteMode(SensorLib.RemoteMode.ON));
            AssertFollowsPattern(lib, param);
            Assert.Equal(0, lib.SLCloseDevice());
        }

        [Fact]
        public void Sr3RefusesAPortThatDoesNotExist()
        {
            var lib = new SensorLib { deviceType = SensorLib.DeviceType.SR3 };
            var param = new SensorLib.SettingParam();
            // No file exists at this path, so the SR3 open fails with ER801.
            param.param_sr3.portName = Path.Combine(Path.GetTempPath(), "no-such-tty");
            Assert.Equal((int)ErrorCode.ER801, lib.SLOpenDevice(param));
        }

        [Theory]
        [InlineData(SensorLib.DeviceType.I1D3)]
        [InlineData(SensorLib.DeviceType.I1PRO)]
        [InlineData(SensorLib.DeviceType.COLORMUNKI)]
        public void UsbMeterOpensMeasuresThePatternAndCloses(SensorLib.DeviceType type)
        {
            var lib = new SensorLib { deviceType = type };
            var param = new SensorLib.SettingParam();
            // measureType is set in the i1d3 parameters for all three USB types.
            param.param_i1d3Param.measureType = true;
            Assert.Equal(0, lib.SLOpenDevice(param));
            AssertFollowsPattern(lib, param);
            // The I1D3 is not asked for spectral data; the other two types must return 421 values.
            if (type != SensorLib.DeviceType.I1D3)
            {
                Measure(lib, param, SensorLib.DataType.SPC);
                Assert.Equal(421, lib.SPC.Length);
            }
            Assert.Equal(0, lib.SLCloseDevice());
        }

        [Fact]
        public void I1d3WithACalibrationFileThatDoesNotLoadIsNotOpened()
        {
            var lib = new SensorLib { deviceType = SensorLib.DeviceType.I1D3 };
            var param = new SensorLib.SettingParam();
            // A calibration path that does not exist is enough to make the open return a nonzero
            // code.
            param.param_i1d3Param.edrPath1 = Path.Combine(Path.GetTempPath(), "no-such.edr");
            Assert.NotEqual(0, lib.SLOpenDevice(param));
        }

        [Fact]
        public void SpyderUnlockKeyIsRefusedSoNothingIsMeasured()
        {
            var lib = new SensorLib { deviceType = SensorLib.DeviceType.SPYDER5 };
            var param = new SensorLib.SettingParam();
            param.param_spyder.measureType = true;
            // The open fails with ER705 and the data request then fails with ER704, yet the close
            // still returns 0.
            Assert.Equal((int)ErrorCode.ER705, lib.SLOpenDevice(param));
            Assert.Equal((int)ErrorCode.ER704, lib.SLGetMeasData(SensorLib.DataType.XYZ, param, 0));
            Assert.Equal(0, lib.SLCloseDevice());
        }
    }
}
