/*
 * Wraps the native libclapi.dll measurement library through P/Invoke. It declares the library's
 * constants, enums and marshalled structs, the raw extern entry points, and one public wrapper per
 * entry point that returns this library's ErrorCode instead of the driver's int. Each wrapper
 * calls its extern inside try, turns a DllNotFoundException into ER502 (assigning any out
 * parameter first), and otherwise passes the raw result through ConvertErrorCode. The class keeps
 * no state, so the caller passes the handle from OpenDevice to each later call and finally to
 * CloseDevice. GetWarning also runs the driver's WR_CODE through ConvertWarning, giving the same
 * ErrorCode values.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices; // for DLL Import

namespace Sensor_Library
{
    /// <summary>
    /// Holds no fields, so the handle belongs to the caller from OpenDevice until CloseDevice, and
    /// no wrapper checks it before passing it on to the driver.
    /// </summary>
    internal class CL500IF
    {
        /// <summary>
        /// OBS_02DEG and OBS_10DEG have the same values (0 and 1) as CL_OBSERVER.CL_OBS_02DEG and
        /// CL_OBS_10DEG, so they fit the plain int param of SetProperty with CL_PR_OBSERVER.
        /// </summary>
        public const int OBS_02DEG = 0;
        public const int OBS_10DEG = 1;
        /// <summary>
        /// ILLUM_UNIT_LX and ILLUM_UNIT_FCD have the same values (0 and 1) as
        /// CL_ILLUMINANT_UNIT.CL_ILLUNIT_LX and CL_ILLUNIT_FCD, for SetProperty with CL_PR_ILLUNIT.
        /// </summary>
        public const int ILLUM_UNIT_LX = 0;
        public const int ILLUM_UNIT_FCD = 1;
        /// <summary>
        /// Number of entries in CL_MEASSETTING.UserCustom. CL_CUSTOMDATA_ITEM defines four
        /// defaults, DEFAULT1 to DEFAULT4, matching this count.
        /// </summary>
        public const int CL_USERCUSTOM_LEN = 4;
        /// <summary>
        /// The spectral span runs from BEGIN to END in steps of PITCH. IRRADIANCE_LEN must equal
        /// (END - BEGIN) / PITCH + 1, that is (780 - 360) / 1 + 1 = 421, so index i of a spectral
        /// buffer corresponds to BEGIN + i * PITCH (index 200 is 560).
        /// </summary>
        public const int IRRADIANCE_BEGIN = 360;
        public const int IRRADIANCE_END = 780;
        public const int IRRADIANCE_PITCH = 1;
        /// <summary>
        /// Sets SizeConst for every 421-float buffer (CL_MEASDATA, CL_SPCDATA,
        /// CL_TARGET_DATA.SPCData, CL_USERCALIB_DATA.Coef). It is a literal, not computed from the
        /// three constants above, so changing the range means updating it by hand.
        /// </summary>
        public const int IRRADIANCE_LEN = 421;
        /// <summary>
        /// These two sizes fix the native length of the Name arrays in CL_USERCALIB_DATA and
        /// CL_TARGET_DATA, so the struct layout the driver sees depends on them.
        /// </summary>
        public const int CL_USERCALIB_NAMESIZE = 13;
        public const int CL_TARGET_NAMESIZE = 13;
        /// <summary>
        /// Length of CL_RenderingDATA.Data. Its 16 floats match the count of CL_CUSTOM_RA plus
        /// CL_CUSTOM_R1 to CL_CUSTOM_R15.
        /// </summary>
        public const int CL_RENDERING_LEN = 16;
        /// <summary>
        /// Both are whole numbers that a float represents exactly, so an exact == comparison of a
        /// result against these constants is reliable.
        /// </summary>
        public const float CL_OVER_ERROR_VALUE = -10000;
        public const float CL_INCOMPUTABLE_VALUE = -11000;
        /// <summary>
        /// A refused parameter, the code ConvertErrorCode gives the driver's parameter errors.
        /// </summary>
        public const int RC_ERR_PARAM = (int)ErrorCode.ER504;
        /// <summary>
        /// Raw return codes of the native library. Only the values named in ConvertErrorCode get a
        /// specific mapping; every other value, listed here or not, falls to its default and
        /// becomes ER504.
        /// </summary>
        private enum ER_CODE
        {
            SUCCESS = 0,
            WARNING = 1,
            ER_HANDLE_NULL = 10,
            ER_INITIALIZE = 11,
            ER_VERSIONCHECK = 12,
            ER_OPENDEVICE = 13,
            ER_PARAM_NULL = 14,
            ER_INVALID = 15,
            ER_ALLMEASURING = 16,
            ER00100 = 100,
            ER00101 = 101,
            ER00300 = 300,
            ER00301 = 301,
            ER00302 = 302,
            ER00303 = 303,
            ER00304 = 304,
            ER00305 = 305,
            ER00306 = 306,
            ER00307 = 307,
            ER00308 = 308,
            ER00309 = 309,
            ER00400 = 400,
            ER00401 = 401,
            ER00402 = 402,
            ER00403 = 403,
            ER00500 = 500,
            ER00501 = 501,
            ER00502 = 502,
            ER00503 = 503,
            ER00504 = 504,
            ER00600 = 600,
            ER00601 = 601,
            ER00602 = 602,
            ER00603 = 603,
            ER00800 = 800,
            ER00801 = 801,
            ER00802 = 802,
            ER00803 = 803,
            ER00900 = 900,
            ER00901 = 901,
            ER00902 = 902,
            ER00903 = 903,
            ER01000 = 1000,
            ER01001 = 1001,
            ER01002 = 1002,
            ER01003 = 1003,
            ER01100 = 1100,
            ER01101 = 1101,
            ER01102 = 1102,
            ER01103 = 1103,
            ER01200 = 1200,
            ER01201 = 1201,
            ER01202 = 1202,
            ER01203 = 1203,
            ER01204 = 1204,
            ER01205 = 1205,
            ER01206 = 1206,
            ER01300 = 1300,
            ER01301 = 1301,
            ER01302 = 1302,
            ER01303 = 1303,
            ER01304 = 1304,
            ER01305 = 1305,
            ER01306 = 1306,
            ER01307 = 1307,
            ER01400 = 1400,
            ER01401 = 1401,
            ER01402 = 1402,
            ER01600 = 1600,
            ER01601 = 1601,
            ER01602 = 1602,
            ER01603 = 1603,
            ER02000 = 2000,
            ER02001 = 2001,
            ER02002 = 2002,
            ER02003 = 2003,
            ER02100 = 2100,
            ER02101 = 2101,
            ER02102 = 2102,
            ER02103 = 2103,
            ER02104 = 2104,
            ER02105 = 2105,
            ER02106 = 2106,
            ER02107 = 2107,
            ER02108 = 2108,
            ER02200 = 2200,
            ER02201 = 2201,
            ER02202 = 2202,
            ER02203 = 2203,
            ER02204 = 2204,
            ER02205 = 2205,
            ER02206 = 2206,
            ER02300 = 2300,
            ER02301 = 2301,
            ER02302 = 2302,
            ER02303 = 2303,
            ER02304 = 2304,
            ER02400 = 2400,
            ER02401 = 2401,
            ER02402 = 2402,
            ER02403 = 2403,
            ER02404 = 2404,
            ER03700 = 3700,
            ER03701 = 3701,
            ER03702 = 3702,
            ER03703 = 3703,
            ER03704 = 3704,
            ER03705 = 3705,
            ER04700 = 4700,
            ER04701 = 4701,
            ER04702 = 4702,
            ER04703 = 4703,
            ER04704 = 4704,
            ER04705 = 4705,
            ER04706 = 4706,
            ER04707 = 4707,
            ER04900 = 4900,
            ER04901 = 4901,
            ER04902 = 4902,
            ER04903 = 4903,
            ER05000 = 5000,
            ER05001 = 5001,
            ER05002 = 5002,
            ER05003 = 5003,
            ER05400 = 5400,
            ER05401 = 5401,
            ER05402 = 5402,
            ER05403 = 5403,
            ER05404 = 5404,
            ER05405 = 5405,
            ER05406 = 5406,
            ER05407 = 5407,
            ER05500 = 5500,
            ER05501 = 5501,
            ER05502 = 5502,
            ER05503 = 5503,
            ER05504 = 5504,
            ER05505 = 5505,
            ER05506 = 5506,
            ER05600 = 5600,
            ER05601 = 5601,
            ER05602 = 5602,
            ER05603 = 5603,
            ER05800 = 5800,
            ER05801 = 5801,
            ER05802 = 5802,
            ER05803 = 5803,
            ER05804 = 5804,
            ER05805 = 5805,
            ER05806 = 5806,
            ER05807 = 5807,
            ER05808 = 5808,
            ER05809 = 5809,
            ER05900 = 5900,
            ER05901 = 5901,
            ER05902 = 5902,
            ER05903 = 5903,
            ER06600 = 6600,
            ER06601 = 6601,
            ER06602 = 6602,
            ER06603 = 6603,
            ER06604 = 6604,
            ER06605 = 6605,
            ER06606 = 6606,
            ER06700 = 6700,
            ER06701 = 6701,
            ER06702 = 6702,
            ER06703 = 6703,
            ER06704 = 6704,
            ER07200 = 7200,
            ER07201 = 7201,
            ER07202 = 7202,
            ER07203 = 7203,
            ER07300 = 7300,
            ER07301 = 7301,
            ER07302 = 7302,
            ER07303 = 7303,
            ER07400 = 7400,
            ER07401 = 7401,
            ER07402 = 7402,
            ER07403 = 7403,
            ER07500 = 7500,
            ER07501 = 7501,
            ER07502 = 7502,
            ER07503 = 7503,
            ER07600 = 7600,
            ER07601 = 7601,
            ER07602 = 7602,
            ER07603 = 7603,
            ER07700 = 7700,
            ER07701 = 7701,
            ER07702 = 7702,
            ER07703 = 7703,
            ER07704 = 7704,
            ER07705 = 7705,
            ER07800 = 7800,
            ER07801 = 7801,
            ER07802 = 7802,
            ER07803 = 7803,
            ER07900 = 7900,
            ER07901 = 7901,
            ER07902 = 7902,
            ER07903 = 7903,
            ER08000 = 8000,
            ER08001 = 8001,
            ER08002 = 8002,
            ER08003 = 8003,
            ER08100 = 8100,
            ER08101 = 8101,
            ER08102 = 8102,
            ER08103 = 8103,
            ER08104 = 8104,
            ER08105 = 8105,
            ER08200 = 8200,
            ER08201 = 8201,
            ER08202 = 8202,
            ER08203 = 8203,
            ER08204 = 8204,
            ER08205 = 8205,
            ER08900 = 8900,
            ER08901 = 8901,
            ER08902 = 8902,
            ER08903 = 8903,
            ER08904 = 8904,
            ER08905 = 8905,
            ER08906 = 8906,
            ER09300 = 9300,
            ER09301 = 9301,
            ER09302 = 9302,
            ER09303 = 9303,
            ER09304 = 9304,
            ER09600 = 9600,
            ER09601 = 9601,
            ER09602 = 9602,
            ER09603 = 9603,
            ER10000 = 10000,
            ER10001 = 10001,
            ER10400 = 10400,
            ER10401 = 10401,
            ER10402 = 10402,
            ER10403 = 10403,
            ER10500 = 10500,
            ER10501 = 10501,
            ER10502 = 10502,
            ER10503 = 10503,
            ER10800 = 10800,
            ER10801 = 10801,
            ER10802 = 10802,
            ER10803 = 10803,
            ER10804 = 10804,
            ER10805 = 10805,
            ER10806 = 10806,
            ER10807 = 10807,
            ER10900 = 10900,
            ER10901 = 10901,
            ER10902 = 10902,
            ER10903 = 10903,
            ER10904 = 10904,
            ER11100 = 11100,
            ER11101 = 11101,
            ER11102 = 11102,
            ER11200 = 11200,
            ER11201 = 11201,
            ER11202 = 11202,
            ER11203 = 11203,
            ER11204 = 11204,
            /// <summary>
            /// ERXXYY and ER_DUMMY share the value 9, which C# allows in an enum. A switch can't
            /// label both, and ConvertErrorCode labels neither, so a raw 9 becomes ER504.
            /// </summary>
            ERXXYY = 9,
            ER_DUMMY = 9,
            /// <summary>
            /// These entries come after ER11204 out of numeric order; position in an enum has no
            /// effect, only the assigned values matter.
            /// </summary>
            ER00700 = 700,
            ER00701 = 701,
            ER00702 = 702,
            ER03800 = 3800,
            ER03801 = 3801,
            ER03802 = 3802,
            ER03900 = 3900,
            ER03901 = 3901,
            ER03902 = 3902,
            ER04000 = 4000,
            ER04001 = 4001,
            ER04002 = 4002,
            ER04003 = 4003,
            ER04100 = 4100,
            ER04101 = 4101,
            ER04102 = 4102,
            ER04200 = 4200,
            ER04201 = 4201,
            ER04202 = 4202,
            ER05700 = 5700,
            ER09400 = 9400,
            ER09401 = 9401,
            ER09402 = 9402,
            ER09403 = 9403,
            ER09404 = 9404,
        }

        /// <summary>
        /// CLPollingCalibration writes this status through a ref parameter. It uses the same FREE,
        /// BUSY and FINISH values 0 to 2 as CL_MEASSTATUS, but the two are distinct types and need
        /// a cast to compare.
        /// </summary>
        public enum CL_CALIBMEASSTATUS{
            CL_CALIBMEAS_FREE = 0,
            CL_CALIBMEAS_BUSY = 1,
            CL_CALIBMEAS_FINISH = 2
        }

        /// <summary>
        /// CL_CALIBSTATUS_NUM (4) is a count, not a status. GetCalibrateStatus also reports
        /// CL_CALIB_NA when the library can't be loaded, so NA alone doesn't mean the driver
        /// answered.
        /// </summary>
        public enum CL_CALIBSTATUS{
            CL_CALIB_NA = 0,
            CL_CALIB_OK = 1,
            CL_CALIB_WR = 2,
            CL_CALIB_NG = 3,
            CL_CALIBSTATUS_NUM = 4
        }

        /// <summary>
        /// Aliases share values: CL_MODE_FIRST and CL_MODE_DEFAULT are 0 like CL_MODE_EVXY, and
        /// CL_MODE_LAST is 7 like CL_MODE_CUSTOM. CL_MODE_NUM (8) is the count, so a range check is
        /// FIRST &lt;= m &lt;= LAST, or m &lt; NUM.
        /// </summary>
        public enum CL_COLOR_MODE{
            CL_MODE_EVXY = 0,
            CL_MODE_EVUV = 1,
            CL_MODE_EVTCPDUV = 2,
            CL_MODE_XYZ = 3,
            CL_MODE_EVDWPE = 4,
            CL_MODE_RENDERING = 5,
            CL_MODE_SPECTRAL_GRAPH = 6,
            CL_MODE_CUSTOM = 7,
            CL_MODE_NUM = 8,
            CL_MODE_FIRST = 0,
            CL_MODE_LAST = 7,
            CL_MODE_DEFAULT = 0
        }
        /// <summary>
        /// Numbered differently from CL_COLOR_MODE: XYZ is 5 here but 3 there, and this enum has PW
        /// and SPEC where that one has SPECTRAL_GRAPH and CUSTOM. Map values between them by name,
        /// never by cast, because GetMeasData takes this type while CL_MEASSETTING.ColorSpace holds
        /// a CL_COLOR_MODE.
        /// </summary>
        public enum CL_COLORSPACE{
            CL_COLORSPACE_EVXY = 0,
            CL_COLORSPACE_EVUV = 1,
            CL_COLORSPACE_EVTCPJISDUV = 2,
            CL_COLORSPACE_EVTCPDUV = 3,
            CL_COLORSPACE_EVDWPE = 4,
            CL_COLORSPACE_XYZ = 5,
            CL_COLORSPACE_RENDERING = 6,
            CL_COLORSPACE_PW = 7,
            CL_COLORSPACE_SPEC = 8,
            CL_COLORSPACE_NUM = 9,
            CL_COLORSPACE_FIRST = 0,
            CL_COLORSPACE_LAST = 8,
            CL_COLORSPACEDEFAULT = 5
        }

        /// <summary>
        /// Choices for the four UserCustom entries. The defaults DEFAULT1 to DEFAULT4 are 2, 7, 15
        /// and 18, that is EV_RATIO, TCP, DW and RA, and CL_CUSTOM_LAST is 33, the same value as
        /// CL_CUSTOM_R15.
        /// </summary>
        public enum CL_CUSTOMDATA_ITEM{
            CL_CUSTOM_NONE = 0,
            CL_CUSTOM_EV_DIFF = 1,
            CL_CUSTOM_EV_RATIO = 2,
            CL_CUSTOM_SX = 3,
            CL_CUSTOM_SY = 4,
            CL_CUSTOM_U = 5,
            CL_CUSTOM_V = 6,
            CL_CUSTOM_TCP = 7,
            CL_CUSTOM_DUV = 8,
            CL_CUSTOM_LX_DIFF = 9,
            CL_CUSTOM_LX_RATIO = 10,
            CL_CUSTOM_LY_DIFF = 11,
            CL_CUSTOM_LY_RATIO = 12,
            CL_CUSTOM_LZ_DIFF = 13,
            CL_CUSTOM_LZ_RATIO = 14,
            CL_CUSTOM_DW = 15,
            CL_CUSTOM_PE = 16,
            CL_CUSTOM_RANK = 17,
            CL_CUSTOM_RA = 18,
            CL_CUSTOM_R1 = 19,
            CL_CUSTOM_R2 = 20,
            CL_CUSTOM_R3 = 21,
            CL_CUSTOM_R4 = 22,
            CL_CUSTOM_R5 = 23,
            CL_CUSTOM_R6 = 24,
            CL_CUSTOM_R7 = 25,
            CL_CUSTOM_R8 = 26,
            CL_CUSTOM_R9 = 27,
            CL_CUSTOM_R10 = 28,
            CL_CUSTOM_R11 = 29,
            CL_CUSTOM_R12 = 30,
            CL_CUSTOM_R13 = 31,
            CL_CUSTOM_R14 = 32,
            CL_CUSTOM_R15 = 33,
            CL_CUSTOM_NUM = 34,
            CL_CUSTOM_FIRST = 0,
            CL_CUSTOM_LAST = 33,
            CL_CUSTOM_DEFAULT1 = 2,
            CL_CUSTOM_DEFAULT2 = 7,
            CL_CUSTOM_DEFAULT3 = 15,
            CL_CUSTOM_DEFAULT4 = 18
        }

        /// <summary>
        /// Six uint fields, so its native form is six 32-bit values in this order. It is embedded
        /// in CL_DEVID, CL_TARGET_DATA and CL_USERCALIB_DATA, so changing it shifts all three
        /// layouts.
        /// </summary>
        public struct CL_DEVDATETIME{
            public uint Year;
            public uint Month;
            public uint Day;
            public uint Hour;
            public uint Minute;
            public uint Second;
        }

        /// <summary>
        /// GetDeviceID fills this struct through ref, and its field order and SizeConst counts
        /// define the layout the driver writes into. Firmware holds four VERSION entries, the same
        /// count as the PRG_FIRM_TYPES values before RPG_FIRM_NO (4).
        /// </summary>
        public struct CL_DEVID{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public char[] Product;
            public char Factory;
            public uint Serial;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public VERSION[] Firmware;
            public CL_DEVDATETIME FactoryDate;
            public uint Variation;
        }

        public enum CL_DISP_TYPES{
            CL_DISP_ABS = 0,
            CL_DISP_DIFF = 1,
            CL_DISP_RANK = 2,
            CL_DISP_NUM = 3,
            CL_DISP_DEFAULT = 0,
            CL_DISP_FIRST = 0,
            CL_DISP_LAST = 2
        }

        public struct CL_EvDWPeDATA{
            public float Ev;
            public float DW;
            public float Pe;
        }

        public struct CL_EvTduvDATA{
            public float Ev;
            public float T;
            public float duv;
        }

        public struct CL_EvuvDATA{
            public float Ev;
            public float u;
            public float v;
        }

        public struct CL_EvxyDATA{
            public float Ev;
            public float x;
            public float y;
        }

        public enum CL_ILLUMINANT_UNIT{
            CL_ILLUNIT_LX = 0,
            CL_ILLUNIT_FCD = 1,
            CL_ILLUNIT_NUM = 2,
            CL_ILLUNIT_DEFAULT = 0,
            CL_ILLUNIT_FIRST = 0,
            CL_ILLUNIT_LAST = 1
        }

        /// <summary>
        /// The only buffer type CLGetMeasData is declared with, whatever CL_COLORSPACE is asked
        /// for, and it is sized for the full 421-point span. Because it is passed by ref, the
        /// marshalled Data array is copied back into the managed struct when the call returns.
        /// </summary>
        public struct CL_MEASDATA{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IRRADIANCE_LEN)]
            public float[] Data;
        }

        /// <summary>
        /// SetMeasSetting passes this whole struct together with a CL_MEASSETTYPE. The
        /// CL_MEASSETTYPE values 0 to 7 name the fields in this same order, DispType through
        /// UserCustom.
        /// </summary>
        public struct CL_MEASSETTING{
            public CL_DISP_TYPES DispType;
            public CL_OBSERVER Obs;
            /// <summary>
            /// Typed CL_COLOR_MODE despite the field name, so it takes CL_COLOR_MODE values, not
            /// CL_COLORSPACE ones.
            /// </summary>
            public CL_COLOR_MODE ColorSpace;
            public CL_ILLUMINANT_UNIT IlluminantUnit;
            public CL_MEASUREMENT_TIME ExposureTime;
            public int UserCalibCh;
            public int TargetNo;
            /// <summary>
            /// Marshalled as exactly CL_USERCUSTOM_LEN (4) entries, each enum marshalled as its
            /// underlying 32-bit int.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CL_USERCUSTOM_LEN)]
            public CL_CUSTOMDATA_ITEM[] UserCustom;
        }

        /// <summary>
        /// CL_MEASSET_NUM (8) is the count, and FIRST and LAST alias DISPTYPE and USERCUSTOM.
        /// </summary>
        public enum CL_MEASSETTYPE{
            CL_MEASSET_DISPTYPE = 0,
            CL_MEASSET_OBS = 1,
            CL_MEASSET_COLORSPACE = 2,
            CL_MEASSET_ILLUNIT = 3,
            CL_MEASSET_EXPOSURETIME = 4,
            CL_MEASSET_USERCALIBCH = 5,
            CL_MEASSET_TARGETNO = 6,
            CL_MEASSET_USERCUSTOM = 7,
            CL_MEASSET_NUM = 8,
            CL_MEASSET_FIRST = 0,
            CL_MEASSET_LAST = 7
        }

        public enum CL_MEASSTATUS{
            CL_MEAS_FREE = 0,
            CL_MEAS_BUSY = 1,
            CL_MEAS_FINISH = 2
        }

        /// <summary>
        /// Numeric order isn't by speed: SUPER_FAST is 3, after AUTO, and the default 2 is AUTO.
        /// LAST is 3, so a FIRST..LAST range includes SUPER_FAST.
        /// </summary>
        public enum CL_MEASUREMENT_TIME{
            CL_MEAS_TIME_FAST = 0,
            CL_MEAS_TIME_SLOW = 1,
            CL_MEAS_TIME_AUTO = 2,
            CL_MEAS_TIME_SUPER_FAST = 3,
            CL_MEAS_TIME_NUM = 4,
            CL_MEAS_TIME_DEFAULT = 2,
            CL_MEAS_TIME_FIRST = 0,
            CL_MEAS_TIME_LAST = 3
        }

        public enum CL_OBSERVER{
            CL_OBS_02DEG = 0,
            CL_OBS_10DEG = 1,
            CL_OBS_NUM = 2,
            CL_OBS_DEFAULT = 0,
            CL_OBS_FIRST = 0,
            CL_OBS_LAST = 1
        }

        /// <summary>
        /// Selects which setting SetProperty and GetProperty exchange through their int param. The
        /// int values 0 and 1 of both settings match the OBS_ and ILLUM_UNIT_ constants at the top
        /// of the class.
        /// </summary>
        public enum CL_PROPERTIES{
            CL_PR_OBSERVER = 0,
            CL_PR_ILLUNIT = 1,
            CL_PR_NUM = 2,
            CL_PR_FIRST = 0,
            CL_PR_LAST = 1
        }

        public struct CL_PWDATA{
            public float PeakWave;
        }

        /// <summary>
        /// CL_RMODE_DEFAULT aliases CL_RMODE_OFF (0), and SetRemoteCode passes the chosen value
        /// unchanged to CLSetRemoteMode.
        /// </summary>
        public enum CL_REMOTEMODE{
            CL_RMODE_OFF = 0,
            CL_RMODE_ON = 1,
            CL_RMODE_NUM = 2,
            CL_RMODE_FIRST = 0,
            CL_RMODE_LAST = 1,
            CL_RMODE_DEFAULT = 0
        }

        public struct CL_RenderingDATA{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CL_RENDERING_LEN)]
            public float[] Data;
        }

        public struct CL_SPCDATA{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IRRADIANCE_LEN)]
            public float[] Data;
        }

        /// <summary>
        /// Spectrum, timestamp and name in this order. SPCData has the same 421-float length as
        /// CL_SPCDATA.
        /// </summary>
        public struct CL_TARGET_DATA{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IRRADIANCE_LEN)]
            public float[] SPCData;
            public CL_DEVDATETIME DateTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CL_TARGET_NAMESIZE)]
            public char[] Name;
        }

        /// <summary>
        /// Coef has one entry per spectral point, 421 in all, like SPCData in CL_TARGET_DATA.
        /// </summary>
        public struct CL_USERCALIB_DATA{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IRRADIANCE_LEN)]
            public float[] Coef;
            public CL_DEVDATETIME DateTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CL_USERCALIB_NAMESIZE)]
            public char[] Name;
        }

        public struct CL_XYZDATA{
            public float X;
            public float Y;
            public float Z;
        }

        /// <summary>
        /// RPG_FIRM_NO (4) follows the four firmware kinds 0 to 3 and equals the length of
        /// CL_DEVID.Firmware.
        /// </summary>
        public enum PRG_FIRM_TYPES{
            PRG_FIRM_MAIN = 0,
            PRG_FIRM_BOOT = 1,
            PRG_FIRM_SUB = 2,
            PRG_FIRM_PLD = 3,
            RPG_FIRM_NO = 4
        }

        public struct VERSION{
            public uint Major;
            public uint Minor;
            public uint Free;
        }

        /// <summary>
        /// GetWarning reads this code and ConvertWarning turns it into an ErrorCode. The driver can
        /// still return an int outside 0 to 4, which ConvertWarning sends to ER504.
        /// </summary>
        public enum WR_CODE{
            WRNONE = 0x00,
            WR001 = 0x01,
            WR002 = 0x02,
            WR003 = 0x03,
            WR004 = 0x04
        }

        /// <summary>
        /// Raw entry points: each returns the driver's int code unconverted. The runtime loads
        /// libclapi.dll on the first call to any of them and throws DllNotFoundException there if
        /// it is missing, which the wrappers below catch and turn into ER502.
        /// </summary>
        [DllImport("libclapi.dll", EntryPoint = "CLOpenDevice")]
        public static extern int _CLOpenDevice(out IntPtr hDevice);

        [DllImport("libclapi.dll", EntryPoint = "CLCloseDevice")]
        public static extern int _CLCloseDevice(IntPtr hDevice);
        
        [DllImport("libclapi.dll", EntryPoint = "CLSetRemoteMode")]
        public static extern int _CLSetRemoteMode( IntPtr hDevice, CL_REMOTEMODE mode);
        
        [DllImport("libclapi.dll", EntryPoint = "CLGetCalibrateStatus")]
        public static extern int _CLGetCalibrateStatus( IntPtr hDevice, out CL_CALIBSTATUS status);
        
        [DllImport("libclapi.dll", EntryPoint = "CLDoCalibration")]
        public static extern int _CLDoCalibration( IntPtr hDevice);
        
        /// <summary>
        /// status is ref, so the caller's current value is sent in and the driver's value is copied
        /// back.
        /// </summary>
        [DllImport("libclapi.dll", EntryPoint = "CLPollingCalibration")]
        public static extern int _CLPollingCalibration( IntPtr hDevice, ref CL_CALIBMEASSTATUS status);
        
        [DllImport("libclapi.dll", EntryPoint = "CLSetProperty")]
        public static extern int _CLSetProperty(  IntPtr hDevice, CL_PROPERTIES type, int param);
        
        [DllImport("libclapi.dll", EntryPoint = "CLGetProperty")]
        public static extern int _CLGetProperty(  IntPtr hDevice, CL_PROPERTIES type, out int param);
        
        [DllImport("libclapi.dll", EntryPoint = "CLSetMeasSetting")]
        public static extern int _CLSetMeasSetting( IntPtr hDevice, CL_MEASSETTYPE type, ref CL_MEASSETTING param);
        
        [DllImport("libclapi.dll", EntryPoint = "CLDoMeasurement")]
        public static extern int _CLDoMeasurement( IntPtr hDevice, out int time);

        [DllImport("libclapi.dll", EntryPoint = "CLPollingMeasure")]
        public static extern int _CLPollingMeasure( IntPtr hDevice, ref CL_MEASSTATUS status);

        [DllImport("libclapi.dll", EntryPoint = "CLGetMeasData")]
        public static extern int _CLGetMeasData( IntPtr hDevice, CL_COLORSPACE type, ref CL_MEASDATA color);
        
        [DllImport("libclapi.dll", EntryPoint = "CLStopMeasurement")]
        public static extern int _CLStopMeasurement( IntPtr hDevice);

        [DllImport("libclapi.dll", EntryPoint = "CLGetDeviceID")]
        public static extern int _CLGetDeviceID(  IntPtr hDevice, ref CL_DEVID deviceID);
        
        [DllImport("libclapi.dll", EntryPoint = "CLGetWarning")]
        public static extern int _CLGetWarning( IntPtr hDevice, out WR_CODE warning);

        /// <summary>
        /// Returns the handle through out. When the library can't be found the handle is set to
        /// IntPtr.Zero, because an out parameter must be assigned on every path, and ER502 is
        /// returned. Only DllNotFoundException is caught, so other load failures such as
        /// EntryPointNotFoundException or BadImageFormatException still propagate to the caller.
        /// </summary>
        public int OpenDevice(out IntPtr _deviceHandle)
        {
            int error;
            try
            {
                error = _CLOpenDevice(out _deviceHandle);
            }
            catch (System.DllNotFoundException)
            {
                _deviceHandle = new System.IntPtr();
                return (int)ErrorCode.ER502;
            }
            // Check this result before using the handle; raw codes 10 and 13 both come back as
            // ER501.
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// Ends use of a handle from OpenDevice. The caller's handle value isn't cleared, so the
        /// caller must stop using its copy.
        /// </summary>
        public int CloseDevice(IntPtr _deviceHandle)
        {
            int error;

            try
            {
                error = _CLCloseDevice(_deviceHandle);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// Forwards to CLSetRemoteMode despite its name, with the same ER502 and ConvertErrorCode
        /// handling as the other wrappers.
        /// </summary>
        public int SetRemoteCode(IntPtr _deviceHandle, CL_REMOTEMODE mode)
        {
            int error;

            try
            {
                error = _CLSetRemoteMode(_deviceHandle, mode);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// When the library is missing, status is forced to CL_CALIB_NA because out must be
        /// assigned, so read status only when the result is SUCCESS.
        /// </summary>
        public int GetCalibrateStatus(IntPtr _deviceHandle, out CL_CALIBSTATUS status)
        {
            int error;

            try
            {
                error = _CLGetCalibrateStatus(_deviceHandle, out status);
            }
            catch (System.DllNotFoundException)
            {
                status = CL_CALIBSTATUS.CL_CALIB_NA;
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// Takes only the handle and returns no status; calibration progress is read with
        /// PollingCalibration, which reports FREE, BUSY or FINISH.
        /// </summary>
        public int DoCalibration(IntPtr _deviceHandle)
        {
            int error;

            try
            {
                error = _CLDoCalibration(_deviceHandle);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// status is ref, so when the library is missing it keeps the value the caller passed in
        /// rather than being reset. Initialize it before the call, for example to
        /// CL_CALIBMEAS_FREE.
        /// </summary>
        public int PollingCalibration(IntPtr _deviceHandle, ref CL_CALIBMEASSTATUS status)
        {
            int error;

            try
            {
                error = _CLPollingCalibration(_deviceHandle, ref status);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// param is a plain int and nothing here checks it against property. For CL_PR_OBSERVER use
        /// OBS_02DEG or OBS_10DEG; for CL_PR_ILLUNIT use ILLUM_UNIT_LX or ILLUM_UNIT_FCD.
        /// </summary>
        public int SetProperty(IntPtr _deviceHandle, CL_PROPERTIES property, int param)
        {
            int error;

            try
            {
                error = _CLSetProperty(_deviceHandle, property, param);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// When the library is missing, param is set to -1, outside the 0 and 1 values of both
        /// properties, so it can't be mistaken for a setting.
        /// </summary>
        public int GetProperty (IntPtr _deviceHandle, CL_PROPERTIES property, out int param)
        {
            int error;

            try
            {
                error = _CLGetProperty(_deviceHandle, property, out param);
            }
            catch (System.DllNotFoundException)
            {
                param = -1;
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// The whole struct, including the four-entry UserCustom array, is marshalled by ref on
        /// every call, whichever type is chosen; the driver's copy comes back into param
        /// afterwards.
        /// </summary>
        public int SetMeasSetting(IntPtr _deviceHandle, CL_MEASSETTYPE type, ref CL_MEASSETTING param)
        {
            int error;

            try
            {
                error = _CLSetMeasSetting(_deviceHandle, type, ref param);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// When the library is missing, time is set to 0 because out must be assigned; otherwise
        /// the driver's value is returned as written.
        /// </summary>
        public int DoMeasurement(IntPtr _deviceHandle, out int time)
        {
            int error;

            try
            {
                error  = _CLDoMeasurement(_deviceHandle, out time);
            }
            catch (System.DllNotFoundException)
            {
                time = 0;
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// Same ref contract as PollingCalibration but with CL_MEASSTATUS: when the library is
        /// missing, status stays as the caller passed it.
        /// </summary>
        public int PollingMeasure(IntPtr _deviceHandle, ref CL_MEASSTATUS status)
        {
            int error;

            try
            {
                error = _CLPollingMeasure(_deviceHandle, ref status);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// color is filled in place, and when the library is missing Data keeps whatever the caller
        /// put there, so check for SUCCESS before reading it. type takes a CL_COLORSPACE value, not
        /// a CL_COLOR_MODE one.
        /// </summary>
        public int GetMeasData(IntPtr _deviceHandle, CL_COLORSPACE type, ref CL_MEASDATA color)
        {
            int error;

            try
            {
                error = _CLGetMeasData(_deviceHandle, type, ref color);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        public int StopMeasurement(IntPtr _deviceHandle)
        {
            int error;

            try
            {
                error = _CLStopMeasurement(_deviceHandle);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// deviceID is marshalled in and copied back by ref; when the library is missing it is left
        /// exactly as passed, so check for SUCCESS before reading it.
        /// </summary>
        public int GetDeviceID(IntPtr _deviceHandle, ref CL_DEVID deviceID)
        {
            int error;

            try
            {
                error = _CLGetDeviceID(_deviceHandle, ref deviceID);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }
            return (int)ConvertErrorCode(error);
        }
        
        /// <summary>
        /// Combines two results: the driver's own return code and the warning it writes through
        /// out. The warning mapping is returned only when the call itself converts to SUCCESS; any
        /// other converted code takes its place.
        /// </summary>
        public int GetWarning(IntPtr _deviceHandle)
        {
            int error;
            int ret1;
            int ret;
            WR_CODE warning;

            try
            {
                error = _CLGetWarning(_deviceHandle, out warning);
            }
            catch (System.DllNotFoundException)
            {
                return (int)ErrorCode.ER502;
            }

            // Both conversions run before the choice, so the out value from a failed call is
            // converted too but then discarded.
            ret1 = (int)ConvertErrorCode(error);
            ret = (int)ConvertWarning(warning);

            // Examples: raw 0 with WR002 gives UNDER, and raw 0 with WRNONE gives SUCCESS. Raw 13
            // gives ER501 whatever the warning. Raw 1 maps to ER505, which isn't SUCCESS, so ER505
            // replaces the warning's mapping.
            if (ret1 != (int)ErrorCode.SUCCESS)
            {
                ret = ret1;
            }

            return ret;
        }

        /// <summary>
        /// Maps each raw code to one ErrorCode; the order of the case groups doesn't matter since
        /// every label is a distinct constant. Anything not listed, including ER_CODE values such
        /// as 11, 12 or 100, gives ER504, the same value as RC_ERR_PARAM, so ER504 covers both
        /// parameter errors and unknown codes.
        /// </summary>
        private ErrorCode ConvertErrorCode(int error)
        {
            ErrorCode ret;

            switch (error)
            {
                // SUCCESS
                case (int)ER_CODE.SUCCESS:
                    ret = ErrorCode.SUCCESS;
                    break;

                // ER505
                case (int)ER_CODE.WARNING:
                    ret = ErrorCode.ER505;
                    break;

                // RETRY
                case (int)ER_CODE.ER01203:
                // Example: a raw 1203 falls through these stacked labels to RETRY, while 1204 is
                // listed further down and becomes ER509.
                case (int)ER_CODE.ER01205:
                case (int)ER_CODE.ER01304:
                case (int)ER_CODE.ER01305:
                case (int)ER_CODE.ER01307:
                case (int)ER_CODE.ER01402:
                case (int)ER_CODE.ER03702:
                case (int)ER_CODE.ER11101:
                case (int)ER_CODE.ER11202:
                    ret = ErrorCode.RETRY;
                    break;

                // A null handle (10) and a failed open (13) both become ER501.
                case (int)ER_CODE.ER_HANDLE_NULL:
                case (int)ER_CODE.ER_OPENDEVICE:
                    ret = ErrorCode.ER501;
                    break;

                case (int)ER_CODE.ER01301:
                case (int)ER_CODE.ER01306:
                    ret = ErrorCode.ER503;
                    break;

                // Raw 14 and the codes below are the explicit parameter-error group. They give
                // ER504, the same result as the default branch.
                case (int)ER_CODE.ER_PARAM_NULL:
                case (int)ER_CODE.ER00301:
                case (int)ER_CODE.ER00302:
                case (int)ER_CODE.ER00401:
                case (int)ER_CODE.ER00402:
                case (int)ER_CODE.ER00501:
                case (int)ER_CODE.ER00502:
                case (int)ER_CODE.ER00504:
                case (int)ER_CODE.ER00901:
                case (int)ER_CODE.ER01101:
                case (int)ER_CODE.ER01201:
                case (int)ER_CODE.ER01303:
                case (int)ER_CODE.ER03705:
                case (int)ER_CODE.ER11201:
                    ret = ErrorCode.ER504;
                    break;

                case (int)ER_CODE.ER03703:
                    ret = ErrorCode.ER510;
                    break;

                // ER506 gathers the run 304 to 309 plus 1103; 303 and 300 aren't listed and so
                // fall to the default ER504.
                case (int)ER_CODE.ER00304:
                case (int)ER_CODE.ER00305:
                case (int)ER_CODE.ER00306:
                case (int)ER_CODE.ER00307:
                case (int)ER_CODE.ER00308:
                case (int)ER_CODE.ER00309:
                case (int)ER_CODE.ER01103:
                    ret = ErrorCode.ER506;
                    break;

                case (int)ER_CODE.ER00403:
                case (int)ER_CODE.ER00503:
                case (int)ER_CODE.ER00903:
                case (int)ER_CODE.ER01102:
                case (int)ER_CODE.ER01202:
                case (int)ER_CODE.ER01302:
                case (int)ER_CODE.ER01401:
                case (int)ER_CODE.ER03704:
                case (int)ER_CODE.ER10001:
                case (int)ER_CODE.ER11102:
                case (int)ER_CODE.ER11204:
                    ret = ErrorCode.ER507;
                    break;

                case (int)ER_CODE.ER00902:
                case (int)ER_CODE.ER11203:
                    ret = ErrorCode.ER508;
                    break;

                case (int)ER_CODE.ER01204:
                case (int)ER_CODE.ER01206:
                    ret = ErrorCode.ER509;
                    break;

                // Catches every other value, for example 9, 11, 100, or an int that ER_CODE
                // doesn't name at all.
                default :
                    ret = ErrorCode.ER504;
                    break;
            }
            return ret;
         }

        /// <summary>
        /// Maps WR_CODE to ErrorCode. WR001 gives ER503, the same result ConvertErrorCode gives raw
        /// codes 1301 and 1306, so GetWarning's return value alone doesn't tell a warning from a
        /// driver error.
        /// </summary>
        private ErrorCode ConvertWarning(WR_CODE warning)
        {
            ErrorCode ret;

            switch (warning)
            {
                case WR_CODE.WRNONE:
                    ret = ErrorCode.SUCCESS;
                    break;
                case WR_CODE.WR001: 
                    ret = ErrorCode.ER503;
                    break;
                case WR_CODE.WR002: 
                    ret = ErrorCode.UNDER;
                    break;
                case WR_CODE.WR003: 
                    ret = ErrorCode.INVALID;
                    break;
                case WR_CODE.WR004: 
                    ret = ErrorCode.FAILED;
                    break;
                // A warning value outside 0 to 4 becomes ER504.
                default :
                    ret = ErrorCode.ER504;
                    break;
            }
            return ret;
        }
    }
}
