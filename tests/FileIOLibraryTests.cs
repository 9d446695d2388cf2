/*
 * Writes each kind of FileIO result file into a temporary folder and reads it back: calibration
 * data, calibration logs, colour profiles, gamma data and picture-adjust data in its MK5 and MK6
 * forms. Table builds recognisable ushort arrays and Header builds a 128-byte header, so a shifted
 * or swapped block shows up as a mismatch. Besides the round trips, the tests check that readers
 * refuse a text file, a missing file, a truncated file or the other picture-adjust form. They also
 * check what a failed read leaves in its target.
 */
using System;
using System.IO;
using System.Text;
using FileIO_Library;
using Xunit;

namespace Tests
{
    // The result files that FileIO writes and reads back.
    public class FileIOLibraryTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fileio-" + Guid.NewGuid().ToString("N"));

        public FileIOLibraryTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(_dir, name);
        }

        /// <summary>
        /// Each entry is i * 7 + seed. For example, Table(3, 4) gives 4, 11, 18. The seed tells
        /// apart tables of the same length, so swapped r, g and b blocks would not compare equal.
        /// The largest value here, 4912 * 7 + 6 = 34390, stays below the ushort limit.
        /// </summary>
        private static ushort[] Table(int length, int seed)
        {
            var table = new ushort[length];
            for (int i = 0; i < length; i++) table[i] = (ushort)(i * 7 + seed);
            return table;
        }

        // A calibration-data header as AppControl.changeHeaderToBytes lays it out (serial at 20).
        private static byte[] Header(string serial)
        {
            // Eight ASCII digits sit at offset 0 and the eight-character serial at offset 20. Byte
            // 28 is set to 3, and every other byte stays zero.
            var header = new byte[128];
            Encoding.ASCII.GetBytes("2024" + "03" + "07").CopyTo(header, 0);
            Encoding.ASCII.GetBytes(serial).CopyTo(header, 20);
            header[28] = 3;
            return header;
        }

        [Fact]
        public void CalibrationDataLoadsBack()
        {
            string path = PathOf("SN000001_Natural.cbd");
            // r, g and b have 4096 entries each and m2 has 36. The reader is given arrays of the
            // same sizes.
            Assert.True(FileIO.SaveCaribData(path, Header("SN000001"), Table(4096, 1), Table(4096, 2), Table(4096, 3), Table(36, 4)));

            byte[] header = new byte[128];
            ushort[] r = new ushort[4096], g = new ushort[4096], b = new ushort[4096], m2 = new ushort[36];
            Assert.True(FileIO.OpenCaribData(path, ref header, ref r, ref g, ref b, ref m2));
            // Comparing the whole header checks that all 128 bytes, zeros included, come back
            // unchanged.
            Assert.Equal(Header("SN000001"), header);
            Assert.Equal(Table(4096, 1), r);
            Assert.Equal(Table(4096, 3), b);
            Assert.Equal(Table(36, 4), m2);
        }

        [Fact]
        public void CheckCaribDataTellsResultInitAndForeignFiles()
        {
            // Another projector's serial is still a calibration file; settingMenu compares the serial.
            string other = PathOf("SN999999_Natural.cbd");
            // A Natural file with a 9-entry m2 yields head true. The Init file below, with 288
            // entries, yields head false, yet both are accepted.
            FileIO.SaveCaribData(other, Header("SN999999"), Table(4096, 1), Table(4096, 2), Table(4096, 3), Table(9, 4));
            Assert.True(FileIO.checkCaribData(other, out bool head));
            Assert.True(head);

            string init = PathOf("SN000001_Init.cbd");
            FileIO.SaveCaribData(init, Header("SN000001"), Table(4096, 1), Table(4096, 2), Table(4096, 3), Table(288, 4));
            Assert.True(FileIO.checkCaribData(init, out head));
            Assert.False(head);

            string foreign = PathOf("notes.cbd");
            File.WriteAllText(foreign, "not a calibration file");
            // A text file makes both the return value and head false.
            Assert.False(FileIO.checkCaribData(foreign, out head));
            Assert.False(head);
            byte[] header = new byte[128];
            ushort[] r = new ushort[4096], g = new ushort[4096], b = new ushort[4096], m2 = new ushort[288];
            Assert.False(FileIO.OpenCaribData(foreign, ref header, ref r, ref g, ref b, ref m2));
            // A missing file makes OpenCaribData return false rather than throw.
            Assert.False(FileIO.OpenCaribData(PathOf("missing.cbd"), ref header, ref r, ref g, ref b, ref m2));
        }

        [Fact]
        public void CalibrationLogHoldsHeaderAndReadings()
        {
            string path = PathOf("SN000001_Natural.clog");
            // Each array is written as an Int32 count followed by its doubles. Three two-value
            // arrays and three empty ones therefore give 128 + 3 * (4 + 16) + 3 * 4 = 200 bytes.
            double[] gr = { 0.5, 1.5 }, none = new double[0];
            Assert.True(FileIO.SaveCaribLog(path, Header("SN000001"), gr, gr, gr, none, none, none));

            var r = new BinaryReader(File.OpenRead(path));
            using (r)
            {
                Assert.Equal(Header("SN000001"), r.ReadBytes(128));
                // The first array's count, 2, is followed directly by its first value, 0.5.
                Assert.Equal(2, r.ReadInt32());
                Assert.Equal(0.5, r.ReadDouble());
                Assert.Equal(128 + 3 * (4 + 16) + 3 * 4, r.BaseStream.Length);
            }
        }

        [Fact]
        public void ColorProfileLoadsBackAndShortFileFails()
        {
            string path = PathOf("profile.prof");
            // Three 4913-entry tables and three 4096-entry tables, each with its own seed, so
            // every block is distinct.
            Assert.True(FileIO.SaveColorProfileData(path, Header("SN000001"), Table(4913, 1), Table(4913, 2), Table(4913, 3),
                Table(4096, 4), Table(4096, 5), Table(4096, 6)));

            byte[] header = new byte[128];
            ushort[] pr = new ushort[4913], pg = new ushort[4913], pb = new ushort[4913];
            ushort[] ir = new ushort[4096], ig = new ushort[4096], ib = new ushort[4096];
            Assert.True(FileIO.OpenColorProfileData(path, ref header, ref pr, ref pg, ref pb, ref ir, ref ig, ref ib));
            Assert.Equal(Table(4913, 1), pr);
            Assert.Equal(Table(4913, 3), pb);
            Assert.Equal(Table(4096, 4), ir);
            Assert.Equal(Table(4096, 6), ib);

            // Cutting two bytes, one ushort, off the end must make the reader return false.
            using (var file = File.OpenWrite(path)) file.SetLength(file.Length - 2);
            Assert.False(FileIO.OpenColorProfileData(path, ref header, ref pr, ref pg, ref pb, ref ir, ref ig, ref ib));
        }

        [Fact]
        public void GammaDataLoadsBackAndForeignFileFails()
        {
            string path = PathOf("curve.jgd");
            // Each field of data is assigned before the struct is passed by ref.
            FileIO.st_jgd_parame data;
            data.red = Table(12, 1);
            data.green = Table(12, 2);
            data.blue = Table(12, 3);
            Assert.True(FileIO.SaveGammaData(path, ref data));

            var back = new FileIO.st_jgd_parame();
            Assert.True(FileIO.OpenGammaData(path, ref back));
            Assert.Equal(data.red, back.red);
            Assert.Equal(data.green, back.green);
            Assert.Equal(data.blue, back.blue);

            File.WriteAllText(path, "not gamma data");
            Assert.False(FileIO.OpenGammaData(path, ref back));
            // After the failed read, back.blue still matches the saved data, so a failing
            // OpenGammaData is expected to leave its target as it was.
            Assert.Equal(data.blue, back.blue);
        }

        [Fact]
        public void PictureAdjustDataLoadsBackInItsOwnForm()
        {
            string path = PathOf("adjust.jpd");
            var param = new FileIO.st_parame();
            param.pmpm = Encoding.ASCII.GetBytes("0C");
            param.pmla = Encoding.ASCII.GetBytes("1F4");
            // pmcd is empty to check that a zero-length field survives. Fields left unset, such as
            // pmgr, stay null.
            param.pmcd = new byte[0];
            // pmux includes 0xff and 0x00, so it must be stored as raw bytes for the comparison to
            // hold.
            param.pmux = new byte[] { 0x55, 0x73, 0x65, 0x72, 0x31, 0x20, 0xff, 0x00, 0x20, 0x20 };
            Assert.True(FileIO.SavePictureAdjustData_MK6(path, param));

            // back starts with pmgr set, so the null after loading shows that the reader replaces
            // it with what the file holds.
            var back = new FileIO.st_parame { pmgr = new byte[] { 1 } };
            Assert.True(FileIO.OpenPictureAdjustData_MK6(path, ref back));
            Assert.Equal(param.pmpm, back.pmpm);
            Assert.Equal(param.pmla, back.pmla);
            Assert.Equal(param.pmcd, back.pmcd);
            Assert.Equal(param.pmux, back.pmux);
            Assert.Null(back.pmgr);

            // An MK6 file is foreign to the MK5 reader, and the other way round.
            Assert.False(FileIO.OpenPictureAdjustData_MK5(path, ref back));
            // The same path is rewritten in the MK5 form, after which only the MK5 reader accepts
            // it.
            Assert.True(FileIO.SavePictureAdjustData_MK5(path, param));
            Assert.False(FileIO.OpenPictureAdjustData_MK6(path, ref back));
            Assert.True(FileIO.OpenPictureAdjustData_MK5(path, ref back));
            Assert.Equal(param.pmux, back.pmux);
        }
    }
}
