using System;
using System.Runtime.InteropServices;

namespace Sensor_Library
{
    /// <summary>
    /// This class wraps MunkiSDK.dll for the ColorMunki spectrophotometer. Each step returns the
    /// library's own code, 0 on success; the last reading is exposed through Xval, Yval, Zval and
    /// SPC.
    /// </summary>
    internal class colormunkiIF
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

        public enum MUNKI_COLORSPACE
        {
            MUNKI_COLORSPACE_XYZ = 0,
            MUNKI_COLORSPACE_SPEC = 1
        }

        /// <summary>
        /// Where the sensor dial stands.
        /// </summary>
        public enum MUNKI_ResultType
        {
            eSensorSubstrate = 0,
            eSensorWhiteTile = 1,
            eSensorProjector = 2,
            eSensorAmbient = 3
        }

        [DllImport("MunkiSDK.dll", EntryPoint = "Munki_Startup")]
        public static extern int _Startup();

        [DllImport("MunkiSDK.dll", EntryPoint = "Munki_Calibrate")]
        public static extern int _Calibrate();

        [DllImport("MunkiSDK.dll", EntryPoint = "Munki_GetSensorPosition")]
        public static extern int _GetSensorPosition(out MUNKI_ResultType position);

        [DllImport("MunkiSDK.dll", EntryPoint = "Munki_TriggerMeasurement")]
        public static extern int _TriggerMeasurement();

        [DllImport("MunkiSDK.dll", EntryPoint = "Munki_GetMeasurementData")]
        public static extern int _GetMeasurementData(MUNKI_COLORSPACE type, [Out] float[] data, int length);

        [DllImport("MunkiSDK.dll", EntryPoint = "Munki_CloseSensor")]
        public static extern int _CloseSensor();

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

        public int Startup()
        {
            return _Startup();
        }

        public int Calibrate()
        {
            return _Calibrate();
        }

        public int GetSensorPosition(out MUNKI_ResultType position)
        {
            return _GetSensorPosition(out position);
        }

        /// <summary>
        /// Takes a reading in the device; GetMeasurementData then fetches it.
        /// </summary>
        public int TriggerMeasurement()
        {
            return _TriggerMeasurement();
        }

        /// <summary>
        /// Fetches the last reading as X, Y and Z or as a spectrum. Values are kept only when the
        /// call succeeds.
        /// </summary>
        public int GetMeasurementData(MUNKI_COLORSPACE type)
        {
            float[] data = new float[SPC_LEN];
            int ret = _GetMeasurementData(type, data, data.Length);
            if (ret != 0)
            {
                return ret;
            }
            if (type == MUNKI_COLORSPACE.MUNKI_COLORSPACE_XYZ)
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

        public int CloseSensor()
        {
            return _CloseSensor();
        }
    }
}
