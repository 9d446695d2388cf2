/*
 * Picks calibration bank numbers from setting codes that Program.mainCtrl.adjParam holds as ASCII
 * bytes (cine filter, lamp power, cmdrive, aperture, gamma calibration result), together with the
 * current source_type and PJ_Type. For the P1 bank it also returns the matching red, green and
 * blue addresses, and it holds numeric helpers for gamma and color work. The P1 selectors send
 * ZEUS_Z1 to one table, NX9/NX7/NX5 to another and all other projector types to a general table;
 * the setReg variants make the same bank choices without the addresses. Results go to the shared
 * fields bankNo_P1 and bankNo_M2, with 255 for combinations the tables do not cover, except that
 * setRegM2BankNo_LEOCI leaves bankNo_M2 untouched when the cine filter or power code is unmatched.
 * splineCalc fills a 16-bit lookup from a cubic spline, matrixMulti and matrixInverse work on
 * row-major 3x3 matrices in 9-element arrays, and calcColotTemp turns XYZ into a color temperature
 * and a uv distance.
 */
using System;
using System.Text;
using System.IO;      // for name space "File"
using System.Windows.Forms;  //For MessageBox
using System.Data;
using System.Net.Sockets;
namespace AppCtrl
{
    public partial class AppControl
    {

        /// <summary>
        /// Sets bankNo_M2 from the aperture, lamp power and cine filter codes. The cine filter
        /// picks base 1 or 17, lamp power "1" adds 4, and the aperture picks one of four bands
        /// spaced 4 apart at or below zero. Example: cine "01", power "1" and aperture "FFF6"
        /// (which parses to -10) is at or below -8 but not -12, so the bank is 23.
        /// </summary>
        public void setRegM2BankNo_LEOCI()
        {
            string str_apt;
            if (Program.mainCtrl.adjParam.lensAperture != null)
            {
                // Each byte decodes as one ASCII character, so the stored code can be compared as
                // a plain string.
                str_apt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            }
            else
            {
                // A null field becomes an empty string, which fails the hex parse below and so
                // takes the default aperture.
                str_apt = "";
            }
            Int16 apt;
            // HexNumber parsing into Int16 reads up to four hex digits as a two's-complement
            // value, so "FFFC" gives -4 and "000C" gives 12. Non-hex text or more than four
            // significant digits makes TryParse return false.
            bool ret = Int16.TryParse(str_apt, System.Globalization.NumberStyles.HexNumber, null, out apt);

            if (ret == false)
            {
                // A failed parse gives aperture 1, which is above every threshold. It ends in bank
                // 255 when the filter and power codes match, and otherwise leaves the bank
                // unchanged.
                apt = 1;
            }

            string str_powr;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                // Only "0" and "1" are handled below. Any other power text, including the empty
                // string from a null field, leaves bankNo_M2 as it was.
                str_powr = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                str_powr = "";
            }
            string str_cneflt;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cneflt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                str_cneflt = "";
            }

            // Equality is exact, so the cine filter must be exactly "00" or "01". A single "0" or
            // padded text matches neither branch and leaves bankNo_M2 unchanged.
            if (str_cneflt == "00") // CineFilter-OFF
            {
                if (str_powr == "0")
                {
                    // Thresholds are tested from the most negative upward, so each value lands in
                    // the first band it fits: -12 and below, -11 to -8, -7 to -4, or -3 to 0. Any
                    // positive value gives 255.
                    if (apt <= -12)
                        bankNo_M2 = 4;
                    else if (apt <= -8)
                        bankNo_M2 = 3;
                    else if (apt <= -4)
                        bankNo_M2 = 2;
                    else if (apt <= 0)
                        bankNo_M2 = 1;
                    else
                        bankNo_M2 = 255;
                }
                else if (str_powr == "1")
                {
                    // Same bands as the power "0" table shifted by 4, giving banks 5 to 8.
                    if (apt <= -12)
                        bankNo_M2 = 8;
                    else if (apt <= -8)
                        bankNo_M2 = 7;
                    else if (apt <= -4)
                        bankNo_M2 = 6;
                    else if (apt <= 0)
                        bankNo_M2 = 5;
                    else
                        bankNo_M2 = 255;
                }
            }
            else if (str_cneflt == "01") // CineFilter-ON
            {
                if (str_powr == "0")
                {
                    // Same bands as the cine-off table shifted by 16, giving banks 17 to 20 for
                    // power "0" and 21 to 24 for power "1".
                    if (apt <= -12)
                        bankNo_M2 = 20;
                    else if (apt <= -8)
                        bankNo_M2 = 19;
                    else if (apt <= -4)
                        bankNo_M2 = 18;
                    else if (apt <= 0)
                        bankNo_M2 = 17;
                    else
                        bankNo_M2 = 255;
                }
                else if (str_powr == "1")
                {
                    if (apt <= -12)
                        bankNo_M2 = 24;
                    else if (apt <= -8)
                        bankNo_M2 = 23;
                    else if (apt <= -4)
                        bankNo_M2 = 22;
                    else if (apt <= 0)
                        bankNo_M2 = 21;
                    else
                        bankNo_M2 = 255;
                }
            }
        }

        /// <summary>
        /// Returns through the out parameters the red, green and blue addresses of the chosen P1
        /// bank and sets bankNo_P1 to that same bank. For banks 1 to 12, red = 11472 + 96 × (bank −
        /// 1), green = red + 32 and blue = red + 64; bank 5 gives 11856, 11888 and 11920.
        /// </summary>
        private void setP1BankNo(out UInt16 adrs_red, out UInt16 adrs_green, out UInt16 adrs_blue)
        {
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
            {
                setP1BankNo_ZEUS(out adrs_red, out adrs_green, out adrs_blue);
                // Returning here keeps the general table below from overwriting the values the
                // ZEUS table wrote.
                return;
            }
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || 
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || 
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                // The NX models share one table, whose gamma calibration override is not in the
                // general table.
                setP1BankNo_LEOCI(out adrs_red, out adrs_green, out adrs_blue);
                return;
            }
            // Each code is read from adjParam again on every call, so the result reflects the
            // parameters at call time.
            string str_cneflt;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cneflt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                str_cneflt = "";
            }

            string str_powr;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                str_powr = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                str_powr = "";
            }

            string str_cmdrv;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                str_cmdrv = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                str_cmdrv = "";
            }

            // Banks 1 to 6 are for cine filter off and 7 to 12 for on. Within each half, power "0"
            // takes the first group of three and "1" the next; 2D sources split on cmdrive, and
            // any other source type takes the third bank of the group.
            if (str_cneflt == "00") // CineFilter-OFF
            {
                if (str_powr == "0")
                {
                    // The four 2D source types (60 Hz, 24 Hz, 4K 60 Hz and 4K 24 Hz) are grouped;
                    // every other source_type skips the cmdrive check.
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        // cmdrive "0" picks the first bank of the group and "3", "4" or "5" the
                        // second. "1", "2", empty or any other text gives 255.
                        if (str_cmdrv == "0")
                        {
                            adrs_red = 11472;
                            adrs_green = 11504;
                            adrs_blue = 11536;
                            bankNo_P1 = 1;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            adrs_red = 11568;
                            adrs_green = 11600;
                            adrs_blue = 11632;
                            bankNo_P1 = 2;
                        }
                        else
                        {
                            // Unmatched cases write one address, 12624, to all three colors; it is
                            // the next slot after bank 12 in the 96-step layout (12528 + 96).
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }

                    }
                    else
                    {
                        // Non-2D sources get bank 3 whatever cmdrive holds.
                        adrs_red = 11664;
                        adrs_green = 11696;
                        adrs_blue = 11728;
                        bankNo_P1 = 3;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (str_cmdrv == "0")
                        {
                            adrs_red = 11760;
                            adrs_green = 11792;
                            adrs_blue = 11824;
                            bankNo_P1 = 4;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            adrs_red = 11856;
                            adrs_green = 11888;
                            adrs_blue = 11920;
                            bankNo_P1 = 5;
                        }
                        else
                        {
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        adrs_red = 11952;
                        adrs_green = 11984;
                        adrs_blue = 12016;
                        bankNo_P1 = 6;
                    }
                }
                else // abnormal power = 2,3
                {
                    // Any power text other than "0" or "1", including the empty string from a null
                    // field, ends here, not only 2 or 3.
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else if (str_cneflt == "01") // CineFilter-ON
            {
                if (str_powr == "0")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (str_cmdrv == "0")
                        {
                            adrs_red = 12048;
                            adrs_green = 12080;
                            adrs_blue = 12112;
                            bankNo_P1 = 7;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            adrs_red = 12144;
                            adrs_green = 12176;
                            adrs_blue = 12208;
                            bankNo_P1 = 8;
                        }
                        else
                        {
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        adrs_red = 12240;
                        adrs_green = 12272;
                        adrs_blue = 12304;
                        bankNo_P1 = 9;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (str_cmdrv == "0")
                        {
                            adrs_red = 12336;
                            adrs_green = 12368;
                            adrs_blue = 12400;
                            bankNo_P1 = 10;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            adrs_red = 12432;
                            adrs_green = 12464;
                            adrs_blue = 12496;
                            bankNo_P1 = 11;
                        }
                        else
                        {
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        adrs_red = 12528;
                        adrs_green = 12560;
                        adrs_blue = 12592;
                        bankNo_P1 = 12;
                    }
                }
                else // abnormal power = 2,3
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else // abnormal cineFilter = 2
            {
                // Any cine filter text other than "00" or "01" ends here, including the empty
                // string from a null field.
                adrs_red = 12624;
                adrs_green = 12624;
                adrs_blue = 12624;
                bankNo_P1 = 255;
            }

        }



        /// <summary>
        /// ZEUS_Z1 table. Lamp power only has to be "0", "1" or "2" and does not change the bank,
        /// and among 2D sources the two 24 Hz types take the second bank of the group while the 60
        /// Hz types take the first. Only banks 1, 2, 3, 7, 8 and 9 come out, with the same
        /// addresses the general table gives those banks; for example, cine "01", power "2" and
        /// _2D4K24Hz give bank 8 at 12144, 12176 and 12208.
        /// </summary>
        private void setP1BankNo_ZEUS(out UInt16 adrs_red, out UInt16 adrs_green, out UInt16 adrs_blue)
        {
            string str_cneflt;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cneflt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                str_cneflt = "";
            }

            string str_powr;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                str_powr = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                str_powr = "";
            }

            string str_cmdrv;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                str_cmdrv = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                str_cmdrv = "";
            }

            if (str_cneflt == "00") // CineFilter-OFF
            {
                // Power "2" is accepted here, unlike in the general and NX tables.
                if (str_powr == "0" || str_powr == "1" || str_powr == "2")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        // Within the 2D group, the refresh rate makes the choice that cmdrive
                        // makes in the general table.
                        if (source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K24Hz)
                        {
                            adrs_red = 11568;
                            adrs_green = 11600;
                            adrs_blue = 11632;
                            bankNo_P1 = 2;
                        }
                        else
                        {
                            adrs_red = 11472;
                            adrs_green = 11504;
                            adrs_blue = 11536;
                            bankNo_P1 = 1;
                        }
                    }
                    else
                    {
                        adrs_red = 11664;
                        adrs_green = 11696;
                        adrs_blue = 11728;
                        bankNo_P1 = 3;
                    }
                }
                else // abnormal power
                {
                    // Power text outside "0" to "2" gets the shared 12624 address and bank 255.
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else if (str_cneflt == "01") // CineFilter-ON
            {
                if (str_powr == "0" || str_powr == "1" || str_powr == "2")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K24Hz)
                        {
                            adrs_red = 12144;
                            adrs_green = 12176;
                            adrs_blue = 12208;
                            bankNo_P1 = 8;
                        }
                        else
                        {
                            adrs_red = 12048;
                            adrs_green = 12080;
                            adrs_blue = 12112;
                            bankNo_P1 = 7;
                        }
                    }
                    else
                    {
                        adrs_red = 12240;
                        adrs_green = 12272;
                        adrs_blue = 12304;
                        bankNo_P1 = 9;
                    }

                }
                else // abnormal power
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else // abnormal cineFilter = 2
            {
                adrs_red = 12624;
                adrs_green = 12624;
                adrs_blue = 12624;
                bankNo_P1 = 255;
            }
        }

        /// <summary>
        /// NX9/NX7/NX5 table. A gamma calibration result of "1" overrides every other input.
        /// Otherwise the cine filter and power choose the group as in the general table, 2D sources
        /// take the first bank of the group and other sources the third.
        /// </summary>
        private void setP1BankNo_LEOCI(out UInt16 adrs_red, out UInt16 adrs_green, out UInt16 adrs_blue)
        {
            string str_cneflt;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cneflt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                str_cneflt = "";
            }

            string str_powr;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                str_powr = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                str_powr = "";
            }

            string str_cmdrv;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                str_cmdrv = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                str_cmdrv = "";
            }

            string str_gmacalob;
            if (Program.mainCtrl.adjParam.gammaCalibResult != null)
            {
                str_gmacalob = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gammaCalibResult);
            }
            else
            {
                str_gmacalob = "";
            }

            // This test comes first, so a gamma calibration result of "1" wins regardless of cine
            // filter, power or source type.
            if (str_gmacalob == "1")
            {
                adrs_red = 12720;
                adrs_green = 12752;
                adrs_blue = 12784;
                // The bank number comes from NAME_LENGTH; its addresses 12720, 12752 and 12784 are
                // the slot after the 12624 fallback in the 96-step layout. setRegP1BankNo_LEOCI
                // picks the same value.
                bankNo_P1 = NAME_LENGTH;
            }
            else if (str_cneflt == "00") // CineFilter-OFF
            {
                if (str_powr == "0")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        // Same addresses as bank 1 in the general table; cmdrive plays no part in
                        // this table.
                        adrs_red = 11472;
                        adrs_green = 11504;
                        adrs_blue = 11536;
                        bankNo_P1 = 1;
                    }
                    else
                    {
                        adrs_red = 11664;
                        adrs_green = 11696;
                        adrs_blue = 11728;
                        bankNo_P1 = 3;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        adrs_red = 11760;
                        adrs_green = 11792;
                        adrs_blue = 11824;
                        bankNo_P1 = 4;
                    }
                    else
                    {
                        adrs_red = 11952;
                        adrs_green = 11984;
                        adrs_blue = 12016;
                        bankNo_P1 = 6;
                    }
                }
                else // abnormal power = 2,3
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else if (str_cneflt == "01") // CineFilter-ON
            {
                if (str_powr == "0")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        adrs_red = 12048;
                        adrs_green = 12080;
                        adrs_blue = 12112;
                        bankNo_P1 = 7;
                    }
                    else
                    {
                        adrs_red = 12240;
                        adrs_green = 12272;
                        adrs_blue = 12304;
                        bankNo_P1 = 9;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        adrs_red = 12336;
                        adrs_green = 12368;
                        adrs_blue = 12400;
                        // The bank number comes from SN_NUM. The addresses are those the general
                        // table pairs with bank 10, and setRegP1BankNo_LEOCI makes the same
                        // choice.
                        bankNo_P1 = SN_NUM;
                    }
                    else
                    {
                        adrs_red = 12528;
                        adrs_green = 12560;
                        adrs_blue = 12592;
                        bankNo_P1 = 12;
                    }
                }
                else // abnormal power = 2,3
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else // abnormal cineFilter = 2
            {
                adrs_red = 12624;
                adrs_green = 12624;
                adrs_blue = 12624;
                bankNo_P1 = 255;
            }

        }




        /// <summary>
        /// Sets only bankNo_P1, using the same projector dispatch and the same decisions as
        /// setP1BankNo case by case. A change to one table needs the same change in the other, or
        /// the bank number and the addresses drift apart.
        /// </summary>
        public void setRegP1BankNo()
        {
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
            {
                setRegP1BankNo_ZEUS();
                return;
            }
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || 
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || 
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                setRegP1BankNo_LEOCI();
                return;
            }

            string str_cneflt;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cneflt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                str_cneflt = "";
            }

            string str_powr;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                str_powr = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                str_powr = "";
            }

            string str_cmdrv;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                str_cmdrv = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                str_cmdrv = "";
            }

            // Same tree as setP1BankNo: the cine filter picks banks 1 to 6 or 7 to 12, power picks
            // the group, and 2D sources split on cmdrive.
            if (str_cneflt == "00") // CineFilter-OFF
            {
                if (str_powr == "0")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        // Example: cine "00", power "1", _2D60Hz and cmdrive "4" give bank 5;
                        // cmdrive "2" gives 255.
                        if (str_cmdrv == "0")
                        {
                            bankNo_P1 = 1;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            bankNo_P1 = 2;
                        }
                        else
                        {
                            bankNo_P1 = 255;
                        }

                    }
                    else
                    {
                        bankNo_P1 = 3;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (str_cmdrv == "0")
                        {
                            bankNo_P1 = 4;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            bankNo_P1 = 5;
                        }
                        else
                        {
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        bankNo_P1 = 6;
                    }
                }
                else // abnormal power = 2,3
                {
                    // Any power text other than "0" or "1" gives 255, as in setP1BankNo.
                    bankNo_P1 = 255;
                }
            }
            else if (str_cneflt == "01") // CineFilter-ON
            {
                if (str_powr == "0")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (str_cmdrv == "0")
                        {
                            bankNo_P1 = 7;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            bankNo_P1 = 8;
                        }
                        else
                        {
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        bankNo_P1 = 9;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (str_cmdrv == "0")
                        {
                            bankNo_P1 = 10;
                        }
                        else if (str_cmdrv == "3" || str_cmdrv == "4" || str_cmdrv == "5")
                        {
                            bankNo_P1 = 11;
                        }
                        else
                        {
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        bankNo_P1 = 12;
                    }
                }
                else // abnormal power = 2,3
                {
                    bankNo_P1 = 255;
                }
            }
            else // abnormal cineFilter = 2
            {
                bankNo_P1 = 255;
            }

        }

        /// <summary>
        /// Bank-only twin of setP1BankNo_ZEUS. It is public, so it can also be called directly, and
        /// on that path PJ_Type is not checked.
        /// </summary>
        public void setRegP1BankNo_ZEUS()
        {
            string str_cneflt;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cneflt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                str_cneflt = "";
            }

            string str_powr;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                str_powr = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                str_powr = "";
            }

            string str_cmdrv;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                str_cmdrv = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                str_cmdrv = "";
            }

            if (str_cneflt == "00") // CineFilter-OFF
            {
                // Power "2" is valid for this projector and, like "0" and "1", does not change the
                // bank.
                if (str_powr == "0" || str_powr == "1" || str_powr == "2")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        // Example: cine "00" with _2D24Hz gives 2, with _2D60Hz gives 1, and with
                        // any non-2D source gives 3.
                        if (source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K24Hz)
                        {
                            bankNo_P1 = 2;
                        }
                        else
                        {
                            bankNo_P1 = 1;
                        }

                    }
                    else
                    {
                        bankNo_P1 = 3;
                    }
                }
                else // abnormal power
                {
                    bankNo_P1 = 255;
                }
            }
            else if (str_cneflt == "01") // CineFilter-ON
            {
                if (str_powr == "0" || str_powr == "1" || str_powr == "2")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        if (source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K24Hz)
                        {
                            bankNo_P1 = 8;
                        }
                        else
                        {
                            bankNo_P1 = 7;
                        }
                    }
                    else
                    {
                        bankNo_P1 = 9;
                    }
                }
                else // abnormal power
                {
                    bankNo_P1 = 255;
                }
            }
            else // abnormal cineFilter = 2
            {
                bankNo_P1 = 255;
            }
        }

        /// <summary>
        /// Bank-only twin of setP1BankNo_LEOCI. The gamma calibration result is tested first, so
        /// "1" selects NAME_LENGTH even when the cine filter or power code is unmatched.
        /// </summary>
        public void setRegP1BankNo_LEOCI()
        {
            string str_cneflt;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                str_cneflt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                str_cneflt = "";
            }

            string str_powr;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                str_powr = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                str_powr = "";
            }

            string str_cmdrv;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                str_cmdrv = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                str_cmdrv = "";
            }

            string str_gmacalob;
            if (Program.mainCtrl.adjParam.gammaCalibResult != null)
            {
                str_gmacalob = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gammaCalibResult);
            }
            else
            {
                str_gmacalob = "";
            }

            if (str_gmacalob == "1")
            {
                // Same value setP1BankNo_LEOCI writes for this case.
                bankNo_P1 = NAME_LENGTH;
            }
            else if (str_cneflt == "00") // CineFilter-OFF
            {
                if (str_powr == "0")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        bankNo_P1 = 1;
                    }
                    else
                    {
                        bankNo_P1 = 3;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        bankNo_P1 = 4;
                    }
                    else
                    {
                        bankNo_P1 = 6;
                    }
                }
                else // abnormal power = 2,3
                {
                    bankNo_P1 = 255;
                }
            }
            else if (str_cneflt == "01") // CineFilter-ON
            {
                if (str_powr == "0")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        bankNo_P1 = 7;
                    }
                    else
                    {
                        bankNo_P1 = 9;
                    }
                }
                else if (str_powr == "1")
                {
                    if (source_type == AppControl.SourceType._2D60Hz || source_type == AppControl.SourceType._2D24Hz || source_type == AppControl.SourceType._2D4K60Hz || source_type == AppControl.SourceType._2D4K24Hz)
                    {
                        // The bank number comes from SN_NUM, matching setP1BankNo_LEOCI.
                        bankNo_P1 = SN_NUM;
                    }
                    else
                    {
                        bankNo_P1 = 12;
                    }
                }
                else // abnormal power = 2,3
                {
                    bankNo_P1 = 255;
                }
            }
            else // abnormal cineFilter = 2
            {
                bankNo_P1 = 255;
            }
        }

        //=============================================
        //  DESCRIPTION  
        //   spline interpolation function
        //=============================================
        private void splineCalc(ref double[] inData, ref double[] outData)
        {
            // Natural Cubic Spline (Solve tridiagonal system)

            int i, k;
            // step is the knot count, chosen together with the knot table by gammaCalibType. Any
            // unknown type falls back to the ORIGIN pair, and the chosen table must hold at least
            // step entries.
            int step;
            byte[] gammaStep;

            // The last knot is pinned to 65535 so the curve's x range ends at the top of the
            // 16-bit range.
            int MAX = 65535;

            switch (gammaCalibType)
            {
                case 0:
                    step = GSTEP_ORIGIN;
                    gammaStep = GAMMASTEP_ORIGIN;
                    break;
                case 1:
                    step = 9;
                    gammaStep = GAMMASTEP_09;
                    break;
                case 2:
                    step = GSTEP_33;
                    gammaStep = GAMMASTEP_33;
                    break;
                case 3:
                    step = GSTEP_17;
                    gammaStep = GAMMASTEP_17;
                    break;
                default:
                    step = GSTEP_ORIGIN;
                    gammaStep = GAMMASTEP_ORIGIN;
                    break;
            }
            // All working arrays have one slot per knot. a, b, c and d end up as per-interval
            // cubic coefficients, and h, alpha, l, u and z are scratch space for the tridiagonal
            // solve.
            double[] x = new double[step];
            double[] y = new double[step];
            double[] a = new double[step];
            double[] b = new double[step];
            double[] c = new double[step];
            double[] d = new double[step];
            double[] h = new double[step];
            double[] alpha = new double[step];
            double[] l = new double[step];
            double[] u = new double[step];
            double[] z = new double[step];


            // initialize
            for (i = 0; i < step; i++)
            {
                if (i < step - 1)
                {
                    // Each table byte is shifted into the high byte of a 16-bit value, so entry 64
                    // becomes knot 16384. Knots must rise strictly, because the gaps in h are
                    // divisors below.
                    x[i] = (gammaStep[i] << 8);
                }
                else
                {
                    // spline_max
                    x[i] = MAX;// 0xffff
                }
            }

            for (i = 0; i < step; i++)
            {
                // inData is used only when it holds exactly one value per knot. With any other
                // length, including empty, each y is the table byte shifted up, which equals x at
                // every knot except the last, where x is 65535.
                if (inData.Length == step)
                {
                    y[i] = inData[i];
                }
                else
                {
                    y[i] = (gammaStep[i] << 8);
                }
            }

            for (i = 0; i < step; i++)
            {
                // a holds the value at the start of each interval, the constant term of its cubic.
                a[i] = y[i];
            }

            for (i = 0; i < (step - 1); i++)
            {
                // h[i] is the width of interval i; step knots make step − 1 intervals.
                h[i] = x[i + 1] - x[i];
            }

            for (i = 1; i < (step - 1); i++)
            {
                // alpha is the right-hand side of the continuity equations for second derivatives,
                // defined only for interior knots 1 to step − 2.
                alpha[i] = 3.0f / h[i] * (a[i + 1] - a[i]) - 3.0f / h[i - 1] * (a[i] - a[i - 1]);
            }

            // Zero l, u and z at the first knot set the natural boundary, a second derivative of
            // zero at the start.
            l[0] = 0.0f;
            u[0] = 0.0f;
            z[0] = 0.0f;

            for (i = 1; i < (step - 1); i++)
            {
                // Forward elimination of the tridiagonal system: l is the reduced diagonal, u the
                // normalized superdiagonal and z the reduced right-hand side.
                l[i] = 2.0f * (x[i + 1] - x[i - 1]) - h[i - 1] * u[i - 1];
                u[i] = h[i] / l[i];

                z[i] = (alpha[i] - h[i - 1] * z[i - 1]) / l[i];

            }

            // Zeros at the last knot make c zero there, the natural boundary at the end.
            l[step - 1] = 1.0f;
            z[step - 1] = 0.0f;
            c[step - 1] = 0.0f;

            // Back substitution gives c for each interval, then b (slope) and d (cubic term) from
            // c and the data. Interval j is then evaluated as a + b·t + c·t² + d·t³ with t = k −
            // x[j].
            for (int j = step - 2; j >= 0; j--)
            {
                c[j] = z[j] - u[j] * c[j + 1];
                b[j] = (a[j + 1] - a[j]) / h[j] - h[j] * (c[j + 1] + 2.0f * c[j]) / 3.0f;
                d[j] = (c[j + 1] - c[j]) / (3.0f * h[j]);
            }

            for (i = 0; i < (step - 1); i++)
            {

                double result;

                // Every integer position from a knot up to the next knot is evaluated once, so
                // outData becomes a dense lookup indexed by input level.
                int start = (int)x[i];

                int stop;
                // Earlier intervals stop short of their end knot because the next interval starts
                // there. The last interval stops one past 65535 so that position itself is
                // written.
                if (i < step - 2)
                {
                    stop = (int)x[i + 1];
                }
                else
                {
                    // fix gamma 65535 low
                    stop = (int)x[i + 1] + 1;
                }
                for (k = start; k < stop; k++)
                {
                    // Example: with t = 10, a = 1000, b = 2, c = 0.01 and d = 0, the value is 1000
                    // + 20 + 1 = 1021.
                    result = a[i] + b[i] * (k - x[i]) + c[i] * System.Math.Pow((k - x[i]), 2.0f) + d[i] * System.Math.Pow((k - x[i]), 3.0f);
                    // Negative values, possible where the cubic dips between knots, are clamped to
                    // zero; no cap is applied above.
                    if (result < 0)
                        result = 0;
                    // Positions past outData's end are skipped instead of throwing, so a short
                    // array gets only the low part of the curve; 65536 entries hold all of it.
                    if (k < outData.Length)
                    {
                        outData[k] = result;
                    }

                }
            }
        }

        //=============================================
        //  DESCRIPTION  
        //   matrixMulti function called by calcTristimulus function
        //=============================================
        private void matrixMulti(ref double[] A, ref double[] B, ref double[] C)
        {
            int i, j;
            // Products are built in tmp and written to C only at the end, so C may be the same
            // array as A or B without corrupting the result.
            double[,] T = new double[3, 3];
            double[,] G = new double[3, 3];
            double[,] tmp = new double[3, 3];

            // A wrong length sets the caller's C reference to null through ref, so callers must
            // check C for null after the call. Otherwise C must already hold 9 elements, since the
            // result is written into it.
            if (A.Length != 9 || B.Length != 9 || C.Length != 9)
            {
                C = null;
                return;
            }

            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    // Element (i, j) is at index 3·i + j in row-major order; for example, index 5
                    // is row 1, column 2.
                    T[i, j] = A[3 * i + j];
                    G[i, j] = B[3 * i + j];
                }
            }

            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    // Each result element is row i of A dotted with column j of B, giving C = A ×
                    // B.
                    tmp[i, j] = T[i, 0] * G[0, j] + T[i, 1] * G[1, j] + T[i, 2] * G[2, j];
                }
            }

            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    C[3 * i + j] = tmp[i, j];
                }
            }
        }

        //=============================================
        //  DESCRIPTION  
        //   matrixInverse function called by calcTristimulus function
        //=============================================
        private void matrixInverse(ref double[] A, ref double[] B)
        {
            int i, j, k;
            double factor;
            // O starts as the identity and gets the same row operations as R. When R has become
            // the identity, O holds the inverse.
            double[,] O = new double[3, 3];
            double[,] R = new double[3, 3];

            // As in matrixMulti, a wrong length nulls the caller's B reference. Otherwise B must
            // already hold 9 elements, because results are written into it and no new array is
            // made.
            if (A.Length != 9 || B.Length != 9)
            {
                B = null;
                return;
            }

            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    R[i, j] = A[3 * i + j];
                    O[i, j] = (i == j) ? 1.0f : 0.0f;
                }
            }

            for (i = 0; i < 3; i++)
            {
                // Rows are never swapped, so a zero on the diagonal at step i, after the earlier
                // eliminations, makes the method null B and return.
                if (R[i, i] != 0)
                {
                    factor = 1.0f / R[i, i];
                }
                else
                {
                    B = null;
                    return;
                }

                for (j = 0; j < 3; j++)
                {
                    // Scaling row i makes its pivot 1; doing the same to O keeps the two matrices
                    // in step.
                    R[i, j] *= factor;
                    O[i, j] *= factor;
                }

                for (j = 0; j < 3; j++)
                {
                    if (i != j)
                    {
                        // factor is read before row j changes, then row i times factor is
                        // subtracted, clearing column i from every other row.
                        factor = R[j, i];
                        for (k = 0; k < 3; k++)
                        {
                            R[j, k] -= R[i, k] * factor;
                            O[j, k] -= O[i, k] * factor;
                        }
                    }
                }
            }


            // The result is copied out only after elimination ends and A was read at the start, so
            // A and B may be the same array.
            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    B[3 * i + j] = O[i, j];
                }
            }

        }


        //=============================================
        //  DESCRIPTION  
        //   Calc CT value: 
        //      (1) Convert the data in CIE 1931 color space to CIE 1960 uv color space 
        //      (2) Calc Tcp(CT) and Duv(delta) value by interpole method
        //
        //  RETURN DATA  
        //      success: 1
        //      fail: 0    
        //=============================================
        public int calcColotTemp(double X, double Y, double Z, out double CT, out double delta)
        {
            // Both outputs stay at -1 on each path that returns 0.
            CT = -1.0;
            delta = -1.0;

            // Input is rejected only when all three components are below 1e-20; one tiny component
            // alone passes.
            if (X < 1e-20 && Y < 1e-20 && Z < 1e-20)
            {
                return 0;
            }

            // Example: X = Y = Z = 1 gives a denominator of 19, so u = 4/19 ≈ 0.2105 and v = 6/19
            // ≈ 0.3158.
            double u = 4 * X / (X + 15 * Y + 3 * Z);
            double v = 6 * Y / (X + 15 * Y + 3 * Z);

            double correctV, tmpV;
            double preTmpV = 0;
            tmpV = 0.0;
            double gain_factor, cal_u, cal_v;
            int cal_count;
            // Walks the 31 rows of uvt, which hold a u, a v and a slope in columns 0, 1 and 2.
            // tmpV is the offset in v of the measured point from the line through that row's point
            // with that slope.
            for (cal_count = 0; cal_count < 31; cal_count++)
            {
                tmpV = v - uvt[cal_count, 1] - uvt[cal_count, 2] * (u - uvt[cal_count, 0]);

                // A sign change between consecutive rows means the point lies between their two
                // lines; zero counts as non-negative. The cal_count > 0 test ensures row cal_count
                // − 1 exists for the interpolation below.
                if (cal_count > 0 && ((tmpV < 0 && preTmpV >= 0) || (tmpV >= 0 && preTmpV < 0)))
                {
                    break;
                }
                preTmpV = tmpV;

            }

            // Reaching 31 means no sign change anywhere in the table, so the point is outside its
            // span and the outputs stay -1.
            if (cal_count == 31)
                return 0;

            // Dividing by sqrt(1 + slope²) turns each offset in v into a perpendicular distance
            // from that row's line.
            correctV = tmpV / System.Math.Sqrt(1.0f + uvt[cal_count, 2] * uvt[cal_count, 2]);
            preTmpV = preTmpV / System.Math.Sqrt(1.0f + uvt[cal_count - 1, 2] * uvt[cal_count - 1, 2]);
            // gain_factor is the fraction of the way from row cal_count − 1 to row cal_count;
            // distances 0.002 and -0.006 give 0.002 / 0.008 = 0.25. The two distances never share
            // a strict sign, so the denominator cannot be zero.
            gain_factor = preTmpV / (preTmpV - correctV);
            // rt is interpolated linearly and then inverted, so its entries are reciprocals of
            // temperature. For example, values 0.0002 and 0.0003 with factor 0.25 give 1 /
            // 0.000225 ≈ 4444.
            CT = 1.0f / ((rt[cal_count] - rt[cal_count - 1]) * gain_factor + rt[cal_count - 1]);

            // The same factor gives the matching point between the two rows, and delta is the uv
            // distance from that point to the measured (u, v).
            cal_u = (uvt[cal_count, 0] - uvt[cal_count - 1, 0]) * gain_factor + uvt[cal_count - 1, 0];
            cal_v = (uvt[cal_count, 1] - uvt[cal_count - 1, 1]) * gain_factor + uvt[cal_count - 1, 1];
            delta = System.Math.Sqrt((u - cal_u) * (u - cal_u) + (v - cal_v) * (v - cal_v));
            // delta is negative when the measured v lies below the interpolated point's v, and
            // positive otherwise.
            if ((v - cal_v) < 0)
                delta = -1.0f * delta;
            // 1 means success, with CT and delta both set.
            return 1;
        }
    }
}
