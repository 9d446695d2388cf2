using System;
using Sensor_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        #region 輝度計制御
        /// <summary>
        /// Opens the sensor of the kind in sensor_type. With NOT_SENSOR the USB sensors are tried in
        /// turn and sensor_type is set to the first that opens, which is why the retry dialogs
        /// write the saved type back before calling this. CL200 and CS1000/CS2000 open only when
        /// chosen and a port name is in setting_param. okConnectSensor tells the result.
        /// </summary>
        public void initSensor()
        {
            if (okConnectSensor)
            {
                return;
            }

            SensorType[] types;
            if (sensor_type == SensorType.NOT_SENSOR)
            {
                types = new SensorType[] { SensorType.SPYDER5, SensorType.I1PRO, SensorType.COLORMUNKI };
            }
            else
            {
                types = new SensorType[] { sensor_type };
            }

            data_type = SensorLib.DataType.XYZ;
            foreach (SensorType type in types)
            {
                if (openSensor(type))
                {
                    sensor_type = type;
                    okConnectSensor = true;
                    i1pro_connect_flag = (type == SensorType.I1PRO);
                    return;
                }
            }
            sensor_type = SensorType.NOT_SENSOR;
        }

        /// <summary>
        /// Opens one kind of sensor and puts it in remote mode. A device whose native library is
        /// missing counts as not connected.
        /// </summary>
        private bool openSensor(SensorType type)
        {
            int ret;

            switch (type)
            {
                case SensorType.SPYDER3:
                case SensorType.SPYDER4:
                    ctrlSensorLib.deviceType = SensorLib.DeviceType.SPYDER4;
                    break;
                case SensorType.SPYDER5:
                    ctrlSensorLib.deviceType = SensorLib.DeviceType.SPYDER5;
                    break;
                case SensorType.COLORMUNKI:
                    ctrlSensorLib.deviceType = SensorLib.DeviceType.COLORMUNKI;
                    break;
                case SensorType.I1PRO:
                    ctrlSensorLib.deviceType = SensorLib.DeviceType.I1PRO;
                    break;
                case SensorType.CL200:
                    ctrlSensorLib.deviceType = SensorLib.DeviceType.CL200;
                    break;
                case SensorType.CS1000:
                case SensorType.CS2000:
                    ctrlSensorLib.deviceType = SensorLib.DeviceType.SR3;
                    break;
                default:
                    return false;
            }

            // Spyder: calibration 2 is the standard one; the pattern levels are full scale.
            setting_param.param_spyder.calibType = 2;
            setting_param.param_spyder.measureType = true;
            setting_param.param_spyder.r_val = setting_param.param_spyder.g_val = setting_param.param_spyder.b_val = 4095;

            try
            {
                ret = ctrlSensorLib.SLOpenDevice(setting_param);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            if (ret != 0)
            {
                return false;
            }

            ret = ctrlSensorLib.SLSetRemoteMode(SensorLib.RemoteMode.ON);
            if (ret != 0)
            {
                ctrlSensorLib.SLCloseDevice();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the sensor and clears sensor_type, so the type must be written back before
        /// initSensor to reopen the same kind.
        /// </summary>
        public void shutDownSensor()
        {
            if (okConnectSensor)
            {
                ctrlSensorLib.SLSetRemoteMode(SensorLib.RemoteMode.OFF);
                ctrlSensorLib.SLCloseDevice();
            }
            okConnectSensor = false;
            onSensorLED = false;
            i1pro_connect_flag = false;
            sensor_type = SensorType.NOT_SENSOR;
        }

        /// <summary>
        /// Switches the sensor LED. OnSensorLED follows it only when the sensor accepts the command.
        /// </summary>
        public void setLEDStatus(bool on)
        {
            if (!okConnectSensor)
            {
                return;
            }
            if (ctrlSensorLib.SLSetLED(on) == 0)
            {
                onSensorLED = on;
            }
        }

        /// <summary>
        /// Takes one reading over the given seconds. BACK_XYZ leaves X_val, Y_val and Z_val in the
        /// sensor's unit × 1000, corrected by coeff_sensor; callers divide by 1000 again. FRONT_LUX
        /// leaves the ambient level in Lux_val. A failed reading, or no sensor, leaves
        /// MEASURE_ERROR (-1) in all of them.
        /// </summary>
        public void getValue(double seconds, measureType type)
        {
            int ret = -1;
            int time;

            if (okConnectSensor)
            {
                setting_param.param_spyder.measureType = (type == measureType.BACK_XYZ);
                ret = ctrlSensorLib.SLDoMeasurement(setting_param, out time);
                if (ret == 0)
                {
                    if (seconds > 0)
                    {
                        time = (int)(seconds * 1000);
                    }
                    ret = ctrlSensorLib.SLGetMeasData(data_type, setting_param, time);
                }
            }

            if (ret != 0)
            {
                x_val = y_val = z_val = lux_val = MEASURE_ERROR;
                return;
            }

            if (type == measureType.FRONT_LUX)
            {
                lux_val = ctrlSensorLib.Yval;
            }
            else
            {
                calcSensorComp(ctrlSensorLib.Xval * 1000, ctrlSensorLib.Yval * 1000, ctrlSensorLib.Zval * 1000,
                               out x_val, out y_val, out z_val);
            }
        }
        #endregion

        #region キャリブレーション工程
        /// <summary>
        /// Makes the measurement arrays for a run: one value per gamma step of gammaCalibType for
        /// each colour, and COLORSTEP values of X, Y and Z for white, red, green and blue.
        /// </summary>
        public void initCalib()
        {
            int gStep = gammaStepLevels().Length;

            measureVal_GR = new double[gStep];
            measureVal_GG = new double[gStep];
            measureVal_GB = new double[gStep];
            measureVal_CX = new double[COLORSTEP];
            measureVal_CY = new double[COLORSTEP];
            measureVal_CZ = new double[COLORSTEP];
        }

        /// <summary>
        /// Shows the measurement pattern and switches to compatible mode for the gamma and colour
        /// steps. Returns the number of gamma steps; failure is left in process_type.
        /// </summary>
        public int startCalib()
        {
            startSaxPattern();
            return gammaStepLevels().Length;
        }

        /// <summary>
        /// Shows gamma step i of colour j (0 red, 1 green, 2 blue) and returns the measure time,
        /// longer for darker steps. Returns 0 when the projector did not take the level.
        /// </summary>
        public double gammaCalib(int j, int i)
        {
            byte level = gammaStepLevels()[i];
            ushort sax = saxLevel(level);

            switch (j)
            {
                case 0:
                    setSaxPatternLevel(sax, (ushort)0, (ushort)0);
                    break;
                case 1:
                    setSaxPatternLevel((ushort)0, sax, (ushort)0);
                    break;
                case 2:
                    setSaxPatternLevel((ushort)0, (ushort)0, sax);
                    break;
                default:
                    return MEASURETIME_LOW;
            }
            if (process_type != ProcessType.DO)
            {
                return 0;
            }
            return measureTime(level);
        }

        /// <summary>
        /// Shows colour step i at COLOR_MEASUREVAL: 0 white, 1 red, 2 green, 3 blue, and returns
        /// the measure time. The pattern is started here when no gamma steps ran before.
        /// </summary>
        public double colorCalib(int i)
        {
            ushort sax = saxLevel(COLOR_MEASUREVAL);

            if (!onSAXPattern)
            {
                startSaxPattern();
                if (process_type != ProcessType.DO)
                {
                    return 0;
                }
            }

            switch (i)
            {
                case 0:
                    setSaxPatternLevel(sax, sax, sax);
                    break;
                case 1:
                    setSaxPatternLevel(sax, (ushort)0, (ushort)0);
                    break;
                case 2:
                    setSaxPatternLevel((ushort)0, sax, (ushort)0);
                    break;
                case 3:
                    setSaxPatternLevel((ushort)0, (ushort)0, sax);
                    break;
                default:
                    return MEASURETIME_LOW;
            }
            if (process_type != ProcessType.DO)
            {
                return 0;
            }
            return measureTime(COLOR_MEASUREVAL);
        }

        /// <summary>
        /// Leaves compatible mode and switches the measurement pattern off.
        /// </summary>
        public void stopCalib()
        {
            setToCEDIA();
            if (process_type != ProcessType.DO)
            {
                return;
            }
            setSaxPattern(0, false);
        }

        /// <summary>
        /// Turns the pattern on for the input signal, as the log steps in doCalib do, then
        /// switches to compatible mode for the level commands.
        /// </summary>
        private void startSaxPattern()
        {
            if (source_type == SourceType._2D60Hz || source_type == SourceType._2D24Hz
                || source_type == SourceType._2D4K60Hz || source_type == SourceType._2D4K24Hz)
            {
                setSaxPattern(0, true);
            }
            else if (source_type == SourceType._3D24Hz)
            {
                setSaxPattern(2, true);
            }
            else if (source_type == SourceType._3D60Hz)
            {
                setSaxPattern(4, true);
            }
            else
            {
                setSaxPattern(0, false);
            }
            if (process_type != ProcessType.DO)
            {
                return;
            }
            setToCompatible();
        }

        /// <summary>
        /// The 8-bit gamma step levels for gammaCalibType, in the same order of types as
        /// makeP1Data and splineCalc.
        /// </summary>
        private byte[] gammaStepLevels()
        {
            switch (gammaCalibType)
            {
                case 1:
                    return GAMMASTEP_09;
                case 2:
                    return GAMMASTEP_33;
                case 3:
                    return GAMMASTEP_17;
                default:
                    return GAMMASTEP_ORIGIN;
            }
        }

        /// <summary>
        /// 8-bit level to the 12-bit pattern level that logCalib uses: 32 gives 512, 255 gives 4095.
        /// </summary>
        private ushort saxLevel(byte level)
        {
            if (level >= 255)
            {
                return 4095;
            }
            return (ushort)(level * 16);
        }

        /// <summary>
        /// Measure time by level quarter: below 64 MEASURETIME_LOW, then MIDLOW, MIDHIGH and, from
        /// 192, MEASURETIME_HIGH.
        /// </summary>
        private double measureTime(byte level)
        {
            if (level < 64)
            {
                return MEASURETIME_LOW;
            }
            else if (level < 128)
            {
                return MEASURETIME_MIDLOW;
            }
            else if (level < 192)
            {
                return MEASURETIME_MIDHIGH;
            }
            return MEASURETIME_HIGH;
        }
        #endregion
    }
}
