/*
 * Declares the constants and instance state of the AppControl class, which ties together a network
 * command link (Network_Library.CmdProc), a light sensor (SensorLib) and file input and output
 * (FileIO) for projector adjustment. No methods are declared here, so there is no control flow.
 * The constants fix step counts, wait values, file header sizes and a large set of ushort register
 * addresses. The addresses come in two parallel sets, a plain set and a set with the _ZEUS suffix.
 * The fields hold connection flags, received bytes, sensor readings, colour coefficients and
 * backup copies of adjustment values.
 */
using System.Resources;

using System.Timers;


using Network_Library;
using AppSetingInfoFile;
using Sensor_Library;
using System.Threading;
using FileIO_Library;

namespace AppCtrl {
    public partial class AppControl {
        #region 定数
        // 測定エラー値
        public const double MEASURE_ERROR = -1;
        // グリッドパターン段階数(20段階 黒ランク調整用)
        public const int GSTEP_ORIGIN = 20;
        // グリッドパターン段階数(9段階)
        public const int GSTEP_09 = 9;
        // グリッドパターン段階数(17段階)
        public const int GSTEP_17 = 17;
        // グリッドパターン段階数(33段階)
        public const int GSTEP_33 = 33;
        // 色調整パターン段階数
        public const int COLORSTEP = 4;
        // log測定段階数
        public const int LOGSTEP = 15;


        #region 計測時間
        // 計測時間：低
        private const double MEASURETIME_LOW = (4d);
        // 計測時間：中低
        private const double MEASURETIME_MIDLOW = (3d);
        // 計測時間：中高
        private const double MEASURETIME_MIDHIGH = (2d);
        // 計測時間：高
        private const double MEASURETIME_HIGH = (1d);
        #endregion

        #region NVRAM換算用パラメータ
        // BK
        private const double CO_PT = 1;
        /// <summary>
        /// With CO_PT = 1, the BK coefficients have signs that differ per item: DL and DLA are -1
        /// and BL is -4.
        /// </summary>
        private const double CO_DL = -1;
        /// <summary>
        /// At -4, this is the only BK coefficient whose magnitude is not 1 or 16.
        /// </summary>
        private const double CO_BL = -4;
        /// <summary>
        /// Evaluates to 16.0; the written division by 1.0 does not change the value.
        /// </summary>
        private const double CO_CL = (16.0d / 1.0d);
        /// <summary>
        /// Has the same value as CO_DL, -1.
        /// </summary>
        private const double CO_DLA = -1;

        // 最大値
        private const double MAX_PT = 16d;
        /// <summary>
        /// With MIN_DL below, this gives a symmetric range of -7 to +7.
        /// </summary>
        private const double MAX_DL = 7d;
        /// <summary>
        /// Same limit as MAX_DL, so the BL range is also -7 to +7.
        /// </summary>
        private const double MAX_BL = 7d;
        /// <summary>
        /// Evaluates left to right in double arithmetic: 16/1 = 16, 16*50 = 800, 800/16 = 50, so
        /// the CL limit is 50.
        /// </summary>
        private const double MAX_CL = (16d / 1d) * 50d / 16d;

        // 最小値
        private const double MIN_PT = (-1d) * MAX_PT;
        /// <summary>
        /// Mirrors MAX_DL, giving -7.
        /// </summary>
        private const double MIN_DL = (-1d) * MAX_DL;
        /// <summary>
        /// Mirrors MAX_BL, giving -7.
        /// </summary>
        private const double MIN_BL = (-1d) * MAX_BL;
        /// <summary>
        /// Mirrors MAX_CL, giving -50.
        /// </summary>
        private const double MIN_CL = (-1d) * MAX_CL;
        #endregion

        #region ウェイトタイム
        // ウェイト時間
        private const int WAIT_TIME = 250;
        /// <summary>
        /// These wait values are plain ints with no unit in their type. Any conversion to time
        /// happens where they are used.
        /// </summary>
        private const int WAIT_TIMES = 100;
        /// <summary>
        /// At 50, this is the smallest of the wait values.
        /// </summary>
        private const int WAIT_TIME_CMP = 50;
        /// <summary>
        /// Same value as WAIT_TIMES, 100.
        /// </summary>
        private const int WAIT_TIME_CD = 100;
        /// <summary>
        /// Shares the value 350 with WAIT_TIME_ENV, the largest wait here.
        /// </summary>
        private const int WAIT_TIME_JPD = 350;
        /// <summary>
        /// Equal to WAIT_TIME_JPD.
        /// </summary>
        private const int WAIT_TIME_ENV = 350;
        #endregion

        // ファイル作成用定数
        private const int WRITEVERSION_MAJOR = 16;
        /// <summary>
        /// Together with MAJOR, MINOR2 and SUB, this gives the version numbers 16, 3, 16 and 1 used
        /// when creating a file.
        /// </summary>
        private const int WRITEVERSION_MINOR1 = 3;
        /// <summary>
        /// Has the same value as WRITEVERSION_MAJOR, 16.
        /// </summary>
        private const int WRITEVERSION_MINOR2 = 16;
        /// <summary>
        /// The last of the four version numbers.
        /// </summary>
        private const int WRITEVERSION_SUB = 1;
        /// <summary>
        /// Fixed field width of 14 for the model name. The modelName byte array declared below is a
        /// separate field, and nothing here ties its size to this constant.
        /// </summary>
        private const int NAME_LENGTH = 14;
        /// <summary>
        /// Fixed field width of 30 for the author name.
        /// </summary>
        private const int AUTHOR_LENGTH = 30;

        /// <summary>
        /// A base name of the form namespace.folder.resource. System.Resources.ResourceManager
        /// takes names of this kind to find embedded resources; this one is for English.
        /// </summary>
        private const string language_en = "AppCtrl.Properties.Resource_en";
        /// <summary>
        /// Japanese counterpart of language_en. It differs only in the suffix.
        /// </summary>
        private const string language_ja = "AppCtrl.Properties.Resource_ja";

        // coeffサイズ
        private const int COEFF_LENGTH = 9;

        // show.info SN
        public const int SN_NUM = 10;
        /// <summary>
        /// Pairs with SN_NUM: room for 10 serial numbers of 8 characters each.
        /// </summary>
        public const int SN_LENGTH = 8;

        // MG0 データレングス
        private const int MG0_DATA_LENGTH = 24;
        /// <summary>
        /// At 4, this is one sixth of MG0_DATA_LENGTH (24).
        /// </summary>
        private const int ZAL_DATA_LENGTH = 4;
        /// <summary>
        /// At 16, this lies between ZAL_DATA_LENGTH and MG0_DATA_LENGTH.
        /// </summary>
        private const int Z10_DATA_LENGTH = 16;

        // LA ADRS MK6
        private const int LA_ADRS_MK6 = 6;

        #region アドレス(Gamma)

        // G1 R エリアスタートアドレス(11520)
        private const ushort G1_R_ADRS = 11520 - 3328;
        // G1 G エリアスタートアドレス(11776)
        private const ushort G1_G_ADRS = 11776 - 3328;
        // G1 B エリアスタートアドレス(12032)
        private const ushort G1_B_ADRS = 12032 - 3328;
        // G2 R エリアスタートアドレス(12544)
        private const ushort G2_R_ADRS = 12544 - 3328;
        // G2 G エリアスタートアドレス(12800)
        private const ushort G2_G_ADRS = 12800 - 3328;
        // G2 B エリアスタートアドレス(13056)
        private const ushort G2_B_ADRS = 13056 - 3328;
        // L1 R エリアスタートアドレス
        private const ushort L1_R_ADRS = 13568 - 3328;
        // L1 G エリアスタートアドレス
        private const ushort L1_G_ADRS = 13824 - 3328;
        // L1 B エリアスタートアドレス
        private const ushort L1_B_ADRS = 14080 - 3328;
        // L2 R エリアスタートアドレス
        private const ushort L2PRO_R_ADRS = 14592 - 3328;
        // L2 G エリアスタートアドレス
        private const ushort L2PRO_G_ADRS = 14848 - 3328;
        // L2 B エリアスタートアドレス
        private const ushort L2PRO_B_ADRS = 15104 - 3328;
        // L2IP R エリアスタートアドレス
        private const ushort L2IP_R_ADRS = 15616 - 3328;
        // L2IP G エリアスタートアドレス
        private const ushort L2IP_G_ADRS = 15872 - 3328;
        // L2IP B エリアスタートアドレス
        private const ushort L2IP_B_ADRS = 16128 - 3328;
        // P1 R エリアスタートアドレス
        private const ushort P1_R_ADRS = 16640 - 3328;
        // P1 G エリアスタートアドレス
        private const ushort P1_G_ADRS = 16896 - 3328;
        // P1 B エリアスタートアドレス
        private const ushort P1_B_ADRS = 17152 - 3328;
        // BL H
        private const ushort BL_H_ADRS = 17664 - 3328;
        // BL V
        private const ushort BL_V_ADRS = 17920 - 3328;
        #endregion

        #region アドレス(Gamma) Zeus
        // G1 R エリアスタートアドレス
        private const ushort G1_R_ADRS_ZEUS = 8192;
        // G1 G エリアスタートアドレス
        private const ushort G1_G_ADRS_ZEUS = 8448;
        // G1 B エリアスタートアドレス
        private const ushort G1_B_ADRS_ZEUS = 8704;
        // L1 R エリアスタートアドレス
        private const ushort L1_R_ADRS_ZEUS = 9216;
        // L1 G エリアスタートアドレス
        private const ushort L1_G_ADRS_ZEUS = 9472;
        // L1 B エリアスタートアドレス
        private const ushort L1_B_ADRS_ZEUS = 9728;
        // L2 R エリアスタートアドレス
        private const ushort L2PRO_R_ADRS_ZEUS = 10240;
        // L2 G エリアスタートアドレス
        private const ushort L2PRO_G_ADRS_ZEUS = 10496;
        // L2 B エリアスタートアドレス
        private const ushort L2PRO_B_ADRS_ZEUS = 10752;
        // L2IP R エリアスタートアドレス
        private const ushort L2IP_R_ADRS_ZEUS = 11264;
        // L2IP G エリアスタートアドレス
        private const ushort L2IP_G_ADRS_ZEUS = 11520;
        // L2IP B エリアスタートアドレス
        private const ushort L2IP_B_ADRS_ZEUS = 11776;
        // P1 R エリアスタートアドレス
        private const ushort P1_R_ADRS_ZEUS = 12288;
        // P1 G エリアスタートアドレス
        private const ushort P1_G_ADRS_ZEUS = 12544;
        // P1 B エリアスタートアドレス
        private const ushort P1_B_ADRS_ZEUS = 12800;
        // BL H
        private const ushort BL_H_ADRS_ZEUS = 14336;
        // BL V
        private const ushort BL_V_ADRS_ZEUS = 14592;
        #endregion

        #region LUT用定数
        /// <summary>
        /// 16 * 16 * 16 = 4096 entries, a cube of 16 points per axis.
        /// </summary>
        private const int P1LUT_LENGTH = 16 * 16 * 16;
        /// <summary>
        /// Same size as the P1 table, 4096 entries.
        /// </summary>
        private const int L2IPLUT_LENGTH = 16 * 16 * 16;
        /// <summary>
        /// 17 * 17 * 17 = 4913 entries. One more point per axis than the P1 and L2IP tables gives
        /// 817 more entries.
        /// </summary>
        private const int L2PROLUT_LENGTH = 17 * 17 * 17;

        /// <summary>
        /// The Zeus start (64) is 16 above this one. M0 and M1 keep the same gap of 16 between
        /// their plain and Zeus starts.
        /// </summary>
        private const ushort M2_START_ADRS = 48;
        /// <summary>
        /// 55 + M1_LENGTH 9 = 64, so the Zeus M2 block begins right where the Zeus M1 block ends.
        /// </summary>
        private const ushort M2_START_ADRS_ZEUS = 64;
        /// <summary>
        /// Nine values starting at 48 occupy 48 to 56.
        /// </summary>
        private const int M2_LENGTH = 9;

        /// <summary>
        /// 4096 is half of M1_DEFAULT_VAL and one eighth of M0_DEFAULT_VAL.
        /// </summary>
        private const ushort M2_DEFAULT_VAL = 4096;

        /// <summary>
        /// 39 + 9 = 48 = M2_START_ADRS, so M1 sits directly before M2 with no gap.
        /// </summary>
        private const ushort M1_START_ADRS = 39;
        /// <summary>
        /// Zeus M1 runs from 55 to 63, ending just before M2_START_ADRS_ZEUS.
        /// </summary>
        private const ushort M1_START_ADRS_ZEUS = 55;
        /// <summary>
        /// Same length as M2, nine values.
        /// </summary>
        private const int M1_LENGTH = 9;

        /// <summary>
        /// 8192, twice the M2 default.
        /// </summary>
        private const ushort M1_DEFAULT_VAL = 8192;

        /// <summary>
        /// 36 + M0_LENGTH 3 = 39 = M1_START_ADRS. M0, M1 and M2 therefore form one contiguous run
        /// from 36 to 56.
        /// </summary>
        private const ushort M0_START_ADRS = 36;
        /// <summary>
        /// 52 + 3 = 55 = M1_START_ADRS_ZEUS, so the Zeus blocks are also contiguous, from 52 to 72.
        /// </summary>
        private const ushort M0_START_ADRS_ZEUS = 52;
        /// <summary>
        /// Only three values, unlike the nine of M1 and M2.
        /// </summary>
        private const int M0_LENGTH = 3;

        /// <summary>
        /// 8192 * 4 = 32768. The value fits in ushort, whose maximum is 65535.
        /// </summary>
        private const ushort M0_DEFAULT_VAL = 8192 * 4;
        #endregion

        #region 変数(Gamma)
        // P1
        private const ushort P1_1_R = 11472;
        /// <summary>
        /// The P1 addresses step by 32 between R, G and B: 11472, 11504, 11536.
        /// </summary>
        private const ushort P1_1_G = 11504;
        private const ushort P1_1_B = 11536;
        /// <summary>
        /// Each P1 step starts 96 above the previous one (3 channels × 32): 11472 + 96 = 11568.
        /// </summary>
        private const ushort P1_2_R = 11568;
        private const ushort P1_2_G = 11600;
        private const ushort P1_2_B = 11632;
        private const ushort P1_3_R = 11664;
        private const ushort P1_3_G = 11696;
        private const ushort P1_3_B = 11728;
        /// <summary>
        /// Step 4 R = 11472 + 3 × 96 = 11760, following the same stride.
        /// </summary>
        private const ushort P1_4_R = 11760;
        private const ushort P1_4_G = 11792;
        private const ushort P1_4_B = 11824;
        private const ushort P1_5_R = 11856;
        private const ushort P1_5_G = 11888;
        private const ushort P1_5_B = 11920;
        private const ushort P1_6_R = 11952;
        private const ushort P1_6_G = 11984;
        private const ushort P1_6_B = 12016;
        /// <summary>
        /// Step 7 R = 11472 + 6 × 96 = 12048.
        /// </summary>
        private const ushort P1_7_R = 12048;
        private const ushort P1_7_G = 12080;
        private const ushort P1_7_B = 12112;
        private const ushort P1_8_R = 12144;
        private const ushort P1_8_G = 12176;
        private const ushort P1_8_B = 12208;
        private const ushort P1_9_R = 12240;
        private const ushort P1_9_G = 12272;
        private const ushort P1_9_B = 12304;
        /// <summary>
        /// Step 10 R = 11472 + 9 × 96 = 12336.
        /// </summary>
        private const ushort P1_10_R = 12336;
        private const ushort P1_10_G = 12368;
        private const ushort P1_10_B = 12400;
        private const ushort P1_11_R = 12432;
        private const ushort P1_11_G = 12464;
        private const ushort P1_11_B = 12496;
        private const ushort P1_12_R = 12528;
        private const ushort P1_12_G = 12560;
        private const ushort P1_12_B = 12592;
        /// <summary>
        /// Step 13 R = 11472 + 12 × 96 = 12624.
        /// </summary>
        private const ushort P1_13_R = 12624;
        private const ushort P1_13_G = 12656;
        private const ushort P1_13_B = 12688;
        private const ushort P1_14_R = 12720;
        private const ushort P1_14_G = 12752;
        private const ushort P1_14_B = 12784;
        private const ushort P1_15_R = 12816;
        private const ushort P1_15_G = 12848;
        private const ushort P1_15_B = 12880;
        /// <summary>
        /// Step 16 R = 11472 + 15 × 96 = 12912.
        /// </summary>
        private const ushort P1_16_R = 12912;
        private const ushort P1_16_G = 12944;
        /// <summary>
        /// The last P1 address, 12976, is 11472 + 16 × 96 − 32.
        /// </summary>
        private const ushort P1_16_B = 12976;
        /// <summary>
        /// Holds the same number, 12624, as P1_13_R.
        /// </summary>
        private const ushort P1_ERROR = 12624;

        // M2
        private const ushort M2_01 = 11424;
        /// <summary>
        /// The M2 addresses are consecutive words 11424 to 11439, one per step for 16 steps.
        /// </summary>
        private const ushort M2_02 = 11425;
        private const ushort M2_03 = 11426;
        private const ushort M2_04 = 11427;
        private const ushort M2_05 = 11428;
        private const ushort M2_06 = 11429;
        private const ushort M2_07 = 11430;
        private const ushort M2_08 = 11431;
        /// <summary>
        /// Ninth M2 word, 11424 + 8.
        /// </summary>
        private const ushort M2_09 = 11432;
        private const ushort M2_10 = 11433;
        private const ushort M2_11 = 11434;
        private const ushort M2_12 = 11435;
        private const ushort M2_13 = 11436;
        private const ushort M2_14 = 11437;
        private const ushort M2_15 = 11438;
        /// <summary>
        /// Last M2 word. The M2B block continues at the next address, 11440.
        /// </summary>
        private const ushort M2_16 = 11439;
        /// <summary>
        /// 11465 lies between the end of M2B (11455) and the first P1 address (11472).
        /// </summary>
        private const ushort M2_ERROR = 11465;
        // M2B
        private const ushort M2B_01 = 11440;
        /// <summary>
        /// M2B runs on from M2 as 11440 to 11455, again one word per step for 16 steps.
        /// </summary>
        private const ushort M2B_02 = 11441;
        private const ushort M2B_03 = 11442;
        private const ushort M2B_04 = 11443;
        private const ushort M2B_05 = 11444;
        private const ushort M2B_06 = 11445;
        private const ushort M2B_07 = 11446;
        private const ushort M2B_08 = 11447;
        /// <summary>
        /// Ninth M2B word, 11440 + 8.
        /// </summary>
        private const ushort M2B_09 = 11448;
        private const ushort M2B_10 = 11449;
        private const ushort M2B_11 = 11450;
        private const ushort M2B_12 = 11451;
        private const ushort M2B_13 = 11452;
        private const ushort M2B_14 = 11453;
        private const ushort M2B_15 = 11454;
        /// <summary>
        /// Last M2B word. 16 addresses remain before P1_1_R at 11472.
        /// </summary>
        private const ushort M2B_16 = 11455;

        // L2PRO
        private const ushort l2pro_1_R = 8344;
        /// <summary>
        /// The L2PRO addresses step by 39 rather than 32: 8344, 8383, 8422.
        /// </summary>
        private const ushort l2pro_1_G = 8383;
        private const ushort l2pro_1_B = 8422;
        private const ushort l2pro_2_R = 8461;
        /// <summary>
        /// Each step adds 3 × 39 = 117: 8344 + 117 = 8461.
        /// </summary>
        private const ushort l2pro_2_G = 8500;
        private const ushort l2pro_2_B = 8539;
        private const ushort l2pro_3_R = 8578;
        private const ushort l2pro_3_G = 8617;
        /// <summary>
        /// Step 3 G = 8344 + 7 × 39 = 8617.
        /// </summary>
        private const ushort l2pro_3_B = 8656;
        private const ushort l2pro_4_R = 8695;
        private const ushort l2pro_4_G = 8734;
        private const ushort l2pro_4_B = 8773;
        /// <summary>
        /// Step 5 R = 8344 + 12 × 39 = 8812.
        /// </summary>
        private const ushort l2pro_5_R = 8812;
        private const ushort l2pro_5_G = 8851;
        private const ushort l2pro_5_B = 8890;
        private const ushort l2pro_6_R = 8929;
        private const ushort l2pro_6_G = 8968;
        /// <summary>
        /// 8344 + 17 × 39 = 9007, the 18th and last L2PRO address.
        /// </summary>
        private const ushort l2pro_6_B = 9007;

        // L2IP
        private const ushort l2ip_1_R = 10288;
        /// <summary>
        /// The L2IP addresses use the same 32-word spacing as P1: 10288, 10320, 10352.
        /// </summary>
        private const ushort l2ip_1_G = 10320;
        private const ushort l2ip_1_B = 10352;
        private const ushort l2ip_2_R = 10384;
        /// <summary>
        /// Step 2 G = 10288 + 4 × 32 = 10416.
        /// </summary>
        private const ushort l2ip_2_G = 10416;
        private const ushort l2ip_2_B = 10448;
        private const ushort l2ip_3_R = 10480;
        private const ushort l2ip_3_G = 10512;
        private const ushort l2ip_3_B = 10544;
        /// <summary>
        /// Step 4 R = 10288 + 9 × 32 = 10576.
        /// </summary>
        private const ushort l2ip_4_R = 10576;
        private const ushort l2ip_4_G = 10608;
        private const ushort l2ip_4_B = 10640;
        private const ushort l2ip_5_R = 10672;
        /// <summary>
        /// Step 5 G = 10288 + 13 × 32 = 10704.
        /// </summary>
        private const ushort l2ip_5_G = 10704;
        private const ushort l2ip_5_B = 10736;
        private const ushort l2ip_6_R = 10768;
        private const ushort l2ip_6_G = 10800;
        /// <summary>
        /// 10288 + 17 × 32 = 10832, the 18th and last L2IP address.
        /// </summary>
        private const ushort l2ip_6_B = 10832;

        /// <summary>
        /// 16128 is also the raw number from which 3328 is subtracted in L2IP_B_ADRS.
        /// </summary>
        private const ushort SPIROM_FOOTER = 16128;
        #endregion

        #region 変数(Gamma) Zeus
        // P1
        private const ushort P1_1_R_ZEUS = 11472;
        /// <summary>
        /// Every Zeus P1 address, and P1_ERROR_ZEUS, has the same value as its plain P1
        /// counterpart.
        /// </summary>
        private const ushort P1_1_G_ZEUS = 11504;
        private const ushort P1_1_B_ZEUS = 11536;
        private const ushort P1_2_R_ZEUS = 11568;
        private const ushort P1_2_G_ZEUS = 11600;
        private const ushort P1_2_B_ZEUS = 11632;
        private const ushort P1_3_R_ZEUS = 11664;
        private const ushort P1_3_G_ZEUS = 11696;
        private const ushort P1_3_B_ZEUS = 11728;
        /// <summary>
        /// Same 96-per-step layout as the plain set: 11472 + 3 × 96 = 11760.
        /// </summary>
        private const ushort P1_4_R_ZEUS = 11760;
        private const ushort P1_4_G_ZEUS = 11792;
        private const ushort P1_4_B_ZEUS = 11824;
        private const ushort P1_5_R_ZEUS = 11856;
        private const ushort P1_5_G_ZEUS = 11888;
        private const ushort P1_5_B_ZEUS = 11920;
        private const ushort P1_6_R_ZEUS = 11952;
        private const ushort P1_6_G_ZEUS = 11984;
        private const ushort P1_6_B_ZEUS = 12016;
        private const ushort P1_7_R_ZEUS = 12048;
        private const ushort P1_7_G_ZEUS = 12080;
        private const ushort P1_7_B_ZEUS = 12112;
        private const ushort P1_8_R_ZEUS = 12144;
        private const ushort P1_8_G_ZEUS = 12176;
        private const ushort P1_8_B_ZEUS = 12208;
        private const ushort P1_9_R_ZEUS = 12240;
        private const ushort P1_9_G_ZEUS = 12272;
        private const ushort P1_9_B_ZEUS = 12304;
        /// <summary>
        /// 11472 + 9 × 96 = 12336, unchanged from P1_10_R.
        /// </summary>
        private const ushort P1_10_R_ZEUS = 12336;
        private const ushort P1_10_G_ZEUS = 12368;
        private const ushort P1_10_B_ZEUS = 12400;
        private const ushort P1_11_R_ZEUS = 12432;
        private const ushort P1_11_G_ZEUS = 12464;
        private const ushort P1_11_B_ZEUS = 12496;
        private const ushort P1_12_R_ZEUS = 12528;
        private const ushort P1_12_G_ZEUS = 12560;
        private const ushort P1_12_B_ZEUS = 12592;
        private const ushort P1_13_R_ZEUS = 12624;
        private const ushort P1_13_G_ZEUS = 12656;
        private const ushort P1_13_B_ZEUS = 12688;
        private const ushort P1_14_R_ZEUS = 12720;
        private const ushort P1_14_G_ZEUS = 12752;
        private const ushort P1_14_B_ZEUS = 12784;
        private const ushort P1_15_R_ZEUS = 12816;
        private const ushort P1_15_G_ZEUS = 12848;
        private const ushort P1_15_B_ZEUS = 12880;
        private const ushort P1_16_R_ZEUS = 12912;
        private const ushort P1_16_G_ZEUS = 12944;
        /// <summary>
        /// Matches P1_16_B, 12976.
        /// </summary>
        private const ushort P1_16_B_ZEUS = 12976;
        /// <summary>
        /// Equal to P1_13_R_ZEUS, as in the plain set.
        /// </summary>
        private const ushort P1_ERROR_ZEUS = 12624;

        // M2
        private const ushort M2_01_ZEUS = 11424;
        /// <summary>
        /// The Zeus M2 list has 32 consecutive words, 11424 to 11455. These cover both the plain M2
        /// and the plain M2B ranges.
        /// </summary>
        private const ushort M2_02_ZEUS = 11425;
        private const ushort M2_03_ZEUS = 11426;
        private const ushort M2_04_ZEUS = 11427;
        private const ushort M2_05_ZEUS = 11428;
        private const ushort M2_06_ZEUS = 11429;
        private const ushort M2_07_ZEUS = 11430;
        private const ushort M2_08_ZEUS = 11431;
        private const ushort M2_09_ZEUS = 11432;
        private const ushort M2_10_ZEUS = 11433;
        private const ushort M2_11_ZEUS = 11434;
        private const ushort M2_12_ZEUS = 11435;
        private const ushort M2_13_ZEUS = 11436;
        private const ushort M2_14_ZEUS = 11437;
        private const ushort M2_15_ZEUS = 11438;
        private const ushort M2_16_ZEUS = 11439;
        /// <summary>
        /// Entry 17, 11440, is the same address as the plain M2B_01.
        /// </summary>
        private const ushort M2_17_ZEUS = 11440;
        private const ushort M2_18_ZEUS = 11441;
        private const ushort M2_19_ZEUS = 11442;
        private const ushort M2_20_ZEUS = 11443;
        private const ushort M2_21_ZEUS = 11444;
        private const ushort M2_22_ZEUS = 11445;
        private const ushort M2_23_ZEUS = 11446;
        private const ushort M2_24_ZEUS = 11447;
        private const ushort M2_25_ZEUS = 11448;
        private const ushort M2_26_ZEUS = 11449;
        private const ushort M2_27_ZEUS = 11450;
        private const ushort M2_28_ZEUS = 11451;
        private const ushort M2_29_ZEUS = 11452;
        private const ushort M2_30_ZEUS = 11453;
        private const ushort M2_31_ZEUS = 11454;
        /// <summary>
        /// 11424 + 31 = 11455, the last Zeus M2 word.
        /// </summary>
        private const ushort M2_32_ZEUS = 11455;
        /// <summary>
        /// Same value as the plain M2_ERROR, 11465.
        /// </summary>
        private const ushort M2_ERROR_ZEUS = 11465;
        // M2B
        private const ushort M2B_01_ZEUS = 13104;
        /// <summary>
        /// The Zeus M2B block is moved to 13104 and holds 32 consecutive words, 13104 to 13135.
        /// </summary>
        private const ushort M2B_02_ZEUS = 13105;
        private const ushort M2B_03_ZEUS = 13106;
        private const ushort M2B_04_ZEUS = 13107;
        private const ushort M2B_05_ZEUS = 13108;
        private const ushort M2B_06_ZEUS = 13109;
        private const ushort M2B_07_ZEUS = 13110;
        private const ushort M2B_08_ZEUS = 13111;
        private const ushort M2B_09_ZEUS = 13112;
        private const ushort M2B_10_ZEUS = 13113;
        private const ushort M2B_11_ZEUS = 13114;
        private const ushort M2B_12_ZEUS = 13115;
        private const ushort M2B_13_ZEUS = 13116;
        private const ushort M2B_14_ZEUS = 13117;
        private const ushort M2B_15_ZEUS = 13118;
        private const ushort M2B_16_ZEUS = 13119;
        /// <summary>
        /// Entry 17 is 13104 + 16 = 13120.
        /// </summary>
        private const ushort M2B_17_ZEUS = 13120;
        private const ushort M2B_18_ZEUS = 13121;
        private const ushort M2B_19_ZEUS = 13122;
        private const ushort M2B_20_ZEUS = 13123;
        private const ushort M2B_21_ZEUS = 13124;
        private const ushort M2B_22_ZEUS = 13125;
        private const ushort M2B_23_ZEUS = 13126;
        private const ushort M2B_24_ZEUS = 13127;
        private const ushort M2B_25_ZEUS = 13128;
        private const ushort M2B_26_ZEUS = 13129;
        private const ushort M2B_27_ZEUS = 13130;
        private const ushort M2B_28_ZEUS = 13131;
        private const ushort M2B_29_ZEUS = 13132;
        private const ushort M2B_30_ZEUS = 13133;
        private const ushort M2B_31_ZEUS = 13134;
        /// <summary>
        /// 13104 + 31 = 13135.
        /// </summary>
        private const ushort M2B_32_ZEUS = 13135;

        // L2PRO
        private const ushort l2pro_1_R_ZEUS = 7174;
        /// <summary>
        /// The Zeus L2PRO addresses step by 78, twice the plain stride of 39: 7174, 7252, 7330.
        /// </summary>
        private const ushort l2pro_1_G_ZEUS = 7252;
        private const ushort l2pro_1_B_ZEUS = 7330;
        private const ushort l2pro_2_R_ZEUS = 7408;
        /// <summary>
        /// Each step adds 3 × 78 = 234: 7174 + 234 = 7408.
        /// </summary>
        private const ushort l2pro_2_G_ZEUS = 7486;
        private const ushort l2pro_2_B_ZEUS = 7564;
        private const ushort l2pro_3_R_ZEUS = 7642;
        private const ushort l2pro_3_G_ZEUS = 7720;
        private const ushort l2pro_3_B_ZEUS = 7798;
        /// <summary>
        /// Step 4 R = 7174 + 9 × 78 = 7876.
        /// </summary>
        private const ushort l2pro_4_R_ZEUS = 7876;
        private const ushort l2pro_4_G_ZEUS = 7954;
        private const ushort l2pro_4_B_ZEUS = 8032;
        private const ushort l2pro_5_R_ZEUS = 8110;
        private const ushort l2pro_5_G_ZEUS = 8188;
        private const ushort l2pro_5_B_ZEUS = 8266;
        /// <summary>
        /// 7174 + 15 × 78 = 8344, the same number as the plain l2pro_1_R.
        /// </summary>
        private const ushort l2pro_6_R_ZEUS = 8344;
        private const ushort l2pro_6_G_ZEUS = 8422;
        /// <summary>
        /// 7174 + 17 × 78 = 8500, the 18th and last Zeus L2PRO address.
        /// </summary>
        private const ushort l2pro_6_B_ZEUS = 8500;

        // L2IP
        private const ushort l2ip_1_R_ZEUS = 10288;
        /// <summary>
        /// The Zeus L2IP addresses are identical to the plain L2IP set, 10288 to 10832 in steps of
        /// 32.
        /// </summary>
        private const ushort l2ip_1_G_ZEUS = 10320;
        private const ushort l2ip_1_B_ZEUS = 10352;
        private const ushort l2ip_2_R_ZEUS = 10384;
        private const ushort l2ip_2_G_ZEUS = 10416;
        private const ushort l2ip_2_B_ZEUS = 10448;
        private const ushort l2ip_3_R_ZEUS = 10480;
        private const ushort l2ip_3_G_ZEUS = 10512;
        private const ushort l2ip_3_B_ZEUS = 10544;
        /// <summary>
        /// Same as l2ip_4_R, 10576.
        /// </summary>
        private const ushort l2ip_4_R_ZEUS = 10576;
        private const ushort l2ip_4_G_ZEUS = 10608;
        private const ushort l2ip_4_B_ZEUS = 10640;
        private const ushort l2ip_5_R_ZEUS = 10672;
        private const ushort l2ip_5_G_ZEUS = 10704;
        private const ushort l2ip_5_B_ZEUS = 10736;
        private const ushort l2ip_6_R_ZEUS = 10768;
        private const ushort l2ip_6_G_ZEUS = 10800;
        /// <summary>
        /// Same as l2ip_6_B, 10832.
        /// </summary>
        private const ushort l2ip_6_B_ZEUS = 10832;
        #endregion

        #region 変数(Colormatch)
        // XYZ 正規化値
        private const double Xnorm = 0.9504;
        /// <summary>
        /// With Xnorm and Znorm, these match to four decimals the CIE D65 reference white, with Y
        /// scaled to 1.
        /// </summary>
        private const double Ynorm = 1d;
        /// <summary>
        /// 1.0889 is the Z tristimulus value of that white point, rounded.
        /// </summary>
        private const double Znorm = 1.0889;
        // L2PRO MaxValue
        private const ushort L2PRO_MAX = 65535;
        // L2IP
        private const ushort L2IP_MAX = 32768;
        #endregion

        #region 変数(JPDFILEIO)
        /// <summary>
        /// A fixed header size of 128.
        /// </summary>
        private const int HEADER_LENGTH = 128;
        /// <summary>
        /// At 500, this is larger than any of the wait constants above.
        /// </summary>
        private const int DC_INITDONETIME = 500;
        #endregion

        // 成功値
        private const uint DC_SUCCESS = 1;
        // 失敗値
        private const uint DC_FAILURE = 0;
        #endregion

        #region 変数
        /// <summary>
        /// These bool fields all start as false until assigned.
        /// </summary>
        private bool okNetWork;
        private bool okModelType;
        private bool okConnectSensor;
        private bool i1pro_connect_flag;
        private bool enableInput;
        private bool ecomode;
        private bool onReonInternalPattern;
        private bool onDDAdjustPattern;
        private bool onSAXPattern;
        private bool onSensorLED;
        /// <summary>
        /// A public int with no initializer, so it starts at 0.
        /// </summary>
        public int focusForm;

        /// <summary>
        /// Byte arrays with no initializer, so they are null until created.
        /// </summary>
        private byte[] modelName;
        private byte[] authorName;
        /// <summary>
        /// Public int status value that starts at 0.
        /// </summary>
        public int status_jpdExport;
        
        /// <summary>
        /// Backing store for PJ_Type, the only field here exposed through a property.
        /// </summary>
        private ProjectorType pj_type;
        // プロジェクタの種類
        public ProjectorType PJ_Type {
            // Returns the stored value directly.
            get { return pj_type; }
            // Stores any value without checks.
            set { pj_type = value; }
        }

        // エラーコード
        public ErrorCode error_code;
        // 入力ソース
        public SourceType source_type;
        // 輝度計の種類
        public SensorType sensor_type;
        // 調整工程
        public ProcessType process_type;
        // OSD調整値
        public OSDParam adjParam;
        // OSD項目名
        public OSDName osdName;
        // 輝度計設定初期値
        public EnvSetParam envOriginParam;
        // 輝度計設定変更値
        public EnvSetParam envCalcParam;
        // 輝度計設定の取得値
        public EnvParam envParam;
        // 受信データのバイナリ値
        public byte[] rcvData;
        // 受信したバイナリのBYTE数
        public int rcvLength;
        // Network 状態
        public Network_Library.CmdProc.ErrorParam returnCode;

        /// <summary>
        /// Being static, this flag is shared by every AppControl instance, not kept per object.
        /// </summary>
        private static bool rcv_flag = false;
        /// <summary>
        /// Also static and public. It starts at 0xFF (255), not 0.
        /// </summary>
        public static int rcv_status = 0xFF;

        // タイマー
        private System.Timers.Timer timeout_timer;

        // Resource Manager
        public System.Resources.ResourceManager rm;

        /// <summary>
        /// Both AppSetingInfoFile fields are null until assigned.
        /// </summary>
        AppSetingInfoFile.AppInfo init_info;
        /// <summary>
        /// Reader and writer object for the AppInfo settings above.
        /// </summary>
        AppSetingInfoFile.AppInfoReadWrite rw_info;

        // 言語設定 true - EN, false - JA
        public int languageType;

        // F1 Help ONOFF
        public bool onFocusHelp;
        // Tab Key ONOFF
        public bool onFocusName;

        // Gamma調整 - 調整項目
        public byte gammaCalibType;
        // Gamma調整 - Gamma Correction
        public bool swGamma;
        // Gamma調整 - Gamut Correction
        public bool swColor;

        // Colormatch Value取得方法(false - Measure、true - Coefficient)
        public bool getValType;

        /// <summary>
        /// Private flag, false until set.
        /// </summary>
        private bool offsetDarkLevel;

        // Colormatch測定値
        public byte COLOR_MEASUREVAL;

        /// <summary>
        /// Both doubles start at 0.0. No unit is fixed by their declarations.
        /// </summary>
        public double screen_size;
        /// <summary>
        /// Second of the two geometry values, also 0.0 by default.
        /// </summary>
        public double viewing_distance;

        // 輝度計校正係数
        public double[] coeff_sensor;
        // Colormatch係数
        public double[] coeff_calc;

        // 環境測定方法
        public bool envMeasureType;

        // 輝度
        public double env_dark;
        // ANSIコントラスト
        public double env_bright;

        // IP ADRESS
        public string IP_adrs;
        // PORT番号
        public int portNum;
        // SENDING 試行回数
        private int TRIALNUM;
        // CONNECTION 試行回数
        private int CONNECT_TRIALNUM;
        // TimeOut秒数
        private double TIMEOUT;

        // FileBackup path
        public string backup_path;

        // 対象機器のシリアルナンバー格納用歌
        public string[] serial_number;
        // 選択中のシリアルナンバー
        public int current_num;

        public bool[] onInitCalibData;

        // ATM-Betaパラメータ使用制御フラグ
        public bool atm_flag;
        /// <summary>
        /// Public flag beside atm_flag, starting false.
        /// </summary>
        public bool st2084_flag;

        // 以下ADJBOXバックアップ退避変数群
        public string stringA;
        /// <summary>
        /// These twelve public fields hold three values of each type: string, bool, int and double.
        /// </summary>
        public string stringB;
        /// <summary>
        /// Strings start as null, not as empty text.
        /// </summary>
        public string stringC;
        /// <summary>
        /// Bool backup fields start false.
        /// </summary>
        public bool flagA;
        public bool flagB;
        public bool flagC;
        /// <summary>
        /// Int backup fields start at 0.
        /// </summary>
        public int numA;
        public int numB;
        public int numC;
        /// <summary>
        /// Double backup fields start at 0.0.
        /// </summary>
        public double numfA;
        public double numfB;
        /// <summary>
        /// Last of the backup group.
        /// </summary>
        public double numfC;
        #endregion


        #region 内部変数
        // Network制御
        private Network_Library.CmdProc.CommandMode CEDIA;
        /// <summary>
        /// The command processor object for the network link. It stays null until assigned.
        /// </summary>
        private Network_Library.CmdProc LANCtrl;
        /// <summary>
        /// A CommandParam value nested in CmdProc, used for the command to send.
        /// </summary>
        private Network_Library.CmdProc.CommandParam ctrlCmd;

        // LAアドレス
        private int la;

        // SensorCtrl
        private SensorLib ctrlSensorLib;

        // 測定値格納用変数
        // 測定結果
        private double x_val;
        /// <summary>
        /// x_val, y_val, z_val and lux_val are doubles.
        /// </summary>
        private double y_val;
        private double z_val;
        /// <summary>
        /// Lux reading, kept apart from the XYZ values.
        /// </summary>
        private double lux_val;
        /// <summary>
        /// The spectral values are a float array, unlike the double scalars beside it.
        /// </summary>
        private float[] spc_val;
        // 本体設定用値
        private SensorLib.SettingParam setting_param;

        /// <summary>
        /// Holds a SensorLib.DataType value.
        /// </summary>
        private SensorLib.DataType data_type;

        // 輝度計キャリブレーション値
        public double[] measureVal_GR;
        /// <summary>
        /// Six public arrays, three G and three C channels, each null until created.
        /// </summary>
        public double[] measureVal_GG;
        public double[] measureVal_GB;
        public double[] measureVal_CX;
        public double[] measureVal_CY;
        /// <summary>
        /// Last of the six calibration arrays.
        /// </summary>
        public double[] measureVal_CZ;

        // P1 Bank No
        public byte bankNo_P1;
        // M2 Bank No
        public byte bankNo_M2;
        // SPI-ROM M2 DATA リセットフラグ
        public bool spi_m2data_reset_flag;

        // FileCtrl
        private FileIO_Library.FileIO fileIO;

        // JPDデータ格納用変数
        public FileIO.st_parame jpd_param;

        // Curve Save
        public h_ColorProf h_colorProf;
        /// <summary>
        /// Declared on the same line pattern as h_colorProf and h_calibData.
        /// </summary>
        public h_CalibLog  h_calibLog;
        /// <summary>
        /// Third of the curve-save holders.
        /// </summary>
        public h_CalibData h_calibData;

        // Reset JPD/DATA file
        public FileIO.st_jgd_parame jgd_param;
        #endregion

        #region 内部変数(MK5)
        /// <summary>
        /// Two data words, each paired with a bool. They start as 0x0000 and false.
        /// </summary>
        private ushort c11_18_dat = 0x0000;
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool c11_18_valid = false;
        /// <summary>
        /// Second data word, also starting at 0x0000.
        /// </summary>
        private ushort c01_50_dat = 0x0000;
        /// <summary>
        /// Paired with c01_50_dat and starts false.
        /// </summary>
        private bool c01_50_valid = false;
        #endregion
    }

}
