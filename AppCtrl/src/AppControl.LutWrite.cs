/*
 * Reads matrix offset values from the device and writes colour lookup-table blocks to it, one
 * address per exchange. Each exchange follows the same pattern: start timeout_timer, pause
 * WAIT_TIME_CMP, send a command (getC01 for reads; setC11 then setData for writes), spin on
 * rcv_flag until it is cleared, then turn rcv_status and returnCode into an ErrorCode. That
 * ErrorCode drives a retry loop of up to TRIALNUM attempts and reconnects through initNetwork when
 * the link drops. It also sets process_type to DO, TOP, CLOSE or RE_BOOT, which tells the caller
 * how the sequence ended. Read results go into the dataM arrays, and written data comes from the
 * l2pro, l2ip and p1 colour arrays and their _backup copies.
 */
using System;
using System.Threading;

namespace AppCtrl
{
    public partial class AppControl
    {
        //SAXのIPマトリクスオフセット値のリードアウト
        public void readMatrixFromSAX_ZEUS(int type, bool backup)
        {
            // setToCompatible runs first, and the read goes ahead only if process_type is still DO
            // afterwards. setToCEDIA is called only when the address loop finishes without an
            // early return, so every early return below leaves that step undone.
            setToCompatible();
            // If process_type is anything but DO here, nothing is read, no dataM array is touched
            // and setToCEDIA is not called.
            if (process_type != ProcessType.DO)
            {
                return;
            }
            // sendN_Comp is sent once before the address loop, not once per address.
            Program.mainCtrl.sendN_Comp();

            bool isSend;
            ushort addrCnt, getRet;
            int addrNum;
            int count, trial;
            byte[] return_data;
            string declnum;
            bool dret;
            int try_cnt;

            // addrNum is the number of consecutive 16-bit registers to read: 3 for type 0, and 9
            // for type 1, type 2 and any other type value. The target array must hold at least
            // that many elements, because each result is stored at index count.
            switch (type)
            {
                case 0: //PRO
                    addrNum = 3; // C034,C035,C036  
                    break;
                case 1: //IP
                    addrNum = 9; // C037 - C03F
                    break;
                case 2: //TUNE
                    addrNum = 9; // C040 - C048
                    break;
                default:
                    addrNum = 9; // C040 - C048
                    break;
            }

            // The address is the type's base plus the loop index; for example, type 1 with count 4
            // gives 0x0037 + 4 = 0x003B. Unknown type values read the same addresses as type 2.
            for (count = 0; count < addrNum; count++)
            {
                switch (type)
                {
                    case 0: //PRO
                        addrCnt = (ushort)(0x0034 + count); // C034,C035,C036  
                        break;
                    case 1: //IP
                        addrCnt = (ushort)(0x0037 + count); // C037 - C03F
                        break;
                    case 2: //TUNE
                        addrCnt = (ushort)(0x0040 + count); // C040 - C048
                        break;
                    default:
                        addrCnt = (ushort)(0x0040 + count); // C040 - C048
                        break;
                }
                // Reset once per address, before the retries rather than before each trial.
                rcv_status = -1;
                // Each address gets up to TRIALNUM attempts. A success forces the counter to
                // TRIALNUM, so the loop ends early and the next address starts.
                for (trial = 0; trial < TRIALNUM; trial++)
                {
                    // The timer starts before the pause and the request, so its interval covers
                    // both the send and the wait for a reply. It is stopped on both the sent and
                    // the not-sent paths.
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);
                    // A false return means the request could not be issued; the wait is skipped
                    // and the attempt becomes NOT_SETCOMMAND.
                    isSend = getC01(addrCnt);
                    if (isSend)
                    {
                        // Polls in SN_NUM steps while rcv_flag is true. Nothing in this method
                        // clears rcv_flag, so the loop ends only when other code does. The
                        // do-while body always runs at least once, so there is always at least one
                        // SN_NUM pause.
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        switch (rcv_status)
                        {
                            // Status 0 is the only case that yields data: the first rcvLength
                            // bytes of rcvData are the reply text.
                            case 0:
                                // Copies exactly rcvLength bytes into a fresh array, so the decode
                                // sees only this reply and not whatever else the shared receive
                                // buffer holds past that length.
                                return_data = new byte[rcvLength];
                                for (int cnt = 0; cnt < rcvLength; cnt++)
                                {
                                    return_data[cnt] = rcvData[cnt];
                                }
                                // The reply is ASCII hex text. AllowHexSpecifier accepts bare hex
                                // digits with no 0x prefix, so "01A4" gives 0x01A4, which is 420.
                                declnum = System.Text.Encoding.ASCII.GetString(return_data);
                                dret = UInt16.TryParse(declnum,
                                                      System.Globalization.NumberStyles.AllowHexSpecifier, null, out getRet);
                                // Empty text, non-hex text or a value above 0xFFFF makes TryParse
                                // fail. The slot then gets 0 and the attempt still counts as
                                // SUCCESS, so no retry happens.
                                if(!dret)
                                {
                                    getRet = 0x0000;
                                }
                                // Type 0 fills dataM0 and type 1 fills dataM1. Only type 2 honours
                                // backup, choosing dataM2_backup over dataM2; any other type value
                                // writes dataM2 even when backup is true.
                                switch (type)
                                {
                                    case 0: //PRO
                                        dataM0[count] = getRet;
                                        break;
                                    case 1: //IP
                                        dataM1[count] = getRet;
                                        break;
                                    case 2: //TUNE
                                        if (backup)
                                        {
                                            dataM2_backup[count] = getRet;
                                        }
                                        else
                                        {
                                            dataM2[count] = getRet;
                                        }
                                        break;
                                    default:
                                        dataM2[count] = getRet;
                                        break;
                                }
                                error_code = ErrorCode.SUCCESS;
                                break;
                            // Statuses 1, 2 and 3 map to GET_ERRORCODE, TIMEOUT and DISCONNECT.
                            // Anything else, including a -1 left untouched during the wait,
                            // becomes NOT_RESPONSE.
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
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // The outcome decides whether to retry, reconnect or abort. The reconnect
                    // branches do not resend in place: the for loop moves on to the next trial, so
                    // a reconnect uses up one of the TRIALNUM attempts.
                    switch (error_code)
                    {
                        case ErrorCode.SUCCESS:
                            // Setting trial to TRIALNUM makes the loop condition fail after its
                            // increment, which moves on to the next address; process_type is set
                            // back to DO.
                            trial = TRIALNUM;
                            process_type = ProcessType.DO;
                            break;
                        // Error replies and timeouts are retried with no extra action. If every
                        // attempt for an address fails this way, the loop moves on to the next
                        // address. That array slot keeps whatever it held before, and process_type
                        // records no error.
                        case ErrorCode.GET_ERRORCODE:
                        case ErrorCode.TIMEOUT:
                            break;
                        case ErrorCode.DISCONNECT:
                            // Reconnects up to CONNECT_TRIALNUM times, pausing WAIT_TIME after
                            // each initNetwork call and stopping as soon as okNetWork is true.
                            for (try_cnt = 0; try_cnt < CONNECT_TRIALNUM; try_cnt++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.TCP);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            // If every reconnect fails, process_type becomes RE_BOOT and the
                            // method returns. The remaining addresses stay unread and setToCEDIA
                            // is skipped.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        case ErrorCode.NOT_RESPONSE:
                            // With no usable response, the connection is first torn down with
                            // shutDownNetwork and a WAIT_TIME pause follows before reconnecting.
                            // The disconnect case reconnects straight away.
                            shutDownNetwork();
                            Thread.Sleep(WAIT_TIME);
                            for (try_cnt = 0; try_cnt < CONNECT_TRIALNUM; try_cnt++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.TCP);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        case ErrorCode.NULL:
                            process_type = ProcessType.CLOSE;
                            return;
                        // A request that could not be sent aborts the whole read with TOP at once,
                        // without retries.
                        case ErrorCode.NOT_SETCOMMAND:
                            process_type = ProcessType.TOP;
                            return;
                        default:
                            process_type = ProcessType.CLOSE;
                            return;
                    }
                }
            }
            // Reached only after every address has been tried without an abort; this call pairs
            // with setToCompatible at the start.
            setToCEDIA();
            return;
        }


        //SAXへの各LUTの設定
        public void writeEachLutToSAX(int type, bool backup, int color, int offset)
        {
            // ZEUS_Z1, NX9, NX7 and NX5 are handed to writeEachLutToSAX_ZEUS, which uses another
            // address map and byte order; everything below runs only for other projector types.
            // Unlike the matrix read, this path neither calls setToCompatible nor checks
            // process_type before sending.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1
                || Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                writeEachLutToSAX_ZEUS(type, backup, color, offset);
                return;
            }

            bool isSend;
            ushort addrCnt;
            int offset_max;
            // One call sends one 256-byte block, block number offset of the chosen colour table,
            // so each offset covers a different part of the table.
            byte[] data = new byte[256];
            ushort tmp;
            int cnt, trial, try_cnt;

            // offset_max is the highest accepted block number: 40 for type 0 and 32 for every
            // other type.
            switch (type)
            {
                case 0:  //PRO
                    offset_max = 40; // C100.0 - C127.0
                    break;
                case 1:  //IP
                    offset_max = 32; // C120.0 - C140.0
                    break;
                case 2:  //TUNE
                    offset_max = 32; // C140.0 - C160.0
                    break;
                default:
                    offset_max = 32; // C140.0 - C160.0
                    break;
            }

            // The check is inclusive, so offset 40 is still written for type 0. A larger offset
            // sends nothing and leaves process_type unchanged.
            if (offset <= offset_max)
            {
                // Each 16-bit LUT entry fills two consecutive bytes, so one block holds 128
                // entries starting at entry offset*128. The entry index is (offset*256 + cnt)/2:
                // offset 2 with cnt 5 gives (512 + 5)/2 = 258, and because cnt 5 is odd it picks
                // that entry's high byte.
                for (cnt = 0; cnt < 256; cnt++)
                {
                    switch (color)
                    {
                        case 0: //Red
                            switch (type)
                            {
                                case 0: //PRO
                                    if (backup)
                                    {
                                        // Only the type-0 tables are range-checked. Positions at
                                        // or past L2PROLUT_LENGTH are sent as 0x0000, so a block
                                        // that runs past the table end is padded with zeros.
                                        if (((offset * 256) + cnt) / 2 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proRed_backup[((offset * 256) + cnt) / 2];
                                        }
                                        else
                                        {
                                            tmp = 0x0000;
                                        }
                                    }
                                    else
                                    {
                                        if (((offset * 256) + cnt) / 2 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proRed[((offset * 256) + cnt) / 2];
                                        }
                                        else
                                        {
                                            tmp = 0x0000;
                                        }
                                    }
                                    break;
                                case 1: //IP
                                    // The type-1 and type-2 tables are indexed without a length
                                    // check. Each must hold at least (offset*256 + 255)/2 + 1
                                    // entries for the offset used, which is 4224 at offset 32.
                                    if (backup)
                                    {
                                        tmp = l2ipRed_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = l2ipRed[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                case 2: //TUNE
                                    if (backup)
                                    {
                                        tmp = p1Red_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = p1Red[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                default:
                                    // A type other than 0, 1 or 2 yields zero for every byte. The
                                    // address switch then sends that block to the type-2 address
                                    // of the colour.
                                    tmp = 0x0000;
                                    break;
                            }
                            break;
                        case 1: //Green
                            switch (type)
                            {
                                case 0: //PRO
                                    if (backup)
                                    {
                                        if (((offset * 256) + cnt) / 2 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proGreen_backup[((offset * 256) + cnt) / 2];
                                        }
                                        else
                                        {
                                            tmp = 0x0000;
                                        }
                                    }
                                    else
                                    {
                                        if (((offset * 256) + cnt) / 2 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proGreen[((offset * 256) + cnt) / 2];
                                        }
                                        else
                                        {
                                            tmp = 0x0000;
                                        }
                                    }
                                    break;
                                case 1: //IP
                                    if (backup)
                                    {
                                        tmp = l2ipGreen_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = l2ipGreen[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                case 2: //TUNE
                                    if (backup)
                                    {
                                        tmp = p1Green_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = p1Green[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                default:
                                    tmp = 0x0000;
                                    break;
                            }
                            break;
                        case 2: //Blue
                            switch (type)
                            {
                                case 0: //PRO
                                    if (backup)
                                    {
                                        if (((offset * 256) + cnt) / 2 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proBlue_backup[((offset * 256) + cnt) / 2];
                                        }
                                        else
                                        {
                                            tmp = 0x0000;
                                        }
                                    }
                                    else
                                    {
                                        if (((offset * 256) + cnt) / 2 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proBlue[((offset * 256) + cnt) / 2];
                                        }
                                        else
                                        {
                                            tmp = 0x0000;
                                        }
                                    }
                                    break;
                                case 1: //IP
                                    if (backup)
                                    {
                                        tmp = l2ipBlue_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = l2ipBlue[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                case 2: //TUNE
                                    if (backup)
                                    {
                                        tmp = p1Blue_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = p1Blue[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                default:
                                    tmp = 0x0000;
                                    break;
                            }
                            break;
                        // A colour other than 0, 1 or 2 also yields an all-zero block, which the
                        // address switch below sends to 0x3400 plus offset.
                        default:
                            tmp = 0x0000;
                            break;

                    }
                    // Entries are packed low byte first: 0x1234 becomes 0x34 at the even position
                    // and 0x12 at the odd one.
                    if (cnt % 2 == 0)
                    {
                        data[cnt] = (byte)(tmp & 0x00ff);
                    }
                    else
                    {
                        data[cnt] = (byte)((tmp & 0xff00) >> 8);
                    }
                }

                // The base address steps by 0x100 per colour (red, green, blue): 0x2c00 to 0x2e00
                // for type 0, 0x3000 to 0x3200 for type 1, and 0x3400 to 0x3600 for type 2 and
                // unknown types.
                switch (color)
                {
                    case 0: //Red
                        switch (type)
                        {
                            case 0: //PRO
                                addrCnt = 0x2c00; //C100.0 - C127.0
                                break;
                            case 1: //IP
                                addrCnt = 0x3000; //C120.0 - C140.0
                                break;
                            case 2: //TUNE
                                addrCnt = 0x3400; //C140.0 - C160.0
                                break;
                            default:
                                addrCnt = 0x3400; //C140.0 - C160.0
                                break;
                        }
                        break;
                    case 1: //Green
                        switch (type)
                        {
                            case 0: //PRO
                                addrCnt = 0x2d00; //C100.0 - C127.0
                                break;
                            case 1: //IP
                                addrCnt = 0x3100; //C120.0 - C140.0
                                break;
                            case 2: //TUNE
                                addrCnt = 0x3500; //C140.0 - C160.0
                                break;
                            default:
                                addrCnt = 0x3500; //C140.0 - C160.0
                                break;
                        }
                        break;
                    case 2: //Blue
                        switch (type)
                        {
                            case 0: //PRO
                                addrCnt = 0x2e00; //C100.0 - C127.0
                                break;
                            case 1: //IP
                                addrCnt = 0x3200; //C120.0 - C140.0
                                break;
                            case 2: //TUNE
                                addrCnt = 0x3600; //C140.0 - C160.0
                                break;
                            default:
                                addrCnt = 0x3600; //C140.0 - C160.0
                                break;
                        }
                        break;
                    default:
                        addrCnt = 0x3400; //C140.0 - C160.0
                        break;
                }
                // The block number is added to the base, so green type 1 at offset 5 is sent to
                // 0x3100 + 5 = 0x3105.
                addrCnt += (ushort)offset;
                // Reset once before the retries, as in the matrix read.
                rcv_status = -1;
                for (trial = 0; trial < TRIALNUM; trial++)
                {
                    // Each attempt has two phases. setC11 sends the target address, and only when
                    // that is acknowledged does setData send the 256 data bytes.
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);
                    isSend = setC11(addrCnt);
                    if (isSend)
                    {
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        // A fixed 300 ms pause follows the address reply before its status is
                        // examined and the data is sent.
                        Thread.Sleep(300);
                        switch (rcv_status)
                        {
                            // In this write path a status of 0 is not a success. It becomes NULL,
                            // which ends the method with process_type CLOSE, while the matrix read
                            // treats the same status as data received.
                            case 0:
                                error_code = ErrorCode.NULL;
                                break;
                            case 1:
                                // The address counts as accepted only when the status is 1 and
                                // returnCode is StartAddress, EndAddress or null_p. The
                                // non-short-circuit | evaluates all three comparisons but gives
                                // the same result as ||.
                                if (returnCode == Network_Library.CmdProc.ErrorParam.StartAddress
                                    | returnCode == Network_Library.CmdProc.ErrorParam.EndAddress
                                    | returnCode == Network_Library.CmdProc.ErrorParam.null_p)
                                {
                                    timeout_timer.Start();
                                    Thread.Sleep(WAIT_TIME_CMP);
                                    // The data goes out straight after the address is accepted.
                                    // The same timer start, pause and rcv_flag wait are repeated
                                    // for this second exchange.
                                    setData(data, 256);
                                    do
                                    {
                                        Thread.Sleep(SN_NUM);
                                    } while (rcv_flag);
                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    // The data reply is judged by the same rule as the address
                                    // reply: status 1 with one of the three return codes is
                                    // SUCCESS, and status 0 is NULL.
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            error_code = ErrorCode.NULL;
                                            break;
                                        case 1:
                                            if (returnCode == Network_Library.CmdProc.ErrorParam.StartAddress
                                                | returnCode == Network_Library.CmdProc.ErrorParam.EndAddress
                                                | returnCode == Network_Library.CmdProc.ErrorParam.null_p)
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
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
                                }
                                else
                                {
                                    // Status 1 with any other returnCode rejects the address, and
                                    // the attempt is retried as GET_ERRORCODE.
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
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // Unlike the matrix read, error replies and timeouts retry only until the last
                    // attempt and then abort with TOP.
                    switch (error_code)
                    {
                        case ErrorCode.SUCCESS:
                            trial = TRIALNUM;
                            process_type = ProcessType.DO;
                            break;
                        case ErrorCode.GET_ERRORCODE:
                            // trial equals TRIALNUM - 1 only on the final attempt. If TRIALNUM
                            // were 3, the first two failures would retry and the third would
                            // return.
                            if (trial == (TRIALNUM - 1))
                            {
                                process_type = ProcessType.TOP;
                                return;
                            }
                            break;
                        case ErrorCode.TIMEOUT:
                            if (trial == (TRIALNUM - 1))
                            {
                                process_type = ProcessType.TOP;
                                return;
                            }
                            break;
                        // After a successful reconnect the loop goes to the next trial without
                        // returning. If that was the last trial, the method ends with process_type
                        // unchanged and the block unconfirmed.
                        case ErrorCode.DISCONNECT:
                            for (try_cnt = 0; try_cnt < CONNECT_TRIALNUM; try_cnt++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.TCP);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        case ErrorCode.NOT_RESPONSE:
                            // When the device gave no usable response, shutDownNetwork and a
                            // WAIT_TIME pause come before the reconnect attempts.
                            shutDownNetwork();
                            Thread.Sleep(WAIT_TIME);
                            for (try_cnt = 0; try_cnt < CONNECT_TRIALNUM; try_cnt++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.TCP);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        // NULL comes from status 0 in either phase and ends the method with CLOSE.
                        case ErrorCode.NULL:
                            process_type = ProcessType.CLOSE;
                            return;
                        // A command that could not be issued aborts at once with TOP, with no
                        // retry.
                        case ErrorCode.NOT_SETCOMMAND:
                            process_type = ProcessType.TOP;
                            return;
                        default:
                            process_type = ProcessType.CLOSE;
                            return;
                    }
                }
            }
        }


        //SAXへの各LUTの設定
        public void writeEachLutToSAX_ZEUS(int type, bool backup, int color, int offset)
        {
            // Writes the same 256-byte blocks as writeEachLutToSAX, but in another layout: type-0
            // entries are widened to four bytes each, type-1 and type-2 entries go high byte
            // first, and every base address is 0x400 lower. The send, retry and reconnect handling
            // matches writeEachLutToSAX.
            bool isSend;
            ushort addrCnt;
            int offset_max;
            byte[] data = new byte[256];
            // tmp is 32-bit here because type-0 entries are scaled by 256 and sent as four bytes.
            uint tmp;
            int cnt, trial, try_cnt;

            // Block limits are the same as in writeEachLutToSAX: up to 40 for type 0 and up to 32
            // otherwise, both inclusive.
            switch (type)
            {
                case 0:  //PRO
                    offset_max = 40; // C100.0 - C127.0
                    break;
                case 1:  //IP
                    offset_max = 32; // C120.0 - C140.0
                    break;
                case 2:  //TUNE
                    offset_max = 32; // C140.0 - C160.0
                    break;
                default:
                    offset_max = 32; // C140.0 - C160.0
                    break;
            }

            if (offset <= offset_max)
            {
                // For type 0 the packing below adds 3 to cnt, so with the loop's own increment cnt
                // steps by 4 and takes only the values 0, 4, ..., 252. Types 1 and 2 still step by
                // 1.
                for (cnt = 0; cnt < 256; cnt++)
                {
                    switch (color)
                    {
                        case 0: //Red
                            switch (type)
                            {
                                case 0: //PRO
                                    if (backup)
                                    {
                                        // With four bytes per entry, a block holds 64 type-0
                                        // entries starting at entry offset*64. Because cnt is a
                                        // multiple of 4 here, the division is exact: offset 1 with
                                        // cnt 8 gives (256 + 8)/4 = 66.
                                        if (((offset * 256) + cnt) / 4 < L2PROLUT_LENGTH)
                                        {
                                            // Multiplying by 256 shifts the entry up one byte, so
                                            // 0x1234 becomes 0x00123400. The same arrays are
                                            // assigned to a ushort in writeEachLutToSAX, so an
                                            // entry fits in 16 bits and the top byte of tmp is
                                            // always zero.
                                            tmp = l2proRed_backup[((offset * 256) + cnt) / 4] * 256u;
                                        }
                                        else
                                        {
                                            tmp = 0x00000000;
                                        }
                                    }
                                    else
                                    {
                                        if (((offset * 256) + cnt) / 4 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proRed[((offset * 256) + cnt) / 4] * 256u;
                                        }
                                        else
                                        {
                                            tmp = 0x00000000;
                                        }
                                    }
                                    break;
                                // Type-1 and type-2 entries use the same /2 indexing with no
                                // length check, as in writeEachLutToSAX.
                                case 1: //IP
                                    if (backup)
                                    {
                                        tmp = l2ipRed_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = l2ipRed[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                case 2: //TUNE
                                    if (backup)
                                    {
                                        tmp = p1Red_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = p1Red[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                default:
                                    tmp = 0x00000000;
                                    break;
                            }
                            break;
                        case 1: //Green
                            switch (type)
                            {
                                case 0: //PRO
                                    if (backup)
                                    {
                                        if (((offset * 256) + cnt) / 4 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proGreen_backup[((offset * 256) + cnt) / 4] * 256u;
                                        }
                                        else
                                        {
                                            tmp = 0x00000000;
                                        }
                                    }
                                    else
                                    {
                                        if (((offset * 256) + cnt) / 4 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proGreen[((offset * 256) + cnt) / 4] * 256u;
                                        }
                                        else
                                        {
                                            tmp = 0x00000000;
                                        }
                                    }
                                    break;
                                case 1: //IP
                                    if (backup)
                                    {
                                        tmp = l2ipGreen_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = l2ipGreen[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                case 2: //TUNE
                                    if (backup)
                                    {
                                        tmp = p1Green_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = p1Green[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                default:
                                    tmp = 0x00000000;
                                    break;
                            }
                            break;
                        case 2: //Blue
                            switch (type)
                            {
                                case 0: //PRO
                                    if (backup)
                                    {
                                        if (((offset * 256) + cnt) / 4 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proBlue_backup[((offset * 256) + cnt) / 4] * 256u;
                                        }
                                        else
                                        {
                                            tmp = 0x00000000;
                                        }
                                    }
                                    else
                                    {
                                        if (((offset * 256) + cnt) / 4 < L2PROLUT_LENGTH)
                                        {
                                            tmp = l2proBlue[((offset * 256) + cnt) / 4] * 256u;
                                        }
                                        else
                                        {
                                            tmp = 0x00000000;
                                        }
                                    }
                                    break;
                                case 1: //IP
                                    if (backup)
                                    {
                                        tmp = l2ipBlue_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = l2ipBlue[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                case 2: //TUNE
                                    if (backup)
                                    {
                                        tmp = p1Blue_backup[((offset * 256) + cnt) / 2];
                                    }
                                    else
                                    {
                                        tmp = p1Blue[((offset * 256) + cnt) / 2];
                                    }
                                    break;
                                default:
                                    tmp = 0x00000000;
                                    break;
                            }
                            break;
                        default:
                            tmp = 0x00000000;
                            break;

                    }
                    // The packing depends on type, not on colour. An unknown type falls to the
                    // two-byte layout with tmp already zero.
                    switch (type)
                    {
                        case 0: //PRO
                            // Type 0 writes tmp big-endian into four bytes, so entry 0x1234 is
                            // sent as 00 12 34 00. cnt is at most 252 here, so cnt+3 stays inside
                            // the 256-byte buffer.
                            data[cnt] = (byte)((tmp & 0xff000000) >> 24);
                            data[cnt+1] = (byte)((tmp & 0x00ff0000) >> 16);
                            data[cnt+2] = (byte)((tmp & 0x0000ff00) >> 8);
                            data[cnt+3] = (byte)((tmp & 0x000000ff) >> 0);
                            // Skips the three bytes just filled; the for loop's increment supplies
                            // the fourth step.
                            cnt += 3;
                            break;
                        case 1: //IP
                        case 2: //TUNE
                            // Types 1 and 2 are packed high byte first, the reverse of
                            // writeEachLutToSAX, so 0x1234 becomes 0x12 then 0x34.
                            if (cnt % 2 == 0)
                            {
                                data[cnt] = (byte)((tmp & 0x0000ff00) >> 8);
                            }
                            else
                            {
                                data[cnt] = (byte)(tmp & 0x000000ff);
                            }
                            break;
                        default:
                            if (cnt % 2 == 0)
                            {
                                data[cnt] = (byte)((tmp & 0x0000ff00) >> 8);
                            }
                            else
                            {
                                data[cnt] = (byte)(tmp & 0x000000ff);
                            }
                            break;
                    }
                }

                // Base addresses are 0x2800 to 0x2a00 for type 0, 0x2c00 to 0x2e00 for type 1, and
                // 0x3000 to 0x3200 for type 2. Each is 0x400 below the matching address in
                // writeEachLutToSAX, and an unknown colour goes to 0x3000.
                switch (color)
                {
                    case 0: //Red
                        switch (type)
                        {
                            case 0: //PRO
                                addrCnt = 0x2800; //C100.0 - C127.0
                                break;
                            case 1: //IP
                                addrCnt = 0x2c00; //C120.0 - C140.0
                                break;
                            case 2: //TUNE
                                addrCnt = 0x3000; //C140.0 - C160.0
                                break;
                            default:
                                addrCnt = 0x3000; //C140.0 - C160.0
                                break;
                        }
                        break;
                    case 1: //Green
                        switch (type)
                        {
                            case 0: //PRO
                                addrCnt = 0x2900; //C100.0 - C127.0
                                break;
                            case 1: //IP
                                addrCnt = 0x2d00; //C120.0 - C140.0
                                break;
                            case 2: //TUNE
                                addrCnt = 0x3100; //C140.0 - C160.0
                                break;
                            default:
                                addrCnt = 0x3100; //C140.0 - C160.0
                                break;
                        }
                        break;
                    case 2: //Blue
                        switch (type)
                        {
                            case 0: //PRO
                                addrCnt = 0x2a00; //C100.0 - C127.0
                                break;
                            case 1: //IP
                                addrCnt = 0x2e00; //C120.0 - C140.0
                                break;
                            case 2: //TUNE
                                addrCnt = 0x3200; //C140.0 - C160.0
                                break;
                            default:
                                addrCnt = 0x3200; //C140.0 - C160.0
                                break;
                        }
                        break;
                    default:
                        addrCnt = 0x3000; //C140.0 - C160.0
                        break;
                }
                // For example, blue type 0 at offset 40 goes to 0x2a00 + 0x28 = 0x2a28.
                addrCnt += (ushort)offset;
                rcv_status = -1;
                for (trial = 0; trial < TRIALNUM; trial++)
                {
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);
                    // This is the same two-phase exchange as writeEachLutToSAX: the address goes
                    // out via setC11, a 300 ms pause follows, and the 256 bytes go via setData
                    // once the address is accepted.
                    isSend = setC11(addrCnt);
                    if (isSend)
                    {
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        Thread.Sleep(300);
                        switch (rcv_status)
                        {
                            case 0:
                                error_code = ErrorCode.NULL;
                                break;
                            case 1:
                                // Acceptance needs status 1 with returnCode StartAddress,
                                // EndAddress or null_p, both for the address here and for the data
                                // reply.
                                if (returnCode == Network_Library.CmdProc.ErrorParam.StartAddress
                                    | returnCode == Network_Library.CmdProc.ErrorParam.EndAddress
                                    | returnCode == Network_Library.CmdProc.ErrorParam.null_p)
                                {
                                    timeout_timer.Start();
                                    Thread.Sleep(WAIT_TIME_CMP);
                                    setData(data, 256);
                                    do
                                    {
                                        Thread.Sleep(SN_NUM);
                                    } while (rcv_flag);
                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            error_code = ErrorCode.NULL;
                                            break;
                                        case 1:
                                            if (returnCode == Network_Library.CmdProc.ErrorParam.StartAddress
                                                | returnCode == Network_Library.CmdProc.ErrorParam.EndAddress
                                                | returnCode == Network_Library.CmdProc.ErrorParam.null_p)
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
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
                                }
                                else
                                {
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
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // Outcome handling is the same as in writeEachLutToSAX. An error or timeout on
                    // the last attempt gives TOP, a failed reconnect gives RE_BOOT, and status 0
                    // gives CLOSE.
                    switch (error_code)
                    {
                        case ErrorCode.SUCCESS:
                            trial = TRIALNUM;
                            process_type = ProcessType.DO;
                            break;
                        case ErrorCode.GET_ERRORCODE:
                            if (trial == (TRIALNUM - 1))
                            {
                                process_type = ProcessType.TOP;
                                return;
                            }
                            break;
                        case ErrorCode.TIMEOUT:
                            if (trial == (TRIALNUM - 1))
                            {
                                process_type = ProcessType.TOP;
                                return;
                            }
                            break;
                        case ErrorCode.DISCONNECT:
                            for (try_cnt = 0; try_cnt < CONNECT_TRIALNUM; try_cnt++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.TCP);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        case ErrorCode.NOT_RESPONSE:
                            shutDownNetwork();
                            Thread.Sleep(WAIT_TIME);
                            for (try_cnt = 0; try_cnt < CONNECT_TRIALNUM; try_cnt++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.TCP);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        case ErrorCode.NULL:
                            process_type = ProcessType.CLOSE;
                            return;
                        case ErrorCode.NOT_SETCOMMAND:
                            process_type = ProcessType.TOP;
                            return;
                        default:
                            process_type = ProcessType.CLOSE;
                            return;
                    }
                }
            }
        }

    }
}
