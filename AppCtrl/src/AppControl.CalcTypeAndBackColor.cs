/*
 * Reads and writes single device settings through the LAN command library: a 16-bit value at C01
 * address 0x0050, a DS/BC value, and byte 57 of the 256-byte sector at 0x3F00, while setLL builds
 * a PM/LL command the same way. Every public operation runs the same loop: start timeout_timer,
 * pause, send one command, spin until rcv_flag drops, then turn rcv_status (and returnCode for set
 * commands) into error_code. SUCCESS ends the loop with process_type DO, GET_ERRORCODE and TIMEOUT
 * retry up to TRIALNUM times, DISCONNECT and NOT_RESPONSE rebuild the network and give RE_BOOT if
 * that fails, and the remaining codes give CLOSE or TOP. Results pass through shared fields, such
 * as c01_50_dat and c01_50_valid, which carry the value read by setCmsM2calcType to
 * resetCmsM2calcType. The outcome is left in process_type and error_code, since only setP1BankFlag
 * returns a value.
 */
using System;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Globalization;

namespace AppCtrl
{
    public partial class AppControl
    {
        //-----------------------------------------------------------------
        // operation for custom control
        //-----------------------------------------------------------------
        public void setCmsM2calcType()
        {
            // First phase reads the current value at address 0x0050 into c01_50_dat; the second
            // phase writes 0 to the same address. Clearing both fields up front means a failed
            // read leaves nothing for resetCmsM2calcType to restore.
            bool result;
            ushort adrs = 0x0050;
            c01_50_dat = 0;
            c01_50_valid = false;
            for (int i = 0; i < TRIALNUM; i++)
            {
                // Each attempt starts the timeout timer, waits WAIT_TIME_CMP and then sends the
                // read; a false return from getC01 becomes NOT_SETCOMMAND.
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                result = getC01(adrs);
                if (result == true)
                {
                    // Waits in SN_NUM-millisecond sleeps until rcv_flag turns false; rcv_status
                    // and the reply buffer are read only after that.
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    // Stop is called only while the timer is still enabled.
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    // rcv_status 0 means reply data arrived; 1, 2 and 3 map to GET_ERRORCODE,
                    // TIMEOUT and DISCONNECT, and any other value becomes NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:
                            // The first rcvLength bytes of rcvData are copied and read as ASCII
                            // text; for example a reply "01A4" parses to 0x01A4, which is 420.
                            byte[] buf = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                buf[j] = rcvData[j];
                            }
                            string st = System.Text.Encoding.ASCII.GetString(buf);
                            // AllowHexSpecifier on its own accepts only hex digits, with no 0x
                            // prefix, sign or surrounding spaces, and the value must fit a ushort,
                            // so "0x1A", " 1A" or "10000" all fail to parse.
                            bool tmp = ushort.TryParse(st, System.Globalization.NumberStyles.AllowHexSpecifier, null, out c01_50_dat);
                            if (tmp == false)
                            {
                                c01_50_dat = 0;
                            }
                            else
                            {
                                c01_50_valid = true;
                            }
                            // SUCCESS is set even when parsing failed, so no retry follows; only
                            // c01_50_valid records whether a value was obtained.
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
                // Setting i to TRIALNUM ends the for loop after this pass.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) || (error_code == ErrorCode.TIMEOUT))
                {
                    // Read errors and timeouts retry; after TRIALNUM such failures the loop just
                    // ends, leaving process_type as it was and c01_50_valid false.
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Up to CONNECT_TRIALNUM reconnects in COMPATIBLE mode, each followed by
                    // WAIT_TIME, stopping at the first that sets okNetWork; after a good reconnect
                    // the loop goes on to its next attempt.
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // For no response the connection is shut down and given WAIT_TIME before it is
                    // rebuilt the same way as for a disconnect.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // NULL and any unlisted code end with CLOSE, NOT_SETCOMMAND with TOP, each
                    // returning at once.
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
            // The write is skipped when the read failed or the value is already 0, since writing 0
            // would change nothing; resetCmsM2calcType checks the same condition, so it also does
            // nothing afterwards.
            if (c01_50_dat == 0 || c01_50_valid == false)
            {
                return;
            }
            ushort set_dat = 0;
            // rcv_status starts at -1, which the switch maps to NOT_RESPONSE if no reply replaces
            // it.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // Writes set_dat, which is 0, to address 0x0050.
                result = setC01(adrs, set_dat);
                if (result == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    switch (rcv_status)
                    {
                        // For a write, a data reply (status 0) becomes NULL and so ends with
                        // CLOSE; status 1 counts as success only when returnCode equals
                        // ErrorParam.SUCCESS.
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0)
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
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // Same outcome handling as the read loop: success ends the loop with DO, errors
                // and timeouts retry, connection failures reconnect.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) || (error_code == ErrorCode.TIMEOUT))
                {
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
        /// Writes the value saved by setCmsM2calcType back to address 0x0050. It runs only when
        /// that read succeeded with a non-zero value, and it clears c01_50_valid before writing, so
        /// a second call returns at once even if this write fails; c01_50_dat itself is kept.
        /// </summary>
        public void resetCmsM2calcType()
        {
            bool result;
            ushort adrs = 0x0050;
            if (c01_50_dat == 0 || c01_50_valid == false)
            {
                return;
            }
            c01_50_valid = false;
            ushort set_dat = c01_50_dat;
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // Sends the saved value, for example 0x01A4 if that was read earlier, using the
                // same reply handling as the write phase of setCmsM2calcType.
                result = setC01(adrs, set_dat);
                if (result == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    // A data reply gives NULL and then CLOSE; status 1 is success only with
                    // returnCode SUCCESS.
                    switch (rcv_status)
                    {
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0)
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
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) || (error_code == ErrorCode.TIMEOUT))
                {
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Shut down, wait and reconnect in COMPATIBLE mode, giving RE_BOOT when every
                    // reconnect fails.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
        /// Switches to compatible command mode before the C01 access, which matches the COMPATIBLE
        /// reconnects inside those loops, runs the set path when on is true and the restore path
        /// otherwise, then switches back to CEDIA; with toCedia false the connection stays in
        /// compatible mode.
        /// </summary>
        public void writeCmsM2calcType(bool on, bool toCedia = true)
        {
            setToCompatible();
            if (on == true)
            {
                setCmsM2calcType();
            }
            else
            {
                resetCmsM2calcType();
            }
            if (toCedia == true)
            {
                setToCEDIA();
            }
        }
        /// <summary>
        /// Builds and sends the DS/BC query only when LANCtrl reports CEDIA command mode; in any
        /// other mode nothing is sent, rcv_flag is cleared and false is returned, which
        /// getBackColor turns into NOT_SETCOMMAND and process_type TOP.
        /// </summary>
        private bool getDSBC()
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // create send byte code.
                var cmd = DS;
                var param1 = BC;
                var param2 = (byte[])null;

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set false marks this as a query, matching the null param2; setDSBC sends the
                // same command with b_set true and a value.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The number 6000 is cast straight to the TimeOutType enum.
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)6000;
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                // rcv_flag is raised after SendCommand; the caller spins on it until it drops.
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }
        /// <summary>
        /// Reads the DS/BC value into status, which starts at 0 and stays 0 when every attempt
        /// fails or the reply is not valid hex. The mode is switched to CEDIA first because getDSBC
        /// sends nothing in other modes.
        /// </summary>
        public void getBackColor(out int status)
        {
            bool result;
            status = 0;
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                // This loop waits a fixed 100 ms before each send instead of WAIT_TIME_CMP.
                System.Threading.Thread.Sleep(100);
                result = getDSBC();
                if (result == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    switch (rcv_status)
                    {
                        case 0:
                            // The reply is parsed as ASCII hex into an int: "1F" gives 31 and "0"
                            // gives 0, while text that does not parse gives 0 but still counts as
                            // SUCCESS.
                            byte[] buf = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                buf[j] = rcvData[j];
                            }
                            string st = System.Text.Encoding.ASCII.GetString(buf);
                            int tmp_status;
                            bool tmp = int.TryParse(st, System.Globalization.NumberStyles.AllowHexSpecifier, null, out tmp_status);
                            if (tmp == false)
                            {
                                tmp_status = 0;
                            }
                            status = tmp_status;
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
                // Same retry rules as the C01 loops, except that reconnects here use CEDIA mode.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) || (error_code == ErrorCode.TIMEOUT))
                {
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        // Reconnects in CEDIA mode, because getDSBC only sends in CEDIA.
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
        /// Sends status as the DS/BC setting, under the same CEDIA check as getDSBC; outside CEDIA
        /// it clears rcv_flag and returns false.
        /// </summary>
        private bool setDSBC(int status)
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // create send byte code.
                var cmd = DS;
                var param1 = BC;
                var param2 = new byte[1];
                // X1 writes status as uppercase hex with at least one digit, so 5 becomes "5", 12
                // becomes "C" and 255 becomes "FF"; a negative value gives its 32-bit two's
                // complement, so -1 becomes "FFFFFFFF". These ASCII bytes are sent as param2.
                string st = String.Format("{0,0:X1}", status);
                param2 = System.Text.Encoding.ASCII.GetBytes(st);

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set true marks this command as a set, unlike the query in getDSBC.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)6000;
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }
        /// <summary>
        /// Writes status as the DS/BC value in CEDIA mode. Success needs a status-1 reply with
        /// returnCode SUCCESS; a data reply gives NULL and so CLOSE, and when every attempt ends in
        /// GET_ERRORCODE or TIMEOUT the method returns with process_type unchanged.
        /// </summary>
        public void setBackColor(int status)
        {
            bool result;
            setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // setDSBC returns false outside CEDIA mode, which leads to NOT_SETCOMMAND and
                // process_type TOP.
                result = setDSBC(status);
                if (result == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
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
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0)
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
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) || (error_code == ErrorCode.TIMEOUT))
                {
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        // Reconnects use CEDIA mode here as well, since setDSBC also sends only in
                        // CEDIA.
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
        /// Reads the 256-byte sector at 0x3F00 with getSE1 and returns byte 57 of it through flag;
        /// flag stays 0 unless a data reply arrives.
        /// </summary>
        public void getP1BankFlag(out byte flag)
        {
            bool result;
            flag = 0;
            byte[] bank_data = new byte[256];
            int sector_size = 256;//このメソッドは1Sector読み出しを行うため、固定で1Sector分のサイズを入れる。
            ushort adrs = 0x3F00;
            ushort index = 57;
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                result = getSE1(adrs);
                if (result == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    // A fixed 300 ms pause follows each reply before rcv_status and rcvData are
                    // read.
                    System.Threading.Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:
                            // Exactly 256 bytes are copied from rcvData whatever rcvLength holds,
                            // so rcvData must hold a full sector at this point.
                            for (int j = 0; j < sector_size; j++)
                            {
                                bank_data[j] = rcvData[j];
                            }
                            flag = bank_data[index];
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
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) || (error_code == ErrorCode.TIMEOUT))
                {
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
        /// Changes byte 57 of the sector at 0x3F00 by read-modify-write: the whole 256-byte sector
        /// is read, one byte is patched, and the sector is written back, so the other 255 bytes
        /// keep the values just read. Every early exit returns false and sets process_type.
        /// </summary>
        public bool setP1BankFlag(byte flag)
        {
            bool result;
            byte[] bank_data = new byte[256];
            int sector_size = 256;//このメソッドは1Sector読み出しを行うため、固定で1Sector分のサイズを入れる。
            ushort adrs = 0x3F00;
            ushort index = 57;
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                result = getSE1(adrs);
                if (result == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    System.Threading.Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:
                            for (int j = 0; j < sector_size; j++)
                            {
                                bank_data[j] = rcvData[j];
                            }
                            // The whole sector stays in bank_data for the write phase below.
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
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) || (error_code == ErrorCode.TIMEOUT))
                {
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
            // The read loop can end without success, for example when all attempts time out;
            // bank_data would then not hold the device's sector, so the method stops with TOP
            // before writing.
            if (error_code != ErrorCode.SUCCESS)
            {
                process_type = ProcessType.TOP;
                return false;
            }
            // Only byte 57 changes: a flag of 1 replaces whatever byte 57 held, while bytes 0 to
            // 56 and 58 to 255 stay as read.
            bank_data[index] = flag;
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // setSE1 opens the write of the sector at 0x3F00; the sector data goes in a second
                // step through setData once the device answers.
                result = setSE1(adrs);
                if (result == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    System.Threading.Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            // The first reply must be status 1 with DATA_NOT_READY,
                            // VWCHANGE_TIMINGERROR or SUCCESS, and any of these leads to sending
                            // the sector data; the single | evaluates all three comparisons but
                            // gives the same result as ||.
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.DATA_NOT_READY) == 0 |
                                returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.VWCHANGE_TIMINGERROR) == 0 |
                                returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0)
                            {
                                // The timer was stopped after the first reply, so it is restarted
                                // for the setData exchange, which is waited on the same way
                                // through rcv_flag.
                                timeout_timer.Start();
                                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                // Sends all 256 bytes of the patched sector.
                                setData(bank_data, sector_size);
                                do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);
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
                                        // For the data step VWCHANGE_TIMINGERROR still counts as
                                        // success, while DATA_NOT_READY now counts as an error.
                                        if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.VWCHANGE_TIMINGERROR) == 0 |
                                            returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0)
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
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Unlike the other loops, errors and timeouts retry only while attempts
                    // remain; on the last attempt the method returns false with TOP instead of
                    // leaving the loop.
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
                    // After a good reconnect the next attempt starts again at setSE1 with the same
                    // patched bank_data.
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int k = 0; k < CONNECT_TRIALNUM; k++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) { break; }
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
            // Reached when the write loop ends without an early return.
            return true;
        }
        /// <summary>
        /// Sends status as a PM/LL setting, formatted as hex with at least one digit in the same
        /// way as setDSBC, so 10 is sent as "A"; outside CEDIA mode nothing is sent, rcv_flag is
        /// cleared and false is returned.
        /// </summary>
        private bool setLL(int status)
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // create send byte code.
                var cmd = PM;
                var param1 = LL;
                var param2 = new byte[1];
                string st = String.Format("{0,0:X1}", status);
                param2 = System.Text.Encoding.ASCII.GetBytes(st);

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The number 6000 is cast straight to the TimeOutType enum, as in the DS/BC
                // commands.
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)6000;
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                // rcv_flag is raised after SendCommand for a caller to wait on, as with the other
                // send helpers.
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

    }
}
