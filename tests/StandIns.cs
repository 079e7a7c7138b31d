using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Starts the SMTP and SMS gateway stand-ins from stubs/ for the delivery tests: an SMTP server on
    /// port 2525, a greylisting one on 2526 and the SMS gateway on 8025.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public const string SmtpPort = "2525", GreylistingPort = "2526";
        public const string Gateway = "http://127.0.0.1:8025";
        /// <summary>The folder that holds Backend.sln.</summary>
        public readonly string Repository;
        private readonly List<Process> processes = new List<Process>();
        private readonly string root = Path.Combine(Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N"));

        public StandIns()
        {
            Repository = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Repository, "Backend.sln")))
                Repository = Path.GetDirectoryName(Repository.TrimEnd(Path.DirectorySeparatorChar));
            Directory.CreateDirectory(root);
            Start(SmtpPort, "-m aiosmtpd -n -l 127.0.0.1:" + SmtpPort + " -c aiosmtpd.handlers.Mailbox " + Path.Combine(root, "mail"), null);
            Start(GreylistingPort, "-m aiosmtpd -n -l 127.0.0.1:" + GreylistingPort + " -c greylisting.Greylisting " + Path.Combine(root, "greylisted"), Path.Combine(Repository, "stubs", "SmtpServer"));
            Start("8025", Path.Combine(Repository, "stubs", "SmsGateway", "sms_gateway.py") + " 8025 " + Path.Combine(root, "sms.jsonl") + " clickuser:clickpass countryuser:countrypass AC951:token AC1:token greylisted:greypass:greylist ACgreylisted:greypass:greylist", null);
        }

        /// <summary>The mails the server on the given port has stored, as text.</summary>
        public IEnumerable<string> Mails(string port)
        {
            var folder = Path.Combine(root, port == SmtpPort ? "mail" : "greylisted", "new");
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(File.ReadAllText).ToList() : new List<string>();
        }

        /// <summary>The SMS lines the gateway has recorded, each one JSON {"gateway", "to", "text"}.</summary>
        public IEnumerable<string> Sms()
        {
            var file = Path.Combine(root, "sms.jsonl");
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        private void Start(string port, string arguments, string pythonPath)
        {
            var start = new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false };
            if (pythonPath != null) start.EnvironmentVariables["PYTHONPATH"] = pythonPath;
            processes.Add(Process.Start(start));
            for (int attempt = 0; attempt < 100; attempt++)
            {
                try { using (new TcpClient("127.0.0.1", int.Parse(port))) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("Stand-in on port " + port + " did not start");
        }

        public void Dispose()
        {
            foreach (var process in processes)
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(root, true);
        }
    }

    [CollectionDefinition("Stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns> { }
}
