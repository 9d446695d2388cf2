using System;
using System.Windows.Forms;
using System.Data.SqlTypes;
using Network_Library;    // WiFi통신

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Reads one picture setting from the projector. The setting is picked by paramType and
        /// sent as parameter 1 under the PM command, with no parameter 2. It returns false and
        /// sends nothing unless the link is in CEDIA command mode.
        /// </summary>
        private bool getPM3_MK6(EnvCmdType paramType)
        {
            // CompareTo returns 0 only on an exact match, so any other command mode goes to the
            // else branch and leaves the projector untouched.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // This two-byte array is always replaced by the switch below, either by a
                // CmdParam_PM entry or by null.
                byte[] param1 = new byte[2];
                byte[] param2;

                // 파라미터1 체크
                switch (paramType)
                {
                    // Picture Setting
                    case EnvCmdType.PM: param1 = CmdParam_PM.PM; break; // Picture Mode Membory
                    case EnvCmdType.AN: param1 = CmdParam_PM.AN; break; // Active Lens Aperture - Narrow
                    case EnvCmdType.DI: param1 = CmdParam_PM.DI; break; // Dynamic Iris
                    case EnvCmdType.PR: param1 = CmdParam_PM.PR; break; // Picture Tone
                    case EnvCmdType.CL: param1 = CmdParam_PM.CL; break; // Color temperature
                    case EnvCmdType.CC: param1 = CmdParam_PM.CC; break; // Custom Color Temperature
                    case EnvCmdType.GR: param1 = CmdParam_PM.GR; break; // Gamma R
                    case EnvCmdType.GG: param1 = CmdParam_PM.GG; break; // Gamma G
                    case EnvCmdType.GB: param1 = CmdParam_PM.GB; break; // Gamma B
                    case EnvCmdType.OR: param1 = CmdParam_PM.OR; break; // Offset R
                    case EnvCmdType.OG: param1 = CmdParam_PM.OG; break; // Offset G
                    case EnvCmdType.OB: param1 = CmdParam_PM.OB; break; // Offset B
                    case EnvCmdType.GT: param1 = CmdParam_PM.GT; break; // Gamma Type

                    case EnvCmdType.FW: param1 = CmdParam_PM.FW; break; // Frame Brightness
                    case EnvCmdType.FR: param1 = CmdParam_PM.FR; break; // Frame White R
                    case EnvCmdType.FG: param1 = CmdParam_PM.FG; break; // Frame White G 
                    case EnvCmdType.FB: param1 = CmdParam_PM.FB; break; // Frame White B

                    case EnvCmdType.CN: param1 = CmdParam_PM.CN; break; // Contrast
                    case EnvCmdType.BR: param1 = CmdParam_PM.BR; break; // Brightness
                    case EnvCmdType.CO: param1 = CmdParam_PM.CO; break; // Color
                    case EnvCmdType.TI: param1 = CmdParam_PM.TI; break; // Tint
                    case EnvCmdType.RN: param1 = CmdParam_PM.RN; break; // Black Areal
                    case EnvCmdType.MN: param1 = CmdParam_PM.MN; break; // Monochrome
                    case EnvCmdType.BN: param1 = CmdParam_PM.BN; break;

                    case EnvCmdType.GC: param1 = CmdParam_PM.GC; break; // DCC Use
                    case EnvCmdType.DR: param1 = CmdParam_PM.DR; break; // DCC R
                    case EnvCmdType.DG: param1 = CmdParam_PM.DG; break; // DCC G  
                    case EnvCmdType.DB: param1 = CmdParam_PM.DB; break; // DCC B

                    case EnvCmdType.RW: param1 = CmdParam_PM.RW; break; // Reference White Use
                    case EnvCmdType.RR: param1 = CmdParam_PM.RR; break; // Reference White R
                    case EnvCmdType.RG: param1 = CmdParam_PM.RG; break; // Reference White G 
                    case EnvCmdType.RB: param1 = CmdParam_PM.RB; break; // Reference White B

                    case EnvCmdType.KW: param1 = CmdParam_PM.KW; break; // Keystone
                    case EnvCmdType.KR: param1 = CmdParam_PM.KR; break; // Keystone White R
                    case EnvCmdType.KG: param1 = CmdParam_PM.KG; break; // Keystone White G 
                    case EnvCmdType.KB: param1 = CmdParam_PM.KB; break; // Keystone White B

                    case EnvCmdType.CB: param1 = CmdParam_PM.CB; break; // Custom Blue

                    case EnvCmdType.AR: param1 = CmdParam_PM.AR; break; // CMS Filter G R
                    case EnvCmdType.AO: param1 = CmdParam_PM.AO; break; // CMS Filter G O
                    case EnvCmdType.AY: param1 = CmdParam_PM.AY; break; // CMS Filter G Y
                    case EnvCmdType.AG: param1 = CmdParam_PM.AG; break; // CMS Filter G G
                    case EnvCmdType.AC: param1 = CmdParam_PM.AC; break; // CMS Filter G C
                    case EnvCmdType.AB: param1 = CmdParam_PM.AB; break; // CMS Filter G B
                    case EnvCmdType.AM: param1 = CmdParam_PM.AM; break; // CMS Filter G M

                    case EnvCmdType.HR: param1 = CmdParam_PM.HR; break; // CMS Filter H R
                    case EnvCmdType.HO: param1 = CmdParam_PM.HO; break; // CMS Filter H O
                    case EnvCmdType.HY: param1 = CmdParam_PM.HY; break; // CMS Filter H Y
                    case EnvCmdType.HG: param1 = CmdParam_PM.HG; break; // CMS Filter H G
                    case EnvCmdType.HC: param1 = CmdParam_PM.HC; break; // CMS Filter H C
                    case EnvCmdType.HB: param1 = CmdParam_PM.HB; break; // CMS Filter H B
                    case EnvCmdType.HM: param1 = CmdParam_PM.HM; break; // CMS Filter H M

                    case EnvCmdType.SR: param1 = CmdParam_PM.SR; break; // CMS Filter S R
                    case EnvCmdType.SO: param1 = CmdParam_PM.SO; break; // CMS Filter S O
                    case EnvCmdType.SY: param1 = CmdParam_PM.SY; break; // CMS Filter S Y
                    case EnvCmdType.SG: param1 = CmdParam_PM.SG; break; // CMS Filter S G
                    case EnvCmdType.SC: param1 = CmdParam_PM.SC; break; // CMS Filter S C
                    case EnvCmdType.SB: param1 = CmdParam_PM.SB; break; // CMS Filter S B
                    case EnvCmdType.SM: param1 = CmdParam_PM.SM; break; // CMS Filter S M       

                    case EnvCmdType.LR: param1 = CmdParam_PM.LR; break; // CMS Filter L R
                    case EnvCmdType.LO: param1 = CmdParam_PM.LO; break; // CMS Filter L O
                    case EnvCmdType.LY: param1 = CmdParam_PM.LY; break; // CMS Filter L Y
                    case EnvCmdType.LG: param1 = CmdParam_PM.LG; break; // CMS Filter L G
                    case EnvCmdType.LC: param1 = CmdParam_PM.LC; break; // CMS Filter L C
                    case EnvCmdType.LB: param1 = CmdParam_PM.LB; break; // CMS Filter L B
                    case EnvCmdType.LM: param1 = CmdParam_PM.LM; break; // CMS Filter L M  

                    // 버전 1.02에서 추가
                    case EnvCmdType.CM: param1 = CmdParam_PM.CM; break; // CMDRIVE  
                    case EnvCmdType.LA: param1 = CmdParam_PM.LA; break; // DIAPHRAGM
                    case EnvCmdType.LP: param1 = CmdParam_PM.LP; break; // LASER POWER

                    // 버전 1.03에서 추가
                    case EnvCmdType.MA: param1 = CmdParam_PM.MA; break; // MAXIMAXER
                    case EnvCmdType.US: param1 = CmdParam_PM.US; break; // NOISE
                    case EnvCmdType.RP: param1 = CmdParam_PM.RP; break; // Noise Reduction
                    case EnvCmdType.EN: param1 = CmdParam_PM.EN; break; // Ecomode
                    case EnvCmdType.DY: param1 = CmdParam_PM.DY; break; // Dynamic
                    case EnvCmdType.ST: param1 = CmdParam_PM.ST; break; // Trans Speed
                    case EnvCmdType.ME: param1 = CmdParam_PM.ME; break; // LV
                    case EnvCmdType.GM: param1 = CmdParam_PM.GM; break; // GUIDE MODE

                    // 버전 1.05에서 추가
                    case EnvCmdType.LL: param1 = CmdParam_PM.LL; break; // LAMP LEVEL
                                                                        // 버전 1.11에서 추가
                    case EnvCmdType.TM: param1 = CmdParam_PM.TM; break; // Trigger Mode
                    case EnvCmdType.TL: param1 = CmdParam_PM.TL; break; // Trigger Level
                    // A paramType with no case here gives a null parameter 1, and the command is
                    // still sent with it.
                    default:
                        param1 = null;
                        break;
                }

                // A read carries no value, so parameter 2 stays null.
                param2 = null;

                // ctrlCmd is a shared field that every call overwrites. Each field is set again
                // here so that the longer reply length or timeout from an earlier DCC or sensor
                // read does not carry over into this request.
                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set false marks this command as a query rather than a write.
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The plain millisecond count is cast into the TimeOutType enum, so 6000 is passed
                // through even if it is not a named member.
                ctrlCmd.timeout = (CmdProc.TimeOutType)6000;

                // Only the DCC R, G and B reads return a block of data. They ask for one transfer
                // of 512 bytes and allow 10000 instead of 6000.
                if (paramType == EnvCmdType.DR || paramType == EnvCmdType.DG || paramType == EnvCmdType.DB)
                {
                    ctrlCmd.data_transmit_times = 0x01;
                    ctrlCmd.receive_data_length = 512;
                    ctrlCmd.timeout = (CmdProc.TimeOutType)10000;
                }

                // ParamNum is set before SendCommand so that the send uses a parameter count of 1.
                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                // rcv_flag is set after the send and records that a reply is expected. Every
                // branch that sends nothing clears it.
                rcv_flag = true;

                return true;
            }
            else
            {
                // Outside CEDIA mode nothing is sent. The flag is cleared so that no reply is
                // waited for.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Queries the sensor values with SS and parameter SV. Unlike the PM reads, it always
        /// expects one data transfer of 384 bytes and allows a 10000 timeout.
        /// </summary>
        private bool getSSSV_MK6()
        {
            // This uses the same CEDIA-mode gate as the PM reads. In any other mode it returns
            // false and clears rcv_flag.
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                ctrlCmd.cmd = SS;
                ctrlCmd.param1 = SV;
                ctrlCmd.param2 = null;
                ctrlCmd.b_set = false;
                // One transfer of 384 bytes is requested. These values stay in the shared ctrlCmd
                // until the next call overwrites them.
                ctrlCmd.data_transmit_times = 0x01;
                ctrlCmd.receive_data_length = 384;
                ctrlCmd.timeout = (CmdProc.TimeOutType)10000;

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
        /// Writes one of seven settings taken from adjParam. paramType 0 to 6 select, in order, PM,
        /// PR, CL, GT, CM, LA and LP as parameter 1, with the matching adjParam field as the value.
        /// </summary>
        private bool setPM(byte paramType)
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1;
                byte[] param2;

                // 파라미터1 체크
                switch (paramType)
                {
                    // The two switches must stay index-aligned, so that case n here pairs with
                    // case n in the value switch below.
                    case 0: param1 = PM; break;
                    case 1: param1 = PR; break;
                    case 2: param1 = CL; break;
                    case 3: param1 = GT; break;
                    case 4: param1 = CM; break;
                    case 5: param1 = LA; break;
                    case 6: param1 = LP; break;
                    // Any paramType above 6 leaves both parameters null, and the command is still
                    // sent.
                    default:
                        param1 = null;
                        break;
                }

                // 파라미터2 체크
                switch (paramType)
                {
                    case 0: param2 = adjParam.pictureMode; break;
                    case 1: param2 = adjParam.colorProfile; break;
                    case 2: param2 = adjParam.colorTemp; break;
                    case 3: param2 = adjParam.gamma; break;
                    case 4: param2 = adjParam.cmdrive; break;
                    case 5: param2 = adjParam.lensAperture; break;
                    case 6: param2 = adjParam.lampPower; break;
                    default:
                        param2 = null;
                        break;
                }

                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set true marks a write. No reply data is requested, so the transfer count and
                // length are reset to 0.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)6000;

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
        /// Writes one of five settings, picking the value from envCalcParam when sw is true and
        /// from envOriginParam when it is false. paramType 0 to 4 select PM, FW, KW, RW and CO as
        /// parameter 1.
        /// </summary>
        private bool setPM4(byte paramType, bool sw) // sw : ORIGIN_SET or CALCULATE_SET
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1;
                byte[] param2;

                // 파라미터1 체크
                switch (paramType)
                {
                    // Case numbers here must line up with the value switch below. For example, 2
                    // sends KW together with the darkLevel value.
                    case 0: param1 = PM; break;
                    case 1: param1 = FW; break;
                    case 2: param1 = KW; break;
                    case 3: param1 = RW; break;
                    case 4: param1 = CO; break;
                    default:
                        param1 = null;
                        break;
                }

                // 파라미터2 체크
                switch (paramType)
                {
                    // The same parameter 1 is sent in both branches, and only the source of the
                    // value changes with sw.
                    case 0:
                        if (sw)
                            param2 = envCalcParam.pictureMode;    // Picture Mode
                        else
                            param2 = envOriginParam.pictureMode;
                        break;
                    case 1:
                        if (sw)
                            param2 = envCalcParam.pictureTone;   // Frame White
                        else
                            param2 = envOriginParam.pictureTone;
                        break;
                    case 2:
                        if (sw)
                            param2 = envCalcParam.darkLevel;  // Keystone White
                        else
                            param2 = envOriginParam.darkLevel;
                        break;
                    case 3:
                        if (sw)
                            param2 = envCalcParam.brightLevel;  // Reference White
                        else                        
                            param2 = envOriginParam.brightLevel;
                        break;
                    case 4:
                        if (sw)
                            param2 = envCalcParam.color;    // Color
                        else
                            param2 = envOriginParam.color;
                        break;
                    // Above 4, both parameters are null.
                    default:
                        param2 = null;
                        break;
                }

                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // This is a write with no data block back, so the same 0, 0 and 6000 settings as
                // the other PM writes are used.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)6000;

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
        /// Writes one picture setting from envParam. The byte paramType is cast to EnvCmdType, so
        /// callers pass the enum value as a byte. Parameter 1 comes from CmdParam_PM and the value
        /// from the envParam field named PM plus the same two letters.
        /// </summary>
        private bool setPM2(byte paramType)
        {
            if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1;
                byte[] param2;

                // 파라미터1 체크
                switch ((EnvCmdType)paramType)
                {
                    // Picture Setting
                    // PM부터 처리한다 - PC TEST할 때 중요하다.
                    case EnvCmdType.PM: param1 = CmdParam_PM.PM; break; // Picture Mode Membory
                    case EnvCmdType.PR: param1 = CmdParam_PM.PR; break; // Picture Tone
                    case EnvCmdType.CL: param1 = CmdParam_PM.CL; break; // Color temperature
                    case EnvCmdType.CC: param1 = CmdParam_PM.CC; break; // Custom Color Temperature
                    case EnvCmdType.GR: param1 = CmdParam_PM.GR; break; // Gamma R
                    case EnvCmdType.GG: param1 = CmdParam_PM.GG; break; // Gamma G
                    case EnvCmdType.GB: param1 = CmdParam_PM.GB; break; // Gamma B
                    case EnvCmdType.OR: param1 = CmdParam_PM.OR; break; // Offset R
                    case EnvCmdType.OG: param1 = CmdParam_PM.OG; break; // Offset G
                    case EnvCmdType.OB: param1 = CmdParam_PM.OB; break; // Offset B

                    case EnvCmdType.FW: param1 = CmdParam_PM.FW; break; // Frame Brightness
                    case EnvCmdType.FR: param1 = CmdParam_PM.FR; break; // Frame White R
                    case EnvCmdType.FG: param1 = CmdParam_PM.FG; break; // Frame White G 
                    case EnvCmdType.FB: param1 = CmdParam_PM.FB; break; // Frame White B

                    case EnvCmdType.CN: param1 = CmdParam_PM.CN; break; // Contrast
                    case EnvCmdType.BR: param1 = CmdParam_PM.BR; break; // Brightness
                    case EnvCmdType.CO: param1 = CmdParam_PM.CO; break; // Color
                    case EnvCmdType.TI: param1 = CmdParam_PM.TI; break; // Tint
                    case EnvCmdType.RN: param1 = CmdParam_PM.RN; break; // Black Areal
                    case EnvCmdType.MN: param1 = CmdParam_PM.MN; break; // Monochrome

                    case EnvCmdType.GC: param1 = CmdParam_PM.GC; break; // DCC Use
                    // GF is handled by this write path but has no case in getPM3_MK6, so it cannot
                    // be read back through that method.
                    case EnvCmdType.GF: param1 = CmdParam_PM.GF; break; // DCC Use in Frame Boundary Color
                    case EnvCmdType.DR: param1 = CmdParam_PM.DR; break; // DCC R
                    case EnvCmdType.DG: param1 = CmdParam_PM.DG; break; // DCC G  
                    case EnvCmdType.DB: param1 = CmdParam_PM.DB; break; // DCC B

                    case EnvCmdType.RW: param1 = CmdParam_PM.RW; break; // Reference White Use
                    case EnvCmdType.RR: param1 = CmdParam_PM.RR; break; // Reference White R
                    case EnvCmdType.RG: param1 = CmdParam_PM.RG; break; // Reference White G 
                    case EnvCmdType.RB: param1 = CmdParam_PM.RB; break; // Reference White B

                    case EnvCmdType.KW: param1 = CmdParam_PM.KW; break; // Keystone
                    case EnvCmdType.KR: param1 = CmdParam_PM.KR; break; // Keystone White R
                    case EnvCmdType.KG: param1 = CmdParam_PM.KG; break; // Keystone White G 
                    case EnvCmdType.KB: param1 = CmdParam_PM.KB; break; // Keystone White B

                    case EnvCmdType.AR: param1 = CmdParam_PM.AR; break; // CMS Filter G R
                    case EnvCmdType.AO: param1 = CmdParam_PM.AO; break; // CMS Filter G O
                    case EnvCmdType.AY: param1 = CmdParam_PM.AY; break; // CMS Filter G Y
                    case EnvCmdType.AG: param1 = CmdParam_PM.AG; break; // CMS Filter G G
                    case EnvCmdType.AC: param1 = CmdParam_PM.AC; break; // CMS Filter G C
                    case EnvCmdType.AB: param1 = CmdParam_PM.AB; break; // CMS Filter G B
                    case EnvCmdType.AM: param1 = CmdParam_PM.AM; break; // CMS Filter G M

                    case EnvCmdType.HR: param1 = CmdParam_PM.HR; break; // CMS Filter H R
                    case EnvCmdType.HO: param1 = CmdParam_PM.HO; break; // CMS Filter H O
                    case EnvCmdType.HY: param1 = CmdParam_PM.HY; break; // CMS Filter H Y
                    case EnvCmdType.HG: param1 = CmdParam_PM.HG; break; // CMS Filter H G
                    case EnvCmdType.HC: param1 = CmdParam_PM.HC; break; // CMS Filter H C
                    case EnvCmdType.HB: param1 = CmdParam_PM.HB; break; // CMS Filter H B
                    case EnvCmdType.HM: param1 = CmdParam_PM.HM; break; // CMS Filter H M

                    case EnvCmdType.SR: param1 = CmdParam_PM.SR; break; // CMS Filter S R
                    case EnvCmdType.SO: param1 = CmdParam_PM.SO; break; // CMS Filter S O
                    case EnvCmdType.SY: param1 = CmdParam_PM.SY; break; // CMS Filter S Y
                    case EnvCmdType.SG: param1 = CmdParam_PM.SG; break; // CMS Filter S G
                    case EnvCmdType.SC: param1 = CmdParam_PM.SC; break; // CMS Filter S C
                    case EnvCmdType.SB: param1 = CmdParam_PM.SB; break; // CMS Filter S B
                    case EnvCmdType.SM: param1 = CmdParam_PM.SM; break; // CMS Filter S M       

                    case EnvCmdType.LR: param1 = CmdParam_PM.LR; break; // CMS Filter L R
                    case EnvCmdType.LO: param1 = CmdParam_PM.LO; break; // CMS Filter L O
                    case EnvCmdType.LY: param1 = CmdParam_PM.LY; break; // CMS Filter L Y
                    case EnvCmdType.LG: param1 = CmdParam_PM.LG; break; // CMS Filter L G
                    case EnvCmdType.LC: param1 = CmdParam_PM.LC; break; // CMS Filter L C
                    case EnvCmdType.LB: param1 = CmdParam_PM.LB; break; // CMS Filter L B
                    case EnvCmdType.LM: param1 = CmdParam_PM.LM; break; // CMS Filter L M  

                    // 버전 1.02에서 추가
                    case EnvCmdType.CM: param1 = CmdParam_PM.CM; break; // CMDRIVE  
                    case EnvCmdType.LA: param1 = CmdParam_PM.LA; break; // DIAPHRAGM
                    // MA and US are readable through getPM3_MK6 but have no case in this write
                    // path, so they fall to default here.
                    case EnvCmdType.LP: param1 = CmdParam_PM.LP; break; // LASER POWER

                    // 버전 1.03에서 추가
                    case EnvCmdType.RP: param1 = CmdParam_PM.RP; break; // Noise Reduction
                    case EnvCmdType.EN: param1 = CmdParam_PM.EN; break; // Ecomode
                    case EnvCmdType.DY: param1 = CmdParam_PM.DY; break; // Dynamic
                    case EnvCmdType.ST: param1 = CmdParam_PM.ST; break; // Trans Speed
                    case EnvCmdType.ME: param1 = CmdParam_PM.ME; break; // LV
                    case EnvCmdType.GM: param1 = CmdParam_PM.GM; break; // GUIDE MODE

                    // 버전 1.05에서 추가
                    case EnvCmdType.LL: param1 = CmdParam_PM.LL; break; // LAMP LEVEL
                    // 버전 1.11에서 추가
                    case EnvCmdType.TM: param1 = CmdParam_PM.TM; break; // Trigger Mode
                    case EnvCmdType.TL: param1 = CmdParam_PM.TL; break; // Trigger Level
                    default:
                        param1 = null;
                        break;
                }

                // 파라미터2 체크
                // PM부터 처리한다
                switch ((EnvCmdType)paramType)
                {
                    case EnvCmdType.PM: param2 = envParam.PMPM; break; // Picture Mode Membory
                    case EnvCmdType.PR: param2 = envParam.PMPR; break; // Picture Tone
                    case EnvCmdType.CL: param2 = envParam.PMCL; break; // Color temperature
                    case EnvCmdType.CC: param2 = envParam.PMCC; break; // Custom Color Temperature
                    case EnvCmdType.GR: param2 = envParam.PMGR; break; // Gamma R
                    case EnvCmdType.GG: param2 = envParam.PMGG; break; // Gamma G
                    case EnvCmdType.GB: param2 = envParam.PMGB; break; // Gamma B
                    case EnvCmdType.OR: param2 = envParam.PMOR; break; // Offset R
                    case EnvCmdType.OG: param2 = envParam.PMOG; break; // Offset G
                    case EnvCmdType.OB: param2 = envParam.PMOB; break; // Offset B

                    case EnvCmdType.FW: param2 = envParam.PMFW; break; // Frame Brightness
                    case EnvCmdType.FR: param2 = envParam.PMFR; break; // Frame White R
                    case EnvCmdType.FG: param2 = envParam.PMFG; break; // Frame White G 
                    case EnvCmdType.FB: param2 = envParam.PMFB; break; // Frame White B

                    case EnvCmdType.CN: param2 = envParam.PMCN; break; // Contrast
                    case EnvCmdType.BR: param2 = envParam.PMBR; break; // Brightness
                    case EnvCmdType.CO: param2 = envParam.PMCO; break; // Color
                    case EnvCmdType.TI: param2 = envParam.PMTI; break; // Tint
                    case EnvCmdType.RN: param2 = envParam.PMRN; break; // Black Areal
                    case EnvCmdType.MN: param2 = envParam.PMMN; break; // Monochrome

                    case EnvCmdType.GC: param2 = envParam.PMGC; break; // DCC Use
                    case EnvCmdType.GF: param2 = envParam.PMGF; break; // DCC Use in Frame Boundary Color
                    case EnvCmdType.DR: param2 = envParam.PMDR; break; // DCC R
                    case EnvCmdType.DG: param2 = envParam.PMDG; break; // DCC G  
                    case EnvCmdType.DB: param2 = envParam.PMDB; break; // DCC B

                    case EnvCmdType.RW: param2 = envParam.PMRW; break; // Reference White Use
                    case EnvCmdType.RR: param2 = envParam.PMRR; break; // Reference White R
                    case EnvCmdType.RG: param2 = envParam.PMRG; break; // Reference White G 
                    case EnvCmdType.RB: param2 = envParam.PMRB; break; // Reference White B

                    case EnvCmdType.KW: param2 = envParam.PMKW; break; // Keystone
                    case EnvCmdType.KR: param2 = envParam.PMKR; break; // Keystone White R
                    case EnvCmdType.KG: param2 = envParam.PMKG; break; // Keystone White G 
                    case EnvCmdType.KB: param2 = envParam.PMKB; break; // Keystone White B

                    case EnvCmdType.AR: param2 = envParam.PMAR; break; // CMS Filter G R
                    case EnvCmdType.AO: param2 = envParam.PMAO; break; // CMS Filter G O
                    case EnvCmdType.AY: param2 = envParam.PMAY; break; // CMS Filter G Y
                    case EnvCmdType.AG: param2 = envParam.PMAG; break; // CMS Filter G G
                    case EnvCmdType.AC: param2 = envParam.PMAC; break; // CMS Filter G C
                    case EnvCmdType.AB: param2 = envParam.PMAB; break; // CMS Filter G B
                    case EnvCmdType.AM: param2 = envParam.PMAM; break; // CMS Filter G M

                    case EnvCmdType.HR: param2 = envParam.PMHR; break; // CMS Filter H R
                    case EnvCmdType.HO: param2 = envParam.PMHO; break; // CMS Filter H O
                    case EnvCmdType.HY: param2 = envParam.PMHY; break; // CMS Filter H Y
                    case EnvCmdType.HG: param2 = envParam.PMHG; break; // CMS Filter H G
                    case EnvCmdType.HC: param2 = envParam.PMHC; break; // CMS Filter H C
                    case EnvCmdType.HB: param2 = envParam.PMHB; break; // CMS Filter H B
                    case EnvCmdType.HM: param2 = envParam.PMHM; break; // CMS Filter H M

                    case EnvCmdType.SR: param2 = envParam.PMSR; break; // CMS Filter S R
                    case EnvCmdType.SO: param2 = envParam.PMSO; break; // CMS Filter S O
                    case EnvCmdType.SY: param2 = envParam.PMSY; break; // CMS Filter S Y
                    case EnvCmdType.SG: param2 = envParam.PMSG; break; // CMS Filter S G
                    case EnvCmdType.SC: param2 = envParam.PMSC; break; // CMS Filter S C
                    case EnvCmdType.SB: param2 = envParam.PMSB; break; // CMS Filter S B
                    case EnvCmdType.SM: param2 = envParam.PMSM; break; // CMS Filter S M       

                    case EnvCmdType.LR: param2 = envParam.PMLR; break; // CMS Filter L R
                    case EnvCmdType.LO: param2 = envParam.PMLO; break; // CMS Filter L O
                    case EnvCmdType.LY: param2 = envParam.PMLY; break; // CMS Filter L Y
                    case EnvCmdType.LG: param2 = envParam.PMLG; break; // CMS Filter L G
                    case EnvCmdType.LC: param2 = envParam.PMLC; break; // CMS Filter L C
                    case EnvCmdType.LB: param2 = envParam.PMLB; break; // CMS Filter L B
                    case EnvCmdType.LM: param2 = envParam.PMLM; break; // CMS Filter L M  

                    // 버전 1.02에서 추가
                    case EnvCmdType.CM: param2 = envParam.PMCM; break; // CMDRIVE
                    case EnvCmdType.LA: param2 = envParam.PMLA; break; // DIAPHRAGM
                    case EnvCmdType.LP: param2 = envParam.PMLP; break; // LASER POWER

                    // 버전 1.03에서 추가
                    case EnvCmdType.RP: param2 = envParam.PMRP; break; // Noise Reduction
                    case EnvCmdType.EN: param2 = envParam.PMEN; break; // Ecomode
                    case EnvCmdType.DY: param2 = envParam.PMDY; break; // Dynamic
                    case EnvCmdType.ST: param2 = envParam.PMST; break; // Trans Speed
                    case EnvCmdType.ME: param2 = envParam.PMME; break; // LV
                    case EnvCmdType.GM: param2 = envParam.PMGM; break; // GUIDE MODE

                    // 버전 1.05에서 추가
                    case EnvCmdType.LL: param2 = envParam.PMLL; break;  // LAMPLEVEL

                    // 버전 1.11에서 추가
                    case EnvCmdType.TM: param2 = envParam.PMTM; break; // Trigger Mode
                    case EnvCmdType.TL: param2 = envParam.PMTL; break; // Trigger Level

                    // An unmatched type leaves the value null while parameter 1 may still be set.
                    default:
                        param2 = null;
                        break;
                }

                ctrlCmd.cmd = PM;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // The write uses a 6000 timeout and no reply block, even for DR, DG and DB, whose
                // reads ask for 512 bytes.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)6000;

                LANCtrl.ParamNum = 1;
                LANCtrl.SendCommand(ctrlCmd);
                // Only the read paths change the reply length. Here the flag just marks that an
                // acknowledgement is awaited.
                rcv_flag = true;

                return true;
            }
            else
            {
                // Outside CEDIA mode this write is dropped without being queued, and the caller
                // sees false.
                rcv_flag = false;
                return false;
            }
        }
    }
}
