// STAND-IN for the projector, which is a device: a plain loopback TCP server that speaks the
// frames Network_Library.CmdProc sends, so that AppControl can run without one. It is not the
// projector's firmware and knows nothing of its real behaviour beyond what AppControl needs.
//
//   mono ProjectorStub.exe PORT [--model NX9|NX7|NX5|CODE] [--input CODE] [--no-signal]
//
// It listens on 127.0.0.1:PORT, accepts every command with return code 0, keeps what is set
// (by command and parameters/address: values, tables and memory banks sent as data blocks) and
// answers queries from that store ("0", or "00" for the two-character items as Unset says, or zeros of the asked length, for what was never set).
// The model (Z0A, 4-character code; NX9 = B2A1, NX7 = B2A2, NX5 = B2A3, other codes read as an
// unknown model), the input signal (Z05, two hex digits, e.g. 0A = 1080p 24Hz, 1C = 3D 24Hz,
// 33 = 3D 60Hz, 50 = 4K 24Hz, 52 = 4K 30Hz; default 06 = 1080i 60Hz) and whether an input is
// enabled (SC, "1", or "0" with --no-signal) are put in the store at start; NX5 starts in
// picture mode Natural (PM PM "03"), as it has no Film.
// The colour shown (adjust pattern ZE0 on/off with levels ZE1 "RRGGBB", or three 3-digit 12-bit
// levels; SAX pattern ZLS on/off with levels UAD "RRRGGGBBB"; internal test pattern UED/UEF,
// shown as full white) is written as "r g b", fractions of
// full level, to $PROJECTOR_STUB_PATTERN (default /tmp/projector-stub-pattern.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ProjectorStub
{
    public class Projector
    {
        private const byte STX = 0x02;
        private const int ACCEPTED = 0;
        private const int REFUSED = 1;
        private const int ANSWER_DELAY_MS = 20;

        private readonly Dictionary<string, byte[]> store = new Dictionary<string, byte[]>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly string patternFile;
        private TcpListener listener;
        private bool adjustOn, saxOn, testOn;
        private double[] level = { 1, 1, 1 }, saxLevel = { 1, 1, 1 };
        private string shown;

        public Projector(string model, string input, bool signal)
        {
            Put("Z0A||", model);
            Put("Z05||", input);
            Put("SC||", signal ? "1" : "0");
            // NX5 has no Film picture mode ("00", the unset answer), so it starts in Natural.
            if (model == "B2A3") Put("PM|PM|", "03");
            patternFile = Environment.GetEnvironmentVariable("PROJECTOR_STUB_PATTERN") ?? "/tmp/projector-stub-pattern.txt";
            Show();
        }

        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: ProjectorStub.exe PORT [--model NX9|NX7|NX5|CODE] [--input CODE] [--no-signal]");
                return 2;
            }
            string model = "B2A1", input = "06";
            bool signal = true;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--model" && i + 1 < args.Length) model = args[++i];
                else if (args[i] == "--input" && i + 1 < args.Length) input = args[++i];
                else if (args[i] == "--no-signal") signal = false;
            }
            switch (model)
            {
                case "NX9": model = "B2A1"; break;
                case "NX7": model = "B2A2"; break;
                case "NX5": model = "B2A3"; break;
            }
            Projector pj = new Projector(model, input, signal);
            Console.WriteLine("projector stand-in on 127.0.0.1:" + pj.Start(port) + " model " + model + " input " + input);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Starts listening (port 0 takes a free one) and returns the port.</summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(AcceptLoop);
            t.IsBackground = true;
            t.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Stops listening and closes every open link.</summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient c in clients) c.Close();
                clients.Clear();
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    Thread t = new Thread(Serve);
                    t.IsBackground = true;
                    t.Start(c);
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        private void Serve(object state)
        {
            TcpClient c = (TcpClient)state;
            string pending = null;
            try
            {
                NetworkStream s = c.GetStream();
                while (true)
                {
                    byte[] head = Read(s, 8);
                    if (head[0] != STX) continue;
                    char kind = (char)head[1];
                    int transmitTimes = head[3];
                    int length = ToInt(head, 4);
                    string cmd = Text(Field(s));
                    byte[] p1 = Field(s);
                    string p2 = Text(Field(s));

                    if (kind == 'G')
                    {
                        byte[] data;
                        lock (store)
                        {
                            if (!store.TryGetValue(cmd + "|" + Text(p1) + "|" + p2, out data))
                                data = length > 0 ? new byte[length] : Encoding.ASCII.GetBytes(Unset(cmd, Text(p1)));
                        }
                        if (length > 0 && data.Length != length) Array.Resize(ref data, length);
                        Answer(s, 'R', data);
                        continue;
                    }
                    int code = ACCEPTED;
                    if (kind == 'D')
                    {
                        if (pending == null) code = REFUSED;
                        else lock (store) store[pending] = p1;
                        pending = null;
                    }
                    else if (kind == 'S' && transmitTimes > 0)
                    {
                        pending = cmd + "|" + Text(p1) + "|" + p2;
                    }
                    else if (kind == 'S')
                    {
                        Set(cmd, Text(p1), p2);
                    }
                    Answer(s, 'A', new byte[] { (byte)(code >> 8), (byte)code });
                }
            }
            catch (Exception)
            {
                // link closed
            }
            lock (clients) clients.Remove(c);
            c.Close();
        }

        /// <summary>
        /// A set without a data block: param2 is the value of param1; a lone param1 "ADDR DATA"
        /// is DATA at ADDR; any other lone param1 is the command's value.
        /// </summary>
        private void Set(string cmd, string p1, string p2)
        {
            string key = p1, value = p2;
            if (p2.Length == 0)
            {
                int sp = p1.IndexOf(' ');
                key = sp < 0 ? "" : p1.Substring(0, sp);
                value = sp < 0 ? p1 : p1.Substring(sp + 1);
            }
            Put(cmd + "|" + key + "|", value);

            lock (store)
            {
                switch (cmd)
                {
                    case "ZE0": adjustOn = value != "00"; break;
                    case "ZE1": level = Levels(value) ?? level; break;
                    case "ZLS": saxOn = value == "1"; break;
                    case "UAD": saxLevel = Levels(value) ?? saxLevel; break;
                    case "UED":
                    case "UEF": testOn = value != "0"; break;
                    default: return;
                }
                Show();
            }
        }

        /// <summary>Three equal-width hex levels, e.g. "FF8000" or "FFF800000", as fractions.</summary>
        private static double[] Levels(string hex)
        {
            int w = hex.Length / 3;
            if (w == 0 || hex.Length % 3 != 0) return null;
            double full = Math.Pow(16, w) - 1;
            double[] l = new double[3];
            for (int i = 0; i < 3; i++)
            {
                int v;
                if (!int.TryParse(hex.Substring(i * w, w), NumberStyles.HexNumber, null, out v)) return null;
                l[i] = v / full;
            }
            return l;
        }

        private void Show()
        {
            double[] rgb = adjustOn ? level : saxOn ? saxLevel : testOn ? new double[] { 1, 1, 1 } : new double[] { 0, 0, 0 };
            string line = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", rgb[0], rgb[1], rgb[2]);
            if (line == shown) return;
            shown = line;
            File.WriteAllText(patternFile, line + "\n");
        }

        /// <summary>What is kept under a command and its parameter, as text; null if never set.</summary>
        public string Stored(string cmd, string p1)
        {
            byte[] data;
            lock (store) return store.TryGetValue(cmd + "|" + p1 + "|", out data) ? Text(data) : null;
        }

        private void Put(string key, string value)
        {
            lock (store) store[key] = Encoding.ASCII.GetBytes(value);
        }

        private static void Answer(NetworkStream s, char kind, byte[] body)
        {
            // A device takes a moment to answer; AppControl raises its wait flag only after the
            // send has returned, so an answer faster than that would wait out its timer.
            Thread.Sleep(ANSWER_DELAY_MS);
            MemoryStream m = new MemoryStream();
            m.WriteByte(STX);
            m.WriteByte((byte)kind);
            if (kind == 'R') m.Write(new byte[] { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length }, 0, 4);
            m.Write(body, 0, body.Length);
            byte[] frame = m.ToArray();
            s.Write(frame, 0, frame.Length);
        }

        private static byte[] Field(NetworkStream s)
        {
            return Read(s, ToInt(Read(s, 4), 0));
        }

        /// <summary>
        /// The answer to a read of what was never set: two characters for the picture-adjust
        /// items (PM) but the one-character dynamic iris (DI) and lamp power (LP), and for the
        /// cine filter (Z50); one character for the rest.
        /// </summary>
        private static string Unset(string cmd, string item)
        {
            return (cmd == "PM" && item != "DI" && item != "LP") || cmd == "Z50" ? "00" : "0";
        }

        private static string Text(byte[] b)
        {
            return Encoding.ASCII.GetString(b);
        }

        private static int ToInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        private static byte[] Read(NetworkStream s, int count)
        {
            byte[] buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n = s.Read(buf, got, count - got);
                if (n <= 0) throw new IOException("link closed");
                got += n;
            }
            return buf;
        }
    }
}
