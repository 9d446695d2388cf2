using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AppCtrl;
using FileIO_Library;
using Network_Library;
using ProjectorStub;
using Xunit;

namespace Tests
{
    // IEport's backup and restore, through the AppControl methods the form calls, against the
    // projector stand-in in-process: what is restored to one projector is what a backup reads back.
    public class ImportExportTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ieport-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor overwrites the variable, so Dispose can put back the
        /// caller's value.
        /// </summary>
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly AppControl _ctrl;
        private Projector _stub;

        public ImportExportTests()
        {
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
            Environment.SetEnvironmentVariable("PROJECTOR_STUB_PATTERN", Path.Combine(_dir, "pattern.txt"));
            _ctrl = new AppControl();
            // Stores this controller in the static mainCtrl field, found by reflection, so code
            // that reaches the controller through that field uses the same instance.
            typeof(AppControl).Assembly.GetType("AppCtrl.Program").GetField("mainCtrl").SetValue(null, _ctrl);
            _ctrl.IP_adrs = "127.0.0.1";
        }

        public void Dispose()
        {
            _ctrl.shutDownNetwork();
            if (_stub != null) _stub.Stop();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            Directory.Delete(_dir, true);
        }

        // a fresh projector (an empty store), connected as TopMenu's icon3 does
        private void NewProjector()
        {
            // The old connection and stub are closed first, so each call gives an empty store on a
            // new port.
            _ctrl.shutDownNetwork();
            if (_stub != null) _stub.Stop();
            _stub = new Projector("B2A1", "06", true);
            // The port returned by Start becomes portNum, which initNetwork then connects to.
            _ctrl.portNum = _stub.Start(0);
            _ctrl.initNetwork(CmdProc.CommandMode.NORMAL);
            _ctrl.getModelType();
            // The test stops here unless the stub is classified as NX9.
            Assert.Equal(AppControl.ProjectorType.NX9, _ctrl.PJ_Type);
        }

        private void Export(string gammaFile)
        {
            ushort[][] data = new ushort[3][];
            // Reads happen in compatible mode. The mode is then switched back to CEDIA, and
            // process_type must still be DO before anything is saved.
            _ctrl.setToCompatible();
            // Fills data[0], data[1] and data[2] with table 1's red, green and blue channels, in
            // that order.
            for (ushort ch = 0; ch < 3; ch++) _ctrl.getManualGammaData(1, ch, out data[ch]);
            _ctrl.setToCEDIA();
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            Assert.True(_ctrl.saveGammaData(gammaFile, ref data[0], ref data[1], ref data[2]));
        }

        [Fact]
        public void GammaBackupRestoredToAnotherProjectorReadsBackTheSame()
        {
            string saved = Path.Combine(_dir, "saved.jgd"), again = Path.Combine(_dir, "again.jgd");
            var table = new FileIO.st_jgd_parame { red = new ushort[12], green = new ushort[12], blue = new ushort[12] };
            // Each channel gets distinct values: red runs 100 to 111, green 2000 to 2077 in steps
            // of 7, and blue 40000 to 40011.
            for (int i = 0; i < 12; i++) { table.red[i] = (ushort)(100 + i); table.green[i] = (ushort)(2000 + 7 * i); table.blue[i] = (ushort)(40000 + i); }
            Assert.True(FileIO.SaveGammaData(saved, ref table));

            // The first fresh projector receives the restore, and a backup of it must match the
            // saved file byte for byte.
            NewProjector();
            Assert.True(_ctrl.openGammaData(saved));
            _ctrl.setToCompatible();
            for (ushort ch = 0; ch < 3; ch++) _ctrl.setJGD(1, ch);
            _ctrl.setToCEDIA();
            Assert.Equal(AppControl.ProcessType.DO, _ctrl.process_type);
            Export(again);
            Assert.Equal(File.ReadAllBytes(saved), File.ReadAllBytes(again));

            // A second empty projector must export something different. This shows the earlier
            // match came from the restore and not from the stub's defaults.
            NewProjector();
            Export(again);
            Assert.NotEqual(File.ReadAllBytes(saved), File.ReadAllBytes(again));
        }

        // a projector that refuses every write of a picture-adjust item: the import stops at it
        // (TOP) instead of going on as if it were written
        [Theory]
        [InlineData(AppControl.EnvCmdType.DR)]
        [InlineData(AppControl.EnvCmdType.PM)]
        public void PictureAdjustWriteThatIsAlwaysRefusedEndsTheImport(AppControl.EnvCmdType item)
        {
            TcpListener refusing = new TcpListener(IPAddress.Loopback, 0);
            refusing.Start();
            new Thread(() =>
            {
                try
                {
                    // Only one connection is accepted, and every chunk read from it gets the same
                    // fixed four-byte reply.
                    NetworkStream s = refusing.AcceptTcpClient().GetStream();
                    byte[] buf = new byte[4096];
                    while (s.Read(buf, 0, buf.Length) > 0) s.Write(new byte[] { 0x02, (byte)'A', 0, 1 }, 0, 4);
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            _ctrl.portNum = ((IPEndPoint)refusing.LocalEndpoint).Port;
            _ctrl.initNetwork(CmdProc.CommandMode.NORMAL);
            // Gives both items data to send and sets process_type to DO, so the write is
            // attempted.
            _ctrl.jpd_param.pmpm = new byte[] { 0x30, 0x31 };
            _ctrl.jpd_param.pmdr = new byte[0x200];
            _ctrl.process_type = AppControl.ProcessType.DO;

            // DR goes through the gamma-specific setter, and every other item goes through setJPD.
            if (item == AppControl.EnvCmdType.DR) _ctrl.setJPD_Gamma(item);
            else _ctrl.setJPD(item);
            refusing.Stop();
            Assert.Equal(AppControl.ProcessType.TOP, _ctrl.process_type);
        }

        // a picture-adjust file sends each offset it holds, and only those
        [Fact]
        public void PictureAdjustOffsetIsSentOnlyWhenTheFileHoldsIt()
        {
            _ctrl.jpd_param.pmor = new byte[] { 0x30, 0x30, 0x30, 0x31 };
            // With only pmor set, OG must be reported as not sendable. Once pmor is cleared and
            // pmob set, OB must be reported as sendable.
            Assert.False(_ctrl.checkSetEnable(AppControl.EnvCmdType.OG, true, true, true));
            _ctrl.jpd_param.pmor = null;
            _ctrl.jpd_param.pmob = new byte[] { 0x30, 0x30, 0x30, 0x31 };
            Assert.True(_ctrl.checkSetEnable(AppControl.EnvCmdType.OB, true, true, true));
        }
    }
}
