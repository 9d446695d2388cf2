/*
 * Drives a connected device over a LAN command channel, one command at a time, and records each
 * outcome in error_code and process_type. Each command operation switches the channel to a command
 * mode and makes up to TRIALNUM send attempts. Success sets process_type to DO. A disconnect or
 * silence triggers reconnection, and an unrecoverable state sets RE_BOOT, CLOSE or TOP and returns
 * at once. The private builders fill the shared ctrlCmd, send it and raise rcv_flag; the callers
 * poll that flag before reading rcv_status, returnCode, rcvData and rcvLength. The LD current
 * helpers convert between amps and register counts and step the current through preset values with
 * timed waits.
 */
using System;
using System.Text;
using System.Windows.Forms;


using Timers = System.Timers;

using FileIO_Library;
using Network_Library;
using AppSetingInfoFile;




namespace AppCtrl
{
    public partial class AppControl
    {
        // Set control mode
        // 0x00 Normal mode
        // 0x01 Warm color mode
        // 0x03 Cool color mode
        // 0x04 Color temperature priority mode
        // 0x05 Brightness priority mode
        // 0x06 Correction mode
        public void setHLGPictureMode(int status)
        {
            // This operation works in CEDIA mode, while every other command operation below
            // switches to compatible mode first.
            setToCEDIA();
            // rcv_status starts at -1. If nothing updates it during a trial, the switch below
            // falls to its default branch, which gives NOT_RESPONSE.
            rcv_status = -1;
            // Each trial pauses, sends, waits for the reply and classifies it; the outcome block
            // after the switch decides whether to retry, reconnect or leave.
            for (int i = 0; i < TRIALNUM; i++)
            {
                // The timer runs across the settle delay, the send and the reply wait of each
                // trial, and is stopped afterwards only if it is still enabled.
                timeout_timer.Start();
                // WAIT_TIME_CMP milliseconds pass before every send, retries included.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // A false return means nothing was sent, so no reply is awaited and the trial is
                // recorded as NOT_SETCOMMAND.
                bool ok = setISHL(status);
                if (ok)
                {
                    // Busy-waits in SN_NUM-millisecond sleeps, running the body at least once. The
                    // wait ends only when rcv_flag becomes false.
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    // rcv_status and returnCode are read only after the wait ends, so they
                    // describe the reply to this trial's send.
                    switch (rcv_status)
                    {
                        case 0:		// No responnse
                            error_code = AppControl.ErrorCode.NULL;
                            break;
                        case 1:		// Ack
                            if (returnCode == CmdProc.ErrorParam.NO_ERROR)
                                error_code = AppControl.ErrorCode.SUCCESS;
                            else
                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// Timeout
                            error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:		// Disconnect
                            error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if(timeout_timer.Enabled)  {timeout_timer.Stop();}
                    error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }


                // SUCCESS ends the loop. GET_ERRORCODE and TIMEOUT change nothing and go on to the
                // next trial. DISCONNECT reconnects, and NOT_RESPONSE shuts the network down
                // before reconnecting. NULL, NOT_SETCOMMAND and any other code return at once. If
                // every trial ends in GET_ERRORCODE or TIMEOUT, the loop runs out with
                // process_type unchanged and the last error left in error_code.
                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    // Setting i to TRIALNUM makes the loop condition fail after this pass, so it
                    // acts as a break.
                    i = TRIALNUM;
                    process_type = AppControl.ProcessType.DO;
                }
                else if ((error_code == AppControl.ErrorCode.GET_ERRORCODE) || (error_code == AppControl.ErrorCode.TIMEOUT))
                {
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    // Makes up to CONNECT_TRIALNUM reconnection attempts in CEDIA mode, pausing
                    // WAIT_TIME after each before okNetWork is checked. After a success the outer
                    // loop goes on, and the next trial resends the command.
                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    // If every reconnection attempt failed, RE_BOOT is set and no further trials
                    // run.
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {

                    // Unlike the DISCONNECT branch, this one first shuts the connection down and
                    // waits WAIT_TIME before reconnecting.
                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    // A reply with status 0 ends the run with CLOSE rather than a retry.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    // TOP is chosen when the command could not be sent at all.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    // Any other error code also ends the run with CLOSE.
                    this.process_type = AppControl.ProcessType.CLOSE;
                    return;
                }
            }
        }


        /// <summary>
        /// Reads a 16-bit register in compatible mode. data stays 0 unless a reply arrives, and
        /// because the method returns nothing, callers read the outcome from error_code and
        /// process_type.
        /// </summary>
        public void getCMSRegister(ushort adrs, out ushort data)
        {
            data = 0x0000;

            setToCompatible();
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                bool ok = getC01(adrs);
                if (ok)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    // For this read, status 0 is a data reply. Status 1, an acknowledgement
                    // without data, counts as GET_ERRORCODE and is retried.
                    switch (rcv_status)
                    {
                        case 0:		// Response
                            // Copies exactly rcvLength received bytes from rcvData. No length
                            // check is made, so a reply of any length is passed to the parser.
                            byte[] rcv = new byte[this.rcvLength];
                            for (int j = 0; j < this.rcvLength; j++)
                            {
                                rcv[j] = this.rcvData[j];
                            }
                            string bff = System.Text.Encoding.ASCII.GetString(rcv);
                            ushort ds = 0x0000;
                            // The reply is parsed as ASCII hex without a prefix, so the characters
                            // "1A2F" give 0x1A2F. Text that fails to parse or exceeds 0xFFFF gives
                            // 0, and the trial is still reported as SUCCESS.
                            bool reslt = UInt16.TryParse(bff, System.Globalization.NumberStyles.AllowHexSpecifier, null, out ds);
                            if (!reslt) ds = 0x0000;
                            data = ds;
                            error_code = AppControl.ErrorCode.SUCCESS;
                            break;
                        case 1:		// Ack
                            error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// Timeout
                            error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:		// Disconnect
                            error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if(timeout_timer.Enabled)  {timeout_timer.Stop();}
                    error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;   // Exit loop
                    process_type = AppControl.ProcessType.DO;
                }
                else if ((error_code == AppControl.ErrorCode.GET_ERRORCODE) || (error_code == AppControl.ErrorCode.TIMEOUT))
                {
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        // Reconnection here uses EXT mode, whereas setHLGPictureMode reconnects in
                        // CEDIA mode.
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {

                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = AppControl.ProcessType.CLOSE;
                    return;
                }
            }
            // The channel goes back to CEDIA mode only when the loop finishes. The early returns
            // for RE_BOOT, CLOSE and TOP leave it in compatible mode.
            setToCEDIA();
        }



        /// <summary>
        /// Writes a 16-bit register in compatible mode. It uses the same retry and recovery rules
        /// as getCMSRegister, but judges success from the acknowledgement's returnCode.
        /// </summary>
        public void setCMSRegister(ushort adrs, ushort data, bool toCedia = true)
        {
            setToCompatible();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                bool ok = setC01(adrs, data);
                if (ok)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    switch (rcv_status)
                    {
                        case 0:		// Null
                            error_code = AppControl.ErrorCode.NULL;
                            break;
                        case 1:		// Ack
                            if (returnCode == CmdProc.ErrorParam.NO_ERROR)
                                error_code = AppControl.ErrorCode.SUCCESS;
                            else
                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// Timeout
                            error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:		// Disconnect
                            error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;   // Exit loop
                    process_type = AppControl.ProcessType.DO;
                }
                else if ((error_code == AppControl.ErrorCode.GET_ERRORCODE) || (error_code == AppControl.ErrorCode.TIMEOUT))
                {
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {

                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = AppControl.ProcessType.CLOSE;
                    return;
                }
            }
            // With toCedia false the channel stays in compatible mode, so a caller can issue
            // several compatible-mode commands in a row without switching back in between.
            if (toCedia)
            {
                setToCEDIA();
            }
        }

        /// <summary>
        /// Builds the ZAL write: data becomes uppercase hex ASCII text sent as the only parameter,
        /// so 182 is sent as "00B6".
        /// </summary>
        private bool setZAL(int data)
        {
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] prm1 = new byte[4];
                // The X4 format pads to at least four hex digits; values above 0xFFFF produce more
                // than four characters.
                string stng = String.Format("{0,0:X4}", data);
                prm1 = Encoding.ASCII.GetBytes(stng);

                byte[] prm2 = null;
                this.ctrlCmd.cmd = ZAL;
                this.ctrlCmd.param1 = prm1;
                this.ctrlCmd.param2 = prm2;
                this.ctrlCmd.b_set = true;
                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = CmdProc.TimeOutType.SetCommand;
                this.LANCtrl.ParamNum = 1;
                this.LANCtrl.SendCommand(this.ctrlCmd);
                // rcv_flag is raised only after SendCommand returns, and the calling operation
                // polls it until it falls.
                rcv_flag = true;
                return true;
            }
            // In any other mode nothing is sent and rcv_flag is cleared. The caller then skips the
            // reply wait and records NOT_SETCOMMAND.
            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Read form of ZAL: no parameters and b_set false. getForceAllLDCurrent takes the value
        /// from the reply data.
        /// </summary>
        private bool getZAL()
        {
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] prm1 = null;
                byte[] prm2 = null;
                this.ctrlCmd.cmd = ZAL;
                this.ctrlCmd.param1 = prm1;
                this.ctrlCmd.param2 = prm2;
                this.ctrlCmd.b_set = false;
                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = CmdProc.TimeOutType.SetCommand;
                this.LANCtrl.ParamNum = 1;
                this.LANCtrl.SendCommand(this.ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }


        /// <summary>
        /// Writes the all-LD current register through setZAL. It takes a register count, not amps;
        /// convertLDCurrentValue produces such counts.
        /// </summary>
        public void setForceAllLDCurrent(int data)
        {
            setToCompatible();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // A false return here means the channel was not in compatible mode after
                // setToCompatible, which leads to NOT_SETCOMMAND and process_type TOP.
                bool ok = setZAL(data);
                if (ok)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    switch (rcv_status)
                    {
                        case 0:		// Null
                            error_code = AppControl.ErrorCode.NULL;
                            break;
                        case 1:		// Ack
                            if (returnCode == CmdProc.ErrorParam.NO_ERROR)
                                error_code = AppControl.ErrorCode.SUCCESS;
                            else
                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// Timeout
                            error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:		// Disconnect
                            error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;   // Exit loop
                    process_type = AppControl.ProcessType.DO;
                }
                else if ((error_code == AppControl.ErrorCode.GET_ERRORCODE) || (error_code == AppControl.ErrorCode.TIMEOUT))
                {
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {

                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = AppControl.ProcessType.CLOSE;
                    return;
                }
            }
            // Returns the channel to CEDIA mode after the loop; the early-return branches above
            // skip this step.
            setToCEDIA();
        }


        /// <summary>
        /// Reads the all-LD current register count into data. data stays 0 unless a four-character
        /// hex reply arrives.
        /// </summary>
        public void getForceAllLDCurrent(out int data)
        {
            data = 0;
            setToCompatible();
            // process_type must already be DO after setToCompatible. Otherwise the method returns
            // with data 0, sends nothing and does not switch back to CEDIA mode.
            if (process_type != AppControl.ProcessType.DO)
                return;

            // Status
            // 0: Response
            // 1: ACK
            // 2: Timeout
            // 3: Disconnect
            rcv_status = -1;

            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                bool ok = getZAL();
                if (ok)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }
                    switch (rcv_status)
                    {
                        case 0:		// Response
                            // Exactly four received bytes are required. Any other length counts as
                            // GET_ERRORCODE, which is retried without reconnecting.
                            if (4 == this.rcvLength)
                            {
                                byte[] rcv = new byte[4];
                                for (int j = 0; j < this.rcvLength; j++)
                                {
                                    rcv[j] = this.rcvData[j];
                                }
                                string bff = Encoding.ASCII.GetString(rcv);
                                int ds = 0;
                                // Four hex characters cover 0 to 0xFFFF; for example "00B6" gives
                                // 182. A parse failure gives 0 but is still reported as SUCCESS.
                                bool reslt = Int32.TryParse(bff, System.Globalization.NumberStyles.AllowHexSpecifier, null, out ds);
                                if (!reslt) ds = 0x0000;
                                data = ds;
                                error_code = AppControl.ErrorCode.SUCCESS;
                            }
                            else // receive bit mistaken
                            {
                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 1:		// Ack
                            error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// Timeout
                            error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:		// Disconnect
                            error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if(timeout_timer.Enabled)  {timeout_timer.Stop();}
                    error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;   // Exit loop
                    process_type = AppControl.ProcessType.DO;
                }
                else if ((error_code == AppControl.ErrorCode.GET_ERRORCODE) || (error_code == AppControl.ErrorCode.TIMEOUT))
                {
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {

                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = AppControl.ProcessType.CLOSE;
                    return;
                }
            }
            setToCEDIA();
        }




        // formula 
        //  OSD = (X + 18)/2
        //  2.5 * X/182 (A)   round in 2-decimal
        
        public AppControl.ErrorCode convertLDCurrentValue(double value, out int dec)
        {
            // Clamps the input to 0.0–2.8 A before converting.
            if (value > 2.8) value = 2.8;
            if (value < 0.0) value = 0.0;
            // Linear map that puts 2.5 A at 182 counts, with 72.9166… counts per amp, rounded by
            // Math.Round's default to-even rule. For example, 2.5 gives 182, 2.8 gives 203.875 and
            // so 204, 1.5 gives 109.08 and so 109, and 0.0 gives -0.29 and so 0. The method
            // returns SUCCESS in every case.
            double d = Math.Round(72.91666666666667 * (value - 2.5) + 182.0);
            dec = (int)d;

            return ErrorCode.SUCCESS;
        }

        public AppControl.ErrorCode convertLDCurrentDecValue(int dec, out double value)
        {
            // Inverts the 2.5 A per 182 counts scale and rounds to two decimals. For example, 182
            // gives 2.5, and 109 gives 1.4973, which rounds to 1.5.
            value = Math.Round(2.5 * dec / 182.0, 2);

            return ErrorCode.SUCCESS;
        }

        public AppControl.ErrorCode convertLDCurrentDecOsd(int dec, out double osd)
        {
            // Dividing by 2.0 keeps half steps: 182 gives 100, 109 gives 63.5 and 0 gives 9.
            osd = (dec + 18) / 2.0;

            return ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Moves the LD current to a preset step. It reads the present count and returns at once if
        /// that equals the step's target. Otherwise it may write an initial value and wait, then
        /// writes the target.
        /// </summary>
        public AppControl.ErrorCode changeLDCurrentStep(int step, bool do_init=true)
        {
            // Each row is one step, holding the initial and target currents in amps. Both are
            // converted to counts below; step 1, for example, is 2.5 A (182) then 2.0 A (146).
            double[,] tbl = new double[5, 2]
            {
                {1.5,1.5}, // GD SYNC  (COMPLETE)
                 {2.5,2.0}, // ON HOLD (COMPLETE)
                 {0.8,1.2}, // GD AFE test (COMPLETE)
                 {0.8,0.9}, // GD DL timing (Complete)
                 {2.5,2.5}  // After GD DL timing, return to Max current
            };
            // Per-step waits in seconds, multiplied by 1000 for Thread.Sleep. Column 0 is waited
            // after the initial write and column 1 after the target write.
            int[,] wait = new int[5, 2]
            {
                {0, AUTHOR_LENGTH},
                {AUTHOR_LENGTH, SN_NUM},
                {GSTEP_ORIGIN, SN_NUM},
                {GSTEP_ORIGIN, SN_NUM},
                {0, SN_NUM},
            };

            AppControl.ErrorCode ec = AppControl.ErrorCode.SUCCESS;

            // Steps above 4 return NULL before anything is sent; the table rows cover steps 0 to
            // 4.
            if (step > 4)
            {
                return (AppControl.ErrorCode.NULL);
            }

            int current_initial;
            convertLDCurrentValue(tbl[step, 0], out current_initial);
            int current_target;
            convertLDCurrentValue(tbl[step, 1], out current_target);

            int current_now;
            // getForceAllLDCurrent leaves 0 when its read fails, so a failed read is compared here
            // as a current of 0.
            getForceAllLDCurrent(out current_now);

            // The comparison is on register counts, so amp values that round to the same count are
            // treated as already set.
            if (current_target == current_now)
            {
                return (AppControl.ErrorCode.SUCCESS);
            }
            // With do_init, the initial write happens only when it differs from the target. Rows 0
            // and 4, whose two columns match, therefore write only the target.
            if (do_init)
            {
                // initial para
                if (current_initial != current_target)
                {
                    setForceAllLDCurrent(current_initial);
                    System.Threading.Thread.Sleep(wait[step, 0] * 1000);
                }

                // set current
                setForceAllLDCurrent(current_target);
                // The post-target wait applies only with do_init; without it, the target is
                // written and the method returns at once.
                System.Threading.Thread.Sleep(wait[step, 1] * 1000);
            }
            else
            {
                // set current
                setForceAllLDCurrent(current_target);
            }

            // ec is never changed from SUCCESS, so the results of the writes are visible only
            // through error_code and process_type.
            return (ec);
        }


        /// <summary>
        /// Builds the Z10 read, which expects a fixed 16-byte reply and uses the
        /// ChSensorReadCommand timeout; target selects the first parameter.
        /// </summary>
        private bool getZ10(byte target)
        {
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] prm1;
                // 0x00 and 0x02 select stored parameter arrays, while 0x01 and every other value
                // fall to default and send no parameter. The default label sits before case 0x02,
                // but the order of labels in a C# switch does not affect matching.
                switch (target)
                {
                    case 0x00: prm1 = param00; break;   // Glace sensor
                    case 0x01: // no setting
                    default: prm1 = null; break;
                    case 0x02: prm1 = param02; break;   // White balance target
                }
                byte[] prm2 = null;
                this.ctrlCmd.cmd = Z10;
                this.ctrlCmd.param1 = prm1;
                this.ctrlCmd.param2 = prm2;
                this.ctrlCmd.b_set = false;
                this.ctrlCmd.data_transmit_times = 1;
                this.ctrlCmd.receive_data_length = 16;  // Fixed length
                this.ctrlCmd.timeout = CmdProc.TimeOutType.ChSensorReadCommand;
                this.LANCtrl.ParamNum = 1;
                this.LANCtrl.SendCommand(this.ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }


        /// <summary>
        /// Reads three 16-bit colour values for the given target. target is narrowed to a byte
        /// before sending, so 0x0102 would become 0x02.
        /// </summary>
        public void getColorSensorStatus(ushort target, out int red, out int green, out int blue)
        {
            // All three outputs stay 0 unless a trial succeeds.
            red = green = blue = 0;

            setToCompatible();

            // Status
            // 0: Response
            // 1: ACK
            // 2: Timeout
            // 3: Disconnect
            rcv_status = -1;

            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                bool ok = getZ10((byte)target);
                if (ok)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    switch (rcv_status)
                    {
                        case 0: // Data OK
                            // The reply must be exactly 16 bytes long, and only its first six
                            // bytes are used.
                            if (16 == this.rcvLength)
                            {
                                // Each value is a big-endian pair. For red, bytes 0x01 and 0x2C
                                // give 300; bytes 2–3 give green and bytes 4–5 give blue.
                                red = (rcvData[0] << 8) + rcvData[1];   // high byte first
                                green = (rcvData[2] << 8) + rcvData[3];
                                blue = (rcvData[4] << 8) + rcvData[5];
                                error_code = AppControl.ErrorCode.SUCCESS;
                            }
                            else // receive bit mistaken
                            {
                                // A wrong reply length maps to NOT_RESPONSE, which shuts down and
                                // reopens the network. getForceAllLDCurrent, by contrast, only
                                // retries on a bad length.
                                error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            }
                            break;
                        case 1:		// Ack
                            error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// Timeout
                            error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:		// Disconnect
                            error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if(timeout_timer.Enabled)  {timeout_timer.Stop();}
                    error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;   // Exit loop
                    process_type = AppControl.ProcessType.DO;
                }
                else if ((error_code == AppControl.ErrorCode.GET_ERRORCODE) || (error_code == AppControl.ErrorCode.TIMEOUT))
                {
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {

                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = AppControl.ProcessType.CLOSE;
                    return;
                }
            }
            setToCEDIA();
        }

        /// <summary>
        /// Builds the ZWI write: two hex characters of address as the first parameter and four hex
        /// characters of data as the second.
        /// </summary>
        private bool setZWI(int bank,int point, int color,int data)
        {
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] prm1 = new byte[2];
                byte[] prm2 = new byte[4];

                int adr=0;
                    // The address packs the fields as bank*16 + color*4 + point. With bank 0–1,
                    // color 0–2 and point 0–3 it spans 0x00–0x1B; for example, bank 1, point 2,
                    // color 2 gives 26, sent as "1A".
                    adr = bank * 16 + color * 4 + point;
                    string strng1 = String.Format("{0,0:X2}", adr);
                    string strng2 = String.Format("{0,0:X4}", data);
                    prm1 = Encoding.ASCII.GetBytes(strng1);
                    prm2 = Encoding.ASCII.GetBytes(strng2);
                
                this.ctrlCmd.cmd = ZWI;
                this.ctrlCmd.param1 = prm1;
                this.ctrlCmd.param2 = prm2;
                this.ctrlCmd.b_set = true;
                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = CmdProc.TimeOutType.SetCommand;
                this.LANCtrl.ParamNum = 1;
                this.LANCtrl.SendCommand(this.ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        // Settting initial white balance for doing white balance process
        // bank 0 or 1
        // point 0,1,2,3
        // color 0=R, 1=G, 2=B
        // data 0 - 4095 (0x000 - 0xFFF)
        public void setWhiteBalanceInitialValue(int bank,int point, int color,int data)
        {
            // Runs the same compatible-mode retry and recovery sequence as setCMSRegister, then
            // returns to CEDIA mode only if the loop completes. A data value of 4095 goes out as
            // "0FFF".
            setToCompatible();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // A false return means compatible mode was not active, which leads to
                // NOT_SETCOMMAND and process_type TOP.
                bool ok = setZWI(bank, point, color, data);
                if (ok)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    switch (rcv_status)
                    {
                        case 0:		// Null
                            error_code = AppControl.ErrorCode.NULL;
                            break;
                        case 1:		// Ack
                            if (returnCode == CmdProc.ErrorParam.NO_ERROR)
                                error_code = AppControl.ErrorCode.SUCCESS;
                            else
                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// Timeout
                            error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:		// Disconnect
                            error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if(timeout_timer.Enabled) { timeout_timer.Stop(); }
                    error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;   // Exit loop
                    process_type = AppControl.ProcessType.DO;
                }
                else if ((error_code == AppControl.ErrorCode.GET_ERRORCODE) || (error_code == AppControl.ErrorCode.TIMEOUT))
                {
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {

                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int x = 0; x < CONNECT_TRIALNUM; x++)
                    {
                        initNetwork(CmdProc.CommandMode.EXT);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        this.process_type = AppControl.ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = AppControl.ProcessType.CLOSE;
                    return;
                }
            }
            setToCEDIA();
        }


    }
}
