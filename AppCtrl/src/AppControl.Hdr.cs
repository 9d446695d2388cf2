/*
 * Sends read and write requests to a device over LANCtrl in CEDIA command mode and turns each
 * reply into an integer value or an outcome code. The private builders fill the shared ctrlCmd
 * with a command, a first parameter and, for writes, the value as ASCII hex. They then hand
 * ctrlCmd to LANCtrl.SendCommand and raise rcv_flag, or send nothing and return false when the
 * link is in another mode. Each public method calls setToCEDIA, then for up to TRIALNUM attempts
 * starts timeout_timer, calls one builder, sleeps until rcv_flag is lowered outside these methods,
 * and maps rcv_status to error_code, which decides whether to stop, retry, reconnect or give up,
 * leaving the chosen next step in process_type. All methods share ctrlCmd, rcv_flag, rcv_status,
 * rcvData, rcvLength and error_code, so overlapping calls would overwrite one another's exchange.
 */
using System;
using System.Text;
using Network_Library;

using System.Resources;


using System.Globalization;


using System.Threading;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Builds the PM read request with DC as its only parameter and no value; b_set false marks
        /// it as a read. In CEDIA mode it sends and returns true, which tells the caller to wait
        /// for a reply. In any other mode it sends nothing, lowers rcv_flag and returns false, and
        /// callers turn that into NOT_SETCOMMAND.
        /// </summary>
        private bool getDC()
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1 = DC;
                // A read carries no value, so param2 stays null rather than an empty array.
                byte[] param2 = null;
                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.PM;
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                // The flag is raised after SendCommand returns; the caller's poll loop then spins
                // on it until it is lowered outside this code.
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Builds the PM write request for DC, carrying status as uppercase hex ASCII: 5 is sent as
        /// "5" (one byte 0x35), 10 as "A", 26 as "1A" (two bytes). Sending and flagging work as in
        /// getDC, with b_set true.
        /// </summary>
        private bool setDC(int status)
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1 = DC;
                byte[] param2 = new byte[1];
                // Alignment 0 adds no padding and X1 asks for at least one hex digit, so the digit
                // count grows with the value; a negative int is formatted in two's complement,
                // e.g. -1 as "FFFFFFFF".
                string s = String.Format("{0,0:X1}", status);
                // GetBytes replaces the one-byte array allocated above, so the length of param2
                // follows the digit count.
                param2 = Encoding.ASCII.GetBytes(s);

                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.PM;
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }
        /// <summary>
        /// Reads the DC value into status by parsing the reply as hex; status stays 0 unless an
        /// attempt succeeds. The outcome is not returned but left in error_code and process_type
        /// for the caller to inspect.
        /// </summary>
        public void getDynamicCtrlStatus(out int status)
        {
            status = 0;
            // getDC sends only when the link reports CEDIA mode, so the mode is set before any
            // attempt; if it is still different, the first attempt ends at once with
            // NOT_SETCOMMAND and TOP.
            setToCEDIA();
            // Preset before the loop, so if nothing overwrites rcv_status after the send, the
            // switch below treats the attempt as NOT_RESPONSE.
            rcv_status = -1;
            // Each pass is one attempt. The loop ends early either by forcing i to TRIALNUM on
            // success or by break for outcomes that are not retried.
            for (int i = 0; i < TRIALNUM; i++)
            {
                // The timer is started before the 100 ms pause and the send, so it runs through
                // the send and the wait below.
                timeout_timer.Start();
                Thread.Sleep(100);

                bool result = getDC();

                if (result)
                {
                    //Wait for receive DT (Waiting until the processing of event is finished ).
                    do // DataTransmit After
                    {
                        // Sleeps SN_NUM milliseconds per poll; the loop has no limit of its own
                        // and ends only when rcv_flag is lowered outside this method.
                        Thread.Sleep(SN_NUM);
                    } while (AppControl.rcv_flag);
                    // The Enabled check stops the timer only if it is still running, and each
                    // attempt starts it again.
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    // Any value other than 0 to 3, including the preset -1, falls to default.
                    switch (AppControl.rcv_status)
                    {
                        case 0:		//return data
                            // Only the first rcvLength bytes of the shared rcvData buffer belong
                            // to this reply, so just those are copied before decoding.
                            byte[] one_byte = new byte[rcvLength];

                            for (int j = 0; j < rcvLength; j++)
                            {
                                one_byte[j] = rcvData[j];
                            }
                            string Data_Para = System.Text.Encoding.ASCII.GetString(one_byte);
                            // The text is read as bare hex digits with no prefix or sign: "1F"
                            // gives 31 and "3E8" gives 1000. If parsing fails, as with an empty
                            // reply or a non-hex character, status becomes 0 while error_code
                            // below is still set to SUCCESS.
                            int.TryParse(Data_Para, System.Globalization.NumberStyles.AllowHexSpecifier, null, out status);
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:		//return error
                            this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Nothing was sent, so the timer started for this attempt is stopped here with
                    // no wait.
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Turns error_code into the next step: SUCCESS stops with DO, an error reply or
                // timeout retries, a dropped or silent link reconnects and then retries, and the
                // remaining codes stop the loop with a process_type for the caller.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // After the increment the condition i < TRIALNUM fails, so this ends the loop
                    // like a break while letting the branch finish.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    // Up to CONNECT_TRIALNUM reconnects, each followed by WAIT_TIME before
                    // okNetWork is checked; once the link is up, the outer loop moves to its next
                    // attempt.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    // Every reconnect failed, so process_type becomes RE_BOOT and the break leaves
                    // the attempt loop, dropping any attempts left.
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // When there was no usable reply at all, the link is shut down and given
                    // WAIT_TIME first, so reconnecting starts from a closed connection instead of
                    // reusing the old one.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // NOT_SETCOMMAND means getDC found the link outside CEDIA mode; retrying would
                    // not change that, so the loop stops with TOP.
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    // Any other code stops the loop with CLOSE.
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // If every attempt ended in an error reply or a timeout, this returns with the last
            // attempt's error_code and with process_type unchanged from before the call.
            return;
        }

        /// <summary>
        /// Writes status as the DC value with the same attempt loop as getDynamicCtrlStatus, except
        /// that each attempt pauses WAIT_TIME_CMP before sending and success is judged by
        /// returnCode rather than by returned data.
        /// </summary>
        public void setDynamicCtrlStatus(int status)
        {
            // setDC sends only in CEDIA mode, so the mode is set before the first attempt.
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                // The pause before each write is WAIT_TIME_CMP, where the reads wait a fixed 100
                // ms.
                Thread.Sleep(WAIT_TIME_CMP);

                bool result = setDC(status);

                if (result)
                {
                    //Wait for DT ACK
                    do
                    {
                        // Polls the static rcv_flag every SN_NUM milliseconds until it is lowered
                        // outside this method.
                        Thread.Sleep(AppControl.SN_NUM);
                    } while (AppControl.rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    // A write expects no data back: a data reply maps to NULL, which ends the loop
                    // with CLOSE below.
                    switch (AppControl.rcv_status)
                    {
                        case 0:		//return data
                            this.error_code = ErrorCode.NULL;
                            break;
                        case 1:		//return error
                            // For a write the acknowledgement arrives as an error-type reply;
                            // returnCode equal to E_SUCCESS means the value was accepted, and any
                            // other code is a rejection that the next attempt retries.
                            if (this.returnCode.CompareTo(CmdProc.ErrorParam.E_SUCCESS) == 0)
                            {
                                this.error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                this.error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return Socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    // setDC found the link outside CEDIA mode, so no reply is awaited.
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Same decision table as the reads, except that NULL can occur here, coming from a
                // data reply to the write.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // After a drop, a set reconnects in CEDIA mode, as the getters do, because
                        // the next setDC call sends only in CEDIA mode.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(AppControl.WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        // Without a working link after CONNECT_TRIALNUM reconnects, the write is
                        // abandoned with RE_BOOT.
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Shutting down before reconnecting makes a silent link start again from a
                    // closed connection.
                    shutDownNetwork();
                    Thread.Sleep(AppControl.WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Reconnects in CEDIA mode, as in the disconnect branch above.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(AppControl.WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    // Reached when the device answered the write with data; no retry follows.
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // The write was never sent because the link was outside CEDIA mode.
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // If every attempt ended in a rejection or a timeout, error_code keeps the last one
            // and process_type is left as it was before the call.
            return;
        }
        /// <summary>
        /// Same request shape as setDC, but with IS as the command, HD as param1 and the IS timeout
        /// class; status goes out as hex ASCII, e.g. 12 as "C".
        /// </summary>
        private bool setISHD(int status)
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1 = HD;
                byte[] param2 = new byte[1];
                // The format gives at least one uppercase hex digit, so values of 16 and above
                // take two or more bytes.
                string s = String.Format("{0,0:X1}", status);
                param2 = Encoding.ASCII.GetBytes(s);

                ctrlCmd.cmd = IS;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The IS timeout class is used in place of PM, matching the IS command.
                ctrlCmd.timeout = CmdProc.TimeOutType.IS;
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }
        /// <summary>
        /// Same as setISHD with HL as param1: builds the IS write, sends it in CEDIA mode and
        /// raises rcv_flag, or returns false and sends nothing.
        /// </summary>
        private bool setISHL(int status)
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1 = HL;
                byte[] param2 = new byte[1];
                string s = String.Format("{0,0:X1}", status);
                // The one-byte array above is replaced here, so the length of param2 follows the
                // number of hex digits.
                param2 = Encoding.ASCII.GetBytes(s);

                ctrlCmd.cmd = IS;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.IS;
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }
        /// <summary>
        /// Reads a value through getISHD into status, with the attempt loop, reply decoding and
        /// outcome handling of getDynamicCtrlStatus; status is 0 unless an attempt succeeds.
        /// </summary>
        public void getHDR10PictureMode(out int status)
        {
            status = 0;
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);

                // A false result here, as with getDC, becomes NOT_SETCOMMAND below and ends the
                // loop with TOP.
                bool result = getISHD();

                if (result)
                {
                    //Wait for receive DT (Waiting until the processing of event is finished ).
                    do // DataTransmit After
                    {
                        // Blocks until rcv_flag is lowered outside this method.
                        Thread.Sleep(SN_NUM);
                    } while (AppControl.rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    switch (AppControl.rcv_status)
                    {
                        case 0:		//return data
                            // Copies just the rcvLength bytes of this reply out of the shared
                            // buffer.
                            byte[] one_byte = new byte[rcvLength];


                            for (int j = 0; j < rcvLength; j++)
                            {
                                one_byte[j] = rcvData[j];
                            }
                            string Data_Para = System.Text.Encoding.ASCII.GetString(one_byte);
                            // Bare hex digits, e.g. "2" gives 2 and "A" gives 10; text that does
                            // not parse leaves status at 0 with error_code still SUCCESS.
                            int.TryParse(Data_Para,System.Globalization.NumberStyles.AllowHexSpecifier,null, out status);
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:		//return error
                            this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    // No send took place, so the timer is stopped without waiting.
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    // The loop ends after this pass because i now equals TRIALNUM.
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in CEDIA mode so that the next getISHD call can send.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // No usable reply: the link is closed and given WAIT_TIME before reconnecting.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // The request was never sent, so the loop stops with TOP instead of retrying.
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // After TRIALNUM error replies or timeouts, status is 0 and process_type is unchanged
            // from before the call.
            return;
        }

        /// <summary>
        /// Reads a value through getISHL into status, handled exactly as in getHDR10PictureMode;
        /// status stays 0 unless an attempt succeeds.
        /// </summary>
        public void getHLGPictureMode(out int status)
        {
            status = 0;
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);

                // A false result from getISHL skips the wait and ends the loop with NOT_SETCOMMAND
                // and TOP.
                bool result = getISHL();

                if (result)
                {
                    //Wait for receive DT (Waiting until the processing of event is finished ).
                    do // DataTransmit After
                    {
                        Thread.Sleep(SN_NUM);
                    } while (AppControl.rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    switch (AppControl.rcv_status)
                    {
                        case 0:		//return data
                            // The reply is copied out of rcvData so that only its own rcvLength
                            // bytes are decoded.
                            byte[] one_byte = new byte[rcvLength];


                            for (int j = 0; j < rcvLength; j++)
                            {
                                one_byte[j] = rcvData[j];
                            }
                            string Data_Para = System.Text.Encoding.ASCII.GetString(one_byte);
                            // Parses the copied bytes as bare hex, e.g. "1F" gives 31; a failed
                            // parse leaves status at 0 but still records SUCCESS.
                            int.TryParse(Data_Para, System.Globalization.NumberStyles.AllowHexSpecifier, null, out status);
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:		//return error
                            this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // Success: i is forced to TRIALNUM so the loop ends after this pass, and
                    // process_type becomes DO.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        // All reconnects failed, so the remaining attempts are dropped and RE_BOOT
                        // is left for the caller.
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // A missing reply closes the link before the CONNECT_TRIALNUM reconnect tries.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // Exhausted retries leave status at 0 and the last error_code in place.
            return;
        }

        /// <summary>
        /// Reads a value through getIFHR into status with the same loop and decoding as the other
        /// reads; status stays 0 unless an attempt succeeds.
        /// </summary>
        public void getHDRInfo(out int status)
        {
            status = 0;
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);

                // getIFHR's result chooses between waiting for a reply and ending with
                // NOT_SETCOMMAND.
                bool result = getIFHR();

                if (result)
                {
                    //Wait for receive DT (Waiting until the processing of event is finished ).
                    do // DataTransmit After
                    {
                        Thread.Sleep(SN_NUM);
                    } while (AppControl.rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    switch (AppControl.rcv_status)
                    {
                        case 0:		//return data
                            byte[] one_byte = new byte[rcvLength];


                            // Copies the reply's rcvLength bytes out of the shared rcvData buffer.
                            for (int j = 0; j < rcvLength; j++)
                            {
                                one_byte[j] = rcvData[j];
                            }
                            string Data_Para = System.Text.Encoding.ASCII.GetString(one_byte);
                            // Hex text without prefix or sign, e.g. "3" gives 3; unparsable text
                            // gives 0 while error_code is still set to SUCCESS.
                            int.TryParse(Data_Para, System.Globalization.NumberStyles.AllowHexSpecifier, null, out status);
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:		//return error
                            this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // Ends the loop after this pass with DO.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        // No link after CONNECT_TRIALNUM reconnects: the loop stops with RE_BOOT.
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Closes the silent link and waits before reconnecting in CEDIA mode.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // On return, status holds the parsed value only if the last attempt succeeded.
            return;
        }

        /// <summary>
        /// Reads a value through getIFMC into value, with the same loop and handling as the other
        /// reads; value stays 0 unless an attempt succeeds.
        /// </summary>
        public void getMaxCll(out int value)

        {
            value = 0;
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);

                // If getIFMC sends nothing, the wait is skipped and the loop ends with
                // NOT_SETCOMMAND and TOP.
                bool result = getIFMC();

                if (result)
                {
                    //Wait for receive DT (Waiting until the processing of event is finished ).
                    do // DataTransmit After
                    {
                        Thread.Sleep(SN_NUM);
                    } while (AppControl.rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    switch (AppControl.rcv_status)
                    {
                        case 0:		//return data
                            byte[] one_byte = new byte[rcvLength];


                            for (int j = 0; j < rcvLength; j++)
                            {
                                one_byte[j] = rcvData[j];
                            }
                            string Data_Para = System.Text.Encoding.ASCII.GetString(one_byte);
                            // The reply is hex, so multi-digit values are common: "3E8" gives 1000
                            // and "190" gives 400; a failed parse leaves value at 0 with SUCCESS
                            // still recorded.
                            int.TryParse(Data_Para, System.Globalization.NumberStyles.AllowHexSpecifier, null, out value);
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:		//return error
                            this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // SUCCESS ends the loop with DO; the other codes retry, reconnect or stop as in
                // getDynamicCtrlStatus.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        // Reconnection failed, so the remaining attempts are skipped and RE_BOOT
                        // is left for the caller.
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // If all attempts failed, value is 0 and the caller must check error_code to tell that
            // apart from a real 0.
            return;
        }
        /// <summary>
        /// Reads a value through getIFMF into value, handled like getMaxCll; value is 0 unless an
        /// attempt succeeds.
        /// </summary>
        public void getMaxFall(out int value)
        {
            value = 0;
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);

                // A false result from getIFMF ends the loop with TOP without waiting for a reply.
                bool result = getIFMF();
                
                if (result)
                {
                    
                    //Wait for receive DT (Waiting until the processing of event is finished ).
                    do // DataTransmit After
                    {
                        Thread.Sleep(SN_NUM);
                    } while (AppControl.rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    switch (AppControl.rcv_status)
                    {
                        case 0:		//return data
                            byte[] one_byte = new byte[rcvLength];

                            for (int j = 0; j < rcvLength; j++)
                            {
                                one_byte[j] = rcvData[j];
                            }
                            string Data_Para = System.Text.Encoding.ASCII.GetString(one_byte);
                            // Hex decoding as in getMaxCll, e.g. "12C" gives 300; unparsable text
                            // yields 0 with SUCCESS.
                            int.TryParse(Data_Para, System.Globalization.NumberStyles.AllowHexSpecifier, null, out value);
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:		//return error
                            this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Success forces i to TRIALNUM so no further attempt runs.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Closes the link after a missing reply, then reconnects in CEDIA mode up to
                    // CONNECT_TRIALNUM times.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                	
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // A returned 0 is ambiguous on its own; error_code tells whether it was read or is the
            // default.
            return;
        }

        /// <summary>
        /// Writes status through setISHD with the attempt loop and outcome handling of
        /// setDynamicCtrlStatus: an error-type reply carrying E_SUCCESS is the acceptance, and a
        /// data reply ends with CLOSE.
        /// </summary>
        public void setHDR10PictureMode(int status)
        {
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                // Pauses WAIT_TIME_CMP before each write attempt.
                Thread.Sleep(WAIT_TIME_CMP);

                // setISHD returns false outside CEDIA mode, which ends the loop below with
                // NOT_SETCOMMAND and TOP.
                bool result = setISHD(status);

                if (result)
                {
                    //Wait for DT ACK
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (AppControl.rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    switch (AppControl.rcv_status)
                    {
                        // Data in reply to a write is unexpected and maps to NULL, which stops the
                        // loop with CLOSE.
                        case 0:		//return data
                            this.error_code = ErrorCode.NULL;
                            break;
                        case 1:		//return error
                            // Only returnCode equal to E_SUCCESS counts as acceptance; any other
                            // code is retried as GET_ERRORCODE.
                            if (this.returnCode.CompareTo(CmdProc.ErrorParam.E_SUCCESS) == 0)
                            {
                                this.error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                this.error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:		//return timeout
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		//return Socket error
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Acceptance ends the loop with DO.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((this.error_code == ErrorCode.GET_ERRORCODE) || (this.error_code == ErrorCode.TIMEOUT))
                {
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // The reconnect uses CEDIA mode, as in setDynamicCtrlStatus, because
                        // setISHD sends only in CEDIA mode.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // A missing acknowledgement closes the link and waits WAIT_TIME before
                    // reconnecting.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    // The device sent data instead of an acknowledgement, so the write is not
                    // retried.
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
            // If every attempt was rejected or timed out, error_code holds the last outcome and
            // process_type is unchanged from before the call.
            return;
        }
    }
}
