// Stand-in for Windows' window messaging (user32 FindWindow and SendMessage with WM_COPYDATA), which mono on Linux does
// not have, as far as the program's hidden message windows use it. A window registered here is listed under its title
// in a registry of windows on this machine (a folder under the temp directory, one file per window: process id,
// loopback port, title); FindWindow looks a title up there (ignoring case, like Windows) and returns a handle number
// only while the owning process still holds that window (it is asked over loopback; stale entries are removed); SendMessage(WM_COPYDATA) sends the bytes over loopback to the owning process,
// which hands a Message { Msg = WM_COPYDATA, LParam = COPYDATASTRUCT } to the window's WndProc on its UI thread and
// answers when it has been handled, so the call returns afterwards, like SendMessage. On Windows (Active false) the
// callers keep their user32 calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace User32StandIn
{
    public static class WindowMessages
    {
        public const int WM_COPYDATA = 0x4A;

        /// <summary>Running on mono on Linux, where user32 is missing.</summary>
        private static readonly bool available = Type.GetType("Mono.Runtime") != null && Environment.OSVersion.Platform == PlatformID.Unix;

        /// <summary>
        /// In use: on mono on Linux, in a process that talks to another one by window messages (the add-in and EmStart
        /// started by it, see Enable); the desktop program keeps its in-process path.
        /// </summary>
        public static bool Active { get; private set; }

        private static readonly List<EventHandler> listings = new List<EventHandler>();

        private static readonly string registryDir = Path.Combine(Path.GetTempPath(), "user32standin-" + Environment.UserName);
        private static readonly Dictionary<int, Control> windows = new Dictionary<int, Control>();
        private static readonly Random random = new Random();
        private static TcpListener listener;

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>Lists the window under its title while it has a handle (title changes follow).</summary>
        public static void Register(Control window)
        {
            if (!available)
            {
                return;
            }
            int handle = 0;
            EventHandler update = delegate
            {
                lock (windows)
                {
                    if (!Active || !window.IsHandleCreated || window.IsDisposed)
                    {
                        return;
                    }
                    if (handle == 0)
                    {
                        handle = NewHandle();
                        windows[handle] = window;
                    }
                    File.WriteAllText(EntryFile(handle), Process.GetCurrentProcess().Id + "\n" + ((IPEndPoint)listener.LocalEndpoint).Port + "\n" + window.Text);
                }
            };
            lock (listings)
            {
                listings.Add(update);
            }
            window.HandleCreated += update;
            window.TextChanged += update;
            window.HandleDestroyed += delegate
            {
                lock (windows)
                {
                    if (handle != 0)
                    {
                        windows.Remove(handle);
                        File.Delete(EntryFile(handle));
                        handle = 0;
                    }
                }
            };
            if (window.IsHandleCreated)
            {
                update(window, EventArgs.Empty);
            }
        }

        /// <summary>Puts the stand-in in use for this process (the add-in's sign-in, EmStart "-h"); the windows made before are listed now.</summary>
        public static void Enable()
        {
            if (!available || Active)
            {
                return;
            }
            Active = true;
            EventHandler[] all;
            lock (listings)
            {
                all = listings.ToArray();
            }
            foreach (EventHandler update in all)
            {
                update(null, EventArgs.Empty);
            }
        }

        /// <summary>Handle of a live window with this title, or 0.</summary>
        public static int FindWindow(string className, string windowName)
        {
            if (!Directory.Exists(registryDir))
            {
                return 0;
            }
            foreach (string file in Directory.GetFiles(registryDir, "*.wnd"))
            {
                string[] entry = ReadEntry(file);
                if (entry != null && !Directory.Exists("/proc/" + entry[0]))
                {
                    // its process has ended without removing the entry
                    File.Delete(file);
                }
                else if (entry != null && string.Equals(entry[2], windowName, StringComparison.OrdinalIgnoreCase))
                {
                    int handle = int.Parse(Path.GetFileNameWithoutExtension(file));
                    if (Send(int.Parse(entry[1]), handle, 0, 0, 0, new byte[0]) == 1)
                    {
                        return handle;
                    }
                    File.Delete(file);
                }
            }
            return 0;
        }

        /// <summary>
        /// WM_COPYDATA to the window: lParam is the caller's COPYDATASTRUCT (dwData, cbData, lpData); returns the
        /// window's result once it has handled the message, 0 when the window is gone.
        /// </summary>
        public static int SendMessage<T>(int hWnd, int msg, int wParam, ref T lParam) where T : struct
        {
            string[] entry = ReadEntry(EntryFile(hWnd));
            if (msg != WM_COPYDATA || entry == null)
            {
                return 0;
            }
            object data = lParam;
            IntPtr dwData = (IntPtr)typeof(T).GetField("dwData").GetValue(data);
            int cbData = (int)typeof(T).GetField("cbData").GetValue(data);
            byte[] bytes = new byte[cbData];
            Marshal.Copy((IntPtr)typeof(T).GetField("lpData").GetValue(data), bytes, 0, cbData);
            Control local;
            lock (windows)
            {
                windows.TryGetValue(hWnd, out local);
            }
            if (local != null)
            {
                // a window of this process: its WndProc is called directly on its own thread, as Windows does
                Func<int> call = delegate { return WndProc(local, msg, wParam, dwData.ToInt64(), bytes); };
                return local.InvokeRequired ? OnItsThread(local, call) : call();
            }
            return Math.Max(Send(int.Parse(entry[1]), hWnd, msg, wParam, dwData.ToInt64(), bytes), 0);
        }

        /// <summary>One message to the owning process (msg 0 asks whether it holds the window); -1 when it can't be reached.</summary>
        private static int Send(int port, int hWnd, int msg, int wParam, long dwData, byte[] bytes)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    client.ReceiveTimeout = ReplyTimeout;
                    NetworkStream stream = client.GetStream();
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(hWnd);
                    writer.Write(msg);
                    writer.Write(wParam);
                    writer.Write(dwData);
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                    writer.Flush();
                    return new BinaryReader(stream).ReadInt32();
                }
            }
            catch (IOException)
            {
                return -1;
            }
            catch (SocketException)
            {
                return -1;
            }
        }

        /// <summary>
        /// The process's name as Windows gives it: mono names every managed program "mono"/"mono-sgen", Windows by its
        /// exe (EmStart.exe -> "EmStart"); a process that has exited meanwhile has none.
        /// </summary>
        public static string ProcessName(Process process)
        {
            string name;
            try
            {
                name = process.ProcessName;
            }
            catch (InvalidOperationException)
            {
                // Exited since the listing (Windows takes the names with the listing, so they don't go missing).
                return string.Empty;
            }
            if (!available || !name.StartsWith("mono", StringComparison.Ordinal))
            {
                return name;
            }
            try
            {
                string[] args = File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0');
                for (int i = 1; i < args.Length; i++)
                {
                    if (args[i].EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                    {
                        string file = args[i].Substring(Math.Max(args[i].LastIndexOf('/'), args[i].LastIndexOf('\\')) + 1);
                        return file.Substring(0, file.Length - 4);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return name;
        }

        private static string EntryFile(int handle)
        {
            return Path.Combine(registryDir, handle + ".wnd");
        }

        /// <summary>pid, port, title of a listed window.</summary>
        private static string[] ReadEntry(string file)
        {
            try
            {
                string[] entry = File.ReadAllText(file).Split(new char[] { '\n' }, 3);
                return entry.Length < 3 ? null : entry;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>A handle number no other window has (its entry file is created here); starts the listener.</summary>
        private static int NewHandle()
        {
            if (listener == null)
            {
                listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                Thread thread = new Thread(Listen) { IsBackground = true, Name = "User32StandIn" };
                thread.Start();
                AppDomain.CurrentDomain.ProcessExit += delegate
                {
                    // Stopped here, while the threads still run: Environment.Exit (ExcelHost's close) suspends them after
                    // ProcessExit, and mono then spent a second closing the socket of a thread suspended in its accept.
                    listener.Stop();
                    lock (windows)
                    {
                        foreach (int handle in windows.Keys)
                        {
                            File.Delete(EntryFile(handle));
                        }
                    }
                };
            }
            Directory.CreateDirectory(registryDir);
            while (true)
            {
                int handle;
                lock (random)
                {
                    handle = random.Next(0x10000, int.MaxValue);
                }
                try
                {
                    new FileStream(EntryFile(handle), FileMode.CreateNew).Dispose();
                    return handle;
                }
                catch (IOException)
                {
                }
            }
        }

        private static void Listen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is InvalidOperationException)
                {
                    return; // stopped at the process's exit
                }
                Thread thread = new Thread(Deliver) { IsBackground = true };
                thread.Start(client);
            }
        }

        /// <summary>One sent message: hand it to the window's WndProc on its UI thread, answer its result.</summary>
        private static void Deliver(object state)
        {
            using (TcpClient client = (TcpClient)state)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    BinaryReader reader = new BinaryReader(stream);
                    int handle = reader.ReadInt32();
                    int msg = reader.ReadInt32();
                    int wParam = reader.ReadInt32();
                    long dwData = reader.ReadInt64();
                    byte[] bytes = reader.ReadBytes(reader.ReadInt32());
                    Control window;
                    lock (windows)
                    {
                        windows.TryGetValue(handle, out window);
                    }
                    int result = 0;
                    if (msg == 0)
                    {
                        result = window != null ? 1 : 0;
                    }
                    else if (window != null)
                    {
                        result = OnItsThread(window, delegate { return WndProc(window, msg, wParam, dwData, bytes); });
                    }
                    new BinaryWriter(stream).Write(result);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("User32StandIn: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// How long a sender waits for the window's thread (milliseconds): a window whose thread no longer takes messages
        /// (a test's form left behind, a process busy in a dialog) would hold the sender for good otherwise.
        /// </summary>
        private const int ReplyTimeout = 30000;

        /// <summary>Runs the call on the window's UI thread and waits for it; 0 when the thread doesn't take it in time.</summary>
        private static int OnItsThread(Control window, Func<int> call)
        {
            IAsyncResult pending = window.BeginInvoke(call);
            return pending.AsyncWaitHandle.WaitOne(ReplyTimeout) ? (int)window.EndInvoke(pending) : 0;
        }

        private static int WndProc(Control window, int msg, int wParam, long dwData, byte[] bytes)
        {
            IntPtr data = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1));
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            try
            {
                Marshal.Copy(bytes, 0, data, bytes.Length);
                COPYDATASTRUCT copyData = new COPYDATASTRUCT { dwData = new IntPtr(dwData), cbData = bytes.Length, lpData = data };
                Marshal.StructureToPtr(copyData, lParam, false);
                object[] args = { Message.Create(window.Handle, msg, new IntPtr(wParam), lParam) };
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, args);
                return ((Message)args[0]).Result.ToInt32();
            }
            finally
            {
                Marshal.FreeHGlobal(lParam);
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
