/*
 * Reads three-channel lookup tables from the projector bank by bank and writes a small M2 block
 * back to it. Results are reported only through the shared process_type field, not through return
 * values. Each method calls setToCompatible first and goes on only while process_type is DO. It
 * then calls sendN_Comp and repeats a send, poll and decide cycle: start timeout_timer, send a
 * command, sleep until rcv_flag clears, stop the timer, and map rcv_status to an ErrorCode. Failed
 * attempts are retried up to TRIALNUM times, with reconnects for disconnects and missing
 * responses, and setToCEDIA runs only after every step has succeeded. readLutFromSAX hands four
 * projector types to readLutFromSAX_ZEUS, which follows the same flow with lower command numbers.
 */
using System.Windows.Forms;

namespace AppCtrl
{
    public partial class AppControl
    {
        // -----------------------------------------------
        // L2 and P1
        public void readLutFromSAX(int type,
                                              bool backup)
        {
            // Fills one set of red, green and blue tables. type picks the family (0 the l2pro
            // arrays, 1 the l2ip arrays, 2 the p1 arrays), and backup picks the _backup copies
            // when true. The caller learns the outcome only from process_type: DO after full
            // success, or TOP, CLOSE or RE_BOOT otherwise. For ZEUS_Z1, NX9, NX7 and NX5 the whole
            // job is handed to readLutFromSAX_ZEUS.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                // The return right after the hand-off keeps this method's own setToCompatible and
                // setToCEDIA calls from running on top of the ones the ZEUS variant makes itself.
                readLutFromSAX_ZEUS(type, backup);
                return;
            }

            // SET COMPATIBLE
            setToCompatible();

            // setToCompatible reports through process_type. Anything other than DO ends the method
            // here with that state unchanged, before any bank is requested, with the arrays
            // untouched and without a setToCEDIA call.
            if (process_type != ProcessType.DO)
            {
                return;
            }

            // Sent once per call, after compatible mode is confirmed and before the first bank
            // request, not once per bank.
            Program.mainCtrl.sendN_Comp();

            // The outer loop walks c = 0, 1, 2, which pick the red, green and blue arrays in the
            // decode step. Every bank of one colour is read before the next colour starts, so a
            // failure in green leaves red complete and blue untouched.
            for (int c = 0; c < 3; c++)
            {
                int bank_num;
                // Banks per colour: type 0 reads 40, every other type reads 32. If each reply
                // carries 256 bytes, a bank covers 128 table positions, so type 0 can reach
                // position 5119 and the others 4095, always capped by L2PROLUT_LENGTH.
                switch (type)
                {
                    case 0:
                        bank_num = 40;
                        break;
                    case 1:
                        bank_num = 32;
                        break;
                    case 2:
                        bank_num = 32;
                        break;
                    default:
                        bank_num = 32;
                        break;
                }

                // Each bank is a separate request with its own retry budget. A bank that fails
                // after all attempts ends the whole read, leaving earlier banks already written
                // into the target arrays.
                for (int bank = 0; bank < bank_num; bank++)
                {
                    ushort dmp_cmd;
                    // Command base by colour and type. Type 0 uses 0x2C00, 0x2D00 and 0x2E00 for c
                    // = 0, 1, 2; type 1 uses 0x3000, 0x3100 and 0x3200; type 2 uses 0x3400, 0x3500
                    // and 0x3600. Any type above 2 is sent with the type 2 commands.
                    switch (c)
                    {
                        case 0:
                            if (type == 0)
                            {
                                dmp_cmd = 0x2C00;
                            }
                            else if (type == 1)
                            {
                                dmp_cmd = 0x3000;
                            }
                            else if (type == 2)
                            {
                                dmp_cmd = 0x3400;
                            }
                            else
                            {
                                dmp_cmd = 0x3400;
                            }
                            break;
                        case 1:
                            if (type == 0)
                            {
                                dmp_cmd = 0x2D00;
                            }
                            else if (type == 1)
                            {
                                dmp_cmd = 0x3100;
                            }
                            else if (type == 2)
                            {
                                dmp_cmd = 0x3500;
                            }
                            else
                            {
                                dmp_cmd = 0x3500;
                            }
                            break;
                        case 2:
                            if (type == 0)
                            {
                                dmp_cmd = 0x2E00;
                            }
                            else if (type == 1)
                            {
                                dmp_cmd = 0x3200;
                            }
                            else if (type == 2)
                            {
                                dmp_cmd = 0x3600;
                            }
                            else
                            {
                                dmp_cmd = 0x3600;
                            }
                            break;
                        default:
                            dmp_cmd = 0x3150;
                            break;
                    }
                    // The bank number goes into the low byte. Green (c = 1) of type 0 at bank 5
                    // gives 0x2D00 + 5 = 0x2D05. The highest type 0 bank, 39, gives 0x2C27 for
                    // red, so the sum never reaches the next colour's base.
                    dmp_cmd = (ushort)(dmp_cmd + bank);

                    // issue C11h
                    rcv_status = -1;
                    // The -1 written just above is set once per bank, not once per attempt. A
                    // status still at -1 when it is read falls to the default case and becomes
                    // NOT_RESPONSE.
                    for (int j = 0; j < TRIALNUM; j++)
                    {
                        // The timer is started before the pause and the send so it covers the
                        // whole exchange. Both the reply path and the send-failure path stop it
                        // below.
                        timeout_timer.Start();
                        // WAIT_TIME_CMP is paid before every send, retries included, so a bank
                        // that needs every attempt pays it TRIALNUM times.
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                        // getC11 returning true means the request went out and a reply is awaited.
                        // False leads to NOT_SETCOMMAND, which ends the method with TOP without
                        // trying again.
                        bool ret = getC11(dmp_cmd);
                        if (ret == true)
                        {
                            // The loop sleeps SN_NUM ms at least once, then keeps sleeping while
                            // rcv_flag is true. Nothing in this loop changes rcv_flag, so it ends
                            // only when the flag is cleared elsewhere, and it has no upper bound
                            // of its own.
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag);

                            // The timer is stopped only while it is still enabled, so this step
                            // behaves the same whether or not the timer was already disabled
                            // during the wait.
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }

                            // A fixed 300 ms pause follows every reply before the status is read.
                            // A fully successful type 0 read makes 120 requests (3 colours × 40
                            // banks), so these pauses alone add 36 seconds; types 1 and 2 make 96
                            // requests, adding 28.8 seconds.
                            System.Threading.Thread.Sleep(300);

                            // Status 0 means data arrived and is decoded into the arrays. Status 1
                            // maps to GET_ERRORCODE, 2 to TIMEOUT and 3 to DISCONNECT. Any other
                            // value, including the initial -1, maps to NOT_RESPONSE.
                            switch (rcv_status)
                            {
                                case 0:
                                    // rcvData holds 16-bit values high byte first, two bytes per
                                    // step of k. The target index (bank*256 + k)/2 equals bank*128
                                    // + k/2. For example, bank 3 with k = 10 gives (768 + 10)/2 =
                                    // 389, and bytes 0x12 then 0x34 at that spot store 0x1234.
                                    for (int k = 0; k < rcvLength; k += 2)
                                    {
                                        // c picks the colour, type picks the array family and
                                        // backup picks the copy. For a type above 2 no branch
                                        // matches, so the reply is read, nothing is stored, and
                                        // the attempt still ends as SUCCESS.
                                        switch (c)
                                        {
                                            case 0:
                                                if (type == 0)
                                                {
                                                    if (backup)
                                                    {
                                                        // All eighteen stores below use this same bound,
                                                        // L2PROLUT_LENGTH, whichever family and copy is
                                                        // being filled. Positions at or past it are skipped
                                                        // silently rather than ending the read.
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            // rcvData[k] is shifted into the upper eight bits
                                                            // and rcvData[k + 1] is added as the lower part,
                                                            // giving one table value per byte pair.
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proRed_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proRed[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 1)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipRed_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipRed[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 2)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Red_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Red[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                break;
                                            // Green arrays for each family use the same index
                                            // formula, bound and byte order as red.
                                            case 1:
                                                if (type == 0)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proGreen_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proGreen[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 1)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipGreen_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipGreen[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 2)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Green_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Green[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                break;
                                            // Blue arrays for each family, again with the same
                                            // index formula and bound.
                                            case 2:
                                                if (type == 0)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proBlue_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proBlue[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 1)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipBlue_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipBlue[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 2)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Blue_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Blue[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    // SUCCESS is recorded once the whole reply has been walked,
                                    // even if some or all of its positions fell beyond
                                    // L2PROLUT_LENGTH and were dropped.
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
                        }
                        else
                        {
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // This decision runs after every attempt and chooses between retrying,
                        // reconnecting or leaving with a new process_type.
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            // Setting j to TRIALNUM ends the attempt loop after this pass, because
                            // j++ then fails j < TRIALNUM. process_type is set to DO again so the
                            // next bank and the closing checks see success.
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
                            // Device error replies and timeouts pass through the empty branches
                            // above to the next attempt with no reconnect. A disconnect reconnects
                            // without shutting the network down first: up to CONNECT_TRIALNUM
                            // calls to initNetwork, each followed by WAIT_TIME, stopping at the
                            // first that leaves okNetWork true.
                            for (int i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.STS);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            // If no reconnect worked, the method sets RE_BOOT and returns. A
                            // successful reconnect simply moves on to the next attempt, so it uses
                            // up one of the TRIALNUM tries for this bank.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // re-connect
                            shutDownNetwork();
                            // Unlike the disconnect case, a missing response first tears the
                            // connection down with shutDownNetwork and waits WAIT_TIME before
                            // running the same reconnect loop.
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.STS);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            // The same rule applies here: a connection that cannot be restored
                            // ends the method with RE_BOOT, and the remaining banks are never
                            // requested.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }

                        }
                        else if (error_code == ErrorCode.NULL)
                        {
                            process_type = ProcessType.CLOSE;
                            return;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            // getC11 could not send the request, so the method stops at once with
                            // TOP instead of spending the remaining attempts.
                            process_type = ProcessType.TOP;
                            return;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE;
                            return;
                        }
                    }
                    // A bank that no attempt read ends the method with TOP.
                    if (error_code != ErrorCode.SUCCESS)
                    {
                        // This is reached when the attempts ran out on device errors or timeouts,
                        // or when a reconnect succeeded on the last attempt and left no attempt to
                        // retry the bank.
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
            }

            // SET CIA-96-PRO-MODE
            setToCEDIA();

            // setToCEDIA, called just above, is reached only after every bank of all three colours
            // has succeeded. Whatever it leaves in process_type is what the caller sees.
            if (process_type != ProcessType.DO)
            { return; }

        }

        /// <summary>
        /// Uses the same read flow as readLutFromSAX, with the same arrays, bank counts, decoding,
        /// retries and process_type outcomes; only the command bases differ, each 0x400 lower. Type
        /// 0 uses 0x2800, 0x2900 and 0x2A00, type 1 uses 0x2C00, 0x2D00 and 0x2E00, and type 2 uses
        /// 0x3000, 0x3100 and 0x3200. It does not check PJ_Type itself, so a direct call sends
        /// these commands to any projector. The same value can request different tables: 0x2C00
        /// asks for type 1 red here but type 0 red in readLutFromSAX.
        /// </summary>
        public void readLutFromSAX_ZEUS(int type,
                                              bool backup)
        {
            // SET COMPATIBLE
            setToCompatible();

            // If setToCompatible did not leave DO, the method leaves before any request, and the
            // arrays keep whatever they held before the call.
            if (process_type != ProcessType.DO)
            {
                return;
            }

            // As on the main path, sendN_Comp is sent once, ahead of the first bank.
            Program.mainCtrl.sendN_Comp();

            // The colours are read in red, green, blue order, and a failure stops the read
            // part-way through that sequence.
            for (int c = 0; c < 3; c++)
            {
                int bank_num;
                // Bank counts match readLutFromSAX. With the lower bases, type 0 red runs from
                // 0x2800 to 0x2827 across its 40 banks.
                switch (type)
                {
                    case 0:
                        bank_num = 40;
                        break;
                    case 1:
                        bank_num = 32;
                        break;
                    case 2:
                        bank_num = 32;
                        break;
                    default:
                        bank_num = 32;
                        break;
                }

                for (int bank = 0; bank < bank_num; bank++)
                {
                    ushort dmp_cmd;
                    // The ZEUS command bases by colour and type. A type above 2 falls back to the
                    // type 2 values 0x3000, 0x3100 and 0x3200.
                    switch (c)
                    {
                        case 0:
                            if (type == 0)
                            {
                                dmp_cmd = 0x2800;
                            }
                            else if (type == 1)
                            {
                                dmp_cmd = 0x2C00;
                            }
                            else if (type == 2)
                            {
                                dmp_cmd = 0x3000;
                            }
                            else
                            {
                                dmp_cmd = 0x3000;
                            }
                            break;
                        case 1:
                            if (type == 0)
                            {
                                dmp_cmd = 0x2900;
                            }
                            else if (type == 1)
                            {
                                dmp_cmd = 0x2D00;
                            }
                            else if (type == 2)
                            {
                                dmp_cmd = 0x3100;
                            }
                            else
                            {
                                dmp_cmd = 0x3100;
                            }
                            break;
                        case 2:
                            if (type == 0)
                            {
                                dmp_cmd = 0x2A00;
                            }
                            else if (type == 1)
                            {
                                dmp_cmd = 0x2E00;
                            }
                            else if (type == 2)
                            {
                                dmp_cmd = 0x3200;
                            }
                            else
                            {
                                dmp_cmd = 0x3200;
                            }
                            break;
                        default:
                            dmp_cmd = 0x3150;
                            break;
                    }
                    // For example, blue (c = 2) of type 1 at bank 7 gives 0x2E00 + 7 = 0x2E07.
                    dmp_cmd = (ushort)(dmp_cmd + bank);

                    // issue C11h
                    rcv_status = -1;
                    // This is the same attempt loop as the main path. rcv_status is reset to -1
                    // only once per bank, just above, and not on each retry.
                    for (int j = 0; j < TRIALNUM; j++)
                    {
                        timeout_timer.Start();
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                        // getC11 receives the ZEUS command value. Everything after the send is
                        // judged the same way as in readLutFromSAX.
                        bool ret = getC11(dmp_cmd);
                        if (ret == true)
                        {
                            // The method waits for rcv_flag to clear, sleeping SN_NUM ms per
                            // check. It has no limit of its own and depends on the flag being
                            // cleared elsewhere.
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag);

                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }

                            // The same fixed 300 ms pause follows each reply, so a full read again
                            // costs 36 seconds of pauses for type 0 or 28.8 seconds for types 1
                            // and 2.
                            System.Threading.Thread.Sleep(300);

                            switch (rcv_status)
                            {
                                case 0:
                                    // The decode matches the main path. A 256-byte reply for type
                                    // 0 bank 39 fills positions 4992 to 5119 (39 × 128 = 4992), as
                                    // far as L2PROLUT_LENGTH allows.
                                    for (int k = 0; k < rcvLength; k += 2)
                                    {
                                        switch (c)
                                        {
                                            case 0:
                                                if (type == 0)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proRed_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proRed[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 1)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipRed_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipRed[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 2)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Red_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Red[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                break;
                                            case 1:
                                                if (type == 0)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proGreen_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proGreen[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 1)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipGreen_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipGreen[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 2)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Green_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Green[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                break;
                                            case 2:
                                                if (type == 0)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proBlue_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2proBlue[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 1)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipBlue_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.l2ipBlue[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                else if (type == 2)
                                                {
                                                    if (backup)
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Blue_backup[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((bank * 256 + k) / 2 < L2PROLUT_LENGTH)
                                                        {
                                                            int data1 = rcvData[k + 0] << 8;
                                                            int data2 = rcvData[k + 1];
                                                            this.p1Blue[(bank * 256 + k) / 2] = (ushort)(data1 + data2);
                                                        }
                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    // SUCCESS is recorded after the reply has been walked, whether
                                    // or not any value was actually stored.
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
                        }
                        else
                        {
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        if (error_code == ErrorCode.SUCCESS)
                        {
                            // Forcing j to TRIALNUM ends the attempt loop for this bank, and DO
                            // lets the bank loop continue.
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
                            // Device errors and timeouts fall through to another attempt. A
                            // disconnect runs up to CONNECT_TRIALNUM initNetwork calls, with
                            // WAIT_TIME after each, and stops once okNetWork is true.
                            for (int i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.STS);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            // If the connection could not be restored, the method sets RE_BOOT and
                            // returns. After a successful reconnect the loop goes on to the next
                            // attempt.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // re-connect
                            shutDownNetwork();
                            // For a missing response the network is shut down and the method waits
                            // WAIT_TIME before reconnecting, unlike the disconnect path.
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.STS);
                                System.Threading.Thread.Sleep(WAIT_TIME);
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

                        }
                        else if (error_code == ErrorCode.NULL)
                        {
                            process_type = ProcessType.CLOSE;
                            return;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            // A request that could not be sent ends the read with TOP and no
                            // further attempts.
                            process_type = ProcessType.TOP;
                            return;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE;
                            return;
                        }
                    }
                    // A bank that no attempt read ends the method with TOP.
                    if (error_code != ErrorCode.SUCCESS)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
            }

            // SET CIA-96-PRO-MODE
            setToCEDIA();

            // setToCEDIA, just above, runs only after all banks of all colours succeeded, and its
            // result in process_type is left for the caller.
            if (process_type != ProcessType.DO)
            { return; }

        }

        // For M2
        public void writeM2ToSPIROM()
        {
            // Sends a 256-byte block holding the nine dataM2 values in two steps. First setSE1 is
            // sent with the bank number from setM2BankNo; once that is accepted, setData sends the
            // block. The outcome goes to process_type as in the read methods. In this method an
            // empty reply at either step ends with CLOSE, and a device error or timeout on the
            // last attempt ends at once with TOP.
            bool ret;
            ushort data;
            // data_array_len must stay equal to the length of data_array, because the fill loop
            // writes every index below it and setData is told to send 256 bytes.
            byte[] data_array = new byte[256];
            int data_array_len = 256;

            // SET COMPATIBLE
            setToCompatible();

            // The same precondition as the read methods applies: nothing is built or sent unless
            // setToCompatible leaves DO.
            if (process_type != ProcessType.DO)
            {
                return;
            }
            // sendN_Comp is sent before the block is built and before the bank number is fetched.
            Program.mainCtrl.sendN_Comp();

            // create data to write
            for (int i = 0; i < data_array_len; i++)
            {
                // The first 18 bytes (3 * 6) carry dataM2[0] through dataM2[8], high byte first.
                // For example, i = 4 and i = 5 both read dataM2[2], so 0xABCD becomes 0xAB then
                // 0xCD. The remaining 238 bytes are zero.
                if (i < 3 * 6)
                {
                    data = dataM2[i / 2];
                    if (i % 2 == 0)
                    {
                        // An even i takes the upper eight bits of the value: masking keeps them
                        // and the shift moves them down into a byte.
                        data_array[i] = (byte)((data & 0xFF00) >> 8);
                    }
                    else
                    {
                        data_array[i] = (byte)(data & 0x00FF);
                    }
                }
                else
                {
                    data_array[i] = 0x00;
                }
            }

            // data is reused here. It served as scratch while the block was built and now holds
            // the bank number for setSE1, so the block must be filled before this line overwrites
            // it.
            data = setM2BankNo();
            // Data Read via SPICOM1 is NO-Date Reference
            if (0x2CC9 == data)
            {
                // A bank value of 0x2CC9 ends the write with TOP before anything is sent. Like
                // every early return in this file, it skips the closing setToCEDIA call.
                process_type = ProcessType.TOP;
                return;
            }

            // rcv_status is reset once for the whole write, not for each attempt or each of the
            // two steps.
            rcv_status = -1;
            for (int j = 0; j < TRIALNUM; j++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // The first step sends only the bank number. The block itself goes out only if
                // this step's reply is accepted.
                ret = setSE1(data);
                if (ret == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    // A fixed 2000 ms pause follows the first reply. Each attempt therefore takes
                    // at least WAIT_TIME_CMP + SN_NUM + 2000 ms before the block is even sent.
                    System.Threading.Thread.Sleep(2000);

                    // Here status 0 means an empty reply and maps to NULL, unlike the read methods
                    // where 0 carries data. Status 1 is a well-formed reply that is then judged by
                    // returnCode.
                    switch (rcv_status)
                    {
                        case 0:		// nothing data
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:		// format OK
                            // The first step is accepted when returnCode is COMMAND_CORRECT,
                            // NORMAL_STRUCTURE or COMMUNICATION_END_WAIT. Any other code becomes
                            // GET_ERRORCODE, and the block is not sent on this attempt.
                            if ((returnCode == Network_Library.CmdProc.ErrorParam.COMMAND_CORRECT) ||
                                (returnCode == Network_Library.CmdProc.ErrorParam.NORMAL_STRUCTURE) ||
                                (returnCode == Network_Library.CmdProc.ErrorParam.COMMUNICATION_END_WAIT))
                            {
                                // The second step, within the same attempt, repeats the first
                                // step's pattern: timer start, WAIT_TIME_CMP pause, send, and
                                // polling rcv_flag every SN_NUM ms.
                                timeout_timer.Start();
                                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                // setData sends the full 256-byte block. Whether it was accepted
                                // is judged only from rcv_status and returnCode after the poll.
                                setData(data_array, 256);

                                do
                                {
                                    System.Threading.Thread.Sleep(SN_NUM);
                                } while (rcv_flag);
                                if (timeout_timer.Enabled)
                                {
                                    timeout_timer.Stop();
                                }

                                // Status mapping after setData: 2 becomes TIMEOUT, 0 becomes NULL,
                                // 1 is judged by returnCode, 3 becomes DISCONNECT and anything
                                // else becomes NOT_RESPONSE.
                                switch (rcv_status)
                                {
                                    // Status 2 after setData means no reply arrived in time.
                                    case 2:     // nothing data to receive
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 0:		// nothing data
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case 1:		// format OK
                                        // This check is stricter than the first step's.
                                        // COMMAND_CORRECT was accepted for setSE1, but the block
                                        // counts as written only with NORMAL_STRUCTURE or
                                        // COMMUNICATION_END_WAIT.
                                        if ((returnCode == Network_Library.CmdProc.ErrorParam.NORMAL_STRUCTURE) ||
                                            (returnCode == Network_Library.CmdProc.ErrorParam.COMMUNICATION_END_WAIT))
                                        {
                                            error_code = ErrorCode.SUCCESS;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        }
                                        break;
                                    case 3:		// interface want to disconnect
                                        error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:	// no response stream
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                // A well-formed first reply with a returnCode outside the three
                                // accepted values is treated as a device error, and the attempt
                                // ends without sending the block.
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:		// format time out
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		// interface want to disconnect
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:	// no response stream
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
                    // setSE1 could not send, so the code records NOT_SETCOMMAND, which below ends
                    // the write with TOP at once.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // Forcing j to TRIALNUM ends the attempt loop after a confirmed write, and DO
                    // carries on to setToCEDIA.
                    j = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Unlike the read methods, a device error ends the write with TOP as soon as
                    // it happens on the last attempt, where j equals TRIALNUM - 1. For instance,
                    // if TRIALNUM were 3, a third failing attempt (j = 2) would return here.
                    if (j == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    // Timeouts follow the same rule: they are retried until the last attempt,
                    // which returns TOP.
                    if (j == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // A disconnect is followed by up to CONNECT_TRIALNUM initNetwork calls, with
                    // WAIT_TIME after each, stopping once okNetWork is true. Success moves on to
                    // the next attempt, and the whole sequence is sent again from setSE1.
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.STS);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                        {
                            break;
                        }
                    }
                    if (!okNetWork)
                    {
                        // If the connection could not be restored, the write ends with RE_BOOT
                        // before any further attempt.
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // re-connect
                    shutDownNetwork();
                    // A missing response shuts the network down and waits WAIT_TIME before the
                    // same reconnect loop runs.
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.STS);
                        System.Threading.Thread.Sleep(WAIT_TIME);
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

                }
                else if (error_code == ErrorCode.NULL)
                {
                    // An empty reply at either step ends the write with CLOSE straight away,
                    // without retrying.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A setSE1 call that could not be sent ends the write with TOP.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    // Any error code not handled above ends the write with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

            // A write that no attempt completed ends the method with TOP.
            if (error_code != ErrorCode.SUCCESS)
            {
                // Every other failure returns inside the loop, so this is reached only when a
                // reconnect succeeded on the last attempt and no attempt remained to repeat the
                // write.
                process_type = ProcessType.TOP;
                return;
            }

            // SET CIA-96-PRO-MODE
            setToCEDIA();

            // setToCEDIA, just above, is reached only after a confirmed write, and its result in
            // process_type is what the caller sees.
            if (process_type != ProcessType.DO)
            { return; }
        }

    }
}
