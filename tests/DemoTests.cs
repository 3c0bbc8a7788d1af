using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMX512control.Tests
{
    /// <summary>
    /// The Demo mode tab: the rule of each mode, one timer1 tick at a time, and the demo against
    /// the stand-in. The step values are the layout's: t1 red, t2 green, t3 blue, t4 all 255.
    /// </summary>
    public class DemoTests
    {
        private static void Start(Harness h, int mode, int increment = 50)
        {
            h.Get<RadioButton>("radioButtonDemo" + mode).Checked = true;
            h.Get<RadioButton>("radioButtonIncrement" + increment).Checked = true;
            for (int i = 0; i < 4; i++) {
                // Sets numericUpDown13..16 to 10..13, matching the slots 10..13 that Ticks reads
                // back.
                h.Get<NumericUpDown>("numericUpDown" + (13 + i)).Text = (10 + i).ToString();
            }
            h.Click("buttonDemoStart");
        }

        /// <summary>Stops the timer and runs n ticks by hand; returns slots 10..13.</summary>
        private static int[] Ticks(Harness h, int n)
        {
            var timer = h.Get<Timer>("timer1");
            // With the timer off, only the ticks raised by hand move the slots, so each assertion
            // sees an exact number of steps.
            timer.Enabled = false;
            for (int i = 0; i < n; i++) {
                Harness.Raise(timer, "OnTick", EventArgs.Empty);
            }
            byte[] slots = h.Get<byte[]>("slotArray");
            return new int[] { slots[10], slots[11], slots[12], slots[13] };
        }

        [Fact]
        public void Mode1RampsAllFourUpAndDownTogether()
        {
            using (var h = new Harness()) {
                Start(h, 1);
                // With increment 50, five ticks give 250. The sixth stops at 255 rather than
                // wrapping, and the seventh turns down to 205.
                Assert.Equal(new[] { 250, 250, 250, 250 }, Ticks(h, 5));
                Assert.Equal((byte)250, h.Get<DataGridView>("dataGridOverview").Rows[0].Cells[13].Value);
                Assert.Equal(new[] { 255, 255, 255, 255 }, Ticks(h, 1));
                Assert.Equal(new[] { 205, 205, 205, 205 }, Ticks(h, 1));
                Assert.Equal("1: all slots ramp up and down", h.Get<TextBox>("textBoxDemoMode").Text);
            }
        }

        [Fact]
        public void Mode2RampsTheSlotsOneAfterAnother()
        {
            using (var h = new Harness()) {
                Start(h, 2);
                // Slot 10 climbs alone: six ticks to 255, five back down to 5, one more to 0. Only
                // then does slot 11 start at 50.
                Assert.Equal(new[] { 255, 0, 0, 0 }, Ticks(h, 6));
                Assert.Equal(new[] { 5, 0, 0, 0 }, Ticks(h, 5));
                Assert.Equal(new[] { 0, 0, 0, 0 }, Ticks(h, 1));
                Assert.Equal(new[] { 0, 50, 0, 0 }, Ticks(h, 1));
            }
        }

        [Fact]
        public void Mode3JumpsRedGreenBlueThroughT1ToT3()
        {
            using (var h = new Harness()) {
                // Slot 13 is preset to 77 to show that mode 3 steps only the first three slots.
                h.Get<byte[]>("slotArray")[13] = 77;
                Start(h, 3);
                Assert.Equal(new[] { 255, 0, 0, 77 }, Ticks(h, 1));
                Assert.Equal(new[] { 0, 255, 0, 77 }, Ticks(h, 1));
                Assert.Equal(new[] { 0, 0, 255, 77 }, Ticks(h, 1));
                Assert.Equal(new[] { 255, 0, 0, 77 }, Ticks(h, 1));
            }
        }

        [Fact]
        public void Mode4FadesFromStepToStepByTheIncrement()
        {
            using (var h = new Harness()) {
                Start(h, 4);
                // The first tick goes from 0 to 50. Five more end at 255 (250 + 50, clamped), and
                // the next moves red down and green up by 50 each.
                Assert.Equal(new[] { 50, 0, 0, 0 }, Ticks(h, 1));
                Assert.Equal(new[] { 255, 0, 0, 0 }, Ticks(h, 5));
                Assert.Equal(new[] { 205, 50, 0, 0 }, Ticks(h, 1));
            }
        }

        [Fact]
        public void Mode5JumpsAllFourThroughT1ToT4AndAnOutOfRangeStepBecomes0()
        {
            using (var h = new Harness()) {
                var white = h.Get<TextBox>("textBoxWt4");
                // 300 does not fit a slot byte, so leaving the box resets it to 0 and step t4
                // gives slot 13 the value 0.
                white.Text = "300";
                Harness.Raise(white, "OnLeave", EventArgs.Empty);
                Assert.Equal("0", white.Text);
                Start(h, 5);
                Assert.Equal(new[] { 255, 0, 0, 0 }, Ticks(h, 1));
                Assert.Equal(new[] { 0, 255, 0, 0 }, Ticks(h, 1));
                Assert.Equal(new[] { 0, 0, 255, 0 }, Ticks(h, 1));
                Assert.Equal(new[] { 255, 255, 255, 0 }, Ticks(h, 1));
                Assert.Equal(new[] { 255, 0, 0, 0 }, Ticks(h, 1));
            }
        }

        [Fact]
        public void TheDemoChangesTheMastersOutputAtTheChosenSpeedUntilStop()
        {
            Harness.WithMaster((master, h) => {
                h.Get<TrackBar>("trackBar1").Value = 100;
                Start(h, 5);
                // Waiting for step t4's values first means counting starts with the demo already
                // sending.
                master.WaitForLog("values not 0: 10=255 11=255 12=255 13=255");
                Func<int> packets = () => master.Log.Split('\n').Count(l => l.Contains("DMX packet"));
                int before = packets();
                Harness.Pump(1000);
                int perSecond = packets() - before;
                // A band rather than one number leaves room for timer jitter during Pump.
                Assert.InRange(perSecond, 6, 12);
                h.Click("buttonDemoStop");
                Assert.True(h.Get<Button>("buttonDemoStart").Enabled);
                before = packets();
                Harness.Pump(400);
                // No packet in the 400 ms after Stop shows the timer is really off.
                Assert.Equal(before, packets());
            });
        }

        [Fact]
        public void MonitoringOrClosingThePortStopsARunningDemo()
        {
            Harness.WithMaster((master, h) => {
                var timer = h.Get<Timer>("timer1");
                Start(h, 1);
                // Monitoring on stops the demo and disables both buttons. Monitoring off
                // re-enables only Start.
                h.Click("MenuItemSetupMonitoring");
                Assert.False(timer.Enabled);
                Assert.False(h.Get<Button>("buttonDemoStart").Enabled);
                Assert.False(h.Get<Button>("buttonDemoStop").Enabled);
                h.Click("MenuItemSetupMonitoring");
                Assert.True(h.Get<Button>("buttonDemoStart").Enabled);

                Start(h, 1);
                Assert.True(timer.Enabled);
                h.Click("MenuItemSetupCloseComPort");
                Assert.False(timer.Enabled);
                Assert.False(h.Get<Button>("buttonDemoStart").Enabled);
            });
        }
    }
}
