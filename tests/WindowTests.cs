/*
 * Tests window jobs on a harness with no port. They cover the log file menu (New, Save As, Open,
 * Close), with LogEntry writing entries directly. They also cover the status bar and help, the
 * slot pickers and levels, slot names from the settings text, and the contact link. File errors
 * are made by putting a directory or an exclusive lock where the program expects a file, and
 * WithDialogs catches the message boxes.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMX512control.Tests
{
    /// <summary>
    /// The jobs of the window that need no master: log file, view, help, paging, levels, names.
    /// </summary>
    public class WindowTests
    {
        private static void LogEntry(Harness h, byte startCode)
        {
            // Writes one entry with the given start code and one data byte, 01; the file shows it
            // as a timestamped Startcode line followed by "01 ".
            h.Call("WriteLineToLogFile", false, 2, new byte[] { startCode, 0x01 }, 0);
        }

        /// <summary>
        /// Save As over an existing file (its overwrite confirmed) keeps the log's entries and the
        /// later ones; a log file that can't be created is reported and leaves none open.
        /// </summary>
        [Fact]
        public void FileMenuCreatesSavesAndClosesTheLogFile()
        {
            using (var h = new Harness()) {
                string untitled = Path.Combine(h.Folder, "untitled");
                h.Click("MenuItemFileNew");
                Assert.True(File.Exists(untitled));
                Assert.EndsWith("untitled", h.Get<ToolStripStatusLabel>("StatusBarFileName").Text);
                Assert.True(h.Get<ToolStripMenuItem>("MenuItemFileClose").Enabled);
                LogEntry(h, 0xA1);

                string saved = Path.Combine(h.Folder, "traffic.log");
                // The target already exists with other text, and the final check shows that Save
                // As replaced it.
                File.WriteAllText(saved, "an older file\r\n");
                var save = h.Get<SaveFileDialog>("DialogSaveFile");
                save.FileName = saved;
                // Raising OnFileOk acts as the confirmed dialog, so the log is saved under the
                // chosen name.
                Harness.Raise(save, "OnFileOk", new CancelEventArgs());
                // Saving moves the log: untitled is gone and the new name is shown.
                Assert.False(File.Exists(untitled));
                Assert.EndsWith("traffic.log", h.Get<ToolStripStatusLabel>("StatusBarFileName").Text);
                LogEntry(h, 0xB2);

                // A directory at untitled's path makes the next New fail.
                Directory.CreateDirectory(untitled);
                string[] seen = Harness.WithDialogs(() => h.Click("MenuItemFileNew"));
                Assert.Contains("This file can't be written to.", seen.Single());
                // The failed New leaves no log open, so Save As is disabled.
                Assert.False(h.Get<ToolStripMenuItem>("MenuItemFileSaveAs").Enabled);
                Directory.Delete(untitled);
                // The saved file holds exactly the A1 and B2 entries, in that order, and the older
                // text is gone.
                Assert.Matches(@"^\d+h\d+m\d+s\d+ms : Startcode=A1\r\n01 \r\n\d+h\d+m\d+s\d+ms : Startcode=B2\r\n01 \r\n$", File.ReadAllText(saved));

                h.Click("MenuItemFileNew");
                h.Click("MenuItemFileClose");
                Assert.False(h.Get<ToolStripMenuItem>("MenuItemFileClose").Enabled);
                Assert.Equal("File: ", h.Get<ToolStripStatusLabel>("StatusBarFileName").Text);
                // Closed means released: the file can now be opened exclusively.
                File.Open(untitled, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            }
        }

        [Fact]
        public void OpeningALogFileAddsToItAndALockedOneIsReported()
        {
            using (var h = new Harness()) {
                string log = Path.Combine(h.Folder, "traffic.log");
                File.WriteAllText(log, "earlier entries\r\n");
                var open = h.Get<OpenFileDialog>("DialogOpenFile");
                open.FileName = log;
                // Opening an existing file appends to it, so C3 lands after the earlier entries.
                Harness.Raise(open, "OnFileOk", new CancelEventArgs());
                LogEntry(h, 0xC3);

                string other = Path.Combine(h.Folder, "other.log");
                open.FileName = other;
                // Holding other.log with FileShare.None makes the program's open fail.
                using (File.Open(other, FileMode.Create, FileAccess.ReadWrite, FileShare.None)) {
                    string[] seen = Harness.WithDialogs(() => Harness.Raise(open, "OnFileOk", new CancelEventArgs()));
                    Assert.Contains("This file is in use by another program.", seen.Single());
                }
                // The earlier log was closed, so Save As has nothing to save.
                Assert.False(h.Get<ToolStripMenuItem>("MenuItemFileSaveAs").Enabled);
                Assert.Matches(@"^earlier entries\r\n\d+h\d+m\d+s\d+ms : Startcode=C3\r\n01 \r\n$", File.ReadAllText(log));
            }
        }

        [Fact]
        public void ViewStatusBarHidesAndShowsIt()
        {
            using (var h = new Harness()) {
                h.Click("MenuItemViewStatusBar");
                Assert.False(h.Get<StatusStrip>("StripStatusBar").Visible);
                Assert.False(h.Get<ToolStripMenuItem>("MenuItemViewStatusBar").Checked);
                h.Click("MenuItemViewStatusBar");
                Assert.True(h.Get<StatusStrip>("StripStatusBar").Visible);
            }
        }

        [Fact]
        public void HelpAboutOpensAndCloses()
        {
            using (var h = new Harness()) {
                string[] seen = Harness.WithDialogs(() => h.Click("MenuItemHelpAbout"));
                Assert.Single(seen);
                Assert.Contains("DMX512control 1.0.0", seen[0]);
                // Once the About box has been handled, no modal form is left visible.
                Assert.False(Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible));
            }
        }

        [Fact]
        public void OpeningAPortThatDoesNotExistShowsTheError()
        {
            using (var h = new Harness()) {
                // ChoosePort returns the message boxes it saw, and the second one holds the error.
                string[] seen = h.ChoosePort(Path.Combine(h.Folder, "no-such-port"));
                Assert.Equal(2, seen.Length);
                Assert.Contains("Communication port not available", seen[1]);
                Assert.Equal("Port: closed", h.Get<ToolStripStatusLabel>("StatusBarPortStatus").Text);
            }
        }

        [Fact]
        public void PreviousAndNextPageTheSlidersAndPickerOneMovesTheWindow()
        {
            using (var h = new Harness()) {
                h.Click("buttonNext");
                // Next pages by 12, so 1..12 becomes 13..24.
                Assert.Equal("13", h.Get<NumericUpDown>("numericUpDown1").Text);
                Assert.Equal("24", h.Get<NumericUpDown>("numericUpDown12").Text);
                // Fifty more pages would pass 512, but the window stops at 501..512 (512 - 11) and
                // Next is disabled there.
                for (int i = 0; i < 50; i++) {
                    h.Click("buttonNext");
                }
                Assert.Equal("501", h.Get<NumericUpDown>("numericUpDown1").Text);
                Assert.Equal("512", h.Get<NumericUpDown>("numericUpDown12").Text);
                Assert.False(h.Get<Button>("buttonNext").Enabled);
                h.Click("buttonPrevious");
                // Previous goes back 12, from 501 to 489.
                Assert.Equal("489", h.Get<NumericUpDown>("numericUpDown1").Text);

                h.Type("numericUpDown1", "600");
                // 600 in picker 1 clamps to the last window, 501..512.
                Assert.Equal("501", h.Get<NumericUpDown>("numericUpDown1").Text);
                Assert.Equal("512", h.Get<NumericUpDown>("numericUpDown12").Text);
            }
        }

        [Fact]
        public void ATypedLevelSetsSliderAndOverviewAndOutOfRangeIsRefused()
        {
            using (var h = new Harness()) {
                h.Type("textBoxValue3", "200");
                Assert.Equal(200, h.Get<byte[]>("slotArray")[3]);
                // The bar is inverted: 255 - 200 = 55.
                Assert.Equal(55, h.Get<VScrollBar>("vScrollBar3").Value);
                Assert.Equal((byte)200, h.Get<DataGridView>("dataGridOverview").Rows[0].Cells[3].Value);

                h.Type("textBoxValue3", "300");
                // 300 is over 255, so the slot and the box keep 200.
                Assert.Equal(200, h.Get<byte[]>("slotArray")[3]);
                Assert.Equal("200", h.Get<TextBox>("textBoxValue3").Text);
            }
        }

        [Fact]
        public void SlotNamesTabListsTheNamesOfTheSettingsFile()
        {
            // A minimal settings text with one named slot.
            string xml = "<DMX512control><SERIAL_PORT><PortName></PortName></SERIAL_PORT>" +
                         "<SLOT_NAMES><SLOT nr=\"3\" name=\"Spot left\" /></SLOT_NAMES></DMX512control>";
            using (var h = new Harness(xml)) {
                var grid = h.Get<DataGridView>("dataGridSlotNames");
                // One row per slot gives 512 rows, with slot 3 at row 2; unnamed slots show "".
                Assert.Equal(512, grid.Rows.Count);
                Assert.Equal("Spot left", grid.Rows[2].Cells[1].Value);
                Assert.Equal("", grid.Rows[3].Cells[1].Value);
            }
        }

        [Fact]
        public void LightshowLoopTogglesItsCheckMark()
        {
            using (var h = new Harness()) {
                h.Click("MenuItemSetupLightshowLoop");
                Assert.True(h.Get<ToolStripMenuItem>("MenuItemSetupLightshowLoop").Checked);
                h.Click("MenuItemSetupLightshowLoop");
                Assert.False(h.Get<ToolStripMenuItem>("MenuItemSetupLightshowLoop").Checked);
            }
        }

        [Fact]
        public void ContactLinkHandsItsAddressToTheSystemOpener()
        {
            using (var h = new Harness()) {
                string opener = Path.Combine(h.Folder, "xdg-open");
                string record = Path.Combine(h.Folder, "opened");
                // A script named xdg-open that writes its first argument into the record file.
                File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > '" + record + "'\n");
                Process.Start("chmod", "+x " + opener).WaitForExit();
                // Putting the folder first on PATH makes the program find this script before any
                // other xdg-open.
                System.Environment.SetEnvironmentVariable("PATH", h.Folder + ":" + System.Environment.GetEnvironmentVariable("PATH"));

                var link = h.Get<LinkLabel>("linkLabelOBSARIA");
                Harness.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                // The opener runs as a separate process, so the record file is polled for up to 5
                // s.
                Harness.WaitFor(() => File.Exists(record) && File.ReadAllText(record).Length > 0, 5000, "xdg-open");
                Assert.Equal(link.Text, File.ReadAllText(record).Trim());
                Assert.StartsWith("http://www.", link.Text);
            }
        }
    }
}
