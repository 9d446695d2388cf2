/*
 * Drives several color and light meters through one set of calls, switching on the selected device
 * type to choose which per-device interface object handles each request. A caller sets the device
 * type, opens the device with a settings bundle and can then switch remote mode. Next it starts a
 * measurement that reports a wait time in milliseconds and passes that time to the data fetch. The
 * fetch stores X, Y, Z values or a spectrum in fields that the read-only properties expose. Every
 * interface object is built in the constructor, and the open CL500 handle is kept in a field so
 * later calls reach the same unit.
 */
using System;

namespace Sensor_Library
{
    public class SensorLib
    {
        // 接続するデバイスのタイプ
        public enum DeviceType
        {
            /// <summary>
            /// Each method switches on one of these values to pick the interface object it calls.
            /// </summary>
            CL200,
            CL500,
            /// <summary>
            /// CS1000 has no dedicated branch: open and data fetch fall to the default and return
            /// RC_ERR_COMMON, measurement reports ERROR_MEASTIME with a 0 return, and remote mode
            /// does nothing.
            /// </summary>
            CS1000,
            SPYDER4,
            COLORMUNKI,
            SR3,
            I1D3,
            I1PRO,
            SPYDER5
        };

        // リモートモード
        public enum RemoteMode
        {
            /// <summary>
            /// OFF maps to CMODE_OFF on CL200, CL_RMODE_OFF on CL500 and CMODE_LM on SR3; ON maps
            /// to the matching on or remote value of each.
            /// </summary>
            OFF,
            ON
        };

        // 取得するデータのタイプ
        public enum DataType
        {
            /// <summary>
            /// For every value except SPC, the fetch writes three numbers into the X, Y and Z
            /// fields in the order the device returns them, even when they are not tristimulus
            /// values.
            /// </summary>
            XYZ,
            EVXY,
            EVUV,
            EVTCPDUV,
            /// <summary>
            /// Only the CL500, ColorMunki and i1Pro branches of SLGetMeasData store a spectrum;
            /// CL200 and Spyder reject SPC with an error code, and SR3 and I1D3 ignore the data
            /// type.
            /// </summary>
            SPC
        };

        /// <summary>
        /// portName is used when opening, deviceNo is passed to both the measure call and the fetch
        /// call, and calcMode true selects CALMODE_MULTI instead of CALMODE_NORMAL.
        /// </summary>
        public struct CL200Param
        {
            public string portName;     //ポート名

            public int deviceNo;         //機器No.

            public bool calcMode;       //平均値モード
        };

        /// <summary>
        /// deviceNum is the number of open attempts in SLOpenDevice and SLGetSerialNo and must be
        /// above 0; serialNo picks which opened unit SLOpenDevice keeps.
        /// </summary>
        public struct CL500Param
        {
            public int serialNo;

            public int deviceNum;
        };

        /// <summary>
        /// calibType goes to UseCalibration at open. measureType true reads XYZ through GetXYZ, and
        /// false reads the ambient light level instead. r_val, g_val and b_val only choose the wait
        /// time.
        /// </summary>
        public struct SpyderParam
        {
            public int calibType;

            public bool measureType;

            public ushort r_val, g_val, b_val;
        };

        public struct ColormunkiParam
        {
            public int MeasureType;

            public string ColorspaceType;
        };

        /// <summary>
        /// portName is passed to the SR3 open call.
        /// </summary>
        public struct SR3Param
        {
            public string portName;

            public int measureMode;
        };

        /// <summary>
        /// measureMode is cast to i1d3MeasMode_t on each measurement. edrPath1 names an optional
        /// calibration file loaded at open. measureType and the RGB values choose the wait time as
        /// they do for Spyder, and measureType false also skips the Measure call.
        /// </summary>
        public struct i1d3Param
        {
            public bool measureType;

            public int measureMode;

            public string edrPath1;

            public string edrPath2;

            public string edrPath3;

            public ushort r_val, g_val, b_val;
            };

        public struct i1ProParam
        {
            public int MeasureType;

            public string ColorspaceType;
        };

        /// <summary>
        /// One bundle carries the settings for every device, and each branch reads only the member
        /// for its own device, so the other members can stay at their defaults.
        /// </summary>
        public struct SettingParam
        {
            public CL200Param param_cl200;

            public CL500Param param_cl500;

            public SpyderParam param_spyder;

            public ColormunkiParam param_colormunki;

            public SR3Param param_sr3;

            public i1d3Param param_i1d3Param;

            public i1ProParam param_i1ProParam;
        };

        #region 定数宣言
        private const int CL500_MAX_NUM = 4;        //CL500の最大接続可能台数
        /// <summary>
        /// The CL200 fetch loop compares its counter with this ceiling. The counter starts at 0 and
        /// grows after each retryable failure, so at most five GetMeasData calls run, each failure
        /// followed by a 500 ms wait, and the fifth failure returns its code.
        /// </summary>
        private const int CL200_RETRYTIMES = 4;     // リトライ回数 (500x4ms)
        /// <summary>
        /// The SR3 fetch loop uses the same counting as CL200, so it makes up to five calls with a
        /// literal 500 ms wait after each retryable failure.
        /// </summary>
        private const int SR3_RETRYTIMES = 4;

        private const int CL200_RETRY_INTERVAL = 500;       //ms

        /// <summary>
        /// Reported as the wait time for device types with no measurement branch, while the method
        /// still returns 0.
        /// </summary>
        public const int ERROR_MEASTIME = -1;

        /* Spider measurement duration at different brightness levels */
        public const int SPYDER_XYZ_SHORT_MEASTIME = 2000;      //ms
        /// <summary>
        /// Spyder XYZ waits are chosen from the brightest of the R, G and B values: below 256 gives
        /// the long time, below 1024 the mid time, and otherwise the short time. Ambient mode
        /// always uses SPYDER_LX_MEASTIME.
        /// </summary>
        public const int SPYDER_XYZ_MID_MEASTIME = 4000;        //ms
        public const int SPYDER_XYZ_LONG_MEASTIME = 8000;       //ms
        public const int SPYDER_LX_MEASTIME = 1200;             //ms

        /// <summary>
        /// All four I1D3 times are equal, so the RGB level never changes the I1D3 wait;
        /// SLGetMeasData turns the 500 into 0.5 seconds.
        /// </summary>
        public const int I1D3_XYZ_SHORT_MEASTIME = 500;          //ms
        public const int I1D3_XYZ_MID_MEASTIME = 500;            //ms
        public const int I1D3_XYZ_LONG_MEASTIME = 500;           //ms
        public const int I1D3_LX_MEASTIME = 500;                 //ms
        #endregion

        #region メンバ変数
        private CL200IF dev_cl200;

        private CL500IF dev_cl500;

        /// <summary>
        /// Set only when SLOpenDevice finds the CL500 whose serial matches. Close, remote mode,
        /// measurement, fetch and calibration status all pass this handle. Until that open
        /// succeeds, the field holds its default zero value.
        /// </summary>
        private IntPtr dev_handle_cl500;

        private SpyderIF dev_spyder;

        private colormunkiIF dev_colormunki;

        private SR3IF dev_sr3;

        private i1d3IF dev_i1d3;

        private i1ProIF dev_i1Pro;

        /// <summary>
        /// Starts as CL200 and is read by each public method except SLGetSerialNo, SLGetCalibStatus
        /// and SLGetSensorPosi.
        /// </summary>
        private DeviceType device_type;

        /// <summary>
        /// Hold the last successful XYZ-style fetch. A failed fetch returns before it writes them,
        /// and a spectrum fetch leaves them unchanged.
        /// </summary>
        private double _X, _Y, _Z;

        /// <summary>
        /// Stays null until a spectrum fetch succeeds on CL500, ColorMunki or i1Pro.
        /// </summary>
        private float[] _SPC;
        #endregion

        #region プロパティ
        /// <summary>
        /// Set this before SLOpenDevice and leave it unchanged until SLCloseDevice, because each
        /// call dispatches on its current value and would otherwise reach a different device's
        /// interface.
        /// </summary>
        public DeviceType deviceType
        {
            get
            {
                return device_type;
            }
            set
            {
                device_type = value;
            }
        }

        public double Xval
        {
            get
            {
                return _X;
            }
        }

        public double Yval
        {
            get
            {
                return _Y;
            }
        }

        public double Zval
        {
            get
            {
                return _Z;
            }
        }

        /// <summary>
        /// Returns the stored array reference rather than a copy, so a caller holding it sees
        /// changes made through that reference.
        /// </summary>
        public float[] SPC
        {
            get
            {
                return _SPC;
            }
        }
        #endregion

        #region ライブラリメソッド
        /// <summary>
        /// Every interface object is created here so that any device type can be chosen later; no
        /// device is opened until SLOpenDevice.
        /// </summary>
        public SensorLib()
        {
            dev_cl200 = new CL200IF();

            dev_cl500 = new CL500IF();

            dev_spyder = new SpyderIF();

            dev_colormunki = new colormunkiIF();

            dev_sr3 = new SR3IF();

            dev_i1d3 = new i1d3IF();

            dev_i1Pro = new i1ProIF();

            device_type = DeviceType.CL200;

            _X = 0;

            _Y = 0;

            _Z = 0;

            _SPC = null;
        }

        /// <summary>
        ///  計測器をオープンする
        /// </summary>
        public int SLOpenDevice(SettingParam param)
        {
            // Each branch overwrites this value, and the default branch sets RC_ERR_COMMON for
            // types that have no open sequence.
            int ret = -1;

            switch (device_type)
            {
                case DeviceType.CL200:
                    ret = dev_cl200.OpenDevice(param.param_cl200.portName);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.CL500:
                    {
                        // Opens up to deviceNum units one at a time, switches each to remote mode,
                        // reads its ID and keeps the first one whose serial equals serialNo. For
                        // example, with deviceNum 3 and a match on the second unit, the first unit
                        // is closed and the second is kept, and the method returns 0.
                        int num = param.param_cl500.deviceNum;

                        // A count of zero or less returns RC_ERR_PARAM before any device is
                        // opened.
                        if (num <= 0)
                        {
                            return CL500IF.RC_ERR_PARAM;
                        }

                        IntPtr handle;

                        CL500IF.CL_DEVID id = new CL500IF.CL_DEVID();

                        for (int i = 0; i < num; i++)
                        {
                            ret = dev_cl500.OpenDevice(out handle);
                            if (ret != 0)
                            {
                                break;
                            }

                            // If remote-on or the ID read fails, the handle is closed and the loop
                            // stops, and ret takes the result of the close rather than the failing
                            // step.
                            ret = dev_cl500.SetRemoteCode(handle, CL500IF.CL_REMOTEMODE.CL_RMODE_ON);
                            if (ret != 0)
                            {
                                ret = dev_cl500.CloseDevice(handle);
                                break;
                            }

                            ret = dev_cl500.GetDeviceID(handle, ref id);
                            if (ret != 0)
                            {
                                ret = dev_cl500.CloseDevice(handle);
                                break;
                            }

                            // A unit that does not match is set back to remote off and closed
                            // before the next attempt. The results of both calls are overwritten
                            // without being checked.
                            if (id.Serial != param.param_cl500.serialNo)
                            {
                                ret = dev_cl500.SetRemoteCode(handle, CL500IF.CL_REMOTEMODE.CL_RMODE_OFF);
                                ret = dev_cl500.CloseDevice(handle);
                                continue;
                            }

                            // The matching handle stays open and in remote mode for all later
                            // CL500 calls.
                            dev_handle_cl500 = handle;

                            return 0;
                        }

                        // Reached when no opened unit matched or a failing step broke the loop. In
                        // both cases the method returns 511, which replaces whatever code the loop
                        // left in ret.
                        ret = 511;
                    }
                    break;

                case DeviceType.SPYDER4:
                case DeviceType.SPYDER5:
                    // The Spyder opens with Startup, then Authorize, then UseCalibration, stopping
                    // at the first nonzero result.
                    ret = dev_spyder.Startup();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_spyder.Authorize();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_spyder.UseCalibration(param.param_spyder.calibType);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.COLORMUNKI:
                    // The ColorMunki is calibrated right after startup, so a calibration failure
                    // also fails the open.
                    ret = dev_colormunki.Startup();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_colormunki.Calibrate();
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.SR3:
                    ret = dev_sr3.OpenDevice(param.param_sr3.portName);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.I1D3:
                    // The I1D3 runs Initialize, GetDeviceHandle and DeviceOpen in this order
                    // before the optional calibration file and GetCalibration, returning the first
                    // nonzero code.
                    ret = dev_i1d3.Initialize();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_i1d3.GetDeviceHandle();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_i1d3.DeviceOpen();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    // An empty or null edrPath1 skips loading a calibration file, and
                    // GetCalibration runs either way unless the file fails to load.
                    if (string.IsNullOrEmpty(param.param_i1d3Param.edrPath1))
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = dev_i1d3.SetCalibrationFile(param.param_i1d3Param.edrPath1);
                        if (ret != 0)
                        {
                            return ret;
                        }
                    }

                    ret = dev_i1d3.GetCalibration();
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.I1PRO:
                    // The i1Pro uses the same first three steps as I1D3 and then calibrates.
                    ret = dev_i1Pro.Initialize();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_i1Pro.GetDeviceHandle();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_i1Pro.DeviceOpen();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_i1Pro.Calibrate();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    break;

                default:
                    ret = SensorIFCommon.RC_ERR_COMMON;
                    break;
            }

            return ret;
        }

        public int SLCloseDevice()
        {

            // Closes whichever device device_type names and returns the first nonzero close
            // result. The Spyder Shutdown result is not checked, and types without a case return 0
            // without making any call.
            int ret = 0;

            switch (device_type)
            {
                case DeviceType.CL200:
                    ret = dev_cl200.CloseDevice();
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.CL500:
                    // The stored handle is not cleared after closing, so it still holds the closed
                    // handle value.
                    ret = dev_cl500.CloseDevice(dev_handle_cl500);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.SPYDER4:
                case DeviceType.SPYDER5:
                    dev_spyder.Shutdown();
                    break;

                case DeviceType.COLORMUNKI:
                    ret = dev_colormunki.CloseSensor();
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.SR3:
                    ret = dev_sr3.CloseDevice();
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.I1D3:
                    ret = dev_i1d3.Destroy();
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.I1PRO:
                    ret = dev_i1Pro.Destroy();
                    if (ret != 0)
                    {
                        return ret;
                    }

                    break;
            }

            return 0;
        }

        /// <summary>
        /// リモートモードを設定
        /// </summary>
        public int SLSetRemoteMode(RemoteMode remote_mode)
        {
            int ret = -1;

            // Only CL200, CL500 and SR3 have a remote mode here; every other type returns 0
            // without any device call.
            switch (device_type)
            {
                case DeviceType.CL200:
                    CL200IF.CntMode c_mod;
                    if (remote_mode == RemoteMode.OFF)
                    {
                        c_mod = CL200IF.CntMode.CMODE_OFF;
                    }
                    else
                    {
                        c_mod = CL200IF.CntMode.CMODE_ON;
                    }

                    ret = dev_cl200.SetConnectMode(c_mod);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.CL500:
                    CL500IF.CL_REMOTEMODE c_mod1;
                    if (remote_mode == RemoteMode.OFF)
                    {
                        c_mod1 = CL500IF.CL_REMOTEMODE.CL_RMODE_OFF;
                    }
                    else
                    {
                        c_mod1 = CL500IF.CL_REMOTEMODE.CL_RMODE_ON;
                    }

                    // Uses the handle kept by SLOpenDevice, so a CL500 must have been opened
                    // successfully first.
                    ret = dev_cl500.SetRemoteCode(dev_handle_cl500, c_mod1);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.SR3:
                    SR3IF.CntMode c_mod2;
                    if (remote_mode == RemoteMode.OFF)
                    {
                        // SR3 has no plain off mode here, so OFF selects CMODE_LM and ON selects
                        // CMODE_RM.
                        c_mod2 = SR3IF.CntMode.CMODE_LM;
                    }
                    else
                    {
                        c_mod2 = SR3IF.CntMode.CMODE_RM;
                    }

                    ret = dev_sr3.SetConnectMode(c_mod2);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.CS1000:
                case DeviceType.SPYDER4:
                case DeviceType.SPYDER5:
                case DeviceType.COLORMUNKI:
                case DeviceType.I1D3:
                default:

                    break;
            }
            return 0;
        }

        /// <summary>
        /// 計測を実行
        /// </summary>
        public int SLDoMeasurement(SettingParam param, out int time)
        {
            int ret = -1;

            // Starts a measurement and reports through time, in milliseconds, how long the caller
            // should wait before SLGetMeasData. Because time is an out parameter, each branch
            // assigns it before any return.
            switch (device_type)
            {
                case DeviceType.CL200:
                    ret = dev_cl200.DoMeasurement(param.param_cl200.deviceNo, CL200IF.MeasMode.MMODE_ONE, out time);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.CL500:
                    int t;

                    ret = dev_cl500.DoMeasurement(dev_handle_cl500, out t);

                    // The interface value is divided by 10 with integer division, so 1234 becomes
                    // 123. It is assigned before the error check so that time is set even on
                    // failure.
                    time = t / 10;

                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.SPYDER4:
                case DeviceType.SPYDER5:
                    // No device call is made for the Spyder here; this branch only picks the wait
                    // time, and the reading itself happens in SLGetMeasData.
                    if (param.param_spyder.measureType == true)
                    {
                        UInt16 max_val;

                        // Picks the largest channel, and ties fall through to a later branch. For
                        // r=100, g=300, b=300, r is not the largest and g is not strictly above b,
                        // so b supplies the value 300.
                        if ((param.param_spyder.r_val >= param.param_spyder.g_val) && (param.param_spyder.r_val >= param.param_spyder.b_val))
                        {
                            max_val = param.param_spyder.r_val;
                        }
                        else if ((param.param_spyder.g_val > param.param_spyder.r_val) && (param.param_spyder.g_val > param.param_spyder.b_val))
                        {
                            max_val = param.param_spyder.g_val;
                        }
                        else
                        {
                            max_val = param.param_spyder.b_val;
                        }

                        // With max_val 900 the first test fails and the second passes, so the wait
                        // is SPYDER_XYZ_MID_MEASTIME, 4000 ms; max_val 255 would give 8000 ms.
                        if (max_val < 256)
                        {
                            time = SPYDER_XYZ_LONG_MEASTIME;
                        }
                        else if (max_val < 1024)
                        {
                            time = SPYDER_XYZ_MID_MEASTIME;
                        }
                        else
                        {
                            time = SPYDER_XYZ_SHORT_MEASTIME;
                        }
                    }
                    else
                    {
                        time = SPYDER_LX_MEASTIME;
                    }
                    break;

                case DeviceType.COLORMUNKI:
                    ret = dev_colormunki.TriggerMeasurement();
                    // ColorMunki reports no wait, so SLGetMeasData fetches at once.
                    time = 0;
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.SR3:
                    // SR3 issues two measurement commands, MMODE_D1 and then MMODE_ST, and the
                    // second runs only if the first returns 0. time is set to 0 before the first
                    // check.
                    ret = dev_sr3.DoMeasurement(SR3IF.MeasureMode.MMODE_D1);
                    time = 0;
                    if (ret != 0)
                    {
                        return ret;
                    }

                    ret = dev_sr3.DoMeasurement(SR3IF.MeasureMode.MMODE_ST);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.I1D3:
                    // The SetMeasurementMode result is held in ret while the wait time is computed
                    // and is checked only afterward, so time is assigned even when the mode call
                    // fails.
                    ret = dev_i1d3.SetMeasurementMode((i1d3IF.i1d3MeasMode_t)param.param_i1d3Param.measureMode);

                    if (param.param_i1d3Param.measureType == true)
                    {
                        UInt16 max_val;

                        if ((param.param_i1d3Param.r_val >= param.param_i1d3Param.g_val) && (param.param_i1d3Param.r_val >= param.param_i1d3Param.b_val))
                        {
                            max_val = param.param_i1d3Param.r_val;
                        }
                        else if ((param.param_i1d3Param.g_val > param.param_i1d3Param.r_val) && (param.param_i1d3Param.g_val > param.param_i1d3Param.b_val))
                        {
                            max_val = param.param_i1d3Param.g_val;
                        }
                        else
                        {
                            max_val = param.param_i1d3Param.b_val;
                        }

                        if (max_val < 256)
                        {
                            time = I1D3_XYZ_LONG_MEASTIME;
                        }
                        else if (max_val < 1024)
                        {
                            time = I1D3_XYZ_MID_MEASTIME;
                        }
                        else
                        {
                            time = I1D3_XYZ_SHORT_MEASTIME;
                        }
                    }
                    else
                    {
                        time = I1D3_LX_MEASTIME;
                    }

                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                case DeviceType.I1PRO:
                    ret = dev_i1Pro.TriggerMeasurement();
                    time = 0;
                    if (ret != 0)
                    {
                        return ret;
                    }
                    break;

                default:
                    // An unsupported type still returns 0, so the caller can spot it only by a
                    // time equal to ERROR_MEASTIME.
                    time = ERROR_MEASTIME;

                    break;
            }
            return 0;
        }

        public int SLGetMeasData(DataType data_type, SettingParam param, int time)
        {
            // Uses the time from SLDoMeasurement to wait before reading. For each device it maps
            // the data type to that device's own colorspace value, fetches, and copies the results
            // into _X, _Y, _Z or _SPC.
            int ret = -1;

            switch (device_type)
            {
                case DeviceType.CL200:
                    CL200IF.ColorType c_type;
                    // CL200 supports the four non-spectrum types; any other type returns
                    // RC_ERR_PARAM before the wait.
                    if (data_type == DataType.XYZ)
                    {
                        c_type = CL200IF.ColorType.CLMODE_XYZ;
                    }
                    else if (data_type == DataType.EVXY)
                    {
                        c_type = CL200IF.ColorType.CLMODE_EVXY;
                    }
                    else if (data_type == DataType.EVUV)
                    {
                        c_type = CL200IF.ColorType.CLMODE_EVUV;
                    }
                    else if (data_type == DataType.EVTCPDUV)
                    {
                        c_type = CL200IF.ColorType.CLMODE_EVTCPDUV;
                    }
                    else
                    {
                        return CL200IF.RC_ERR_PARAM;
                    }

                    CL200IF.CalMode c_mode;
                    if (param.param_cl200.calcMode == false)
                    {
                        c_mode = CL200IF.CalMode.CALMODE_NORMAL;
                    }
                    else
                    {
                        c_mode = CL200IF.CalMode.CALMODE_MULTI;
                    }

                    // The full measurement time is spent before the first fetch attempt, and each
                    // retry adds another 500 ms on top of it.
                    System.Threading.Thread.Sleep(time);

                    bool loopExit = true;
                    int n = 0;

                    do
                    {
                        // データ取得
                        ret = dev_cl200.GetMeasData(param.param_cl200.deviceNo, c_type, c_mode);
                        // A result of 4 is accepted like 0 and ends the loop. Only
                        // RC_ERR_MEASNOTEDONE and RC_ERR_INVALIDDEVCODE are retried, and any other
                        // code returns at once.
                        if (ret == 0 || ret == 4)
                        {
                            loopExit = false;
                        }
                        else if (ret == CL200IF.RC_ERR_MEASNOTEDONE || ret == CL200IF.RC_ERR_INVALIDDEVCODE)
                        {
                            // リトライで解決する可能性があるエラーコードなら

                            // 一定時間時間待つ。
                            System.Threading.Thread.Sleep(CL200_RETRY_INTERVAL);

                            // 規定回数以上リトライしたら。
                            if (n == CL200_RETRYTIMES)
                            {

                                loopExit = false;

                                return ret;
                            }
                        }
                        else
                        {
                            // リトライで解決しない場合。

                            loopExit = false;

                            return ret;
                        }

                        n++;

                    } while (loopExit);

                    // Values are copied only after an accepted result. When that result was 4, the
                    // method still returns 4 at its end.
                    _X = dev_cl200.Xval;

                    _Y = dev_cl200.Yval;

                    _Z = dev_cl200.Zval;

                    break;

                case DeviceType.CL500:
                    CL500IF.CL_COLORSPACE c_type1;

                    CL500IF.CL_MEASSTATUS c_status = CL500IF.CL_MEASSTATUS.CL_MEAS_FREE;

                    CL500IF.CL_MEASDATA m_data = new CL500IF.CL_MEASDATA();

                    // EVTCPDUV maps to CL_COLORSPACE_EVTCPJISDUV on the CL500.
                    if (data_type == DataType.XYZ)
                    {
                        c_type1 = CL500IF.CL_COLORSPACE.CL_COLORSPACE_XYZ;
                    }
                    else if (data_type == DataType.EVXY)
                    {
                        c_type1 = CL500IF.CL_COLORSPACE.CL_COLORSPACE_EVXY;
                    }
                    else if (data_type == DataType.EVUV)
                    {
                        c_type1 = CL500IF.CL_COLORSPACE.CL_COLORSPACE_EVUV;
                    }
                    else if (data_type == DataType.EVTCPDUV)
                    {
                        c_type1 = CL500IF.CL_COLORSPACE.CL_COLORSPACE_EVTCPJISDUV;
                    }
                    else if (data_type == DataType.SPC)
                    {
                        c_type1 = CL500IF.CL_COLORSPACE.CL_COLORSPACE_SPEC;
                    }
                    else
                    {
                        return CL500IF.RC_ERR_PARAM;
                    }

                    System.Threading.Thread.Sleep(time);

                    do
                    {
                        // Polls every 100 ms, with no iteration limit, until the status reads
                        // finished or a poll returns an error. With time 0 and a finish seen on
                        // the third poll, about 300 ms pass before the data call.
                        System.Threading.Thread.Sleep(100);
                        ret = dev_cl500.PollingMeasure(dev_handle_cl500, ref c_status);
                        if (ret != 0)
                        {
                            return ret;
                        }
                    }
                    while (c_status != CL500IF.CL_MEASSTATUS.CL_MEAS_FINISH);

                    ret = dev_cl500.GetMeasData(dev_handle_cl500, c_type1, ref m_data);
                    if (ret != 0)
                    {
                        return ret;
                    }

                    // The four non-spectrum types copy the first three elements the same way; what
                    // they mean depends on the colorspace that was requested.
                    if (data_type == DataType.XYZ)
                    {
                        _X = m_data.Data[0];
                        _Y = m_data.Data[1];
                        _Z = m_data.Data[2];
                    }
                    else if (data_type == DataType.EVXY)
                    {
                        _X = m_data.Data[0];
                        _Y = m_data.Data[1];
                        _Z = m_data.Data[2];
                    }
                    else if (data_type == DataType.EVUV)
                    {
                        _X = m_data.Data[0];
                        _Y = m_data.Data[1];
                        _Z = m_data.Data[2];
                    }
                    else if (data_type == DataType.EVTCPDUV)
                    {
                        _X = m_data.Data[0];
                        _Y = m_data.Data[1];
                        _Z = m_data.Data[2];
                    }
                    else if (data_type == DataType.SPC)
                    {
                        _SPC = m_data.Data;
                    }
                    else
                    {
                        return CL500IF.RC_ERR_PARAM;
                    }
                    break;

                case DeviceType.SPYDER4:
                case DeviceType.SPYDER5:
                    // The XYZ wait is passed in seconds, so 4000 ms becomes 4.0.
                    if (data_type == DataType.XYZ && param.param_spyder.measureType == true)
                    {
                        double _data_time = (double)time / (double)1000;

                        ret = dev_spyder.GetXYZ(_data_time);
                        if (ret != 0)
                        {
                            return ret;
                        }
                    }
                    else if (data_type == DataType.XYZ && param.param_spyder.measureType == false)
                    {
                        // Ambient mode enables the control register, waits the given time, reads
                        // the level and then disables the register. Any failing step returns at
                        // once, so the disable step is skipped if the read fails.
                        ret = dev_spyder.WriteAmbientLightControlRegVal(true);
                        if (ret != 0)
                        {
                            return ret;
                        }

                        System.Threading.Thread.Sleep(time);

                        ret = dev_spyder.ReadAmbientLightLevel();
                        if (ret != 0)
                        {
                            return ret;
                        }

                        ret = dev_spyder.WriteAmbientLightControlRegVal(false);
                        if (ret != 0)
                        {
                            return ret;
                        }
                    }
                    else
                    {
                        // The Spyder accepts only XYZ in both modes; any other data type returns
                        // RC_ERR_DATATYPE.
                        return SensorIFCommon.RC_ERR_DATATYPE;
                    }

                    if (param.param_spyder.measureType == true)
                    {
                        _X = dev_spyder.Xval;

                        _Y = dev_spyder.Yval;

                        _Z = dev_spyder.Zval;
                    }
                    else
                    {
                        // In ambient mode the light level goes into the Y field and X and Z are
                        // zeroed, so Yval carries the reading.
                        _X = (double)0;

                        _Y = dev_spyder.Lx;

                        _Z = (double)0;
                    }
                    break;

                case DeviceType.COLORMUNKI:
                    // ColorMunki supports only XYZ and SPC; other types return RC_ERR_PARAM before
                    // any device call.
                    colormunkiIF.MUNKI_COLORSPACE c_type2;
                    if (data_type == DataType.XYZ)
                    {
                        c_type2 = colormunkiIF.MUNKI_COLORSPACE.MUNKI_COLORSPACE_XYZ;
                    }
                    else if (data_type == DataType.SPC)
                    {
                        c_type2 = colormunkiIF.MUNKI_COLORSPACE.MUNKI_COLORSPACE_SPEC;
                    }
                    else
                    {
                        return colormunkiIF.RC_ERR_PARAM;
                    }

                    ret = dev_colormunki.GetMeasurementData(c_type2);
                    if (ret != 0)
                    {
                        return ret;
                    }

                    if (data_type == DataType.XYZ)
                    {
                        _X = dev_colormunki.Xval;

                        _Y = dev_colormunki.Yval;

                        _Z = dev_colormunki.Zval;
                    }
                    else if (data_type == DataType.SPC)
                    {
                        _SPC = dev_colormunki.SPC;
                    }
                    break;

                case DeviceType.SR3:

                    // CS1000最短測光時間 **mSec
                    time = 100;

                    // 測定待ち合わせのためのスリープ時間
                    System.Threading.Thread.Sleep(time);

                    // The SR3 retries only on RC_ERR_INVALIDCALLOGIC and returns other errors at
                    // once. The time passed in by the caller is replaced by 100 above, so the SR3
                    // wait does not depend on SLDoMeasurement.
                    bool loopExit1 = true;
                    int p = 0;

                    do
                    {
                        ret = dev_sr3.GetMeasData();
                        if (ret == 0)
                        {
                            loopExit1 = false;
                        }
                        else if (ret == SR3IF.RC_ERR_INVALIDCALLOGIC)
                        {
                            // リトライで解決する可能性があるエラーコードなら

                            // 一定時間時間待つ。
                            System.Threading.Thread.Sleep(500);

                            // 規定回数以上リトライしたら。
                            if (p == SR3_RETRYTIMES)
                            {

                                loopExit1 = false;

                                return ret;
                            }
                        }
                        else
                        {
                            // リトライで解決しない場合。

                            loopExit1 = false;

                            return ret;
                        }

                        p++;

                    } while (loopExit1);

                    _X = dev_sr3.Xval;

                    _Y = dev_sr3.Yval;

                    _Z = dev_sr3.Zval;

                    break;

                case DeviceType.I1D3:
                    // The wait time is given to the device in seconds, for example 500 ms becomes
                    // 0.5. The data type is not examined, and the results always go to X, Y and Z.
                    double _data_time1 = (double)time / (double)1000;

                    ret = dev_i1d3.SetMeasurementTime(_data_time1);
                    if (ret != 0)
                    {
                        return ret;
                    }

                    // The Measure call runs only when measureType is true. Otherwise ret keeps the
                    // 0 from SetMeasurementTime, and the copy below reads whatever values the
                    // interface already holds.
                    if (param.param_i1d3Param.measureType == true)
                    {
                        ret = dev_i1d3.Measure();
                    }

                    if (ret != 0)
                    {
                        return ret;
                    }

                    _X = dev_i1d3.Xval;

                    _Y = dev_i1d3.Yval;

                    _Z = dev_i1d3.Zval;

                    break;

                case DeviceType.I1PRO:
                    i1ProIF.I1_COLORSPACE c_type3;
                    // i1Pro supports only XYZ and SPC; other types return RC_ERR_PARAM before any
                    // device call.
                    if (data_type == DataType.XYZ)
                    {
                        c_type3 = i1ProIF.I1_COLORSPACE.I1_COLORSPACE_XYZ;
                    }
                    else if (data_type == DataType.SPC)
                    {
                        c_type3 = i1ProIF.I1_COLORSPACE.I1_COLORSPACE_SPEC;
                    }
                    else
                    {
                        return i1ProIF.RC_ERR_PARAM;
                    }

                    ret = dev_i1Pro.GetMeasurementData(c_type3);
                    if (ret != 0)
                    {
                        return ret;
                    }

                    if (data_type == DataType.XYZ)
                    {
                        _X = dev_i1Pro.Xval;

                        _Y = dev_i1Pro.Yval;

                        _Z = dev_i1Pro.Zval;
                    }
                    else if (data_type == DataType.SPC)
                    {
                        _SPC = dev_i1Pro.SPC;
                    }
                    break;

                default:
                    // Types with no fetch branch, such as CS1000, return RC_ERR_COMMON.
                    ret = SensorIFCommon.RC_ERR_COMMON;
                    break;
            }

            // Every success branch leaves 0 here except CL200, where an accepted result of 4 is
            // returned as 4.
            return ret;
        }

        /// <summary>
        /// シリアルNOを取得(CL500専用)
        /// </summary>
        public int SLGetSerialNo(SettingParam param, out uint[] serial_no)
        {
            // Does not read device_type. It opens deviceNum CL500 units in turn, reads each serial
            // with remote mode on, then turns remote off and closes the unit, so no handle stays
            // open afterward.
            int ret = -1;

            int num = param.param_cl500.deviceNum;

            // A count of zero or less sets serial_no to null and returns RC_ERR_PARAM.
            if (num <= 0)
            {
                serial_no = null;

                return CL500IF.RC_ERR_PARAM;
            }

            IntPtr[] handle = new IntPtr[num];

            // The array has one slot per attempt and starts filled with 0, so any slot after an
            // early stop stays 0.
            serial_no = new uint[num];

            IntPtr h;

            CL500IF.CL_DEVID id = new CL500IF.CL_DEVID();

            for (int i = 0; i < num; i++)
            {
                ret = dev_cl500.OpenDevice(out h);
                if (ret != 0)
                {
                    break;
                }

                handle[i] = h;

                ret = dev_cl500.SetRemoteCode(h, CL500IF.CL_REMOTEMODE.CL_RMODE_ON);
                if (ret != 0)
                {
                    ret = dev_cl500.CloseDevice(h);
                    break;
                }

                ret = dev_cl500.GetDeviceID(h, ref id);
                if (ret != 0)
                {
                    ret = dev_cl500.CloseDevice(h);
                    break;
                }

                // Remote mode is turned off before the serial is stored. If that call fails, the
                // unit is closed and its serial is not recorded.
                ret = dev_cl500.SetRemoteCode(h, CL500IF.CL_REMOTEMODE.CL_RMODE_OFF);
                if (ret != 0)
                {
                    ret = dev_cl500.CloseDevice(h);
                    break;
                }

                serial_no[i] = id.Serial;

                ret = dev_cl500.CloseDevice(h);
                if (ret != 0)
                {
                    break;
                }
            }

            // Returns 0 even when the loop stopped early, so an early stop shows only as entries
            // left at 0.
            return 0;
        }

        public int SLGetCalibStatus(out int status)
        {
            // Reads the CL500 stored handle regardless of device_type. status is -1 when the call
            // fails, 0 when the calibration status is CL_CALIB_OK, and 1 for any other status.
            int ret;

            CL500IF.CL_CALIBSTATUS c_status = CL500IF.CL_CALIBSTATUS.CL_CALIB_NA;

            ret = dev_cl500.GetCalibrateStatus(dev_handle_cl500, out c_status);
            if (ret != 0)
            {
                status = -1;

                return ret;
            }

            if (c_status != CL500IF.CL_CALIBSTATUS.CL_CALIB_OK)
            {
                status = 1;
            }
            else
            {
                status = 0;
            }

            return 0;
        }

        public int SLGetSensorPosi(out int status)
        {
            int ret;

            // Queries the ColorMunki regardless of device_type and maps the position to substrate
            // 0, white tile 1, projector 2 and ambient 3.
            colormunkiIF.MUNKI_ResultType posi;

            ret = dev_colormunki.GetSensorPosition(out posi);
            if(ret != 0)
            {
                status = -1;

                return ret;
            }

            if (posi == colormunkiIF.MUNKI_ResultType.eSensorSubstrate)
            {
                status = 0;
            }
            else if (posi == colormunkiIF.MUNKI_ResultType.eSensorWhiteTile)
            {
                status = 1;
            }
            else if (posi == colormunkiIF.MUNKI_ResultType.eSensorProjector)
            {
                status = 2;
            }
            else if (posi == colormunkiIF.MUNKI_ResultType.eSensorAmbient)
            {
                status = 3;
            }
            else
            {
                // Any other position gives -1 with a return of 0, while a failed query gives -1
                // with its nonzero return, so the return value tells the two apart.
                status = -1;
            }

            return 0;
        }

        /// <summary>
        /// 発光制御設定(SPYDER専用)
        /// </summary>
        public int SLSetLED(bool on)
        {
            // Only the Spyder types have an LED call here; every other type returns 0 without a
            // device call.
            int ret = 0;

            switch (device_type)
            {
                case DeviceType.SPYDER4:
                case DeviceType.SPYDER5:
                    if (on == true)
                    {
                        ret = dev_spyder.SetLED(SpyderIF.LED_status.LED_ON);
                    }
                    else
                    {
                        ret = dev_spyder.SetLED(SpyderIF.LED_status.LED_OFF);
                    }
                    break;
                default:
                    ret = 0;
                    break;
            }

            return ret;
        }

        #endregion;

    }
}
