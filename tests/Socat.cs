/*
 * Starts socat through sh to link a raw pty at Folder/port to a second endpoint. That endpoint is
 * either the master program under mono or a second pty at Folder/peer, and socat is stopped on
 * Dispose. Socat's error output goes to master.log, which Log reads and WaitForLog polls. Write
 * reaches the program only for a RawPeer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DMX512control.Tests
{
    /// <summary>
    /// A pseudo-terminal at Folder/port, made by socat, whose other side is the DMX512 master
    /// stand-in (Master) or a second pty that a test writes raw bytes to (RawPeer).
    /// </summary>
    public sealed class Socat : IDisposable
    {
        public readonly string Port;
        public readonly string LogFile;
        private readonly Process socat;

        private Socat(string folder, string otherSide)
        {
            Port = Path.Combine(folder, "port");
            LogFile = Path.Combine(folder, "master.log");
            // sh redirects socat's error output, and with it what the master writes there, into
            // the log file. exec makes socat replace the shell, so Kill in Dispose stops socat
            // itself.
            socat = Process.Start(new ProcessStartInfo("sh",
                "-c \"exec socat pty,raw,echo=0,link=" + Port + " " + otherSide + " 2>" + LogFile + "\"") { UseShellExecute = false });
            // socat creates the link at Port once the pty exists, and construction waits up to 5 s
            // for it.
            Harness.WaitFor(() => File.Exists(Port), 5000, "socat");
        }

        public static Socat Master(string folder, string args = "")
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DMX512Master.exe");
            var s = new Socat(folder, "EXEC:'mono " + exe + " " + args + "'");
            // Returns only once the master's ready line is in the log, so no test writes to a
            // master that is not yet listening.
            s.WaitForLog("stand-in ready");
            return s;
        }

        public static Socat RawPeer(string folder)
        {
            // Both ends are ptys in the same folder: the program's at "port" and the test's at
            // "peer".
            return new Socat(folder, "pty,raw,echo=0,link=" + Path.Combine(folder, "peer"));
        }

        /// <summary>Writes bytes to the peer side of a RawPeer, which the program reads.</summary>
        public void Write(params byte[] bytes)
        {
            // The peer sits next to Port in the folder and is opened and closed again on each
            // write.
            using (var peer = new FileStream(Path.Combine(Path.GetDirectoryName(Port), "peer"), FileMode.Open, FileAccess.Write)) {
                peer.Write(bytes, 0, bytes.Length);
            }
        }

        public string Log
        {
            get {
                // FileShare.ReadWrite lets the log be read while socat still holds it open for
                // writing.
                using (var f = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var r = new StreamReader(f)) {
                    return r.ReadToEnd();
                }
            }
        }

        public void WaitForLog(string text, int timeoutMs = 5000)
        {
            // Reads the whole log on each poll, for up to 5 s by default.
            Harness.WaitFor(() => Log.Contains(text), timeoutMs, "stand-in log: " + text);
        }

        public void Dispose()
        {
            // Kills only a process still running; WaitForExit then waits in either case.
            if (!socat.HasExited) {
                socat.Kill();
            }
            socat.WaitForExit();
            Thread.Sleep(50);
        }
    }
}
