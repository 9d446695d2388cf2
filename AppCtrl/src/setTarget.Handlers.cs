//==============================================================================
//                                    INCLUDE
//==============================================================================
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace AppCtrl
{
    //==============================================================================
    //                              CLASS DEFINITION
    //==============================================================================
    public partial class setTarget : System.Windows.Forms.Form
    {
       /// <summary>
       /// Runs on the UI thread through the setOSD delegate created in setupOSD, after the user
       /// picks an entry in menuList. It writes the selected entry into the text of the osdItem
       /// that matches item_index, then hides the list. An item_index of 8, or any value outside 1
       /// to 7 and 9, changes no text, so on the slider path the call only hides the list. The cast
       /// needs the list entries to be strings: a null selection casts to null, and any other
       /// object type throws InvalidCastException.
       /// </summary>
       private void setOSDValue()
        {
            object selected;

            selected = menuList.SelectedItem;
            // item_index is a shared field set by whichever double-click handler or slider handler
            // ran last, so it decides which control receives the text.
            switch (item_index)
            {
                case 1:
                    osdItem1.WindowText = (string)selected;
                    break;

                case 2:
                    osdItem2.WindowText = (string)selected;
                    break;

                case 3:
                    osdItem3.WindowText = (string)selected;
                    break;

                case 4:
                    osdItem4.WindowText = (string)selected;
                    break;

                case 5:
                    osdItem5.WindowText = (string)selected;
                    break;

                case 6:
                    osdItem6.WindowText = (string)selected;
                    break;

                case 7:
                    osdItem7.WindowText = (string)selected;
                    break;

                case 9:
                    osdItem9.WindowText = (string)selected;
                    break;
            }

            // Hiding the list inside the same UI call means it is already gone before setupOSD
            // starts the parameter write.
            menuList.Visible = false;
        }

        /// <summary>
        /// Sets which controls the user may operate. With false it disables every osdItem,
        /// advance_name, ref_name, start and Back. With true it picks a pattern from the source
        /// type, str_pm, PJ_Type and str_cp. The true path only assigns flags, and several paths
        /// leave some controls unassigned, so those keep what the previous call gave them. In
        /// setupOSD and initOSD a false call always comes before the true call, so any control a
        /// true path skips ends up disabled. For example, an str_pm of "07" reaches default, and
        /// only Back is enabled afterwards.
        /// </summary>
        private void swOSDEnable(bool sw)
        {
            if (sw)
            {
                // Every other source type takes this first switch. The two 3D source types take
                // the second switch, which has the same str_pm keys, but osdItem5 is never enabled
                // there and osdItem9 is assigned differently in some cases.
                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) &&
                    (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                {
                    // str_pm is compared as two-character text. Any value not listed reaches
                    // default, which enables only Back and leaves every other control as it was.
                    switch (str_pm)
                    {
                        case "00":
                        case "01":
                        case "02":
                        case "03":
                        case "04":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            // osdItem7 is set false in every pattern of both switches. Once a
                            // false call has run, this method never enables it again.
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;

                        case "06":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = false;
                            osdItem4.Enabled = false;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;

                        // For "0B", X75 gets everything except osdItem5 and osdItem7. X700 and
                        // X500 get everything off. Any other PJ_Type falls through with nothing
                        // assigned. Neither branch here touches osdItem9, so it keeps the state
                        // left by the previous call.
                        case "0B":
                            if ( Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                advance_name.Enabled = true;
                                start.Enabled = true;
                                Back.Enabled = true;
                                ref_name.Enabled = true;
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                // With X700 or X500, Back is disabled as well, so after the true
                                // call every control this branch assigns stays off.
                                osdItem1.Enabled = false;
                                osdItem2.Enabled = false;
                                osdItem3.Enabled = false;
                                osdItem4.Enabled = false;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = false;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = false;
                                advance_name.Enabled = false;
                                start.Enabled = false;
                                Back.Enabled = false;
                                ref_name.Enabled = false;
                            }
                            break;

                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            // For "0C" to "11", X75 splits on str_cp. The six listed values turn
                            // off osdItem3, osdItem4 and osdItem9, and any other str_cp enables
                            // all but osdItem7. The eight other listed projector types get that
                            // wide pattern whatever str_cp is. Unlisted types assign nothing.
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                if ((str_cp == "00") || (str_cp == "0E") || (str_cp == "0F") ||
                                    (str_cp == "10") || (str_cp == "11") || (str_cp == "12"))
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = false;
                                    osdItem4.Enabled = false;
                                    osdItem5.Enabled = true;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = false;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                                else
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = true;
                                    osdItem4.Enabled = true;
                                    osdItem5.Enabled = true;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = true;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = true;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                osdItem9.Enabled = true;
                                advance_name.Enabled = true;
                                start.Enabled = true;
                                Back.Enabled = true;
                                ref_name.Enabled = true;
                            }
                            break;

                        // "12" and "14" ignore PJ_Type and str_cp inside the switch and enable
                        // everything except osdItem7.
                        case "12":
                        case "14":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;

                        default:
                            Back.Enabled = true;
                            break;
                    }

                    // This runs after the switch, so it overrides whatever the case set. For
                    // example, str_pm "00" with str_cp "09" first enables all but osdItem7, then
                    // start is turned off again. The same applies to "00".
                    if ((str_cp == "00") || (str_cp == "09"))
                    {
                        start.Enabled = false;
                    }
                }
                else
                {
                    // Patterns used while the source type is _3D24Hz or _3D60Hz. Because osdItem5
                    // is off in every pattern here, its double-click list cannot be reached from
                    // the form in these modes.
                    switch (str_pm)
                    {
                        case "00":
                        case "01":
                        case "02":
                        case "03":
                        case "04":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;

                        case "06":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = false;
                            osdItem4.Enabled = false;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;

                        // Unlike the matching case in the first switch, both branches here assign
                        // osdItem9: on for X75 and off for X700 and X500.
                        case "0B":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                osdItem9.Enabled = true;
                                advance_name.Enabled = true;
                                ref_name.Enabled = true;
                                Back.Enabled = true;
                                start.Enabled = true;
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                osdItem1.Enabled = false;
                                osdItem2.Enabled = false;
                                osdItem3.Enabled = false;
                                osdItem4.Enabled = false;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = false;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = false;
                                osdItem9.Enabled = false;
                                advance_name.Enabled = false;
                                start.Enabled = false;
                                Back.Enabled = false;
                                ref_name.Enabled = false;
                            }
                            break;

                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                // As in the first switch, the listed str_cp values turn off
                                // osdItem3 and osdItem4. Here, however, osdItem9 stays on, and
                                // osdItem5 is off in both sub-branches.
                                if ((str_cp == "00") || (str_cp == "0E") || (str_cp == "0F") ||
                                    (str_cp == "10") || (str_cp == "11") || (str_cp == "12"))
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = false;
                                    osdItem4.Enabled = false;
                                    osdItem5.Enabled = false;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = true;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                                else
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = true;
                                    osdItem4.Enabled = true;
                                    osdItem5.Enabled = false;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = true;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                osdItem9.Enabled = true;
                                advance_name.Enabled = true;
                                start.Enabled = true;
                                Back.Enabled = true;
                                ref_name.Enabled = true;
                            }
                            break;

                        case "12":
                        case "14":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;

                        default:
                            Back.Enabled = true;
                            break;
                    }

                    // The same start override as on the non-3D path. It has to follow this switch
                    // so it wins over the case that just enabled start.
                    if ((str_cp == "00") || (str_cp == "09"))
                    {
                        start.Enabled = false;
                    }
                }
            }
            else
            {
                // The false path is unconditional. setupOSD and initOSD call it through Invoke to
                // lock the form while their worker thread runs, and each double-click handler
                // calls it directly when it opens menuList.
                osdItem1.Enabled = false;
                osdItem2.Enabled = false;
                osdItem3.Enabled = false;
                osdItem4.Enabled = false;
                osdItem5.Enabled = false;
                osdItem6.Enabled = false;
                osdItem7.Enabled = false;
                osdItem8.Enabled = false;
                osdItem9.Enabled = false;
                advance_name.Enabled = false;
                ref_name.Enabled = false;
                start.Enabled = false;
                Back.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the loading label when sw is true and hides it otherwise. The worker threads reach
        /// it only through Invoke, as the delegateSwLoading delegate.
        /// </summary>
        private void swLoadingLabel(bool sw)
        {
            if (sw == false)
            {
                loading_label.Visible = false;
            }
            else
            {
                loading_label.Visible = true;
            }
        }

        /// <summary>
        /// The double-click handlers for osdItem1 to 7 and 9 share one shape. Each stores
        /// item_index for setOSDValue and setupOSD, fills menuList with setMenulistVal, places and
        /// sizes the list next to the item, and locks the controls. The list height is LIST_SIZEOFF
        /// times the entry count, so four entries give a height of 4 × LIST_SIZEOFF. Nothing in
        /// these handlers re-enables the controls; setupOSD does that after a selection.
        /// </summary>
        private void osdItem1_textBase_DClk(object sender, EventArgs e)
        {
            item_index = 1;

            int tlCount;
            // setMenulistVal runs before Items.Count is read, so the height matches the entries it
            // leaves in the list.
            setMenulistVal();

            tlCount = menuList.Items.Count;
            // Items 1 to 4 open the list in the LIST_LOCATE1X column and differ only in vertical
            // position. Items 5, 6, 7 and 9 use LIST_LOCATE2X.
            menuList.Location = new System.Drawing.Point(LIST_LOCATE1X, 165);
            menuList.Size = new System.Drawing.Size(LIST_SIZEX, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            // Disabling the osdItems keeps another item from opening the list and overwriting
            // item_index while this selection is pending.
            swOSDEnable(false);
        }

        private void osdItem2_textBase_DClk(object sender, EventArgs e)
        {
            item_index = 2;

            int tlCount;
            setMenulistVal();

            tlCount = menuList.Items.Count;
            menuList.Location = new System.Drawing.Point(LIST_LOCATE1X, 220);
            // This width is a fixed 105 instead of LIST_SIZEX. Items 4 and 9 use 125, and item 5
            // uses 145.
            menuList.Size = new System.Drawing.Size(105, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            swOSDEnable(false);
        }

        private void osdItem3_textBase_DClk(object sender, EventArgs e)
        {
            item_index = 3;

            int tlCount;
            setMenulistVal();

            tlCount = menuList.Items.Count;
            menuList.Location = new System.Drawing.Point(LIST_LOCATE1X, 270);
            menuList.Size = new System.Drawing.Size(LIST_SIZEX, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            swOSDEnable(false);
        }

        private void osdItem4_textBase_DClk(object sender, EventArgs e)
        {
            item_index = 4;

            int tlCount;
            setMenulistVal();

            tlCount = menuList.Items.Count;
            menuList.Location = new System.Drawing.Point(LIST_LOCATE1X, 320);
            menuList.Size = new System.Drawing.Size(125, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            swOSDEnable(false);
        }

        private void osdItem5_textBase_DClk(object sender, EventArgs e)
        {
            // item_index is stored before the low-latency check, so an early return still leaves
            // it at 5 even though no list opens.
            item_index = 5;

            // For ZEUS_Z1, NX9, NX7 and NX5, the list stays closed when adjParam.lowLatency
            // decodes as the ASCII text "1". The null test comes first because Encoding.GetString
            // throws on a null array. A null value lets the list open, as it does for every other
            // projector type.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                if (Program.mainCtrl.adjParam.lowLatency != null && Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency) == "1")
                {
                    return;
                }
            }

            int tlCount;
            setMenulistVal();

            tlCount = menuList.Items.Count;
            // Item 5 heads the second column at the same height as item 2 in the first column.
            menuList.Location = new System.Drawing.Point(LIST_LOCATE2X, 220);
            menuList.Size = new System.Drawing.Size(145, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            swOSDEnable(false);
        }

        private void osdItem6_textBase_DClk(object sender, EventArgs e)
        {
            item_index = 6;

            int tlCount;
            setMenulistVal();

            tlCount = menuList.Items.Count;
            menuList.Location = new System.Drawing.Point(LIST_LOCATE2X, 320);
            menuList.Size = new System.Drawing.Size(LIST_SIZEX, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            swOSDEnable(false);
        }

        private void osdItem7_textBase_DClk(object sender, EventArgs e)
        {
            item_index = 7;

            int tlCount;
            setMenulistVal();

            tlCount = menuList.Items.Count;
            menuList.Location = new System.Drawing.Point(LIST_LOCATE2X, 375);
            menuList.Size = new System.Drawing.Size(LIST_SIZEX, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            swOSDEnable(false);
        }

        private void osdItem9_textBase_DClk(object sender, EventArgs e)
        {
            item_index = 9;

            int tlCount;
            setMenulistVal();

            tlCount = menuList.Items.Count;
            // Item 9 sits lowest in the second column, below the slider item 8, which has no list.
            menuList.Location = new System.Drawing.Point(LIST_LOCATE2X, 506);
            menuList.Size = new System.Drawing.Size(125, LIST_SIZEOFF * tlCount);
            menuList.Visible = true;
            swOSDEnable(false);
        }

        /// <summary>
        /// Any change of the list selection starts setupOSD on a new thread, so the parameter write
        /// and its 500 ms wait do not block the UI thread. Each call replaces osdThread with a new
        /// thread, and nothing here waits for an earlier one to finish.
        /// </summary>
        private void menuList_SelectedIndexChanged(object sender, EventArgs e)
        {
            osdThread = new Thread(new System.Threading.ThreadStart(this.setupOSD));
            osdThread.Start();
        }

        private void osdItem8_slider_Up(object sender, EventArgs e)
        {
            // The slider has no list. Item 8 maps to 0x05 in setupOSD, and setOSDValue has no case
            // for 8, so its call there only hides menuList.
            item_index = 8;

            osdThread = new Thread(new System.Threading.ThreadStart(this.setupOSD));
            osdThread.Start();
        }

        /// <summary>
        /// Worker-thread body for both the list selections and the slider. It maps item_index to a
        /// parameter index, locks the form, copies the selection into the osdItem, and reconnects
        /// if needed. It then writes the one changed parameter, waits, reads all values back, and
        /// shows them before unlocking. UI work goes through Invoke because WinForms controls must
        /// be used from the thread that created them. Invoke also blocks until that work finishes,
        /// so each UI step is complete before the next worker step starts.
        /// </summary>
        private void setupOSD()
        {
            setOSD setOSDValDelegate = new setOSD(setOSDValue);
            setOSD readOSDValDelegate = new setOSD(setOSDVal);
            onOSDEnable swOSDEnableDelegate = new onOSDEnable(swOSDEnable);
            delegateSwLoading swLoadingDelegate = new delegateSwLoading(swLoadingLabel);

            byte hex_item_index;
            int value;

            // Turns item_index into the byte passed to setPctAdjParam. Items 1 to 5 become 0x00 to
            // 0x04, the slider's 8 becomes 0x05, 6 and 7 become 0x06 and 0x07, and 9 becomes 0x09.
            // Any other value falls back to 0x00, the same as item 1. For example, a slider move
            // writes index 0x05, and a choice on item 6 writes 0x06.
            switch (item_index)
            {
                case 1:
                    hex_item_index = 0x00;
                    break;

                case 2:
                    hex_item_index = 0x01;
                    break;

                case 3:
                    hex_item_index = 0x02;
                    break;

                case 4:
                    hex_item_index = 0x03;
                    break;

                case 5:
                    hex_item_index = 0x04;
                    break;

                case 8:
                    hex_item_index = 0x05;
                    break;

                case 6:
                    hex_item_index = 0x06;
                    break;

                case 7:
                    hex_item_index = 0x07;
                    break;

                case 9:
                    hex_item_index = 0x09;
                    break;

                default:
                    hex_item_index = 0x00;
                    break;
            }

            // The form is locked and the loading label shown before anything else happens, so the
            // osdItems cannot be used while the value is copied and written.
            this.Invoke(swOSDEnableDelegate, new object[] { false });
            this.Invoke(swLoadingDelegate, new object[] { true });

            // setOSDValue copies the chosen entry into the osdItem text and hides menuList.
            // getOSDVal then runs on this worker thread itself, not through Invoke.
            this.Invoke(setOSDValDelegate);

            getOSDVal();

            // If the connection is down, one reconnect is tried. If that also fails, the loading
            // label is hidden, the controls are enabled again and the method returns.
            if (Program.mainCtrl.OkNetWork == false)
            {
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.TCP_IP);
                if (Program.mainCtrl.OkNetWork == false)
                {
                    this.Invoke(swLoadingDelegate, new object[] { false });
                    this.Invoke(swOSDEnableDelegate, new object[] { true });
                    return;
                }
            }
            
            // On ZEUS_Z1, a write to index 0x00 first restores a dynamic control status saved by
            // an earlier run, and -1 marks that nothing is saved. Trace with a status of 2: on the
            // first run nothing is saved, so no restore happens, and after the write, 2 is read,
            // the status is set to 0, and 2 is saved. On the next run, 2 is restored and the mark
            // cleared, the write happens, and the status is again read, zeroed and saved. Each
            // 0x00 write thus happens with the status restored, and the status is left at 0
            // afterwards.
            if((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) &&
                ((hex_item_index == 0x00) && (Program.mainCtrl.dynamic_ctrl_status_before != -1)))
                {
                    Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                    Program.mainCtrl.dynamic_ctrl_status_before = -1;
                    // The 50 ms pause separates the restore from the parameter write that follows.
                    Thread.Sleep(50);
                }

            // Item 9 (0x09) is written with setGammaCalibResult. Every other index goes to
            // setPctAdjParam, which receives the index itself.
            if (hex_item_index == 0x09)
            {
                Program.mainCtrl.setGammaCalibResult();
            }
            else
            {
                Program.mainCtrl.setPctAdjParam(hex_item_index);
            }

            // The read-back starts 500 ms after the write. Both the picture parameters and the
            // gamma result are re-read, whichever of the two was written.
            Thread.Sleep(500);
            Program.mainCtrl.getPctAdjParam();
            Program.mainCtrl.getGammaCalibResult();

            // The second half of the ZEUS_Z1 save-and-zero cycle traced above. It only saves when
            // the status read is non-zero, so a status already at 0 leaves the mark at -1, and
            // nothing is restored on the next run.
            if((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) &&
                (hex_item_index == 0x00) && (Program.mainCtrl.dynamic_ctrl_status_before == -1))
                {
                    value = 0;
                    Program.mainCtrl.getDynamicCtrlStatus(out value);
                        if (value != 0)
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(0);
                        Program.mainCtrl.dynamic_ctrl_status_before = value;
                    }
                }

            // NX9, NX7 and NX5 zero the HDR10 and HLG picture modes once and keep the earlier
            // non-zero value in the _before fields. While a value is saved, that mode is not read
            // again here. Nothing in this method restores these two modes.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                if (Program.mainCtrl.hdr10_picturemode_before == -1)
                {
                    value = 0;
                    Program.mainCtrl.getHDR10PictureMode(out value);
                    if (value != 0)
                    {
                        Program.mainCtrl.setHDR10PictureMode(0);
                        Program.mainCtrl.hdr10_picturemode_before = value;
                    }
                }
                if (Program.mainCtrl.hlg_picturemode_before == -1)
                {
                    value = 0;
                    Program.mainCtrl.getHLGPictureMode(out value);
                    if (value != 0)
                    {
                        Program.mainCtrl.setHLGPictureMode(0);
                        Program.mainCtrl.hlg_picturemode_before = value;
                    }
                }
            }

            // setOSDVal runs only after both read-backs, then the loading label is hidden, and
            // unlocking comes last, so the user cannot act before the displayed values are
            // refreshed.
            this.Invoke(readOSDValDelegate);
            this.Invoke(swLoadingDelegate, new object[] { false });
            this.Invoke(swOSDEnableDelegate, new object[] { true });
        }

        /// <summary>
        /// This first load runs on a worker thread. It locks the controls, reads the stored values,
        /// and unlocks them again. On a failed reconnect it hides the loading label, unlocks the
        /// controls and returns.
        /// </summary>
        private void initOSD()
        {
            // Needs only the display, lock and loading delegates. No selection is copied and no
            // parameter is written here.
            setOSD readOSDValDelegate = new setOSD(setOSDVal);
            onOSDEnable swOSDEnableDelegate = new onOSDEnable(swOSDEnable);
            delegateSwLoading swLoadingDelegate = new delegateSwLoading(swLoadingLabel);

            this.Invoke(swOSDEnableDelegate, new object[] { false });
            this.Invoke(swLoadingDelegate, new object[] { true });

            if (Program.mainCtrl.OkNetWork == false)
            {
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.TCP_IP);
                if (Program.mainCtrl.OkNetWork == false)
                {
                    this.Invoke(swLoadingDelegate, new object[] { false });
                    this.Invoke(swOSDEnableDelegate, new object[] { true });
                    return;
                }
            }

            // ZEUS_Z1 and the NX models wait 3 s before the first read. Other types read at once.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                Thread.Sleep(3000);
            }

            // The same read order that setupOSD uses after its write, so setOSDVal sees both sets
            // filled.
            Program.mainCtrl.getPctAdjParam();
            Program.mainCtrl.getGammaCalibResult();

            this.Invoke(readOSDValDelegate);   

            this.Invoke(swLoadingDelegate, new object[] { false });
            this.Invoke(swOSDEnableDelegate, new object[] { true });
        }
    }
}

//==============================================================================
//                                   END OF FILE
//==============================================================================
