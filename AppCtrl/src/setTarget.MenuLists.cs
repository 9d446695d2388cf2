/*
 * Fills the menuList control with option labels for the setting chosen by item_index, using the
 * projector model in Program.mainCtrl.PJ_Type and, for some settings, the source type and the
 * codes held in str_pm and str_cp. setMenulistVal always empties the list first and then adds one
 * array of labels with Items.AddRange, so the list only ever holds the options for the current
 * combination. Setting 2 switches on the str_pm string directly. Settings 3 and 4 first turn
 * str_pm into a small ordinal through a dictionary and switch on that. Settings 5, 7 and 9 are
 * fixed lists. A single "-" entry stands for a combination that has no options, while setting 8
 * and any index without a case leave the list empty.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;

#pragma warning disable 162 

namespace AppCtrl
{
    public partial class setTarget : Form
    {

        /// <summary>
        /// Rebuilds menuList from scratch for the setting numbered by item_index. It reads
        /// item_index, str_pm, str_cp, Program.mainCtrl.PJ_Type and Program.mainCtrl.source_type,
        /// but it changes none of them; its only effect is on menuList.Items, so those fields must
        /// hold their current values before it is called. Labels are added in the order written, so
        /// each label's position in menuList follows its array order. Reordering or inserting an
        /// entry shifts every later position for that model.
        /// </summary>
        void setMenulistVal()
        {
            // Clearing first stops labels from an earlier call from piling up, since AddRange
            // appends. It also means that any path adding nothing (setting 8, an unmatched index,
            // or a branch with no else) leaves an empty list rather than a stale one.
            menuList.Items.Clear();
            // item_index is read once into a local, so the whole rebuild decides on a single
            // value.
            int index = item_index;

            // Handled settings are 1 through 9. Any other value matches no case, and because there
            // is no default, the cleared list stays empty.
            switch (index){
                // Setting 1 depends only on the projector model. Each model has its own label set
                // and length: X500 gets eight entries, for example, while NX9 gets twelve. A model
                // not named in the chain falls to the last else and gets the single placeholder
                // "-".
                case 1:
                    // Each test is a plain equality on PJ_Type, so a model matches at most one
                    // branch and the order of the checks does not change the result.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        menuList.Items.AddRange(new object[] { "Film", "Cinema", "Animation", "Natural", "Stage", "3D", "THX", "User1", "User2", "User3", "User4", "User5" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                        menuList.Items.AddRange(new object[] { "Cinema", "Animation", "Natural", "Stage", "User1", "User2", "User3", "User4" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                        menuList.Items.AddRange(new object[] { "Film", "Cinema", "Animation", "Natural", "Photo", "Stage", "THX", "User1", "User2", "User3", "User4" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        menuList.Items.AddRange(new object[] { "Cinema", "Animation", "Natural", "User1", "User2", "User3", "User4", "User5", "User6" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                        menuList.Items.AddRange(new object[] { "Film", "Cinema", "Animation", "Natural", "THX", "User1", "User2", "User3", "User4", "User5", "User6"});
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        menuList.Items.AddRange(new object[] { "Natural", "Cinema", "HDR", "Film", "THX", "User1", "User2", "User3", "User4", "User5", "User6" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9)
                        menuList.Items.AddRange(new object[] { "Natural", "Cinema", "HDR10", "HLG", "Film", "THX", "User1", "User2", "User3", "User4", "User5", "User6" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                        menuList.Items.AddRange(new object[] { "Natural", "Cinema", "HDR10", "HLG", "Film", "User1", "User2", "User3", "User4", "User5", "User6" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        menuList.Items.AddRange(new object[] { "Natural", "Cinema", "HDR10", "HLG", "User1", "User2", "User3", "User4", "User5", "User6" });
                    else
                        menuList.Items.AddRange(new object[] { "-" });
                    break;
                // Setting 2 depends first on the str_pm code and then on the model. The code is
                // matched as an exact two-character string such as "00" or "0B", so letter case
                // and the leading zero matter: "0b" or "B" falls to default.
                case 2:
                    // A null str_pm matches none of the string cases and reaches default, which
                    // adds "-"; a C# switch on a null string does not throw.
                    switch (str_pm)
                    {
                        // For code "00", X75 gets three Film entries. X700 and X750 get one or
                        // three entries depending on whether the source is 3D. ZEUS_Z1, NX9 and
                        // NX7 get two. X500, X550, NX5 and unknown models get "-".
                        case "00":
                            // Apart from code "12", which tests the source type for every model,
                            // the X75 lists in setting 2 never consult source_type, so they are
                            // the same for 2D and 3D sources.
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "Film1", "Film2", "Film3" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                // The 3D test accepts only the two SourceType values _3D24Hz and
                                // _3D60Hz; every other source type takes the 2D list. For example,
                                // X700 with a _3D60Hz source gets just "3D Film", so the list has
                                // one entry instead of three.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "3D Film" });
                                else
                                    menuList.Items.AddRange(new object[] { "Film1", "Film2", "Film3" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                menuList.Items.AddRange(new object[] { "Film1", "Film2" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;
                        // For code "01", the X-series models other than X75 swap their 2D labels
                        // for "3D Cinema" on 3D sources and keep "Standard" in both cases. ZEUS_Z1
                        // and the NX models ignore the source type and use fixed lists.
                        case "01":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "Cinema1", "Cinema2", "Standard" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                // X700 and X750 put "Standard" first in both branches, while X75's
                                // list above has "Standard" last. The position of "Standard" in
                                // the list therefore differs by model.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Cinema" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Cinema1", "Cinema2" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                // X500 and X550 share one branch, so they always get identical
                                // two-entry lists here, e.g. "Standard", "Cinema" for a 2D source.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Cinema" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Cinema" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "Cinema", "DCI", "HDR" });

                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "DCI", "Video", "Cinema", "HDR" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                menuList.Items.AddRange(new object[] { "BT.709", "DCI", "Video", "Cinema", "HDR" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;
                        // Code "02" follows the same pattern as "01". The branch for ZEUS_Z1 and
                        // the NX models adds "-" exactly as the final else does, so those models
                        // show the placeholder for this code.
                        case "02":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "Anime1", "Anime2", "Standard" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Animation" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Anime1", "Anime2" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                // X500 and X550 use the single label "Animation" where X700 and
                                // X750 use "Anime1" and "Anime2". Their 2D lists therefore have
                                // two entries against three.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Animation" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Animation" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                menuList.Items.AddRange(new object[] { "-" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;

                        // Code "03" gives each X-series model its own branch because their 2D
                        // lists differ, while X700, X500, X750 and X550 share the same 3D pair
                        // "Standard", "3D Video".
                        case "03":
                            // X75 gets four entries, including "AdobeRGB", with "Standard" last,
                            // and its list does not depend on the source.
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "Video", "Vivid", "AdobeRGB", "Standard" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                            {
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Video" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Video" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                            {
                                // X500 shows "Natural" in 2D where X700 shows "Video"; the 3D pair
                                // is the same for both.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Video" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Natural" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                // X750 is the only model with a third 2D entry here, "Reference",
                                // so its 2D list has three items where the other X models have
                                // two.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Video" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Video", "Reference" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                // X550 lists "Video" before "Standard" in 2D but puts "Standard"
                                // first in 3D, so the same label sits at a different position
                                // depending on the source.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Video" });
                                else
                                    menuList.Items.AddRange(new object[] { "Video", "Standard" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "DCI", "Anime.", "HDR" });
                                 
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "DCI", "Video", "Anime.", "HDR" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                menuList.Items.AddRange(new object[] { "BT.709", "DCI", "Video", "HDR" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            
                            break;

                        // For code "04", X700 and X500 are grouped, unlike in "01" to "03", and
                        // X750 and X550 explicitly get "-". ZEUS_Z1 starts with "HDR", while the
                        // NX models end with it.
                        case "04":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "Stage", "Standard" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                            {
                                // X700 and X500 get identical lists for this code, with "Stage"
                                // replaced by "3D Stage" for 3D sources.
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "Standard", "3D Stage" });
                                else
                                    menuList.Items.AddRange(new object[] { "Standard", "Stage" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                                menuList.Items.AddRange(new object[] { "-" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                menuList.Items.AddRange(new object[] { "HDR", "BT.2020", "BT.709", "DCI" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "DCI", "HDR" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                menuList.Items.AddRange(new object[] { "BT.709", "DCI", "HDR" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;

                        // For code "06", X75, ZEUS_Z1 and NX9 get a single fixed "THX" entry. Only
                        // X700 and X750 vary it by source, using "3D THX" for 3D. NX7, NX5 and
                        // unknown models get "-".
                        case "06":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "THX" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                    menuList.Items.AddRange(new object[] { "3D THX" });
                                else
                                    menuList.Items.AddRange(new object[] { "THX" });
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                menuList.Items.AddRange(new object[] { "THX" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9)
                                menuList.Items.AddRange(new object[] { "THX" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                menuList.Items.AddRange(new object[] { "-" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;
                        // Code "0B" has entries only for X75; every other model gets "-".
                        case "0B":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "3D Cinema", "3D Video", "3D Anime" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;
                        // Codes "0C" through "11" share one body, so these six codes produce
                        // identical lists for a given model. Adding another code to this group
                        // only needs another case label.
                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            // These are the longest lists in setting 2, and none depends on the
                            // source type. Each ends in numbered Custom entries: five for X75,
                            // X700 and X500, and six for X750, X550, ZEUS_Z1 and the NX models.
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                menuList.Items.AddRange(new object[] { "Standard", "AdobeRGB", "Video", "Vivid", "Stage", "Anime1", "Anime2", "Cinema1", "Cinema2", "3D Cinema", "3D Video", "3D Anime", "Custom1", "Custom2", "Custom3", "Custom4", "Custom5" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                                menuList.Items.AddRange(new object[] { "Standard", "Cinema1", "Cinema2", "Anime1", "Anime2", "Video", "AdobeRGB", "Stage", "3D Cinema", "3D Video", "3D Animation", "3D Stage","3D Photo","Custom1", "Custom2", "Custom3", "Custom4", "Custom5" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                                menuList.Items.AddRange(new object[] { "Standard", "Cinema", "Animation", "Natural", "Stage", "3D Cinema", "3D Video", "3D Animation", "3D Stage","Custom1", "Custom2", "Custom3", "Custom4", "Custom5" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                                menuList.Items.AddRange(new object[] { "Standard", "Cinema1", "Cinema2", "Anime1", "Anime2", "Video", "Reference", "3D Cinema", "3D Video", "3D Animation","Custom1", "Custom2", "Custom3", "Custom4", "Custom5", "Custom6" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                                menuList.Items.AddRange(new object[] { "Standard", "Cinema", "Animation", "Video", "3D Cinema", "3D Video", "3D Animation","Custom1", "Custom2", "Custom3", "Custom4", "Custom5", "Custom6" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "DCI", "Anime.", "Cinema", "HDR", "Off", "Custom1", "Custom2", "Custom3", "Custom4", "Custom5", "Custom6" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "DCI", "Video", "Anime.", "Cinema", "HDR", "Off", "Custom1", "Custom2", "Custom3", "Custom4", "Custom5", "Custom6" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                menuList.Items.AddRange(new object[] { "BT.709", "DCI", "Video", "Cinema", "HDR", "Off", "Custom1", "Custom2", "Custom3", "Custom4", "Custom5", "Custom6" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;
                        // Code "12" is the only code in setting 2 that does not test the model.
                        // Every model, including unknown types, reaches the source test and gets a
                        // two-entry list.
                        case "12":
                            if (Program.mainCtrl.source_type == AppControl.SourceType._3D24Hz || Program.mainCtrl.source_type == AppControl.SourceType._3D60Hz)
                                menuList.Items.AddRange(new object[] { "Standard", "3D Photo" });
                            else
                                menuList.Items.AddRange(new object[] { "Standard", "adobeRGB" });
                            break;
                        // Code "14" has entries only for NX9, NX7 and NX5. NX5 lacks "BT.2020", so
                        // it gets three entries instead of four.
                        case "14":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                menuList.Items.AddRange(new object[] { "BT.709", "BT.2020", "DCI", "HDR" });
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                menuList.Items.AddRange(new object[] { "BT.709", "DCI", "HDR" });
                            else
                                menuList.Items.AddRange(new object[] { "-" });
                            break;
                        // Any other str_pm value ends here with the placeholder. This includes
                        // null, an empty string and codes such as "05" that have no case.
                        default:
                            menuList.Items.AddRange(new object[] { "-" });
                            break;
                    }
                    // This break leaves setting 2; the inner breaks only leave the switch on
                    // str_pm.
                    break;

                // Setting 3 does not switch on the string. It maps str_pm to a position through
                // dicCP and switches on that position.
                case 3:
                    // The values are sequential positions, not the keys read as numbers. "06" maps
                    // to 5 and "0B" to 6 because "05" and "07" to "0A" are absent, and "14" maps
                    // to 14 because "13" is absent. The map is rebuilt on every pass through this
                    // case, and its default comparer is case-sensitive.
                    var dicCP = new Dictionary<string, int>
                        {
                            { "00", 0 },
                            { "01", 1 },
                            { "02", 2 },
                            { "03", 3 },
                            { "04", 4 },
                            { "06", 5 },
                            { "0B", 6 },
                            { "0C", 7 },
                            { "0D", 8 },
                            { "0E", 9 },
                            { "0F", 10 },
                            { "10", 11 },
                            { "11", 12 },
                            { "12", 13 },
                            { "14", 14 }
                        };
                    int val;
                    // The null test comes first because Dictionary.TryGetValue throws
                    // ArgumentNullException for a null key. A null or unknown code skips the
                    // switch and gets "-" from the else below.
                    if (str_pm != null && dicCP.TryGetValue(str_pm, out val))
                    {
                        // Every value dicCP can yield, 0 to 14, has a case below, and each case
                        // ends in an else. Any code that passes the lookup therefore adds at least
                        // one entry. A new dicCP value without a matching case would leave the
                        // list empty.
                        switch (val)
                        {
                            // Position 0 (code "00"): ZEUS_Z1, NX9 and NX7 get two Xenon and two
                            // Custom entries. Every other model, including NX5 and unknown types,
                            // gets three of each, because this case has no "-" branch.
                            case 0:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                    menuList.Items.AddRange(new object[] { "Xenon1", "Xenon2", "Custom1", "Custom2" });
                                else
                                    menuList.Items.AddRange(new object[] { "Xenon1", "Xenon2", "Xenon3", "Custom1", "Custom2", "Custom3" });
                                break;
                            // Position 1 (code "01") has the widest lists. X75, X700 and X500 step
                            // from 5500K to 9500K in 500K increments (nine values). X750, X550,
                            // ZEUS_Z1 and the NX models list four values ending at 9300K. X700
                            // also adds "High Bright" and three Xenon entries, for sixteen entries
                            // in all.
                            case 1:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "Xenon1", "Xenon2", "Xenon3", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "High Bright", "Xenon1", "Xenon2", "Xenon3", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "Xenon1", "Xenon2", "Xenon3", "Custom1", "Custom2", "Custom3" });
                                else if ( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "Xenon1", "Xenon2", "High Bright", "HDR", "Custom1", "Custom2" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "Xenon1", "Xenon2", "High Bright", "HDR10", "HLG", "Custom1", "Custom2" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR10", "HLG", "Custom1", "Custom2" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                            // Positions 2 to 4 (codes "02", "03" and "04") share one body. Unlike
                            // position 1, it omits the Xenon entries for every model.
                            case 2:
                            case 3:
                            case 4:
                                // X75 here matches its position 1 list without the three Xenon
                                // entries, giving twelve items; X700 and X500 add "High Bright"
                                // for thirteen. The NX9/NX7 and NX5 branches add identical arrays.
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||  Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR","Custom1", "Custom2" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR10","HLG", "Custom1", "Custom2" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR10","HLG", "Custom1", "Custom2" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                            // Position 5 (code "06") adds "6500K" regardless of model, so even
                            // unknown models get this one entry rather than "-".
                            case 5:
                                menuList.Items.AddRange(new object[] { "6500K" });
                                break;
                            // Position 6 (code "0B") has entries only for X75. This matches
                            // setting 2, where "0B" is also X75-only.
                            case 6:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                            // Positions 7 to 12 (codes "0C" to "11") share one body. For X700,
                            // X500, X750 and X550 the list also depends on str_cp: "09" narrows it
                            // to "6500K" and "00" narrows it to "High Bright". Any other value
                            // gives the full list.
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12:
                                // X75 does not look at str_cp here, so its twelve-entry list is
                                // the same for every str_cp value.
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                                {
                                    // == on strings is value equality in C#, so a null str_cp
                                    // fails both tests and falls through to the full list without
                                    // throwing.
                                    if (str_cp == "09")
                                        menuList.Items.AddRange(new object[] { "6500K" });
                                    else if (str_cp == "00")
                                        menuList.Items.AddRange(new object[] { "High Bright" });
                                    else
                                        menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                }
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                                {
                                    // This branch applies the same str_cp rule as the X700/X500
                                    // branch, but its full list uses the four-value set ending at
                                    // 9300K.
                                    if (str_cp == "09")
                                        menuList.Items.AddRange(new object[] { "6500K" });
                                    else if (str_cp == "00")
                                        menuList.Items.AddRange(new object[] { "High Bright" });
                                    else
                                        menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                }
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR", "Custom1", "Custom2" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR10", "HLG", "Custom1", "Custom2" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR10", "HLG", "Custom1", "Custom2" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                            // Position 13 (code "12") has entries only for X700, whereas setting 2
                            // gives this code a list for every model.
                            case 13:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                                    menuList.Items.AddRange(new object[] { "5500K", "6000K", "6500K", "7000K", "7500K", "8000K", "8500K", "9000K", "9500K", "High Bright", "Custom1", "Custom2", "Custom3" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                            // Position 14 (code "14") gives NX9, NX7 and NX5 the same nine
                            // entries; other models get "-".
                            case 14:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR10", "HLG", "Custom1", "Custom2" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)    
                                    menuList.Items.AddRange(new object[] { "5500K", "6500K", "7500K", "9300K", "High Bright", "HDR10", "HLG", "Custom1", "Custom2" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                               break;
                        }
                    }
                    else
                        menuList.Items.AddRange(new object[] { "-" });
                    break;

                // Setting 4 uses its own map, dicGTM, with the same keys as dicCP except that "12"
                // is absent. As a result "14" maps to 13 here rather than 14, and a str_pm of "12"
                // gets "-" in this setting.
                case 4:
                    var dicGTM = new Dictionary<string, int>
                        {
                            { "00", 0 },
                            { "01", 1 },
                            { "02", 2 },
                            { "03", 3 },
                            { "04", 4 },
                            { "06", 5 },
                            { "0B", 6 },
                            { "0C", 7 },
                            { "0D", 8 },
                            { "0E", 9 },
                            { "0F", 10 },
                            { "10", 11 },
                            { "11", 12 },
                            { "14", 13 },
                        };
                    int valGTM;
                    // This uses the same guard as setting 3: the null test keeps TryGetValue from
                    // throwing, and a miss adds "-".
                    if (str_pm != null && dicGTM.TryGetValue(str_pm, out valGTM))
                    {
                        // Values 0 to 13 all have cases. Unlike setting 3, the shared branch for
                        // positions 1 to 4 has no final else, so a model outside the listed ones
                        // adds nothing there and the list stays empty instead of showing "-".
                        switch (valGTM)
                        {
                            // Position 0 (code "00"): X75 gets four Film and three Custom entries.
                            // X700, X750, ZEUS_Z1, NX9 and NX7 each get the same five-entry list.
                            // X500, X550, NX5 and unknown models get "-".
                            case 0:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "Film1", "Film2", "Film3", "Film4","Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                                    menuList.Items.AddRange(new object[] { "Film1", "Film2", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                    menuList.Items.AddRange(new object[] { "Film1", "Film2", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                                    menuList.Items.AddRange(new object[] { "Film1", "Film2", "Custom1", "Custom2", "Custom3" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                            // Positions 1 to 4 (codes "01" to "04") share one body. X75 gets
                            // "Normal", the letters A to H and three Custom entries, twelve items
                            // in all. X750 and X550 stop at D for eight items, and X700 and X500
                            // use priority names for seven.
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "Normal", "A", "B", "C", "D", "E", "F", "G", "H", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                                    menuList.Items.AddRange(new object[] { "Normal", "Bright Priority", "Cont Priority", "Grad Priority", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                                    menuList.Items.AddRange(new object[] { "Normal", "A", "B", "C", "D", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                {
                                    // ZEUS_Z1 gets the same ten labels for every code in this
                                    // group, but code "04" moves the two HDR entries to the front.
                                    // For example, "HDR(ST.2084)" is first for "04" and sixth
                                    // otherwise.
                                    if (str_pm == "04")
                                        menuList.Items.AddRange(new object[] { "HDR(ST.2084)", "HDR(Hybrid Log)", "2.2", "2.4", "2.6", "Cinema1", "Cinema2", "Custom1", "Custom2", "Custom3" });
                                    else
                                        menuList.Items.AddRange(new object[] { "2.2", "2.4", "2.6", "Cinema1", "Cinema2", "HDR(ST.2084)", "HDR(Hybrid Log)", "Custom1", "Custom2", "Custom3" });
                                }
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                {
                                    // For the NX models, code "04" drops "HDR(HLG)", leaving nine
                                    // entries; the other codes in this group give ten. "HDR(PQ)"
                                    // stays first in both lists.
                                    if (str_pm == "04")
                                        menuList.Items.AddRange(new object[] { "HDR(PQ)", "2.2", "2.4", "2.6", "Cinema1", "Cinema2", "Custom1", "Custom2", "Custom3" });
                                    else
                                        menuList.Items.AddRange(new object[] { "HDR(PQ)", "HDR(HLG)", "2.2", "2.4", "2.6", "Cinema1", "Cinema2", "Custom1", "Custom2", "Custom3" });
                                }
                                break;

                            // Position 5 (code "06") adds "THX" for every model, including unknown
                            // types.
                            case 5:
                                menuList.Items.AddRange(new object[] { "THX" });
                                break;
                            // Position 6 (code "0B") is X75-only here, as in settings 2 and 3.
                            case 6:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "Normal", "A", "B", "C", "D", "E", "F", "G", "H", "Custom1", "Custom2", "Custom3" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                            // Positions 7 to 12 (codes "0C" to "11"): for X700, X500, X750 and
                            // X550, a str_cp of "09" reduces the list to "Normal". Unlike setting
                            // 3, there is no separate rule for "00" here. X75 ignores str_cp.
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                                    menuList.Items.AddRange(new object[] { "Normal", "A", "B", "C", "D", "E", "F", "G", "H", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                                {
                                    if (str_cp == "09")
                                        menuList.Items.AddRange(new object[] { "Normal" });
                                    else
                                        menuList.Items.AddRange(new object[] { "Normal", "Bright Priority", "Cont Priority", "Grad Priority", "Custom1", "Custom2", "Custom3" });
                                }
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                                {
                                    // This branch applies the same "09" rule as the X700/X500
                                    // branch above, but its full list uses the letter names A to
                                    // D.
                                    if (str_cp == "09")
                                        menuList.Items.AddRange(new object[] { "Normal" });
                                    else
                                        menuList.Items.AddRange(new object[] { "Normal", "A", "B", "C", "D", "Custom1", "Custom2", "Custom3" });
                                }
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                                    menuList.Items.AddRange(new object[] { "2.2", "2.4", "2.6", "Cinema1", "Cinema2", "HDR(ST.2084)", "HDR(Hybrid Log)", "Custom1", "Custom2", "Custom3" });
                                else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                    menuList.Items.AddRange(new object[] { "HDR(PQ)", "HDR(HLG)", "2.2", "2.4", "2.6", "Cinema1", "Cinema2", "Custom1", "Custom2", "Custom3" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;

                            // Position 13 (code "14") has entries only for the NX models. Their
                            // list starts with "HDR(HLG)" and contains no "HDR(PQ)", giving nine
                            // entries.
                            case 13:
                                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                                    menuList.Items.AddRange(new object[] { "HDR(HLG)", "2.2", "2.4", "2.6", "Cinema1", "Cinema2", "Custom1", "Custom2", "Custom3" });
                                else
                                    menuList.Items.AddRange(new object[] { "-" });
                                break;
                        }
                    }
                    else
                        menuList.Items.AddRange(new object[] { "-" });
                    break;

                // Setting 5 is the same four-entry list for every model and reads no state.
                case 5:
                    menuList.Items.AddRange(new object[] { "Off", "Low", "High", "Inverse Telecine" });
                    break;

                // In setting 6, X75 names its first option "Normal" rather than "Low". ZEUS_Z1 is
                // the only model with a middle "Mid" entry, so it gets three entries. Unknown
                // models get "-".
                case 6:
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                        menuList.Items.AddRange(new object[] { "Normal", "High" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                        menuList.Items.AddRange(new object[] { "Low", "High" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                        menuList.Items.AddRange(new object[] { "Low", "Mid", "High" });
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                        menuList.Items.AddRange(new object[] { "Low", "High" });
                    else
                        menuList.Items.AddRange(new object[] { "-" });
                    break;
                // Setting 7 is fixed at two entries for all models.
                case 7:
                    menuList.Items.AddRange(new object[] { "Normal", "Wide" });
                    break;
                // Setting 8 adds nothing, so after the Clear above the list is empty for this
                // setting.
                case 8:
                    break;

                // Setting 9 is a fixed two-entry list that does not depend on model or source.
                case 9:
                    menuList.Items.AddRange(new object[] { "Individual", "Reflect to All" });
                    break;

            }
        }
    }
}
