/*
 * Copies the picture settings shown in nine osdItem controls into the shared
 * Program.mainCtrl.adjParam object, turning each control's displayed text into one of the param
 * constants. getOSDVal reads the controls in turn, each through a string switch on its WindowText.
 * The exception is osdItem8, whose sliderNum becomes four ASCII hex digits. For colorTemp and
 * gamma the chosen constant also depends on Program.mainCtrl.PJ_Type, so PJ_Type must already hold
 * the connected model when this runs. Text that matches no label falls to each switch's default,
 * and every field written here is replaced on each call, with the one exception noted at the HLG
 * colour-temperature case.
 */
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static AppCtrl.AppControl;
using AppSetingInfoFile;
using Icon_Library;
using FileIO_Library;

namespace AppCtrl
{
    public partial class setTarget : Form
    {
        /// <summary>
        /// Writes nine fields of adjParam and returns nothing. It has no failure path of its own,
        /// so unrecognised text never throws and is quietly replaced by the relevant default.
        /// Because it overwrites adjParam wholesale, any value placed there earlier is lost, apart
        /// from colorTemp in the HLG case. Call it only when the controls show the state that
        /// should be kept.
        /// </summary>
        public void getOSDVal()
        {
            // A C# string switch compares with ordinal, case-sensitive equality, so "film" or
            // "Film " with a trailing space misses its case and lands in the default. A null
            // WindowText also reaches the default.
            string pictureModeText = osdItem1.WindowText;
            // Each case assigns and breaks at once. Labels that share a constant are stacked with
            // no body of their own, as at Stage, HDR and HDR10 below.
            switch (pictureModeText)
            {
                // Film through Natural map in order to param00 through param03.
                case "Film": Program.mainCtrl.adjParam.pictureMode = param00; break;
                case "Cinema": Program.mainCtrl.adjParam.pictureMode = param01; break;
                case "Animation": Program.mainCtrl.adjParam.pictureMode = param02; break;
                case "Natural": Program.mainCtrl.adjParam.pictureMode = param03; break;
                // Stage, HDR and HDR10 all store param04, so pictureMode alone cannot tell which
                // of the three labels was shown.
                case "Stage":
                case "HDR":
                case "HDR10":Program.mainCtrl.adjParam.pictureMode = param04; break;
                // "-" is a literal label of its own that maps to param05; it is not the fallback.
                case "-": Program.mainCtrl.adjParam.pictureMode = param05; break;
                case "THX": Program.mainCtrl.adjParam.pictureMode = param06; break;
                case "isf-Day": Program.mainCtrl.adjParam.pictureMode = param07; break;
                case "isf-Night": Program.mainCtrl.adjParam.pictureMode = param08; break;
                case "THX-Bright": Program.mainCtrl.adjParam.pictureMode = param09; break;
                case "THX-Dark": Program.mainCtrl.adjParam.pictureMode = param0A; break;
                case "3D": Program.mainCtrl.adjParam.pictureMode = param0B; break;
                // User1 stores param0C, the same constant the default case uses, so unknown text
                // is recorded as if User1 were selected.
                case "User1": Program.mainCtrl.adjParam.pictureMode = param0C; break;
                case "User2": Program.mainCtrl.adjParam.pictureMode = param0D; break;
                case "User3": Program.mainCtrl.adjParam.pictureMode = param0E; break;
                case "User4": Program.mainCtrl.adjParam.pictureMode = param0F; break;
                case "User5": Program.mainCtrl.adjParam.pictureMode = param10; break;
                case "User6": Program.mainCtrl.adjParam.pictureMode = param11; break;
                case "Photo": Program.mainCtrl.adjParam.pictureMode = param12; break;
                // HLG takes param14; no label in this switch produces param13.
                case "HLG": Program.mainCtrl.adjParam.pictureMode = param14; break;
                default: Program.mainCtrl.adjParam.pictureMode = param0C; break;
            }
            // The mapping from text to colorProfile is many-to-one. For example, Standard and
            // BT.709 both give param03, and four Anime spellings give param06, so the stored value
            // cannot be turned back into the label that was displayed.
            string colorProfileText = osdItem2.WindowText;
            switch (colorProfileText)
            {
                // Film1 and Film2 take param01 and param02, while Film3 sits much later at
                // param13.
                case "Off": Program.mainCtrl.adjParam.colorProfile = param00; break;
                case "Film1": Program.mainCtrl.adjParam.colorProfile = param01; break;
                case "Film2": Program.mainCtrl.adjParam.colorProfile = param02; break;
                case "Standard":
                case "BT.709": Program.mainCtrl.adjParam.colorProfile = param03; break;
                case "Cinema1":
                case "Cinema": Program.mainCtrl.adjParam.colorProfile = param04; break;
                case "Cinema2": Program.mainCtrl.adjParam.colorProfile = param05; break;
                case "Anime1":
                case "Animation":
                // "Anime." with the trailing full stop is a different string from "Anime", so both
                // labels must stay for either text to match.
                case "Anime":
                case "Anime.": Program.mainCtrl.adjParam.colorProfile = param06; break;
                case "Anime2": Program.mainCtrl.adjParam.colorProfile = param07; break;
                case "Video":
                case "Natural": Program.mainCtrl.adjParam.colorProfile = param08; break;
                // Vivid and x.v.Color share param09. The next two pairs also share one constant
                // each: AdobeRGB with HDR, and Stage with BT.2020.
                case "Vivid":
                case "x.v.Color": Program.mainCtrl.adjParam.colorProfile = param09; break;
                case "AdobeRGB":
                case "HDR": Program.mainCtrl.adjParam.colorProfile = param0A; break;
                case "Stage":
                case "BT.2020": Program.mainCtrl.adjParam.colorProfile = param0B; break;
                // The 3D labels start at param0C, continue at param14 to param16, then resume at
                // param1E to param20. Custom1 to Custom5 and Film3 fill param0E to param13 in
                // between.
                case "3D Cinema": Program.mainCtrl.adjParam.colorProfile = param0C; break;
                case "THX": Program.mainCtrl.adjParam.colorProfile = param0D; break;
                case "Custom1": Program.mainCtrl.adjParam.colorProfile = param0E; break;
                case "Custom2": Program.mainCtrl.adjParam.colorProfile = param0F; break;
                case "Custom3": Program.mainCtrl.adjParam.colorProfile = param10; break;
                case "Custom4": Program.mainCtrl.adjParam.colorProfile = param11; break;
                case "Custom5": Program.mainCtrl.adjParam.colorProfile = param12; break;
                case "Film3": Program.mainCtrl.adjParam.colorProfile = param13; break;
                case "3D Video": Program.mainCtrl.adjParam.colorProfile = param14; break;
                case "3D Anime":
                case "3D Animation": Program.mainCtrl.adjParam.colorProfile = param15; break;
                case "3D Photo": Program.mainCtrl.adjParam.colorProfile = param16; break;
                case "3D Film": Program.mainCtrl.adjParam.colorProfile = param1E; break;
                case "3D Stage": Program.mainCtrl.adjParam.colorProfile = param1F; break;
                case "3D THX": Program.mainCtrl.adjParam.colorProfile = param20; break;
                case "Reference":
                // Reference and DCI share param21. Custom6 follows at param22, the highest
                // constant this switch assigns.
                case "DCI": Program.mainCtrl.adjParam.colorProfile = param21; break;
                case "Custom6": Program.mainCtrl.adjParam.colorProfile = param22; break;
                // Unknown text stores param00, the same as Off.
                default: Program.mainCtrl.adjParam.colorProfile = param00; break;
            }
            // Each colour-temperature case chooses between two constants at the same position. It
            // uses a two-digit name such as param02 when PJ_Type equals one of the four
            // ProjectorType values tested, and otherwise a one-character-suffix name such as
            // param2. For example, 6500K stores param02 on one of those four types and param2 on
            // any other.
            string colorTempText = osdItem3.WindowText;
            switch (colorTempText)
            {
                // From 5500K to 9000K the labels step by 500K and advance one position each. So
                // 5500K is position 0 and 7000K is position 3, stored as param03 or param3.
                case "5500K":
                    // This four-way PJ_Type test is repeated in every case of this switch except
                    // HLG, and again throughout the gamma switch. A model that should get the
                    // two-digit constants has to be added to each copy, or it will silently
                    // receive the one-character ones.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param00;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0;
                    }
                    break;
                case "6000K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param01;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param1;
                    }
                    break;
                case "6500K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param02;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param2;
                    }
                    break;
                case "7000K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param03;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param3;
                    }
                    break;
                case "7500K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param04;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param4;
                    }
                    break;
                case "8000K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param05;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param5;
                    }
                    break;
                case "8500K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param06;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param6;
                    }
                    break;
                case "9000K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param07;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param7;
                    }
                    break;
                case "9300K":
                // 9300K and 9500K share position 8, so both store param08 or param8.
                case "9500K":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param08;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param8;
                    }
                    break;
                // High Bright follows the temperature series at position 9.
                case "High Bright":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param09;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param9;
                    }
                    break;
                // Custom1 to Custom3 take positions A to C, and Xenon1 to Xenon3 below continue at
                // D to F.
                case "Custom1":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0A;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramA;
                    }
                    break;
                case "Custom2":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0B;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramB;
                    }
                    break;
                case "Custom3":
                // HDR10 shares position C with Custom3.
                case "HDR10":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0C;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramC;
                    }
                    break;
                case "Xenon1":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0D;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramD;
                    }
                    break;
                case "Xenon2":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0E;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramE;
                    }
                    break;
                case "Xenon3":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0F;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramF;
                    }
                    break;
                // Unlike the other cases, this test lists only three ProjectorType values, leaving
                // out the first one the other cases check, and it has no else branch. On any other
                // type nothing is assigned, so colorTemp keeps whatever it held before this call.
                case "HLG":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        // param14 is the only constant in this switch outside the 00 to 0F
                        // positions.
                        Program.mainCtrl.adjParam.colorTemp = param14;
                    }
                    break;
                default:
                    // Unknown text falls back to position 2, the same result as 6500K.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.colorTemp = param02;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param2;
                    }
                    break;
            }
            // Gamma uses the same two-family scheme as colorTemp, again chosen by the four-way
            // PJ_Type test. Letters, named curves and numeric values are folded onto shared
            // positions.
            string gammaText = osdItem4.WindowText;
            switch (gammaText)
            {
                case "Normal":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param00;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param0;
                    }
                    break;
                // 2.2 stores exactly what Normal stores, position 0.
                case "2.2":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param00;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param0;
                    }
                    break;
                // A, Cinema1 and Bright Priority all map to position 1. The B and C groups below
                // follow the same pattern for positions 2 and 3.
                case "A":
                case "Cinema1":
                case "Bright Priority":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param01;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param1;
                    }
                    break;
                case "B":
                case "Cinema2":
                case "Cont Priority":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param02;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param2;
                    }
                    break;
                case "C":
                case "Grad Priority":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param03;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param3;
                    }
                    break;
                // Custom1 to Custom3 take positions 4 to 6, between the C group and the D group.
                case "Custom1":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param04;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param4;
                    }
                    break;
                case "Custom2":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param05;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param5;
                    }
                    break;
                case "Custom3":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param06;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param6;
                    }
                    break;
                case "D":
                // Both hybrid-log spellings share position 7 with D.
                case "HDR(Hybrid Log)":
                case "HDR(HLG)":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param07;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param7;
                    }
                    break;
                // The letter series resumes here: E with 2.4 at position 8, then F with 2.6 at
                // position 9.
                case "E":
                case "2.4":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param08;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param8;
                    }
                    break;
                case "F":
                case "2.6":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param09;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param9;
                    }
                    break;
                // Film1 to Film4 take positions A to D, and G and H then finish the letter series
                // at E and F.
                case "Film1":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param0A;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramA;
                    }
                    break;
                case "Film2":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param0B;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramB;
                    }
                    break;
                case "Film3":
                // HDR(ST.2084) and HDR(PQ) share position C with Film3.
                case "HDR(ST.2084)":
                case "HDR(PQ)":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param0C;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramC;
                    }
                    break;
                case "Film4":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param0D;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramD;
                    }
                    break;
                case "G":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param0E;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramE;
                    }
                    break;
                case "H":
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param0F;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramF;
                    }
                    break;
                // Only this case assigns param10 without consulting PJ_Type, so every model gets
                // the same constant here.
                case "THX": Program.mainCtrl.adjParam.gamma = param10; break;
                default:
                    // Unknown text falls back to position 0, matching Normal and 2.2.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        Program.mainCtrl.adjParam.gamma = param00;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param0;
                    }
                    break;
            }
            // cmdrive uses only one-character constants and ignores PJ_Type. Its four labels map
            // to param0, param3, param4 and param5, so param1 and param2 are never produced from
            // this control.
            string cmdriveText = osdItem5.WindowText;
            switch (cmdriveText)
            {
                case "Off": Program.mainCtrl.adjParam.cmdrive = param0; break;
                case "Low": Program.mainCtrl.adjParam.cmdrive = param3; break;
                case "High": Program.mainCtrl.adjParam.cmdrive = param4; break;
                case "Inverse Telecine": Program.mainCtrl.adjParam.cmdrive = param5; break;
                // Unknown text stores param0, the same as Off.
                default: Program.mainCtrl.adjParam.cmdrive = param0; break;
            }
            // Normal and Low both store param0. The other labels are not in numeric order: High
            // gives param1 and Mid gives param2.
            string lampPowerText = osdItem6.WindowText;
            switch (lampPowerText)
            {
                case "Normal":
                case "Low": Program.mainCtrl.adjParam.lampPower = param0; break;
                case "High": Program.mainCtrl.adjParam.lampPower = param1; break;
                case "Mid": Program.mainCtrl.adjParam.lampPower = param2; break;
                // Unrecognised text stores param0, matching Normal and Low.
                default: Program.mainCtrl.adjParam.lampPower = param0; break;
            }

            // The slider position is stored as text. The int is cast to short, which keeps only
            // its low 16 bits, and then formatted as uppercase hex with at least four digits. A
            // short never needs more than four hex digits, and a negative one formats as its
            // 16-bit two's-complement pattern, so the text is always exactly four characters. For
            // example, 10 gives "000A", 300 gives "012C", -1 gives "FFFF", and 40000 wraps to
            // -25536 and gives "9C40".
            int sliderValue = osdItem8.sliderNum;
            // In the format item {0, 0:X4}, the alignment of 0 adds no padding; the width comes
            // entirely from the X4 specifier.
            string apertureText = string.Format("{0, 0:X4}", ((short)sliderValue));
            // Hex digits are plain ASCII, so each character becomes one byte and the array holds
            // four bytes. For example, "000A" becomes 0x30 0x30 0x30 0x41.
            byte[] apertureBytes = Encoding.ASCII.GetBytes(apertureText);
            // GetBytes builds a new array on each call, so lensAperture receives a fresh buffer
            // rather than one shared with an earlier call's value.
            Program.mainCtrl.adjParam.lensAperture = apertureBytes;

            // osdItem7 is read after osdItem8. The two steps write different fields, so their
            // order does not change the result.
            string cineFilterText = osdItem7.WindowText;
            switch (cineFilterText)
            {
                // Only Normal and Wide are recognised; any other text stores param00, like Normal.
                case "Normal": Program.mainCtrl.adjParam.cineFilter = param00; break;
                case "Wide": Program.mainCtrl.adjParam.cineFilter = param01; break;
                default: Program.mainCtrl.adjParam.cineFilter = param00; break;
            }

            string gammaCalibText = osdItem9.WindowText;
            switch (gammaCalibText)
            {
                // Individual maps to param0 and Reflect to All to param1.
                case "Individual": Program.mainCtrl.adjParam.gammaCalibResult = param0; break;
                case "Reflect to All": Program.mainCtrl.adjParam.gammaCalibResult = param1; break;
                // Any other text stores param0, like Individual.
                default: Program.mainCtrl.adjParam.gammaCalibResult = param0; break;
            }

            // By this point all nine fields have been written, except colorTemp when the HLG case
            // assigned nothing.
            return;
        }
    }
}
