/*
 * Sends control commands to a connected device over the LAN control object and waits for each
 * reply. Each public operation switches the control mode where needed, starts `timeout_timer`,
 * calls a private builder that fills the shared `ctrlCmd` and sets `rcv_flag`, then polls until
 * `rcv_flag` is false again. It then reads the shared `rcv_status`, `returnCode`, `rcvData` and
 * `rcvLength` fields. The reply is mapped to an `ErrorCode`, which decides whether to retry,
 * reconnect, or stop and record the next `process_type`. The header structs build fixed-size
 * byte-array records whose text fields come from the application resources.
 */
namespace AppCtrl
{
    using AppSetingInfoFile;
    using FileIO_Library;
    using Network_Library;
    using Sensor_Library;
    using System;
    using System.Drawing.Imaging;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    public partial class AppControl
    {
        
        /// <summary>
        /// Table of two-byte code arrays; `PM` is always placed in `ctrlCmd.cmd`, while the others
        /// (for example `CM`) are candidates for `ctrlCmd.param1`.
        /// </summary>
        private class CmdParam_PM
        {
            // Fields
            public static byte[] PM = new byte[] { 80, 0x4d };
            public static byte[] AN = new byte[] { 0x41, 0x4e };
            public static byte[] DI = new byte[] { 0x44, 0x49 };
            public static byte[] PR = new byte[] { 80, 0x52 };
            public static byte[] CL = new byte[] { 0x43, 0x4c };
            public static byte[] CC = new byte[] { 0x43, 0x43 };
            public static byte[] GR = new byte[] { 0x47, 0x52 };
            public static byte[] GG = new byte[] { 0x47, 0x47 };
            public static byte[] GB = new byte[] { 0x47, 0x42 };
            public static byte[] OR = new byte[] { 0x4f, 0x52 };
            public static byte[] OG = new byte[] { 0x4f, 0x47 };
            public static byte[] OB = new byte[] { 0x4f, 0x42 };
            public static byte[] GT = new byte[] { 0x47, 0x54 };
            public static byte[] FW = new byte[] { 70, 0x57 };
            public static byte[] FR = new byte[] { 0x46, 0x52 };
            public static byte[] FG = new byte[] { 0x46, 0x47 };
            public static byte[] FB = new byte[] { 0x46, 0x42 };
            public static byte[] CN = new byte[] { 0x43, 0x4e };
            public static byte[] BR = new byte[] { 0x42, 0x52 };
            public static byte[] CO = new byte[] { 0x43, 0x4f };
            public static byte[] TI = new byte[] { 0x54, 0x49 };
            public static byte[] RN = new byte[] { 0x52, 0x4e };
            public static byte[] MN = new byte[] { 0x4d, 0x4e };
            public static byte[] BN = new byte[] { 0x42, 0x4e };
            public static byte[] GC = new byte[] { 0x47, 0x43 };
            public static byte[] GF = new byte[] { 0x47, 70 };
            public static byte[] DR = new byte[] { 0x44, 0x52 };
            public static byte[] DG = new byte[] { 0x44, 0x47 };
            public static byte[] DB = new byte[] { 0x44, 0x42 };
            public static byte[] RW = new byte[] { 0x52, 0x57 };
            public static byte[] RR = new byte[] { 0x52, 0x52 };
            public static byte[] RG = new byte[] { 0x52, 0x47 };
            public static byte[] RB = new byte[] { 0x52, 0x42 };
            public static byte[] KW = new byte[] { 0x4b, 0x57 };
            public static byte[] KR = new byte[] { 0x4b, 0x52 };
            public static byte[] KG = new byte[] { 0x4b, 0x47 };
            public static byte[] KB = new byte[] { 0x4b, 0x42 };
            public static byte[] CB = new byte[] { 0x43, 0x42 };
            public static byte[] AR = new byte[] { 0x41, 0x52 };
            public static byte[] AO = new byte[] { 0x41, 0x4f };
            public static byte[] AY = new byte[] { 0x41, 0x59 };
            public static byte[] AG = new byte[] { 0x41, 0x47 };
            public static byte[] AC = new byte[] { 0x41, 0x43 };
            public static byte[] AB = new byte[] { 0x41, 0x42 };
            public static byte[] AM = new byte[] { 0x41, 0x4d };
            public static byte[] HR = new byte[] { 0x48, 0x52 };
            public static byte[] HO = new byte[] { 0x48, 0x4f };
            public static byte[] HY = new byte[] { 0x48, 0x59 };
            public static byte[] HG = new byte[] { 0x48, 0x47 };
            public static byte[] HC = new byte[] { 0x48, 0x43 };
            public static byte[] HB = new byte[] { 0x48, 0x42 };
            public static byte[] HM = new byte[] { 0x48, 0x4d };
            public static byte[] SR = new byte[] { 0x53, 0x52 };
            public static byte[] SO = new byte[] { 0x53, 0x4f };
            public static byte[] SY = new byte[] { 0x53, 0x59 };
            public static byte[] SG = new byte[] { 0x53, 0x47 };
            public static byte[] SC = new byte[] { 0x53, 0x43 };
            public static byte[] SB = new byte[] { 0x53, 0x42 };
            public static byte[] SM = new byte[] { 0x53, 0x4d };
            public static byte[] LR = new byte[] { 0x4c, 0x52 };
            public static byte[] LO = new byte[] { 0x4c, 0x4f };
            public static byte[] LY = new byte[] { 0x4c, 0x59 };
            public static byte[] LG = new byte[] { 0x4c, 0x47 };
            public static byte[] LC = new byte[] { 0x4c, 0x43 };
            public static byte[] LB = new byte[] { 0x4c, 0x42 };
            public static byte[] LM = new byte[] { 0x4c, 0x4d };
            public static byte[] CM = new byte[] { 0x43, 0x4d };
            public static byte[] LA = new byte[] { 0x4c, 0x41 };
            public static byte[] LP = new byte[] { 0x4c, 80 };
            public static byte[] MA = new byte[] { 0x4d, 0x41 };
            public static byte[] US = new byte[] { 0x55, 0x53 };
            public static byte[] RP = new byte[] { 0x52, 80 };
            public static byte[] EN = new byte[] { 0x45, 0x4e };
            public static byte[] DY = new byte[] { 0x44, 0x59 };
            public static byte[] ST = new byte[] { 0x53, 0x54 };
            public static byte[] ME = new byte[] { 0x4d, 0x45 };
            public static byte[] GM = new byte[] { 0x47, 0x4d };
            public static byte[] LL = new byte[] { 0x4c, 0x4c };
            public static byte[] TM = new byte[] { 0x54, 0x4d };
            public static byte[] TL = new byte[] { 0x54, 0x4c };
        }

        /// <summary>
        /// Byte-array record for a color profile header; the date fields are two bytes each, and
        /// the text fields are filled from resource strings in the constructor.
        /// </summary>
        public struct h_ColorProf
        {
            public byte[] year;
            public byte[] month;
            public byte[] day;
            public byte[] author;
            public byte[] model_name;
            public byte[] profile_name;
            public byte[] major_ver;
            public byte[] minor_ver;
            public byte[] filter_type;
            public byte[] description;
            /// <summary>
            /// The int argument only selects this constructor; a struct constructor must assign
            /// every field, so each array is created here.
            /// </summary>
            public h_ColorProf(int i)
            {
                // The resource strings are converted with ASCII encoding, so any non-ASCII
                // character becomes a replacement byte rather than a multi-byte sequence.
                byte[] bytes = Encoding.ASCII.GetBytes(global::AppCtrl.Properties.Resources.str_maker);
                byte[] modelName = Encoding.ASCII.GetBytes(global::AppCtrl.Properties.Resources.str_model_name);
                byte[] profileName = Encoding.ASCII.GetBytes(global::AppCtrl.Properties.Resources.str_profile_name);
                this.year = new byte[2];
                this.month = new byte[2];
                this.day = new byte[2];
                this.author = new byte[AUTHOR_LENGTH];
                // `author`, `model_name` and `profile_name` end up as the encoded resource bytes,
                // so their lengths follow the resource text, not `AUTHOR_LENGTH`, `NAME_LENGTH` or
                // `SN_NUM`.
                this.author = bytes;
                this.model_name = new byte[NAME_LENGTH];
                this.model_name = modelName;
                this.profile_name = new byte[SN_NUM];
                this.profile_name = profileName;
                // Version fields are fixed two-byte values set at construction and not derived
                // from any input.
                this.major_ver = new byte[] { 0x30, 0x31 };
                this.minor_ver = new byte[] { 0x30, 0x30 };
                this.filter_type = new byte[1];
                // The description is a zero-filled 42-byte buffer (0x2a), and `filter_type` a
                // single zero byte.
                this.description = new byte[0x2a];
            }
        }

        /// <summary>
        /// Byte-array record for a calibration log header: two-byte date parts, the resource model
        /// name, an 8-byte serial number and one-byte bank, gamma step and color level fields.
        /// </summary>
        public struct h_CalibLog
        {
            public byte[] year;
            public byte[] month;
            public byte[] day;
            public byte[] model_name;
            public byte[] serial_num;
            public byte[] m2_bank;
            public byte[] p1_bank;
            public byte[] gamma_step;
            public byte[] color_level;
            public h_CalibLog(int i)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(global::AppCtrl.Properties.Resources.str_model_name);
                this.year = new byte[2];
                this.month = new byte[2];
                this.day = new byte[2];
                this.model_name = new byte[NAME_LENGTH];
                // As in `h_ColorProf`, the final `model_name` is the ASCII bytes of the resource
                // string, so its length matches that string.
                this.model_name = bytes;
                this.serial_num = new byte[8];
                this.m2_bank = new byte[1];
                this.p1_bank = new byte[1];
                this.gamma_step = new byte[1];
                this.color_level = new byte[1];
            }
        }

        /// <summary>
        /// Byte-array record for calibration data: it has the same date, model and serial layout as
        /// `h_CalibLog`, plus a 4-byte `m2_bank_flag` in place of the gamma and color fields.
        /// </summary>
        public struct h_CalibData
        {
            public byte[] year;
            public byte[] month;
            public byte[] day;
            public byte[] model_name;
            public byte[] serial_num;
            public byte[] m2_bank;
            public byte[] p1_bank;
            public byte[] m2_bank_flag;
            public h_CalibData(int i)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(global::AppCtrl.Properties.Resources.str_model_name);
                this.year = new byte[2];
                this.month = new byte[2];
                this.day = new byte[2];
                this.model_name = new byte[NAME_LENGTH];
                this.model_name = bytes;
                this.serial_num = new byte[8];
                this.m2_bank = new byte[1];
                this.p1_bank = new byte[1];
                this.m2_bank_flag = new byte[4];
            }
        }

        /// <summary>
        /// Sends the low-latency setting through `setLL` and retries up to `TRIALNUM` times; the
        /// outcome is left in `error_code` and `process_type`, not returned.
        /// </summary>
        public void setLowLatencyStatus( int status ) {
            // `rcv_status` is set to -1 once before the loop, so a reply that never updates it
            // falls to the default branch as `NOT_RESPONSE`.
            rcv_status = -1;
            for ( int trial=0 ; trial<TRIALNUM ; trial++ ) {
                // The timer is started before sending so that a slow reply can be cut off while
                // the loop below waits.
                timeout_timer.Start();
                Thread.Sleep( 100 );
                // `setLL` returning false means no command was sent; this becomes `NOT_SETCOMMAND`
                // and ends the operation with `process_type` `TOP`.
                bool setSuccess = setLL( status );
                if ( setSuccess ) {
                    // Busy-wait for the reply: the builder sets `rcv_flag` true after sending, and
                    // this loop sleeps `SN_NUM` milliseconds per pass until the flag is false.
                    do {
                        Thread.Sleep( SN_NUM );
                    }while( rcv_flag );

                    // The timer is stopped only if it is still running, since it may already have
                    // stopped by the time the reply arrives.
                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }

                    // For a set command, status 1 with `returnCode` `PAR_NON` is the only success;
                    // status 0 is mapped to `NULL`, which closes the process.
                    switch( rcv_status ) {
                    case 0:
                        error_code = ErrorCode.NULL;
                        break;
                    case 1:
                        if( returnCode == CmdProc.ErrorParam.PAR_NON ) {
                            error_code = ErrorCode.SUCCESS;
                        } else {
                            error_code = ErrorCode.GET_ERRORCODE;
                        }
                        break;
                    case 2:
                        error_code = ErrorCode.TIMEOUT;
                        break;
                    case 3:
                        error_code = ErrorCode.DISCONNECT;
                        break;
                    default:
                        error_code = ErrorCode.NOT_RESPONSE;
                        break;
                    }
                }else {
                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                // Setting `trial` to `TRIALNUM` makes the loop condition false after the
                // increment, so success ends the retries and sets `process_type` to `DO`.
                if ( error_code == ErrorCode.SUCCESS ) {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }else if ( error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT ) {
                    continue;
                }else if ( error_code == ErrorCode.DISCONNECT ) {
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.CEDIA );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    // If no reconnect attempt set `okNetWork`, the operation gives up with
                    // `process_type` `RE_BOOT`.
                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }else if (error_code == ErrorCode.NOT_RESPONSE) {
                    shutDownNetwork();
                    Thread.Sleep( WAIT_TIME );
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.CEDIA );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }else if ( error_code == ErrorCode.NULL ) {
                    process_type = ProcessType.CLOSE;
                    return;
                }else if ( error_code == ErrorCode.NOT_SETCOMMAND ) {
                    process_type = ProcessType.TOP;
                    return;
                }else {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds and sends a set command with `PM` as the command and `CM` as the parameter, but
        /// only when the LAN control is in CEDIA mode; otherwise it sends nothing and returns
        /// false.
        /// </summary>
        private bool setCMD( int status ) {
            if( LANCtrl.GetCommandMode() == CEDIA ) {
                byte[] cmd = CmdParam_PM.CM;
                byte[] sTmp = {};
                // The status is formatted as uppercase hex with at least one digit; for example,
                // 10 becomes "A" and 26 becomes "1A", and these characters are sent as ASCII
                // bytes.
                String str = string.Format( "{0,0:X1}", status);
                sTmp = Encoding.ASCII.GetBytes( str );

                ctrlCmd.cmd = CmdParam_PM.PM;
                ctrlCmd.param1 = cmd;
                ctrlCmd.param2 = sTmp;
                // `b_set` true with zero transmit times and zero receive length marks a set that
                // expects only an acknowledgement, not data.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.CEDIA;

                // `ParamNum` is set before `SendCommand` so the LAN control counts one parameter
                // for this command.
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand( ctrlCmd );

                // Raising `rcv_flag` after the send is what the caller's wait loop depends on; on
                // the non-CEDIA path the flag is cleared so no caller waits forever.
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Reads a status value using `getPM(0x04)` and returns it as an integer through `status`,
        /// after the same retry and reconnect handling as `setLowLatencyStatus`.
        /// </summary>
        public void getCMDStatus( out int status ) {
            // The result stays 0 unless a reply with status 0 is received, so every failure path
            // reports 0.
            int tmpStatus = 0;

            // 制御モードをCEDIAモードに切り替え
            setToCEDIA();

            rcv_status = -1;
            for ( int trial=0 ; trial<TRIALNUM ; trial++ ) {
                timeout_timer.Start();
                Thread.Sleep( 100 );
                // Unlike the set operations, the wait before sending here is a fixed 100 ms rather
                // than `WAIT_TIME_CMP`.
                bool setSuccess = getPM( 0x04 );
                if ( setSuccess ) {
                    do {
                        Thread.Sleep( SN_NUM );
                    }while( rcv_flag );

                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }

                    switch( rcv_status ) {
                    case 0:
                        // Status 0 on a get means data arrived; the first `rcvLength` bytes of the
                        // shared `rcvData` buffer are copied out before they can be overwritten.
                        byte [] tmpData = new byte [rcvLength];

                        for (int i=0; i<rcvLength; i++) {
                            tmpData[i] = rcvData[i];
                        }

                        String tmpString = Encoding.ASCII.GetString( tmpData );
                        int num;
                        // The reply text is parsed as hex without a prefix, so "1A" gives 26; text
                        // that does not parse gives 0 but is still counted as `SUCCESS`.
                        bool read_flag = Int32.TryParse( tmpString, System.Globalization.NumberStyles.AllowHexSpecifier, null, out num );
                        if( read_flag == false ) {
                            num = 0;
                        }
                        tmpStatus = num;
                        error_code = ErrorCode.SUCCESS;
                        break;
                    case 1:
                        error_code = ErrorCode.GET_ERRORCODE;
                        break;
                    case 2:
                        error_code = ErrorCode.TIMEOUT;
                        break;
                    case 3:
                        error_code = ErrorCode.DISCONNECT;
                        break;
                    default:
                        error_code = ErrorCode.NOT_RESPONSE;
                        break;
                    }
                }else {
                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if ( error_code == ErrorCode.SUCCESS ) {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }else if ( error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT ) {
                    continue;
                }else if ( error_code == ErrorCode.DISCONNECT ) {
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.CEDIA );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    // Failure paths in this method use `break` rather than `return`, so `status`
                    // below is still assigned on every exit.
                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if (error_code == ErrorCode.NOT_RESPONSE) {
                    shutDownNetwork();
                    Thread.Sleep( WAIT_TIME );
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.CEDIA );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if ( error_code == ErrorCode.NULL ) {
                    process_type = ProcessType.CLOSE;
                    break;
                }else if ( error_code == ErrorCode.NOT_SETCOMMAND ) {
                    process_type = ProcessType.TOP;
                    break;
                }else {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // The out parameter is assigned only here, after the loop, so it always holds the last
            // parsed value or 0.
            status = tmpStatus;
        }

        /// <summary>
        /// Sends a status value through `setCMD` with the standard retry handling; it differs from
        /// the others in that its reconnect attempts use LAN mode instead of CEDIA.
        /// </summary>
        public void setCMDStatus( int status ) {
            // 制御モードをCEDIAモードに切り替え
            setToCEDIA();

            rcv_status = -1;
            for ( int trial=0 ; trial<TRIALNUM ; trial++ ) {
                timeout_timer.Start();
                // Set commands wait `WAIT_TIME_CMP` before each send, while get commands wait 100
                // ms.
                Thread.Sleep( WAIT_TIME_CMP );
                bool setSuccess = setCMD( status );
                if ( setSuccess ) {
                    do {
                        Thread.Sleep( SN_NUM );
                    }while( rcv_flag );

                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }

                    switch( rcv_status ) {
                    case 0:
                        error_code = ErrorCode.NULL;
                        break;
                    case 1:
                        if( returnCode == CmdProc.ErrorParam.PAR_NON ) {
                            error_code = ErrorCode.SUCCESS;
                        } else {
                            error_code = ErrorCode.GET_ERRORCODE;
                        }
                        break;
                    case 2:
                        error_code = ErrorCode.TIMEOUT;
                        break;
                    case 3:
                        error_code = ErrorCode.DISCONNECT;
                        break;
                    default:
                        error_code = ErrorCode.NOT_RESPONSE;
                        break;
                    }
                }else {
                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if ( error_code == ErrorCode.SUCCESS ) {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }else if ( error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT ) {
                    continue;
                }else if ( error_code == ErrorCode.DISCONNECT ) {
                    // Reconnection here re-initialises the network in LAN mode, even though
                    // `setToCEDIA` was called at the start of the method.
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.LAN );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if (error_code == ErrorCode.NOT_RESPONSE) {
                    shutDownNetwork();
                    Thread.Sleep( WAIT_TIME );
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.LAN );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if ( error_code == ErrorCode.NULL ) {
                    process_type = ProcessType.CLOSE;
                    break;
                }else if ( error_code == ErrorCode.NOT_SETCOMMAND ) {
                    process_type = ProcessType.TOP;
                    break;
                }else {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
        }

        /// <summary>
        /// Sends a get command whose parameter is chosen by index from `U1` to `U6` (0 to 5) and
        /// expects `SN_NUM` bytes back; the command is sent only in CEDIA mode.
        /// </summary>
        private bool getPMUx( int no ) {
            if( LANCtrl.GetCommandMode() == CEDIA ) {
                byte[] cmd;
                switch( no ) {
                case 0:
                    cmd = U1;
                    break;
                case 1:
                    cmd = U2;
                    break;
                case 2:
                    cmd = U3;
                    break;
                case 3:
                    cmd = U4;
                    break;
                case 4:
                    cmd = U5;
                    break;
                case 5:
                    cmd = U6;
                    break;
                // An index outside 0 to 5 falls back to `U1`, so out-of-range values read the
                // first slot rather than failing.
                default:
                    cmd = U1;
                    break;
                }

                // A get sends no parameter data, so `param2` is null.
                byte[] sTmp = null;

                ctrlCmd.cmd = CmdParam_PM.PM;
                ctrlCmd.param1 = cmd;
                ctrlCmd.param2 = sTmp;
                // `b_set` false with one transmit and `SN_NUM` receive length asks the device to
                // return a block of `SN_NUM` bytes.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0x01;
                ctrlCmd.receive_data_length = SN_NUM;
                ctrlCmd.timeout = CmdProc.TimeOutType.CEDIA;

                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand( ctrlCmd );

                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Uses the same index-to-parameter mapping as `getPMUx`, but marks the command as a set;
        /// the name bytes themselves are sent afterwards by `setData` in `setPMAdjustName`.
        /// </summary>
        private bool setPMUx( int no, byte[] name ) {
            if( LANCtrl.GetCommandMode() == CEDIA ) {
                byte[] cmd;
                switch( no ) {
                case 0:
                    cmd = U1;
                    break;
                case 1:
                    cmd = U2;
                    break;
                case 2:
                    cmd = U3;
                    break;
                case 3:
                    cmd = U4;
                    break;
                case 4:
                    cmd = U5;
                    break;
                case 5:
                    cmd = U6;
                    break;
                default:
                    cmd = U1;
                    break;
                }
                byte[] sTmp = null;

                ctrlCmd.cmd = CmdParam_PM.PM;
                ctrlCmd.param1 = cmd;
                ctrlCmd.param2 = sTmp;
                // The rest of the fields match the get form, so only `b_set` distinguishes this
                // request from `getPMUx`.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0x01;
                ctrlCmd.receive_data_length = SN_NUM;
                ctrlCmd.timeout = CmdProc.TimeOutType.CEDIA;

                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand( ctrlCmd );

                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Reads the adjustment name for slot `no` into `name`; if no read succeeds, the caller
        /// gets the default ten-byte value built below.
        /// </summary>
        public void getPMAdjustName( int no, out byte[] name ) {
            name = new byte[] {0x55, 0x73, 0x65, 0x72, 0x31, 0x20, 0x20, 0x20, 0x20, 0x20};
            // The fifth byte of the default name is offset by the slot index; for example, `no` =
            // 2 adds 2 to that byte, so each slot gets a distinct default.
            name[4] += (byte)no;

            // 制御モードをCEDIAモードに切り替え
            setToCEDIA();

            rcv_status = -1;
            for ( int trial=0 ; trial<TRIALNUM ; trial++ ) {
                timeout_timer.Start();
                Thread.Sleep( 100 );
                // `getPMUx` maps indexes outside 0 to 5 to the first slot, but the default name
                // above has still been offset by the raw `no`.
                bool setSuccess = getPMUx( no );
                if ( setSuccess ) {
                    do {
                        Thread.Sleep( SN_NUM );
                    }while( rcv_flag );

                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }

                    switch( rcv_status ) {
                    case 0:
                        // On success the default is replaced by a copy of the received bytes, so
                        // the returned length follows `rcvLength` rather than staying at ten.
                        byte [] tmpData = new byte [rcvLength];

                        for (int i=0; i<rcvLength; i++) {
                            tmpData[i] = rcvData[i];
                        }
                        name = tmpData;

                        error_code = ErrorCode.SUCCESS;
                        break;
                    case 1:
                        error_code = ErrorCode.GET_ERRORCODE;
                        break;
                    case 2:
                        error_code = ErrorCode.TIMEOUT;
                        break;
                    case 3:
                        error_code = ErrorCode.DISCONNECT;
                        break;
                    default:
                        error_code = ErrorCode.NOT_RESPONSE;
                        break;
                    }
                }else {
                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if ( error_code == ErrorCode.SUCCESS ) {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }else if ( error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT ) {
                    continue;
                }else if ( error_code == ErrorCode.DISCONNECT ) {
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.CEDIA );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if (error_code == ErrorCode.NOT_RESPONSE) {
                    shutDownNetwork();
                    Thread.Sleep( WAIT_TIME );
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.CEDIA );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if ( error_code == ErrorCode.NULL ) {
                    process_type = ProcessType.CLOSE;
                    break;
                }else if ( error_code == ErrorCode.NOT_SETCOMMAND ) {
                    process_type = ProcessType.TOP;
                    break;
                }else {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes an adjustment name in two steps: it first sends the set command for the slot,
        /// then, if the device accepts it, sends the name bytes with `setData` and waits for a
        /// second reply.
        /// </summary>
        public void setPMAdjustName( int no, byte[] name ) {
            // A null name, or one whose length is not exactly `SN_NUM`, is ignored silently, with
            // no communication and no change to `error_code` or `process_type`.
            if ( name == null || name.Length != SN_NUM ) {
                return;
            }
            // 制御モードをCEDIAモードに切り替え
            setToCEDIA();

            rcv_status = -1;
            for ( int trial=0 ; trial<TRIALNUM ; trial++ ) {
                timeout_timer.Start();
                Thread.Sleep( WAIT_TIME_CMP );
                bool setSuccess = setPMUx( no, name );
                if ( setSuccess ) {
                    do {
                        Thread.Sleep( SN_NUM );
                    }while( rcv_flag );

                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }

                    switch( rcv_status ) {
                    // Status 0 at either step means the device sent data instead of an
                    // acknowledgement; this becomes `NULL` and closes the process.
                    case 0:
                        error_code = ErrorCode.NULL;
                        break;
                    case 1:
                        // The first step is accepted with `PAR_NON`, `PAR_ONANO` or `PAR_ON`, a
                        // wider set than the single `PAR_NON` accepted by `setCMDStatus`.
                        if( returnCode == CmdProc.ErrorParam.PAR_NON || returnCode == CmdProc.ErrorParam.PAR_ONANO || returnCode == CmdProc.ErrorParam.PAR_ON ) {
                            // The timer was stopped after the first reply, so it is restarted to
                            // cover the data transfer separately.
                            timeout_timer.Start();
                            // The name bytes go out only after the command step is accepted, and
                            // the following wait again relies on `rcv_flag` to signal the second
                            // reply.
                            setData( name, name.Length );

                            do {
                                Thread.Sleep( SN_NUM );
                            }while( rcv_flag );

                            if ( timeout_timer.Enabled ) {
                                timeout_timer.Stop();
                            }

                            switch( rcv_status ) {
                            case 0:
                                error_code = ErrorCode.NULL;
                                break;
                            case 1:
                                // The second reply is judged by the same three accepted return
                                // codes, and only then is the whole write a `SUCCESS`.
                                if( returnCode == CmdProc.ErrorParam.PAR_NON || returnCode == CmdProc.ErrorParam.PAR_ONANO || returnCode == CmdProc.ErrorParam.PAR_ON ) {
                                    error_code = ErrorCode.SUCCESS;
                                } else {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case 2:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3:
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                            }
                        } else {
                            // A rejected first step counts as `GET_ERRORCODE` and is retried from
                            // the start, including resending the set command.
                            error_code = ErrorCode.GET_ERRORCODE;
                        }
                        break;
                    case 2:
                        error_code = ErrorCode.TIMEOUT;
                        break;
                    case 3:
                        error_code = ErrorCode.DISCONNECT;
                        break;
                    default:
                        error_code = ErrorCode.NOT_RESPONSE;
                        break;
                    }
                }else {
                    if ( timeout_timer.Enabled ) {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                // The outcome handling matches `setCMDStatus`: retry on device error or timeout,
                // reconnect in LAN mode on disconnect or no response, and stop otherwise.
                if ( error_code == ErrorCode.SUCCESS ) {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }else if ( error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT ) {
                    continue;
                }else if ( error_code == ErrorCode.DISCONNECT ) {
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.LAN );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if (error_code == ErrorCode.NOT_RESPONSE) {
                    shutDownNetwork();
                    Thread.Sleep( WAIT_TIME );
                    for ( int x=0 ; x<CONNECT_TRIALNUM ; x++ ) {
                        initNetwork( CmdProc.CommandMode.LAN );
                        Thread.Sleep( WAIT_TIME );
                        if ( okNetWork ) {
                            break;
                        }
                    }

                    if ( !okNetWork ) {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }else if ( error_code == ErrorCode.NULL ) {
                    process_type = ProcessType.CLOSE;
                    break;
                }else if ( error_code == ErrorCode.NOT_SETCOMMAND ) {
                    process_type = ProcessType.TOP;
                    break;
                }else {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
        }

    }
}
