/*
 * Turns the projector adjustment values held in Program.mainCtrl.adjParam into display text for
 * nine on-screen items of this form, then copies that text into Program.mainCtrl.osdName. Each
 * value arrives as a byte array, is decoded to an ASCII string and is matched against fixed code
 * strings. Many codes give a different label depending on Program.mainCtrl.PJ_Type, and a few
 * combinations of picture mode, color profile and projector type later replace the color
 * temperature and gamma labels. Color profile "00", and "09" on most types, also open a modal
 * message box. The method sets control text and shows dialogs owned by this form, so it has to run
 * on the form's UI thread.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Timers;

namespace AppCtrl
{
    public partial class setTarget : Form
    {
        /// <summary>
        /// Runs straight through with no early return: it decodes all nine strings first, then
        /// fills osdItem1 to osdItem9 in turn, then publishes the final texts. The temperature and
        /// gamma overrides come after their switches, so they win over whatever the switch chose. A
        /// null array and an unknown code end up the same way: the string is empty or unmatched,
        /// and the switch falls to its default.
        /// </summary>
        public void setOSDVal()
        {
            // A null array is treated as "no value". It becomes an empty string, which matches no
            // case below, so the item shows its default label.
            if (Program.mainCtrl.adjParam.pictureMode != null)
            {
                // ASCII decoding maps each byte to one char, and bytes above 0x7F become '?'. The
                // switches below match exactly and are case-sensitive, so "0a" or " 0A" falls to
                // the default just like garbage would. The str_ variables are form fields, not
                // locals, so the decoded strings stay on the form after this call.
                str_pm = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.pictureMode);               
            }
            else
            {
                str_pm = "";
            }
            if (Program.mainCtrl.adjParam.colorProfile != null)
            {
                str_cp = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);               
            }
            else
            {
                str_cp = "";
            }
            if (Program.mainCtrl.adjParam.colorTemp!= null)
            {
                str_ct = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorTemp);                               
            }
            else
            {
                str_ct = "";
            }
            if (Program.mainCtrl.adjParam.gamma != null)
            {
                str_gm = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gamma);                
            }
            else
            {
                str_gm = "";
            }
            // The cmdrive string is only used when the source and low-latency checks further down
            // allow it; otherwise osdItem5 is forced to "Off" whatever this decodes to.
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                str_cmd = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);                
            }
            else
            {
                str_cmd = "";
            }
            // This string is parsed as a hex number below rather than matched against labels.
            if (Program.mainCtrl.adjParam.lensAperture != null)
            {
                str_la = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);                
            }
            else
            {
                str_la = "";
            }
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                str_lp = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);                
            }
            else
            {
                str_lp = "";
            }
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cf = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);                               
            }
            else
            {
                str_cf = "";
            }
            // Like the others, a missing calibration result leaves an empty string, which shows
            // "-" in osdItem9.
            if (Program.mainCtrl.adjParam.gammaCalibResult != null)
            {
                str_gdt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gammaCalibResult);
            }
            else
            {
                str_gdt = "";
            }

            // Picture mode accepts only the two-character uppercase form. Unlike color temperature
            // and gamma, a single digit such as "4" is not accepted and shows "-". Unlisted codes
            // such as "13" also show "-", and so do several listed ones.
            switch (str_pm)
            {
                case "00" : osdItem1.WindowText = "Film"; break; //Film
                case "01" : osdItem1.WindowText = "Cinema"; break; //Cinema
                case "02" : osdItem1.WindowText = "Animation"; break; //Animation
                case "03" : osdItem1.WindowText = "Natural"; break; //Natural
                case "04" :  //HDR
                    // Example: with code "04" and PJ_Type NX7, the first test fails and the second
                    // matches, so the item reads "HDR10". ZEUS_Z1 reads "HDR", and any other type
                    // reads "Stage".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem1.WindowText = "HDR";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem1.WindowText = "HDR10";
                    else
                        osdItem1.WindowText = "Stage";
                    break; 
                case "05" : osdItem1.WindowText = "-"; break; //Dynamic CT
                case "06" : osdItem1.WindowText = "THX"; break;
                case "07" : osdItem1.WindowText = "-"; break; //Dynamic CT Off
                case "08" : osdItem1.WindowText = "-"; break; //Dynamic Iris Off
                case "09" : osdItem1.WindowText = "-"; break; //Dynamic Iris Eco
                case "0A" : osdItem1.WindowText = "-"; break; //Dynamic Iris Full
                case "0B" : //3D
                    // For "0B", only X75 shows "3D". Every other branch writes "-", so all
                    // remaining types, listed or not, show "-".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem1.WindowText = "3D";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                        osdItem1.WindowText = "-";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem1.WindowText = "-";
                    else
                        osdItem1.WindowText = "-";
                    break; 
                case "0C" : osdItem1.WindowText = "User1"; break; //User1
                case "0D" : osdItem1.WindowText = "User2"; break; //User2
                case "0E" : osdItem1.WindowText = "User3"; break; //User3
                case "0F" : osdItem1.WindowText = "User4"; break; //User4
                case "10" : osdItem1.WindowText = "User5"; break; //User5
                case "11" : osdItem1.WindowText = "User6"; break; //User6
                case "12" : osdItem1.WindowText = "Photo"; break; //Photo
                // "13" is skipped between "12" and "14", so it reaches the default.
                case "14" : osdItem1.WindowText = "HLG"; break;
                default : osdItem1.WindowText = "-"; break; //Unknown
            }
            
            // Asks the control to repaint so the new WindowText is drawn. Each item is invalidated
            // right after its own text is set.
            osdItem1.Invalidate();

            // Color profile codes are two-character uppercase hex only. Besides choosing a label,
            // two of them ("00" and "09") raise a dialog, and some of them feed the temperature
            // and gamma overrides further down.
            switch (str_cp)
            {
                case "00" : 
                    osdItem2.WindowText = "Off"; //Colorprofile Off
                    // The box is modal and blocks until OK is pressed. While it is up, osdItem1
                    // and osdItem2 already show new text, but osdItem3 to osdItem9 and osdName
                    // still hold the values from the previous call. The message and title are
                    // looked up by key through Program.mainCtrl.rm.
                    System.Windows.Forms.MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_6"), Program.mainCtrl.rm.GetString("str_title_message2"), System.Windows.Forms.MessageBoxButtons.OK);
                    break; 
                case "01" : osdItem2.WindowText = "Film1"; break; //Film1
                case "02" : osdItem2.WindowText = "Film2"; break; //Film2
                case "03" :
                    // "03" reads "BT.709" for ZEUS_Z1 and the NX types, and "Standard" for every
                    // other type.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem2.WindowText = "BT.709";
                    else
                        osdItem2.WindowText = "Standard";
                    break; //Standard
                case "04" :
                    // For "04", X500, X550, ZEUS_Z1 and the NX types read "Cinema". X75, X700,
                    // X750 and any unlisted type read "Cinema1".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                        osdItem2.WindowText = "Cinema1";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem2.WindowText = "Cinema";
                    else
                        osdItem2.WindowText = "Cinema1";
                    break; //Cinema1
                case "05" : osdItem2.WindowText = "Cinema2"; break; //Cinema2
                case "06" : 
                    // For "06" there are three spellings: "Anime1" for X75, X700, X750 and
                    // unlisted types; "Animation" for X500 and X550; and "Anime." for ZEUS_Z1 and
                    // the NX types.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                        osdItem2.WindowText = "Anime1";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem2.WindowText = "Animation";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem2.WindowText = "Anime.";
                    else
                        osdItem2.WindowText = "Anime1";
                    break; //Animation1
                case "07" : osdItem2.WindowText = "Anime2"; break; //Animation2
                case "08" : 
                    // For "08", only X500 and X550 read "Natural"; every other type, including
                    // unlisted ones, reads "Video".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem2.WindowText = "Video";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem2.WindowText = "Natural";
                    else
                        osdItem2.WindowText = "Video";
                    break; //Video
                case "09" : 
                    // For "09", only X75 shows "Vivid" with no dialog. All other types show
                    // "x.v.Color" and raise the str_error_12 message. On X700, X500, X750 and X550
                    // this code also forces temperature to 6500K and gamma to Normal further down.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    {
                        osdItem2.WindowText = "Vivid";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        osdItem2.WindowText = "x.v.Color";
                        System.Windows.Forms.MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_12"), Program.mainCtrl.rm.GetString("str_title_message2"), System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        osdItem2.WindowText = "x.v.Color";
                        System.Windows.Forms.MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_12"), Program.mainCtrl.rm.GetString("str_title_message2"), System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    break; //XV Color
                case "0A" : 
                    // For "0A", ZEUS_Z1 and the NX types read "HDR"; all others read "AdobeRGB".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem2.WindowText = "HDR";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem2.WindowText = "HDR";
                    else
                        osdItem2.WindowText = "AdobeRGB";
                    break; //Adobe RGB
                case "0B" : 
                    // For "0B", ZEUS_Z1, NX9 and NX7 read "BT.2020". NX5 is not in either test, so
                    // it reaches the last branch and reads "Stage", as unlisted types do.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem2.WindowText = "BT.2020";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                        osdItem2.WindowText = "BT.2020";
                    else
                        osdItem2.WindowText = "Stage";
                    break; //For HDR
                case "0C": osdItem2.WindowText = "3D Cinema"; break; //Cinema for 3D
                case "0D" : osdItem2.WindowText = "THX"; break;
                // Codes "0E" to "12" (Custom1 to Custom5) also trigger the X75-only 6500K and
                // Normal overrides for temperature and gamma.
                case "0E" : osdItem2.WindowText = "Custom1"; break; //Free
                case "0F" : osdItem2.WindowText = "Custom2"; break; //Free
                case "10" : osdItem2.WindowText = "Custom3"; break; //Free
                case "11" : osdItem2.WindowText = "Custom4"; break; //Free
                case "12" : osdItem2.WindowText = "Custom5"; break; //Free
                case "13" : osdItem2.WindowText = "Film3"; break;
                case "14":
                    osdItem2.WindowText = "3D Video";
                    break;
                case "15" : 
                    // This first assignment is always replaced by the branches that follow: X75
                    // keeps "3D Anime", and every other type gets "3D Animation".
                    osdItem2.WindowText = "3D Anime";
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem2.WindowText = "3D Anime";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem2.WindowText = "3D Animation";
                    else
                        osdItem2.WindowText = "3D Animation";
                    break;
                case "16": osdItem2.WindowText = "3D Photo"; break;
                // The codes jump from "16" to "1E", so "17" through "1D" show "-".
                case "1E": osdItem2.WindowText = "3D Film"; break; //For 3D
                case "1F": osdItem2.WindowText = "3D Stage"; break; //For 3D
                case "20":  
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                        osdItem2.WindowText = "3D THX";
                    else
                        osdItem2.WindowText = "3D THX";
                    break; //For 3D,
                case "21" : 
                    // For "21", ZEUS_Z1 and the NX types read "DCI"; all others read "Reference".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem2.WindowText = "DCI";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem2.WindowText = "DCI";
                    else
                        osdItem2.WindowText = "Reference";
                    break;
                case "22" : osdItem2.WindowText = "Custom6"; break;
                default : osdItem2.WindowText = "-"; break;
            }           

            osdItem2.Invalidate();

            // Color temperature accepts both the one-digit and the two-digit form of 0 to F, so
            // "7" and "07" both give "9000K". Above F, only "14" is recognized. An empty string
            // still shows "-" through the default.
            switch (str_ct)
            {
                case "0":
                case "00": osdItem3.WindowText = "5500K"; break;
                case "1":
                case "01": osdItem3.WindowText = "6000K"; break;
                case "2":
                case "02": osdItem3.WindowText = "6500K"; break;
                case "3":
                case "03": osdItem3.WindowText = "7000K"; break;
                case "4":
                case "04": osdItem3.WindowText = "7500K"; break;
                case "5":
                case "05": osdItem3.WindowText = "8000K"; break;
                case "6":
                case "06": osdItem3.WindowText = "8500K"; break;
                case "7":
                case "07": osdItem3.WindowText = "9000K"; break;
                case "8":
                case "08":
                    // For "08", X750, X550, ZEUS_Z1 and the NX types read "9300K"; X75, X700, X500
                    // and unlisted types read "9500K".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem3.WindowText = "9300K";
                    else
                        osdItem3.WindowText = "9500K";
                    break;
                case "9":
                case "09": osdItem3.WindowText = "High Bright"; break;
                case "A":
                case "0A": osdItem3.WindowText = "Custom1"; break;
                case "B":
                case "0B": osdItem3.WindowText = "Custom2"; break;
                case "C":
                case "0C":
                    // For "0C", ZEUS_Z1 reads "HDR", the NX types read "HDR10", and others read
                    // "Custom3".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem3.WindowText = "HDR";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem3.WindowText = "HDR10";
                    else
                        osdItem3.WindowText = "Custom3";
                    break;
                case "D":
                case "0D": osdItem3.WindowText = "Xenon1"; break;
                case "E":
                case "0E": osdItem3.WindowText = "Xenon2"; break;
                case "F":
                case "0F": osdItem3.WindowText = "Xenon3"; break;
                case "14": osdItem3.WindowText = "HLG"; break;
                default : osdItem3.WindowText = "-"; break;
            }

            // These overrides run after the switch and replace its result. Picture mode "06"
            // forces 6500K on every type. Otherwise, on X75 only, color profiles "0E" to "12" do
            // the same. Example: X75 with profile "10" and temperature "03" displays 6500K, not
            // 7000K.
            if (str_pm == "06")
            {
                osdItem3.WindowText = "6500K";
            }
            else
            {
                // The single | is the non-short-circuit boolean OR. All five string comparisons
                // run, and the result is the same as with ||.
                if ((str_cp == "0E" | str_cp == "0F" | str_cp == "10" | str_cp == "11" | str_cp == "12")&& Program.mainCtrl.PJ_Type==AppControl.ProjectorType.X75)
                {
                    osdItem3.WindowText = "6500K";
                }
            }

            // This check runs whether or not the picture-mode override above applied. If both
            // apply, both write the same 6500K, so the outcome does not depend on their order.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
            {
                if(str_cp=="09")
                {
                    osdItem3.WindowText = "6500K";
                }
            }

            osdItem3.Invalidate();
            
            // Gamma uses the same one- or two-digit matching as color temperature. "10" is the
            // only code above F, and it has no one-digit form.
            switch(str_gm)
            {
                case "0":
                case "00" : 
                    // "00" reads "2.2" for ZEUS_Z1 and the NX types, and "Normal" for all others.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem4.WindowText = "2.2";
                    else
                        osdItem4.WindowText = "Normal";
                    break; 
                case "1":
                case "01" :
                    // Codes "01" to "03" sort types into naming schemes: X75, X750 and X550 use
                    // letters, X700, X500 and unlisted types use the Priority names, and ZEUS_Z1
                    // and the NX types use Cinema1 and Cinema2.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "A";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                        osdItem4.WindowText = "Bright Priority";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem4.WindowText = "A";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem4.WindowText = "Cinema1";
                    else
                        osdItem4.WindowText = "Bright Priority";
                    break; 
                case "2":
                case "02" :
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "B";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                        osdItem4.WindowText = "Cont Priority";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem4.WindowText = "B";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem4.WindowText = "Cinema2";
                    else
                        osdItem4.WindowText = "Cont Priority";
                    break; 
                case "3":
                case "03" :
                    // For "03", ZEUS_Z1 joins the letter group and reads "C". The NX types have no
                    // branch of their own here, so they fall to "Grad Priority".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "C";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                        osdItem4.WindowText = "Grad Priority";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem4.WindowText = "C";
                    else
                        osdItem4.WindowText = "Grad Priority";
                    break; 
                case "4":
                case "04" :
                    osdItem4.WindowText = "Custom1";
                    break; //Custom1
                case "5":
                case "05" :
                    osdItem4.WindowText = "Custom2";
                    break; //Custom2
                case "6":
                case "06" :
                    osdItem4.WindowText = "Custom3";
                    break; //Custom3
                case "7":
                case "07" : //Gamma D
                    // For "07", the letter types read "D" and X700 and X500 read "-". ZEUS_Z1 and
                    // the NX types get differently worded HDR labels, and unlisted types read "-".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem4.WindowText = "D";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                        osdItem4.WindowText = "-";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem4.WindowText = "HDR(Hybrid Log)";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem4.WindowText = "HDR(HLG)";
                    else
                        osdItem4.WindowText = "-";
                    break; 
                case "8":
                case "08" :
                    // "08" and "09" give letters only on X75 and numeric gamma values only on
                    // ZEUS_Z1 and the NX types. Every other type reads "-".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "E";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem4.WindowText = "-";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem4.WindowText = "2.4";
                    else
                        osdItem4.WindowText = "-";
                    break;
                case "9":
                case "09" :
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "F";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem4.WindowText = "-";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem4.WindowText = "2.6";
                    else
                        osdItem4.WindowText = "-";
                    break;
                case "A":
                case "0A" :
                    osdItem4.WindowText = "Film1";
                    break; //Film1
                case "B":
                case "0B" :
                    osdItem4.WindowText = "Film2";
                    break; //Film2
                case "C":
                case "0C" :
                    // For "0C", X75 reads "Film3", ZEUS_Z1 and the NX types get their HDR labels,
                    // and everything else reads "-".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "Film3";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        osdItem4.WindowText = "-";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem4.WindowText = "HDR(ST.2084)";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem4.WindowText = "HDR(PQ)";
                    else
                        osdItem4.WindowText = "-";
                    break; //Film3
                case "D":
                case "0D" :
                    // For "0D" to "0F", only X75 gets a label ("Film4", "G", "H"); every other
                    // type reaches a branch that writes "-".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "Film4";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem4.WindowText = "-";
                    else
                        osdItem4.WindowText = "-";
                    break; //Film4,
                case "E":
                case "0E" :
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "G";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem4.WindowText = "-";
                    else
                        osdItem4.WindowText = "-";
                    break;
                case "F":
                case "0F" :
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem4.WindowText = "H";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        osdItem4.WindowText = "-";
                    else
                        osdItem4.WindowText = "-";
                    break;
                case "10":
                    // "10" is labelled only on NX9; even the other NX types show "-".
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9)
                        osdItem4.WindowText = "THX";
                    else
                        osdItem4.WindowText = "-";
                    break;
                default : osdItem4.WindowText = "-"; break;
            }

            // Mirrors the temperature overrides with "Normal": picture mode "06" on any type, or
            // X75 with color profile "0E" to "12". The switch result above is discarded in those
            // cases.
            if (str_pm == "06")
            {
                osdItem4.WindowText = "Normal";
            }
            else
            {
                if ((str_cp == "0E" | str_cp == "0F" | str_cp == "10" | str_cp == "11" | str_cp == "12") && Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                {
                    osdItem4.WindowText = "Normal";
                }
            }

            // As with temperature, color profile "09" on X700, X500, X750 or X550 forces "Normal",
            // independently of the check above.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
            {
                if (str_cp == "09")
                {
                    osdItem4.WindowText = "Normal";
                }
            }

            osdItem4.Invalidate();

            // Decides whether the cmdrive code is shown or forced to "Off". It starts false and is
            // raised only for non-3D sources.
            bool bCMD;

            bCMD = false;

            // True for any source type except _3D24Hz and _3D60Hz. With either 3D source, cmdrive
            // always shows "Off".
            if (!((Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz) | (Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)))
            {
                bCMD = true;
            }
            // On ZEUS_Z1 and the NX types, low latency decoding to exactly "1" also forces "Off".
            // A null lowLatency or any other value leaves bCMD as it was.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                if (Program.mainCtrl.adjParam.lowLatency != null)
                {
                    if (System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency) == "1")
                    {
                        bCMD = false;
                    }
                }
            }
            // Example: a non-3D source on NX5 with lowLatency "1" and cmdrive "4" shows "Off", not
            // "High". With lowLatency "0", the same input shows "High".
            if (bCMD)
            {
                // Only single-digit codes are matched here, so "03" would show "-". Codes "1" and
                // "2" also show "-".
                switch (str_cmd)
                {
                    case "0": osdItem5.WindowText = "Off"; break; //CMDrive Off
                    case "1": osdItem5.WindowText = "-"; break; //CMDrive 60Hz
                    case "2": osdItem5.WindowText = "-"; break; //CMDrive 120Hz
                    case "3": osdItem5.WindowText = "Low"; break; //CMDrive 240Hz
                    case "4": osdItem5.WindowText = "High"; break;  //CMDrive 480Hz          
                    case "5": osdItem5.WindowText = "Inverse Telecine"; break; //CMDrive IT
                    default: osdItem5.WindowText = "-"; break;
                }
            }
            else
            {
                osdItem5.WindowText = "Off";
            }

            osdItem5.Invalidate();

            // Lamp power is the one item whose default is "Normal" rather than "-". A null or
            // unknown code, including an empty string, displays "Normal". Code "0" reads "Normal"
            // only on X75 and "Low" on every other type.
            switch( str_lp )
            {
                case "0" : 
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        osdItem6.WindowText = "Normal";
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        osdItem6.WindowText = "Low";
                    else
                        osdItem6.WindowText = "Low";
                    break;
                case "1" : osdItem6.WindowText = "High"; break; //Lamp High
                case "2" : osdItem6.WindowText = "Mid"; break; //Lamp Mid
                default : osdItem6.WindowText = "Normal"; break; //Lamp Normal  
            }

            osdItem6.Invalidate();

            short _la;

            // Parses the aperture as hex without a "0x" prefix. Leading and trailing white space
            // is allowed. Example: "1A" gives 26. Four hex digits from "8000" to "FFFF" fit short
            // as two's-complement negatives, so "FFFF" gives -1. More than four significant digits
            // overflow, and the parse fails.
            bool x = short.TryParse(str_la, System.Globalization.NumberStyles.HexNumber, null, out _la);

            if (x)
            {
                // The parsed value goes to the slider unchanged; no range check is made here.
                osdItem8.sliderNum = (int)_la;
            }
            else
            {
                // An empty string (from a null array) or any unparsable text shows as 0, so 0
                // cannot be told apart from a missing value.
                osdItem8.sliderNum = 0;
            }

            osdItem8.Invalidate();

            // Cine filter matches two-character codes only; anything else, including empty, shows
            // "-".
            switch (str_cf)
            {
                case "00" : osdItem7.WindowText = "Normal"; break; //Normal
                case "01" : osdItem7.WindowText = "Wide"; break; //Wide
                default :  osdItem7.WindowText = "-"; break; //Unknown
            }
            
            osdItem7.Invalidate();

            // The gamma calibration result matches single-digit codes only, so "00" or "01" would
            // show "-".
            switch (str_gdt)
            {
                case "0": osdItem9.WindowText = "Individual"; break;
                case "1": osdItem9.WindowText = "Reflect to All";  break;
                default: osdItem9.WindowText = "-"; break;
            }

            osdItem9.Invalidate();
            
            // Copied from the controls after every override, so osdName matches exactly what is on
            // screen, including "-" for unknown codes. lensAperture is stored as the slider number
            // rather than text.
            Program.mainCtrl.osdName.pictureMode = osdItem1.WindowText;
            Program.mainCtrl.osdName.colorProfile = osdItem2.WindowText;
            Program.mainCtrl.osdName.colorTemp = osdItem3.WindowText;
            Program.mainCtrl.osdName.gamma = osdItem4.WindowText;
            Program.mainCtrl.osdName.cmdrive = osdItem5.WindowText;
            Program.mainCtrl.osdName.lampPower = osdItem6.WindowText;
            Program.mainCtrl.osdName.cineFilter = osdItem7.WindowText;
            Program.mainCtrl.osdName.lensAperture = osdItem8.sliderNum;
            Program.mainCtrl.osdName.gammaCalibResult = osdItem9.WindowText;
        }

        
    }
}
