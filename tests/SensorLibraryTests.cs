/*
 * Checks SensorLib's error returns with no meter attached. The cases are data types a device
 * cannot give, an unknown device type, calls on a serial meter that was never opened, and opens
 * missing a port or a device count. Lib builds a fresh SensorLib with only deviceType set. State
 * carries over only where a single instance is reused for a sequence of calls.
 */
using Sensor_Library;
using Xunit;

namespace Tests
{
    // SensorLib's own rules on device types, data types and parameters, which it applies
    // before any sensor is asked; no sensor is attached here.
    public class SensorLibraryTests
    {
        private static SensorLib Lib(SensorLib.DeviceType type)
        {
            return new SensorLib { deviceType = type };
        }

        [Fact]
        public void DataTypeTheDeviceCannotGiveIsRefused()
        {
            var param = new SensorLib.SettingParam();

            Assert.Equal((int)ErrorCode.INVALID, Lib(SensorLib.DeviceType.CL200).SLGetMeasData(SensorLib.DataType.SPC, param, 0));
            // An out-of-range DataType on CL500 gets ER504 rather than INVALID.
            Assert.Equal((int)ErrorCode.ER504, Lib(SensorLib.DeviceType.CL500).SLGetMeasData((SensorLib.DataType)99, param, 0));
            Assert.Equal((int)ErrorCode.INVALID, Lib(SensorLib.DeviceType.SPYDER5).SLGetMeasData(SensorLib.DataType.EVXY, param, 0));
            Assert.Equal((int)ErrorCode.INVALID, Lib(SensorLib.DeviceType.COLORMUNKI).SLGetMeasData(SensorLib.DataType.EVUV, param, 0));
            Assert.Equal((int)ErrorCode.INVALID, Lib(SensorLib.DeviceType.I1PRO).SLGetMeasData(SensorLib.DataType.EVTCPDUV, param, 0));
        }

        [Fact]
        public void UnknownDeviceTypeIsRefusedAndGetsNoMeasurementTime()
        {
            var lib = Lib(SensorLib.DeviceType.CS1000);
            var param = new SensorLib.SettingParam();

            Assert.Equal((int)ErrorCode.FAILED, lib.SLOpenDevice(param));
            // SLDoMeasurement itself returns 0 here but hands back ERROR_MEASTIME as the time, and
            // SLGetMeasData then returns FAILED.
            Assert.Equal(0, lib.SLDoMeasurement(param, out int time));
            Assert.Equal(SensorLib.ERROR_MEASTIME, time);
            Assert.Equal((int)ErrorCode.FAILED, lib.SLGetMeasData(SensorLib.DataType.XYZ, param, 0));
        }

        [Fact]
        public void UnopenedSerialSensorRefusesRemoteModeMeasurementAndClose()
        {
            var cl200 = Lib(SensorLib.DeviceType.CL200);
            var param = new SensorLib.SettingParam();

            Assert.Equal((int)ErrorCode.ER203, cl200.SLSetRemoteMode(SensorLib.RemoteMode.ON));
            // The unopened CL200 still reports a time of 1 alongside ER207.
            Assert.Equal((int)ErrorCode.ER207, cl200.SLDoMeasurement(param, out int time));
            Assert.Equal(1, time);
            Assert.Equal((int)ErrorCode.ER207, cl200.SLGetMeasData(SensorLib.DataType.XYZ, param, 0));
            Assert.Equal((int)ErrorCode.ER201, cl200.SLCloseDevice());

            // The same call on an unopened SR3 gives its own code, ER807.
            Assert.Equal((int)ErrorCode.ER807, Lib(SensorLib.DeviceType.SR3).SLDoMeasurement(param, out time));
        }

        [Fact]
        public void OpenRefusesMissingPortOrDeviceCount()
        {
            var param = new SensorLib.SettingParam();
            var cl200 = Lib(SensorLib.DeviceType.CL200);

            // With no port name the open gives ER204; with a port that does not exist it gives
            // ER201.
            Assert.Equal((int)ErrorCode.ER204, cl200.SLOpenDevice(param));
            param.param_cl200.portName = "/dev/no-such-port";
            Assert.Equal((int)ErrorCode.ER201, cl200.SLOpenDevice(param));

            var cl500 = Lib(SensorLib.DeviceType.CL500);
            // The CL200 port name does not help CL500, whose deviceNum is left unset, so both the
            // open and the serial lookup give ER504 and serials stays null.
            Assert.Equal((int)ErrorCode.ER504, cl500.SLOpenDevice(param));
            Assert.Equal((int)ErrorCode.ER504, cl500.SLGetSerialNo(param, out uint[] serials));
            Assert.Null(serials);
        }
    }
}
