/*
 * Reads and writes M2 blocks of nine 16-bit words per SPI-ROM index, moving them between the
 * projector and the arrays dataM2 and dataM2_init through request/reply exchanges. Each public
 * method first sends ZEUS_Z1, NX9, NX7 and NX5 projectors to its _ZEUS twin, whose command table
 * runs to index 31 rather than 15. Every exchange follows the same steps. It starts timeout_timer
 * and sends through getSE1, setSE1 or setData. It then sleeps until rcv_flag is false and reads
 * rcv_status, rcvData, rcvLength and returnCode. Nothing is returned: results come back only
 * through error_code and process_type, and the calling thread blocks in Thread.Sleep throughout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// For Serial. Make virtual COM.
using System.IO.Ports;
// For Byte-array conversion.
// For FileIO select dialog
// For exception handling

using System.Threading;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Back up each M2 into dataM2_init.
        /// </summary>
        /// <param name="num">SPI-ROM N: 0, 1, 2 ,,, max.</param>
        public void backUpM2ToFile(int num)
        {
            // The projector types listed here use the 32-entry read table in backUpM2ToFile_ZEUS;
            // the rest of this method serves all other types.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                backUpM2ToFile_ZEUS(num);
                return;
            }
            bool ret;
            ushort command;
            byte[] data_m2 = new byte[256];
            int i;

            // Maps num to the read command 0x2CB0 + num, so num 10 gives 0x2CBA; any num outside
            // 0..15, negative ones included, reuses 0x2CBF.
            switch (num)
            {
                case 0: command = 0x2CB0; break;
                case 1: command = 0x2CB1; break;
                case 2: command = 0x2CB2; break;
                case 3: command = 0x2CB3; break;
                case 4: command = 0x2CB4; break;
                case 5: command = 0x2CB5; break;
                case 6: command = 0x2CB6; break;
                case 7: command = 0x2CB7; break;
                case 8: command = 0x2CB8; break;
                case 9: command = 0x2CB9; break;
                case 10: command = 0x2CBA; break;
                case 11: command = 0x2CBB; break;
                case 12: command = 0x2CBC; break;
                case 13: command = 0x2CBD; break;
                case 14: command = 0x2CBE; break;
                case 15: command = 0x2CBF; break;
                default: command = 0x2CBF; break;
            }

            // Reset once before the loop, not per attempt, so a later attempt starts from whatever
            // status the previous one left; -1 itself falls to the default case and counts as
            // NOT_RESPONSE.
            rcv_status = -1;
            // Each pass is one attempt: send, wait, classify the reply into error_code, then
            // react. SUCCESS ends the loop. GET_ERRORCODE and TIMEOUT simply go on to the next
            // attempt and leave process_type unchanged. DISCONNECT and NOT_RESPONSE go on only
            // after a successful reconnect, and every other outcome sets process_type and returns.
            for (i = 0; i < TRIALNUM; i++)
            {
                // Started before the send; below it is stopped only if it is still enabled once
                // the reply wait is over.
                timeout_timer.Start(); // Set wait time-out.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // A false return skips the reply wait entirely and leads to NOT_SETCOMMAND, which
                // ends the method with TOP.
                ret = getSE1(command);
                if (ret == true)
                {
                    // Polls every SN_NUM milliseconds and leaves only once rcv_flag reads false;
                    // the do/while form sleeps at least once even if the flag is already clear.
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    // Checking Enabled first means Stop is called only on a timer that is still
                    // running.
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    System.Threading.Thread.Sleep(300);
                    // Status codes: 0 reply received, 1 reply carried an error code, 2 time-out, 3
                    // disconnect; any other value, including the -1 reset, is treated as no
                    // response.
                    switch (rcv_status)
                    {
                        case 0:
                            // Copies exactly rcvLength bytes out of the receive buffer before the
                            // length is judged.
                            byte[] work_data = new byte[rcvLength];
                            for (int n = 0; n < rcvLength; n++)
                            {
                                work_data[n] = rcvData[n];
                            }
                            // Only a reply of exactly 256 bytes is accepted; any other length,
                            // even with status 0, is classed as GET_ERRORCODE and the next attempt
                            // is made.
                            if (rcvLength == 256)
                            {
                                for (int n = 0; n < 256; n++)
                                {
                                    // Only bytes 0..17 are decoded. Each even/odd pair forms one
                                    // big-endian word stored at dataM2_init[num * 9 + n / 2].
                                    // Example: num 2 with bytes 0x01 and 0x02 at n 4 and 5 gives
                                    // dataM2_init[20] = 0x0102.
                                    if (n < 18)
                                    {
                                        if (n % 2 == 0)
                                        {
                                            // The even byte overwrites the whole word with the
                                            // high byte and a zero low byte, so the odd byte added
                                            // next lands on clean bits.
                                            dataM2_init[num * 9 + n / 2] = (ushort)(work_data[n] << 8);
                                        }
                                        else
                                        {
                                            // Adding the low byte acts like OR here, because the
                                            // even step left bits 0..7 at zero.
                                            dataM2_init[num * 9 + n / 2] += work_data[n];
                                        }
                                    }
                                    data_m2[n] = work_data[n] ;
                                }
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }                            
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
                    // Nothing was sent, so no reply is awaited; the timer started for this attempt
                    // is stopped here instead.
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting the counter to TRIALNUM makes the loop test fail after the
                    // increment, so a success ends all attempts with process_type DO.
                    i = (ushort)TRIALNUM;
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
                    // Tries up to CONNECT_TRIALNUM reconnects in high-speed command mode, each
                    // followed by WAIT_TIME, and stops at the first one that sets okNetWork; the
                    // attempt loop then carries on with the next send.
                    for (int n = 0; n < CONNECT_TRIALNUM; n++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    // No reconnect succeeded, so RE_BOOT is set and the method returns without
                    // using the remaining attempts.
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT; ;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Unlike the DISCONNECT case, the link is shut down and WAIT_TIME passes
                    // before reconnecting.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int n = 0; n < CONNECT_TRIALNUM; n++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork == false)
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
                    // A command that could not be sent returns at once with TOP, without using the
                    // remaining attempts.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }
        /// <summary>
        /// Back up each M2 into dataM2_init. ZEUS,NX9,NX7,NX5
        /// </summary>
        /// <param name="num">SPI-ROM N: 0, 1, 2 ,,, max.</param>
        public void backUpM2ToFile_ZEUS(int num)
        {
            bool ret;
            ushort command;
            byte[] data_m2 = new byte[256];
            int i;

            // The read command is 0x3330 + num for num 0..31, so num 20 gives 0x3344; any other
            // num reuses 0x334F.
            switch (num)
            {
                case 0: command = 0x3330; break;
                case 1: command = 0x3331; break;
                case 2: command = 0x3332; break;
                case 3: command = 0x3333; break;
                case 4: command = 0x3334; break;
                case 5: command = 0x3335; break;
                case 6: command = 0x3336; break;
                case 7: command = 0x3337; break;
                case 8: command = 0x3338; break;
                case 9: command = 0x3339; break;
                case 10: command = 0x333A; break;
                case 11: command = 0x333B; break;
                case 12: command = 0x333C; break;
                case 13: command = 0x333D; break;
                case 14: command = 0x333E; break;
                case 15: command = 0x333F; break;
                case 16: command = 0x3340; break;
                case 17: command = 0x3341; break;
                case 18: command = 0x3342; break;
                case 19: command = 0x3343; break;
                case 20: command = 0x3344; break;
                case 21: command = 0x3345; break;
                case 22: command = 0x3346; break;
                case 23: command = 0x3347; break;
                case 24: command = 0x3348; break;
                case 25: command = 0x3349; break;
                case 26: command = 0x334A; break;
                case 27: command = 0x334B; break;
                case 28: command = 0x334C; break;
                case 29: command = 0x334D; break;
                case 30: command = 0x334E; break;
                case 31: command = 0x334F; break;
                default: command = 0x334F; break;
            }

            // Reset once for all attempts, with the same retry scheme as backUpM2ToFile.
            rcv_status = -1;
            for (i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start(); // Set wait time-out.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // Only the command code differs from the other variant; reply waiting and
                // classification below are the same.
                ret = getSE1(command);
                if (ret == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    System.Threading.Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:
                            byte[] work_data = new byte[rcvLength];
                            for (int n = 0; n < rcvLength; n++)
                            {
                                work_data[n] = rcvData[n];
                            }
                            // A reply must again be exactly 256 bytes. Its first 18 bytes become
                            // nine words in dataM2_init starting at num * 9, so num 31 fills
                            // indices 279..287.
                            if (rcvLength == 256)
                            {
                                for (int n = 0; n < 256; n++)
                                {
                                    if (n < 18)
                                    {
                                        if (n % 2 == 0)
                                        {
                                            dataM2_init[num * 9 + n / 2] = (ushort)(work_data[n] << 8);
                                        }
                                        else
                                        {
                                            dataM2_init[num * 9 + n / 2] += work_data[n];
                                        }
                                    }
                                    data_m2[n] = work_data[n];
                                }
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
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
                    // Ends the attempt loop with DO after the first successful read.
                    i = (ushort)TRIALNUM;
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
                    // Reconnects as in backUpM2ToFile; if okNetWork stays false after
                    // CONNECT_TRIALNUM tries, the method returns with RE_BOOT.
                    for (int n = 0; n < CONNECT_TRIALNUM; n++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // A status that fits no known code shuts the link down before the reconnect
                    // loop starts.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int n = 0; n < CONNECT_TRIALNUM; n++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork == false)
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
                    // getSE1 refused the command, so the method ends at once with TOP.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        /// <summary>
        /// Set M2 after imported matrix.
        /// </summary>
        /// <param name="type">false = create from SPI-Matrix temporary data M2, true = create from SPI-ROM corresponding to number of N.></param>
        /// <param name="num">Number of SPI.</param>
        public void importEachM2ToSPIROM(bool type, byte num)
        {
            // The listed types go to importEachM2ToSPIROM_ZEUS, whose write table covers n up to
            // 31.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                importEachM2ToSPIROM_ZEUS(type, num);
                return;
            }
            bool ret;
            ushort command;
            byte[] data_m2 = new byte[256];
            int data_size = 256;   // EEPROM-M2 Size
            ushort value;
            byte n;

            // num counts from 1, so num 1 selects block n 0. num 0 returns at once and leaves
            // process_type and error_code untouched.
            if (num > 0)
            {
                n = (byte)(num - 1);
            }
            else
            {
                return;
            }

            // Make a SPI-ROM data
            if (type == false)
            {
                // Builds the 256-byte image: bytes 0..17 hold nine words, high byte first, and
                // bytes 18..255 are zero.
                for (int i = 0; i < data_size; i++)
                {
                    if (i < 18)
                    {
                        // type false takes its words from dataM2[0..8]; for example, dataM2[3] =
                        // 0x1234 gives data_m2[6] = 0x12 and data_m2[7] = 0x34.
                        value = dataM2[i / 2];
                        if (i % 2 == 0)
                        {
                            data_m2[i] = (byte)((value & 0xFF00) >> 8);
                        }
                        else
                        {
                            data_m2[i] = (byte)(value & 0x00FF);
                        }
                    }
                    else
                    {
                        data_m2[i] = 0;
                    }
                }
            }
            else
            {
                // type true takes block n from dataM2_init in the layout backUpM2ToFile fills, so
                // num 3 gives n 2 and reads dataM2_init[18..26].
                for (int i = 0; i < data_size; i++)
                {
                    if (i < 18)
                    {
                        value = dataM2_init[i / 2 + n * 9];
                        if (i % 2 == 0)
                        {
                            data_m2[i] = (byte)((value & 0xFF00) >> 8);
                        }
                        else
                        {
                            data_m2[i] = (byte)(value & 0x00FF);
                        }
                    }
                    else
                    {
                        data_m2[i] = 0;
                    }
                }
            }

            // The write command is 0x2CA0 + n for n 0..15. A num above 16 gives n above 15 and
            // command 0, and the method then returns TOP before anything is sent.
            switch (n)
            {
                case 0: command = 0x2CA0; break;  // n = 0
                case 1: command = 0x2CA1; break;  // n = 1
                case 2: command = 0x2CA2; break;  // n = 2
                case 3: command = 0x2CA3; break;  // n = 3
                case 4: command = 0x2CA4; break;  // n = 4
                case 5: command = 0x2CA5; break;  // n = 5
                case 6: command = 0x2CA6; break;  // n = 6
                case 7: command = 0x2CA7; break;  // n = 7
                case 8: command = 0x2CA8; break;  // n = 8
                case 9: command = 0x2CA9; break;  // n = 9
                case 10: command = 0x2CAA; break; // n = 10
                case 11: command = 0x2CAB; break; // n = 11
                case 12: command = 0x2CAC; break; // n = 12
                case 13: command = 0x2CAD; break; // n = 13
                case 14: command = 0x2CAE; break; // n = 14
                case 15: command = 0x2CAF; break; // n = 15
                default: command = 0; break;
            }

            // Command 0 marks an index that this table has no code for.
            if (command == 0)
            {
                process_type = ProcessType.TOP; // Instant Back to Top
                return;
            }

            // Set EEPROM-M2
            rcv_status = -1;
            // Each attempt is a two-step write. setSE1 sends the command, and if the projector
            // answers with one of three specific return codes, setData then sends the 256-byte
            // image. The data step's status decides the final error_code.
            for (int j = 0; j < TRIALNUM; j++)
            {
                timeout_timer.Start(); // Set wait time-out.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // A false return skips both steps and yields NOT_SETCOMMAND.
                ret = setSE1(command);
                if (ret == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    System.Threading.Thread.Sleep(300);
                    // Only status 1 leads on to the data step. Status 0 at this point becomes
                    // NULL, which the handling below turns into CLOSE and an immediate return.
                    switch (rcv_status)
                    {
                        case 0: // Normal end
                            error_code = ErrorCode.NULL;
                            break;
                        case 1: // Normal end is ended by error-code
                            // A CompareTo result of 0 tests equality with each ErrorParam value.
                            // NG_SUPPORT, NG_UNDER_VALUE and NG_VARIABLE_LENGTH let the data step
                            // go ahead; any other return code gives GET_ERRORCODE.
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_SUPPORT) == 0
                               || returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_UNDER_VALUE) == 0
                               || returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_VARIABLE_LENGTH) == 0)
                            {
                                // A fresh timer run covers the data step, which is awaited by the
                                // same rcv_flag polling as the command step.
                                timeout_timer.Start(); // Set wait time-out.
                                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                setData(data_m2, data_size);
                                do
                                {
                                    System.Threading.Thread.Sleep(SN_NUM);
                                } while (rcv_flag == true);
                                if (timeout_timer.Enabled)
                                {
                                    timeout_timer.Stop();
                                }
                                switch (rcv_status)
                                {
                                    // A data-step timeout is reported as TIMEOUT and handled
                                    // like a command-step timeout.
                                    case 2:
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    // Status 0 after the data step also gives NULL, and so CLOSE.
                                    case 0: // Normal end
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case 1: // Normal end is ended by error-code
                                        // This is the only place SUCCESS is set: data-step status
                                        // 1 with return code NG_UNDER_VALUE or NG_VARIABLE_LENGTH.
                                        // NG_SUPPORT, which is accepted after the command, gives
                                        // GET_ERRORCODE at this step.
                                        if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_UNDER_VALUE) == 0
                                           || returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_VARIABLE_LENGTH) == 0)
                                        {
                                            error_code = ErrorCode.SUCCESS;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        }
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
                                // Status 1 from the command step with any other return code skips
                                // the data step.
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2: // Abnormal end by time-out
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3: // Abnormal end by DISCONNECT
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
                // SUCCESS sets DO and ends the loop through the counter, so no further attempt is
                // made.
                if (error_code == ErrorCode.SUCCESS)
                {
                    j = (ushort)TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // A returned error code leads to another attempt until the last one, where it
                    // returns TOP. For example, with TRIALNUM 3, failures on attempts 0 and 1
                    // retry and a failure on attempt 2 returns.
                    if (j == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    // Time-outs from either step follow the same last-attempt rule as returned
                    // error codes.
                    if (j == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnect loop as in the read methods; a successful reconnect resumes with
                    // the next attempt, which repeats both steps.
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Shuts down, waits WAIT_TIME, then tries up to CONNECT_TRIALNUM reconnects
                    // before giving up with RE_BOOT.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // NULL comes from status 0 at either step and ends the method with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // setSE1 refused the command, so the method ends with TOP.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // A write that no attempt completed ends the method with TOP.
            if (error_code != ErrorCode.SUCCESS)
            {
                // The code gets here only once the attempts run out without a return. A SUCCESS
                // passes through and keeps DO. A last attempt that ended in DISCONNECT or
                // NOT_RESPONSE and then reconnected also gets here, and it is given TOP.
                process_type = ProcessType.TOP;
            }
        }

        /// <summary>
        /// Set M2 after imported matrix.  ZEUS,NX9,NX7,NX5
        /// </summary>
        /// <param name="type">false = create from SPI-Matrix temporary data M2, true = create from SPI-ROM corresponding to number of N.></param>
        /// <param name="num">Number of SPI.</param>
        public void importEachM2ToSPIROM_ZEUS(bool type, byte num)
        {
            bool ret;
            ushort command;
            byte[] data_m2 = new byte[256];
            int data_size = 256;   // EEPROM-M2 Size
            ushort value;
            byte n;

            // Uses the same 1-based num as importEachM2ToSPIROM: num 0 returns with nothing
            // changed.
            if (num > 0)
            {
                n = (byte)(num - 1);
            }
            else
            {
                return;
            }

            // Make a SPI-ROM data
            if (type == false)
            {
                // The image layout matches the other variant, with nine big-endian words in bytes
                // 0..17 and zeros after them.
                for (int i = 0; i < data_size; i++)
                {
                    if (i < 18)
                    {
                        value = dataM2[i / 2];
                        if (i % 2 == 0)
                        {
                            data_m2[i] = (byte)((value & 0xFF00) >> 8);
                        }
                        else
                        {
                            data_m2[i] = (byte)(value & 0x00FF);
                        }
                    }
                    else
                    {
                        data_m2[i] = 0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < data_size; i++)
                {
                    if (i < 18)
                    {
                        // Block n of dataM2_init, so num 32 gives n 31 and reads indices 279..287.
                        value = dataM2_init[i / 2 + n * 9];
                        if (i % 2 == 0)
                        {
                            data_m2[i] = (byte)((value & 0xFF00) >> 8);
                        }
                        else
                        {
                            data_m2[i] = (byte)(value & 0x00FF);
                        }
                    }
                    else
                    {
                        data_m2[i] = 0;
                    }
                }
            }

            // The write command is 0x2CA0 + n across n 0..31, so n 20 gives 0x2CB4; a num above 32
            // gives command 0 and the method returns TOP.
            switch (n)
            {
                case 0: command = 0x2CA0; break;  // n = 0
                case 1: command = 0x2CA1; break;  // n = 1
                case 2: command = 0x2CA2; break;  // n = 2
                case 3: command = 0x2CA3; break;  // n = 3
                case 4: command = 0x2CA4; break;  // n = 4
                case 5: command = 0x2CA5; break;  // n = 5
                case 6: command = 0x2CA6; break;  // n = 6
                case 7: command = 0x2CA7; break;  // n = 7
                case 8: command = 0x2CA8; break;  // n = 8
                case 9: command = 0x2CA9; break;  // n = 9
                case 10: command = 0x2CAA; break; // n = 10
                case 11: command = 0x2CAB; break; // n = 11
                case 12: command = 0x2CAC; break; // n = 12
                case 13: command = 0x2CAD; break; // n = 13
                case 14: command = 0x2CAE; break; // n = 14
                case 15: command = 0x2CAF; break; // n = 15
                case 16: command = 0x2CB0; break; // n = 16
                case 17: command = 0x2CB1; break; // n = 17
                case 18: command = 0x2CB2; break; // n = 18
                case 19: command = 0x2CB3; break; // n = 19
                case 20: command = 0x2CB4; break; // n = 20
                case 21: command = 0x2CB5; break; // n = 21
                case 22: command = 0x2CB6; break; // n = 22
                case 23: command = 0x2CB7; break; // n = 23
                case 24: command = 0x2CB8; break; // n = 24
                case 25: command = 0x2CB9; break; // n = 25
                case 26: command = 0x2CBA; break; // n = 26
                case 27: command = 0x2CBB; break; // n = 27
                case 28: command = 0x2CBC; break; // n = 28
                case 29: command = 0x2CBD; break; // n = 29
                case 30: command = 0x2CBE; break; // n = 30
                case 31: command = 0x2CBF; break; // n = 31
                default: command = 0; break;
            }

            // No command exists for this n, so the method returns TOP without sending anything.
            if (command == 0)
            {
                process_type = ProcessType.TOP; // Instant Back to Top
                return;
            }

            // Set EEPROM-M2
            rcv_status = -1;
            // Same two-step write and retry rules as importEachM2ToSPIROM; only the command range
            // differs.
            for (int j = 0; j < TRIALNUM; j++)
            {
                timeout_timer.Start(); // Set wait time-out.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                ret = setSE1(command);
                if (ret == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    System.Threading.Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0: // Normal end
                            error_code = ErrorCode.NULL;
                            break;
                        case 1: // Normal end is ended by error-code
                            // Any of these three return codes from the command step lets the
                            // 256-byte image be sent.
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_SUPPORT) == 0
                               || returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_UNDER_VALUE) == 0
                               || returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_VARIABLE_LENGTH) == 0)
                            {
                                timeout_timer.Start(); // Set wait time-out.
                                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                // setData is given the whole data_size buffer, zero padding
                                // included.
                                setData(data_m2, data_size);
                                do
                                {
                                    System.Threading.Thread.Sleep(SN_NUM);
                                } while (rcv_flag == true);
                                if (timeout_timer.Enabled)
                                {
                                    timeout_timer.Stop();
                                }
                                switch (rcv_status)
                                {
                                    // A timeout here sets error_code to TIMEOUT, which drives the
                                    // handling below.
                                    case 2:
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 0: // Normal end
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case 1: // Normal end is ended by error-code
                                        // This path alone leads to SUCCESS and process_type DO.
                                        if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_UNDER_VALUE) == 0
                                           || returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NG_VARIABLE_LENGTH) == 0)
                                        {
                                            error_code = ErrorCode.SUCCESS;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        }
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
                        case 2: // Abnormal end by time-out
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3: // Abnormal end by DISCONNECT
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
                    // Ends the attempts after a successful data step.
                    j = (ushort)TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Returned error codes lead to another attempt until the final one, which
                    // returns TOP.
                    if (j == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    if (j == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in high-speed mode; the method gives up with RE_BOOT if okNetWork
                    // stays false.
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // No recognised status, so the link is shut down before reconnecting.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CM_HIGH_SPEED);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // Status 0 at either step ends the method with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // A write that no attempt completed ends the method with TOP.
            if (error_code != ErrorCode.SUCCESS)
            {
                // Any non-SUCCESS code left when the attempts run out, such as a final DISCONNECT
                // that was followed by a good reconnect, ends the method with TOP.
                process_type = ProcessType.TOP;
            }
        }
    }
}
