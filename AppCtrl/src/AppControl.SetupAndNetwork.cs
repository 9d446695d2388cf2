/*
 * Holds the fixed tables this class draws on, builds the controller's initial state, and runs
 * connection setup for the LAN command link. The tables are gamma step lists, ASCII-coded command
 * and parameter bytes, colour-space primaries, colour-temperature and black-body chromaticities,
 * and spectrum-locus coordinates. The constructor loads the XML settings first, because the
 * language choice, receive timeout, address and retry counts it copies into fields drive the later
 * steps. initNetwork connects and registers the receive, error, disconnect and timeout callbacks.
 * setToCompatible then repeats the message-ID request, waiting on rcv_flag and reading rcv_status
 * and returnCode. It reconnects through initNetwork or shutDownNetwork when the link drops or
 * stays silent, and records the outcome in error_code and process_type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

//add for system
using System.Reflection;
//add for system

using Network_Library;
using AppSetingInfoFile;
using Sensor_Library;
using FileIO_Library;
using Icon_Library;
using Icon_Library.Properties;

namespace AppCtrl
{
  public partial class AppControl{
    /// <summary>
    /// 20 levels with uneven spacing: steps of 4 up to 8, steps of 8 up to 32, then steps of 16 up
    /// to 240, ending at 255 because 256 does not fit in a byte.
    /// </summary>
    public byte[] GAMMASTEP_ORIGIN =  {  0,   4,   8,  16,  24,  32,  48,  64,  80,  96,  112, 128, 144,  160, 176,  192, 208,  224, 240, 255 };
    /// <summary>
    /// 9 levels spaced 32 apart; the last step is capped at the byte maximum 255 instead of 256.
    /// </summary>
    public byte[] GAMMASTEP_09     =  {  0,  32,  64,  96, 128, 160, 192, 224, 255 };
    /// <summary>
    /// 17 levels spaced 16 apart, again ending at 255.
    /// </summary>
    public byte[] GAMMASTEP_17     =  {  0,  16,  32,  48,  64,  80,  96, 112, 128, 144, 160, 176, 192, 208,  224, 240, 255 };
    /// <summary>
    /// 33 levels spaced 8 apart (0 to 248), plus 255 as the last.
    /// </summary>
    public byte[] GAMMASTEP_33     =  {  0,   8,  16,  24,  32,  40,  48,  56,  64,  72,  80,  88,  96, 104, 112, 120, 128, 136, 144, 152, 160, 168, 176, 184, 192, 200, 208, 216, 224, 232, 240, 248, 255 };

    private double COEFF_DEFAULT = 1.0;

    // Setting of MessageID 
    private CmdProc.CommandMode COMPATIBLE = CmdProc.CommandMode.SET_MESSAGEID;

    // Command setting
    private byte[] NULL = { 0x00, 0x00, 0x00 };
    /// <summary>
    /// Each command name is stored as its ASCII bytes, one byte per character, so the trailing text
    /// shows exactly what goes on the wire.
    /// </summary>
    private byte[] SURS = { 0x53, 0x55, 0x52, 0x53 };		//"SURS"
    private byte[] PM = { 0x50, 0x4D };						//"PM"
    private byte[] PR = { 0x50, 0x52 };						//"PR"
    private byte[] CL = { 0x43, 0x4C };						//"CL"
    private byte[] GT = { 0x47, 0x54 };						//"GT"
    private byte[] CM = { 0x43, 0x4D };						//"CM"
    private byte[] LA = { 0x4C, 0x41 };						//"LA"
    private byte[] LP = { 0x4C, 0x50 };						//"LP"
    private byte[] FW = { 0x46, 0x57 };						//"FW"
    private byte[] CO = { 0x43, 0x4F };						//"CO"
    private byte[] DI = { 0x44, 0x49 };						//"DI"
    private byte[] DC = { 0x44, 0x43 };						//"DC"
    private byte[] LL = { 0x4C, 0x4C };						//"LL"
    private byte[] U1 = { 0x55, 0x31 };					//"U1"
    private byte[] U2 = { 0x55, 0x32 };					//"U2"
    private byte[] U3 = { 0x55, 0x33 };					//"U3"
    private byte[] U4 = { 0x55, 0x34 };					//"U4"
    private byte[] U5 = { 0x55, 0x35 };					//"U5"
    private byte[] U6 = { 0x55, 0x36 };					//"U6"
    private byte[] SS = { 0x53, 0x53 };					//"SS"
    private byte[] SV = { 0x53, 0x56 };					//"SV"
    private byte[] LD = { 0x4C, 0x44 };					//"LD"
    private byte[] RW = { 0x52, 0x57 };					//"RW"
    private byte[] KW = { 0x4B, 0x57 };					//"KW"
    private byte[] IF = { 0x49, 0x46 };					//"IF"
    private byte[] IS = { 0x49, 0x53 };					//"IS"
    private byte[] HR = { 0x48, 0x52 };					//"HR"
    private byte[] MC = { 0x4D, 0x43 };					//"MC"
    private byte[] MF = { 0x4D, 0x46 };					//"MF"
    private byte[] SC = { 0x53, 0x43 };						//"SC"
    /// <summary>
    /// Single ASCII digit used as an argument byte; ON_EM and OFF_EM below follow the same pattern
    /// with "1" and "0".
    /// </summary>
    private byte[] EN_SC = { 0x31 };						//"1"
    private byte[] HD = { 0x48, 0x44 };					//"HD"
    private byte[] HL = { 0x48, 0x4C };					//"HL"
    private byte[] DS = { 0x44, 0x53 };					//"DS"
    private byte[] BC = { 0x42, 0x43 };					//"BC"
    private byte[] FU = { 0x46, 0x55 };					//"FU"
    private byte[] EM = { 0x45, 0x4D };					//"EM"
    private byte[] ON_EM = { 0x31 };						//"1"
    private byte[] OFF_EM = { 0x30 };						//"0"
    private byte[] UAD = { 0x55, 0x41, 0x44 };				//"UAD"
    private byte[] UED = { 0x55, 0x45, 0x44 };				//"UED"
    private byte[] UEF = { 0x55, 0x45, 0x46 };				//"UEF"
    private byte[] ZF6 = { 0x5A, 0x46, 0x36 };				//"ZF6"
    private byte[] C01 = { 0x43, 0x30, 0x31 };				//"C01"
    private byte[] C11 = { 0x43, 0x31, 0x31 };				//"C11"
    private byte[] Z50 = { 0x5A, 0x35, 0x30 };				//"Z50"
    private byte[] ZE0 = { 0x5A, 0x45, 0x30 };				//"ZE0"
    private byte[] ZE1 = { 0x5A, 0x45, 0x31 };				//"ZE1"
    private byte[] SE1 = { 0x53, 0x45, 0x31 };				//"SE1"
    private byte[] Z3E = { 0x5A, 0x33, 0x45 };				//"Z3E"
    private byte[] CTM = { 0x43, 0x54, 0x4D };                //"CTM"
    private byte[] Z3B = { 0x5A, 0x33, 0x42 };				//"Z3B"
    private byte[] Z0A = { 0x5A, 0x30, 0x41 };				//"Z0A"
    private byte[] XHH4 = { 0x58, 0x48, 0x48, 0x34 };			//"XHH4"
    private byte[] XHK1 = { 0x58, 0x48, 0x4B, 0x31 };			//"XHK1"
    private byte[] XHK3 = { 0x58, 0x48, 0x4B, 0x33 };			//"XHK3"
    private byte[] XHK2 = { 0x58, 0x48, 0x4B, 0x32 };			//"XHK2"
    private byte[] XHP1 = { 0x58, 0x48, 0x50, 0x31 };			//"XHP1"
    private byte[] XHP2 = { 0x58, 0x48, 0x50, 0x32 };			//"XHP2"
    private byte[] XHP3 = { 0x58, 0x48, 0x50, 0x33 };			//"XHP3"
    private byte[] A0A1 = { 0x41, 0x30, 0x41, 0x31 };			//"A0A1"
    private byte[] B2A1 = { 0x42, 0x32, 0x41, 0x31 };			//"B2A1"
    private byte[] B2A2 = { 0x42, 0x32, 0x41, 0x32 };			//"B2A2"
    private byte[] B2A3 = { 0x42, 0x32, 0x41, 0x33 };			//"B2A3"
    private byte[] N = { 0x4E };						//"N"
    private byte[] Z05 = { 0x5A, 0x30, 0x35 };				//"Z05"
    private byte[] MG0 = { 0x4D, 0x47, 0x30 };				//"MG0"
    private byte[] MG1 = { 0x4D, 0x47, 0x31 };				//"MG1"
    private byte[] ZAL = { 0x5A, 0x41, 0x4C };				//"ZAL"
    private byte[] ZLS = { 0x5A, 0x4C, 0x53 };				//"ZLS"
    private byte[] Z10 = { 0x5A, 0x31, 0x30 };				//"Z10"
    private byte[] ZWI = { 0x5A, 0x57, 0x49 };				//"ZWI"
    /// <summary>
    /// Two-character ASCII hex arguments, high digit first; the run goes from 00 to 18, then
    /// continues at 1E.
    /// </summary>
    private byte[] param00 = { 0x30, 0x30 };					//"00"
    private byte[] param01 = { 0x30, 0x31 };					//"01"
    private byte[] param02 = { 0x30, 0x32 };					//"02"
    private byte[] param03 = { 0x30, 0x33 };					//"03"
    private byte[] param04 = { 0x30, 0x34 };					//"04"
    private byte[] param05 = { 0x30, 0x35 };					//"05"
    private byte[] param06 = { 0x30, 0x36 };					//"06"
    private byte[] param07 = { 0x30, 0x37 };					//"07"
    private byte[] param08 = { 0x30, 0x38 };					//"08"
    private byte[] param09 = { 0x30, 0x39 };					//"09"
    private byte[] param0A = { 0x30, 0x41 };					//"0A"
    private byte[] param0B = { 0x30, 0x42 };					//"0B"
    private byte[] param0C = { 0x30, 0x43 };					//"0C"
    private byte[] param0D = { 0x30, 0x44 };					//"0D"
    private byte[] param0E = { 0x30, 0x45 };					//"0E"
    private byte[] param0F = { 0x30, 0x46 };					//"0F"
    private byte[] param10 = { 0x31, 0x30 };					//"10"
    private byte[] param11 = { 0x31, 0x31 };					//"11"
    private byte[] param12 = { 0x31, 0x32 };					//"12"
    private byte[] param13 = { 0x31, 0x33 };					//"13"
    private byte[] param14 = { 0x31, 0x34 };					//"14"
    private byte[] param15 = { 0x31, 0x35 };					//"15"
    private byte[] param16 = { 0x31, 0x36 };					//"16"
    private byte[] param17 = { 0x31, 0x37 };					//"17"
    private byte[] param18 = { 0x31, 0x38 };					//"18"
    private byte[] param1E = { 0x31, 0x45 };					//"1E"
    private byte[] param1F = { 0x31, 0x46 };					//"1F"
    private byte[] param20 = { 0x32, 0x30 };					//"20"
    private byte[] param21 = { 0x32, 0x31 };					//"21"
    private byte[] param22 = { 0x32, 0x32 };					//"22"
    /// <summary>
    /// Single ASCII hex digits 0 to F for one-character arguments.
    /// </summary>
    private byte[] param0 = { 0x30 };						//"0"
    private byte[] param1 = { 0x31 };						//"1"
    private byte[] param2 = { 0x32 };						//"2"
    private byte[] param3 = { 0x33 };						//"3"
    private byte[] param4 = { 0x34 };						//"4"
    private byte[] param5 = { 0x35 };						//"5"
    private byte[] param6 = { 0x36 };						//"6"
    private byte[] param7 = { 0x37 };						//"7"
    private byte[] param8 = { 0x38 };						//"8"
    private byte[] param9 = { 0x39 };						//"9"
    private byte[] paramA = { 0x41 };						//"A"
    private byte[] paramB = { 0x42 };						//"B"
    private byte[] paramC = { 0x43 };						//"C"
    private byte[] paramD = { 0x44 };						//"D"
    private byte[] paramE = { 0x45 };						//"E"
    private byte[] paramF = { 0x46 };						//"F"

    /// <summary>
    /// 4096 entries, the same length as each p1 and l2ip channel table below.
    /// </summary>
    double[] targetLUT = new double[4096];
    /// <summary>
    /// One 4096-entry ushort table per colour channel, each with a backup array of the same length
    /// for holding a copy.
    /// </summary>
    public ushort[] p1Red = new ushort[4096];
    public ushort[] p1Green = new ushort[4096];
    public ushort[] p1Blue = new ushort[4096];
    public ushort[] p1Red_backup = new ushort[4096];
    public ushort[] p1Green_backup = new ushort[4096];
    public ushort[] p1Blue_backup = new ushort[4096];

    /// <summary>
    /// Same layout as the p1 tables: 4096 entries per channel, plus same-sized backups.
    /// </summary>
    public ushort[] l2ipRed = new ushort[4096];
    public ushort[] l2ipGreen = new ushort[4096];
    public ushort[] l2ipBlue = new ushort[4096];
    public ushort[] l2ipRed_backup = new ushort[4096];
    public ushort[] l2ipGreen_backup = new ushort[4096];
    public ushort[] l2ipBlue_backup = new ushort[4096];

    /// <summary>
    /// 4913 is 17 × 17 × 17, so these per-channel tables are longer than the 4096-entry ones above.
    /// </summary>
    public ushort[] l2proRed = new ushort[4913];
    public ushort[] l2proGreen = new ushort[4913];
    public ushort[] l2proBlue = new ushort[4913];
    public ushort[] l2proRed_backup = new ushort[4913];
    public ushort[] l2proGreen_backup = new ushort[4913];
    public ushort[] l2proBlue_backup = new ushort[4913];

    /// <summary>
    /// Size relations: dataM2_init holds 288 = 32 × 9 values and dataM2_result holds 36 = 4 × 9,
    /// which is four sets the size of dataM2, matching the 4 entries of bankNo_M2_result;
    /// spi_m2data_before is an 8 KiB byte buffer.
    /// </summary>
    public ushort[] dataM2 = new ushort[9];
    public ushort[] dataM2_backup = new ushort[9];
    public ushort[] dataM2_init = new ushort[288];
    public ushort[] dataM2_result = new ushort[36];
    public byte[]   bankNo_M2_result = new byte[4];
    public byte[]   spi_m2data_before = new byte[8 * 1024];
    public ushort[] dataM1 = new ushort[9];
    public ushort[] dataM0 = new ushort[3];

    /// <summary>
    /// Both logs are 3 rows by 15 columns of doubles.
    /// </summary>
    public double[,] log_before = new double[3, 15];
    public double[,] log_after = new double[3, 15];
    /// <summary>
    /// These three start at -1 until a value is stored in them.
    /// </summary>
    public int dynamic_ctrl_status_before = -1;
    public int hdr10_picturemode_before = -1;
    public int hlg_picturemode_before = -1;
    /// <summary>
    /// Fixed 128-byte buffers.
    /// </summary>
    public byte[] h_ColorProfile = new byte[128];
    public byte[] h_CalibrationLog = new byte[128];
    public byte[] h_CalibrationData = new byte[128];

    /// <summary>
    /// 31 reciprocal-temperature values in 1/K: 0 to 0.0001 in steps of 0.00001, then steps of
    /// 0.000025 up to 0.0006; entry i pairs with row i of uvt.
    /// </summary>
    double[]    rt = {		    0, 0.00001, 0.00002, 0.00003, 0.00004,
		  0.00005, 0.00006, 0.00007, 0.00008, 0.00009,
		  0.00010, 0.000125,  0.00015, 0.000175,	 0.0002,
		  0.000225,	 0.00025, 0.000275,	 0.0003, 0.000325,
		   0.00035, 0.000375,	 0.0004, 0.000425,	0.00045,
		  0.000475,	  0.0005, 0.000525,	0.00055, 0.000575,
		   0.0006};

    /// <summary>
    /// Each row is u, v and slope of an isotemperature line in the CIE 1960 uv plane, the data of
    /// the Robertson correlated-colour-temperature method. For example, row 18 pairs with rt
    /// 0.0003, about 1/0.0003 ≈ 3333 K, at u 0.24010, v 0.34308.
    /// </summary>
    double [,] uvt = { {	0.18006, 0.26352, -0.24341 },
		   {	0.18066, 0.26589, -0.25479 },
		   {	0.18133, 0.26846, -0.26876 },
		   {	0.18208, 0.27119, -0.28539 },
		   {	0.18293, 0.27407, -0.30470 },
		   {	0.18388, 0.27709, -0.32675 },
		   {	0.18494, 0.28021, -0.35156 },
		   {	0.18611, 0.28342, -0.37915 },
		   {	0.18740, 0.28668, -0.40955 },
		   {	0.18880, 0.28997, -0.44278 },
		   {	0.19032, 0.29326, -0.47888 },
		   {	0.19462, 0.30141, -0.58204 },
		   {	0.19962, 0.30921, -0.70471 },
		   {	0.20525, 0.31647, -0.84901 },
		   {	0.21142, 0.32312, -1.01820 },
		   {	0.21807, 0.32909, -1.21680 },
		   {	0.22511, 0.33439, -1.45120 },
		   {	0.23247, 0.33904, -1.72980 },
		   {	0.24010, 0.34308, -2.06370 },
		   {	0.24792, 0.34655, -2.46810 },
		   {	0.25591, 0.34951, -2.96410 },
		   {	0.26400, 0.35200, -3.58140 },
		   {	0.27218, 0.35407, -4.36330 },
		   {	0.28039, 0.35577, -5.37620 },
		   {	0.28863, 0.35714, -6.72620 },
		   {	0.29685, 0.35823, -8.59550 },
		   {	0.30505, 0.35907, -11.32400 },
		   {	0.31320, 0.35968, -15.62800 },
		   {	0.32129, 0.36011, -23.32500 },
		   {	0.32931, 0.36038, -40.77000 },
		   {	0.33724, 0.36051, -116.45000 }};

    private float ct_originX = 0.25f;
    private float ct_originY = 0.25f;

    // Color Space
    double[,] REC709 = { { 0.64, 0.33 },
		    { 0.30, 0.60 },
		    { 0.15, 0.06 },
		    { 0.3127, 0.3290 }  };

    /// <summary>
    /// Differs from REC709 in the red and green primaries and in its white point (0.314, 0.351).
    /// </summary>
    double[,] DCI = { { 0.68, 0.32 },
		    { 0.265, 0.690 },
		    { 0.15, 0.06 },
		    { 0.314, 0.351 }  };

    double[,] SRGB = { { 0.64, 0.33 },
		    { 0.30, 0.60 },
		    { 0.15, 0.06 },
		    { 0.3127, 0.3290 }  };

    /// <summary>
    /// Same as SRGB except for the green primary (0.21, 0.71).
    /// </summary>
    double[,] ADOBE = { { 0.64, 0.33 },
		    { 0.21, 0.71 },
		    { 0.15, 0.06 },
		    { 0.3127, 0.3290 }  };

   
    /// <summary>
    /// 17 input/output pairs spaced 1/16 = 0.0625 apart; each pair has equal values, and GAMMA26
    /// below holds the same numbers.
    /// </summary>
    double[,] GAMMA22 = { { 0, 0}, { 0.0625, 0.0625}, { 0.125, 0.125},
		      {0.1875, 0.1875}, { 0.25, 0.25}, {0.3125, 0.3125},
		      { 0.375, 0.375 }, { 0.4375, 0.4375}, { 0.5, 0.5},
		      {0.5625, 0.5625}, { 0.625, 0.625}, {0.6875, 0.6875},
		      { 0.75 , 0.75 }, {0.8125, 0.8125}, {0.875, 0.875 },
		      {0.9375, 0.9375 }, {1 , 1 }};

    double[,] GAMMA26 = { { 0, 0}, { 0.0625, 0.0625}, { 0.125, 0.125},
		      {0.1875, 0.1875}, { 0.25, 0.25}, {0.3125, 0.3125},
		      { 0.375, 0.375 }, { 0.4375, 0.4375}, { 0.5, 0.5},
		      {0.5625, 0.5625}, { 0.625, 0.625}, {0.6875, 0.6875},
		      { 0.75 , 0.75 }, {0.8125, 0.8125}, {0.875, 0.875 },
		      {0.9375, 0.9375 }, {1 , 1 }};

    /// <summary>
    /// Nine white-point xy rows, in the order of the trailing labels; the D65 row equals the white
    /// point of REC709 and SRGB.
    /// </summary>
    double[,] COLOR_TEMP   =   {
          {    0.4476,  0.4074 },		//DESK
          {    0.3484,  0.3516 },		//CWF
          {    0.3101,  0.3162 },		//F11
          {    0.3457,  0.3585 },		//NOON
          {    0.3324,  0.3474 },		//D55
          {    0.3127,  0.3290 },		//D65
          {    0.2990,  0.3149 },		//D75
          {    0.2831,  0.2971 },		//D93
          {    0.3333 , 0.3333 }        //Equal Energy
    };

    /// <summary>
    /// 39 rows of temperature in kelvin, x, y. The temperature step widens from 100 K (4200 to
    /// 5600) up to 2500 K (22500 to 25000), so a lookup has to search the temperature column rather
    /// than compute an index.
    /// </summary>
    private double[,] BLACK_BODY_RADIATION  = {
		{      4200.0,	0.3720,	0.3714 },
		{      4300.0,	0.3681,	0.3687 },
		{      4400.0,	0.3644,	0.3661 },
		{      4500.0,	0.3608,	0.3636 },
		{      4600.0,	0.3574,	0.3611 },
		{      4700.0,	0.3541,	0.3586 },
		{      4800.0,	0.3510,	0.3563 },
		{      4900.0,	0.3480,	0.3539 },
		{      5000.0,	0.3451,	0.3516 },
		{      5100.0,	0.3424,	0.3494 },
		{      5200.0,	0.3397,	0.3473 },
		{      5300.0,	0.3372,	0.3451 },
		{      5400.0,	0.3348,	0.3431 },
		{      5500.0,	0.3325,	0.3411 },
		{      5600.0,	0.3302,	0.3391 },
		{      5800.0,	0.3260,	0.3354 },
		{      6000.0,	0.3221,	0.3318 },
		{      6200.0,	0.3185,	0.3284 },
		{      6400.0,	0.3151,	0.3252 },
		{      6600.0,	0.3120,	0.3222 },
		{      6800.0,	0.3091,	0.3193 },
		{      7000.0,	0.3064,	0.3166 },
		{      7300.0,	0.3027,	0.3127 },
		{      7600.0,	0.2993,	0.3092 },
		{      7900.0,	0.2962,	0.3059 },
		{      8200.0,	0.2934,	0.3028 },
		{      8500.0,	0.2908,	0.3000 },
		{      9000.0,	0.2870,	0.2957 },
		{      9500.0,	0.2836,	0.2918 },
		{     10000.0,	0.2807,	0.2884 },
		{     11000.0,	0.2757,	0.2825 },
		{     12000.0,	0.2718,	0.2777 },
		{     13000.0,	0.2686,	0.2736 },
		{     14000.0,	0.2660,	0.2703 },
		{     16000.0,	0.2618,	0.2649 },
		{     18000.0,	0.2588,	0.2609 },
		{     20000.0,	0.2565,	0.2577 },
		{     22500.0,	0.2543,	0.2547 },
		{     25000.0,	0.2526,	0.2523 }  };

    /// <summary>
    /// 81 xy rows that trace the spectrum locus, from the blue-violet end near (0.174, 0.005) to
    /// the red end near (0.7347, 0.2653); the last rows barely change.
    /// </summary>
    private double[,] CIEXY  =  {
		{	0.174112257,	0.004963727	},
		{	0.174007782,	0.004980545	},
		{	0.173800844,	0.004915414	},
		{	0.173559907,	0.004923203	},
		{	0.173336886,	0.004796744	},
		{	0.173020965,	0.004775050	},
		{	0.172576551,	0.004799302	},
		{	0.172086631,	0.004832524	},
		{	0.171407434,	0.005102171	},
		{	0.170300989,	0.005788505	},
		{	0.168877521,	0.006900244	},
		{	0.166895290,	0.008555606	},
		{	0.164411756,	0.010857558	},
		{	0.161104580,	0.013793359	},
		{	0.156640933,	0.017704805	},
		{	0.150985408,	0.022740193	},
		{	0.143960396,	0.029702970	},
		{	0.135502671,	0.039879121	},
		{	0.124118477,	0.057802513	},
		{	0.109594324,	0.086842511	},
		{	0.091293507,	0.132702042	},
		{	0.068705910,	0.200723220	},
		{	0.045390735,	0.294975965	},
		{	0.023459943,	0.412703479	},
		{	0.008168028,	0.538423071	},
		{	0.003858521,	0.654823151	},
		{	0.013870246,	0.750186428	},
		{	0.038851802,	0.812016021	},
		{	0.074302424,	0.833803082	},
		{	0.114160721,	0.826206968	},
		{	0.154722061,	0.805863545	},
		{	0.192876098,	0.781629216	},
		{	0.229619673,	0.754329090	},
		{	0.265775085,	0.724323925	},
		{	0.301603799,	0.692307762	},
		{	0.337363333,	0.658848290	},
		{	0.373101544,	0.624450860	},
		{	0.408736255,	0.589606869	},
		{	0.444062464,	0.554713903	},
		{	0.478774791,	0.520202307	},
		{	0.512486367,	0.486590788	},
		{	0.544786506,	0.454434115	},
		{	0.575151311,	0.424232235	},
		{	0.602932786,	0.396496634	},
		{	0.627036600,	0.372491145	},
		{	0.648233106,	0.351394916	},
		{	0.665763576,	0.334010651	},
		{	0.680078850,	0.319747217	},
		{	0.691503973,	0.308342261	},
		{	0.700606061,	0.299300699	},
		{	0.707917792,	0.292027109	},
		{	0.714031597,	0.285928874	},
		{	0.719032942,	0.280934952	},
		{	0.723031603,	0.276948358	},
		{	0.725992318,	0.274007682	},
		{	0.728271728,	0.271728272	},
		{	0.729969013,	0.270030987	},
		{	0.731089396,	0.268910604	},
		{	0.731993300,	0.268006700	},
		{	0.732718894,	0.267281106	},
		{	0.733416967,	0.266583033	},
		{	0.734047300,	0.265952700	},
		{	0.734390165,	0.265609835	},
		{	0.734591662,	0.265408338	},
		{	0.734690710,	0.265309290	},
		{	0.734689626,	0.265310374	},
		{	0.734688440,	0.265311560	},
		{	0.734692053,	0.265307947	},
		{	0.734688189,	0.265311811	},
		{	0.734690951,	0.265309049	},
		{	0.734693878,	0.265306122	},
		{	0.734680382,	0.265319618	},
		{	0.734696050,	0.265303950	},
		{	0.734681278,	0.265318722	},
		{	0.734689365,	0.265310635	},
		{	0.734668335,	0.265331665	},
		{	0.734748011,	0.265251989	},
		{	0.734668335,	0.265331665	},
		{	0.734701097,	0.265298903	},
		{	0.734701539,	0.265298461	},
		{	0.734690265,	0.265309735	}  };

    /// <summary>
    /// Settings must be loaded first: setLanguage reads languageType, and the timeout timer reads
    /// TIMEOUT, both copied from the XML by openInitParameter.
    /// </summary>
    public AppControl(){
      //read initValue setting
        rw_info = new AppInfoReadWrite(AppCtrl.Properties.Resources.str_initPath);
        // Fills the language, network, retry, timeout and calibration fields from the settings
        // file before anything else uses them.
        openInitParameter();

        //network initialize
		okNetWork = false;
        okModelType = false;
        okConnectSensor = false;

		i1pro_connect_flag = false;

		// All three pattern flags are cleared in one chained assignment.
		onDDAdjustPattern = onReonInternalPattern = onSAXPattern = false;
        onSensorLED = false;
        ecomode = false;
        enableInput = false;

        focusForm = (int)TargetForm.Main;

		adjParam = new OSDParam();
		osdName  = new OSDName();
        envOriginParam = new EnvSetParam();
        envCalcParam = new EnvSetParam();

        source_type = SourceType.NOSIG;
        sensor_type = SensorType.NOT_SENSOR;

        //LANGUAGE
        setLanguage();

		// The command processor is created only when none exists; an existing instance is kept.
		if(LANCtrl == null) {LANCtrl = new CmdProc();}
        ctrlCmd = new CmdProc.CommandParam();

		// One-shot timer (AutoReset false) that calls offRcvFlag once after TIMEOUT milliseconds;
		// setToCompatible starts it for each attempt and stops it if it has not fired.
		timeout_timer	 = new System.Timers.Timer();
		timeout_timer.Elapsed += new System.Timers.ElapsedEventHandler(offRcvFlag);
		timeout_timer.Interval = TIMEOUT;
		timeout_timer.AutoReset = false;

        //sensor control
        if(ctrlSensorLib == null) { ctrlSensorLib = new SensorLib();}
        x_val = 0;
		y_val = 0;
		z_val = 0;
        lux_val = 0;

		// Runs after the sensor setup and readings reset.
		initMatrix();

        //file-io
        if (fileIO == null) { fileIO = new FileIO();}
        h_colorProf = new h_ColorProf(0);
        h_calibLog = new h_CalibLog(0);
        h_calibData = new h_CalibData(0);
        jpd_param = new FileIO_Library.FileIO.st_parame();
    }

//Access AppControl-member variable
    public bool OkNetWork { get { return okNetWork; } set { okNetWork = value; } }
    public bool OkModelType { get { return okModelType; } set { okModelType = value; } }
    public bool OkConnectSensor { get { return okConnectSensor; } set { okConnectSensor = value; } }
    public bool i1ProConnectFlag { get { return i1pro_connect_flag; } set { i1pro_connect_flag = value; } }
    public bool OnReonInternalPattern { get { return onReonInternalPattern; } set { onReonInternalPattern = value; } }
    public bool OnDDAdjustPattern { get { return onDDAdjustPattern; } set { onDDAdjustPattern = value; } }
    public bool OnSAXPattern { get { return onSAXPattern; } set { onSAXPattern = value; } }
    public bool OnSensorLED { get { return onSensorLED; } set { onSensorLED = value; } }
    public bool EnableInput { get { return enableInput; } set { enableInput = value; } }
    public bool Ecomode { get { return ecomode; } set { ecomode = value; } }

    public double X_val { get { return x_val; } set { x_val = value; } }
    public double Y_val { get { return y_val; } set { y_val = value; } }
    public double Z_val { get { return z_val; } set { z_val = value; } }
    public double Lux_val { get { return lux_val; } set { lux_val = value; } }

    /// <summary>
    /// Reads the XML into init_info, then copies each stored setting into its working field;
    /// saveInitParameter writes the same fields back in the other direction.
    /// </summary>
    public void openInitParameter() {
        rw_info.appInfoLoadXML(out init_info);

        languageType = init_info.languageType;
        onFocusHelp = init_info.onFocusHelp;
        onFocusName = init_info.onFocusName;
        gammaCalibType = init_info.gammaCalibType;
        swGamma = init_info.swGamma;
        swColor = init_info.swColor;
        getValType = init_info.getValType;
        offsetDarkLevel = init_info.offsetDarkLevel;
        COLOR_MEASUREVAL = init_info.colorMeasureLevel;

        screen_size = init_info.screenSize;
        viewing_distance = init_info.viewingDistance;

        envMeasureType = init_info.envMeasureType;
        env_dark = init_info.envDark;
        env_bright = init_info.envBright;
        coeff_sensor = init_info.matrixOfSensor;
        coeff_calc = init_info.matrixOfCalc;

        IP_adrs = init_info.IPAdrs;
        portNum = init_info.portNum;
        TRIALNUM = init_info.trialNum;
        CONNECT_TRIALNUM = init_info.connectTrialNum;
        TIMEOUT = init_info.timeOut;
        backup_path = init_info.backupPath;

        current_num = init_info.currentNum;

        onInitCalibData = init_info.onInitCalibData;
        serial_number = init_info.serialNum;

        stringA = init_info.strA;
        stringB = init_info.strB;
        stringC = init_info.strC;
        flagA = init_info.flagA;
        flagB = init_info.flagB;
        flagC = init_info.flagC;
        numA = init_info.numberA;
        // A stored 0 for numA is replaced by 2, so a load followed by saveInitParameter writes 2
        // back to the file.
        if(numA == 0)
        {
            numA = 2;
        }
        numB = init_info.numberB;
        numC = init_info.numberC;
        numfA = init_info.numberfA;
        numfB = init_info.numberfB;
        numfC = init_info.numberfC;

    //end
      }

      /// <summary>
      /// Copies the working fields into the init_info loaded earlier and saves the whole object.
      /// Any init_info member not copied here is written back unchanged from the load.
      /// </summary>
      public void saveInitParameter() {
         init_info.languageType = languageType;
        init_info.onFocusHelp = onFocusHelp;
        init_info.onFocusName = onFocusName;
        init_info.gammaCalibType = gammaCalibType;
        init_info.swGamma = swGamma;
        init_info.swColor = swColor;
        init_info.getValType = getValType;
        init_info.offsetDarkLevel = offsetDarkLevel;
        init_info.colorMeasureLevel = COLOR_MEASUREVAL;

        init_info.screenSize = screen_size;
        init_info.viewingDistance = viewing_distance;
    
        init_info.matrixOfSensor = coeff_sensor;
        init_info.matrixOfCalc = coeff_calc;

        init_info.envMeasureType = envMeasureType;
        init_info.envDark = env_dark;
        init_info.envBright = env_bright;

        init_info.IPAdrs = IP_adrs;
        init_info.portNum = portNum;
        init_info.trialNum = TRIALNUM;
        init_info.connectTrialNum = CONNECT_TRIALNUM;
        init_info.timeOut = TIMEOUT;
        init_info.backupPath = backup_path;

        init_info.serialNum = serial_number;
        init_info.currentNum = current_num;

        init_info.onInitCalibData = onInitCalibData;

        init_info.strA = stringA;
        init_info.strB = stringB;
        init_info.strC = stringC;
        init_info.flagA = flagA;
        init_info.flagB = flagB;
        init_info.flagC = flagC;
        init_info.numberA = numA;
        init_info.numberB = numB;
        init_info.numberC = numC;
        init_info.numberfA = numfA;
        init_info.numberfB = numfB;
        init_info.numberfC = numfC;

        rw_info.AppInfoSaveXML(init_info);
    }

//function
	public	void  setLanguage(){
		string fullName;
		// Any languageType other than the Japanese value, including unknown numbers, selects the
		// English resources.
		switch(languageType){
			case (int)LANGUAGE.eng:
				fullName = language_en;
				break;
			case (int)LANGUAGE.jpn:
				fullName = language_ja; 
				break;
			default:
				fullName = language_en;
				break;
		}
		// The resource manager is rebuilt on every call, so calling setLanguage after changing
		// languageType switches the strings used through rm.
		rm = new System.Resources.ResourceManager(fullName, System.Reflection.Assembly.GetExecutingAssembly());
	}

    /// <summary>
    /// Returns at once if okNetWork is already true. Only a CONNECTED result registers callbacks,
    /// sets the command mode and marks the link up; FAILED and any other result leave okNetWork
    /// false.
    /// </summary>
    public void initNetwork(CmdProc.CommandMode mode)
    {
        if(okNetWork){ return; }
        CmdProc.Result ret = CmdProc.Result.ERROR;

        ret = LANCtrl.Connect(IP_adrs, portNum);
        if (ret.CompareTo(CmdProc.Result.CONNECTED) == 0)
        {
            // Callbacks are registered right after the connection succeeds and before the command
            // mode is set.
            LANCtrl.SetReceiveDataCallback(new CmdProc.SendReceiveDataToApp(RecieveData));
            LANCtrl.SetErrorCallback(new CmdProc.SendErrorCodeToApp(ProcessErrorCode));
            LANCtrl.SetDisConnectCallback(new CmdProc.SendDisConnectToApp(ProcessDisConnect));
            LANCtrl.SetTimeOutCallback(new CmdProc.SendTimeOutToApp(ProcessTimeout));
            LANCtrl.SetCommandMode(mode);

            okNetWork = true;
        }
        else if (ret.CompareTo(CmdProc.Result.FAILED) == 0)
        {
            okNetWork = false;
        }// END OF if
        else
        {
            okNetWork = false;
        }// END OF if
    }

    /// <summary>
    /// Disconnects only when the link is marked up, so a repeated call does nothing.
    /// </summary>
    public void shutDownNetwork()
    {
        if (okNetWork)
        {
			LANCtrl.DisConnect();
			okNetWork = false;
        }
    }

    /// <summary>
    /// Makes up to TRIALNUM attempts to put the link into COMPATIBLE mode. Each attempt ends in
    /// success, a plain retry, a reconnect, or a process_type change followed by an early return.
    /// </summary>
    public void setToCompatible()
	{
		// Set once before the loop; if nothing changes it during an attempt, the switch below
		// falls to its default and reports NOT_RESPONSE.
		rcv_status = -1;

		for(int i=0; i<TRIALNUM; i++) {
			// The timeout timer starts before the 100 ms pause and the request, so the timeout
			// covers the whole wait.
			timeout_timer.Start();                                                              // timer start
			Thread.Sleep(100);
			setCompatible();								//Setting of MessageID

			// Polls every SN_NUM milliseconds while rcv_flag stays true; being a do-while, it
			// sleeps at least once even if the flag is already false.
			do {													//Wait the response
				Thread.Sleep(SN_NUM);
			} while(rcv_flag);

			// Stops the timer if it has not fired yet, so a late Elapsed from this attempt cannot
			// land during the next one.
			if(timeout_timer.Enabled)  { timeout_timer.Stop(); }

			if (LANCtrl.GetCommandMode() == COMPATIBLE){
				error_code = ErrorCode.SUCCESS;
			}

			else  switch(rcv_status){
				case 0:						error_code = ErrorCode.NULL;  break;
				case 1:
					if(returnCode.CompareTo(CmdProc.ErrorParam.NO_ERROR) == 0) { error_code = ErrorCode.SUCCESS; }
					else								   { error_code = ErrorCode.GET_ERRORCODE; }
					break;
				case 2:						error_code = ErrorCode.TIMEOUT; break;
				case 3:						error_code = ErrorCode.DISCONNECT; break;
				default:					error_code = ErrorCode.NOT_RESPONSE; break;
			}

			// Setting i to TRIALNUM ends the loop after this pass, since the increment then makes
			// the condition false.
			if(error_code == ErrorCode.SUCCESS)		{ i = TRIALNUM; process_type = ProcessType.DO; }
			else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)	{ }
            else if (error_code == ErrorCode.DISCONNECT)
            {
                // Tries up to CONNECT_TRIALNUM reconnects in COMMAND_CLEARING mode, waiting
                // WAIT_TIME after each, and stops at the first one that leaves okNetWork true.
                for (int j = 0; j < CONNECT_TRIALNUM; j++)
                {
                    initNetwork(CmdProc.CommandMode.COMMAND_CLEARING);
                    // 待ち時間を追加
                    Thread.Sleep(WAIT_TIME);
                    if (okNetWork) break;
                }
                if (!okNetWork)
                {
                    process_type = ProcessType.RE_BOOT;
                    return;
                }
            }
			else if(error_code == ErrorCode.NOT_RESPONSE) {
				// Closing first clears okNetWork, so the initNetwork calls below really reconnect
				// instead of returning at once.
				shutDownNetwork();
                // 待ち時間を追加
                Thread.Sleep(WAIT_TIME);
                for (int j=0; j<CONNECT_TRIALNUM; j++)
                {
                    initNetwork(CmdProc.CommandMode.COMMAND_CLEARING);
                    // 待ち時間を追加
                    Thread.Sleep(WAIT_TIME);
                    if (okNetWork) break;
                }// for
                // If no reconnect succeeded, the caller is told to reboot and no further attempts
                // are made.
                if (!okNetWork)
                {
					process_type = ProcessType.RE_BOOT;
					return;
				}// IF
			}// END OF if

			else if (error_code == ErrorCode.NULL)		{ process_type = ProcessType.CLOSE;   return; }
			else if(error_code == ErrorCode.NOT_SETCOMMAND) { process_type = ProcessType.TOP;     return; }
			else										  { process_type = ProcessType.CLOSE; return; }
		}// END OF for
	}// END OF COMMAND SET MESSAGE

  }// END OF AppControl

}// END OF File
