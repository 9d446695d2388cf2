/*
 * Decides whether one command type counts as enabled and returns a single boolean for it. Each
 * case first requires its own field of jpd_param to be non-null. Most cases then add one more
 * test: one of the three flags passed in, the shared Program.mainCtrl.atm_flag, or a check of the
 * global Program.mainCtrl.PJ_Type model against a list. The method only reads this state and
 * changes none of it, so the same call can give a different answer after jpd_param, atm_flag or
 * PJ_Type change elsewhere. Any command type without a case returns false.
 */
using System;
using AppSetingInfoFile;
using System.Windows.Forms;
using Network_Library;
namespace AppCtrl
{
    public partial class AppControl
    {
        #region Init

        /// <summary>
        /// cmdType picks the case. onGamma, onCM and onCTemp are read only by the cases that name
        /// them, so onGamma, for example, affects DR, DG and DB and nothing else. jpd_param must be
        /// non-null for every listed case, and Program.mainCtrl must be non-null wherever a case
        /// reaches a PJ_Type or atm_flag read, or a NullReferenceException is thrown.
        /// </summary>
        public bool checkSetEnable( EnvCmdType cmdType, bool onGamma, bool onCM, bool onCTemp)
        {
            // Starts false, so every path that never sets it returns false: a null field, a
            // rejected model, a false flag, or the default case. Each case ends in break and only
            // ever sets true, so a result is never reset within one call.
            bool onResult = false;
            //EnvCmd Set or not
            switch (cmdType)
            {
                //Power Mode
                case EnvCmdType.PM:
                    // A field-only case: a non-null pmpm alone gives true, on any model and with
                    // any flag values.
                    if (this.jpd_param.pmpm != null)
                    {
                        onResult = true;
                    }
                    break;
                //Auto Correction
                case EnvCmdType.AN:
                    // The field check comes first, so when pman is null the model is never read
                    // and the result stays false.
                    if (this.jpd_param.pman != null)
                    {
                        // Only X700, X500, X750 and X550 enable AN. For example, PJ_Type NX9 with
                        // pman set still returns false.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550)
                        {
                            onResult = true;
                        }
                    }

                    break;
                case EnvCmdType.DI:
                    if (this.jpd_param.pmdi != null)
                    {
                        // DI accepts the same four X models as AN plus NX9, NX7 and NX5. Any model
                        // outside these seven, ZEUS_Z1 or X75 for example, gets false.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            onResult = true;
                        }
                    }
                    
                    break;
                //Signal
                case EnvCmdType.PR:
                    // Same field-only rule as PM. None of the three bool arguments affects PR.
                    if (this.jpd_param.pmpr != null)
                    {
                        onResult = true;
                    }
                    break;
                //Clamp
                case EnvCmdType.CL:
                    // CL is also field-only, with no model or flag test.
                    if (this.jpd_param.pmcl != null)
                    {
                        onResult = true;
                    }
                    break;
                //Color Temperature

                case EnvCmdType.CC:
                    // CC, GR, GG and GB share one rule on every model: the field must be set and
                    // onCTemp must be true. Example: pmcc set with onCTemp false gives false; pmcc
                    // set with onCTemp true gives true.
                    if (this.jpd_param.pmcc != null)
                    {
                        if (onCTemp)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // Same field-plus-onCTemp rule as CC, here checking pmgr.
                case EnvCmdType.GR:
                    if (this.jpd_param.pmgr != null)
                    {
                        if (onCTemp)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // Same field-plus-onCTemp rule as CC, here checking pmgg.
                case EnvCmdType.GG:
                    if (this.jpd_param.pmgg != null)
                    {
                        if (onCTemp)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // Same field-plus-onCTemp rule as CC, here checking pmgb.
                case EnvCmdType.GB:
                    if (this.jpd_param.pmgb != null)
                    {
                        if (onCTemp)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // OR, OG and OB read onCTemp only when the model is X75. On every other model a
                // non-null field is enough. Example: pmor set with onCTemp false returns false on
                // X75 but true on X700.
                case EnvCmdType.OR:
                    if (this.jpd_param.pmor != null)
                    {
                        // Inside the X75 branch onCTemp decides the result. The else branch sets
                        // true without reading onCTemp.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                        {
                            if (onCTemp)
                            {
                                onResult = true;
                            }
                        }
                        else
                        {
                            // Reached for every model other than X75, so the caller's onCTemp has
                            // no effect here.
                            onResult = true;
                        }
                    }
                    break;
                // Same X75-only onCTemp rule as OR, applied to pmog.
                case EnvCmdType.OG:
                    if (this.jpd_param.pmog != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                        {
                            if (onCTemp)
                            {
                                onResult = true;
                            }
                        }
                        else
                        {
                            onResult = true;
                        }
                    }
                    break;
                // Same X75-only onCTemp rule as OR, applied to pmob.
                case EnvCmdType.OB:
                    if (this.jpd_param.pmob != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                        {
                            if (onCTemp)
                            {
                                onResult = true;
                            }
                        }
                        else
                        {
                            onResult = true;
                        }
                    }
                    break;
                //GammaTable
                case EnvCmdType.GT:
                    // GT needs only pmgt. Unlike DR, DG and DB below, it does not read onGamma, so
                    // GT can return true while onGamma is false.
                    if (this.jpd_param.pmgt != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.FW:
                    // The && short-circuits, so when pmfw is null atm_flag is never read. FW, FR,
                    // FG, FB, RW, RR, RG, RB, KW, KR, KG and KB all need both their field and
                    // Program.mainCtrl.atm_flag, and none of these twelve checks the model.
                    if (this.jpd_param.pmfw != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.FR:
                    // Same field-and-atm_flag rule as FW, here with pmfr. If atm_flag is false,
                    // the result is false even when the field is set.
                    if (this.jpd_param.pmfr != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.FG:
                    if (this.jpd_param.pmfg != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.FB:
                    if (this.jpd_param.pmfb != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                //Built-in Setting
                case EnvCmdType.CN:
                    // CN, BR, CO, TI, RN and GC each follow the field-only rule, with no model or
                    // flag condition.
                    if (this.jpd_param.pmcn != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.BR:
                    if (this.jpd_param.pmbr != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.CO:
                    if (this.jpd_param.pmco != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.TI:
                    if (this.jpd_param.pmti != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.RN:
                    if (this.jpd_param.pmrn != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.GC:
                    if (this.jpd_param.pmgc != null)
                    {
                        onResult = true;
                    }
                    break;
                // GF is the only case in this group that checks the model.
                case EnvCmdType.GF:
                    if (this.jpd_param.pmgf != null)
                    {
                        // GF inverts the OR pattern: it is true only on X75, whatever the flags,
                        // and false on every other model even when pmgf is set.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // DR, DG and DB are the only cases that read onGamma. Each needs its field set and
                // onGamma true, on any model.
                case EnvCmdType.DR:
                    if (this.jpd_param.pmdr != null)
                    {
                        // With onGamma false this stays false even though pmdr is present.
                        if (onGamma)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.DG:
                    if (this.jpd_param.pmdg != null)
                    {
                        if (onGamma)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.DB:
                    if (this.jpd_param.pmdb != null)
                    {
                        if (onGamma)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // Each case in this family carries its own copy of the atm_flag test, so a case
                // written without it would ignore the flag.
                case EnvCmdType.RW:
                    if (this.jpd_param.pmrw != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.RR:
                    if (this.jpd_param.pmrr != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.RG:
                    if (this.jpd_param.pmrg != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.RB:
                    if (this.jpd_param.pmrb != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                // KW through KB repeat the same field-and-atm_flag rule with their own fields, on
                // any model.
                case EnvCmdType.KW:
                    if (this.jpd_param.pmkw != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.KR:
                    if (this.jpd_param.pmkr != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.KG:
                    if (this.jpd_param.pmkg != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.KB:
                    if (this.jpd_param.pmkb != null && Program.mainCtrl.atm_flag)
                    {
                        onResult = true;
                    }
                    break;
                // CB sits between the atm_flag group and the onCM group but uses neither: a set
                // field is enough.
                case EnvCmdType.CB:
                    if (this.jpd_param.pmcb != null)
                    {
                        onResult = true;
                    }
                    break;
                //ColorManagement
                case EnvCmdType.AR:
                    // Every case from AR through LM needs onCM true as well as its field. CM, LA
                    // and LP after that group do not read onCM.
                    if (this.jpd_param.pmar != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.AO:
                    if (this.jpd_param.pmao != null)
                    {
                        if (onCM)
                        {
                            // The then-branch is empty, so for X750, X550, ZEUS_Z1, NX9, NX7 and
                            // NX5 the result stays false. Only other models reach the else and
                            // return true. Example: pmao set, onCM true and PJ_Type X700 gives
                            // true; the same inputs with NX5 give false.
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                            {

                            }
                            else
                            {
                                onResult = true;
                            }
                        }
                    }
                    break;
                case EnvCmdType.AY:
                    if (this.jpd_param.pmay != null)
                    {
                        if (onCM)
                        {
                            // AY, like AG, AC, AB and AM, is field plus onCM with no model test,
                            // so it can be true on the models that AO excludes.
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.AG:
                    if (this.jpd_param.pmag != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.AC:
                    if (this.jpd_param.pmac != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.AB:
                    if (this.jpd_param.pmab != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }

                    break;
                case EnvCmdType.AM:
                    if (this.jpd_param.pmam != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // The H cases mirror the A cases: field plus onCM, with a model exclusion only on
                // HO.
                case EnvCmdType.HR:
                    if (this.jpd_param.pmhr != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.HO:
                    if (this.jpd_param.pmho != null)
                    {
                        if (onCM)
                        {
                            // HO uses the same six-model exclusion as AO. It is true only when
                            // pmho is set, onCM is true and the model is not X750, X550, ZEUS_Z1,
                            // NX9, NX7 or NX5.
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                            {

                            }
                            else
                            {
                                onResult = true;
                            }
                        }
                    }
                    break;
                case EnvCmdType.HY:
                    if (this.jpd_param.pmhy != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.HG:
                    if (this.jpd_param.pmhg != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.HC:
                    if (this.jpd_param.pmhc != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;

                case EnvCmdType.HB:
                    if (this.jpd_param.pmhb != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }

                    break;
                case EnvCmdType.HM:
                    if (this.jpd_param.pmhm != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // The S cases follow the same layout: field plus onCM, with a model exclusion only
                // on SO.
                case EnvCmdType.SR:
                    if (this.jpd_param.pmsr != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.SO:
                    if (this.jpd_param.pmso != null)
                    {
                        if (onCM)
                        {
                            // SO repeats the AO exclusion list. The lists in AO, HO, SO and LO are
                            // separate copies, so editing one leaves the others unchanged.
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550|| Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                            {

                            }
                            else
                            {
                                onResult = true;
                            }
                        }
                    }
                    break;
                case EnvCmdType.SY:
                    if (this.jpd_param.pmsy != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.SG:
                    if (this.jpd_param.pmsg != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.SC:
                    if (this.jpd_param.pmsc != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.SB:
                    if (this.jpd_param.pmsb != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.SM:
                    if (this.jpd_param.pmsm != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // The L cases through LM repeat the layout once more: field plus onCM, with a
                // model exclusion only on LO.
                case EnvCmdType.LR:
                    if (this.jpd_param.pmlr != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.LO:
                    if (this.jpd_param.pmlo != null)
                    {
                        if (onCM)
                        {
                            // LO carries the fourth copy of the six-model exclusion, under the
                            // same empty-then, true-in-else shape as AO.
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                            {

                            }
                            else
                            {
                                onResult = true;
                            }
                        }
                    }
                    break;
                case EnvCmdType.LY:
                    if (this.jpd_param.pmly != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.LG:
                    if (this.jpd_param.pmlg != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.LC:
                    if (this.jpd_param.pmlc != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.LB:
                    if (this.jpd_param.pmlb != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.LM:
                    if (this.jpd_param.pmlm != null)
                    {
                        if (onCM)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // CM needs only pmcm and ignores the onCM argument, so it can be true while every
                // onCM-gated case is false.
                case EnvCmdType.CM:
                    if (this.jpd_param.pmcm != null)
                    {
                        onResult = true;
                    }
                    break;
                // LA and LP are field-only, with no model or flag test.
                case EnvCmdType.LA:
                    if (this.jpd_param.pmla != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.LP:
                    if (this.jpd_param.pmlp != null)
                    {
                        onResult = true;
                    }
                    break;



                #region 新增指令20170413
                case EnvCmdType.MA:          //2C
                    if (this.jpd_param.pmma != null)
                    {
                        // MA is limited to the same four X models as AN and returns false on NX,
                        // ZEUS_Z1 and X75 models.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.US:          //2D
                    if (this.jpd_param.pmus != null)
                    {
                        // US accepts the four X models plus NX9 only. NX7 and NX5 get false here,
                        // although DI accepts them.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.NX9)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.RP:          //2E
                    if (this.jpd_param.pmrp != null)
                    {
                        // RP is written as an exclusion: every model except ZEUS_Z1, NX9, NX7 and
                        // NX5 passes. A model such as X75 or X700 therefore returns true once pmrp
                        // is set.
                        if (Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 && Program.mainCtrl.PJ_Type != ProjectorType.NX9 && Program.mainCtrl.PJ_Type != ProjectorType.NX7 && Program.mainCtrl.PJ_Type != ProjectorType.NX5)
                        {
                            onResult = true;
                        }
                    }
                    break;
                // EN is field-only, with no model or flag test.
                case EnvCmdType.EN:
                    if (this.jpd_param.pmen != null)
                    {
                        onResult = true;
                    }
                    break;
                case EnvCmdType.DY:   //新增才Manual CMD  20170508
                    if (this.jpd_param.pmdy != null)
                    {
                        // DY uses the same four-model exclusion as RP, so it is false on ZEUS_Z1
                        // and the three NX models even when pmdy is set.
                        if (Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 && Program.mainCtrl.PJ_Type != ProjectorType.NX9 && Program.mainCtrl.PJ_Type != ProjectorType.NX7 && Program.mainCtrl.PJ_Type != ProjectorType.NX5)
                        {
                            onResult = true;
                        }
                    }
                    break;

                case EnvCmdType.ST:   //新增才Manual CMD  20170508
                    // ST is field-only, with no model or flag test.
                    if (this.jpd_param.pmst != null)
                    {
                        onResult = true;
                    }
                    break;


                case EnvCmdType.ME:           //新增才Manual CMD  20170508
                    if (this.jpd_param.pmme != null)
                    {
                        // ME, GM and LL are the complement of RP and DY: they are true only on
                        // ZEUS_Z1, NX9, NX7 and NX5. With pmme set, PJ_Type X700 returns false
                        // here, while RP with pmrp set on X700 returns true.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            onResult = true; ;                            
                        }
                    }
                    break;
                case EnvCmdType.GM:
                    if (this.jpd_param.pmgm != null)
                    {
                        // GM uses the same four-model inclusion list as ME.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.LL:
                    if (this.jpd_param.pmll != null)
                    {
                        // LL uses the same four-model inclusion list as ME, so X-series models get
                        // false.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            onResult = true;
                        }
                    }
                    break;

                case EnvCmdType.TM:           //新增才Manual CMD  20170508
                    if (this.jpd_param.pmtm != null)
                    {
                        // TM and TL admit only NX9, NX7 and NX5. ZEUS_Z1 is left out here, unlike
                        // in ME, GM and LL.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            onResult = true;
                        }
                    }
                    break;
                case EnvCmdType.TL:
                    if (this.jpd_param.pmtl != null)
                    {
                        // Same three-model NX list as TM, applied to pmtl.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            onResult = true;
                        }
                    }
                    break;


                #endregion
                // Any EnvCmdType value without its own case returns false, and jpd_param and
                // Program.mainCtrl are never read for it.
                default:
                    break;
            }
            // The only exit point. The caller gets just this boolean, with no sign of which
            // condition failed.
            return onResult;
        }
        #endregion
    }

}
