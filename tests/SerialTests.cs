/*
 * Tests the serial jobs end to end. Each test opens a master over a socat pty through
 * Harness.WithMaster or Socat.Master, drives the window by typing and clicking, then waits on the
 * master's log or on the console box. The frame parser test instead writes raw bytes from a peer
 * pty, with Text building well-formed console frames, to check that bad frames are dropped and
 * reading picks up again. Waits poll, so every check on the master's side goes through WaitForLog
 * or WaitFor.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DMX512control.Tests
{
    /// <summary>
    /// The jobs over the serial port, against the DMX512 master stand-in on a pseudo-terminal.
    /// </summary>
    public class SerialTests
    {
        [Fact]
        public void OpeningThePortConnectsSavesTheNameAndReopensAtTheNextStart()
        {
            string folder = Harness.NewFolder();
            using (var master = Socat.Master(folder)) {
                // KeepFolder leaves the folder in place when this harness is disposed, so the
                // second harness below starts from the settings file written here.
                using (var h = new Harness(folder: folder) { KeepFolder = true }) {
                    h.OpenPort(master.Port);
                    Assert.Contains("OBSARIA LPC11U14 DMX512 Master", h.Get<TextBox>("textBoxControl").Text);
                    Assert.Equal("Port: " + master.Port + " open", h.Get<ToolStripStatusLabel>("StatusBarPortStatus").Text);
                }
                // Disposing the first harness has written the chosen port into the settings file.
                Assert.Contains("<PortName>" + master.Port + "</PortName>", File.ReadAllText(Path.Combine(folder, "DMX512control.xml")));
                using (var h = new Harness(folder: folder)) {
                    // No port is chosen here; the second start reopens the saved one by itself.
                    Harness.WaitFor(() => h.Get<ToolStripStatusLabel>("StatusBarConnectionStatus").Text == "DMX512 Master connected");
                }
            }
        }

        [Fact]
        public void ClosingThePortStopsTheMasterAndShowsItClosed()
        {
            Harness.WithMaster((master, h) => {
                h.Click("MenuItemSetupCloseComPort");
                // The master logs label 113 when the port is closed.
                master.WaitForLog("label 113");
                Assert.Equal("Port: closed", h.Get<ToolStripStatusLabel>("StatusBarPortStatus").Text);
                Assert.EndsWith("---- Port closed ----\r\n", h.Get<TextBox>("textBoxControl").Text);
                Assert.True(h.Get<ToolStripMenuItem>("MenuItemSetupOpenComPort").Enabled);
            });
        }

        [Fact]
        public void ConsoleCommandAndHelpGetTheMastersText()
        {
            Harness.WithMaster((master, h) => {
                var console = h.Get<TextBox>("textBoxControl");
                h.Type("textBoxCommand", "x");
                // The reply text comes from the master and is shown in the console box.
                Harness.WaitFor(() => console.Text.Contains("'x': Break 16"));
                h.Click("buttonHelp");
                Harness.WaitFor(() => console.Text.Contains("Labels: 3 configuration"));
            });
        }

        [Fact]
        public void MasterTimestampsSwitchOnAndOffAtTheMaster()
        {
            Harness.WithMaster((master, h) => {
                h.Click("MenuItemSetupMasterTimestamps");
                master.WaitForLog("timestamps on");
                h.Click("MenuItemSetupMasterTimestamps");
                // Counting lines means a "timestamps off" line written earlier cannot end the wait
                // on its own.
                Harness.WaitFor(() => master.Log.Split('\n').Count(l => l.Contains("timestamps off")) == 2);
            });
        }

        [Fact]
        public void ARefreshRateReachesTheMasterAndZeroOr41IsRefused()
        {
            Harness.WithMaster((master, h) => {
                h.Type("textBoxRefreshRate", "25");
                master.WaitForLog("refresh rate 25");
                h.Type("textBoxRefreshRate", "0");
                // A refused value puts the last accepted one, 25, back in the box.
                Assert.Equal("25", h.Get<TextBox>("textBoxRefreshRate").Text);
                h.Type("textBoxRefreshRate", "41");
                Assert.Equal("25", h.Get<TextBox>("textBoxRefreshRate").Text);
                Harness.Pump(200);
                // Exactly one label 4 line: 25 reached the master, and 0 and 41 did not.
                Assert.Equal(1, master.Log.Split('\n').Count(l => l.Contains("label 4:")));
            });
        }

        [Fact]
        public void AutoShowsTheMastersRateAfterThePoll()
        {
            Harness.WithMaster((master, h) => {
                h.Get<CheckBox>("checkBoxAuto").Checked = true;
                master.WaitForLog("refresh rate auto");
                // While auto is on, the box stays empty until the next poll of the master's rate.
                Assert.Equal("", h.Get<TextBox>("textBoxRefreshRate").Text);
                // 512 slots take 44 us each plus break and MAB: 43 frames a second.
                Harness.WaitFor(() => h.Get<TextBox>("textBoxRefreshRate").Text == "43", 6000, "the 4 s poll");
            });
        }

        [Fact]
        public void NumberOfSlotsGoesIntoTheNextPacketAnd10IsRefused()
        {
            Harness.WithMaster((master, h) => {
                h.Type("textBoxNrOfSlots", "10");
                // 10 is refused, and the box goes back to the default of 512.
                Assert.Equal("512", h.Get<TextBox>("textBoxNrOfSlots").Text);
                h.Type("textBoxNrOfSlots", "24");
                master.WaitForLog("start code 0, 24 slots");
                h.Type("textBoxValue1", "7");
                // The level reaches the master in the next packet, which now carries 24 slots.
                Harness.WaitFor(() => master.Log.Contains("24 slots, values not 0: 1=7"));
            });
        }

        [Fact]
        public void SliderAndTypedLevelChangeTheMastersOutput()
        {
            Harness.WithMaster((master, h) => {
                h.Type("textBoxValue3", "200");
                master.WaitForLog("values not 0: 3=200");
                var bar = h.Get<VScrollBar>("vScrollBar5");
                // The bar is inverted, level = 255 - bar, so 155 gives 100. Setting Value raises
                // no Scroll event, so OnScroll is raised by hand.
                bar.Value = 155;
                Harness.Raise(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 155));
                master.WaitForLog("values not 0: 3=200 5=100");
                Assert.Equal("100", h.Get<TextBox>("textBoxValue5").Text);
            });
        }

        [Fact]
        public void ATextPacketReachesTheMaster()
        {
            Harness.WithMaster((master, h) => {
                h.Type("textBoxDmxTextMsg", "Hello stage");
                master.WaitForLog("text packet, page 0, 11 characters per line, text \"Hello stage\"");
            });
        }

        /// <summary>
        /// The reader drops a frame whose length is too long or whose end marker is missing and
        /// finds the next frame; a frame without data is handled.
        /// </summary>
        [Fact]
        public void FrameParserDropsBadFramesAndResynchronises()
        {
            string folder = Harness.NewFolder();
            using (var peer = Socat.RawPeer(folder))
            using (var h = new Harness(folder: folder)) {
                h.ChoosePort(peer.Port);
                var console = h.Get<TextBox>("textBoxControl");
                Harness.Pump(200);
                // A frame is 7E, a label, two length bytes low first, the data and E7. A length of
                // FFFF is too long, so this frame is dropped.
                peer.Write(0x7E, 0x61, 0xFF, 0xFF);
                peer.Write(Text("first"));
                // The frame right after the dropped one must still be read.
                Harness.WaitFor(() => console.Text.Contains("first"));

                byte[] unterminated = Text("lost");
                // The end marker E7 is replaced by 00, so this frame is dropped.
                unterminated[unterminated.Length - 1] = 0x00;
                peer.Write(unterminated);
                peer.Write(Text("second"));
                Harness.WaitFor(() => console.Text.Contains("second"));
                Assert.DoesNotContain("lost", console.Text);

                int prompts = console.Text.Count(c => c == '>');
                // A frame with no data must still be handled, adding one more prompt to the
                // console.
                peer.Write(0x7E, 0x61, 0x00, 0x00, 0xE7);
                Harness.WaitFor(() => console.Text.Count(c => c == '>') == prompts + 1);
            }
        }

        private static byte[] Text(string text)
        {
            // Builds a console frame with label 61; for example, "first" gives 7E 61 05 00, the
            // five ASCII bytes and E7.
            byte[] t = Encoding.ASCII.GetBytes(text);
            return new byte[] { 0x7E, 0x61, (byte)t.Length, 0 }.Concat(t).Concat(new byte[] { 0xE7 }).ToArray();
        }
    }
}
