/*
 * Runs the device and server programs built under stubs through the dotnet host. ServerFixture
 * makes sure something is listening on port 5080 before the "phone" collection runs, and stops the
 * server only if it started it. Phone gives each test its own data folder, runs the device once
 * per Run call with the commands on standard input, and cuts the output into screens. A Phone
 * keeps its folder across calls, which is how tests check what the app remembers. FixedReply is a
 * one-answer HTTP listener; a test points Phone.Proxy at it to make a service fail.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Edibles.Tests
{
    // Starts the sign-in and video server stand-in on 127.0.0.1:5080 once, as the README does.
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Null when something was already listening, so Dispose leaves that process alone.
        /// </summary>
        readonly Process server;

        public ServerFixture()
        {
            if (Listening())
                return;
            server = Process.Start(Phone.Dotnet(Phone.Built("Server"), "--urls http://127.0.0.1:5080"));
            // Polls every 100 ms for about 10 seconds at most.
            for (int i = 0; i < 100 && !Listening(); i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// A completed TCP connect counts as listening; a refused one throws SocketException.
        /// </summary>
        static bool Listening()
        {
            try
            {
                using var client = new TcpClient("127.0.0.1", 5080);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            server?.Kill(true);
        }
    }

    /// <summary>
    /// Every test class marked [Collection("phone")] shares one ServerFixture, and the
    /// assembly-level attribute keeps tests from running in parallel.
    /// </summary>
    [CollectionDefinition("phone")]
    public class PhoneCollection : ICollectionFixture<ServerFixture>
    {
    }

    // The phone as a person uses it: the device program fed typed commands, its screens read back.
    public sealed class Phone : IDisposable
    {
        /// <summary>
        /// A fresh folder per Phone under the temp path, passed to the device as --data and deleted
        /// on Dispose.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "edibles-test-" + Guid.NewGuid().ToString("N"));
        public int ExitCode { get; private set; }
        /// <summary>
        /// Read at each Run, so a test can send later runs elsewhere, for example to a FixedReply.
        /// </summary>
        public string Proxy = "http://127.0.0.1:5080";

        static readonly string root = FindRoot();
        /// <summary>
        /// Name of the folder above the test output folder, for example Debug in bin/Debug/net10.0,
        /// so the stubs come from the same build configuration.
        /// </summary>
        static readonly string configuration = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder to the folder holding Edibles.slnx.
            while (!File.Exists(Path.Combine(dir.FullName, "Edibles.slnx")))
                dir = dir.Parent;
            return dir.FullName;
        }

        internal static string Built(string project)
        {
            return Path.Combine(root, "stubs", project, "bin", configuration, "net10.0", project + ".dll");
        }

        internal static ProcessStartInfo Dotnet(string dll, string arguments)
        {
            var start = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + arguments) { UseShellExecute = false };
            start.Environment["http_proxy"] = "http://127.0.0.1:5080";
            return start;
        }

        // Starts the app, types the commands, and returns the screens: [0] is the first, [n] the one after command n.
        public string[] Run(params string[] commands)
        {
            return Run("", commands);
        }

        public string[] Run(string options, string[] commands)
        {
            var start = Dotnet(Built("Device"), "--data \"" + Data + "\" " + options);
            // Replaces the proxy that Dotnet set with this Phone's current one.
            start.Environment["http_proxy"] = Proxy;
            start.RedirectStandardInput = start.RedirectStandardOutput = true;
            using var device = Process.Start(start);
            // All commands are written up front, followed by quit, and the input is then closed,
            // so the device plays the whole script by itself.
            device.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            device.StandardInput.Close();
            // Draining stdout before WaitForExit keeps a full pipe from stalling the device.
            var output = device.StandardOutput.ReadToEnd();
            Assert.True(device.WaitForExit(60000));
            ExitCode = device.ExitCode;
            Assert.DoesNotContain("*** the app crashed", output);
            // Each command is echoed after a "> " prompt. The added leading newline lets a prompt
            // at the very start split too, so [0] is the screen before any command and each later
            // chunk starts with its command's echo.
            return ("\n" + output).Split("\n> ").Select(s => s.Trim('\n')).ToArray();
        }

        public void Dispose()
        {
            if (Directory.Exists(Data))
                Directory.Delete(Data, true);
        }

        public static readonly string[] SignIn = { "type userID owner", "type password secret", "tap btnLogin" };

        // Commands that sign in first.
        public string[] RunSignedIn(params string[] commands)
        {
            // Drops the three sign-in screens, so [0] is the screen after tapping btnLogin and [n]
            // the one after the nth given command.
            return Run(SignIn.Concat(commands).ToArray()).Skip(SignIn.Length).ToArray();
        }
    }

    // A failing service: answers every request, sign-in or video, with one fixed HTTP reply.
    public sealed class FixedReply : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back into Url.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly string Url;

        public FixedReply(string status, string body)
        {
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            // Content-Length counts UTF-8 bytes, not characters.
            var reply = Encoding.UTF8.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) +
                "\r\nConnection: close\r\n\r\n" + body);
            Task.Run(() => Serve(reply));
        }

        void Serve(byte[] reply)
        {
            try
            {
                while (true)
                {
                    using var client = listener.AcceptTcpClient();
                    using var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    int length = 0;
                    // Reads headers up to the blank line; Substring(15) skips "Content-Length:",
                    // and int.Parse accepts the space that follows it.
                    for (string line; !string.IsNullOrEmpty(line = reader.ReadLine());)
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(line.Substring(15));
                    // Consumes the request body before replying; ASCII decoding gives one char per
                    // byte.
                    reader.ReadBlock(new char[length], 0, length);
                    stream.Write(reply);
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        public void Dispose()
        {
            // Stopping the listener makes AcceptTcpClient throw SocketException, which ends
            // Serve's loop.
            listener.Stop();
        }
    }
}
