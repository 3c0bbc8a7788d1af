/*
 * Checks slot names. EditName fills a cell in the names grid and ends the edit, and the tests then
 * read the name back from the slot picker, the settings file and a fresh harness on the same
 * folder. The last test checks how pickers 10 to 12 handle a typed slot number.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace DMX512control.Tests
{
    public class SlotNameTests
    {
        /// <summary>
        /// Rows are zero-based, so slot 3 is row 2; raising OnCellEndEdit runs the save as a
        /// finished edit would.
        /// </summary>
        private static void EditName(Harness h, int slot, string name)
        {
            var grid = h.Get<DataGridView>("dataGridSlotNames");
            grid.Rows[slot - 1].Cells[1].Value = name;
            Harness.Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(1, slot - 1));
        }

        [Fact]
        public void AnEditedNameShowsForItsSlotAndIsKeptInTheSettingsFile()
        {
            string folder = Harness.NewFolder();
            string xml = Path.Combine(folder, "DMX512control.xml");
            using (var h = new Harness(folder: folder) { KeepFolder = true }) {
                // Clicking picker 3 selects slot 3, whose name then shows in textBoxSlotName.
                h.Click("numericUpDown3");
                EditName(h, 3, "Spot left");
                Assert.Equal("Spot left", h.Get<TextBox>("textBoxSlotName").Text);
                Assert.Contains("<SLOT nr=\"3\" name=\"Spot left\" />", File.ReadAllText(xml));
                EditName(h, 3, "Spot right");
                // Renaming replaces the slot's entry, so the file holds one SLOT element, not two.
                Assert.Single(Regex.Matches(File.ReadAllText(xml), "<SLOT "));
            }
            using (var h = new Harness(folder: folder)) {
                // The second harness reads the name back from the kept settings file.
                Assert.Equal("Spot right", h.Get<DataGridView>("dataGridSlotNames").Rows[2].Cells[1].Value);
                h.Click("numericUpDown3");
                Assert.Equal("Spot right", h.Get<TextBox>("textBoxSlotName").Text);
            }
        }

        [Fact]
        public void AMissingSettingsFileIsReportedAndAnEditedNameStartsANewOne()
        {
            string folder = Harness.NewFolder();
            Harness h = null;
            // An empty settings text leaves no settings file, so starting shows one message; the
            // harness is built inside WithDialogs to catch it.
            string[] seen = Harness.WithDialogs(() => h = new Harness("", folder));
            using (h) {
                Assert.Contains("File DMX512control.xml is missing.", seen.Single());
                Assert.Equal("", h.Get<DataGridView>("dataGridSlotNames").Rows[2].Cells[1].Value);
                EditName(h, 3, "Spot left");
                // The first edit creates a new settings file holding the name.
                Assert.Contains("<SLOT nr=\"3\" name=\"Spot left\" />", File.ReadAllText(Path.Combine(folder, "DMX512control.xml")));
            }
        }

        [Fact]
        public void ReturnInPickers10To12FallsBackOrShowsTheSlotsLevel()
        {
            using (var h = new Harness()) {
                // After Next the pickers show slots 13 to 24, so picker 10 holds 22 and picker 11
                // holds 23.
                h.Click("buttonNext");
                h.Get<byte[]>("slotArray")[40] = 123;
                h.Type("numericUpDown10", "600");
                // 600 is out of range, so picker 10 falls back to 22.
                Assert.Equal("22", h.Get<NumericUpDown>("numericUpDown10").Text);
                h.Type("numericUpDown11", "0");
                Assert.Equal("23", h.Get<NumericUpDown>("numericUpDown11").Text);
                h.Type("numericUpDown12", "40");
                Assert.Equal("123", h.Get<TextBox>("textBoxValue12").Text);
                // 255 - 123 = 132, the inverted bar position for level 123.
                Assert.Equal(132, h.Get<VScrollBar>("vScrollBar12").Value);
            }
        }
    }
}
