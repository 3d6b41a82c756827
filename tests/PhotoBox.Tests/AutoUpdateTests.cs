/*
 * Checks that the update check lets the program go on when the server offers an older version. It
 * starts a Python stub server on a free local port, points the default web proxy at it, and waits
 * until the port accepts connections. After the check the stub is killed, and its error output
 * must show the version file request that went through it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Lorririx.API;
using Xunit;

namespace PhotoBox.Tests
{
    public class AutoUpdateTests
    {
        [Fact]
        public void OlderVersionOnServerLetsTheProgramGoOn()
        {
            // Binding to port 0 lets the system choose a free port; the listener is stopped at
            // once so the stub can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/update_server.py"));
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + stub + "\" " + port + " 0.9.0.0");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            using (Process server = Process.Start(start))
            {
                try
                {
                    // Polls up to 50 times at 100 ms, so about five seconds, until the stub
                    // accepts connections.
                    for (int i = 0; i < 50 && !Listening(port); i++)
                        Thread.Sleep(100);
                    // A request sent through a proxy carries the full URL in its request line,
                    // which the stub writes to its error output.
                    WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                    Assert.True(AutoUpdate.CheckUpdate());
                }
                finally
                {
                    // Killed in finally so the stub never outlives a failed assert.
                    server.Kill();
                }
                Assert.Contains("GET http://www.photobox-update.example/update/PhotoBox/Version.ini", server.StandardError.ReadToEnd());
            }
        }

        /// <summary>
        /// Reports whether a TCP connection to the port succeeds.
        /// </summary>
        static bool Listening(int port)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
