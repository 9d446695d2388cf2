using System;
using System.Runtime.InteropServices;

namespace Sensor_Library
{
    /// <summary>
    /// This class wraps i1d3SDK.dll for the i1d3 colorimeter. Each step returns the library's own
    /// code, 0 on success, and the last reading is exposed through Xval, Yval and Zval.
    /// </summary>
    internal class i1d3IF
    {
        /// <summary>
        /// SensorLib casts its measureMode straight to this type. The one mode measures for the
        /// time that SetMeasurementTime gives, which SensorLib sets before every reading.
        /// </summary>
        public enum i1d3MeasMode_t
        {
            I1D3_MEASMODE_TIMED = 0
        }

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_Initialize")]
        public static extern int _Initialize();

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_GetDeviceHandle")]
        public static extern int _GetDeviceHandle(out IntPtr hDevice);

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_DeviceOpen")]
        public static extern int _DeviceOpen(IntPtr hDevice);

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_SetCalibrationFile", CharSet = CharSet.Ansi)]
        public static extern int _SetCalibrationFile(IntPtr hDevice, string path);

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_GetCalibration")]
        public static extern int _GetCalibration(IntPtr hDevice);

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_SetMeasurementMode")]
        public static extern int _SetMeasurementMode(IntPtr hDevice, i1d3MeasMode_t mode);

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_SetMeasurementTime")]
        public static extern int _SetMeasurementTime(IntPtr hDevice, double seconds);

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_Measure")]
        public static extern int _Measure(IntPtr hDevice, out double X, out double Y, out double Z);

        [DllImport("i1d3SDK.dll", EntryPoint = "i1d3_Destroy")]
        public static extern int _Destroy();

        /// <summary>
        /// Taken by GetDeviceHandle and passed to every later call.
        /// </summary>
        private IntPtr handle;

        private double _X, _Y, _Z;
        public double Xval
        {
            get { return _X; }
        }
        public double Yval
        {
            get { return _Y; }
        }
        public double Zval
        {
            get { return _Z; }
        }

        public int Initialize()
        {
            return _Initialize();
        }

        public int GetDeviceHandle()
        {
            return _GetDeviceHandle(out handle);
        }

        public int DeviceOpen()
        {
            return _DeviceOpen(handle);
        }

        /// <summary>
        /// Loads a calibration file for the sensor; GetCalibration then puts it in use.
        /// </summary>
        public int SetCalibrationFile(string path)
        {
            return _SetCalibrationFile(handle, path);
        }

        /// <summary>
        /// Puts in use the calibration loaded by SetCalibrationFile, or the sensor's own when none
        /// was loaded.
        /// </summary>
        public int GetCalibration()
        {
            return _GetCalibration(handle);
        }

        public int SetMeasurementMode(i1d3MeasMode_t mode)
        {
            return _SetMeasurementMode(handle, mode);
        }

        /// <summary>
        /// The time is in seconds, for example 0.5.
        /// </summary>
        public int SetMeasurementTime(double second)
        {
            return _SetMeasurementTime(handle, second);
        }

        /// <summary>
        /// Reads X, Y and Z. They are kept only when the call succeeds.
        /// </summary>
        public int Measure()
        {
            double x, y, z;
            int ret = _Measure(handle, out x, out y, out z);
            if (ret == 0)
            {
                _X = x;
                _Y = y;
                _Z = z;
            }
            return ret;
        }

        /// <summary>
        /// Closes the sensor and releases the library; Initialize must come again before reuse.
        /// </summary>
        public int Destroy()
        {
            return _Destroy();
        }
    }
}
