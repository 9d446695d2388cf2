/*
 * Converts one 128-entry slice of the red, green or blue P1 table into a 256-byte block and writes
 * it to a device address with setSE1 followed by setData. It can then read the block back with
 * getSE1 and compare it byte for byte. importEachP1ToSPIROM passes four projector types straight
 * to importEachP1ToSPIROM_ZEUS, whose body repeats the same steps, so both bodies must change
 * together. Every command uses the same handshake: start timeout_timer, sleep, send, poll rcv_flag
 * until it reads false, stop the timer, then read rcv_status, returnCode, rcvData and rcvLength,
 * which are filled outside these methods. Outcomes are mapped onto error_code, and failures set
 * process_type to TOP, CLOSE or RE_BOOT before returning false. Because each exchange goes through
 * these shared fields, the code relies on only one exchange being in flight at a time.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.Threading;
using Network_Library;
using AppSetingInfoFile;
using FileIO_Library;
using Sensor_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Returns true when the block was written and, if check is set, read back equal. num
        /// selects one of 16 address sets, numbered 1 to 16, and color selects red (0), green (1)
        /// or blue (2).
        /// </summary>
        public bool importEachP1ToSPIROM(int color, ushort offset, bool check, byte num)
        {
            // 2018/3/28 SPI-ROMへP1データ書き込みをZEUSと共通化
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1||Program.mainCtrl.PJ_Type == ProjectorType.NX9||Program.mainCtrl.PJ_Type == ProjectorType.NX7||Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                // The other method's result is returned unchanged, and none of the code below runs
                // for these four types.
                return importEachP1ToSPIROM_ZEUS(color, offset, check, num);
            }

            bool value;
            ushort addr;
            ushort addr_red, addr_grn, addr_blu;
            byte[] data = new byte[256];
            // length is both the packed size and the byte count passed to setData, and the
            // read-back check compares exactly 256 bytes, so the buffer, length and that check
            // must stay equal.
            int length = 256;
            ushort br_data;
            byte type_num;

            // num is 1-based, and 0 returns false at once without touching error_code or
            // process_type.
            if (num > 0)
            {
                type_num = (byte)(num - 1);
            }
            else
            {
                return false;
            }

            bool check_okng = true;

            // Within a set the three bases are 0x20 apart, and each following set starts 0x60
            // higher. For example, num = 2 gives type_num 1, so red is 0x2D50, green 0x2D70 and
            // blue 0x2D90.
            switch (type_num)
            {
                case 0: addr_red = (ushort)(0x2CF0); addr_grn = (ushort)(0x2D10); addr_blu = (ushort)(0x2D30); break;
                case 1: addr_red = (ushort)(0x2D50); addr_grn = (ushort)(0x2D70); addr_blu = (ushort)(0x2D90); break;
                case 2: addr_red = (ushort)(0x2DB0); addr_grn = (ushort)(0x2DD0); addr_blu = (ushort)(0x2DF0); break;
                case 3: addr_red = (ushort)(0x2E10); addr_grn = (ushort)(0x2E30); addr_blu = (ushort)(0x2E50); break;
                case 4: addr_red = (ushort)(0x2E70); addr_grn = (ushort)(0x2E90); addr_blu = (ushort)(0x2EB0); break;
                case 5: addr_red = (ushort)(0x2ED0); addr_grn = (ushort)(0x2EF0); addr_blu = (ushort)(0x2F10); break;
                case 6: addr_red = (ushort)(0x2F30); addr_grn = (ushort)(0x2F50); addr_blu = (ushort)(0x2F70); break;
                case 7: addr_red = (ushort)(0x2F90); addr_grn = (ushort)(0x2FB0); addr_blu = (ushort)(0x2FD0); break;
                case 8: addr_red = (ushort)(0x2FF0); addr_grn = (ushort)(0x3010); addr_blu = (ushort)(0x3030); break;
                case 9: addr_red = (ushort)(0x3050); addr_grn = (ushort)(0x3070); addr_blu = (ushort)(0x3090); break;
                case 10: addr_red = (ushort)(0x30B0); addr_grn = (ushort)(0x30D0); addr_blu = (ushort)(0x30F0); break;
                case 11: addr_red = (ushort)(0x3110); addr_grn = (ushort)(0x3130); addr_blu = (ushort)(0x3150); break;
                case 12: addr_red = (ushort)(0x3170); addr_grn = (ushort)(0x3190); addr_blu = (ushort)(0x31B0); break;
                case 13: addr_red = (ushort)(0x31D0); addr_grn = (ushort)(0x31F0); addr_blu = (ushort)(0x3210); break;
                case 14: addr_red = (ushort)(0x3230); addr_grn = (ushort)(0x3250); addr_blu = (ushort)(0x3270); break;
                case 15: addr_red = (ushort)(0x3290); addr_grn = (ushort)(0x32B0); addr_blu = (ushort)(0x32D0); break;
                default: addr_red = (ushort)(0x0); addr_grn = (ushort)(0x0); addr_blu = (ushort)(0x0); break;
            }

            // Only the default case yields zero bases, so this catches num above 16 and reports
            // NOT_SETCOMMAND without setting process_type.
            if (addr_red == 0x0 | addr_grn == 0x0 | addr_blu == 0x0)
            {
                error_code = ErrorCode.NOT_SETCOMMAND;
                return false;
            }

            // Packs 128 ushort values, starting at entry offset * 128 of the chosen table, high
            // byte first. For offset 1, j = 0 and j = 1 both read entry 128, giving its high byte
            // and then its low byte, and j = 255 ends at entry 255.
            for (int j = 0; j < length; j++)
            {
                switch (color)
                {
                    case 0: br_data = p1Red[((offset * 256) + j) / 2]; break;
                    case 1: br_data = p1Green[((offset * 256) + j) / 2]; break;
                    case 2: br_data = p1Blue[((offset * 256) + j) / 2]; break;
                    // For a color outside 0 to 2 every entry reads as 0, so the buffer stays all
                    // zeros.
                    default: br_data = (ushort)0; break;
                }
                if (j % 2 == 0)
                {
                    data[j] = (byte)((br_data & 0xFF00) >> 8);
                }
                else
                {
                    data[j] = (byte)(br_data & 0x00FF);
                }
            }
            // The address advances by one per offset, while the data index advances by 128 entries
            // per offset. Because color bases are 0x20 apart, an offset of 0x20 or more reaches
            // the next color's range. For example, num 1, color 2 and offset 3 give 0x2D30 + 3 =
            // 0x2D33.
            switch (color)
            {
                case 0: addr = (ushort)(addr_red + offset); break;
                case 1: addr = (ushort)(addr_grn + offset); break;
                case 2: addr = (ushort)(addr_blu + offset); break;
                default: addr = (ushort)(0); break;
            }

            // Makes up to three write passes. A pass ends the loop early only when the write is
            // verified or no check was asked for, and a pass whose read-back never matches
            // rewrites the block.
            for (int i = 0; i < 3; i++)
            {
                // Clears any status left from an earlier exchange. -1 falls into the default
                // branches below, which map to NOT_RESPONSE.
                rcv_status = -1;
                // Each trial sends setSE1 and, once that is acknowledged, setData. Setting j to
                // TRIALNUM after a success ends this loop.
                for (int j = 0; j < TRIALNUM; j++)
                {
                    // The timer runs from before the send until the reply is in. It is stopped
                    // only if it is still enabled.
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);

                    value = setSE1(addr);
                    if (value == true)
                    {
                        // Polls every SN_NUM milliseconds until rcv_flag reads false. The flag is
                        // changed outside this method, so this wait ends only when that happens.
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag != false);
                        if (timeout_timer.Enabled == true)
                        {
                            timeout_timer.Stop();
                        }
                        // Fixed 300 ms pause before the reply fields are read.
                        Thread.Sleep(300);

                        // For the address command, rcv_status 0 maps to NULL, which leads to
                        // CLOSE. Only status 1 with returnCode NO_ERROR, RESPONCE_MODE or ACCEPTED
                        // lets the data be sent.
                        switch (rcv_status)
                        {
                            case 0: error_code = ErrorCode.NULL; break;
                            case 1:
                                if (returnCode.CompareTo(CmdProc.ErrorParam.NO_ERROR) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.RESPONCE_MODE) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.ACCEPTED) == 0)
                                {
                                    timeout_timer.Start();
                                    Thread.Sleep(WAIT_TIME_CMP);
                                    // The 256-byte block is sent only after setSE1 has been
                                    // acknowledged. Unlike the address step, no 300 ms pause
                                    // follows the wait for its reply.
                                    setData(data, length);
                                    do
                                    {
                                        Thread.Sleep(SN_NUM);
                                    } while (rcv_flag != false);
                                    if (timeout_timer.Enabled == true)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    // ACCEPTED no longer counts here: only RESPONCE_MODE or
                                    // NO_ERROR makes the write a SUCCESS.
                                    switch (rcv_status)
                                    {
                                        case 0: error_code = ErrorCode.NULL; break;
                                        case 1:
                                            if (returnCode.CompareTo(CmdProc.ErrorParam.RESPONCE_MODE) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NO_ERROR) == 0)
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = ErrorCode.GET_ERRORCODE;
                                            }
                                            break;
                                        case 2: error_code = ErrorCode.TIMEOUT; break;
                                        case 3: error_code = ErrorCode.DISCONNECT; break;
                                        default: error_code = ErrorCode.NOT_RESPONSE; break;
                                    }
                                }
                                else
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case 2: error_code = ErrorCode.TIMEOUT; break;
                            case 3: error_code = ErrorCode.DISCONNECT; break;
                            default: error_code = ErrorCode.NOT_RESPONSE; break;
                        }
                    }
                    else
                    {
                        // When setSE1 returns false, the timer is stopped and the result becomes
                        // NOT_SETCOMMAND, which ends the call with TOP.
                        if (timeout_timer.Enabled == true)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // After each trial, SUCCESS ends the loop with process_type DO. GET_ERRORCODE
                    // and TIMEOUT retry until the last trial, then return false with TOP.
                    if (error_code == ErrorCode.SUCCESS)
                    {
                        j = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        if (j == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (j == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // A lost link is reopened in Shell3 mode up to CONNECT_TRIALNUM times,
                        // waiting WAIT_TIME after each attempt. If okNetWork stays false the call
                        // returns false with RE_BOOT; otherwise the trial loop moves on to the
                        // next j.
                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            initNetwork(CmdProc.CommandMode.Shell3);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // With no reply, the link is shut down and WAIT_TIME passes before the
                        // same reconnect attempts start.
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);
                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            initNetwork(CmdProc.CommandMode.Shell3);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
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

                // Reached when the trials run out without a SUCCESS, for instance when the last
                // trial ended in a successful reconnect. The caller is then sent to TOP.
                if (error_code != ErrorCode.SUCCESS)
                {
                    process_type = ProcessType.TOP;
                    return false;
                }

                // Verification reads the same address back. check_okng starts false so that a pass
                // whose reads all fail counts as unverified.
                if (check == true)
                {
                    rcv_status = -1;
                    check_okng = false;

                    // Unlike the write loop, GET_ERRORCODE and TIMEOUT never return here; they
                    // only retry. If TRIALNUM reads pass without a match, the outer loop rewrites
                    // the block.
                    for (int j = 0; j < TRIALNUM; j++)
                    {
                        timeout_timer.Start();
                        Thread.Sleep(WAIT_TIME_CMP);

                        value = getSE1(addr);
                        if (value == true)
                        {
                            do
                            {
                                Thread.Sleep(SN_NUM);
                            } while (rcv_flag != false);
                            if (timeout_timer.Enabled == true)
                            {
                                timeout_timer.Stop();
                            }
                            Thread.Sleep(300);

                            // For the read command, rcv_status 0 is the success case that carries
                            // data and 1 is an error reply, so the meanings differ from the write
                            // path.
                            switch (rcv_status)
                            {
                                case 0:
                                    // Copies the rcvLength received bytes out of rcvData before
                                    // comparing them.
                                    byte[] _data = new byte[rcvLength];
                                    for (int k = 0; k < rcvLength; k++)
                                    {
                                        _data[k] = rcvData[k];
                                    }

                                    // Only a 256-byte reply is compared. Any other length leaves
                                    // check_okng false while error_code still becomes SUCCESS, so
                                    // the read loop stops and the pass counts as a mismatch.
                                    if (rcvLength == 256)
                                    {
                                        check_okng = true;
                                        // Once a byte differs, check_okng stays false, because the
                                        // test also requires check_okng to be true. For example, a
                                        // mismatch at k = 5 keeps every later k false even where
                                        // bytes agree.
                                        for (int k = 0; k < 256; k++)
                                        {
                                            if (_data[k] == data[k] & check_okng == true)
                                            {
                                                check_okng = true;
                                            }
                                            else
                                            {
                                                check_okng = false;
                                            }
                                        }
                                    }
                                    error_code = ErrorCode.SUCCESS;
                                    break;
                                case 1: error_code = ErrorCode.GET_ERRORCODE; break;
                                case 2: error_code = ErrorCode.TIMEOUT; break;
                                case 3: error_code = ErrorCode.DISCONNECT; break;
                                default: error_code = ErrorCode.NOT_RESPONSE; break;
                            }
                        }
                        else
                        {
                            if (timeout_timer.Enabled == true)
                            {
                                timeout_timer.Stop();
                            }
                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // Same outcome handling as the write loop, except that GET_ERRORCODE and
                        // TIMEOUT just fall through to the next read.
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            j = TRIALNUM;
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
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {
                                initNetwork(CmdProc.CommandMode.Shell3);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            shutDownNetwork();
                            Thread.Sleep(WAIT_TIME);
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {
                                initNetwork(CmdProc.CommandMode.Shell3);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NULL)
                        {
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
                    }/*.....for (int j = 0; j < TRIALNUM..*/
                }/*..if (check == true)...*/
                else
                {
                    // Without check, a write that succeeded counts as verified at once.
                    check_okng = true;
                }
                // Leaves the three-pass loop on a verified write; otherwise the next pass repeats
                // the whole write and read-back.
                if (check_okng == true)
                {
                    break;/*......for (int i = 0; i < 3...*/
                }
            }/*.....for (int i = 0; i < 3...*/

            // False here means three passes ended without a match. process_type keeps whatever the
            // last pass set, which is DO when the last read succeeded.
            return check_okng;
        }

        /// <summary>
        /// Follows the same steps as importEachP1ToSPIROM but skips the projector-type test. The
        /// address table, byte packing, handshakes and outcome mapping match, so a change to one
        /// body belongs in the other. It returns true only for a write that succeeded and, when
        /// check is set, matched on read-back.
        /// </summary>
        public bool importEachP1ToSPIROM_ZEUS(int color, ushort offset, bool check, byte num)
        {
            bool value;
            ushort addr;
            ushort addr_red, addr_grn, addr_blu;
            byte[] data = new byte[256];
            int length = 256;
            ushort br_data;
            byte type_num;

            // As in the other method, num 0 returns false without setting error_code or
            // process_type.
            if (num > 0)
            {
                type_num = (byte)(num - 1);
            }
            else
            {
                return false;
            }

            bool check_okng = true;

            // 2018/3/26 ここで各種データの先頭アドレスを指定している
            switch (type_num)
            {
                case 0: addr_red = (ushort)(0x2CF0); addr_grn = (ushort)(0x2D10); addr_blu = (ushort)(0x2D30); break;
                case 1: addr_red = (ushort)(0x2D50); addr_grn = (ushort)(0x2D70); addr_blu = (ushort)(0x2D90); break;
                case 2: addr_red = (ushort)(0x2DB0); addr_grn = (ushort)(0x2DD0); addr_blu = (ushort)(0x2DF0); break;
                case 3: addr_red = (ushort)(0x2E10); addr_grn = (ushort)(0x2E30); addr_blu = (ushort)(0x2E50); break;
                case 4: addr_red = (ushort)(0x2E70); addr_grn = (ushort)(0x2E90); addr_blu = (ushort)(0x2EB0); break;
                case 5: addr_red = (ushort)(0x2ED0); addr_grn = (ushort)(0x2EF0); addr_blu = (ushort)(0x2F10); break;
                case 6: addr_red = (ushort)(0x2F30); addr_grn = (ushort)(0x2F50); addr_blu = (ushort)(0x2F70); break;
                case 7: addr_red = (ushort)(0x2F90); addr_grn = (ushort)(0x2FB0); addr_blu = (ushort)(0x2FD0); break;
                case 8: addr_red = (ushort)(0x2FF0); addr_grn = (ushort)(0x3010); addr_blu = (ushort)(0x3030); break;
                case 9: addr_red = (ushort)(0x3050); addr_grn = (ushort)(0x3070); addr_blu = (ushort)(0x3090); break;
                case 10: addr_red = (ushort)(0x30B0); addr_grn = (ushort)(0x30D0); addr_blu = (ushort)(0x30F0); break;
                case 11: addr_red = (ushort)(0x3110); addr_grn = (ushort)(0x3130); addr_blu = (ushort)(0x3150); break;
                case 12: addr_red = (ushort)(0x3170); addr_grn = (ushort)(0x3190); addr_blu = (ushort)(0x31B0); break;
                case 13: addr_red = (ushort)(0x31D0); addr_grn = (ushort)(0x31F0); addr_blu = (ushort)(0x3210); break;
                case 14: addr_red = (ushort)(0x3230); addr_grn = (ushort)(0x3250); addr_blu = (ushort)(0x3270); break;
                case 15: addr_red = (ushort)(0x3290); addr_grn = (ushort)(0x32B0); addr_blu = (ushort)(0x32D0); break;
                default: addr_red = (ushort)(0x0); addr_grn = (ushort)(0x0); addr_blu = (ushort)(0x0); break;
            }

            // num above 16 reaches the default case, so all three bases are zero and the call ends
            // with NOT_SETCOMMAND.
            if (addr_red == 0x0 | addr_grn == 0x0 | addr_blu == 0x0)
            {
                error_code = ErrorCode.NOT_SETCOMMAND;
                return false;
            }

            // Entry offset * 128 + j / 2 supplies byte j: its high byte when j is even and its low
            // byte when j is odd. For offset 0, bytes 0 and 1 come from entry 0 and bytes 254 and
            // 255 from entry 127.
            for (int j = 0; j < length; j++)
            {
                switch (color)
                {
                    case 0: br_data = p1Red[((offset * 256) + j) / 2]; break;
                    case 1: br_data = p1Green[((offset * 256) + j) / 2]; break;
                    case 2: br_data = p1Blue[((offset * 256) + j) / 2]; break;
                    default: br_data = (ushort)0; break;
                }
                if (j % 2 == 0)
                {
                    data[j] = (byte)((br_data & 0xFF00) >> 8);
                }
                else
                {
                    data[j] = (byte)(br_data & 0x00FF);
                }
            }
            // The address is the color base plus offset. For example, num 16, color 0 and offset 2
            // give 0x3290 + 2 = 0x3292.
            switch (color)
            {
                case 0: addr = (ushort)(addr_red + offset); break;
                case 1: addr = (ushort)(addr_grn + offset); break;
                case 2: addr = (ushort)(addr_blu + offset); break;
                default: addr = (ushort)(0); break;
            }

            // Up to three passes. Each pass writes with up to TRIALNUM trials, then optionally
            // verifies with up to TRIALNUM reads.
            for (int i = 0; i < 3; i++)
            {
                rcv_status = -1;
                for (int j = 0; j < TRIALNUM; j++)
                {
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);

                    // 2018/3/26 指定アドレスに指定したデータを256byte書き込む
                    value = setSE1(addr);
                    if (value == true)
                    {
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag != false);
                        if (timeout_timer.Enabled == true)
                        {
                            timeout_timer.Stop();
                        }
                        // The pause runs only after the address reply, not after the data reply
                        // below.
                        Thread.Sleep(300);

                        switch (rcv_status)
                        {
                            case 0: error_code = ErrorCode.NULL; break;
                            case 1:
                                // The data goes out only on status 1 with one of three accepted
                                // return codes. Any other code is GET_ERRORCODE and is retried.
                                if (returnCode.CompareTo(CmdProc.ErrorParam.NO_ERROR) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.RESPONCE_MODE) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.ACCEPTED) == 0)
                                {
                                    timeout_timer.Start();
                                    Thread.Sleep(WAIT_TIME_CMP);
                                    setData(data, length);
                                    do
                                    {
                                        Thread.Sleep(SN_NUM);
                                    } while (rcv_flag != false);
                                    if (timeout_timer.Enabled == true)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    switch (rcv_status)
                                    {
                                        case 0: error_code = ErrorCode.NULL; break;
                                        case 1:
                                            // The data reply needs RESPONCE_MODE or NO_ERROR;
                                            // ACCEPTED here becomes GET_ERRORCODE.
                                            if (returnCode.CompareTo(CmdProc.ErrorParam.RESPONCE_MODE) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NO_ERROR) == 0)
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = ErrorCode.GET_ERRORCODE;
                                            }
                                            break;
                                        case 2: error_code = ErrorCode.TIMEOUT; break;
                                        case 3: error_code = ErrorCode.DISCONNECT; break;
                                        default: error_code = ErrorCode.NOT_RESPONSE; break;
                                    }
                                }
                                else
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case 2: error_code = ErrorCode.TIMEOUT; break;
                            case 3: error_code = ErrorCode.DISCONNECT; break;
                            default: error_code = ErrorCode.NOT_RESPONSE; break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled == true)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // SUCCESS forces j to TRIALNUM so the trial loop exits and the pass goes on to
                    // the check.
                    if (error_code == ErrorCode.SUCCESS)
                    {
                        j = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        if (j == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (j == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // 2018/3/28 リトライしてリセットをかなり待ってからTCPを行う
                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            // Each reconnect attempt is followed by WAIT_TIME, and the loop stops
                            // at the first one that sets okNetWork.
                            initNetwork(CmdProc.CommandMode.Shell3);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // The link is closed before it is reopened, unlike the DISCONNECT branch,
                        // which reconnects directly.
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);
                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            initNetwork(CmdProc.CommandMode.Shell3);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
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

                // A trial loop that ran out after a reconnect still ends here with TOP.
                if (error_code != ErrorCode.SUCCESS)
                {
                    process_type = ProcessType.TOP;
                    return false;
                }

                if (check == true)
                {
                    // rcv_status is cleared once per verification stage, not once per read.
                    rcv_status = -1;
                    check_okng = false;

                    for (int j = 0; j < TRIALNUM; j++)
                    {
                        timeout_timer.Start();
                        Thread.Sleep(WAIT_TIME_CMP);

                        // 2018/3/26　SPI-ROMの指定位置のデータ取得コマンド（256byte）を送る
                        value = getSE1(addr);
                        if (value == true)
                        {
                            do
                            {
                                Thread.Sleep(SN_NUM);
                            } while (rcv_flag != false);
                            if (timeout_timer.Enabled == true)
                            {
                                timeout_timer.Stop();
                            }
                            Thread.Sleep(300);

                            // Status 0 means data arrived and counts as SUCCESS whether or not it
                            // matched. Only check_okng carries the comparison result.
                            switch (rcv_status)
                            {
                                case 0:
                                    byte[] _data = new byte[rcvLength];
                                    // 2018/3/26 SPI-ROMから返ってきたデータをディープコピー
                                    for (int k = 0; k < rcvLength; k++)
                                    {
                                        _data[k] = rcvData[k];
                                    }

                                    // 2018/3/26 返ってきたデータがP1データと一致するか　1つでも合わないデータがあったら次のループにいかない
                                    if (rcvLength == 256)
                                    {
                                        // With a 256-byte reply, check_okng is true only if all
                                        // 256 bytes equal the packed buffer.
                                        check_okng = true;
                                        for (int k = 0; k < 256; k++)
                                        {
                                            if (_data[k] == data[k] & check_okng == true)
                                            {
                                                check_okng = true;
                                            }
                                            else
                                            {
                                                check_okng = false;
                                            }
                                        }
                                    }
                                    error_code = ErrorCode.SUCCESS;
                                    break;
                                case 1: error_code = ErrorCode.GET_ERRORCODE; break;
                                case 2: error_code = ErrorCode.TIMEOUT; break;
                                case 3: error_code = ErrorCode.DISCONNECT; break;
                                default: error_code = ErrorCode.NOT_RESPONSE; break;
                            }
                        }
                        else
                        {
                            if (timeout_timer.Enabled == true)
                            {
                                timeout_timer.Stop();
                            }
                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // GET_ERRORCODE and TIMEOUT leave both fields unchanged and go to the next
                        // read. The remaining cases match the write loop.
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            j = TRIALNUM;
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
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {
                                initNetwork(CmdProc.CommandMode.Shell3);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            shutDownNetwork();
                            Thread.Sleep(WAIT_TIME);
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {
                                initNetwork(CmdProc.CommandMode.Shell3);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NULL)
                        {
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
                    }/*.....for (int j = 0; j < TRIALNUM..*/
                }/*..if (check == true)...*/
                else
                {
                    // With no check requested, one successful write ends the passes.
                    check_okng = true;
                }
                if (check_okng == true)
                {
                    break;/*......for (int i = 0; i < 3...*/
                }
            }/*.....for (int i = 0; i < 3...*/

            // When check is set, true means a read-back matched the packed block; otherwise it
            // means the write succeeded.
            return check_okng;
        }
    }
}
