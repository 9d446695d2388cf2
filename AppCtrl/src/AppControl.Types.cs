/*
 * Defines the numeric codes and plain data holders that the AppControl partial class shares. The
 * enums cover calculation, command, error, screen, sensor, source and profile choices, and
 * constants rename STATUS values for two other files. The structs hold byte arrays and strings for
 * settings. Nothing here has behaviour, and every value is a compile-time number, so adding or
 * removing a member of an enum without explicit values renumbers every member after it. The
 * STATUS-derived constants follow STATUS automatically, and EnvParam field names mirror EnvCmdType
 * member names with a PM prefix.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// CIE_XY is pinned at 0 and the rest count up by one, so GAMMA26 is 8; any value kept or
        /// compared as an int shifts if a member is inserted ahead of it.
        /// </summary>
        public enum CalcType
        {
            CIE_XY = 0,
            BLACK_BODY_RADIATION,
            REC709,
            DCI,
            ADOBERGB,
            SRGB,
            COLORTEMP,
            GAMMA22,
            GAMMA26,
        }

        /// <summary>
        /// Backed by byte, so every member fits in one byte; members count up from PM = 0 in
        /// declaration order, which makes GM 79.
        /// </summary>
        public enum EnvCmdType : byte
        {
            PM,
            PR,
            CL,
            CC,
            GR,
            GG,
            GB,
            OR,
            OG,
            OB,
            CN,
            BR,
            CO,
            TI,
            RN,
            MN,
            BN,
            GT,
            GC,
            GF,
            DR,
            DG,
            DB,
            FW,
            FR,
            FG,
            FB,
            RW,
            RR,
            RG,
            RB,
            KW,
            KR,
            KG,
            KB,
            CB,
            AR,
            AO,
            AY,
            AG,
            AC,
            AB,
            AM,
            HR,
            HO,
            HY,
            HG,
            HC,
            HB,
            HM,
            SR,
            SO,
            SY,
            SG,
            SC,
            SB,
            SM,
            LR,
            LO,
            LY,
            LG,
            LC,
            LB,
            LM,
            DI,
            LA,
            LP,
            RP,
            EN,
            DY,
            ST,
            AN,
            MA,
            US,
            ME,
            LL,
            CM,
            TM,
            TL,
            GM,

            /// <summary>
            /// DUMMY_END takes 80, one past GM, which equals the number of command members declared
            /// before it.
            /// </summary>
            DUMMY_END,
        }

        /// <summary>
        /// NULL sits at -1, outside both success and failure; SUCCESS is 0 and the failure codes
        /// run from TIMEOUT = 1 to NOT_SETCOMMAND = 5.
        /// </summary>
        public enum ErrorCode
        {
            NULL = -1,
            SUCCESS = 0,
            TIMEOUT,
            DISCONNECT,
            NOT_RESPONSE,
            GET_ERRORCODE,
            NOT_SETCOMMAND,
        }

        public enum ProcessType
        {
            DO = 0,
            RE_BOOT,
            CLOSE,
            TOP,
            RETRY,
        }

        /// <summary>
        /// OTHER is 0, so an unassigned ProjectorType field or default(ProjectorType) reads as
        /// OTHER.
        /// </summary>
        public enum ProjectorType
        {
            OTHER = 0,
            X75,
            X500,
            X700,
            X550,
            X750,
            ZEUS_Z1,
            NX9,
            NX7,
            NX5,
        }

        public enum SensorType
        {
            /// <summary>
            /// NOT_SENSOR is -1 so that the real sensor values start at 0; the last member here is
            /// 7.
            /// </summary>
            NOT_SENSOR = -1,
            SPYDER3 = 0,
            SPYDER4,
            COLORMUNKI,
            I1PRO,
            CL200,
            CS1000,
            CS2000,
            SPYDER5,
        }

        public enum SourceType
        {
            /// <summary>
            /// The names after NOSIG begin with an underscore because a C# identifier cannot start
            /// with a digit; NOSIG is 0, so an unassigned SourceType reads as no signal.
            /// </summary>
            NOSIG = 0,
            _2D60Hz,
            _2D24Hz,
            _3D60Hz,
            _3D24Hz,
            _2D4K60Hz,
            _2D4K24Hz,
            _OTHER,
        }

        public enum measureType
        {
            FRONT_LUX = 0,
            BACK_XYZ,
        }

        /// <summary>
        /// Screen held in focusForm. Main is the top menu; the others are the values TopMenu sets
        /// when its icons open a screen (SelectItem reads Calibration or Environment).
        /// </summary>
        public enum TargetForm
        {
            Main = 0,
            Calibration,
            Profile,
            ImportExport,
            Environment,
            Setting,
            /// <summary>
            /// Gamma is pinned to 7, so 6 has no name; casting 6 to TargetForm yields a value that
            /// no member or switch case matches.
            /// </summary>
            Gamma = 7,
        }

        /// <summary>
        /// languageType values: the order of the language box in settingMenu.
        /// </summary>
        public enum LANGUAGE
        {
            eng = 0,
            jpn,
        }

        /// <summary>
        /// rcv_status values, as the receive callbacks set them: data (RecieveData), a return code
        /// (ProcessErrorCode), timeout, disconnect; ERROR_SETDATA is the preset before a command.
        /// </summary>
        public enum STATUS
        {
            ERROR_SETDATA = -1,
            SUCCESS = 0,
            RECEIVE,
            TIMEOUT,
            DISCONNECT,
        }

        // The same rcv_status values under the names AppControl.CalibrationData.cs uses.
        private const int NOT_DONE_YET = (int)STATUS.ERROR_SETDATA;
        /// <summary>
        /// Each constant is cast from STATUS and so tracks any change to it; NOT_RECEIVE equals
        /// STATUS.SUCCESS (0) and OK_RECEIVE equals STATUS.RECEIVE (1).
        /// </summary>
        private const int NOT_RECEIVE = (int)STATUS.SUCCESS;
        private const int OK_RECEIVE = (int)STATUS.RECEIVE;
        private const int TIMEOUT_EXEC = (int)STATUS.TIMEOUT;
        private const int DISCONNECT = (int)STATUS.DISCONNECT;

        /// <summary>
        /// The same rcv_status values under the names AppControl.P1Write.cs uses.
        /// </summary>
        public static class NCnfUranus
        {
            public const int CMD_ANS_INITIAL = (int)STATUS.ERROR_SETDATA;
            public const int CMD_ANS_OK = (int)STATUS.SUCCESS;
            /// <summary>
            /// CMD_ANS_OK is 0 and CMD_ANS_NG is 1, so the value 1 that OK_RECEIVE names reads as
            /// CMD_ANS_NG under these names; test rcv_status with the set the calling file uses.
            /// </summary>
            public const int CMD_ANS_NG = (int)STATUS.RECEIVE;
            public const int CMD_ANS_TIMEOUT = (int)STATUS.TIMEOUT;
            public const int CMD_ANS_DISCONNECT = (int)STATUS.DISCONNECT;
        }

        /// <summary>
        /// Colour index of the table writes (0 red, 1 green, 2 blue, as resultCalib's RGB loop).
        /// </summary>
        public enum PJ_Color
        {
            RED = 0,
            GREEN,
            BLUE,
        }

        /// <summary>
        /// Colour profile number 1 to 6, as profile_type is passed to the table writes.
        /// </summary>
        public enum PROFILETYPE : byte
        {
            /// <summary>
            /// Numbering starts at 1, so default(PROFILETYPE), which is 0, matches no member; the
            /// byte base keeps each value in one byte, with ZEUS_WXGA_belrevel_3D at 6.
            /// </summary>
            ZEUS_WXGA_VELROMEX = 1,
            ZEUS_WUXGA_BRIROREX,
            ZEUS_WXGA_VELROMEX_3D,
            ZEUS_WUXGA_BRIROREX_3D,
            ZEUS_WUXGA_SOLVIMEX_3D,
            ZEUS_WXGA_belrevel_3D,
        }

        /// <summary>
        /// Each field is named PM plus an EnvCmdType member, for example PMGR for GR, but no field
        /// exists for BN, CB, DI, AN, MA or US. The arrays are null in a new struct, and copying an
        /// EnvParam copies only the array references, so copies share the same bytes.
        /// </summary>
        public struct EnvParam
        {
            /****************************************************
             Main COlor Adjust Command　[Picture]
            /****************************************************/
            public byte[] PMPM;
            public byte[] PMPR;

            /****************************************************
             Main COlor Adjust Command　[Clear Scene RGB Adjust]
            /****************************************************/
            public byte[] PMCL;
            public byte[] PMCC;
            public byte[] PMGR;
            public byte[] PMGG;
            public byte[] PMGB;
            public byte[] PMOR;
            public byte[] PMOG;
            public byte[] PMOB;

            /****************************************************
             Main COlor Adjust Command　[Contrast & Brightness Adjust]
            /****************************************************/
            public byte[] PMGT;
            public byte[] PMFW;
            public byte[] PMFR;
            public byte[] PMFG;
            public byte[] PMFB;
            public byte[] PMCN;
            public byte[] PMBR;
            public byte[] PMCO;
            public byte[] PMTI;
            public byte[] PMRN;
            public byte[] PMMN;

            /****************************************************
             Main COlor Adjust Command　[Gamma & Color Gamut]
            /****************************************************/
            public byte[] PMGC;
            public byte[] PMGF;
            public byte[] PMDR;
            public byte[] PMDG;
            public byte[] PMDB;

            /****************************************************
             Main COlor Adjust Command　[Mapping]
            /****************************************************/
            public byte[] PMRW;
            public byte[] PMRR;
            public byte[] PMRG;
            public byte[] PMRB;
            public byte[] PMKW;
            public byte[] PMKR;
            public byte[] PMKG;
            public byte[] PMKB;

            /****************************************************
             Main COlor Adjust Command　[Six Vector]
            /****************************************************/
            public byte[] PMAR;
            public byte[] PMAO;
            public byte[] PMAY;
            public byte[] PMAG;
            public byte[] PMAC;
            public byte[] PMAB;
            public byte[] PMAM;
            public byte[] PMHR;
            public byte[] PMHO;
            public byte[] PMHY;
            public byte[] PMHG;
            public byte[] PMHC;
            public byte[] PMHB;
            public byte[] PMHM;
            public byte[] PMSR;
            public byte[] PMSO;
            public byte[] PMSY;
            public byte[] PMSG;
            public byte[] PMSC;
            public byte[] PMSB;
            public byte[] PMSM;
            public byte[] PMLR;
            public byte[] PMLO;
            public byte[] PMLY;
            public byte[] PMLG;
            public byte[] PMLC;
            public byte[] PMLB;
            public byte[] PMLM;

            /****************************************************
             Main COlor Adjust Command　[System]
            /****************************************************/
            public byte[] PMCM;
            public byte[] PMLA;
            public byte[] PMLP;
            public byte[] PMRP;
            public byte[] PMEN;
            public byte[] PMDY;
            public byte[] PMST;
            public byte[] PMME;

            public byte[] PMGM;
            public byte[] PMLL;

            /****************************************************
             Main COlor Adjust Command　[Color Temperature]
            /****************************************************/
            public byte[] PMTM;
            public byte[] PMTL;
        }

        /// <summary>
        /// The five arrays stay null until assigned, and a copy of the struct shares them with the
        /// original.
        /// </summary>
        public struct EnvSetParam
        {
            public byte[] pictureMode;
            public byte[] pictureTone;
            public byte[] darkLevel;
            public byte[] brightLevel;
            public byte[] color;
        }

        /// <summary>
        /// String counterparts of the first ten OSDParam fields, except lensAperture, which is an
        /// int here while OSDParam holds it as bytes.
        /// </summary>
        public struct OSDName
        {
            public string pictureMode;
            public string colorProfile;
            public string colorTemp;
            public string gamma;
            public string cmdrive;
            public int    lensAperture;
            public string lampPower;
            public string cineFilter;
            public string dynamicIris;
            public string gammaCalibResult;
        }

        public struct OSDParam
        {
            public byte[] pictureMode;
            public byte[] colorProfile;
            public byte[] colorTemp;
            public byte[] gamma;
            public byte[] cmdrive;
            public byte[] lensAperture;
            public byte[] lampPower;
            public byte[] cineFilter;
            public byte[] dynamicIris;
            public byte[] gammaCalibResult;
            /// <summary>
            /// lowLatency and ldCurrent have no field in OSDName, and ldCurrent is the only member
            /// of this struct that is not an array.
            /// </summary>
            public byte[] lowLatency;
            public int    ldCurrent;
        }
    }
}
