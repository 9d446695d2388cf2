/*
 * Exercises CmdProc over loopback TCP against an in-process ProjectorStub.Projector that listens
 * on a port chosen at start. Every CmdProc callback is turned into a short string and queued in
 * _events. Each test sends a command and then takes the next callback in order with Next, which
 * returns "nothing" when none arrives in time. xUnit builds a new instance for each test, so every
 * test gets a fresh stub, pattern file and connection, and Dispose removes them.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Network_Library;
using ProjectorStub;
using Xunit;

namespace Tests
{
    // CmdProc's link to the projector stand-in, run in-process.
    public class NetworkLibraryTests : IDisposable
    {
        /// <summary>
        /// The GUID gives every test instance its own pattern path, which is handed to the stub
        /// through PROJECTOR_STUB_PATTERN.
        /// </summary>
        private readonly string _pattern = Path.Combine(Path.GetTempPath(), "pattern-" + Guid.NewGuid().ToString("N"));
        private readonly BlockingCollection<string> _events = new BlockingCollection<string>();
        private readonly CmdProc _lan = new CmdProc();
        private readonly Projector _stub;
        private readonly int _port;

        public NetworkLibraryTests()
        {
            Environment.SetEnvironmentVariable("PROJECTOR_STUB_PATTERN", _pattern);
            _stub = new Projector("B2A1", "06", true);
            // Start(0) returns the port the tests connect to.
            _port = _stub.Start(0);
            // The BlockingCollection lets the test thread wait on callbacks, whichever thread
            // raises them, and keeps them in arrival order.
            _lan.SetReceiveDataCallback(n => _events.Add("data " + Encoding.ASCII.GetString(_lan.GetData(n))));
            // Codes are queued as integers, so "code 0" is the success answer that sets and mode
            // changes receive.
            _lan.SetErrorCallback(code => _events.Add("code " + (int)code));
            _lan.SetTimeOutCallback(() => _events.Add("timeout"));
            _lan.SetDisConnectCallback(() => _events.Add("disconnect"));
        }

        public void Dispose()
        {
            _lan.DisConnect();
            _stub.Stop();
            File.Delete(_pattern);
        }

        /// <summary>
        /// Blocks for up to wait milliseconds, which is 5 seconds by default.
        /// </summary>
        private string Next(int wait = 5000)
        {
            string e;
            return _events.TryTake(out e, wait) ? e : "nothing";
        }

        private void Send(string cmd, string param1, bool set, int blocks = 0, int length = 0)
        {
            // Every command sent here carries exactly one parameter.
            _lan.ParamNum = 1;
            _lan.SendCommand(new CmdProc.CommandParam
            {
                cmd = Encoding.ASCII.GetBytes(cmd),
                param1 = Encoding.ASCII.GetBytes(param1),
                b_set = set,
                data_transmit_times = blocks,
                receive_data_length = length,
                timeout = (CmdProc.TimeOutType)500,
            });
        }

        [Fact]
        public void WrittenValueAndBlockAreReadBack()
        {
            Assert.Equal(CmdProc.Result.CONNECTED, _lan.Connect("127.0.0.1", _port));
            // The mode request is acknowledged with code 0, yet GetCommandMode then reports
            // SET_MESSAGEID, and that is the value the test expects.
            _lan.SetCommandMode(CmdProc.CommandMode.COMPATIBLE);
            Assert.Equal("code 0", Next());
            Assert.Equal(CmdProc.CommandMode.SET_MESSAGEID, _lan.GetCommandMode());

            // Setting C01 with "0123 ABCD" stores ABCD under 0123, which the get with "0123" alone
            // then returns.
            Send("C01", "0123 ABCD", true);
            Assert.Equal("code 0", Next());
            Send("C01", "0123", false);
            Assert.Equal("data ABCD", Next());

            // A block write takes two steps: the command announcing one block of 256 bytes is
            // acknowledged first, then SetData sends the bytes and receives its own code 0.
            Send("SE1", "2830", true, 1, 256);
            Assert.Equal("code 0", Next());
            byte[] block = new byte[256];
            // The letters A to Z repeat through the block, so the read-back is printable ASCII and
            // any shifted byte shows in the comparison.
            for (int i = 0; i < block.Length; i++) block[i] = (byte)('A' + i % 26);
            _lan.SetData(block, 256);
            Assert.Equal("code 0", Next());
            Send("SE1", "2830", false, 1, 256);
            Assert.Equal("data " + Encoding.ASCII.GetString(block), Next());
        }

        [Fact]
        public void AnswerThatNeverComesEndsInTimeout()
        {
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                Assert.Equal(CmdProc.Result.CONNECTED, _lan.Connect("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port));
                // This listener is started but never accepts or answers, so only the 500 timeout
                // can end the wait.
                Send("Z0A", "", false);
                Assert.Equal("timeout", Next());
                // Exactly one timeout: no error or disconnect callback follows it within a second.
                Assert.Equal("nothing", Next(1000));
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void StandInClosingTheLinkRaisesDisconnect()
        {
            Assert.Equal(CmdProc.Result.CONNECTED, _lan.Connect("127.0.0.1", _port));
            // The data 1 answer to SC proves the link works before the stub is stopped.
            Send("SC", "", false);
            Assert.Equal("data 1", Next());

            _stub.Stop();
            Assert.Equal("disconnect", Next());
        }

        [Fact]
        public void RefusedConnectionReturnsFailed()
        {
            // A listener is bound and then released, which leaves a port that nothing is listening
            // on for the connect below.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Assert.Equal(CmdProc.Result.FAILED, _lan.Connect("127.0.0.1", closedPort));
            // A refused connect is reported only through the return value; no callback is queued.
            Assert.Equal("nothing", Next(1000));
        }
    }
}
