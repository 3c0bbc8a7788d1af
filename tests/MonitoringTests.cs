/*
 * Checks monitoring mode against a master that sends its own output back as received frames. The
 * tests cover switching the mode on and off, live slot and text values, recording frames to a file
 * and showing them, and the error when that file can't be made. Each test runs inside
 * Harness.WithMaster. MonitoringOn has to run first so the master is already sending a known level
 * and a text packet. Record needs monitoring on.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace DMX512control.Tests
{
    /// <summary>
    /// Monitoring: the stand-in loops what it outputs back as received frames.
    /// </summary>
    public class MonitoringTests
    {
        /// <summary>
        /// Sets slot 3 to 200 and a text message before switching to monitoring, so the frames that
        /// come back carry known values the tests can look for.
        /// </summary>
        private static void MonitoringOn(Harness h)
        {
            h.Type("textBoxValue3", "200");
            h.Type("textBoxDmxTextMsg", "Hello");
            h.Click("MenuItemSetupMonitoring");
        }

        private static void Record(Harness h, int frames)
        {
            h.Click("buttonStartMonitoring");
            // The counter box is parsed on each poll, with up to 10 s allowed to reach the given
            // number of frames; more may arrive before Stop is clicked.
            Harness.WaitFor(() => int.Parse(h.Get<TextBox>("textBoxMsgCounter").Text) >= frames, 10000, "recorded frames");
            h.Click("buttonStopMonitoring");
            // Start is enabled again only once stopping has finished, and the tests take that as
            // the point where the recorded frames are in the text box.
            Harness.WaitFor(() => h.Get<Button>("buttonStartMonitoring").Enabled, 10000, "the recording shown");
        }

        [Fact]
        public void MonitoringShowsWhatIsOnTheLine()
        {
            Harness.WithMaster((master, h) => {
                MonitoringOn(h);
                master.WaitForLog("monitoring on");
                Assert.Equal("Mode: Monitoring", h.Get<ToolStripStatusLabel>("StatusBarMode").Text);
                Assert.False(h.Get<GroupBox>("groupBoxText").Enabled);
                Assert.False(h.Get<GroupBox>("groupBoxRDM").Enabled);
                // Zeroing the local copy first means the wait below can pass only once a received
                // frame writes 200 back into slot 3.
                h.Get<byte[]>("slotArray")[3] = 0;
                Harness.WaitFor(() => h.Get<byte[]>("slotArray")[3] == 200, 3000, "slot 3 from the line");
                // The overview cell holds a byte, so the expected value is cast; a plain int 200
                // would not equal the boxed byte.
                Assert.Equal((byte)200, h.Get<DataGridView>("dataGridOverview").Rows[0].Cells[3].Value);
                Harness.WaitFor(() => h.Get<TextBox>("textBoxLastDmxTextMsg").Text == "Hello", 3000, "text from the line");
                // The box shows the rate read from the line, 10, not the 40 that controlling mode
                // restores in the next test.
                Harness.WaitFor(() => h.Get<TextBox>("textBoxRefreshRate").Text == "10", 3000, "the master's rate");
            });
        }

        [Fact]
        public void MonitoringOffRestoresControlling()
        {
            Harness.WithMaster((master, h) => {
                MonitoringOn(h);
                h.Click("MenuItemSetupMonitoring");
                master.WaitForLog("monitoring off");
                Assert.Equal("Mode: Controlling", h.Get<ToolStripStatusLabel>("StatusBarMode").Text);
                Assert.True(h.Get<GroupBox>("groupBoxText").Enabled);
                Assert.False(h.Get<Button>("buttonStartMonitoring").Enabled);
                Assert.Equal("40", h.Get<TextBox>("textBoxRefreshRate").Text);
            });
        }

        [Fact]
        public void StartCountsTheFramesAndStopShowsThemWithTheMastersTimestamps()
        {
            Harness.WithMaster((master, h) => {
                // Master timestamps are switched on before monitoring, so each recorded frame
                // header starts with seconds and milliseconds.
                h.Click("MenuItemSetupMasterTimestamps");
                MonitoringOn(h);
                Record(h, 4);
                string shown = h.Get<TextBox>("textBoxMonitoring").Text;
                int counted = int.Parse(h.Get<TextBox>("textBoxMsgCounter").Text);
                // Each frame adds exactly one header line, so the number of headers in the box
                // must equal the counter.
                Assert.Equal(counted, Regex.Matches(shown, @"\d+s\d+ms : Startcode=").Count);
                // 200 is C8 in hex and appears as the third data byte after start code 00, which
                // matches slot 3.
                Assert.Matches(@"\d+s\d+ms : Startcode=00\r\n00 00 C8 00 ", shown);
                // Start code 17 is the text packet: page 00, 05 characters per line, the five
                // ASCII bytes of Hello and a closing 00.
                Assert.Matches(@"\d+s\d+ms : Startcode=17\r\n00 05 48 65 6C 6C 6F 00 \r\n", shown);
            });
        }

        [Fact]
        public void AMonitoringFileThatCannotBeCreatedIsReportedAndNothingStarts()
        {
            Harness.WithMaster((master, h) => {
                MonitoringOn(h);
                // A directory at the monitoring file's path makes creating that file fail.
                Directory.CreateDirectory(Path.Combine(h.Folder, "obsaria_dmx512_monitoring"));
                // WithDialogs collects the message boxes shown while Start is clicked; Single
                // below requires exactly one.
                string[] seen = Harness.WithDialogs(() => h.Click("buttonStartMonitoring"));
                Assert.Contains("Monitoring data file couldn't be created.", seen.Single());
                Assert.True(h.Get<Button>("buttonStartMonitoring").Enabled);
                Assert.False(h.Get<bool>("monitoringStarted"));
            });
        }

        [Fact]
        public void ClearEmptiesBoxAndCounterAndKeepsTheFile()
        {
            Harness.WithMaster((master, h) => {
                MonitoringOn(h);
                Record(h, 2);
                h.Click("buttonClearMonitoring");
                Assert.Equal("", h.Get<TextBox>("textBoxMonitoring").Text);
                Assert.Equal("0", h.Get<TextBox>("textBoxMsgCounter").Text);
                // The file keeps its bytes, because Clear touches only the box and the counter.
                Assert.True(new FileInfo(Path.Combine(h.Folder, "obsaria_dmx512_monitoring")).Length > 0);
            });
        }

        [Fact]
        public void ARecordingLargerThan10KiBIsShownWhole()
        {
            Harness.WithMaster((master, h) => {
                MonitoringOn(h);
                Record(h, 50);
                long size = new FileInfo(Path.Combine(h.Folder, "obsaria_dmx512_monitoring")).Length;
                // 4 * 10240 = 40960, so the file is more than four times 10 KiB; the size is
                // passed as the failure message.
                Assert.True(size > 4 * 10240, size.ToString());
                // The text length in characters equals the file size in bytes, so the whole file
                // is shown and not just a tail of it.
                Assert.Equal(size, h.Get<TextBox>("textBoxMonitoring").Text.Length);
            });
        }
    }
}
