/*
 * Builds one request at a time in the shared ctrlCmd object and passes it to LANCtrl.SendCommand,
 * but only when the mode LANCtrl reports matches a mode constant: COMPATIBLE for getZF6, getZ0A,
 * setUED, setUEF and setCTM, and CEDIA for getPM, getDI, getPM4, getPM2 and getPM3_MK5. Each
 * method that passes its mode check fills the same ctrlCmd fields in the same order: cmd, param1,
 * param2, b_set, data_transmit_times, receive_data_length and timeout. It then sets
 * LANCtrl.ParamNum to 1, sends, sets rcv_flag to true and returns true. When the mode does not
 * match, nothing is sent, ctrlCmd is left untouched, rcv_flag becomes false and the method returns
 * false. Because ctrlCmd and rcv_flag are fields shared by every method here, each request
 * overwrites the previous one's settings. The return value only tells whether a request was handed
 * to SendCommand; SendCommand's own outcome is not checked.
 */
using System;
using Network_Library;
using System.Windows.Forms;

namespace AppCtrl
{
    /// <summary>
    /// Application Main Control.
    /// </summary>
    public partial class AppControl
    {
        /// <summary>
        /// get ZF6
        /// </summary>
        private Boolean getZF6()
        {
            // Gate: only when CompareTo returns 0, meaning the reported mode equals COMPATIBLE, is
            // the request built and sent. Any other result goes to the else branch without writing
            // to ctrlCmd.
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                // ZF6
                byte[] cmd = ZF6;
                // This is a query with no arguments, so both parameter slots are explicitly null.
                // Otherwise the shared ctrlCmd would still carry parameters stored by whichever
                // method ran before.
                byte[] param1 = null;
                byte[] param2 = null;

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set false marks a read request. Zero transmit times, zero receive length and
                // the 6-second timeout are the request shape used by every method in this file.
                // The only exception is the DR/DG/DB case in getPM3_MK5, which widens them.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                // ParamNum lives on LANCtrl rather than on ctrlCmd, and it is assigned before
                // SendCommand so the send sees it. Every method here uses 1, even when param1 ends
                // up null.
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                // rcv_flag is raised only after SendCommand has returned. It records that a
                // request went out, which is also what the true return value means.
                rcv_flag = true;
                return true;
            }
            else
            {
                // Mode mismatch: the flag is cleared so nothing downstream treats the last request
                // as pending for this call, and false tells the caller that nothing was sent.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// get Z0A
        /// </summary>
        private Boolean getZ0A()
        {
            // Same COMPATIBLE gate and same parameterless read request as getZF6; only the command
            // bytes differ (Z0A instead of ZF6).
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                // Z0A
                byte[] cmd = Z0A;
                // Parameter slots are cleared for the same reason as in getZF6: ctrlCmd is shared
                // and would otherwise keep an earlier request's parameters.
                byte[] param1 = null;
                byte[] param2 = null;

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // A read request with the default shape: no extra transmissions, zero receive
                // length, 6-second timeout.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // No request is built in this branch, so ctrlCmd still holds whatever the last
                // successful call put there.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// set UED
        /// </summary>
        private Boolean setUED(int param)
        {
            // COMPATIBLE gate. When it fails, the param argument is never looked at, so even an
            // out-of-range value returns false rather than sending.
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] cmd = UED;
                byte[] param1;
                byte[] param2 = null;

                // Maps the integer argument onto one of the ten fields param0 to param9 of this
                // class, which becomes the request's only parameter. For example, setUED(3) sends
                // UED with the contents of the param3 field. Values outside 0 to 9, such as -1 or
                // 10, fall to the default case.
                switch (param)
                {
                    case 0:
                        param1 = param0;
                        break;
                    case 1:
                        // The local variable param1 hides the field of the same name, so "this."
                        // is needed to read the field. Written as plain param1, the line would
                        // read the still-unassigned local, and the compiler would reject it.
                        param1 = this.param1;
                        break;
                    case 2:
                        // The local param2 hides the field param2. Without "this." this case would
                        // read the local, which is null, and silently send no parameter.
                        param1 = this.param2;
                        break;
                    case 3:
                        param1 = param3;
                        break;
                    case 4:
                        param1 = param4;
                        break;
                    case 5:
                        param1 = param5;
                        break;
                    case 6:
                        param1 = param6;
                        break;
                    case 7:
                        param1 = param7;
                        break;
                    case 8:
                        param1 = param8;
                        break;
                    case 9:
                        param1 = param9;
                        break;
                    // Out-of-range selector: param1 becomes null, yet the request is still sent
                    // with b_set true, and the method still returns true.
                    default:
                        param1 = null;
                        break;
                }

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set true marks this as a setting request, unlike the get methods above, which
                // set it false. The rest of the request shape is the same default.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                // ParamNum stays 1 whether or not the selector produced a parameter.
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // Mode mismatch leaves ctrlCmd unchanged and reports that nothing was sent.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// set UEF
        /// </summary>
        private Boolean setUEF(int param)
        {
            // Same COMPATIBLE gate and same structure as setUED; the request differs only in using
            // the UEF command bytes.
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] cmd = UEF;
                byte[] param1;
                byte[] param2 = null;

                // Same 0 to 9 selector as setUED. For example, setUEF(0) sends the param0 field,
                // and setUEF(9) sends param9.
                switch (param)
                {
                    case 0:
                        param1 = param0;
                        break;
                    case 1:
                        // As in setUED, "this." is required here because the local param1 hides
                        // the field param1.
                        param1 = this.param1;
                        break;
                    case 2:
                        // "this." reads the field param2 rather than the local param2, which was
                        // set to null two statements earlier.
                        param1 = this.param2;
                        break;
                    case 3:
                        param1 = param3;
                        break;
                    case 4:
                        param1 = param4;
                        break;
                    case 5:
                        param1 = param5;
                        break;
                    case 6:
                        param1 = param6;
                        break;
                    case 7:
                        param1 = param7;
                        break;
                    case 8:
                        param1 = param8;
                        break;
                    case 9:
                        param1 = param9;
                        break;
                    // An unknown selector still produces a request, with a null param1, and the
                    // method returns true.
                    default:
                        param1 = null;
                        break;
                }

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // A setting request: b_set is true, with the default transmit count, receive
                // length and timeout.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // Nothing is sent when the mode is not COMPATIBLE.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// set CTM
        /// </summary>
        private Boolean setCTM()
        {
            // COMPATIBLE gate; setCTM takes no argument, so the gate is its only decision.
            if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] cmd = CTM;
                // The single parameter is whatever array adjParam.gammaCalibResult refers to at
                // the moment of the call. Only the reference is stored in ctrlCmd; this code makes
                // no copy.
                byte[] param1 = adjParam.gammaCalibResult;
                byte[] param2 = null;

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // A setting request: b_set is true, with the usual zero counts and 6-second
                // timeout.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                LANCtrl.ParamNum = 1;
                // ParamNum 1 matches the single array placed in param1.
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // When the mode does not match, the stored calibration array is not sent and
                // rcv_flag is cleared.
                rcv_flag = false;
                return false;
            }
        }

        #region getPM
        /// <summary>
        /// Sends the PM command with one of seven selectable parameters, chosen by a small index
        /// rather than by EnvCmdType. It does so only when the command mode matches CEDIA rather
        /// than COMPATIBLE.
        /// </summary>
        private Boolean getPM(byte paramType)
        {
            // Unlike the methods above, this group requires the CEDIA mode; a COMPATIBLE match
            // alone does not let it send.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // The command is PM for every selector value; only param1 changes.
                byte[] cmd = PM;
                byte[] param1;
                byte[] param2 = null;

                // The byte is widened to int and compared against 0 to 6. For example, getPM(3)
                // sends PM with GT as its parameter, and getPM(6) sends PM with LP.
                switch ((int)paramType)
                {
                    case 0:
                        // Selector 0 sends the PM bytes both as the command and as its parameter.
                        param1 = PM;
                        break;
                    case 1:
                        param1 = PR;
                        break;
                    case 2:
                        param1 = CL;
                        break;
                    case 3:
                        param1 = GT;
                        break;
                    case 4:
                        param1 = CM;
                        break;
                    case 5:
                        param1 = LA;
                        break;
                    case 6:
                        param1 = LP;
                        break;
                    // Any byte from 7 to 255 leaves param1 null, but the request is still sent and
                    // the method returns true.
                    default:
                        param1 = null;
                        break;
                }

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // A read request with default counts and the 6-second timeout, like getZF6.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                LANCtrl.ParamNum = 1;
                // The request is sent with ParamNum 1 even when the default case left param1 null.
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // Outside CEDIA mode nothing is sent and false is returned.
                rcv_flag = false;
                return false;
            }
        }
        /// <summary>
        /// get DI
        /// </summary>
        private Boolean getDI()
        {
            // CEDIA gate, as in getPM.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // A fixed request: the PM command with DI as its only parameter, with no selector
                // argument and therefore no null-parameter case.
                byte[] cmd = PM;
                byte[] param1 = DI;
                byte[] param2 = null;

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // A read request with the default shape: no extra transmissions, zero receive
                // length, 6-second timeout.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                LANCtrl.ParamNum = 1;
                // As in the other methods, the result of SendCommand is not inspected; true below
                // only means the request was issued.
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // Mode mismatch: DI is not requested, and rcv_flag is cleared.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// get PM
        /// PM FW KW RW CO
        /// </summary>
        private Boolean getPM4(byte paramType)
        {
            // CEDIA gate, as in getPM.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // The command is always PM; the selector picks only the parameter.
                byte[] cmd = PM;
                byte[] param1;
                byte[] param2 = null;

                // A five-way selector on the widened byte: 0 to PM, 1 to FW, 2 to KW, 3 to RW, 4
                // to CO. For example, getPM4(2) sends PM with KW as its parameter.
                switch ((int)paramType)
                {
                    case 0:
                        // As in getPM, selector 0 sends PM as its own parameter.
                        param1 = PM;
                        break;
                    case 1:
                        param1 = FW;
                        break;
                    case 2:
                        param1 = KW;
                        break;
                    case 3:
                        param1 = RW;
                        break;
                    case 4:
                        param1 = CO;
                        break;
                    // Bytes 5 to 255 give a null parameter, but the request still goes out and the
                    // method returns true.
                    default:
                        param1 = null;
                        break;
                }

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // A read request with the same default counts and timeout as getPM.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // Nothing is sent outside CEDIA mode.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// get PM
        /// The other 
        /// </summary>
        private Boolean getPM2(byte paramType)
        {
            // CEDIA gate, as in the other PM queries.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] cmd = PM;
                byte[] param1;
                byte[] param2 = null;

                // The byte is reinterpreted as an EnvCmdType value, and each listed member selects
                // the CmdParam_PM field of the same name. For example, (byte)EnvCmdType.CN sends
                // PM with CmdParam_PM.CN. GT, BN and CB, which getPM3_MK5 handles, have no case
                // here, so passing them reaches the default.
                switch ((EnvCmdType)paramType)
                {
                    case EnvCmdType.PM:
                        // These parameters come from CmdParam_PM, not from the unqualified PM, PR,
                        // CL and similar names used by getPM and getPM4.
                        param1 = CmdParam_PM.PM;
                        break;
                    case EnvCmdType.PR:
                        param1 = CmdParam_PM.PR;
                        break;
                    case EnvCmdType.CL:
                        param1 = CmdParam_PM.CL;
                        break;
                    case EnvCmdType.CC:
                        param1 = CmdParam_PM.CC;
                        break;
                    case EnvCmdType.GR:
                        param1 = CmdParam_PM.GR;
                        break;
                    case EnvCmdType.GG:
                        param1 = CmdParam_PM.GG;
                        break;
                    case EnvCmdType.GB:
                        param1 = CmdParam_PM.GB;
                        break;
                    case EnvCmdType.OR:
                        param1 = CmdParam_PM.OR;
                        break;
                    case EnvCmdType.OG:
                        param1 = CmdParam_PM.OG;
                        break;
                    case EnvCmdType.OB:
                        param1 = CmdParam_PM.OB;
                        break;
                    case EnvCmdType.FW:
                        param1 = CmdParam_PM.FW;
                        break;
                    case EnvCmdType.FR:
                        param1 = CmdParam_PM.FR;
                        break;
                    case EnvCmdType.FG:
                        param1 = CmdParam_PM.FG;
                        break;
                    case EnvCmdType.FB:
                        param1 = CmdParam_PM.FB;
                        break;
                    case EnvCmdType.CN:
                        param1 = CmdParam_PM.CN;
                        break;
                    case EnvCmdType.BR:
                        param1 = CmdParam_PM.BR;
                        break;
                    case EnvCmdType.CO:
                        param1 = CmdParam_PM.CO;
                        break;
                    case EnvCmdType.TI:
                        param1 = CmdParam_PM.TI;
                        break;
                    case EnvCmdType.RN:
                        param1 = CmdParam_PM.RN;
                        break;
                    case EnvCmdType.MN:
                        param1 = CmdParam_PM.MN;
                        break;
                    case EnvCmdType.GC:
                        param1 = CmdParam_PM.GC;
                        break;
                    case EnvCmdType.GF:
                        param1 = CmdParam_PM.GF;
                        break;
                    case EnvCmdType.DR:
                        param1 = CmdParam_PM.DR;
                        break;
                    case EnvCmdType.DG:
                        param1 = CmdParam_PM.DG;
                        break;
                    case EnvCmdType.DB:
                        param1 = CmdParam_PM.DB;
                        break;
                    case EnvCmdType.RW:
                        param1 = CmdParam_PM.RW;
                        break;
                    case EnvCmdType.RR:
                        param1 = CmdParam_PM.RR;
                        break;
                    case EnvCmdType.RG:
                        param1 = CmdParam_PM.RG;
                        break;
                    case EnvCmdType.RB:
                        param1 = CmdParam_PM.RB;
                        break;
                    case EnvCmdType.KW:
                        param1 = CmdParam_PM.KW;
                        break;
                    case EnvCmdType.KR:
                        param1 = CmdParam_PM.KR;
                        break;
                    case EnvCmdType.KG:
                        param1 = CmdParam_PM.KG;
                        break;
                    case EnvCmdType.KB:
                        param1 = CmdParam_PM.KB;
                        break;
                    case EnvCmdType.AR:
                        param1 = CmdParam_PM.AR;
                        break;
                    case EnvCmdType.AO:
                        param1 = CmdParam_PM.AO;
                        break;
                    case EnvCmdType.AY:
                        param1 = CmdParam_PM.AY;
                        break;
                    case EnvCmdType.AG:
                        param1 = CmdParam_PM.AG;
                        break;
                    case EnvCmdType.AC:
                        param1 = CmdParam_PM.AC;
                        break;
                    case EnvCmdType.AB:
                        param1 = CmdParam_PM.AB;
                        break;
                    case EnvCmdType.AM:
                        param1 = CmdParam_PM.AM;
                        break;
                    case EnvCmdType.HR:
                        param1 = CmdParam_PM.HR;
                        break;
                    case EnvCmdType.HO:
                        param1 = CmdParam_PM.HO;
                        break;
                    case EnvCmdType.HY:
                        param1 = CmdParam_PM.HY;
                        break;
                    case EnvCmdType.HG:
                        param1 = CmdParam_PM.HG;
                        break;
                    case EnvCmdType.HC:
                        param1 = CmdParam_PM.HC;
                        break;
                    case EnvCmdType.HB:
                        param1 = CmdParam_PM.HB;
                        break;
                    case EnvCmdType.HM:
                        param1 = CmdParam_PM.HM;
                        break;
                    case EnvCmdType.SR:
                        param1 = CmdParam_PM.SR;
                        break;
                    case EnvCmdType.SO:
                        param1 = CmdParam_PM.SO;
                        break;
                    case EnvCmdType.SY:
                        param1 = CmdParam_PM.SY;
                        break;
                    case EnvCmdType.SG:
                        param1 = CmdParam_PM.SG;
                        break;
                    case EnvCmdType.SC:
                        param1 = CmdParam_PM.SC;
                        break;
                    case EnvCmdType.SB:
                        param1 = CmdParam_PM.SB;
                        break;
                    case EnvCmdType.SM:
                        param1 = CmdParam_PM.SM;
                        break;
                    case EnvCmdType.LR:
                        param1 = CmdParam_PM.LR;
                        break;
                    case EnvCmdType.LO:
                        param1 = CmdParam_PM.LO;
                        break;
                    case EnvCmdType.LY:
                        param1 = CmdParam_PM.LY;
                        break;
                    case EnvCmdType.LG:
                        param1 = CmdParam_PM.LG;
                        break;
                    case EnvCmdType.LC:
                        param1 = CmdParam_PM.LC;
                        break;
                    case EnvCmdType.LB:
                        param1 = CmdParam_PM.LB;
                        break;
                    case EnvCmdType.LM:
                        param1 = CmdParam_PM.LM;
                        break;
                    case EnvCmdType.CM:
                        param1 = CmdParam_PM.CM;
                        break;
                    case EnvCmdType.LA:
                        param1 = CmdParam_PM.LA;
                        break;
                    case EnvCmdType.LP:
                        param1 = CmdParam_PM.LP;
                        break;
                    case EnvCmdType.RP:
                        param1 = CmdParam_PM.RP;
                        break;
                    case EnvCmdType.EN:
                        param1 = CmdParam_PM.EN;
                        break;
                    case EnvCmdType.DY:
                        param1 = CmdParam_PM.DY;
                        break;
                    case EnvCmdType.ST:
                        param1 = CmdParam_PM.ST;
                        break;
                    case EnvCmdType.ME:
                        param1 = CmdParam_PM.ME;
                        break;
                    case EnvCmdType.GM:
                        param1 = CmdParam_PM.GM;
                        break;
                    case EnvCmdType.LL:
                        param1 = CmdParam_PM.LL;
                        break;
                    case EnvCmdType.TM:
                        param1 = CmdParam_PM.TM;
                        break;
                    case EnvCmdType.TL:
                        param1 = CmdParam_PM.TL;
                        break;
                    // A byte that matches no listed member, including GT, BN, CB or any number
                    // with no EnvCmdType name, sends PM with a null param1 and still returns true.
                    default:
                        param1 = null;
                        break;
                }

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // Every EnvCmdType here, including DR, DG and DB, is sent with the default zero
                // counts and 6-second timeout. Only getPM3_MK5 widens those three.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                LANCtrl.ParamNum = 1;
                // ParamNum is 1 regardless of which branch chose param1.
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // Outside CEDIA mode nothing is sent and false is returned.
                rcv_flag = false;
                return false;
            }
        }
        /// <summary>
        /// get PM
        /// The other 
        /// </summary>
        private Boolean getPM3_MK5(EnvCmdType paramType)
        {
            // CEDIA gate. This variant takes EnvCmdType directly, so no byte cast is involved.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] cmd = PM;
                byte[] param1 = new byte[2];
                byte[] param2 = null;

                // The same name-for-name mapping onto CmdParam_PM as getPM2, with three more
                // cases: GT, BN and CB. For example, EnvCmdType.BN sends PM with CmdParam_PM.BN,
                // while getPM2 would send a null parameter for it.
                switch (paramType)
                {
                    case EnvCmdType.PM:
                        param1 = CmdParam_PM.PM;
                        break;
                    case EnvCmdType.PR:
                        param1 = CmdParam_PM.PR;
                        break;
                    case EnvCmdType.CL:
                        param1 = CmdParam_PM.CL;
                        break;
                    case EnvCmdType.CC:
                        param1 = CmdParam_PM.CC;
                        break;
                    case EnvCmdType.GR:
                        param1 = CmdParam_PM.GR;
                        break;
                    case EnvCmdType.GG:
                        param1 = CmdParam_PM.GG;
                        break;
                    case EnvCmdType.GB:
                        param1 = CmdParam_PM.GB;
                        break;
                    case EnvCmdType.OR:
                        param1 = CmdParam_PM.OR;
                        break;
                    case EnvCmdType.OG:
                        param1 = CmdParam_PM.OG;
                        break;
                    case EnvCmdType.OB:
                        param1 = CmdParam_PM.OB;
                        break;
                    case EnvCmdType.GT:
                        param1 = CmdParam_PM.GT;
                        break;
                    case EnvCmdType.FW:
                        param1 = CmdParam_PM.FW;
                        break;
                    case EnvCmdType.FR:
                        param1 = CmdParam_PM.FR;
                        break;
                    case EnvCmdType.FG:
                        param1 = CmdParam_PM.FG;
                        break;
                    case EnvCmdType.FB:
                        param1 = CmdParam_PM.FB;
                        break;
                    case EnvCmdType.CN:
                        param1 = CmdParam_PM.CN;
                        break;
                    case EnvCmdType.BR:
                        param1 = CmdParam_PM.BR;
                        break;
                    case EnvCmdType.CO:
                        param1 = CmdParam_PM.CO;
                        break;
                    case EnvCmdType.TI:
                        param1 = CmdParam_PM.TI;
                        break;
                    case EnvCmdType.RN:
                        param1 = CmdParam_PM.RN;
                        break;
                    case EnvCmdType.MN:
                        param1 = CmdParam_PM.MN;
                        break;
                    case EnvCmdType.BN:
                        param1 = CmdParam_PM.BN;
                        break;
                    case EnvCmdType.GC:
                        param1 = CmdParam_PM.GC;
                        break;
                    case EnvCmdType.GF:
                        param1 = CmdParam_PM.GF;
                        break;
                    case EnvCmdType.DR:
                        param1 = CmdParam_PM.DR;
                        break;
                    case EnvCmdType.DG:
                        param1 = CmdParam_PM.DG;
                        break;
                    case EnvCmdType.DB:
                        param1 = CmdParam_PM.DB;
                        break;
                    case EnvCmdType.RW:
                        param1 = CmdParam_PM.RW;
                        break;
                    case EnvCmdType.RR:
                        param1 = CmdParam_PM.RR;
                        break;
                    case EnvCmdType.RG:
                        param1 = CmdParam_PM.RG;
                        break;
                    case EnvCmdType.RB:
                        param1 = CmdParam_PM.RB;
                        break;
                    case EnvCmdType.KW:
                        param1 = CmdParam_PM.KW;
                        break;
                    case EnvCmdType.KR:
                        param1 = CmdParam_PM.KR;
                        break;
                    case EnvCmdType.KG:
                        param1 = CmdParam_PM.KG;
                        break;
                    case EnvCmdType.KB:
                        param1 = CmdParam_PM.KB;
                        break;
                    case EnvCmdType.CB:
                        param1 = CmdParam_PM.CB;
                        break;
                    case EnvCmdType.AR:
                        param1 = CmdParam_PM.AR;
                        break;
                    case EnvCmdType.AO:
                        param1 = CmdParam_PM.AO;
                        break;
                    case EnvCmdType.AY:
                        param1 = CmdParam_PM.AY;
                        break;
                    case EnvCmdType.AG:
                        param1 = CmdParam_PM.AG;
                        break;
                    case EnvCmdType.AC:
                        param1 = CmdParam_PM.AC;
                        break;
                    case EnvCmdType.AB:
                        param1 = CmdParam_PM.AB;
                        break;
                    case EnvCmdType.AM:
                        param1 = CmdParam_PM.AM;
                        break;
                    case EnvCmdType.HR:
                        param1 = CmdParam_PM.HR;
                        break;
                    case EnvCmdType.HO:
                        param1 = CmdParam_PM.HO;
                        break;
                    case EnvCmdType.HY:
                        param1 = CmdParam_PM.HY;
                        break;
                    case EnvCmdType.HG:
                        param1 = CmdParam_PM.HG;
                        break;
                    case EnvCmdType.HC:
                        param1 = CmdParam_PM.HC;
                        break;
                    case EnvCmdType.HB:
                        param1 = CmdParam_PM.HB;
                        break;
                    case EnvCmdType.HM:
                        param1 = CmdParam_PM.HM;
                        break;
                    case EnvCmdType.SR:
                        param1 = CmdParam_PM.SR;
                        break;
                    case EnvCmdType.SO:
                        param1 = CmdParam_PM.SO;
                        break;
                    case EnvCmdType.SY:
                        param1 = CmdParam_PM.SY;
                        break;
                    case EnvCmdType.SG:
                        param1 = CmdParam_PM.SG;
                        break;
                    case EnvCmdType.SC:
                        param1 = CmdParam_PM.SC;
                        break;
                    case EnvCmdType.SB:
                        param1 = CmdParam_PM.SB;
                        break;
                    case EnvCmdType.SM:
                        param1 = CmdParam_PM.SM;
                        break;
                    case EnvCmdType.LR:
                        param1 = CmdParam_PM.LR;
                        break;
                    case EnvCmdType.LO:
                        param1 = CmdParam_PM.LO;
                        break;
                    case EnvCmdType.LY:
                        param1 = CmdParam_PM.LY;
                        break;
                    case EnvCmdType.LG:
                        param1 = CmdParam_PM.LG;
                        break;
                    case EnvCmdType.LC:
                        param1 = CmdParam_PM.LC;
                        break;
                    case EnvCmdType.LB:
                        param1 = CmdParam_PM.LB;
                        break;
                    case EnvCmdType.LM:
                        param1 = CmdParam_PM.LM;
                        break;
                    case EnvCmdType.CM:
                        param1 = CmdParam_PM.CM;
                        break;
                    case EnvCmdType.LA:
                        param1 = CmdParam_PM.LA;
                        break;
                    case EnvCmdType.LP:
                        param1 = CmdParam_PM.LP;
                        break;
                    case EnvCmdType.RP:
                        param1 = CmdParam_PM.RP;
                        break;
                    case EnvCmdType.EN:
                        param1 = CmdParam_PM.EN;
                        break;
                    case EnvCmdType.DY:
                        param1 = CmdParam_PM.DY;
                        break;
                    case EnvCmdType.ST:
                        param1 = CmdParam_PM.ST;
                        break;
                    case EnvCmdType.ME:
                        param1 = CmdParam_PM.ME;
                        break;
                    case EnvCmdType.GM:
                        param1 = CmdParam_PM.GM;
                        break;
                    case EnvCmdType.LL:
                        param1 = CmdParam_PM.LL;
                        break;
                    case EnvCmdType.TM:
                        param1 = CmdParam_PM.TM;
                        break;
                    case EnvCmdType.TL:
                        param1 = CmdParam_PM.TL;
                        break;
                    // An EnvCmdType value with no case here still sends PM, with param1 null, and
                    // returns true.
                    default:
                        param1 = null;
                        break;
                }

                ctrlCmd.cmd = cmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // A read request. The next four settings are defaults that the DR/DG/DB block
                // below may replace, so they must be written first.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_6SEC;

                // Only DR, DG and DB change the request shape: one data transmission, a 512-byte
                // receive length and the 10-second timeout. For example, DR goes out with (1, 512,
                // TIMEOUT_10SEC), while PM keeps (0, 0, TIMEOUT_6SEC). The block relies on
                // following the defaults; moved above them, it would be overwritten.
                if (paramType == EnvCmdType.DR || paramType == EnvCmdType.DG || paramType == EnvCmdType.DB)
                {
                    ctrlCmd.data_transmit_times = 1;
                    ctrlCmd.receive_data_length = 512;
                    ctrlCmd.timeout = CmdProc.TimeOutType.TIMEOUT_10SEC;
                }

                // Sent with ParamNum 1 and whichever request shape was chosen above.
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                // Outside CEDIA mode nothing is sent, rcv_flag is cleared, and false is returned.
                rcv_flag = false;
                return false;
            }
        }
        #endregion
    }
}
