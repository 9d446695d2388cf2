/*
 * Builds 256-byte blocks from per-colour lookup tables, or from a stored version record, and sends
 * each block to a fixed device address, optionally reading it back to compare. Every exchange
 * follows one pattern: start timeout_timer, pause 50 ms, issue setSE1 (address for a write) or
 * getSE1 (read), then spin until rcv_flag clears and map rcv_status and returnCode to error_code.
 * A write sends its data with setData only after the address step answers RECEIVE with an accepted
 * returnCode. error_code then selects a retry, a reconnect through initNetwork, or an early false
 * with process_type set to TOP, CLOSE or RE_BOOT; DO marks a finished transfer. All of this state
 * sits in shared AppControl fields, so two of these transfers must not overlap.
 */
using System;
using Network_Library;
using FileIO_Library;
using System.Threading;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Sends one 256-byte block of the l2pro table for one colour and profile, then, when check
        /// is set, reads it back and compares every byte. The write-and-verify pass runs up to
        /// three times. offset does two jobs: it is added to the colour's base address, and it
        /// selects table entries offset*64 to offset*64+63. Returns true once a pass verifies, or
        /// after the first successful write when check is false. It returns false either from an
        /// early exit that sets process_type, or after three passes whose read-back never matched.
        /// </summary>
        public bool writeEachL2ProToSPIROM_ZEUS(int color, ushort offset, bool check, byte profile_type)
        {
            // WAIT_TIME is the 250 ms pause after each reconnect attempt and after
            // shutDownNetwork; WAIT_TIME_CMP, 250/5 = 50 ms, is the pause between starting the
            // timer and issuing each command.
            const int WAIT_TIME = 250;
            const int WAIT_TIME_CMP = WAIT_TIME / 5;

            bool result_flag;

            ushort sadr;
            ushort addr_red, addr_green, addr_blue;
            // The loop fills data_length bytes, but setData is always passed the literal 256, so
            // the buffer size and data_length must stay equal.
            byte[] data = new byte[256];
            int data_length = 256;
            uint data_int;
            // Holds the outcome of the latest pass; it is the value returned once the pass loop
            // ends.
            bool verification_result = true;

            int i, j, k, l, m;
            byte[] rcv_data;

            // Profile types 1 to 6 each have their own red, green and blue base addresses, and any
            // other value falls back to profile 1's. Every base sits 0x4E after the one before it,
            // from 0x1C06 for profile 1 red up to 0x2134 for profile 6 blue. An offset of 0x4E or
            // more therefore reaches the next base's range.
            switch (profile_type)
            {
                case (byte)1:
                    addr_red = 0x1C06;
                    addr_green = 0x1C54;
                    addr_blue = 0x1CA2;
                    break;

                case (byte)2:
                    addr_red = 0x1CF0;
                    addr_green = 0x1D3E;
                    addr_blue = 0x1D8C;
                    break;

                case (byte)3:
                    addr_red = 0x1DDA;
                    addr_green = 0x1E28;
                    addr_blue = 0x1E76;
                    break;

                case (byte)4:
                    addr_red = 0x1EC4;
                    addr_green = 0x1F12;
                    addr_blue = 0x1F60;
                    break;

                case (byte)5:
                    addr_red = 0x1FAE;
                    addr_green = 0x1FFC;
                    addr_blue = 0x204A;
                    break;

                case (byte)6:
                    addr_red = 0x2098;
                    addr_green = 0x20E6;
                    addr_blue = 0x2134;
                    break;

                default:
                    addr_red = 0x1C06;
                    addr_green = 0x1C54;
                    addr_blue = 0x1CA2;
                    break;
            }

            // データ作成
            for (i = 0; i < data_length; i=i+4)
            {
                // Each step of four bytes packs one table entry at index (offset*256 + i)/4, so a
                // block holds 64 entries. For example, offset 2 with i = 8 reads entry (512+8)/4 =
                // 130. Entries at or beyond L2PROLUT_LENGTH become zero, as does every entry when
                // the colour is not red, green or blue.
                switch (color)
                {
                    case (int)PJ_Color.RED:
                        if ((((int)offset * 256) + i)/4 < L2PROLUT_LENGTH)
                        {
                            // The entry is multiplied by 256 before the conversion to uint, so an
                            // entry of 0x12 becomes data_int 0x1200.
                            data_int = (uint)(l2proRed[(((int)offset * 256) + i) / 4] * 256);
                        }
                        else
                        {
                            data_int = 0;
                        }
                        break;

                    case (int)PJ_Color.GREEN:
                        if ((((int)offset * 256) + i) / 4 < L2PROLUT_LENGTH)
                        {
                            data_int = (uint)(l2proGreen[(((int)offset * 256) + i) / 4] * 256);
                        }
                        else
                        {
                            data_int = 0;
                        }
                        break;

                    case (int)PJ_Color.BLUE:
                        if ((((int)offset * 256) + i) / 4 < L2PROLUT_LENGTH)
                        {
                            data_int = (uint)(l2proBlue[(((int)offset * 256) + i) / 4] * 256);
                        }
                        else
                        {
                            data_int = 0;
                        }
                        break;

                    default:
                        data_int = 0;
                        break;
                }
                // Bytes 1 to 3 take bits 16–23, 8–15 and 0–7, so 0x1200 gives 0x00, 0x12, 0x00
                // there. Byte 0 takes the top byte shifted down by MG0_DATA_LENGTH, which is zero
                // for any value below 0x01000000.
                data[i] = (byte)((data_int & 0xff000000) >> MG0_DATA_LENGTH);
                data[i + 1] = (byte)((data_int & 0x00ff0000) >> 16);
                data[i + 2] = (byte)((data_int & 0x0000ff00) >> 8);
                data[i + 3] = (byte)((data_int & 0x000000ff));
            }

            // ADDR取得
            switch (color)
            {
                // The block address is the colour's base plus offset: one address step per
                // 256-byte block. Profile 1 red with offset 3 gives 0x1C06 + 3 = 0x1C09. An
                // unknown colour sends address 0 with zeroed data.
                case (int)PJ_Color.RED:
                    sadr = (ushort)(addr_red + offset);
                    break;

                case (int)PJ_Color.GREEN:
                    sadr = (ushort)(addr_green + offset);
                    break;

                case (int)PJ_Color.BLUE:
                    sadr = (ushort)(addr_blue + offset);
                    break;

                default:
                    sadr = 0;
                    break;

            }

            // Up to three passes of write then verify. A verified pass breaks out. A pass whose
            // read-back differs, or whose read never succeeds, starts again from the address step
            // with the same block.
            for (j = 0; j < 3; j++)
            {
                verification_result = true;

                // Set once before the attempt loop rather than before each attempt; the status
                // switches below read whatever value the reply handling leaves in it.
                rcv_status = (int)STATUS.ERROR_SETDATA;

                // Write
                for (k = 0; k < TRIALNUM; k++)
                {

                    // タイムアウトタイマ動作
                    timeout_timer.Start();

                    // The timer starts before the 50 ms pause and the command, so the pause counts
                    // toward the timeout.
                    Thread.Sleep(WAIT_TIME_CMP);



                    // setSE1 carries the block address. A false return skips the wait and yields
                    // NOT_SETCOMMAND, which ends the method with TOP at once without using the
                    // remaining attempts.
                    result_flag = setSE1(sadr);

                    if (result_flag)
                    {
                        // Waits in 10 ms steps while rcv_flag stays set. The loop always sleeps at
                        // least once, and nothing inside it changes the flag, so only code
                        // elsewhere can end it.
                        do Thread.Sleep(10); while (rcv_flag);

                        // タイマー停止
                        if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                        // A fixed 300 ms pause follows every address reply before its status is
                        // examined.
                        Thread.Sleep(300);




                        // A plain SUCCESS status here maps to ErrorCode.NULL, which the retry step
                        // turns into CLOSE and a false return. Only a RECEIVE reply with an
                        // accepted returnCode goes on to send the data.
                        switch (rcv_status)
                        {
                            case (int)STATUS.SUCCESS:
                                error_code = ErrorCode.NULL;
                                break;

                            case (int)STATUS.RECEIVE:

                                // DECODE_ERR, NEXT_ERR or SUCCESS in returnCode lets the data go
                                // out. Any other code becomes GET_ERRORCODE and uses up one
                                // attempt.
                                if((returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.DECODE_ERR)==0)
                                    || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NEXT_ERR) == 0) 
                                    || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0))
                                
                                {

                                    // The timer is restarted for the data exchange because it was
                                    // stopped after the address reply.
                                    timeout_timer.Start();

                                    Thread.Sleep(WAIT_TIME_CMP);

                                    // The whole block goes out in one setData call; the outcome is
                                    // read only from rcv_status and returnCode after the wait.
                                    setData(data, 256);

                                    do Thread.Sleep(10); while (rcv_flag);

                                    // タイマー停止
                                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }


                                    // After the data, only RECEIVE with NEXT_ERR or SUCCESS counts
                                    // as a completed write. DECODE_ERR, accepted after the address
                                    // step, becomes GET_ERRORCODE here, and a plain SUCCESS status
                                    // again maps to NULL.
                                    switch (rcv_status)
                                    {
                                        case (int)STATUS.SUCCESS:
                                            error_code = ErrorCode.NULL;
                                            break;

                                        case (int)STATUS.RECEIVE:


                                            if ((returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NEXT_ERR) == 0)
                                            || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0))
                                            {
                                                error_code = ErrorCode.SUCCESS;

                                            }
                                            else
                                            {
                                                error_code = ErrorCode.GET_ERRORCODE;
                                            }

                                            break;

                                        case (int)STATUS.TIMEOUT:
                                            error_code = ErrorCode.TIMEOUT;
                                            break;

                                        case (int)STATUS.DISCONNECT:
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

                            case (int)STATUS.TIMEOUT:
                                error_code = ErrorCode.TIMEOUT;
                                break;

                            case (int)STATUS.DISCONNECT:
                                error_code = ErrorCode.DISCONNECT;
                                break;

                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }

                    }
                    else
                    {
                        // タイマー停止
                        if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                        // The timer is stopped here too, so a refused command leaves no running
                        // timeout behind before the TOP exit below.
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // リトライの判断
                    if (error_code == ErrorCode.SUCCESS)
                    {
                        // Setting k to TRIALNUM ends the attempt loop after its increment; DO
                        // records the finished write for the caller.
                        k = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE and TIMEOUT are retried. Only when they occur on the last
                        // of the TRIALNUM attempts does the method return false with TOP.
                        if (k == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (k == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // TCPSocket接続
                        for (l = 0; l < CONNECT_TRIALNUM; l++)
                        {
                            // TCPSocket接続
                            initNetwork(CmdProc.CommandMode.UPGRADE);

                            // Sleep
                            Thread.Sleep(WAIT_TIME);


                            // Reconnects in UPGRADE mode up to CONNECT_TRIALNUM times, waiting 250
                            // ms after each try, and stops at the first try that leaves okNetWork
                            // set.
                            if (okNetWork)
                            {
                                break;
                            }

                        }

                        // When every reconnect fails, the method returns false with RE_BOOT. A
                        // successful reconnect lets the attempt loop continue, so it costs one
                        // attempt; on the last attempt, the check after the loop then returns TOP.
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // A missing reply first closes the connection and waits 250 ms, then runs
                        // the same reconnect sequence as DISCONNECT.
                        shutDownNetwork();

                        Thread.Sleep(WAIT_TIME);

                        // TCPSocket接続
                        for (l = 0; l < CONNECT_TRIALNUM; l++)
                        {
                            // TCPSocket接続
                            initNetwork(CmdProc.CommandMode.UPGRADE);

                            // Sleep
                            Thread.Sleep(WAIT_TIME);


                            if (okNetWork)
                            {
                                break;
                            }

                        }

                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        // NULL comes from a plain SUCCESS status, which this exchange does not
                        // accept as a finished write, and ends the method with CLOSE.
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
                        // Any remaining error code also ends the method with CLOSE.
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



                // With check off, a successful write alone counts as verified, so only one pass
                // runs.
                if (check)
                {

                    // verification_result starts false, so a read-back that never succeeds leaves
                    // the pass unverified and the outer loop writes the block again.
                    rcv_status = (int)STATUS.ERROR_SETDATA;
                    verification_result = false;

                    // Read
                    for (m = 0; m < TRIALNUM; m++)
                    {

                        // タイムアウトタイマ動作
                        timeout_timer.Start();
                        Thread.Sleep(WAIT_TIME_CMP);



                        // Reads back from the same address just written. On SUCCESS, the reply is
                        // taken from the shared rcvData buffer, with rcvLength giving its size.
                        result_flag = getSE1(sadr);

                        if (result_flag)
                        {
                            do Thread.Sleep(10); while (rcv_flag);

                            // タイマー停止
                            if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                            Thread.Sleep(300);

                            switch (rcv_status)
                            {
                                case (int)STATUS.SUCCESS:

                                    // The reply is copied out of the shared buffer, sized by
                                    // rcvLength, before the comparison.
                                    rcv_data = new byte[rcvLength];

                                    for (i = 0; i < rcvLength; i++)
                                    {
                                        rcv_data[i] = rcvData[i];
                                    }

                                    // The comparison runs only on a full 256-byte reply. A reply
                                    // of any other length counts as not verified.
                                    verification_result = (rcvLength == 256);
                                    if (rcvLength == 256)
                                    {
                                        for (i = 0; i < 256; i++)
                                        {
                                            // Once one byte differs, the && keeps
                                            // verification_result false for the rest of the loop.
                                            // It ends true only when all 256 bytes match.
                                            if (rcv_data[i] == data[i] && verification_result)
                                            {
                                                verification_result = true;
                                            }
                                            else
                                            {
                                                verification_result = false;
                                            }
                                        }
                                    }
                                    // error_code is SUCCESS even when the bytes differ. A mismatch
                                    // shows only in verification_result, which makes the outer
                                    // loop rewrite the block.
                                    error_code = ErrorCode.SUCCESS;
                                    break;

                                // In the read-back, any RECEIVE status counts as GET_ERRORCODE
                                // without looking at returnCode.
                                case (int)STATUS.RECEIVE:
                                    error_code = ErrorCode.GET_ERRORCODE;
                                    break;

                                case (int)STATUS.TIMEOUT:
                                    error_code = ErrorCode.TIMEOUT;
                                    break;

                                case (int)STATUS.DISCONNECT:
                                    error_code = ErrorCode.DISCONNECT;
                                    break;

                                default:
                                    error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }

                        }
                        else
                        {
                            // タイマー停止
                            if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // リトライの判断
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            // m = TRIALNUM ends the read attempts. Unlike the write, GET_ERRORCODE
                            // and TIMEOUT here just try again; if all attempts fail,
                            // verification_result stays false and the next pass rewrites instead
                            // of returning.
                            m = TRIALNUM;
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
                            // TCPSocket接続
                            for (i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                // TCPSocket接続
                                initNetwork(CmdProc.CommandMode.UPGRADE);

                                // Sleep
                                Thread.Sleep(WAIT_TIME);


                                if (okNetWork)
                                {
                                    break;
                                }

                            }

                            // As in the write, a reconnect that never succeeds returns false with
                            // RE_BOOT, and a successful one costs one read attempt.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // A missing read reply resets the connection the same way as in the
                            // write: shutDownNetwork, 250 ms, then up to CONNECT_TRIALNUM
                            // reconnects.
                            shutDownNetwork();

                            Thread.Sleep(WAIT_TIME);

                            // TCPSocket接続
                            for (i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                // TCPSocket接続
                                initNetwork(CmdProc.CommandMode.UPGRADE);

                                // Sleep
                                Thread.Sleep(WAIT_TIME);


                                if (okNetWork)
                                {
                                    break;
                                }

                            }

                            if (!okNetWork)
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
                            // A read command that could not be issued ends the method with TOP,
                            // even though the write already succeeded.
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
                    verification_result = true;
                }

                // A verified pass stops the three-pass loop; otherwise the next pass rewrites the
                // same block from the start.
                if (verification_result)
                {
                    break;
                }
            }

            // A false result here means three writes succeeded but none verified, with
            // process_type left at DO from those successful exchanges.
            return verification_result;

        }
       


        /// <summary>
        /// Reads the 256-byte block at 0x3f00 and compares the number held in its first three
        /// bytes, and then its fourth byte, with fixed values. When the stored value is lower, it
        /// writes the block back with those four bytes replaced. Returns true when no write is
        /// needed or the write-back finishes, and false with process_type set on any failure. The
        /// written block is not read back.
        /// </summary>
        public bool writeVersionToSPIROM()
        {
        	const int WAIT_TIME = 250;
	        const int WAIT_TIME_CMP = WAIT_TIME/5;

	        bool		result_flag;
        	
	        ushort sadr;
	        byte[] data = new byte[256];
	        int data_length = 256;
	        
	        int	i,j;
        	
        	// The same address serves the read and the write-back, so the rest of the block
        	// returns to where it came from.
        	sadr = 0x3f00;
        	
        	rcv_status = (int)STATUS.ERROR_SETDATA;

	        // Write
	        for(i=0;i<TRIALNUM;i++)
	        {

                // タイムアウトタイマ動作
                timeout_timer.Start();

                Thread.Sleep(WAIT_TIME_CMP);



                // The first loop reads the current block with getSE1; a false return ends the
                // method with TOP through NOT_SETCOMMAND.
                result_flag = getSE1(sadr);

                if (result_flag)
                {
                    do Thread.Sleep(10); while (rcv_flag);

                    // タイマー停止
                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                    Thread.Sleep(300);



                    switch (rcv_status)
                    {
                        case (int)STATUS.SUCCESS:
                            // Copies exactly 256 bytes from rcvData regardless of rcvLength. Bytes
                            // 4 to 255 are later written back unchanged.
                            for (j = 0; j < data_length; j++)
                            {
                                data[j] = rcvData[j];
                            }
                            error_code = ErrorCode.SUCCESS;

                            break;

                        case (int)STATUS.RECEIVE:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;

                        case (int)STATUS.TIMEOUT:
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case (int)STATUS.DISCONNECT:
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }

                }
                else
                {
                    // タイマー停止
                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // リトライの判断
                if (error_code == ErrorCode.SUCCESS)
                {
                    // i = TRIALNUM ends the read attempts. GET_ERRORCODE and TIMEOUT simply retry;
                    // if they persist through the last attempt, the check after the loop returns
                    // TOP.
                    i = TRIALNUM;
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
                    // TCPSocket接続
                    for (j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // TCPSocket接続
                        initNetwork(CmdProc.CommandMode.UPGRADE);

                        // Sleep
                        Thread.Sleep(WAIT_TIME);


                        if (okNetWork)
                        {
                            break;
                        }

                    }

                    if (!okNetWork)
                    {
                        // No successful reconnect means false with RE_BOOT; a successful one lets
                        // the next read attempt run.
                        process_type = ProcessType.RE_BOOT;
                        return false;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // A missing reply closes the connection and waits 250 ms before reconnecting,
                    // as in the table writes.
                    shutDownNetwork();

                    Thread.Sleep(WAIT_TIME);

                    // TCPSocket接続
                    for (j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // TCPSocket接続
                        initNetwork(CmdProc.CommandMode.UPGRADE);

                        // Sleep
                        Thread.Sleep(WAIT_TIME);


                        if (okNetWork)
                        {
                            break;
                        }

                    }

                    if (!okNetWork)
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
                    // A read command that could not be issued ends the method with TOP.
                    process_type = ProcessType.TOP;
                    return false;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return false;
                }
	        }
            // A block that no attempt read ends the method with TOP.
            if (error_code != ErrorCode.SUCCESS)
            {
                process_type = ProcessType.TOP;
                return false;
            }

        	

            int rom_version,projector_version;
            bool change;

	        // The first three bytes form a big-endian number. Bytes 0x10, 0x03, 0x0F give
	        // 0x10030F, which is below 0x00100310 and so triggers a rewrite.
	        rom_version = (data[0] * 0x00010000) + (data[1] * 0x00000100) + (data[2] * 0x00000001);
            projector_version = 0x00100310;
            if (rom_version < projector_version)
            {
                change = true;
            }
            else if (rom_version > projector_version)
            {
                // A stored value above the fixed one is kept, whatever the fourth byte holds.
                change = false;
            }
            else if (data[3] < 0x01)
            {
                // When the three-byte value equals the fixed one, the fourth byte decides: 0x00
                // triggers a rewrite, while 0x01 or more leaves the block alone.
                change = true;
            }
            else
            {
                change = false;
            }

            if (change)
            {
                // The bytes written recombine to 0x100310 with a fourth byte of 0x01. A later call
                // therefore finds nothing to change and returns true without writing.
                data[0] = 0x10;
                data[1] = 0x03;
                data[2] = 0x10;
                data[3] = 0x01;

                // Reset before the write-back because the read just left its own status in
                // rcv_status.
                rcv_status = (int)STATUS.ERROR_SETDATA;

                // Write
                for (i = 0; i < TRIALNUM; i++)
                {

                    // タイムアウトタイマ動作
                    timeout_timer.Start();

                    Thread.Sleep(WAIT_TIME_CMP);



                    // The address step of the write-back is handled as in the table writes. A
                    // plain SUCCESS status ends with CLOSE, and only RECEIVE with DECODE_ERR,
                    // NEXT_ERR or SUCCESS lets setData follow.
                    result_flag = setSE1(sadr);

                    if (result_flag)
                    {
                        do Thread.Sleep(10); while (rcv_flag);

                        // タイマー停止
                        if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                        Thread.Sleep(300);




                        switch (rcv_status)
                        {
                            case (int)STATUS.SUCCESS:
                                error_code = ErrorCode.NULL;
                                break;

                            case (int)STATUS.RECEIVE:

                                if ((returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.DECODE_ERR) == 0)
                                    || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NEXT_ERR) == 0)
                                    || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0))

                                {

                                    timeout_timer.Start();

                                    Thread.Sleep(WAIT_TIME_CMP);

                                    // Sends the full 256-byte block: the four replaced bytes plus
                                    // everything else as it was read.
                                    setData(data, 256);

                                    do Thread.Sleep(10); while (rcv_flag);

                                    // タイマー停止
                                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }


                                    switch (rcv_status)
                                    {
                                        case (int)STATUS.SUCCESS:
                                            error_code = ErrorCode.NULL;
                                            break;

                                        case (int)STATUS.RECEIVE:


                                            // NEXT_ERR or SUCCESS after the data marks the
                                            // write-back finished; DECODE_ERR is no longer
                                            // accepted at this step.
                                            if ((returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NEXT_ERR) == 0)
                                            || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0))
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = ErrorCode.GET_ERRORCODE;
                                            }

                                            break;

                                        case (int)STATUS.TIMEOUT:
                                            error_code = ErrorCode.TIMEOUT;
                                            break;

                                        case (int)STATUS.DISCONNECT:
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

                            case (int)STATUS.TIMEOUT:
                                error_code = ErrorCode.TIMEOUT;
                                break;

                            case (int)STATUS.DISCONNECT:
                                error_code = ErrorCode.DISCONNECT;
                                break;

                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }

                    }
                    else
                    {
                        // タイマー停止
                        if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // リトライの判断
                    if (error_code == ErrorCode.SUCCESS)
                    {
                        // Ends the write-back attempts with DO; the check after the loop then
                        // passes and the method returns true.
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE and TIMEOUT are retried and end with TOP only on the last
                        // attempt.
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
                        // TCPSocket接続
                        for (j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            // TCPSocket接続
                            initNetwork(CmdProc.CommandMode.UPGRADE);

                            // Sleep
                            Thread.Sleep(WAIT_TIME);


                            if (okNetWork)
                            {
                                break;
                            }

                        }

                        // When all reconnects fail, the method returns false with RE_BOOT. A
                        // successful reconnect costs one write attempt, and on the last attempt
                        // leads to the TOP exit after the loop.
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // A missing reply closes the connection and waits 250 ms before the
                        // reconnect sequence.
                        shutDownNetwork();

                        Thread.Sleep(WAIT_TIME);

                        // TCPSocket接続
                        for (j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            // TCPSocket接続
                            initNetwork(CmdProc.CommandMode.UPGRADE);

                            // Sleep
                            Thread.Sleep(WAIT_TIME);


                            if (okNetWork)
                            {
                                break;
                            }

                        }

                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        // NULL comes from a plain SUCCESS status on either step and ends the
                        // method with CLOSE.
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
                // A write that no attempt completed ends the method with TOP.
                if (error_code != ErrorCode.SUCCESS)
                {
                    process_type = ProcessType.TOP;
                    return false;
                }
            }
            
            // Reached either when the stored value needed no change or when the write-back
            // completed.
            return true;
        }
        
        /// <summary>
        /// Sends one 256-byte block of the l2ip table for a colour and profile. For the ZEUS_Z1,
        /// NX9, NX7 and NX5 projector types, the whole job goes to writeEachL2IPToSPIROM_ZEUS and
        /// its result is returned. For other types, the method follows the same address, data,
        /// optional read-back and three-pass flow as writeEachL2ProToSPIROM_ZEUS, but with its own
        /// address table and 16-bit entry packing.
        /// </summary>
        public bool writeEachL2IPToSPIROM(int color, ushort offset, bool check,byte profile_type)
        {
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type==ProjectorType.NX9 || Program.mainCtrl.PJ_Type==ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                return writeEachL2IPToSPIROM_ZEUS(color, offset,check,profile_type);


            }

            const int WAIT_TIME = 250;

            const int WAIT_TIME_CMP = WAIT_TIME / 5;

            bool result_flag;

            ushort sadr;
            ushort addr_red, addr_green, addr_blue;
            byte[] data = new byte[256];
            int data_length = 256;
            // Sixteen bits here: each table entry fills two bytes of the block rather than four.
            ushort data_int;
            bool verification_result = true;

            int i, j, k, l, m;
            byte[] rcv_data;


            // Unknown profile types again fall back to profile 1's addresses. Here each base sits
            // 0x20 after the one before it, from 0x2830 for profile 1 red to 0x2A50 for profile 6
            // blue.
            switch (profile_type)
            {
                case (byte)1:
                    addr_red = 0x2830;
                    addr_green = 0x2850;
                    addr_blue = 0x2870;
                    break;

                case (byte)2:
                    addr_red = 0x2890;
                    addr_green = 0x28B0;
                    addr_blue = 0x28D0;
                    break;

                case (byte)3:
                    addr_red = 0x28F0;
                    addr_green = 0x2910;
                    addr_blue = 0x2930;
                    break;

                case (byte)4:
                    addr_red = 0x2950;
                    addr_green = 0x2970;
                    addr_blue = 0x2990;
                    break;

                case (byte)5:
                    addr_red = 0x29B0;
                    addr_green = 0x29D0;
                    addr_blue = 0x29F0;
                    break;

                case (byte)6:
                    addr_red = 0x2A10;
                    addr_green = 0x2A30;
                    addr_blue = 0x2A50;
                    break;

                default:
                    addr_red = 0x2830;
                    addr_green = 0x2850;
                    addr_blue = 0x2870;
                    break;
            }

            // データ作成
            for (i = 0; i < data_length; i++)
            {
                // Two consecutive bytes share the entry at index (offset*256 + i)/2, so a block
                // holds 128 entries. For example, offset 1 with i = 5 reads entry (256+5)/2 = 130.
                // An unknown colour gives zero bytes.
                switch (color)
                {
                    case (int)PJ_Color.RED:
                        data_int = l2ipRed[(((int)offset * 256) + i) / 2];
                        break;

                    case (int)PJ_Color.GREEN:
                        data_int = l2ipGreen[(((int)offset * 256) + i) / 2];
                        break;

                    case (int)PJ_Color.BLUE:
                        data_int = l2ipBlue[(((int)offset * 256) + i) / 2];
                        break;

                    default:
                        data_int = 0;
                        break;
                }

                // Even positions take the high byte and odd positions the low byte, so an entry of
                // 0x1234 is stored as 0x12 then 0x34.
                if (i % 2 == 0)
                {
                    data[i] = (byte)(((int)data_int & 0x0000ff00) >> 8);
                }
                else
                {
                    data[i] = (byte)(((int)data_int & 0x000000ff));
                }
            }

            // ADDR取得
            switch (color)
            {
                // The address is the base plus offset; profile 2 green with offset 4 gives 0x28B0
                // + 4 = 0x28B4. An unknown colour uses address 0.
                case (int)PJ_Color.RED:
                    sadr = (ushort)(addr_red + offset);
                    break;

                case (int)PJ_Color.GREEN:
                    sadr = (ushort)(addr_green + offset);
                    break;

                case (int)PJ_Color.BLUE:
                    sadr = (ushort)(addr_blue + offset);
                    break;

                default:
                    sadr = 0;
                    break;
            }

            // Up to three passes of write then optional read-back, with the same break and rewrite
            // rules as the l2pro method.
            for (j = 0; j < 3; j++)
            {
                verification_result = true;

                rcv_status = (int)STATUS.ERROR_SETDATA;

                // Write
                for (k = 0; k < TRIALNUM; k++)
                {

                    // タイムアウトタイマ動作
                    timeout_timer.Start();

                    Thread.Sleep(WAIT_TIME_CMP);



                    // The address step: a false return ends with TOP, a plain SUCCESS status ends
                    // with CLOSE, and RECEIVE with DECODE_ERR, NEXT_ERR or SUCCESS lets setData
                    // follow.
                    result_flag = setSE1(sadr);

                    if (result_flag)
                    {
                        do Thread.Sleep(10); while (rcv_flag);

                        // タイマー停止
                        if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                        Thread.Sleep(300);




                        switch (rcv_status)
                        {
                            case (int)STATUS.SUCCESS:
                                error_code = ErrorCode.NULL;
                                break;

                            case (int)STATUS.RECEIVE:

                                if ((returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.DECODE_ERR) == 0)
                                    || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NEXT_ERR) == 0)
                                    || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0))

                                {

                                    timeout_timer.Start();

                                    Thread.Sleep(WAIT_TIME_CMP);

                                    // The full 256-byte block goes out in one call; its outcome
                                    // comes from rcv_status and returnCode after the wait.
                                    setData(data, 256);

                                    do Thread.Sleep(10); while (rcv_flag);

                                    // タイマー停止
                                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }


                                    switch (rcv_status)
                                    {
                                        case (int)STATUS.SUCCESS:
                                            error_code = ErrorCode.NULL;
                                            break;

                                        case (int)STATUS.RECEIVE:


                                            // Only NEXT_ERR or SUCCESS after the data completes
                                            // the write; anything else counts as GET_ERRORCODE.
                                            if ((returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NEXT_ERR) == 0)
                                            || (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.SUCCESS) == 0))
                                            {
                                                error_code = ErrorCode.SUCCESS;

                                            }
                                            else
                                            {
                                                error_code = ErrorCode.GET_ERRORCODE;
                                            }

                                            break;

                                        case (int)STATUS.TIMEOUT:
                                            error_code = ErrorCode.TIMEOUT;
                                            break;

                                        case (int)STATUS.DISCONNECT:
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

                            case (int)STATUS.TIMEOUT:
                                error_code = ErrorCode.TIMEOUT;
                                break;

                            case (int)STATUS.DISCONNECT:
                                error_code = ErrorCode.DISCONNECT;
                                break;

                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }

                    }
                    else
                    {
                        // タイマー停止
                        if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // リトライの判断
                    if (error_code == ErrorCode.SUCCESS)
                    {
                        k = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE and TIMEOUT are retried and return false with TOP only on
                        // the last attempt.
                        if (k == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (k == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // TCPSocket接続
                        for (l = 0; l < CONNECT_TRIALNUM; l++)
                        {
                            // TCPSocket接続
                            initNetwork(CmdProc.CommandMode.UPGRADE);

                            // Sleep
                            Thread.Sleep(WAIT_TIME);


                            if (okNetWork)
                            {
                                break;
                            }

                        }

                        // When all reconnects fail, the method returns false with RE_BOOT. A
                        // successful one costs an attempt, and on the last attempt leads to the
                        // TOP exit after the loop.
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // A missing reply closes the connection and waits 250 ms before
                        // reconnecting.
                        shutDownNetwork();

                        Thread.Sleep(WAIT_TIME);

                        // TCPSocket接続
                        for (l = 0; l < CONNECT_TRIALNUM; l++)
                        {
                            // TCPSocket接続
                            initNetwork(CmdProc.CommandMode.UPGRADE);

                            // Sleep
                            Thread.Sleep(WAIT_TIME);


                            if (okNetWork)
                            {
                                break;
                            }

                        }

                        if (!okNetWork)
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
                // A write that no attempt completed ends the method with TOP.
                if (error_code != ErrorCode.SUCCESS)
                {
                    process_type = ProcessType.TOP;
                    return false;
                }



                // With check off, the successful write alone marks the pass verified and the
                // method returns true after one pass.
                if (check)
                {

                    rcv_status = (int)STATUS.ERROR_SETDATA;
                    // Starts unverified, so a read that never succeeds sends the outer loop round
                    // to rewrite the block.
                    verification_result = false;

                    // Read
                    for (m = 0; m < TRIALNUM; m++)
                    {

                        // タイムアウトタイマ動作
                        timeout_timer.Start();
                        Thread.Sleep(WAIT_TIME_CMP);



                        // Reads back from the address just written; on SUCCESS, the reply comes
                        // from rcvData and rcvLength.
                        result_flag = getSE1(sadr);

                        if (result_flag)
                        {
                            do Thread.Sleep(10); while (rcv_flag);

                            // タイマー停止
                            if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                            Thread.Sleep(300);

                            switch (rcv_status)
                            {
                                case (int)STATUS.SUCCESS:

                                    rcv_data = new byte[rcvLength];

                                    for (i = 0; i < rcvLength; i++)
                                    {
                                        rcv_data[i] = rcvData[i];
                                    }

                                    // The comparison runs only on a full 256-byte reply. A reply
                                    // of any other length counts as not verified.
                                    verification_result = (rcvLength == 256);
                                    if (rcvLength == 256)
                                    {
                                        for (i = 0; i < 256; i++)
                                        {
                                            // One differing byte keeps the result false to the end
                                            // of the loop; all 256 must match for true.
                                            if (rcv_data[i] == data[i] && verification_result)
                                            {
                                                verification_result = true;
                                            }
                                            else
                                            {
                                                verification_result = false;
                                            }
                                        }
                                    }
                                    // The read counts as successful even when the bytes differ;
                                    // only verification_result carries the mismatch to the pass
                                    // loop.
                                    error_code = ErrorCode.SUCCESS;
                                    break;

                                case (int)STATUS.RECEIVE:
                                    error_code = ErrorCode.GET_ERRORCODE;
                                    break;

                                case (int)STATUS.TIMEOUT:
                                    error_code = ErrorCode.TIMEOUT;
                                    break;

                                case (int)STATUS.DISCONNECT:
                                    error_code = ErrorCode.DISCONNECT;
                                    break;

                                default:
                                    error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }

                        }
                        else
                        {
                            // タイマー停止
                            if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // リトライの判断
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            // Ends the read attempts. GET_ERRORCODE and TIMEOUT retry without
                            // returning, and if they persist the pass simply stays unverified.
                            m = TRIALNUM;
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
                            // TCPSocket接続
                            for (i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                // TCPSocket接続
                                initNetwork(CmdProc.CommandMode.UPGRADE);

                                // Sleep
                                Thread.Sleep(WAIT_TIME);


                                if (okNetWork)
                                {
                                    break;
                                }

                            }

                            // A reconnect that never succeeds returns false with RE_BOOT; a
                            // successful one costs a read attempt.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // A missing read reply resets the connection with shutDownNetwork,
                            // waits 250 ms, then reconnects.
                            shutDownNetwork();

                            Thread.Sleep(WAIT_TIME);

                            // TCPSocket接続
                            for (i = 0; i < CONNECT_TRIALNUM; i++)
                            {
                                // TCPSocket接続
                                initNetwork(CmdProc.CommandMode.UPGRADE);

                                // Sleep
                                Thread.Sleep(WAIT_TIME);


                                if (okNetWork)
                                {
                                    break;
                                }

                            }

                            if (!okNetWork)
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
                            // A read command that could not be issued ends the method with TOP
                            // despite the successful write.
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
                    verification_result = true;
                }

                if (verification_result)
                {
                    break;
                }
            }

            // A false result here means three successful writes whose read-backs never matched,
            // with process_type left at DO.
            return verification_result;
        }

    }
}
