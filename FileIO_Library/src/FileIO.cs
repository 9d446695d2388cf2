using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace FileIO_Library
{
    /// <summary>
    /// Reads and writes the program's result files: calibration data (.cbd) and log (.clog),
    /// colour profile (.prof), gamma data (.jgd) and picture-adjust data (MK5 and MK6 forms).
    /// Every method is static and reports a file that cannot be written or read (missing, short
    /// or of another kind) by returning false. Numbers are stored little-endian.
    /// </summary>
    public class FileIO
    {
        #region 定数
        // Header bytes as AppControl.changeHeaderToBytes builds them
        private const int HEADER_LENGTH = 128;
        // P1 and L2IP tables: 16 * 16 * 16 entries; L2PRO: 17 * 17 * 17
        private const int P1LUT_LENGTH = 16 * 16 * 16;
        private const int L2IPLUT_LENGTH = 16 * 16 * 16;
        private const int L2PROLUT_LENGTH = 17 * 17 * 17;
        // M2 has 9 values a bank; a result file holds one bank or the four result banks,
        // the initial backup holds all 32 banks
        private const int M2_LENGTH = 9;
        private const int M2_RESULT_BANKS = 4;
        private const int M2_BANKS = 32;
        // First line of a picture-adjust file
        private const string PICTURE_ADJUST_MK5 = "PictureAdjust MK5";
        private const string PICTURE_ADJUST_MK6 = "PictureAdjust MK6";
        #endregion

        /// <summary>
        /// Gamma tables of the three colours.
        /// </summary>
        public struct st_jgd_parame
        {
            public ushort[] red;
            public ushort[] green;
            public ushort[] blue;
        }

        /// <summary>
        /// Picture-adjust values, one per PM command (pm + the command's two letters), as the
        /// projector returns them; pmux is the user mode name. Null means not read and not sent.
        /// </summary>
        public struct st_parame
        {
            public byte[] pmpm, pman, pmdi, pmpr, pmcl, pmcc, pmgr, pmgg, pmgb, pmor, pmog, pmob, pmgt;
            public byte[] pmfw, pmfr, pmfg, pmfb, pmcn, pmbr, pmco, pmti, pmrn, pmmn, pmbn, pmgc, pmgf;
            public byte[] pmdr, pmdg, pmdb, pmrw, pmrr, pmrg, pmrb, pmkw, pmkr, pmkg, pmkb, pmcb;
            public byte[] pmar, pmao, pmay, pmag, pmac, pmab, pmam, pmhr, pmho, pmhy, pmhg, pmhc, pmhb, pmhm;
            public byte[] pmsr, pmso, pmsy, pmsg, pmsc, pmsb, pmsm, pmlr, pmlo, pmly, pmlg, pmlc, pmlb, pmlm;
            public byte[] pmcm, pmcd, pmla, pmlp, pmma, pmus, pmrp, pmen, pmdy, pmst, pmme, pmgm, pmll, pmtm, pmtl;
            public byte[] pmux;
        }

        #region Calibration data / log
        /// <summary>
        /// Calibration data: header, P1 red, green and blue tables, then the M2 values as given.
        /// </summary>
        public static bool SaveCaribData(string path, byte[] header, ushort[] p1Red, ushort[] p1Green, ushort[] p1Blue, ushort[] dataM2)
        {
            return WriteFile(path, w =>
            {
                w.Write(header, 0, HEADER_LENGTH);
                foreach (ushort[] table in new[] { p1Red, p1Green, p1Blue, dataM2 })
                {
                    WriteTable(w, table);
                }
            });
        }

        public static bool OpenCaribData(string path, ref byte[] header, ref ushort[] p1Red, ref ushort[] p1Green, ref ushort[] p1Blue, ref ushort[] dataM2)
        {
            byte[] data = ReadFile(path);
            int m2 = data == null ? 0 : CaribM2Count(data.Length);
            if (m2 == 0)
            {
                return false;
            }
            BinaryReader r = new BinaryReader(new MemoryStream(data));
            header = ReadHeader(r, header);
            p1Red = ReadTable(r, p1Red, P1LUT_LENGTH);
            p1Green = ReadTable(r, p1Green, P1LUT_LENGTH);
            p1Blue = ReadTable(r, p1Blue, P1LUT_LENGTH);
            dataM2 = ReadTable(r, dataM2, m2);
            return true;
        }

        /// <summary>
        /// True when path is a calibration-data file. head tells a result file (one M2 bank or the
        /// four result banks) from the initial backup, which holds every bank. The serial number
        /// in the header is not looked at: the caller compares it.
        /// </summary>
        public static bool checkCaribData(string path, out bool head)
        {
            byte[] data = ReadFile(path);
            int m2 = data == null ? 0 : CaribM2Count(data.Length);
            head = m2 == M2_LENGTH || m2 == M2_LENGTH * M2_RESULT_BANKS;
            return m2 != 0;
        }

        /// <summary>
        /// Calibration log: header, then the six measurement arrays, each after its count.
        /// </summary>
        public static bool SaveCaribLog(string path, byte[] header, double[] measureGR, double[] measureGG, double[] measureGB,
            double[] measureCX, double[] measureCY, double[] measureCZ)
        {
            return WriteFile(path, w =>
            {
                w.Write(header, 0, HEADER_LENGTH);
                foreach (double[] values in new[] { measureGR, measureGG, measureGB, measureCX, measureCY, measureCZ })
                {
                    w.Write(values.Length);
                    foreach (double v in values)
                    {
                        w.Write(v);
                    }
                }
            });
        }

        // Number of M2 values in a calibration-data file of this length, 0 when the length fits none
        private static int CaribM2Count(long length)
        {
            long m2 = (length - HEADER_LENGTH - 3 * 2 * P1LUT_LENGTH) / 2;
            bool fits = length % 2 == 0 && m2 > 0 && m2 % M2_LENGTH == 0 && m2 <= M2_LENGTH * M2_BANKS;
            return fits ? (int)m2 : 0;
        }
        #endregion

        #region Color profile
        /// <summary>
        /// Colour profile: header, L2PRO red, green, blue, then L2IP red, green, blue.
        /// </summary>
        public static bool SaveColorProfileData(string path, byte[] header, ushort[] l2proRed, ushort[] l2proGreen, ushort[] l2proBlue,
            ushort[] l2ipRed, ushort[] l2ipGreen, ushort[] l2ipBlue)
        {
            return WriteFile(path, w =>
            {
                w.Write(header, 0, HEADER_LENGTH);
                foreach (ushort[] table in new[] { l2proRed, l2proGreen, l2proBlue, l2ipRed, l2ipGreen, l2ipBlue })
                {
                    WriteTable(w, table);
                }
            });
        }

        public static bool OpenColorProfileData(string path, ref byte[] header, ref ushort[] l2proRed, ref ushort[] l2proGreen, ref ushort[] l2proBlue,
            ref ushort[] l2ipRed, ref ushort[] l2ipGreen, ref ushort[] l2ipBlue)
        {
            byte[] data = ReadFile(path);
            if (data == null || data.Length != HEADER_LENGTH + 3 * 2 * (L2PROLUT_LENGTH + L2IPLUT_LENGTH))
            {
                return false;
            }
            BinaryReader r = new BinaryReader(new MemoryStream(data));
            header = ReadHeader(r, header);
            l2proRed = ReadTable(r, l2proRed, L2PROLUT_LENGTH);
            l2proGreen = ReadTable(r, l2proGreen, L2PROLUT_LENGTH);
            l2proBlue = ReadTable(r, l2proBlue, L2PROLUT_LENGTH);
            l2ipRed = ReadTable(r, l2ipRed, L2IPLUT_LENGTH);
            l2ipGreen = ReadTable(r, l2ipGreen, L2IPLUT_LENGTH);
            l2ipBlue = ReadTable(r, l2ipBlue, L2IPLUT_LENGTH);
            return true;
        }
        #endregion

        #region Gamma
        /// <summary>
        /// Gamma data: red, green and blue, each after its count.
        /// </summary>
        public static bool SaveGammaData(string path, ref st_jgd_parame data)
        {
            st_jgd_parame gamma = data;
            return WriteFile(path, w =>
            {
                foreach (ushort[] table in new[] { gamma.red, gamma.green, gamma.blue })
                {
                    w.Write(table.Length);
                    WriteTable(w, table);
                }
            });
        }

        public static bool OpenGammaData(string path, ref st_jgd_parame data)
        {
            byte[] bytes = ReadFile(path);
            if (bytes == null)
            {
                return false;
            }
            BinaryReader r = new BinaryReader(new MemoryStream(bytes));
            try
            {
                st_jgd_parame gamma;
                gamma.red = ReadCountedTable(r);
                gamma.green = ReadCountedTable(r);
                gamma.blue = ReadCountedTable(r);
                if (r.BaseStream.Position != bytes.Length)
                {
                    return false;
                }
                data = gamma;
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        private static ushort[] ReadCountedTable(BinaryReader r)
        {
            int count = r.ReadInt32();
            if (count < 0 || count > (r.BaseStream.Length - r.BaseStream.Position) / 2)
            {
                throw new EndOfStreamException();
            }
            return ReadTable(r, null, count);
        }
        #endregion

        #region Picture adjust
        /// <summary>
        /// Picture-adjust data, ASCII text: the kind line, then one "field=hex bytes" line for
        /// every field that is not null. The MK5 and MK6 files differ in their kind line.
        /// </summary>
        public static bool SavePictureAdjustData_MK5(string path, st_parame param)
        {
            return SavePictureAdjustData(path, PICTURE_ADJUST_MK5, param);
        }

        public static bool SavePictureAdjustData_MK6(string path, st_parame param)
        {
            return SavePictureAdjustData(path, PICTURE_ADJUST_MK6, param);
        }

        /// <summary>
        /// Fields the file does not hold come back null.
        /// </summary>
        public static bool OpenPictureAdjustData_MK5(string path, ref st_parame param)
        {
            return OpenPictureAdjustData(path, PICTURE_ADJUST_MK5, ref param);
        }

        public static bool OpenPictureAdjustData_MK6(string path, ref st_parame param)
        {
            return OpenPictureAdjustData(path, PICTURE_ADJUST_MK6, ref param);
        }

        private static bool SavePictureAdjustData(string path, string kind, st_parame param)
        {
            StringBuilder text = new StringBuilder(kind + "\r\n");
            foreach (FieldInfo field in typeof(st_parame).GetFields())
            {
                byte[] value = (byte[])field.GetValue(param);
                if (value != null)
                {
                    text.Append(field.Name + "=" + BitConverter.ToString(value).Replace("-", "") + "\r\n");
                }
            }
            return WriteFile(path, w => w.Write(Encoding.ASCII.GetBytes(text.ToString())));
        }

        private static bool OpenPictureAdjustData(string path, string kind, ref st_parame param)
        {
            byte[] bytes = ReadFile(path);
            string[] lines = bytes == null ? new string[0] : Encoding.ASCII.GetString(bytes).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0 || lines[0] != kind)
            {
                return false;
            }
            object read = new st_parame();
            for (int n = 1; n < lines.Length; n++)
            {
                int eq = lines[n].IndexOf('=');
                FieldInfo field = eq < 0 ? null : typeof(st_parame).GetField(lines[n].Substring(0, eq));
                string hex = lines[n].Substring(eq + 1);
                if (field == null || hex.Length % 2 != 0)
                {
                    return false;
                }
                byte[] value = new byte[hex.Length / 2];
                for (int i = 0; i < value.Length; i++)
                {
                    if (!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier, null, out value[i]))
                    {
                        return false;
                    }
                }
                field.SetValue(read, value);
            }
            param = (st_parame)read;
            return true;
        }
        #endregion

        #region File access
        // Builds the file in memory, then writes it; false when the path cannot be written
        private static bool WriteFile(string path, Action<BinaryWriter> write)
        {
            try
            {
                MemoryStream data = new MemoryStream();
                using (BinaryWriter w = new BinaryWriter(data))
                {
                    write(w);
                }
                File.WriteAllBytes(path, data.ToArray());
                return true;
            }
            catch (Exception e) when (IsFileError(e))
            {
                return false;
            }
        }

        // The whole file, or null when it cannot be read
        private static byte[] ReadFile(string path)
        {
            try
            {
                return File.ReadAllBytes(path);
            }
            catch (Exception e) when (IsFileError(e))
            {
                return null;
            }
        }

        private static bool IsFileError(Exception e)
        {
            return e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException;
        }

        private static void WriteTable(BinaryWriter w, ushort[] table)
        {
            foreach (ushort v in table)
            {
                w.Write(v);
            }
        }

        // Reads count values into table, or into a new array when table cannot hold them
        private static ushort[] ReadTable(BinaryReader r, ushort[] table, int count)
        {
            if (table == null || table.Length < count)
            {
                table = new ushort[count];
            }
            for (int i = 0; i < count; i++)
            {
                table[i] = r.ReadUInt16();
            }
            return table;
        }

        private static byte[] ReadHeader(BinaryReader r, byte[] header)
        {
            if (header == null || header.Length < HEADER_LENGTH)
            {
                header = new byte[HEADER_LENGTH];
            }
            r.Read(header, 0, HEADER_LENGTH);
            return header;
        }
        #endregion
    }
}
