/*
 * Builds the projector's calibration tables from measured values and moves matrix registers to and
 * from the device. makeP1Data turns measured gray steps into a 4096-entry inverse gamma table for
 * one channel. makeM2Data derives a color matrix from measured primaries, makeM0Data derives a
 * gain from it and dataM1, and saveM2DataResult and loadM2DataFromResult keep a list of M2 results
 * sorted by bank number. makeColorProfile builds a primaries-to-XYZ matrix and fills a 17×17×17
 * lattice and its interpolation tables. logCalib shows test patterns for measurement, and the read
 * and write methods exchange dataM0, dataM1 and dataM2 with device registers one value at a time,
 * with process_type as the shared outcome flag that callers and each step check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        //ガンマキャリブレーション
        public void makeP1Data(int color)
        {
            // Builds the P1 table for one channel (color 0, 1 or 2) by inverting the measured gray
            // response: the measured steps are splined to 65536 points, normalized to 0..1, and
            // for each of 4096 target levels the first sample index that reaches the target
            // becomes the table entry.
            int i;
            int j;
            int gStep;
            double[] gData;
            double[] gSplineData = new double[65536];
            double[] gOutData = new double[65536];
            double maxValue;
            double targetVal;
            int count;

            // gammaCalibType picks how many gray steps were measured, and therefore the length of
            // gData that splineCalc receives. Any value outside 0–3 falls back to GSTEP_ORIGIN, as
            // case 0 does.
            switch (gammaCalibType)
            {
                case 0:
                    {
                        gStep = GSTEP_ORIGIN;
                        break;
                    }
                case 1:
                    {
                        gStep = 9;
                        break;
                    }
                case 2:
                    {
                        gStep = GSTEP_33;
                        break;
                    }
                case 3:
                    {
                        gStep = GSTEP_17;
                        break;
                    }
                default:
                    {
                        gStep = GSTEP_ORIGIN;
                        break;
                    }
            }
            // CopyTo copies the whole measurement array, so that array must hold no more than
            // gStep values or the copy throws; if it holds fewer, the remaining slots stay 0.
            gData = new double[gStep];

            switch (color)
            {
                case 0:
                    measureVal_GR.CopyTo(gData, 0);
                    break;
                case 1:
                    measureVal_GG.CopyTo(gData, 0);
                    break;
                case 2:
                    measureVal_GB.CopyTo(gData, 0);
                    break;
                default:
                    gData = null;
                    break;

            }


            // targetLUT must hold at least 4096 entries, because the search loop below reads
            // indices 0 to 4095.
            initTargetLUT();

            // Subtracting the first (darkest) reading from every later step and then zeroing it
            // shifts the curve so that it starts at 0. Index 0 is cleared last because every other
            // step needs its original value first.
            if (offsetDarkLevel)
            {
                for (i = 1; i < gStep; i++)
                {
                    gData[i] -= gData[0];
                }
                gData[0] = 0;
            }

            // A color other than 0–2 leaves gData null; reaching this check with null ends the
            // method with no P1 table written.
            if (gData == null)
            {
                return;
            }

            // splineCalc expands the gStep measured points into the 65536-entry gSplineData, so
            // each sample index maps onto the full 16-bit output range.
            splineCalc(ref gData, ref gSplineData);

            // The maximum starts at 0, so an all-negative or all-zero curve leaves maxValue at 0
            // and triggers the zero branch below.
            maxValue = 0;
            for (i = 0; i < 65536; i++)
            {
                if (gSplineData[i] >= maxValue)
                {
                    maxValue = gSplineData[i];
                }
            }

            // Normalizing by the peak puts the curve in 0..1, the same scale as targetLUT.
            // Example: a peak of 2000 and a sample of 500 give 0.25. With maxValue 0 every point
            // becomes 0, so a target of 0 maps to index 0 and any positive target maps to 65535.
            for (i = 0; i < 65536; i++)
            {
                if (maxValue > 0)
                {
                    gOutData[i] = gSplineData[i] / maxValue;
                }
                else
                {
                    gOutData[i] = 0;
                }
            }

            // Each target level is found with a fresh linear scan from index 0, giving the first
            // spline index whose normalized value is at least the target. Example: if the curve
            // first reaches 0.5 at index 30000, a target of 0.5 stores 30000.
            for (count = 0; count < 4096; count++)
            {
                targetVal = targetLUT[count];

                // The scan stops at 65535 when the curve never reaches the target, which happens
                // when the target is above the normalized peak or the curve is flat zero, so j
                // stays within a ushort.
                j = 0;
                while (gOutData[j] < targetVal)
                {
                    j++;
                    if (j >= 65535)
                    {
                        break;
                    }
                }
                if (j > 65535)
                {
                    j = 65535;
                }
                // Only the table for the requested channel is written; the other two keep their
                // previous contents.
                switch (color)
                {
                    case 0:
                        p1Red[count] = (ushort)j;
                        break;
                    case 1:
                        p1Green[count] = (ushort)j;
                        break;
                    case 2:
                        p1Blue[count] = (ushort)j;
                        break;

                }//switch
            }//for i
        }

        //色キャリブレーション： P0,P1,P2
        public void makeM2Data()
        {
            int i;
            int x;
            // Row 0 holds the X readings, row 1 the Y readings and row 2 the Z readings; columns
            // 0–2 take entries 1–3 of each measurement array, which are the three measured
            // primaries. Entry 0 is not used here.
            double[,] and = new double[3, 3];
            double[] datM1 = new double[9];
            double[] colXYZ = new double[9];
            double[] matInv = new double[9];
            double[] dataMax = new double[9];


            for (i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 0:
                        and[i, 0] = measureVal_CX[1];
                        and[i, 1] = measureVal_CX[2];
                        and[i, 2] = measureVal_CX[3];
                        break;
                    case 1:
                        and[i, 0] = measureVal_CY[1];
                        and[i, 1] = measureVal_CY[2];
                        and[i, 2] = measureVal_CY[3];
                        break;
                    case 2:
                        and[i, 0] = measureVal_CZ[1];
                        and[i, 1] = measureVal_CZ[2];
                        and[i, 2] = measureVal_CZ[3];
                        break;
                }
            }

			// The divisor is the sum of the three primaries' Y values. When it is zero, no
			// normalization is possible and the else branch writes an identity matrix.
			if((and[1, 0] + and[1, 1] + and[1, 2]) != 0)
			{
            for (i = 0; i < 3; i++)
            {
                for (x = 0; x < 3; x++)
                {
                    datM1[3 * i + x] = (short)(dataM1[3 * i + x]) / 8192.0;
                    // Each XYZ entry is divided by the total Y of the primaries, so the matrix
                    // describes the primaries relative to a combined luminance of 1. Example: Y
                    // readings of 20, 70 and 10 give a divisor of 100, so a red X of 40 becomes
                    // 0.4.
                    colXYZ[3 * i + x] = and[i, x] / (and[1, 0] + and[1, 1] + and[1, 2]);
                }
            }

            // The normalized primary matrix is inverted and then passed to matrixMulti with
            // coeff_calc; the product in dataMax is the new M2 in floating point.
            matrixInverse(ref colXYZ, ref matInv);
            matrixMulti(ref matInv, ref coeff_calc, ref dataMax);

            // dataM2 stores each coefficient as 16-bit two's complement with 4096 equal to 1.0.
            // Example: 1.25 becomes 5120, and -0.5 becomes 65536 - 2048 = 63488, which makeM0Data
            // reads back as (short)63488 = -2048, i.e. -0.5.
            for (i = 0; i < 3; i++)
            {
                for (x = 0; x < 3; x++)
                {
                    if (dataMax[3 * i + x] >= 0)
                    {
                        dataM2[3 * i + x] = (ushort)(dataMax[3 * i + x] * 4096);

                    }
                    else
                    {
                        dataM2[3 * i + x] = (ushort)(65536 + (dataMax[3 * i + x] * 4096));
                    }
                }
            }
			}
			else
			{
				// Identity fallback: 4096 on the diagonal (1.0 in the 4096 scale) and 0 elsewhere.
				for (i = 0; i < 3; i++)
				{
					for (x = 0; x < 3; x++)
					{
						if (i == x)
						{
							dataM2[3 * i + x] = 4096;
						}
						else
						{
							dataM2[3 * i + x] = 0;
						}
					}
				}
			}
        }

        /// <summary>
        /// Inserts the current dataM2 and bankNo_M2 into result lists that already hold num entries
        /// sorted by ascending bank number. Both arrays need room for num + 1 entries
        /// (dataM2_result for 9 × (num + 1) values).
        /// </summary>
        public void saveM2DataResult(int num)
        {
            int i;
            int j = num;

            // Walking down from the end, every entry with a larger bank number moves up one slot
            // and j follows it down, so j ends at the insertion point. Example: banks [1,3,5], num
            // 3, new bank 4: 5 moves to slot 3, j becomes 2, and the result is [1,3,4,5]. An equal
            // bank number is not greater, so a duplicate is placed after the existing one.
            for (i = num; i > 0; i--)
            {
                if (bankNo_M2_result[i - 1] > bankNo_M2)
                {
                    bankNo_M2_result[i] = bankNo_M2_result[i - 1];
                    for (int x = 0; x < 9; x++)
                    {
                        dataM2_result[x + 9 * i] = dataM2_result[x + 9 * (i - 1)];
                    }
                    j = i - 1;
                }
            }
            // With no shift at all, j is still num and the new entry is appended at the end.
            bankNo_M2_result[j] = bankNo_M2;
            for (int x = 0; x < 9; x++)
            {
                dataM2_result[x + 9 * j] = dataM2[x];
            }
        }

        /// <summary>
        /// Restores dataM2 and bankNo_M2 from result slot num; num must be below the number of
        /// stored entries.
        /// </summary>
        public void loadM2DataFromResult(int num)
        {
            for (int i = 0; i < 9; i++)
            {
                dataM2[i] = dataM2_result[num * 9 + i];
            }
            bankNo_M2 = bankNo_M2_result[num];
        }


        public void makeM0Data()
        {
            int i;
            int x;
            double temp;
            double[] datM1 = new double[9];
            double[] datM2 = new double[9];
            double[] datM0 = new double[9];
            double matMax;


            // dataM1 uses a scale of 8192 for 1.0 and dataM2 uses 4096, both read as signed 16-bit
            // values through the short cast. Example: a dataM1 value of 8192 becomes 1.0, and
            // 57344 becomes (short)57344 = -8192, i.e. -1.0.
            for (i = 0; i < 3; i++)
            {
                for (x = 0; x < 3; x++)
                {
                    datM1[3 * i + x] = (short)(dataM1[3 * i + x]) / 8192.0;
                    datM2[3 * i + x] = (short)(dataM2[3 * i + x]) / 4096.0;
                }
            }

            // matrixMulti combines M2 and M1 into datM0, the effective 3×3 matrix.
            matrixMulti(ref datM2, ref datM1, ref datM0);

            // Each row sum is that output channel's response to full input on all three channels,
            // and matMax keeps the largest one.
            matMax = 0;
            for (i = 0; i < 3; i++)
            {
                temp = datM0[3 * i] + datM0[3 * i + 1] + datM0[3 * i + 2];
                if (temp >= matMax)
                {
                    matMax = temp;
                }
            }

            // If any row would exceed 1.0, all three M0 gains are set to 32768 / matMax (32768
            // equal to 1.0), so the largest row lands at 1.0. Example: matMax 1.25 gives 26214.
            // Otherwise each gain stays at 32768, meaning no reduction. All three gains always get
            // the same value.
            if (matMax > 1)
            {
                for (i = 0; i < 3; i++)
                {
                    dataM0[i] = (ushort)((1.0 / matMax) * 32768.0);
                }
            }
            else
            {
                for (i = 0; i < 3; i++)
                {
                    dataM0[i] = 32768;
                }
            }
        }

        // Color Profile作成
        public bool makeColorProfile(double[,] color_space, double[,] white_point, double gamma)
        {
            double rX, rY, gX, gY, bX, bY, wpX, wpY;
            double[] matrix = new double[9];
            double[] matrixInv = new double[9];
            double Xw, Yw, Zw, S1, S2, S3;

            //色域、白色点：0:X,1:Y
            rX = color_space[0, 0];
            // color_space rows 0, 1 and 2 hold the three primaries and columns 0 and 1 their
            // chromaticity x and y; white_point row 0 holds the white point's x and y.
            rY = color_space[0, 1];
            gX = color_space[1, 0];
            gY = color_space[1, 1];
            bX = color_space[2, 0];
            bY = color_space[2, 1];
            wpX = white_point[0, 0];
            wpY = white_point[0, 1];

            //Y=1を仮定し、それぞれ値を割って色度を求める。求めた色度の確認。
            if (rY != 0 && gY != 0 && bY != 0 && wpY != 0)
            {
                // Each column is one primary's XYZ with Y set to 1, from its chromaticity: X =
                // x/y, Y = 1, Z = (1 - x - y)/y. Example: a primary at (0.64, 0.33) gives X 1.939,
                // Y 1 and Z 0.0909.
                matrix[0] = rX / rY;
                matrix[1] = gX / gY;
                matrix[2] = bX / bY;
                matrix[3] = rY / rY;
                matrix[4] = gY / gY;
                matrix[5] = bY / bY;
                matrix[6] = (1 - rX - rY) / rY;
                matrix[7] = (1 - gX - gY) / gY;
                matrix[8] = (1 - bX - bY) / bY;

                //色度のマトリクスの逆行列を求める。
                matrixInverse(ref matrix, ref matrixInv);

                //マトリクスの逆行列の計算結果とY = 1 で割っ白色点？を掛けて、S = A-1(Xw,Yw,Zw)を求める。
                try
                {
                    // S1, S2 and S3 are the inverse matrix times the white point's XYZ at Y = 1;
                    // they are the amounts of each primary that together reproduce the white
                    // point.
                    S1 = matrixInv[0] * (wpX / wpY) + matrixInv[1] * (wpY / wpY) + matrixInv[2] * ((1.0 - wpX - wpY) / wpY);
                    S2 = matrixInv[3] * (wpX / wpY) + matrixInv[4] * (wpY / wpY) + matrixInv[5] * ((1.0 - wpX - wpY) / wpY);
                    S3 = matrixInv[6] * (wpX / wpY) + matrixInv[7] * (wpY / wpY) + matrixInv[8] * ((1.0 - wpX - wpY) / wpY);
                }
                catch
                {
                    return false;
                }
                // それぞれの成分にS1,S2,S3を掛けて色成分、白色点のx、yから求めたXw、Yw、Zwのベクトルを求める。
                matrix[0] *= S1;
                // Scaling column k by Sk makes the three columns sum to the white point's XYZ, so
                // full input on all channels produces the white point. The result is the
                // primaries-to-XYZ matrix used below.
                matrix[1] *= S2;
                matrix[2] *= S3;
                matrix[3] *= S1;
                matrix[4] *= S2;
                matrix[5] *= S3;
                matrix[6] *= S1;
                matrix[7] *= S2;
                matrix[8] *= S3;
            }
            else
            {
                return false;
            }


            // The lattice is computed first and the interpolation tables second; both use the same
            // gamma, so the two must be rebuilt together to stay consistent.
            calcL2ProfileWithMatrix(ref matrix, gamma);
            calcL2IpWithGamma(gamma);

            return true;
             
        }

        // Color Profileから行列を計算
        private void calcL2ProfileWithMatrix(ref double[] A, double gamma)
        {
            // Fills l2proRed, l2proGreen and l2proBlue with 17³ = 4913 lattice points: each grid
            // input is gamma-decoded, passed through the 3×3 matrix A, scaled and clamped to
            // 0..65535.
            int r, g, b;
            double temp;
            double outR, outG, outB, ratio;
            int addr;
            double[] M = new double[9];

            // A matrix that does not have exactly 9 entries leaves all three tables unchanged.
            if (A.GetLength(0) != 9)
            {
                return;
            }
            M = A;
            // temp is the first row sum, the X value of full white; the middle row sum is Y and
            // the last is Z. The branches pick whichever of X/Xnorm, Y and Z/Znorm is largest, and
            // ratio scales that one to exactly 1. At full white the largest channel then reaches
            // 65535 and the others stay below it.
            temp = M[0] + M[1] + M[2];
            if ((temp / Xnorm) >= ((M[3] + M[4] + M[5]) / 1.0) &&
                (temp / Xnorm) >= ((M[6] + M[7] + M[8]) / Znorm))
            {
                ratio = Xnorm / temp;
            }
            else if ((M[3] + M[4] + M[5]) / 1.0 >temp / Xnorm && 
                (M[3] + M[4] + M[5]) / 1.0 >(M[6] + M[7] + M[8]) / Znorm)
            {
                ratio = 1.0 / (M[3] + M[4] + M[5]);
            }
            else
            {
                ratio = Znorm / (M[6] + M[7] + M[8]);
            }
            // Each axis has 17 points, 0 to 16; a point's input level is r/16 (and g/16, b/16)
            // raised to gamma, so 16 is full input.
            for (r = 0; r < 17; r++)
            {
                for (g = 0; g < 17; g++)
                {
                    for (b = 0; b < 17; b++)
                    {


                        outR = (M[0] * Math.Pow((double)r / 16.0, gamma) +
                            M[1] * Math.Pow((double)g / 16.0, gamma) +
                            M[2] * Math.Pow((double)b / 16.0, gamma));
                        outG = (M[3] * Math.Pow((double)r / 16.0, gamma) +
                            M[4] * Math.Pow((double)g / 16.0, gamma) +
                            M[5] * Math.Pow((double)b / 16.0, gamma));
                        outB = (M[6] * Math.Pow((double)r / 16.0, gamma) +
                            M[7] * Math.Pow((double)g / 16.0, gamma) +
                            M[8] * Math.Pow((double)b / 16.0, gamma));

                        // The three outputs are normalized by Xnorm, 1 and Znorm, the same
                        // divisors used to choose ratio, then scaled to 16 bits. Out-of-range
                        // values from the matrix are clamped rather than wrapped when cast to
                        // ushort.
                        outR = outR * ratio / Xnorm * 65535.0;
                        outG = outG * ratio / 1.0 * 65535.0;
                        outB = outB * ratio / Znorm * 65535.0;
                        if (outR < 0)
                        {
                            outR = 0;
                        }
                        if (outG < 0)
                        {
                            outG = 0;
                        }
                        if (outB < 0)
                        {
                            outB = 0;
                        }
                        if (outR > 65535)
                        {
                            outR = 65535;
                        }
                        if (outG > 65535)
                        {
                            outG = 65535;
                        }
                        if (outB > 65535)
                        {
                            outB = 65535;
                        }

                        // Addresses put the 16³ interior points first (0–4095), then the faces
                        // where exactly one axis is 16 (4096, 4352 and 4608, 256 each), then the
                        // three edges (4864, 4880 and 4896, 16 each), then the corner at 4912.
                        // Exactly one case matches each point. Example: r = 16, g = 3, b = 5 gives
                        // 4096 + 48 + 5 = 4149.
                        addr = 0;
                        if (r < 16 && g < 16 && b < 16)
                        {
                            //Normal
                            addr = 16 * 16 * r + 16 * g + b;
                        }
                        if (r == 16 && g < 16 && b < 16)
                        {
                            //R=16の面
                            addr = 16 * 16 * 16 + 16 * g + b;
                        }
                        if (r < 16 && g == 16 && b < 16)
                        {
                            //G=16
                            addr = 16 * 16 * 17 + 16 * r + b;
                        }
                        if (r < 16 && g < 16 && b == 16)
                        {
                            //B=16
                            addr = 16 * 16 * 18 + 16 * r + g;
                        }
                        if (r == 16 && g == 16 && b < 16)
                        {
                            //RとGが同時に16
                            addr = 16 * 16 * 19 + b;
                        }
                        if (r == 16 && g < 16 && b == 16)
                        {
                            //RとBが同時に16
                            addr = 16 * 16 * 19 + 16 + g;
                        }
                        if (r < 16 && g == 16 && b == 16)
                        {
                            //GとBが同時に16
                            addr = 16 * 16 * 19 + 32 + r;
                        }
                        if (r == 16 && g == 16 && b == 16)
                        {
                            //R,G,Bが同時に16
                            addr = 16 * 16 * 19 + 48;
                        }

                        l2proRed[addr] = (ushort)(outR);
                        l2proGreen[addr] = (ushort)(outG);
                        l2proBlue[addr] = (ushort)(outB);
                    }
                }
            }
        }

        // ガンマでLUTのポイントを計算
        private void calcL2IpWithGamma(double gamma)
        {
            // Fills three identical 4096-entry tables with each input code's position inside its
            // lattice segment after gamma, with 32768 standing for the segment's upper end.
            int r, g, b;
            double out1, out2, out3, lutVal;
            double mVal = 0;

            // Code 256r + g lies in segment r, between lattice points r/16 and (r+1)/16.
            for (r = 0; r < 16; r++)
            {
                for (g = 0; g < 256; g++)
                {
                    out1 = Math.Pow((double)r / 16.0, gamma);
                    out2 = Math.Pow((double)(r + 1) / 16.0, gamma);
                    // out3 is the gamma-decoded value of the input code on a 0..4095 scale, and
                    // out1 and out2 are the segment's decoded end points. Their ratio gives the
                    // fraction along the segment. Example: gamma 1, r 0 and g 128 give
                    // (128/4095)/(1/16) = 0.5001, stored as 16388.
                    out3 = Math.Pow((double)(256 * r + g) / 4095.0, gamma);
                    lutVal = (out3 - out1) / (out2 - out1);
                    // The value at code 16 is kept before the second loop overwrites codes 0–15,
                    // because that loop needs it as its end point.
                    if (r == 0 && g == 16)
                    {
                        mVal = lutVal;
                    }
                    l2ipRed[256 * r + g] = (ushort)(lutVal * 32768);
                    l2ipGreen[256 * r + g] = (ushort)(lutVal * 32768);
                    l2ipBlue[256 * r + g] = (ushort)(lutVal * 32768);
                }
            }
            // Codes 0 to 15 are replaced with a straight line from 0 up toward the code-16 value,
            // and code 16 keeps its own value. Example: gamma 1 gives mVal = 256/4095 = 0.0625, so
            // b = 8 stores 1024.
            for (b = 0; b < 16; b++)
            {
                double temp = (double)((mVal / (double)16) * (double)b);
                l2ipRed[b] = (ushort)(temp * 32768);
                l2ipGreen[b] = (ushort)(temp * 32768);
                l2ipBlue[b] = (ushort)(temp * 32768);
            }
        }

        /// <summary>
        /// Shows the measurement pattern for step 0 to 14 and returns how long to wait before
        /// measuring, or 0 when setting the pattern leaves process_type other than DO. Steps 0–2
        /// drive one of the three levels at 4095, steps 3–5 drive two of them, step 6 drives all at
        /// 0, steps 7–13 drive all three equally in steps of 512, and step 14 drives all at 4095.
        /// </summary>
        public double logCalib(int step)
        {
            double logTime;

            // Darker patterns get longer waits: 4.0 for the black and 512 levels, 3.0 for 1024 and
            // 1536, and 2.0 for the rest.
            switch (step)
            {
                case 0:
                    setSaxPatternLevel(4095, 0, 0);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 1:
                    setSaxPatternLevel(0, 4095, 0);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 2:
                    setSaxPatternLevel(0, 0, 4095);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 3:
                    setSaxPatternLevel(0, 4095, 4095);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 4:
                    setSaxPatternLevel(4095, 0, 4095);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 5:
                    setSaxPatternLevel(4095, 4095, 0);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 6:
                    setSaxPatternLevel(0, 0, 0);
                    logTime = 4.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 7:
                    setSaxPatternLevel(512, 512, 512);
                    logTime = 4.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 8:
                    setSaxPatternLevel(1024, 1024, 1024);
                    logTime = 3.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 9:
                    setSaxPatternLevel(1536, 1536, 1536);
                    logTime = 3.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 10:
                    setSaxPatternLevel(2048, 2048, 2048);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 11:
                    setSaxPatternLevel(2560, 2560, 2560);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 12:
                    setSaxPatternLevel(3072, 3072, 3072);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 13:
                    setSaxPatternLevel(3584, 3584, 3584);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                case 14:
                    setSaxPatternLevel(4095, 4095, 4095);
                    logTime = 2.0;
                    if (process_type != AppControl.ProcessType.DO)
                    {
                        return 0;
                    }
                    break;
                // A step outside 0–14 sets no pattern and returns 4.0 without checking
                // process_type.
                default:
                    logTime = 4.0;
                    break;
            }
            return logTime;
        }

        /// <summary>
        /// Writes one matrix to the device, one register per coefficient: type 0 writes the 3
        /// dataM0 gains, type 1 writes the 9 dataM1 values, and type 2 or any other value writes
        /// the 9 dataM2 values. backup only matters for type 2, where it sends dataM2_backup
        /// instead. The outcome is left in process_type.
        /// </summary>
        public void writeMatrixToSAX(int type, bool backup)
        {
            // These projector types use the register layout in writeMatrixToSAX_ZEUS, so the call
            // is passed on unchanged.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1
                || Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5
                )
            {
                writeMatrixToSAX_ZEUS(type, backup);
                return;
            }

            bool rtn;
            int trial;
            int num;
            ushort write_addr = 0;
            ushort write_data = 0;
            int cnt, j, k;

            // The device is switched to compatible mode before any register access and back with
            // setToCEDIA at the end; a failure in the switch ends the method before anything is
            // written.
            setToCompatible();
            if (process_type != AppControl.ProcessType.DO)
            {
                return;
            }
            Program.mainCtrl.sendN_Comp();

            switch (type)
            {
                case 0:
                    num = 3;
                    break;
                case 1:
                    num = 9;
                    break;
                case 2:
                    num = 9;
                    break;
                default:
                    num = 9;
                    break;
            }

            // Registers are consecutive from the type's base: 0x24–0x26 for M0, 0x27–0x2F for M1
            // and 0x30–0x38 for M2.
            for (cnt = 0; cnt < num; cnt++)
            {
                switch (type)
                {
                    case 0:
                        write_data = dataM0[cnt];
                        write_addr = (ushort)(0x24 + cnt);
                        break;
                    case 1:
                        write_data = dataM1[cnt];
                        write_addr = (ushort)(0x27 + cnt);
                        break;
                    case 2:
                        if (backup)
                        {
                            write_data = dataM2_backup[cnt];
                        }
                        else
                        {
                            write_data = dataM2[cnt];
                        }
                        write_addr = (ushort)(0x30 + cnt);
                        break;
                    default:
                        write_data = dataM2[cnt];
                        write_addr = (ushort)(0x30 + cnt);
                        break;
                }

                // The receive status is reset once per register, before its retry loop starts.
                rcv_status = NOT_DONE_YET;
                for (trial = 0; trial < TRIALNUM; trial++)
                {
                    // The timeout timer runs for each attempt and is stopped after the reply wait,
                    // whether the command was sent or not.
                    timeout_timer.Start();

                    Thread.Sleep(WAIT_TIME_CMP);
                    rtn = setC01(write_addr, write_data);
                    if (rtn)
                    {
                        // The loop polls every SN_NUM milliseconds until rcv_flag drops;
                        // rcv_status and returnCode are then read for the result.
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag);

                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        // Only OK_RECEIVE with a returnCode of 0 counts as success; a nonzero
                        // code, a timeout, a disconnect and no reply each map to their own
                        // error_code.
                        switch (rcv_status)
                        {
                            case NOT_RECEIVE:
                                error_code = ErrorCode.NULL;
                                break;
                            case OK_RECEIVE:
                                if (returnCode.CompareTo((CmdProc.ErrorParam)0x00) == 0)
                                {
                                    error_code = ErrorCode.SUCCESS;
                                }
                                else
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case TIMEOUT_EXEC:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case DISCONNECT:
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    if (error_code == ErrorCode.SUCCESS)
                    {
                        // Setting trial to TRIALNUM ends the retry loop, so the next register is
                        // written.
                        trial = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        // A device error or timeout is retried; only the last trial gives up,
                        // setting TOP.
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // After a disconnect, the network is reopened up to CONNECT_TRIALNUM
                        // times. If it comes back, the next trial resends the same register; if
                        // not, process_type becomes RE_BOOT.
                        for (j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // With no valid response, the connection is shut down fully before
                        // reconnecting, unlike the disconnect case.
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);

                        for (k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        // NOT_RECEIVE, a failed send, and any other code end the write at once
                        // without switching back to CEDIA mode.
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = AppControl.ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                }
            }
            // Reached after every register has gone through its retry loop; the device returns to
            // its normal mode.
            setToCEDIA();
            if (process_type != AppControl.ProcessType.DO)
            {
                return;
            }
        }

        /// <summary>
        /// Same sequence as writeMatrixToSAX with a register layout moved up by 0x10: M0 at
        /// 0x34–0x36, M1 at 0x37–0x3F, M2 at 0x40–0x48.
        /// </summary>
        public void writeMatrixToSAX_ZEUS(int type, bool backup)
        {

            bool rtn;
            int trial;
            int num;
            ushort write_addr = 0;
            ushort write_data = 0;
            int cnt, j, k;

            setToCompatible();
            if (process_type != AppControl.ProcessType.DO)
            {
                return;
            }
            Program.mainCtrl.sendN_Comp();

            switch (type)
            {
                case 0:
                    num = 3;
                    break;
                case 1:
                    num = 9;
                    break;
                case 2:
                    num = 9;
                    break;
                default:
                    num = 9;
                    break;
            }

            for (cnt = 0; cnt < num; cnt++)
            {
                // The register addresses differ from writeMatrixToSAX, but the source arrays and
                // the backup handling are the same.
                switch (type)
                {
                    case 0:
                        write_data = dataM0[cnt];
                        write_addr = (ushort)(0x34 + cnt);
                        break;
                    case 1:
                        write_data = dataM1[cnt];
                        write_addr = (ushort)(0x37 + cnt);
                        break;
                    case 2:
                        if (backup)
                        {
                            write_data = dataM2_backup[cnt];
                        }
                        else
                        {
                            write_data = dataM2[cnt];
                        }
                        write_addr = (ushort)(0x40 + cnt);
                        break;
                    default:
                        write_data = dataM2[cnt];
                        write_addr = (ushort)(0x40 + cnt);
                        break;
                }

                // Retry, timeout and reconnect handling here matches writeMatrixToSAX case for
                // case, so a change to one usually belongs in both.
                rcv_status = NOT_DONE_YET;
                for (trial = 0; trial < TRIALNUM; trial++)
                {
                    timeout_timer.Start();

                    Thread.Sleep(WAIT_TIME_CMP);
                    rtn = setC01(write_addr, write_data);
                    if (rtn)
                    {
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag);

                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        switch (rcv_status)
                        {
                            case NOT_RECEIVE:
                                error_code = ErrorCode.NULL;
                                break;
                            case OK_RECEIVE:
                                if (returnCode.CompareTo((CmdProc.ErrorParam)0x00) == 0)
                                {
                                    error_code = ErrorCode.SUCCESS;
                                }
                                else
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case TIMEOUT_EXEC:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case DISCONNECT:
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    if (error_code == ErrorCode.SUCCESS)
                    {
                        trial = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        for (j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);

                        for (k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = AppControl.ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                }
            }
            setToCEDIA();
            if (process_type != AppControl.ProcessType.DO)
            {
                return;
            }
        }

        /// <summary>
        /// Reads a matrix back from the device into dataM0 (3 values, type 0), dataM1 (9, type 1)
        /// or dataM2 (9, type 2 or any other value), with backup sending type 2 into dataM2_backup.
        /// Projector types named below are passed to readMatrixFromSAX_ZEUS.
        /// </summary>
        public void readMatrixFromSAX(int type, bool backup)
        {
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1
                || Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5
                )
            {
                readMatrixFromSAX_ZEUS(type, backup);
                return;
            }

            bool rtn;
            int num;
            int trial;
            ushort read_addr = 0;
            ushort read_data = 0;
            int cnt, j, k;
            byte[] result;
            int i;
            string str;
            bool bRes;

            // Same mode switch as writing: compatible mode first, and nothing is read if that
            // leaves process_type other than DO.
            setToCompatible();
            if (process_type != AppControl.ProcessType.DO)
            {
                return;
            }
            Program.mainCtrl.sendN_Comp();

            switch (type)
            {
                case 0:
                    num = 3;
                    break;
                case 1:
                    num = 9;
                    break;
                case 2:
                    num = 9;
                    break;
                default:
                    num = 9;
                    break;
            }

            // Addresses match writeMatrixToSAX, so a value written there reads back from the same
            // register.
            for (cnt = 0; cnt < num; cnt++)
            {
                switch (type)
                {
                    case 0:
                        read_addr = (ushort)(0x24 + cnt);
                        break;
                    case 1:
                        read_addr = (ushort)(0x27 + cnt);
                        break;
                    case 2:
                        read_addr = (ushort)(0x30 + cnt);
                        break;
                    default:
                        read_addr = (ushort)(0x30 + cnt);
                        break;
                }

                rcv_status = NOT_DONE_YET;
                for (trial = 0; trial < TRIALNUM; trial++)
                {
                    timeout_timer.Start();

                    Thread.Sleep(WAIT_TIME_CMP);
                    // getC01 requests one register; the reply is picked up through the same
                    // rcv_flag polling as writes.
                    rtn = getC01(read_addr);
                    if (rtn)
                    {
                        do
                        {
                            Thread.Sleep(SN_NUM);
                        } while (rcv_flag);

                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        // On a read, the NOT_RECEIVE status is the case that carries data and
                        // counts as success; OK_RECEIVE is treated as a device error.
                        switch (rcv_status)
                        {
                            case NOT_RECEIVE:
                                // The first rcvLength bytes of rcvData are copied out and decoded
                                // as ASCII.
                                result = new byte[rcvLength];
                                for (i = 0; i < rcvLength; i++)
                                {
                                    result[i] = rcvData[i];
                                }
                                str = Encoding.ASCII.GetString(result);
                                // The reply text is parsed as hexadecimal, so "1000" becomes 4096.
                                // Text that does not parse stores 0 and still counts as success.
                                bRes = ushort.TryParse(str, System.Globalization.NumberStyles.AllowHexSpecifier,
                                    null, out read_data);
                                if (!bRes)
                                {
                                    read_data = 0;
                                }
                                switch (type)
                                {
                                    case 0:
                                        dataM0[cnt] = read_data;
                                        break;
                                    case 1:
                                        dataM1[cnt] = read_data;
                                        break;
                                    case 2:
                                        if (backup)
                                        {
                                            dataM2_backup[cnt] = read_data;
                                        }
                                        else
                                        {
                                            dataM2[cnt] = read_data;
                                        }
                                        break;
                                    default:
                                        dataM2[cnt] = read_data;
                                        break;
                                }
                                error_code = ErrorCode.SUCCESS;
                                break;
                            case OK_RECEIVE:
                                error_code = ErrorCode.GET_ERRORCODE;
                                break;
                            case TIMEOUT_EXEC:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case DISCONNECT:
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    if (error_code == ErrorCode.SUCCESS)
                    {
                        trial = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                    {
                        // Device errors and timeouts move to the next trial. After the last trial
                        // the loop ends and the next register is read, with the array entry and
                        // process_type left as they were.
                        continue;
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        for (j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);

                        for (k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = AppControl.ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                }
            }
            // After all registers are read, the device returns to its normal mode; the read values
            // are already stored in the matrix arrays.
            setToCEDIA();
            if (process_type != AppControl.ProcessType.DO)
            {
                return;
            }
        }
    }
}
