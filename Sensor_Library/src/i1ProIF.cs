using System;
using System.Runtime.InteropServices;

namespace Sensor_Library
{
    /// <summary>
    /// This class wraps i1Pro.dll for the i1Pro spectrophotometer. Each step returns the library's
    /// own code, 0 on success; the last reading is exposed through Xval, Yval, Zval and SPC.
    /// </summary>
    internal class i1ProIF
    {
        /// <summary>
        /// SensorLib returns this for a data type other than XYZ and SPC.
        /// </summary>
        public const int RC_ERR_PARAM = (int)ErrorCode.INVALID;

        /// <summary>
        /// One reading fills this many floats: the spectrum from 360 to 780 nm in 1 nm steps, on
        /// the same grid as the CL500's, or X, Y and Z in the first three.
        /// </summary>
        public const int SPC_LEN = CL500IF.IRRADIANCE_LEN;

        public enum I1_COLORSPACE
        {
            I1_COLORSPACE_XYZ = 0,
            I1_COLORSPACE_SPEC = 1
        }

        [DllImport("i1Pro.dll", EntryPoint = "i1Pro_Initialize")]
        public static extern int _Initialize();

        [DllImport("i1Pro.dll", EntryPoint = "i1Pro_GetDeviceHandle")]
        public static extern int _GetDeviceHandle(out IntPtr hDevice);

        [DllImport("i1Pro.dll", EntryPoint = "i1Pro_DeviceOpen")]
        public static extern int _DeviceOpen(IntPtr hDevice);

        [DllImport("i1Pro.dll", EntryPoint = "i1Pro_Calibrate")]
        public static extern int _Calibrate(IntPtr hDevice);

        [DllImport("i1Pro.dll", EntryPoint = "i1Pro_TriggerMeasurement")]
        public static extern int _TriggerMeasurement(IntPtr hDevice);

        [DllImport("i1Pro.dll", EntryPoint = "i1Pro_GetMeasurementData")]
        public static extern int _GetMeasurementData(IntPtr hDevice, I1_COLORSPACE type, [Out] float[] data, int length);

        [DllImport("i1Pro.dll", EntryPoint = "i1Pro_Destroy")]
        public static extern int _Destroy();

        /// <summary>
        /// Taken by GetDeviceHandle and passed to every later call.
        /// </summary>
        private IntPtr handle;

        private double _X, _Y, _Z;
        private float[] _SPC;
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
        public float[] SPC
        {
            get { return _SPC; }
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

        public int Calibrate()
        {
            return _Calibrate(handle);
        }

        /// <summary>
        /// Takes a reading in the device; GetMeasurementData then fetches it.
        /// </summary>
        public int TriggerMeasurement()
        {
            return _TriggerMeasurement(handle);
        }

        /// <summary>
        /// Fetches the last reading as X, Y and Z or as a spectrum. Values are kept only when the
        /// call succeeds.
        /// </summary>
        public int GetMeasurementData(I1_COLORSPACE type)
        {
            float[] data = new float[SPC_LEN];
            int ret = _GetMeasurementData(handle, type, data, data.Length);
            if (ret != 0)
            {
                return ret;
            }
            if (type == I1_COLORSPACE.I1_COLORSPACE_XYZ)
            {
                _X = data[0];
                _Y = data[1];
                _Z = data[2];
            }
            else
            {
                _SPC = data;
            }
            return 0;
        }

        /// <summary>
        /// Closes the device and releases the library; Initialize must come again before reuse.
        /// </summary>
        public int Destroy()
        {
            return _Destroy();
        }
    }
}
