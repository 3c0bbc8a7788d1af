// DMX512 master stand-in: a plain replacement for the USB DMX512 master device, not its
// firmware. It plays the master's side of the frame protocol (0x7E, label, length low, length
// high, data, 0xE7) on stdin/stdout, which socat joins to a pseudo-terminal that DMX512control
// opens as its COM port. Behind it are a few RDM fixtures. Every frame it takes and what it did
// is logged to stderr.
//
//   socat pty,raw,echo=0,link=/tmp/dmx512master EXEC:"mono DMX512Master.exe [--fixtures N]"
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace DMX512Master
{
    class Fixture
    {
        public ulong Uid;
        public ushort StartAddress;
        public ushort Footprint;
        public uint SoftwareVersionId;
        public string SoftwareVersionLabel;
        public bool Muted;
        public bool Identify;
    }

    class Program
    {
        const ulong BroadcastUid = 0xFFFFFFFFFFFF;
        const string FirmwareId = "OBSARIA LPC11U14 DMX512 Master, stand-in";

        static readonly List<Fixture> allFixtures = new List<Fixture> {
            new Fixture { Uid = 0x7FF012345601, StartAddress = 1, Footprint = 3, SoftwareVersionId = 0x01020304, SoftwareVersionLabel = "Dimmer 1.2" },
            new Fixture { Uid = 0x7FF012345602, StartAddress = 10, Footprint = 4, SoftwareVersionId = 0x02000001, SoftwareVersionLabel = "RGBW spot 2.0" },
            new Fixture { Uid = 0x7FF0ABCD0003, StartAddress = 100, Footprint = 6, SoftwareVersionId = 0x00090000, SoftwareVersionLabel = "Moving head 0.9" },
        };

        static List<Fixture> fixtures;
        static Stream output;
        static readonly object outputLock = new object();
        static readonly Stopwatch clock = Stopwatch.StartNew();

        // What the master outputs: the last DMX packet (start code 0 and slots) and text packet.
        static byte[] dmxPacket = new byte[513];
        static byte[] textPacket;
        static int breakTime = 16;
        static int mabTime = 1;
        static int refreshRate = 40;
        static volatile bool timestamps;
        static volatile bool monitoring;

        static void Main(string[] args)
        {
            int count = allFixtures.Count;
            for (int i = 0; i + 1 < args.Length; i++) {
                if (args[i] == "--fixtures") {
                    count = int.Parse(args[i + 1]);
                }
            }
            fixtures = allFixtures.Take(count).ToList();
            output = Console.OpenStandardOutput();
            Log("stand-in ready, " + fixtures.Count + " RDM fixture(s): " + string.Join(", ", fixtures.Select(f => f.Uid.ToString("X12"))));
            new Thread(MonitoringLoop) { IsBackground = true }.Start();

            var input = new BufferedStream(Console.OpenStandardInput());
            while (true) {
                int b = input.ReadByte();
                if (b < 0) {
                    Log("input closed");
                    return;
                }
                if (b != 0x7E) {
                    continue;
                }
                int label = input.ReadByte();
                int len = input.ReadByte() | (input.ReadByte() << 8);
                var data = new byte[len];
                int got = 0;
                while (got < len) {
                    int n = input.Read(data, got, len - got);
                    if (n <= 0) {
                        return;
                    }
                    got += n;
                }
                if (input.ReadByte() != 0xE7) {
                    Log("label " + label + ": frame without 0xE7, dropped");
                    continue;
                }
                lock (outputLock) {
                    Handle((byte)label, data);
                }
            }
        }

        static void Log(string text)
        {
            Console.Error.WriteLine("[master " + clock.ElapsedMilliseconds.ToString("D7") + "] " + text);
        }

        static void Send(byte label, byte[] data)
        {
            var frame = new byte[data.Length + 5];
            frame[0] = 0x7E;
            frame[1] = label;
            frame[2] = (byte)(data.Length & 0xFF);
            frame[3] = (byte)(data.Length >> 8);
            data.CopyTo(frame, 4);
            frame[frame.Length - 1] = 0xE7;
            lock (outputLock) {
                output.Write(frame, 0, frame.Length);
                output.Flush();
            }
        }

        static void SendText(string text)
        {
            Send(0x61, Encoding.ASCII.GetBytes(text));
        }

        /// <summary>A received frame as the PC sees it: status byte 0, then the frame.</summary>
        static void SendReceived(byte[] frame)
        {
            if (timestamps) {
                long ms = clock.ElapsedMilliseconds;
                uint sec = (uint)(ms / 1000);
                ushort msec = (ushort)(ms % 1000);
                Send(0x74, new byte[] { (byte)sec, (byte)(sec >> 8), (byte)(sec >> 16), (byte)(sec >> 24), (byte)msec, (byte)(msec >> 8) });
            }
            var data = new byte[frame.Length + 1];
            frame.CopyTo(data, 1);
            Send(5, data);
        }

        /// <summary>In auto mode the master sends as fast as a frame of this many slots allows.</summary>
        static int OutputRate()
        {
            if (refreshRate != 0) {
                return refreshRate;
            }
            int frameMicroseconds = 44 * dmxPacket.Length + 200;
            return Math.Min(44, 1000000 / frameMicroseconds);
        }

        static string Configuration()
        {
            return "Break " + breakTime + ", MAB " + mabTime + ", refresh rate " + (refreshRate == 0 ? "auto" : refreshRate + " Hz")
                + ", " + (dmxPacket.Length - 1) + " slots, timestamps " + (timestamps ? "on" : "off")
                + ", monitoring " + (monitoring ? "on" : "off");
        }

        static void Handle(byte label, byte[] data)
        {
            switch (label) {
            case 3:
                Log("label 3: configuration asked");
                Send(3, new byte[] { 0x01, 0x00, (byte)breakTime, (byte)mabTime, (byte)refreshRate });
                break;
            case 4:
                if (data.Length < 5) {
                    goto default;
                }
                breakTime = data[2];
                mabTime = data[3];
                refreshRate = data[4];
                Log("label 4: break " + breakTime + ", MAB " + mabTime + ", refresh rate " + (refreshRate == 0 ? "auto" : refreshRate.ToString()));
                break;
            case 5:
                Log("label 5: configuration text");
                SendText(Configuration());
                break;
            case 6:
                StorePacket(data);
                break;
            case 7:
                RdmRequest(data);
                break;
            case 8:
                Log("label 8: " + (data.Length > 0 ? data[0].ToString() : "no data") + ", accepted");
                break;
            case 10:
                Log("label 10: unique id asked");
                Send(0x0A, new byte[] { 0x12, 0x34, 0x56, 0x78 });
                break;
            case 11:
                Discovery(data);
                break;
            case 104:
                Log("label 104 (h): help");
                SendText("Labels: 3 configuration, 4 set break/MAB/rate, 5 configuration text, 6 DMX or text packet, 7 RDM request, "
                    + "8 output mode, 10 unique id, 11 RDM discovery, 105 firmware id, 109 monitoring, 113 stop, 114 refresh rate, 116 timestamps");
                break;
            case 105:
                Log("label 105 (i): firmware id");
                SendText(FirmwareId);
                break;
            case 109:
                if (data.Length < 1) {
                    goto default;
                }
                monitoring = data[0] == 1;
                Log("label 109: monitoring " + (monitoring ? "on" : "off"));
                break;
            case 113:
                monitoring = false;
                Log("label 113: stop, monitoring off");
                break;
            case 0x72:
                int rate = OutputRate();
                Log("label 114: refresh rate asked, " + rate);
                Send(0x72, new byte[] { (byte)rate, (byte)(rate >> 8) });
                break;
            case 116:
                if (data.Length < 1) {
                    goto default;
                }
                timestamps = data[0] == 1;
                Log("label 116: timestamps " + (timestamps ? "on" : "off"));
                break;
            default:
                Log("label " + label + ": " + data.Length + " byte(s), not known");
                if (char.IsLetter((char)label)) {
                    SendText("'" + (char)label + "': " + Configuration() + " (h lists the labels)");
                }
                break;
            }
        }

        static void StorePacket(byte[] data)
        {
            if (data.Length < 1) {
                return;
            }
            if (data[0] == 0x17) {
                textPacket = data;
                int end = Array.IndexOf(data, (byte)0, 3);
                string text = Encoding.ASCII.GetString(data, 3, (end < 0 ? data.Length : end) - 3);
                Log("label 6: text packet, page " + data[1] + ", " + data[2] + " characters per line, text \"" + text + "\"");
                return;
            }
            dmxPacket = data;
            var values = new StringBuilder();
            for (int slot = 1; slot < data.Length; slot++) {
                if (data[slot] != 0) {
                    values.Append(" " + slot + "=" + data[slot]);
                }
            }
            Log("label 6: DMX packet, start code " + data[0] + ", " + (data.Length - 1) + " slots, values not 0:" + values);
        }

        /// <summary>
        /// While monitoring, what the master outputs comes back as if its output were looped to
        /// its input: about ten times a second, and once a second the rate of those frames.
        /// </summary>
        static void MonitoringLoop()
        {
            int sent = 0;
            long lastRate = clock.ElapsedMilliseconds;
            while (true) {
                Thread.Sleep(100);
                if (!monitoring) {
                    sent = 0;
                    lastRate = clock.ElapsedMilliseconds;
                    continue;
                }
                SendReceived(dmxPacket);
                sent++;
                if (textPacket != null) {
                    SendReceived(textPacket);
                }
                if (clock.ElapsedMilliseconds - lastRate >= 1000) {
                    Send(0x72, new byte[] { (byte)sent, (byte)(sent >> 8) });
                    sent = 0;
                    lastRate = clock.ElapsedMilliseconds;
                }
            }
        }

        static ulong ReadUid(byte[] data, int at)
        {
            ulong uid = 0;
            for (int i = 0; i < 6; i++) {
                uid = (uid << 8) | data[at + i];
            }
            return uid;
        }

        static bool ChecksumOk(byte[] data)
        {
            if (data.Length < 26 || data[0] != 0xCC || data[2] + 2 > data.Length) {
                return false;
            }
            int len = data[2];
            ushort sum = 0;
            for (int i = 0; i < len; i++) {
                sum += data[i];
            }
            return sum == ((data[len] << 8) | data[len + 1]);
        }

        static byte[] DiscoveryResponse(ulong uid)
        {
            var r = new byte[24];
            for (int i = 0; i < 7; i++) {
                r[i] = 0xFE;
            }
            r[7] = 0xAA;
            ushort sum = 0;
            for (int i = 0; i < 6; i++) {
                byte b = (byte)(uid >> (40 - 8 * i));
                r[8 + 2 * i] = (byte)(b | 0xAA);
                r[9 + 2 * i] = (byte)(b | 0x55);
                sum += r[8 + 2 * i];
                sum += r[9 + 2 * i];
            }
            r[20] = (byte)((sum >> 8) | 0xAA);
            r[21] = (byte)((sum >> 8) | 0x55);
            r[22] = (byte)(sum | 0xAA);
            r[23] = (byte)(sum | 0x55);
            return r;
        }

        /// <summary>
        /// Unique branch: every unmuted fixture in [lower, upper] answers at once; two or more
        /// answers collide on the line, which ANDs their bytes.
        /// </summary>
        static void Discovery(byte[] data)
        {
            // Fixtures here answer any frame with a valid checksum and 12 bytes of parameter data,
            // whatever its command class and PID. An RDM responder answers only a unique branch
            // discovery request.
            if (!ChecksumOk(data) || data[23] != 12) {
                Log("label 11: bad discovery request, ignored");
                return;
            }
            ulong lower = ReadUid(data, 24);
            ulong upper = ReadUid(data, 30);
            var answering = fixtures.Where(f => !f.Muted && f.Uid >= lower && f.Uid <= upper).ToList();
            Log("label 11: discovery " + lower.ToString("X12") + ".." + upper.ToString("X12") + ", " + answering.Count + " answer(s)");
            if (answering.Count == 0) {
                return;
            }
            byte[] line = DiscoveryResponse(answering[0].Uid);
            foreach (Fixture f in answering.Skip(1)) {
                byte[] other = DiscoveryResponse(f.Uid);
                for (int i = 0; i < line.Length; i++) {
                    line[i] &= other[i];
                }
            }
            SendReceived(line);
        }

        static void RdmRequest(byte[] data)
        {
            if (!ChecksumOk(data)) {
                Log("label 7: RDM request with a bad checksum, ignored");
                return;
            }
            ulong dest = ReadUid(data, 3);
            byte cc = data[20];
            int pid = (data[21] << 8) | data[22];
            byte[] pd = data.Skip(24).Take(data[23]).ToArray();
            var targets = fixtures.Where(f => dest == BroadcastUid || f.Uid == dest).ToList();
            if (targets.Count == 0) {
                Log("label 7: CC " + cc.ToString("X2") + " PID " + pid.ToString("X4") + " to " + dest.ToString("X12") + ": no such fixture");
                return;
            }
            foreach (Fixture f in targets) {
                byte[] answer = null;
                string uid = f.Uid.ToString("X12");
                if (cc == 0x10 && pid == 0x0002) {
                    f.Muted = true;
                    Log("label 7: " + uid + " muted");
                    answer = new byte[] { 0x00, 0x00 };
                }
                else if (cc == 0x10 && pid == 0x0003) {
                    f.Muted = false;
                    Log("label 7: " + uid + " unmuted");
                    answer = new byte[] { 0x00, 0x00 };
                }
                else if (cc == 0x20 && pid == 0x0060) {
                    Log("label 7: " + uid + " device info asked");
                    answer = new byte[] {
                        0x01, 0x00, 0x00, 0x01, 0x01, 0x01,
                        (byte)(f.SoftwareVersionId >> 24), (byte)(f.SoftwareVersionId >> 16), (byte)(f.SoftwareVersionId >> 8), (byte)f.SoftwareVersionId,
                        (byte)(f.Footprint >> 8), (byte)f.Footprint, 0x01, 0x01,
                        (byte)(f.StartAddress >> 8), (byte)f.StartAddress, 0x00, 0x00, 0x00 };
                }
                else if (cc == 0x20 && pid == 0x00C0) {
                    Log("label 7: " + uid + " software version label asked");
                    answer = Encoding.ASCII.GetBytes(f.SoftwareVersionLabel);
                }
                else if (cc == 0x30 && pid == 0x00F0 && pd.Length == 2) {
                    f.StartAddress = (ushort)((pd[0] << 8) | pd[1]);
                    Log("label 7: " + uid + " start address set to " + f.StartAddress);
                    answer = new byte[0];
                }
                else if (cc == 0x30 && pid == 0x1000 && pd.Length == 1) {
                    f.Identify = pd[0] == 1;
                    Log("label 7: " + uid + " identify " + (f.Identify ? "on" : "off"));
                    answer = new byte[0];
                }
                else {
                    Log("label 7: " + uid + " CC " + cc.ToString("X2") + " PID " + pid.ToString("X4") + " not supported");
                }
                // Broadcasts get no answer, as on a real RDM line.
                if (answer != null && dest != BroadcastUid) {
                    SendReceived(RdmResponse(data, f.Uid, answer));
                }
            }
        }

        static byte[] RdmResponse(byte[] request, ulong source, byte[] pd)
        {
            int len = 24 + pd.Length;
            var r = new byte[len + 2];
            r[0] = 0xCC;
            r[1] = 0x01;
            r[2] = (byte)len;
            Array.Copy(request, 9, r, 3, 6);
            for (int i = 0; i < 6; i++) {
                r[9 + i] = (byte)(source >> (40 - 8 * i));
            }
            r[15] = request[15];
            r[16] = 0x00; // response type ACK
            r[20] = (byte)(request[20] + 1);
            r[21] = request[21];
            r[22] = request[22];
            r[23] = (byte)pd.Length;
            pd.CopyTo(r, 24);
            ushort sum = 0;
            for (int i = 0; i < len; i++) {
                sum += r[i];
            }
            r[len] = (byte)(sum >> 8);
            r[len + 1] = (byte)sum;
            return r;
        }
    }
}
