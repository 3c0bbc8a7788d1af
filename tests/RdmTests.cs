/*
 * Drives the RDM tab in two ways. With a running master, Discover clicks the button, waits on the
 * busy flag and then on each row's device info, and Row reads a grid row as text. Without a port,
 * a test sets the discovery bounds and busy flag directly, then calls rdm_set_new_range or
 * parseSerialMsg with a frame built by Received. The direct tests check the range steps traced in
 * their comments, that a bad discovery answer counts as a collision, and that a device info reply
 * of the wrong length changes nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMX512control.Tests
{
    /// <summary>
    /// The RDM tab against the stand-in's three fixtures (7FF012345601 and 7FF012345602 share
    /// their upper bytes, 7FF0ABCD0003), and the discovery rules the tab rests on.
    /// </summary>
    public class RdmTests
    {
        private static DataGridView Discover(Harness h, int expected)
        {
            var grid = h.Get<DataGridView>("dataGridViewRDM");
            h.Click("buttonDiscover");
            // The busy flag stays set for the whole discovery; 20 s allows for the many range
            // requests.
            Harness.WaitFor(() => !h.Get<bool>("rdm_discovery_busy"), 20000, "discovery");
            // Device info arrives after discovery ends, so each row is also waited on until it has
            // a label in column 4 or reads "2" in column 5; such rows pass without a label.
            Harness.WaitFor(() => grid.Rows.Count == expected
                && grid.Rows.Cast<DataGridViewRow>().All(r => (string)r.Cells[4].Value != "" || (string)r.Cells[5].Value == "2"), 5000, "device info");
            // Pump(200) lets queued window events run before the grid is read.
            Harness.Pump(200);
            return grid;
        }

        private static string[] Row(DataGridView grid, string uid)
        {
            // Single throws when the UID is missing or listed twice, so a duplicate row fails the
            // test too.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == uid);
            // Convert.ToString turns every cell, numbers included, into text and a null value into
            // "", so whole rows can be compared with string arrays.
            return row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
        }

        /// <summary>A frame as the reader hands it to parseSerialMsg: label, length, data.</summary>
        private static byte[] Received(byte label, params byte[] data)
        {
            // The buffer is always 517 bytes. The length goes low byte first at 1 and 2, so 45
            // data bytes give 45, 0. Data over 514 bytes would not fit.
            var msg = new byte[517];
            msg[0] = label;
            msg[1] = (byte)data.Length;
            msg[2] = (byte)(data.Length >> 8);
            data.CopyTo(msg, 3);
            return msg;
        }

        [Fact]
        public void DiscoverListsEveryFixtureWithItsDeviceInfo()
        {
            Harness.WithMaster((master, h) => {
                var grid = Discover(h, 3);
                Assert.Equal("3", h.Get<TextBox>("textBoxDeviceCount").Text);
                // Each row is compared whole, column by column, as text.
                Assert.Equal(new[] { "7FF012345601", "1", "3", "1.2.3.4", "Dimmer 1.2", "1" }, Row(grid, "7FF012345601"));
                Assert.Equal(new[] { "7FF012345602", "10", "4", "2.0.0.1", "RGBW spot 2.0", "1" }, Row(grid, "7FF012345602"));
                Assert.Equal(new[] { "7FF0ABCD0003", "100", "6", "0.9.0.0", "Moving head 0.9", "1" }, Row(grid, "7FF0ABCD0003"));
            });
        }

        [Fact]
        public void DiscoverAgainKeepsTheFixturesAndDropsOneThatIsGone()
        {
            // Both masters share one folder and one harness, so the grid from the first discovery
            // is still there when the second one runs.
            string folder = Harness.NewFolder();
            using (var h = new Harness(folder: folder)) {
                using (var master = Socat.Master(folder)) {
                    h.OpenPort(master.Port);
                    Discover(h, 3);
                    // The port is closed while the first master still runs, before its socat is
                    // disposed.
                    h.Click("MenuItemSetupCloseComPort");
                }
                // With "--fixtures 2" the third UID no longer answers.
                using (var master = Socat.Master(folder, "--fixtures 2")) {
                    h.OpenPort(master.Port);
                    var grid = Discover(h, 2);
                    // The two fixtures found again show "2" in column 5, and the one that is gone
                    // has no row.
                    Assert.Equal("2", Row(grid, "7FF012345601")[5]);
                    Assert.Equal("2", Row(grid, "7FF012345602")[5]);
                    Assert.Equal("2", h.Get<TextBox>("textBoxDeviceCount").Text);
                }
            }
        }

        [Fact]
        public void IdentifyHideAndHideAllReachTheRightFixtures()
        {
            Harness.WithMaster((master, h) => {
                var grid = Discover(h, 3);
                int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "7FF012345602").Index;
                // Raising OnCellClick selects the row as a click would, which enables Identify.
                Harness.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(0, row));
                Assert.True(h.Get<Button>("buttonIdentify").Enabled);
                h.Click("buttonIdentify");
                master.WaitForLog("7FF012345602 identify on");
                // Hide switches identify off only for the selected fixture.
                h.Click("buttonHide");
                master.WaitForLog("7FF012345602 identify off");
                h.Click("buttonHideAll");
                // Hide All sends identify off to every listed fixture, so 7FF012345601 gets an off
                // even though it was never switched on.
                master.WaitForLog("7FF0ABCD0003 identify off");
                Assert.DoesNotContain("7FF012345601 identify on", master.Log);
                Assert.Contains("7FF012345601 identify off", master.Log);
            });
        }

        [Fact]
        public void EditingTheStartAddressSetsItAndANonNumberOrOverflowEmptiesTheCell()
        {
            Harness.WithMaster((master, h) => {
                var grid = Discover(h, 3);
                int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "7FF0ABCD0003").Index;
                grid.Rows[row].Cells[1].Value = "42";
                // Setting Value alone runs no edit handler, so OnCellEndEdit is raised to send the
                // new address.
                Harness.Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(1, row));
                master.WaitForLog("7FF0ABCD0003 start address set to 42");

                // "left" is not a number, and 70000 and -1 fall outside 0..65535; each one must
                // empty the cell.
                foreach (string typed in new[] { "left", "70000", "-1" }) {
                    grid.Rows[row].Cells[1].Value = typed;
                    Harness.Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(1, row));
                    Assert.Equal("", grid.Rows[row].Cells[1].Value);
                }
                Harness.Pump(200);
                // After a pause for late traffic, exactly one "start address set" line means none
                // of the refused values was sent.
                Assert.Single(master.Log.Split('\n').Where(l => l.Contains("start address set")));
            });
        }

        [Fact]
        public void ClearEmptiesTheList()
        {
            Harness.WithMaster((master, h) => {
                Discover(h, 3);
                h.Click("buttonClear");
                Assert.Equal(0, h.Get<DataGridView>("dataGridViewRDM").Rows.Count);
                Assert.Equal("0", h.Get<TextBox>("textBoxDeviceCount").Text);
            });
        }

        [Fact]
        public void TheLogFileHoldsTheRdmRequestsAndReplies()
        {
            Harness.WithMaster((master, h) => {
                // The log file is opened before discovery so the RDM traffic is written to it, and
                // closed before it is read.
                h.Click("MenuItemFileNew");
                Discover(h, 3);
                h.Click("MenuItemFileClose");
                string log = File.ReadAllText(Path.Combine(h.Folder, "untitled"));
                // The first discovery request, whole UID range, then the answer of all three.
                Assert.Contains(" : Startcode=CC\r\n01 24 FF FF FF FF FF FF 3B 10 12 34 56 78 ", log);
                Assert.Contains(" 0C 00 00 00 00 00 00 FF FF ", log);
                Assert.Contains(" : Startcode=FE\r\nFE FE FE FE FE FE AA ", log);
                // A GET to 7FF012345601 and its software version label reply, "Dimmer 1.2".
                Assert.Contains(" : Startcode=CC\r\n01 18 7F F0 12 34 56 01 3B 10 12 34 56 78 ", log);
                Assert.Contains(" : Startcode=CC\r\n01 22 3B 10 12 34 56 78 7F F0 12 34 56 01 ", log);
                Assert.Contains(" 44 69 6D 6D 65 72 20 31 ", log);
            });
        }

        /// <summary>
        /// Collision: answers that do not decode send the search to the upper half; nothing
        /// answering steps back to the next range, and a range at 0 ends discovery.
        /// </summary>
        [Fact]
        public void DiscoveryGoesToTheUpperHalfOnACollisionAndStepsBackOnSilence()
        {
            Harness.WithMaster((master, h) => {
                h.Click("buttonDiscover");
                Harness.WaitFor(() => !h.Get<bool>("rdm_discovery_busy"), 20000, "discovery");
                // Only the discovery lines are kept, in order. The fourth range,
                // 400000000000..7FFFFFFFFFFF, still has three answers, so the search keeps
                // narrowing before the last range ends it.
                string[] ranges = master.Log.Split('\n').Where(l => l.Contains("discovery ")).ToArray();
                Assert.Contains("000000000000..FFFFFFFFFFFF, 3 answer(s)", ranges[0]);
                Assert.Contains("800000000000..FFFFFFFFFFFF, 0 answer(s)", ranges[1]);
                Assert.Contains("000000000000..7FFFFFFFFFFF, 3 answer(s)", ranges[2]);
                Assert.Contains("400000000000..7FFFFFFFFFFF, 3 answer(s)", ranges[3]);
                Assert.Contains("000000000000..1FFFFFFFFFFF, 0 answer(s)", ranges.Last());
            });
        }

        [Fact]
        public void AnEmptyRangeStepsBackAndRetriesItOnceWithRetries()
        {
            using (var h = new Harness()) {
                // Setting the busy flag and the bounds directly puts discovery in a chosen range
                // without a port.
                h.Set("rdm_discovery_busy", true);
                h.Set("lower_bound", 12UL);
                h.Set("upper_bound", 15UL);
                // Trace: 12..15, four UIDs, with no answer steps back to 8..11.
                h.Call("rdm_set_new_range", false);
                Assert.Equal(8UL, h.Get<ulong>("lower_bound"));
                Assert.Equal(11UL, h.Get<ulong>("upper_bound"));
                // With retries, the first empty answer keeps 8..11 to be asked again, and the
                // second one moves on to 0..7.
                h.Call("rdm_set_new_range", true);
                Assert.Equal(8UL, h.Get<ulong>("lower_bound"));
                h.Call("rdm_set_new_range", true);
                Assert.Equal(0UL, h.Get<ulong>("lower_bound"));
                Assert.Equal(7UL, h.Get<ulong>("upper_bound"));
                // An empty range whose lower bound is 0 ends discovery by clearing the busy flag.
                h.Call("rdm_set_new_range", false);
                Assert.False(h.Get<bool>("rdm_discovery_busy"));
            }
        }

        [Fact]
        public void ADiscoveryAnswerWithABadChecksumAddsNoDevice()
        {
            using (var h = new Harness()) {
                h.Set("rdm_discovery_busy", true);
                h.Set("lower_bound", 0UL);
                h.Set("upper_bound", 0xFFFFFFFFFFFFUL);
                // The answer is fed in as a label 5 frame while the whole UID range is being
                // searched.
                byte[] answer = { 0x00, 0xFE, 0xFE, 0xAA,
                    0xFF, 0x7F, 0xFA, 0xF5, 0xBA, 0x57, 0xBE, 0x7F, 0xFE, 0x7F, 0xAB, 0x55,
                    0xAE, 0x57, 0xEA, 0x55 };
                h.Call("parseSerialMsg", Received(5, answer));
                Assert.Equal(0, h.Get<DataGridView>("dataGridViewRDM").Rows.Count);
                Assert.False(h.Get<bool>("single_device_found"));
                // The answer is handled like a collision: no device is added and the search moves
                // to the upper half, starting at 0x800000000000.
                Assert.Equal(0x800000000000UL, h.Get<ulong>("lower_bound"));
            }
        }

        [Fact]
        public void ADeviceInfoReplyOfTheWrongLengthIsIgnored()
        {
            using (var h = new Harness()) {
                var grid = h.Get<DataGridView>("dataGridViewRDM");
                // The row starts with "1" in column 1, which the check below expects to find
                // unchanged.
                grid.Rows.Add("7FF012345601", "1", 0, 0, "", "1");
                h.Set("rdm_device_cnt", 1);
                byte[] reply = new byte[45];
                reply[1] = 0xCC;
                reply[2] = 0x01;
                new byte[] { 0x7F, 0xF0, 0x12, 0x34, 0x56, 0x01 }.CopyTo(reply, 10);
                reply[21] = 0x21;
                reply[23] = 0x60;
                reply[24] = 19;
                reply[40] = 42;
                // The reply carries the row's UID but has the wrong length, so parsing must leave
                // the row alone.
                h.Call("parseSerialMsg", Received(5, reply));
                Assert.Equal("1", grid.Rows[0].Cells[1].Value);
            }
        }
    }
}
