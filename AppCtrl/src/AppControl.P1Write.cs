/*
 * Writes one 256-byte bank of a colour lookup table to the connected device over the network, and
 * can read the bank back to compare it. Each method packs 128 sixteen-bit table entries into
 * big-endian bytes. It adds offset to a per-colour base to get the bank number, then selects that
 * bank with setSE1. When the device answers NG with one of three return codes, it sends the bytes
 * with setData. Replies are awaited by polling the shared rcv_flag and read from rcv_status,
 * returnCode, rcvData and rcvLength, so commands run strictly one after another. Results go out
 * through the shared error_code and process_type fields as well as the bool return, and a lost
 * connection triggers reconnect attempts.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using Network_Library;
using static Network_Library.CmdProc;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// P1 コンテンツ1バンク（256バイト）毎の書き込み処理
        /// </summary>
        public bool writeEachP1ToSPIROM(int color, ushort offset, bool check)
        {
            UInt16 bankNo_int;
            UInt16 w_val, output_remocon, output_matrix;
            // serialByte holds exactly one bank, 256 bytes or 128 sixteen-bit entries, and the
            // verify step reuses it unchanged for the comparison.
            Byte[] serialByte = new Byte[256];
            int bankSize_int = 256;

            UInt16 address;
            // ok_flag is the return value. It starts true, so the verify comparison can only clear
            // it, and the check at the bottom of the pass loop reads it to decide whether to stop.
            Boolean ok_flag = true;

            // setP1BankNo fills one base bank number per colour, and the later switch maps them as
            // w_val for Red, output_remocon for Green and output_matrix for Blue.
            setP1BankNo(out w_val, out output_remocon, out output_matrix);

            // If any base equals 0x3150, nothing is sent, error_code is set and process_type is TOP.
            // The method then returns false.
            if ((w_val == 0x3150) | (output_remocon == 0x3150) | (output_matrix == 0x3150))
            {
                error_code = ErrorCode.NOT_SETCOMMAND;
                ok_flag = false;
                process_type = ProcessType.TOP;
            }
            else
            {
                // Packs entries offset*128 through offset*128+127. The index (offset*256+i)/2
                // reads each entry twice, once for the even i and once for the odd i. Example:
                // with offset 1, i 0 gives (256+0)/2 = 128 and i 1 gives (256+1)/2 = 128.
                for (int i = 0; i < bankSize_int; i++)
                {
                    switch (color)
                    {
                        case 0:
                            address = p1Red[(offset * bankSize_int + i) / 2];    //Red
                            break;

                        case 1:
                            address = p1Green[(offset * bankSize_int + i) / 2]; //Green
                            break;

                        case 2:
                            address = p1Blue[(offset * bankSize_int + i) / 2];  //Blue
                            break;

                        // An unknown colour yields a bank of zero bytes here and bank number 0 in
                        // the switch below.
                        default:
                            address = 0x0000;
                            break;
                    }

                    // Even positions take the high byte and odd positions the low byte, so each
                    // entry goes out big-endian. Example: entry 0x12AB becomes 0x12 followed by
                    // 0xAB.
                    if (i % 2 == 0)
                    {
                        serialByte[i] = (Byte)((address & 0xff00) >> 8);
                    }
                    else
                    {
                        serialByte[i] = (Byte)(address & 0x00ff);
                    }
                }

                // The bank number is base plus offset, truncated to 16 bits by the cast. Colours
                // outside 0 to 2 fall to bank 0.
                switch (color)
                {
                    case 0:
                        bankNo_int = (UInt16)(w_val + offset);
                        break;
                    case 1:
                        bankNo_int = (UInt16)(output_remocon + offset);
                        break;
                    case 2:
                        bankNo_int = (UInt16)(output_matrix + offset);
                        break;

                    default:
                        bankNo_int = 0;
                        break;
                }

                // Allows up to three passes of write plus optional verify. The break at the bottom
                // ends the loop only when ok_flag is true, so a failed compare writes the same
                // bank again.
                for (int j = 0; j < 3; j++)
                {
                    // rcv_status is reset once before the attempt loop so that a status left by an
                    // earlier command is not read as this command's result.
                    rcv_status = NCnfUranus.CMD_ANS_INITIAL;
                    // Each attempt selects the bank and, on the expected NG reply, sends the data.
                    // TRIALNUM bounds the attempts, and the dispatch at the end of each attempt
                    // decides whether to retry, reconnect or return.
                    for (int i = 0; i < TRIALNUM; i++)
                    {
                        // The timer is started before the command goes out and stopped once the
                        // reply wait ends. The Enabled check skips Stop when the timer is no
                        // longer running.
                        timeout_timer.Start();

                        Thread.Sleep(WAIT_TIME_CMP);

                        // If setSE1 returns false, the bank-select command was not issued. This
                        // becomes NOT_SETCOMMAND, which ends the method with TOP.
                        if (setSE1(bankNo_int))
                        {
                            // Polls every SN_NUM milliseconds until rcv_flag is cleared. This
                            // method never clears the flag itself, so the wait lasts until other
                            // code does.
                            do
                            {
                                Thread.Sleep(SN_NUM);

                            } while (rcv_flag);

                            if (timeout_timer.Enabled) timeout_timer.Stop();

                            // A fixed 300 ms pause comes before the bank-select status is read.
                            // The data-send reply below has no such pause.
                            Thread.Sleep(300);

                            switch (rcv_status)
                            {
                                // A plain OK to the bank select maps to NULL, which the dispatch
                                // turns into CLOSE and a false return. Only the NG path carries
                                // the data.
                                case NCnfUranus.CMD_ANS_OK:

                                    error_code = ErrorCode.NULL;
                                    break;

                                // An NG reply whose returnCode is InvalidData, RangeError or
                                // Undetermined is the state in which the bank bytes are sent. Any
                                // other code becomes GET_ERRORCODE.
                                case NCnfUranus.CMD_ANS_NG:
                                    if ((returnCode.CompareTo(ErrorParam.InvalidData) == 0) | (returnCode.CompareTo(ErrorParam.RangeError) == 0) | (returnCode.CompareTo(ErrorParam.Undetermined) == 0))
                                    {
                                        timeout_timer.Start();

                                        Thread.Sleep(WAIT_TIME_CMP);

                                        // The outcome of sending the 256 bytes is taken from
                                        // rcv_status once the wait below has ended.
                                        setData(serialByte, 256);

                                        do
                                        {
                                            Thread.Sleep(SN_NUM);

                                        } while (rcv_flag);

                                        if (timeout_timer.Enabled) timeout_timer.Stop();

                                        switch (rcv_status)
                                        {
                                            case NCnfUranus.CMD_ANS_OK:

                                                error_code = ErrorCode.NULL;
                                                break;

                                            case NCnfUranus.CMD_ANS_NG:

                                                // For the data reply, NG with RangeError or
                                                // Undetermined counts as SUCCESS, and this is the
                                                // only place the write phase sets SUCCESS. An OK
                                                // reply maps to NULL, as it does for the select
                                                // step.
                                                if ((returnCode.CompareTo(ErrorParam.RangeError) == 0) | (returnCode.CompareTo(ErrorParam.Undetermined) == 0))
                                                {
                                                    error_code = ErrorCode.SUCCESS;
                                                }
                                                else
                                                {
                                                    error_code = ErrorCode.GET_ERRORCODE;
                                                }
                                                break;

                                            case NCnfUranus.CMD_ANS_TIMEOUT:
                                                error_code = ErrorCode.TIMEOUT;
                                                break;

                                            case NCnfUranus.CMD_ANS_DISCONNECT:
                                                error_code = ErrorCode.DISCONNECT;
                                                break;

                                            default:

                                                error_code = ErrorCode.NOT_RESPONSE;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        error_code = ErrorCode.GET_ERRORCODE;
                                    }
                                    break;

                                case NCnfUranus.CMD_ANS_TIMEOUT:

                                    error_code = ErrorCode.TIMEOUT;
                                    break;

                                case NCnfUranus.CMD_ANS_DISCONNECT:

                                    error_code = ErrorCode.DISCONNECT;
                                    break;

                                default:

                                    error_code = ErrorCode.NOT_RESPONSE;
                                    break;

                            }
                        }
                        else
                        {
                            // The timer was started for this attempt, so it is stopped before
                            // NOT_SETCOMMAND is recorded.
                            if (timeout_timer.Enabled) timeout_timer.Stop();

                            error_code = ErrorCode.NOT_SETCOMMAND;

                        }

                        // SUCCESS means the write was accepted. Setting i to TRIALNUM ends the
                        // attempt loop after this pass of checks.
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            i = TRIALNUM;
                            process_type = ProcessType.DO;

                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)
                        {
                            // GET_ERRORCODE retries until the last attempt, then returns false
                            // with TOP. Example: with TRIALNUM 3, failures at i 0 and i 1 are
                            // retried, and a failure at i 2 returns.
                            if (i == TRIALNUM - 1)
                            {
                                process_type = ProcessType.TOP;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.TIMEOUT)
                        {
                            // TIMEOUT follows the same rule: retry, and return false with TOP only
                            // on the last attempt.
                            if (i == TRIALNUM - 1)
                            {
                                process_type = ProcessType.TOP;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            // Calls initNetwork up to CONNECT_TRIALNUM times, WAIT_TIME apart,
                            // stopping once okNetWork is set. If the connection never comes back,
                            // the method returns false with RE_BOOT. Otherwise the next attempt
                            // sends the same bank again, and if this was the last attempt the
                            // check after the loop returns TOP.
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {

                                initNetwork(CommandMode.NET);

                                Thread.Sleep(WAIT_TIME);

                                if (okNetWork) break;
                            }

                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }

                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            
                            // A missing or unrecognised reply first shuts the network down and
                            // waits WAIT_TIME, then reconnects the same way as for DISCONNECT.
                            shutDownNetwork();

                            Thread.Sleep(WAIT_TIME);

                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {

                                initNetwork(CommandMode.NET);

                                Thread.Sleep(WAIT_TIME);

                                if (okNetWork) break;
                            }

                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }

                        }
                        else if (error_code == ErrorCode.NULL)
                        {
                            // NULL comes from an OK reply where an NG reply was needed, and it
                            // ends the method with CLOSE.
                            process_type = ProcessType.CLOSE;
                            return false;

                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                        else
                        {
                            // Any other error_code also ends the method with CLOSE.
                            process_type = ProcessType.CLOSE;
                            return false;
                        }

                    }   
                    
                    // A write that no attempt completed ends the method with TOP.
                    if (error_code != ErrorCode.SUCCESS)
                    {
                        process_type = ProcessType.TOP;
                        return false;
                    }
                    // FLASHROM内容確認
                    if (check)
                    {
                        // The verify step reads the bank back with getSE1, using the same bank
                        // number, timer and polling as the write.
                        rcv_status = NCnfUranus.CMD_ANS_INITIAL;
                        for (int k = 0; k < TRIALNUM; k++)
                        {
                            timeout_timer.Start();

                            Thread.Sleep(WAIT_TIME_CMP);

                            if (getSE1(bankNo_int))
                            {
                                do
                                {
                                    Thread.Sleep(SN_NUM);

                                } while (rcv_flag);

                                if (timeout_timer.Enabled) timeout_timer.Stop();
                                Thread.Sleep(300);

                                switch (rcv_status)
                                {
                                    case NCnfUranus.CMD_ANS_OK:

                                        // Copies rcvLength bytes of the reply out of rcvData
                                        // before comparing them.
                                        Byte[] buf = new Byte[rcvLength];

                                        for (int l = 0; l < rcvLength; l++)
                                        {
                                            buf[l] = rcvData[l];
                                        }

                                        // The byte compare runs only for a 256-byte reply. One
                                        // mismatch makes ok_flag false, and the && keeps it false
                                        // for the rest of the bank.
                                        if (rcvLength == 256)
                                        {
                                            for (int l = 0; l < 256; l++)
                                            {

                                                if (buf[l] == serialByte[l] && (ok_flag == true))
                                                {
                                                    ok_flag = true;
                                                }

                                                else
                                                {
                                                    ok_flag = false;
                                                }


                                            }


                                        }

                                        // SUCCESS here only means a reply arrived. Whether the
                                        // bytes matched is held in ok_flag.
                                        error_code = ErrorCode.SUCCESS;
                                        break;

                                    case NCnfUranus.CMD_ANS_NG:

                                        error_code = ErrorCode.GET_ERRORCODE;
                                        break;

                                    case NCnfUranus.CMD_ANS_TIMEOUT:

                                        error_code = ErrorCode.TIMEOUT;
                                        break;

                                    case NCnfUranus.CMD_ANS_DISCONNECT:

                                        error_code = ErrorCode.DISCONNECT;
                                        break;

                                    default:

                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;

                                }

                            }
                            else
                            {
                                if (timeout_timer.Enabled) timeout_timer.Stop();

                                error_code = ErrorCode.NOT_SETCOMMAND;
                            }

                            // A read that got a reply ends the verify attempts. GET_ERRORCODE and
                            // TIMEOUT take no action, so the next read attempt follows, and the
                            // connection cases reconnect as in the write phase.
                            if (error_code == ErrorCode.SUCCESS)
                            {
                                k = TRIALNUM;
                                process_type = ProcessType.DO;

                            }
                            else if (error_code == ErrorCode.GET_ERRORCODE)
                            {

                            }
                            else if (error_code == ErrorCode.TIMEOUT)
                            {
                                
                            }
                            else if (error_code == ErrorCode.DISCONNECT)
                            {
                                // This is the same reconnect as in the write phase: up to
                                // CONNECT_TRIALNUM tries, then RE_BOOT and false if none succeeds.
                                for (int l = 0; l < CONNECT_TRIALNUM; l++)
                                {
                                    initNetwork(CommandMode.NET);

                                    Thread.Sleep(WAIT_TIME);

                                    if (okNetWork) break;
                                }

                                if (okNetWork == false)
                                {
                                    process_type = ProcessType.RE_BOOT;
                                    return false;
                                }

                            }
                            else if (error_code == ErrorCode.NOT_RESPONSE)
                            {

                                // A missing reply during verify shuts the network down, waits
                                // WAIT_TIME and then reconnects.
                                shutDownNetwork();

                                Thread.Sleep(WAIT_TIME);

                                for (int l = 0; l < CONNECT_TRIALNUM; l++)
                                {

                                    initNetwork(CommandMode.NET);

                                    Thread.Sleep(WAIT_TIME);

                                    if (okNetWork) break;
                                }

                                if (okNetWork == false)
                                {
                                    process_type = ProcessType.RE_BOOT;
                                    return false;
                                }

                            }
                            else if (error_code == ErrorCode.NULL)
                            {
                                // NULL, NOT_SETCOMMAND and any other code end the method the same
                                // way they do in the write phase.
                                process_type = ProcessType.CLOSE;
                                return false;

                            }
                            else if (error_code == ErrorCode.NOT_SETCOMMAND)
                            {
                                process_type = ProcessType.TOP;
                                return false;
                            }
                            else
                            {
                                process_type = ProcessType.CLOSE;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Without verify, the pass counts as good and the loop ends after a single
                        // write.
                        ok_flag = true;
                    }

                    // A false ok_flag after verify starts another write pass, up to three in all.
                    // After the third, false is returned with process_type as the last step left
                    // it.
                    if(ok_flag) break;


                }
             
            }
            
            // Returns false on the 0x3150 path or after three passes whose read-back differed.
            // Returns true when a pass wrote the bank and the read-back did not clear ok_flag.
            return ok_flag;
        }

        /// <summary>
        /// Write Data to SPIFlashROM for L2 Profile(Please use only for Color)
        /// </summary>
        public bool writeEachL2ProToSPIROM(int color, ushort offset, bool check,byte profile_type)
        {
            // For the four ProjectorType values checked, the whole job is handed to
            // writeEachL2ProToSPIROM_ZEUS. Every other type uses the fixed bank bases below.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                return writeEachL2ProToSPIROM_ZEUS(color, offset, check, profile_type);
            }

            UInt16 bankNo_int;
            UInt16 w_val, output_remocon, output_matrix;
            Byte[] serialByte = new Byte[256];
            int bankSize_int = 256;

            UInt16 address;
            Boolean ok_flag = true;

            // profile_type 1 to 6 chooses one set of three bases, and any other value falls back
            // to the set for profile 1. Each base is 0x27 above the one before it (0x2098, 0x20bf,
            // 0x20e6, 0x210d and so on). One colour's banks therefore stay clear of the next base
            // only while offset is below 0x27.
            switch (profile_type)
            {
                case 1:
                    w_val = (UInt16)0x2098;
                    output_remocon = (UInt16)0x20bf;
                    output_matrix = (UInt16)0x20e6;
                    break;
                case 2:
                    w_val = (UInt16)0x210d;
                    output_remocon = (UInt16)0x2134;
                    output_matrix = (UInt16)0x215b;
                    break;
                case 3:
                    w_val = (UInt16)0x2182;
                    output_remocon = (UInt16)0x21a9;
                    output_matrix = (UInt16)0x21d0;
                    break;
                case 4:
                    w_val = (UInt16)0x21f7;
                    output_remocon = (UInt16)0x221e;
                    output_matrix = (UInt16)0x2245;
                    break;
                case 5:
                    w_val = (UInt16)0x226c;
                    output_remocon = (UInt16)0x2293;
                    output_matrix = (UInt16)0x22ba;
                    break;
                case 6:
                    w_val = (UInt16)0x22e1;
                    output_remocon = (UInt16)0x2308;
                    output_matrix = (UInt16)0x232f;
                    break;
                default:
                    w_val = (UInt16)0x2098;
                    output_remocon = (UInt16)0x20bf;
                    output_matrix = (UInt16)0x20e6;
                    break;
            }

            // Uses the same big-endian packing as the P1 writer. Indexes at or past
            // L2PROLUT_LENGTH produce zero bytes instead of reading the table. Example: offset 2
            // and i 5 read index (512+5)/2 = 258 only if 258 is below the length.
            for (int i = 0; i < bankSize_int; i++)
            {
                switch (color)
                {
                    case 0:
                        if ((offset * bankSize_int + i) / 2 < L2PROLUT_LENGTH)
                        {
                            address = l2proRed[(offset * bankSize_int + i) / 2];    // Red
                        }
                        else
                        {
                            address = 0x0000;
                        }
                        break;

                    case 1:
                        if ((offset * bankSize_int + i) / 2 < L2PROLUT_LENGTH)
                        {
                            address = l2proGreen[(offset * bankSize_int + i) / 2];  // Green
                        }
                        else
                        {
                            address = 0x0000;
                        }
                        break;

                    case 2:
                        if ((offset * bankSize_int + i) / 2 < L2PROLUT_LENGTH)
                        {
                            address = l2proBlue[(offset * bankSize_int + i) / 2];   // Blue
                        }
                        else
                        {
                            address = 0x0000;
                        }
                        break;

                    default:
                        address = 0x0000;
                        break;
                }

                if (i % 2 == 0)
                {
                    serialByte[i] = (Byte)((address & 0xff00) >> 8);
                }
                else
                {
                    serialByte[i] = (Byte)(address & 0x00ff);
                }

            }

     
            // The bank number is the chosen base plus offset. Example: profile 2, Green, offset 3
            // gives 0x2134 + 3 = 0x2137.
            switch (color)
            {
                case 0:
                    bankNo_int = (UInt16)(w_val + offset);
                    break;
                case 1:
                    bankNo_int = (UInt16)(output_remocon + offset);
                    break;
                case 2:
                    bankNo_int = (UInt16)(output_matrix + offset);
                    break;

                default:
                    bankNo_int = 0;
                    break;
            }

            // From here on, the write, retry, reconnect and verify steps match the P1 writer: up
            // to three passes, stopping once a pass leaves ok_flag true.
            for(int j = 0;j<3;j++)
            {
                // The status is reset before the attempts so that an old reply is not taken as the
                // answer to this bank select.
                rcv_status = NCnfUranus.CMD_ANS_INITIAL;
                for (int i = 0; i < TRIALNUM; i++)
                {
                    
                    timeout_timer.Start();

                    Thread.Sleep(WAIT_TIME_CMP);


                    // A false return from setSE1 leads to NOT_SETCOMMAND and a return with TOP,
                    // with no retry.
                    if (setSE1(bankNo_int))
                    {
                        do
                        {
                            Thread.Sleep(SN_NUM);

                        } while (rcv_flag);

                        if (timeout_timer.Enabled) timeout_timer.Stop();

                        // The same fixed 300 ms pause is applied before the select status is read.
                        Thread.Sleep(300);

                        switch (rcv_status)
                        {
                            case NCnfUranus.CMD_ANS_OK:

                                error_code = ErrorCode.NULL;
                                break;

                            case NCnfUranus.CMD_ANS_NG:
                                // Only NG with InvalidData, RangeError or Undetermined leads to
                                // sending the bytes. Other codes are GET_ERRORCODE and are
                                // retried.
                                if ((returnCode.CompareTo(ErrorParam.InvalidData) == 0) | (returnCode.CompareTo(ErrorParam.RangeError) == 0) | (returnCode.CompareTo(ErrorParam.Undetermined) == 0))
                                {
                                    timeout_timer.Start();

                                    Thread.Sleep(WAIT_TIME_CMP);

                                    setData(serialByte, 256);

                                    do
                                    {
                                        Thread.Sleep(SN_NUM);

                                    } while (rcv_flag);

                                    if (timeout_timer.Enabled) timeout_timer.Stop();

                                    switch (rcv_status)
                                    {
                                        case NCnfUranus.CMD_ANS_OK:

                                            error_code = ErrorCode.NULL;
                                            break;

                                        case NCnfUranus.CMD_ANS_NG:

                                            // NG with RangeError or Undetermined after the data
                                            // send is the success case for the write.
                                            if ((returnCode.CompareTo(ErrorParam.RangeError) == 0) | (returnCode.CompareTo(ErrorParam.Undetermined) == 0))
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = ErrorCode.GET_ERRORCODE;
                                            }
                                            break;

                                        case NCnfUranus.CMD_ANS_TIMEOUT:
                                            error_code = ErrorCode.TIMEOUT;
                                            break;

                                        case NCnfUranus.CMD_ANS_DISCONNECT:
                                            error_code = ErrorCode.DISCONNECT;
                                            break;

                                        default:

                                            error_code = ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                }
                                else
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;

                            case NCnfUranus.CMD_ANS_TIMEOUT:

                                error_code = ErrorCode.TIMEOUT;
                                break;

                            case NCnfUranus.CMD_ANS_DISCONNECT:

                                error_code = ErrorCode.DISCONNECT;
                                break;

                            default:

                                error_code = ErrorCode.NOT_RESPONSE;
                                break;

                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled) timeout_timer.Stop();

                        error_code = ErrorCode.NOT_SETCOMMAND;

                    }

                    // SUCCESS ends the attempt loop by pushing i to TRIALNUM and sets DO.
                    if (error_code == ErrorCode.SUCCESS)
                    {
                        i = TRIALNUM;
                        process_type = ProcessType.DO;

                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE and TIMEOUT give up only on the last attempt.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // After a disconnect, up to CONNECT_TRIALNUM reconnects are tried. If none
                        // succeeds, the method returns RE_BOOT, and otherwise the next attempt
                        // follows.
                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {

                            initNetwork(CommandMode.NET);

                            Thread.Sleep(WAIT_TIME);

                            if (okNetWork) break;
                        }

                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {

                        // A missing reply shuts the network down before reconnecting.
                        shutDownNetwork();

                        Thread.Sleep(WAIT_TIME);

                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {

                            initNetwork(CommandMode.NET);

                            Thread.Sleep(WAIT_TIME);

                            if (okNetWork) break;
                        }

                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        // An OK reply, recorded as NULL, ends the method with CLOSE.
                        process_type = ProcessType.CLOSE;
                        return false;

                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = ProcessType.TOP;
                        return false;
                    }
                    else
                    {

                        // Any other code also closes.
                        process_type = ProcessType.CLOSE;
                        return false;
                    }
                    

                }

                // A write that no attempt completed ends the method with TOP.
                if (error_code != ErrorCode.SUCCESS)
                {
                    process_type = ProcessType.TOP;
                    return false;
                }
                // FLASHROM内容確認
                if (check)
                {
                    // The read-back uses getSE1 on the same bank number.
                    rcv_status = NCnfUranus.CMD_ANS_INITIAL;
                    for (int k = 0; k < TRIALNUM; k++)
                    {
                        timeout_timer.Start();

                        Thread.Sleep(WAIT_TIME_CMP);

                        if (getSE1(bankNo_int))
                        {
                            do
                            {
                                Thread.Sleep(SN_NUM);

                            } while (rcv_flag);

                            if (timeout_timer.Enabled) timeout_timer.Stop();
                            Thread.Sleep(300);

                            switch (rcv_status)
                            {
                                case NCnfUranus.CMD_ANS_OK:

                                    // The reply bytes are copied out of the shared rcvData before
                                    // comparing.
                                    Byte[] buf = new Byte[rcvLength];

                                    for (int l = 0; l < rcvLength; l++)
                                    {
                                        
                                        buf[l] = rcvData[l];
                                     
                                    }

                                    // Only a 256-byte reply is compared. The first differing byte
                                    // clears ok_flag for the rest of the bank.
                                    if (rcvLength == 256)
                                    {
                                        for (int l = 0; l < 256; l++)
                                        {
                                            if (buf[l] == serialByte[l] && (ok_flag == true))
                                            {
                                                ok_flag = true;
                                            }
                                            else
                                            {
                                                
                                                ok_flag = false;
                                            }
                                        }
                                    }
                                    // This marks only that the read got a reply. The match result
                                    // is in ok_flag.
                                    error_code = ErrorCode.SUCCESS;
                                    break;

                                case NCnfUranus.CMD_ANS_NG:

                                    error_code = ErrorCode.GET_ERRORCODE;
                                    break;

                                case NCnfUranus.CMD_ANS_TIMEOUT:

                                    error_code = ErrorCode.TIMEOUT;
                                    break;

                                case NCnfUranus.CMD_ANS_DISCONNECT:

                                    error_code = ErrorCode.DISCONNECT;
                                    break;

                                default:

                                    error_code = ErrorCode.NOT_RESPONSE;
                                    break;

                            }

                        }
                        else
                        {
                            if (timeout_timer.Enabled) timeout_timer.Stop();

                            error_code = ErrorCode.NOT_SETCOMMAND;

                        }

                        // A read with a reply stops the verify attempts. GET_ERRORCODE and TIMEOUT
                        // simply move on to the next attempt.
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            k = TRIALNUM;
                            process_type = ProcessType.DO;

                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)
                        {

                        }
                        else if (error_code == ErrorCode.TIMEOUT)
                        {
                            
                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            // The reconnect loop for DISCONNECT during verify returns RE_BOOT if
                            // the network never comes back.
                            for (int l = 0; l < CONNECT_TRIALNUM; l++)
                            {
                                initNetwork(CommandMode.NET);

                                Thread.Sleep(WAIT_TIME);

                                if (okNetWork) break;
                            }

                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }

                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {

                            // NOT_RESPONSE during verify shuts the network down first, then
                            // reconnects.
                            shutDownNetwork();

                            Thread.Sleep(WAIT_TIME);

                            for (int l = 0; l < CONNECT_TRIALNUM; l++)
                            {

                                initNetwork(CommandMode.NET);

                                Thread.Sleep(WAIT_TIME);

                                if (okNetWork) break;
                            }

                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }

                        }
                        else if (error_code == ErrorCode.NULL)
                        {
                            // NULL, NOT_SETCOMMAND and other codes end the verify with CLOSE, TOP
                            // and CLOSE respectively.
                            process_type = ProcessType.CLOSE;
                            return false;

                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE;
                            return false;
                        }
                    }
                }
                else
                {
                    // Without verify, a completed write is taken as good.
                    ok_flag = true;
                }

                // A mismatch starts another write pass. After three passes the false ok_flag is
                // returned.
                if (ok_flag) break;


            }

            // Returns true only after a completed write whose read-back, if one was requested, did
            // not clear ok_flag.
            return ok_flag;

        }
    }
}
