using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CyriTo;
using DraviNix;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Client.Tests.DraviNix
{
    /// <summary>
    /// The desktop program's start as the shell does it: program root (AppDomain data "appdir") with config\
    /// (RepairPath: where the data stand-in serves the global data), the main window as IApp, the client message
    /// window (ClientCallBack.BeginSever) and the data host in the same process (SeverCallBack.Start).
    /// </summary>
    public class HostFixture : IDisposable
    {
        public readonly string Root;
        public readonly ControlBaseForm MainForm;
        private readonly List<ProcessMessage> received = new List<ProcessMessage>();

        public HostFixture()
        {
            Root = TestFiles.NewDir();
            string config = Path.Combine(Root, "config");
            CopyFolder(TestFiles.BinPath("config"), config);
            // The data stand-in serves the global data files at RepairPath: a free port of this machine for the run.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            File.WriteAllText(Path.Combine(config, "appsetting.xml"), "<root><x key=\"AppStartName\" value=\"EmStart.exe\"/>"
                + "<x key=\"RepairPath\" value=\"http://127.0.0.1:" + port + "/GloabData/\"/></root>");
            AppDomain.CurrentDomain.SetData("appdir", Root);
            // The data stand-in keeps user data it is sent: give it a copy of its data for this run.
            CopyFolder(TestFiles.BinPath("stubdata"), Path.Combine(Root, "stubdata"));
            if (Directory.Exists(Path.Combine(Root, "stubdata", "userdata")))
                Directory.Delete(Path.Combine(Root, "stubdata", "userdata"), true);
            Environment.SetEnvironmentVariable("EM_STUB_DATA", Path.Combine(Root, "stubdata"));

            MainForm = new ControlBaseForm();
            ClientCallBack.GetInstance().BeginSever();
            ClientCallBack.GetInstance().ClientCallBackFrm.MessageReceived += m => { lock (received) received.Add(m); };
            SeverCallBack.GetInstance().Start();
        }

        private static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        public string Sdata(params string[] parts)
        {
            return Path.Combine(new[] { Root, "data", "sdata" }.Concat(parts).ToArray());
        }

        /// <summary>A request as the client sends it (ClientCallBack.SendSync) and the host's reply; null when none comes.</summary>
        public ProcessMessage Request(string type, string text, int timeout = 30000)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = type;
            message.RequestString = text;
            return ClientCallBack.GetInstance().SendSync(message, timeout);
        }

        /// <summary>Sends without waiting (ClientCallBack.Send).</summary>
        public void Send(string type, string text)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = type;
            message.RequestString = text;
            ClientCallBack.GetInstance().Send(message);
        }

        /// <summary>Forgets the messages the host has pushed so far.</summary>
        public void ClearPushed()
        {
            lock (received) received.Clear();
        }

        /// <summary>Waits for a message the host pushes to the client (not an answer to SendSync).</summary>
        public ProcessMessage WaitPushed(string type, int timeout = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (DateTime.Now < end)
            {
                lock (received)
                {
                    ProcessMessage message = received.FirstOrDefault(m => string.Equals(m.RequestType, type, StringComparison.OrdinalIgnoreCase));
                    if (message != null)
                        return message;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        /// <summary>Waits until condition holds.</summary>
        public static bool WaitUntil(Func<bool> condition, int timeout = 60000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.SetData("appdir", null);
            Environment.SetEnvironmentVariable("EM_STUB_DATA", null);
            // the block service BlockHost registered asks this host; later tests' shells run without it
            ServiceHelper.Register<IBlockService>(null);
        }
    }

    [CollectionDefinition("DraviNix")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }

    /// <summary>The host keeps its state (sign-in, data) for the whole run: its tests run in name order.</summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
