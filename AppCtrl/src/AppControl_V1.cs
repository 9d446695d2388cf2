/*
 * Builds and sends a product-model setting command through LANCtrl, but only while the controller
 * reports the CEDIA command mode. setPM3_MK5 resolves the requested EnvCmdType twice: once to a
 * command code from CmdParam_PM, and once to the value to write, read from the matching jpd_param
 * field. It then fills the shared ctrlCmd member with both parts and a transfer profile, and hands
 * it to LANCtrl.SendCommand. DR, DG and DB differ from the other types: they send no value and
 * wait for a 512-byte reply under a longer timeout. rcv_flag is left true after a send and false
 * when the mode check fails.
 */
using System;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Returns true and sets rcv_flag once the command has been passed to LANCtrl.SendCommand.
        /// In any other command mode it sends nothing, clears rcv_flag and returns false. The
        /// return value reflects only the mode check, not a device reply, because the result of
        /// SendCommand is not read here.
        /// </summary>
        private bool setPM3_MK5(EnvCmdType paramType)    //PM3 MK5
        {
            // CompareTo returning 0 means the current command mode equals CEDIA. Any other mode
            // skips the whole block and falls through to the false path at the end of the method.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                #region
                byte[] param1 = new byte[2];
                byte[] param2;
                // First lookup: the command code that says which product-model setting is
                // addressed. Each listed EnvCmdType maps to the CmdParam_PM member of the same
                // name; for example, EnvCmdType.GR selects CmdParam_PM.GR.
                switch (paramType)
                {   // Product Model
                    case EnvCmdType.PM: param1 = CmdParam_PM.PM; break;
                    case EnvCmdType.PR: param1 = CmdParam_PM.PR; break;
                    case EnvCmdType.CL: param1 = CmdParam_PM.CL; break;
                    case EnvCmdType.CC: param1 = CmdParam_PM.CC; break;
                    case EnvCmdType.GR: param1 = CmdParam_PM.GR; break;
                    case EnvCmdType.GG: param1 = CmdParam_PM.GG; break;
                    case EnvCmdType.GB: param1 = CmdParam_PM.GB; break;
                    case EnvCmdType.OR: param1 = CmdParam_PM.OR; break;
                    case EnvCmdType.OG: param1 = CmdParam_PM.OG; break;
                    case EnvCmdType.OB: param1 = CmdParam_PM.OB; break;
                    case EnvCmdType.GT: param1 = CmdParam_PM.GT; break;
                    case EnvCmdType.FW: param1 = CmdParam_PM.FW; break;
                    case EnvCmdType.FR: param1 = CmdParam_PM.FR; break;
                    case EnvCmdType.FG: param1 = CmdParam_PM.FG; break;
                    case EnvCmdType.FB: param1 = CmdParam_PM.FB; break;
                    case EnvCmdType.CN: param1 = CmdParam_PM.CN; break;
                    case EnvCmdType.BR: param1 = CmdParam_PM.BR; break;
                    case EnvCmdType.CO: param1 = CmdParam_PM.CO; break;
                    case EnvCmdType.TI: param1 = CmdParam_PM.TI; break;
                    case EnvCmdType.RN: param1 = CmdParam_PM.RN; break;
                    case EnvCmdType.MN: param1 = CmdParam_PM.MN; break;
                    case EnvCmdType.GC: param1 = CmdParam_PM.GC; break;
                    case EnvCmdType.GF: param1 = CmdParam_PM.GF; break;
                    case EnvCmdType.DR: param1 = CmdParam_PM.DR; break;
                    case EnvCmdType.DG: param1 = CmdParam_PM.DG; break;
                    case EnvCmdType.DB: param1 = CmdParam_PM.DB; break;
                    case EnvCmdType.RW: param1 = CmdParam_PM.RW; break;
                    case EnvCmdType.RR: param1 = CmdParam_PM.RR; break;
                    case EnvCmdType.RG: param1 = CmdParam_PM.RG; break;
                    case EnvCmdType.RB: param1 = CmdParam_PM.RB; break;
                    case EnvCmdType.KW: param1 = CmdParam_PM.KW; break;
                    case EnvCmdType.KR: param1 = CmdParam_PM.KR; break;
                    case EnvCmdType.KG: param1 = CmdParam_PM.KG; break;
                    case EnvCmdType.KB: param1 = CmdParam_PM.KB; break;
                    case EnvCmdType.CB: param1 = CmdParam_PM.CB; break;
                    case EnvCmdType.AR: param1 = CmdParam_PM.AR; break;
                    case EnvCmdType.AO: param1 = CmdParam_PM.AO; break;
                    case EnvCmdType.AY: param1 = CmdParam_PM.AY; break;
                    case EnvCmdType.AG: param1 = CmdParam_PM.AG; break;
                    case EnvCmdType.AC: param1 = CmdParam_PM.AC; break;
                    case EnvCmdType.AB: param1 = CmdParam_PM.AB; break;
                    case EnvCmdType.AM: param1 = CmdParam_PM.AM; break;
                    case EnvCmdType.HR: param1 = CmdParam_PM.HR; break;
                    case EnvCmdType.HO: param1 = CmdParam_PM.HO; break;
                    case EnvCmdType.HY: param1 = CmdParam_PM.HY; break;
                    case EnvCmdType.HG: param1 = CmdParam_PM.HG; break;
                    case EnvCmdType.HC: param1 = CmdParam_PM.HC; break;
                    case EnvCmdType.HB: param1 = CmdParam_PM.HB; break;
                    case EnvCmdType.HM: param1 = CmdParam_PM.HM; break;
                    case EnvCmdType.SR: param1 = CmdParam_PM.SR; break;
                    case EnvCmdType.SO: param1 = CmdParam_PM.SO; break;
                    case EnvCmdType.SY: param1 = CmdParam_PM.SY; break;
                    case EnvCmdType.SG: param1 = CmdParam_PM.SG; break;
                    case EnvCmdType.SC: param1 = CmdParam_PM.SC; break;
                    case EnvCmdType.SB: param1 = CmdParam_PM.SB; break;
                    case EnvCmdType.SM: param1 = CmdParam_PM.SM; break;
                    case EnvCmdType.LR: param1 = CmdParam_PM.LR; break;
                    case EnvCmdType.LO: param1 = CmdParam_PM.LO; break;
                    case EnvCmdType.LY: param1 = CmdParam_PM.LY; break;
                    case EnvCmdType.LG: param1 = CmdParam_PM.LG; break;
                    case EnvCmdType.LC: param1 = CmdParam_PM.LC; break;
                    case EnvCmdType.LB: param1 = CmdParam_PM.LB; break;
                    case EnvCmdType.LM: param1 = CmdParam_PM.LM; break;
                    case EnvCmdType.CM: param1 = CmdParam_PM.CM; break;
                    case EnvCmdType.LA: param1 = CmdParam_PM.LA; break;
                    case EnvCmdType.LP: param1 = CmdParam_PM.LP; break;
                    case EnvCmdType.RP: param1 = CmdParam_PM.RP; break;
                    case EnvCmdType.EN: param1 = CmdParam_PM.EN; break;
                    case EnvCmdType.DY: param1 = CmdParam_PM.DY; break;
                    case EnvCmdType.ST: param1 = CmdParam_PM.ST; break;
                    case EnvCmdType.ME: param1 = CmdParam_PM.ME; break;
                    case EnvCmdType.GM: param1 = CmdParam_PM.GM; break;
                    case EnvCmdType.LL: param1 = CmdParam_PM.LL; break;
                    case EnvCmdType.TM: param1 = CmdParam_PM.TM; break;
                    case EnvCmdType.TL: param1 = CmdParam_PM.TL; break;
                    // An EnvCmdType not listed above leaves param1 null. The method still goes on
                    // to fill ctrlCmd, send it and return true in that case.
                    default: param1 = null; break;
                }
                // Second lookup: the value to write for the chosen setting. It is read from the
                // matching jpd_param field at the moment of the call, so jpd_param must already
                // hold the wanted value before this method runs. For example, EnvCmdType.GR sends
                // jpd_param.pmgr alongside CmdParam_PM.GR.
                switch (paramType)
                { // Product Model
                    case EnvCmdType.PM: param2 = jpd_param.pmpm; break;
                    case EnvCmdType.PR: param2 = jpd_param.pmpr; break;
                    case EnvCmdType.CL: param2 = jpd_param.pmcl; break;
                    case EnvCmdType.CC: param2 = jpd_param.pmcc; break;
                    case EnvCmdType.GR: param2 = jpd_param.pmgr; break;
                    case EnvCmdType.GG: param2 = jpd_param.pmgg; break;
                    case EnvCmdType.GB: param2 = jpd_param.pmgb; break;
                    case EnvCmdType.OR: param2 = jpd_param.pmor; break;
                    case EnvCmdType.OG: param2 = jpd_param.pmog; break;
                    case EnvCmdType.OB: param2 = jpd_param.pmob; break;
                    case EnvCmdType.GT: param2 = jpd_param.pmgt; break;
                    case EnvCmdType.FW: param2 = jpd_param.pmfw; break;
                    case EnvCmdType.FR: param2 = jpd_param.pmfr; break;
                    case EnvCmdType.FG: param2 = jpd_param.pmfg; break;
                    case EnvCmdType.FB: param2 = jpd_param.pmfb; break;
                    case EnvCmdType.CN: param2 = jpd_param.pmcn; break;
                    case EnvCmdType.BR: param2 = jpd_param.pmbr; break;
                    case EnvCmdType.CO: param2 = jpd_param.pmco; break;
                    case EnvCmdType.TI: param2 = jpd_param.pmti; break;
                    case EnvCmdType.RN: param2 = jpd_param.pmrn; break;
                    case EnvCmdType.MN: param2 = jpd_param.pmmn; break;
                    case EnvCmdType.GC: param2 = jpd_param.pmgc; break;
                    case EnvCmdType.GF: param2 = jpd_param.pmgf; break;
                    // DR, DG and DB carry no value to write. They are sent with a null param2 and
                    // are given a receive profile further down instead.
                    case EnvCmdType.DR: param2 = null; break;
                    case EnvCmdType.DG: param2 = null; break;
                    case EnvCmdType.DB: param2 = null; break;
                    case EnvCmdType.RW: param2 = jpd_param.pmrw; break;
                    case EnvCmdType.RR: param2 = jpd_param.pmrr; break;
                    case EnvCmdType.RG: param2 = jpd_param.pmrg; break;
                    case EnvCmdType.RB: param2 = jpd_param.pmrb; break;
                    case EnvCmdType.KW: param2 = jpd_param.pmkw; break;
                    case EnvCmdType.KR: param2 = jpd_param.pmkr; break;
                    case EnvCmdType.KG: param2 = jpd_param.pmkg; break;
                    case EnvCmdType.KB: param2 = jpd_param.pmkb; break;
                    case EnvCmdType.CB: param2 = jpd_param.pmcb; break;
                    case EnvCmdType.AR: param2 = jpd_param.pmar; break;
                    case EnvCmdType.AO: param2 = jpd_param.pmao; break;
                    case EnvCmdType.AY: param2 = jpd_param.pmay; break;
                    case EnvCmdType.AG: param2 = jpd_param.pmag; break;
                    case EnvCmdType.AC: param2 = jpd_param.pmac; break;
                    case EnvCmdType.AB: param2 = jpd_param.pmab; break;
                    case EnvCmdType.AM: param2 = jpd_param.pmam; break;
                    case EnvCmdType.HR: param2 = jpd_param.pmhr; break;
                    case EnvCmdType.HO: param2 = jpd_param.pmho; break;
                    case EnvCmdType.HY: param2 = jpd_param.pmhy; break;
                    case EnvCmdType.HG: param2 = jpd_param.pmhg; break;
                    case EnvCmdType.HC: param2 = jpd_param.pmhc; break;
                    case EnvCmdType.HB: param2 = jpd_param.pmhb; break;
                    case EnvCmdType.HM: param2 = jpd_param.pmhm; break;
                    case EnvCmdType.SR: param2 = jpd_param.pmsr; break;
                    case EnvCmdType.SO: param2 = jpd_param.pmso; break;
                    case EnvCmdType.SY: param2 = jpd_param.pmsy; break;
                    case EnvCmdType.SG: param2 = jpd_param.pmsg; break;
                    case EnvCmdType.SC: param2 = jpd_param.pmsc; break;
                    case EnvCmdType.SB: param2 = jpd_param.pmsb; break;
                    case EnvCmdType.SM: param2 = jpd_param.pmsm; break;
                    case EnvCmdType.LR: param2 = jpd_param.pmlr; break;
                    case EnvCmdType.LO: param2 = jpd_param.pmlo; break;
                    case EnvCmdType.LY: param2 = jpd_param.pmly; break;
                    case EnvCmdType.LG: param2 = jpd_param.pmlg; break;
                    case EnvCmdType.LC: param2 = jpd_param.pmlc; break;
                    case EnvCmdType.LB: param2 = jpd_param.pmlb; break;
                    case EnvCmdType.LM: param2 = jpd_param.pmlm; break;
                    case EnvCmdType.CM: param2 = jpd_param.pmcm; break;
                    case EnvCmdType.LA: param2 = jpd_param.pmla; break;
                    case EnvCmdType.LP: param2 = jpd_param.pmlp; break;
                    case EnvCmdType.RP: param2 = jpd_param.pmrp; break;
                    case EnvCmdType.EN: param2 = jpd_param.pmen; break;
                    case EnvCmdType.DY: param2 = jpd_param.pmdy; break;
                    case EnvCmdType.ST: param2 = jpd_param.pmst; break;
                    case EnvCmdType.ME: param2 = jpd_param.pmme; break;
                    case EnvCmdType.GM: param2 = jpd_param.pmgm; break;
                    case EnvCmdType.LL: param2 = jpd_param.pmll; break;
                    case EnvCmdType.TM: param2 = jpd_param.pmtm; break;
                    case EnvCmdType.TL: param2 = jpd_param.pmtl; break;
                    // Unlisted types also get a null param2, matching the null param1 from the
                    // first lookup.
                    default: param2 = null; break;
                }

                // ctrlCmd is a member reused by every send, not a local. Every field is therefore
                // written on each call, including the defaults below; skipping one would leave
                // behind whatever an earlier command had set.
                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set is true on every path through this method.
                ctrlCmd.b_set = true;
                // Default transfer profile for most types: no extra data transmission, a reply
                // length of 0 and a 6000 ms timeout. The DR, DG and DB branch below overrides all
                // three.
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.TIME_OUT_6000_MS;
                // For DR, DG and DB the defaults are replaced with one data transmission, a
                // 512-byte reply length and a 10000 ms timeout. For example, paramType DG sends
                // CmdParam_PM.DG with a null param2 and waits up to 10 seconds for 512 bytes. This
                // must come after the defaults, or they would overwrite it.
                if (paramType == EnvCmdType.DR || paramType == EnvCmdType.DG || paramType == EnvCmdType.DB)
                {
                    ctrlCmd.data_transmit_times = 1;
                    ctrlCmd.receive_data_length = 512;
                    ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.TIME_OUT_10000_MS;
                }
                // ParamNum is set on LANCtrl before SendCommand, so the send sees a parameter
                // count of 1 for this command.
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                // rcv_flag is set only after SendCommand has returned. If SendCommand throws,
                // neither this assignment nor the return runs, and the exception reaches the
                // caller.
                rcv_flag = true;
                return true;
                #endregion
            }
            // Reached only when the mode is not CEDIA. Nothing is sent, and rcv_flag is cleared so
            // that a true left over from an earlier send does not remain.
            rcv_flag = false;
            return false;
        }

    }
}
