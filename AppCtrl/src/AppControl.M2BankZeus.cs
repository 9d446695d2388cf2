/*
 * Reads and writes 256-byte M2 banks, a low-latency status value and bit 8 of register 377 on a
 * device over the LAN command link, each through the same retry pattern. A trial starts
 * timeout_timer, issues a command through a helper that raises rcv_flag, and polls until rcv_flag
 * drops. It then maps rcv_status (0 brings data, 1 a return code, 2 a timeout, 3 a disconnect) to
 * an ErrorCode. That code decides whether to retry, reconnect, or stop with a process_type of DO,
 * TOP, CLOSE or RE_BOOT. backupM2BankZeus reads the reported bank for four ldCurrent settings into
 * spi_m2data_before and raises spi_m2data_reset_flag. resetM2BankZeus writes those bytes back only
 * while that flag is set, then clears it.
 */
using System;
using System.Text;
using System.Threading;
using System.Timers;
using System.Net.Sockets;

using Network_Library;
using Sensor_Library;

using System.Windows.Forms;


using FileIO_Library; 


using Icon_Library;

using System.Runtime;

namespace AppCtrl {
    public partial class AppControl {

        // for MainWindow ***********************************************************************
        public void getM2data_ZEUS(int num, out byte[] data) {

            // Reads one 256-byte bank chosen by num into data. data stays null unless a trial gets
            // an exact 256-byte reply, so callers must check it before use.
            data = null;
            UInt16 BRADDR;

            // Banks 1 to 32 map to addresses one apart, so bank 5 gives 0x2CA0 + 4 = 0x2CA4. Any
            // other num, including 0 or a negative, falls to 0x2CBF, the same address as bank 32.
            switch (num) {
                case 1: BRADDR = 0x2CA0; break;
                case 2: BRADDR = 0x2CA1; break;
                case 3: BRADDR = 0x2CA2; break;
                case 4: BRADDR = 0x2CA3; break;
                case 5: BRADDR = 0x2CA4; break;
                case 6: BRADDR = 0x2CA5; break;
                case 7: BRADDR = 0x2CA6; break;
                case 8: BRADDR = 0x2CA7; break;
                case 9: BRADDR = 0x2CA8; break;
                case 10: BRADDR = 0x2CA9; break;
                case 11: BRADDR = 0x2CAA; break;
                case 12: BRADDR = 0x2CAB; break;
                case 13: BRADDR = 0x2CAC; break;
                case 14: BRADDR = 0x2CAD; break;
                case 15: BRADDR = 0x2CAE; break;
                case 16: BRADDR = 0x2CAF; break;
                case 17: BRADDR = 0x2CB0; break;
                case 18: BRADDR = 0x2CB1; break;
                case 19: BRADDR = 0x2CB2; break;
                case 20: BRADDR = 0x2CB3; break;
                case 21: BRADDR = 0x2CB4; break;
                case 22: BRADDR = 0x2CB5; break;
                case 23: BRADDR = 0x2CB6; break;
                case 24: BRADDR = 0x2CB7; break;
                case 25: BRADDR = 0x2CB8; break;
                case 26: BRADDR = 0x2CB9; break;
                case 27: BRADDR = 0x2CBA; break;
                case 28: BRADDR = 0x2CBB; break;
                case 29: BRADDR = 0x2CBC; break;
                case 30: BRADDR = 0x2CBD; break;
                case 31: BRADDR = 0x2CBE; break;
                case 32: BRADDR = 0x2CBF; break;
                default: BRADDR = 0x2CBF; break;
            }

            // The bank commands run in compatible mode, and the switch back to CEDIA comes only
            // after the loop, so every return inside the loop skips it.
            setToCompatible();
            // Set to -1 once, before the first trial; a -1 that nothing overwrites lands in the
            // default case below as NOT_RESPONSE.
            rcv_status = -1;
            // Up to TRIALNUM trials. A success ends the loop, GET_ERRORCODE and TIMEOUT simply go
            // on to the next trial, a disconnect or silence reconnects and goes on, and every
            // other code returns at once.
            for (int i = 0; i < TRIALNUM; i++) {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // When getSE1 returns false the wait is skipped and the trial becomes
                // NOT_SETCOMMAND, which ends the method with process_type TOP.
                Boolean b = getSE1(BRADDR);
                if (b == true) {
                    // Polls every SN_NUM ms with no limit of its own, so the loop ends only when
                    // rcv_flag is cleared elsewhere.
                    do {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    switch (rcv_status) {
                        case 0:
                            // Only an exact 256-byte reply counts. A shorter or longer one becomes
                            // NOT_RESPONSE, which shuts the network down and reconnects below.
                            if (256 == rcvLength) {
                                data = new Byte[256];
                                for (int j = 0; j < 256; j++)
                                    data[j] = rcvData[j];
                                error_code = ErrorCode.SUCCESS;
                            } else
                                error_code = ErrorCode.NOT_RESPONSE;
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
                } else {
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Setting i to TRIALNUM is how a success leaves the for loop.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Tries up to CONNECT_TRIALNUM reconnects in CEDIA mode, each followed by
                    // WAIT_TIME. If okNetWork comes up the next trial repeats the read; if it
                    // never does, the method stops with RE_BOOT.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Silence or a wrong-length reply first shuts the network down and waits
                    // WAIT_TIME, then uses the same reconnect loop as a disconnect.
                    shutDownNetwork();

                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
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
                    // The command could not be issued, so the read is abandoned without retry or
                    // reconnect.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

            // Reached after a success, after all trials end in GET_ERRORCODE or TIMEOUT, or when a
            // reconnect on the last trial worked. In the failure cases data stays null and
            // process_type keeps whatever value it had before.
            setToCEDIA();
        }

        /// <summary>
        /// Writes data to bank num in two steps. setSE1 announces the bank, and only an accepted
        /// return code to it leads setData to send the 256 bytes, whose own reply is then judged.
        /// </summary>
        public void setM2data_ZEUS(int num, byte[] data) {
            UInt16 BRADDR;

            // Same bank-to-address map as the read, so an out-of-range num writes to 0x2CBF.
            switch (num) {
                case 1: BRADDR = 0x2CA0; break;
                case 2: BRADDR = 0x2CA1; break;
                case 3: BRADDR = 0x2CA2; break;
                case 4: BRADDR = 0x2CA3; break;
                case 5: BRADDR = 0x2CA4; break;
                case 6: BRADDR = 0x2CA5; break;
                case 7: BRADDR = 0x2CA6; break;
                case 8: BRADDR = 0x2CA7; break;
                case 9: BRADDR = 0x2CA8; break;
                case 10: BRADDR = 0x2CA9; break;
                case 11: BRADDR = 0x2CAA; break;
                case 12: BRADDR = 0x2CAB; break;
                case 13: BRADDR = 0x2CAC; break;
                case 14: BRADDR = 0x2CAD; break;
                case 15: BRADDR = 0x2CAE; break;
                case 16: BRADDR = 0x2CAF; break;
                case 17: BRADDR = 0x2CB0; break;
                case 18: BRADDR = 0x2CB1; break;
                case 19: BRADDR = 0x2CB2; break;
                case 20: BRADDR = 0x2CB3; break;
                case 21: BRADDR = 0x2CB4; break;
                case 22: BRADDR = 0x2CB5; break;
                case 23: BRADDR = 0x2CB6; break;
                case 24: BRADDR = 0x2CB7; break;
                case 25: BRADDR = 0x2CB8; break;
                case 26: BRADDR = 0x2CB9; break;
                case 27: BRADDR = 0x2CBA; break;
                case 28: BRADDR = 0x2CBB; break;
                case 29: BRADDR = 0x2CBC; break;
                case 30: BRADDR = 0x2CBD; break;
                case 31: BRADDR = 0x2CBE; break;
                case 32: BRADDR = 0x2CBF;break;
                default: BRADDR = 0x2CBF; break;
            }

            setToCompatible();
            // Set to -1 once, before the first trial; the data step below does not reset it.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++) {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                Boolean b = setSE1(BRADDR);
                if (b == true) {
                    do {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // Fixed 300 ms pause after the reply to the command, before its status is
                    // examined.
                    System.Threading.Thread.Sleep(300);

                    switch (rcv_status) {
                        case 0:
                            // A data reply (status 0) to the write command maps to NULL, which
                            // ends the method with CLOSE.
                            error_code = ErrorCode.NULL;
                            break;
                        case 1: // OK
                            // The command step accepts three return codes: VALID_FLASHWRITE,
                            // VALID_FLASHWRITE2 and SE_COMMAND. Any other code becomes
                            // GET_ERRORCODE and no data is sent in that trial.
                            if (returnCode == CmdProc.ErrorParam.VALID_FLASHWRITE ||
                                returnCode == CmdProc.ErrorParam.VALID_FLASHWRITE2 ||
                                returnCode == CmdProc.ErrorParam.SE_COMMAND) {

                                // send data
                                timeout_timer.Start();
                                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                                // Always passes 256 as the length, so data must hold at least 256
                                // bytes. The reply to this step is judged afresh from rcv_status
                                // and returnCode.
                                setData(data, 256);
                                do {
                                    System.Threading.Thread.Sleep(SN_NUM);
                                } while (rcv_flag);

                                if (timeout_timer.Enabled)
                                    timeout_timer.Stop();

                                switch (rcv_status) {
                                    // A timeout on the data step is reported as TIMEOUT.
                                    case 2:
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 0:
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case 1: // OK
                                        // The data step is stricter than the command step:
                                        // VALID_FLASHWRITE is accepted for the command but yields
                                        // GET_ERRORCODE here.
                                        if (returnCode == CmdProc.ErrorParam.VALID_FLASHWRITE2 ||
                                            returnCode == CmdProc.ErrorParam.SE_COMMAND) {
                                            error_code = ErrorCode.SUCCESS;
                                        } else
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        break;
                                    case 3:
                                        error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            } else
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
                } else {
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // A success ends the loop by setting i to TRIALNUM and marks process_type DO.
                if (error_code == ErrorCode.SUCCESS) {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                } else if (error_code == ErrorCode.GET_ERRORCODE) {
                    // Unlike the read, a write that keeps failing with GET_ERRORCODE or TIMEOUT
                    // returns TOP on its last trial without reaching setToCEDIA. With TRIALNUM 3,
                    // trials 0 and 1 retry and trial 2 returns.
                    if (i == (TRIALNUM - 1)) {
                        process_type = ProcessType.TOP;
                        return;
                    }
                } else if (error_code == ErrorCode.TIMEOUT) {
                    if (i == (TRIALNUM - 1)) {
                        process_type = ProcessType.TOP;
                        return;
                    }
                } else if (error_code == ErrorCode.DISCONNECT) {
                    // Same reconnect handling as the read: up to CONNECT_TRIALNUM attempts in
                    // CEDIA mode, then RE_BOOT if okNetWork never comes up.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++) {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork) {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                } else if (error_code == ErrorCode.NOT_RESPONSE) {
                    // Shuts the network down and waits before reconnecting, as the read does on
                    // silence.
                    shutDownNetwork();

                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++) {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    if (!okNetWork) {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                } else if (error_code == ErrorCode.NULL) {
                    // Reached when either step answered with data instead of a return code.
                    process_type = ProcessType.CLOSE;
                    return;
                } else if (error_code == ErrorCode.NOT_SETCOMMAND) {
                    process_type = ProcessType.TOP;
                    return;
                } else {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

            // Reached after a success, or when the last trial ended in a disconnect or silence and
            // the reconnect worked.
            setToCEDIA();
        }
        /// <summary>
        /// Runs setM2BankNo_ZEUS and returns bankNo_M2 as it stands afterwards. The callers below
        /// treat the value as a 1-based bank number.
        /// </summary>
        public byte getM2BankNo_ZEUS() {
            setM2BankNo_ZEUS();
            return bankNo_M2;
        }
        // for MAinWindow ***************************************************************************
        public void backupM2BankZeus()
        {
            int ldc;
            // Each of the four blocks sets adjParam.ldCurrent in turn from 1.5, 2, 1.2 and 0.9. It
            // then asks for the bank number again and stores that bank's bytes. Every call goes
            // through Program.mainCtrl, not this instance.
            Program.mainCtrl.convertLDCurrentValue(1.5, out ldc);
            Program.mainCtrl.adjParam.ldCurrent = ldc;
            {
                // The bank number is fetched after the current is set, so each current stores into
                // whichever bank the device reports at that moment.
                int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                byte[] data;
                Program.mainCtrl.getM2data_ZEUS(bankNo, out data);
                // A failed read leaves data null, and that bank's slot keeps its earlier contents.
                if (data != null)
                {
                    // Bank n owns bytes 256*(n-1) to 256*n-1 of spi_m2data_before, so bank 1 fills
                    // 0–255 and bank 3 fills 512–767. Bank numbers must therefore start at 1.
                    for (int i = 0; i < 256; i++)
                        Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i] = data[i];
                }
            }
            System.Threading.Thread.Sleep(GSTEP_ORIGIN);

            // If two currents report the same bank, the later read overwrites the earlier one in
            // the same slot.
            Program.mainCtrl.convertLDCurrentValue(2, out ldc);
            Program.mainCtrl.adjParam.ldCurrent = ldc;
            {
                int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                byte[] data;
                Program.mainCtrl.getM2data_ZEUS(bankNo, out data);
                if (data != null)
                {
                    for (int i = 0; i < 256; i++)
                        Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i] = data[i];
                }
            }
            System.Threading.Thread.Sleep(GSTEP_ORIGIN);

            Program.mainCtrl.convertLDCurrentValue(1.2, out ldc);
            Program.mainCtrl.adjParam.ldCurrent = ldc;
            {
                int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                byte[] data;
                Program.mainCtrl.getM2data_ZEUS(bankNo, out data);
                if (data != null)
                {
                    for (int i = 0; i < 256; i++)
                        Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i] = data[i];
                }
            }
            System.Threading.Thread.Sleep(GSTEP_ORIGIN);

            Program.mainCtrl.convertLDCurrentValue(0.9, out ldc);
            Program.mainCtrl.adjParam.ldCurrent = ldc;
            {
                int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                byte[] data;
                Program.mainCtrl.getM2data_ZEUS(bankNo, out data);
                if (data != null)
                {
                    for (int i = 0; i < 256; i++)
                        Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i] = data[i];
                }
            }
            System.Threading.Thread.Sleep(GSTEP_ORIGIN);

            // The flag is raised even when some or all reads failed, so a later reset writes back
            // whatever those slots held.
            Program.mainCtrl.spi_m2data_reset_flag = true;

        }

        public void resetM2BankZeus()
        {

            // Without a prior backup the reset does nothing. The flag is cleared at the end, so
            // each backup allows one restore.
            if (Program.mainCtrl.spi_m2data_reset_flag)
            {
                int ldc;
                // One 256-byte buffer is refilled and reused for all four writes.
                byte[] me = new byte[256];

                // Uses the same four currents in the same order as the backup, and fetches the
                // bank number again for each, so each slot goes back to the bank reported for that
                // current.
                Program.mainCtrl.convertLDCurrentValue(1.5, out ldc);
                Program.mainCtrl.adjParam.ldCurrent = ldc;
                {
                    int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                    for (int i = 0; i < 256; i++)
                        me[i] = Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i];
                    // setM2data_ZEUS only records its outcome in process_type, so a failed write
                    // does not stop the remaining steps here.
                    Program.mainCtrl.setM2data_ZEUS(bankNo, me);
                }
                System.Threading.Thread.Sleep(GSTEP_ORIGIN);

                Program.mainCtrl.convertLDCurrentValue(2, out ldc);
                Program.mainCtrl.adjParam.ldCurrent = ldc;
                {
                    int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                    for (int i = 0; i < 256; i++)
                        me[i] = Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i];
                    Program.mainCtrl.setM2data_ZEUS(bankNo, me);
                }
                System.Threading.Thread.Sleep(GSTEP_ORIGIN);

                Program.mainCtrl.convertLDCurrentValue(1.2, out ldc);
                Program.mainCtrl.adjParam.ldCurrent = ldc;
                {
                    int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                    for (int i = 0; i < 256; i++)
                        me[i] = Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i];
                    Program.mainCtrl.setM2data_ZEUS(bankNo, me);
                }
                System.Threading.Thread.Sleep(GSTEP_ORIGIN);

                Program.mainCtrl.convertLDCurrentValue(0.9, out ldc);
                Program.mainCtrl.adjParam.ldCurrent = ldc;
                {
                    int bankNo = Program.mainCtrl.getM2BankNo_ZEUS();
                    for (int i = 0; i < 256; i++)
                        me[i] = Program.mainCtrl.spi_m2data_before[(256 * (bankNo - 1)) + i];
                    Program.mainCtrl.setM2data_ZEUS(bankNo, me);
                }
                System.Threading.Thread.Sleep(GSTEP_ORIGIN);

                // After all four writes, reloadCMSData runs and the flag drops, even if some
                // writes failed.
                Program.mainCtrl.reloadCMSData();
                Program.mainCtrl.spi_m2data_reset_flag = false;
            }
        }

        /// <summary>
        /// Builds and sends the PM command with LL as its single parameter, b_set false, zero
        /// transfer counts and a MIDDLE timeout. It reports whether anything was sent.
        /// </summary>
        private bool getLL()
        {
            // Sends only in the CEDIA command mode. In any other mode nothing goes out, rcv_flag
            // is cleared so no caller waits, and the trial becomes NOT_SETCOMMAND.
            if (LANCtrl.GetCommandMode() == CmdProc.CommandMode.CEDIA)
            {
                byte[] param1 = LL;
                byte[] param2 = null;

                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.MIDDLE;

                // One parameter is declared to match param1, since param2 stays null.
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);

                // Raising rcv_flag after the send is what makes the caller's polling loop wait for
                // the reply.
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }
        public void getLowLatencyStatus()
        {        
            // Cleared first so that a run without a successful reply leaves lowLatency null.
            adjParam.lowLatency = null;
            // This query runs in CEDIA mode rather than compatible mode, matching the mode check
            // inside getLL, and nothing switches the mode afterwards.
            setToCEDIA();

            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++) {
                timeout_timer.Start();
                // Uses a fixed 100 ms pause in place of WAIT_TIME_CMP.
                System.Threading.Thread.Sleep(100);

                Boolean b = getLL();
                if (b == true) {

                    do {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            // Takes the reply at whatever length arrived, unlike the fixed 256
                            // bytes of a bank read. A zero length gives an empty array, not null.
                            Byte[] data = new Byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                                data[j] = rcvData[j];
                            adjParam.lowLatency = data;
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
                } else {
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // Success ends the loop. GET_ERRORCODE and TIMEOUT retry until TRIALNUM is used
                // up, leaving lowLatency null.
                if (error_code == ErrorCode.SUCCESS) {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                } else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT) {
                } else if (error_code == ErrorCode.DISCONNECT) {
                    // Reconnects here use NORMAL mode, where the bank and mute methods use CEDIA.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++) {
                        initNetwork(CmdProc.CommandMode.NORMAL);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork) {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                } else if (error_code == ErrorCode.NOT_RESPONSE) {
                    shutDownNetwork();

                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++) {
                        initNetwork(CmdProc.CommandMode.NORMAL);

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork) break;
                    }

                    if (!okNetWork) {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                } else if (error_code == ErrorCode.NULL) {
                    process_type = ProcessType.CLOSE;
                    return;
                } else if (error_code == ErrorCode.NOT_SETCOMMAND) {
                    // getLL sent nothing, so the query is abandoned with TOP.
                    process_type = ProcessType.TOP;
                    return;
                } else {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        // for MainWindow
        public void writeTriggerMute(bool on, bool toCedia = true)
        {
            // Reads register 377 (decimal), changes only bit 8 and writes the value back, all in
            // compatible mode. toCedia decides whether the mode returns to CEDIA at the end.
            setToCompatible();
            ushort address = 377;
            ushort old_value = 0, new_value = 0;

            // The read phase. Its retry and reconnect rules match the bank read, and only a
            // SUCCESS lets the write phase run.
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // getC01 asks for the register's current value. A false return skips the wait and
                // ends the method with TOP.
                var b = getC01(address);

                if (b == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            {
                                Byte[] data = new Byte[rcvLength];
                                for (int j = 0; j < rcvLength; j++)
                                    data[j] = rcvData[j];
                                // The reply is taken as ASCII hex text, so "0112" parses to
                                // 0x0112, which is 274.
                                string st = System.Text.Encoding.ASCII.GetString(data);
                                bool success = UInt16.TryParse(st, System.Globalization.NumberStyles.AllowHexSpecifier, null,
                                    out old_value);
                                // A reply that does not parse still counts as success with
                                // old_value 0. The write then sends just 0x0100 or 0, clearing
                                // every other bit.
                                if (!success)
                                {
                                    old_value = 0;
                                }
                                error_code = ErrorCode.SUCCESS;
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
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // A disconnect reconnects in CEDIA mode and retries the read; RE_BOOT follows
                    // if the network never comes back.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Silence shuts the network down first, then reconnects like a disconnect.
                    shutDownNetwork();

                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork) break;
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
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

            // A register that no read trial got is not written.
            if (error_code != ErrorCode.SUCCESS) {
                process_type = ProcessType.TOP;
                return;
            }

            // The read-modify-write happens here. For example, 0x0012 becomes 0x0112 when on and
            // stays 0x0012 when off.
            if (on) {
                // Setting uses OR 0x0100, so a value that already has bit 8 set is written back
                // unchanged.
                new_value = (UInt16)(old_value | 0x0100);
            } else {
                // Masking with 0xfeff clears only bit 8, so 0x0112 becomes 0x0012.
                new_value = (UInt16)(old_value & 0xfeff);
            }

            // Reset again so the write trials start from -1.
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // setC01 sends new_value to the same register. A false return makes the trial
                // NOT_SETCOMMAND, which ends the method with TOP.
                var b = setC01(address, new_value);
                if (b == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            // As with the bank write, a data reply to a write maps to NULL and
                            // ends the method with CLOSE.
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            // Only SE_COMMAND confirms the write; any other return code is retried
                            // as GET_ERRORCODE.
                            if (returnCode == CmdProc.ErrorParam.SE_COMMAND)
                                error_code = ErrorCode.SUCCESS;
                            else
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
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Write trials that all end in GET_ERRORCODE or TIMEOUT leave the loop without
                // returning. process_type still holds the DO set by the read, and the mode switch
                // below still runs.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnect handling for the write matches the read, in CEDIA mode.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();

                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork) break;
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
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // With toCedia false the link stays in compatible mode after the write, and switching
            // back is left to the caller.
            if (toCedia)
            {
                setToCEDIA();
            }
        }
    }
}
