using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FenreVio.Shared.Tests
{
    /// <summary>
    /// Starts the ad service stand-in (stubs/AdServer) on a free loopback port and keeps the
    /// request URLs it prints.
    /// </summary>
    public sealed class AdServerFixture : IDisposable
    {
        internal static readonly string LocalFolder = Path.Combine(AppContext.BaseDirectory, "LocalState");

        internal static readonly string OverrideFile = Path.Combine(LocalFolder, "AdvertisingOverride.ini");

        private readonly List<string> lines = new List<string>();
        private readonly Process process;

        public AdServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            this.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The live tests are the first to send a request, so the device id is made anew.
            Directory.CreateDirectory(LocalFolder);
            File.Delete(Path.Combine(LocalFolder, "adDevId.txt"));

            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AdServer.dll"));
            start.ArgumentList.Add(this.Port.ToString());
            this.process = Process.Start(start);
            this.process.OutputDataReceived += (sender, args) =>
            {
                lock (this.lines)
                {
                    this.lines.Add(args.Data);
                }
            };
            this.process.BeginOutputReadLine();
            this.WaitForLine(line => line.StartsWith("Listening"));
        }

        public int Port { get; private set; }

        /// <summary>
        /// Writes the override file that the AdManager reads when it starts, naming the stand-in
        /// with this path as the ad server.
        /// </summary>
        public void PointClientAt(string path)
        {
            File.WriteAllText(OverrideFile, "AdServerUrl = http://127.0.0.1:" + this.Port + path + "\n");
        }

        /// <summary>
        /// The URL of the request for this ad unit id, as the stand-in printed it.
        /// </summary>
        public string RequestFor(string adUnitId)
        {
            return this.WaitForLine(line => line.Contains("&pid=" + adUnitId + "&"));
        }

        public void Dispose()
        {
            File.Delete(OverrideFile);
            this.process.Kill();
            this.process.Dispose();
        }

        private string WaitForLine(Func<string, bool> match)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                lock (this.lines)
                {
                    string found = this.lines.FirstOrDefault(line => line != null && match(line));
                    if (found != null)
                    {
                        return found;
                    }
                }

                Thread.Sleep(10);
            }

            throw new TimeoutException("The ad server stand-in printed no such line.");
        }
    }
}
