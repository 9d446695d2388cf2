// Stand-in support, not product code: lets CL200IF and SR3IF talk to serial_stub under Mono.
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace SensorStub
{
    /// <summary>
    /// Mono 6.8 does not run a SerialPort on a pseudo-terminal as .NET runs it on a COM port: Open
    /// fails setting DTR and RTS there, DiscardOutBuffer drops what was just written, and
    /// DataReceived is never raised. Loading this class maps those two port functions to
    /// libmonoserial.so (mono_serial.c), and Attach raises DataReceived for
    /// every SerialPort that the interfaces held by owner use, whenever bytes are waiting.
    /// </summary>
    public static class MonoSerialPorts
    {
        [DllImport("__Internal")]
        private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

        static MonoSerialPorts()
        {
            string dir = Path.GetDirectoryName(typeof(MonoSerialPorts).Assembly.Location);
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", Path.Combine(dir, "libmonoserial.so"), "pty_set_signal");
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "discard_buffer", Path.Combine(dir, "libmonoserial.so"), "pty_discard_buffer");
        }

        public static void Attach(object owner)
        {
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                object dev = f.FieldType.IsClass ? f.GetValue(owner) : null;
                if (dev == null)
                {
                    continue;
                }
                foreach (FieldInfo g in dev.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    if (g.FieldType == typeof(SerialPort))
                    {
                        Pump((SerialPort)g.GetValue(dev));
                    }
                }
            }
        }

        private static void Pump(SerialPort port)
        {
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            ConstructorInfo args = typeof(SerialDataReceivedEventArgs).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(SerialData) }, null);
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    try
                    {
                        if (port.IsOpen && port.BytesToRead > 0)
                        {
                            raise.Invoke(port, new[] { args.Invoke(new object[] { SerialData.Chars }) });
                        }
                    }
                    catch (Exception)
                    {
                        // the port was closed between the check and the read
                    }
                    Thread.Sleep(10);
                }
            });
            t.IsBackground = true;
            t.Start();
        }
    }
}
