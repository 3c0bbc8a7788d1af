/*
 * Handles four of the main form's jobs: capturing received frames to a file and then paging that
 * file into a textbox, a four-slot colour demo stepped by timer1, a small command console with
 * text-packet sending, and range checks on the demo's step-value boxes. timer1 is shared, and
 * timer1mode tells it whether to page the capture or step the demo. Starting the demo stops the
 * refresh-rate poll, and stopDemo restarts it. Monitoring runs in this order: start creates the
 * file, WriteLineToMonitoringLogFile appends frames, and stop reopens the file for reading and
 * pages it out. Each box's KeyDown handler sets numberEntered, and textBoxFixedNr_KeyPress then
 * reads it to block non-digit characters.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;


namespace DMX512control
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Resets the counter and the view, then creates the capture file in the working directory.
        /// Start, Clear and the two setup menu items stay locked until playback reaches end of
        /// file. On an IO or access error only a dialog is shown and the controls are left as they
        /// were.
        /// </summary>
        private void buttonStartMonitoring_Click(object sender, EventArgs e)
        {
            msg_counter = 0;
            textBoxMsgCounter.Text = msg_counter.ToString();
            textBoxMonitoring.Clear();
            try
            {
                // File.Create truncates an existing file of this name, so each capture starts
                // empty.
                monitoringfs = System.IO.File.Create("obsaria_dmx512_monitoring");
                textBoxMonitoring.AppendText("*** Busy ***");
                buttonStartMonitoring.Enabled = false;
                monitoringStarted = true;
                buttonStopMonitoring.Enabled = true;
                buttonClearMonitoring.Enabled = false;
                MenuItemSetupCloseComPort.Enabled = false;
                MenuItemSetupMonitoring.Enabled = false;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                showErrorDialog("Monitoring data file couldn't be created.");
            }
        }
        /// <summary>
        /// Turns capture into playback. The writer is flushed and closed so every captured byte is
        /// on disk, then the same file is reopened read-only with FileShare.None and paged into the
        /// textbox. Start, Clear and the menu items stay disabled until
        /// WriteLineToMonitoringTextbox reaches end of file.
        /// </summary>
        private void buttonStopMonitoring_Click(object sender, EventArgs e)
        {
            buttonStopMonitoring.Enabled = false;
            monitoringStarted = false;
            monitoringfs.Flush();
            monitoringfs.Close();
            textBoxMonitoring.Clear();
            // From here monitoringfs is the reader; monitoringStarted was cleared above, before
            // the writer was closed.
            monitoringfs = File.Open("obsaria_dmx512_monitoring", FileMode.Open, FileAccess.Read, FileShare.None);
            WriteLineToMonitoringTextbox();
        }
        /// <summary>
        /// Clears only the counter and the view; the capture file stays on disk. The button
        /// disables itself until the next playback ends.
        /// </summary>
        private void buttonClearMonitoring_Click(object sender, EventArgs e)
        {
            msg_counter = 0;
            textBoxMsgCounter.Text = msg_counter.ToString();
            textBoxMonitoring.Clear();
            buttonClearMonitoring.Enabled = false;
        }
        /// <summary>
        /// Pages one slice of playback: up to 10 reads of 1024 bytes, with each byte cast straight
        /// to a char, so bytes 0 to 255 map to U+0000 to U+00FF. After a full slice, timer1 is
        /// re-armed at 10 ms in playback mode, and the UI stays responsive between slices. At end
        /// of file the stream is closed, the controls are re-enabled, and the method returns
        /// without re-arming the timer.
        /// </summary>
        private void WriteLineToMonitoringTextbox()
        {
            for (int i = 0; i < 10; i++) // 10* 1024 bytes are read, larger block is too slow for display here!
            {
                // Read can return fewer than 1024 bytes, so only the first n are appended; a
                // return of 0 means end of file.
                int n = monitoringfs.Read(loggingByteArray, 0, 1024);
                if (n > 0)
                {
                    for (int j = 0; j < n; j++)
                    {
                        monitoringString += (char)loggingByteArray[j];
                    }
                    textBoxMonitoring.AppendText(monitoringString);
                    // Emptied so the next block isn't appended a second time.
                    monitoringString = "";
                }
                else // End of file
                {
                    // The return below skips the timer re-arm, so playback ends here.
                    monitoringfs.Close();
                    buttonStartMonitoring.Enabled = true;
                    buttonClearMonitoring.Enabled = true;
                    MenuItemSetupCloseComPort.Enabled = true;
                    MenuItemSetupMonitoring.Enabled = true;
                    return;
                }
            }
            // Let the time run to reshedule the next read
            timer1.Enabled = false;
            // Disabling and re-enabling timer1 restarts its interval, so the next slice comes 10
            // ms after this one.
            timer1mode = app_timer_mode.TIMER_WRITE_MONITORED_DATA;
            timer1.Interval = 10; // 10 ms
            timer1.Enabled = true;
        }
        /// <summary>
        /// Records one received frame while monitoring, in the log file's format, and counts it.
        /// </summary>
        private void WriteLineToMonitoringLogFile(bool timestamp_from_dmxmaster, int len, byte[] msg, int offset)
        {
            writeFrameAsText(monitoringfs, timestamp_from_dmxmaster, len, msg, offset);
            msg_counter += 1;
            textBoxMsgCounter.Text = msg_counter.ToString();
        }
        /// <summary>
        /// The demo can only run with the port open and monitoring off; a running demo stops
        /// whenever this changes.
        /// </summary>
        private void updateDemoMode(bool portOpen, bool monitoring)
        {
            stopDemo();
            buttonDemoStart.Enabled = portOpen && !monitoring;
        }
        /// <summary>
        /// Takes the four slots, the step values t1..t4 and the increment, then lets timer1 move
        /// the slots every trackBar1 milliseconds.
        /// </summary>
        private void buttonDemoStart_Click(object sender, EventArgs e)
        {
            // int.Parse and byte.Parse throw on text that isn't a number in range, for example
            // "300" for a byte. The KeyDown and Leave handlers below reset such boxes to "0".
            slot1 = int.Parse(numericUpDown13.Text);
            slot2 = int.Parse(numericUpDown14.Text);
            slot3 = int.Parse(numericUpDown15.Text);
            slot4 = int.Parse(numericUpDown16.Text);
            Rt1 = byte.Parse(textBoxRt1.Text);
            Gt1 = byte.Parse(textBoxGt1.Text);
            Bt1 = byte.Parse(textBoxBt1.Text);
            Wt1 = byte.Parse(textBoxWt1.Text);
            Rt2 = byte.Parse(textBoxRt2.Text);
            Gt2 = byte.Parse(textBoxGt2.Text);
            Bt2 = byte.Parse(textBoxBt2.Text);
            Wt2 = byte.Parse(textBoxWt2.Text);
            Rt3 = byte.Parse(textBoxRt3.Text);
            Gt3 = byte.Parse(textBoxGt3.Text);
            Bt3 = byte.Parse(textBoxBt3.Text);
            Wt3 = byte.Parse(textBoxWt3.Text);
            Rt4 = byte.Parse(textBoxRt4.Text);
            Gt4 = byte.Parse(textBoxGt4.Text);
            Bt4 = byte.Parse(textBoxBt4.Text);
            Wt4 = byte.Parse(textBoxWt4.Text);
            // Single throws if none, or more than one, of the group's radio buttons is checked.
            RadioButton increment = groupBoxValueIncrement.Controls.OfType<RadioButton>().Single(r => r.Checked);
            // The checked button's caption is the increment itself, for example "5".
            slot_value_increment = byte.Parse(increment.Text);
            // Every start begins at the first step with all four slots ramping up.
            rgb_demo_state = 0;
            slot1_value_up = true;
            slot2_value_up = true;
            slot3_value_up = true;
            slot4_value_up = true;

            // The refresh-rate poll and the demo share timer1, so the poll is stopped before
            // timer1mode is switched; stopDemo restarts it.
            stopRefreshRatePoll();
            timer1.Enabled = false;
            timer1mode = app_timer_mode.update_demo;
            // trackBar1 is read only here, so moving it while the demo runs takes effect at the
            // next start.
            timer1.Interval = trackBar1.Value;
            timer1.Enabled = true;
            buttonDemoStart.Enabled = false;
            buttonDemoStop.Enabled = true;
            // updateDemo reads the mode radio buttons on every tick, so switching mode mid-run
            // changes the stepping at once, but this label only at the next start.
            textBoxDemoMode.Text = groupBox1.Controls.OfType<RadioButton>().Single(r => r.Checked).Text;
        }
        private void buttonDemoStop_Click(object sender, EventArgs e)
        {
            // Start is re-enabled without checking the port or monitoring state, unlike in
            // updateDemoMode.
            stopDemo();
            buttonDemoStart.Enabled = true;
        }
        /// <summary>
        /// The slot values stay where the demo left them.
        /// </summary>
        private void stopDemo()
        {
            // The timer is touched only when it runs in demo mode, so calling this with the demo
            // off or during playback leaves timer1 and the poll alone. The stop button and the
            // label are reset in every case.
            if (timer1mode == app_timer_mode.update_demo && timer1.Enabled)
            {
                timer1.Enabled = false;
                restartRefreshRatePoll();
            }
            buttonDemoStop.Enabled = false;
            textBoxDemoMode.Text = "";
        }
        /// <summary>
        /// One demo step on timer1: the next values of the four slots (red, green, blue, white)
        /// by the checked mode, sent to the master and shown.
        /// </summary>
        private void updateDemo()
        {
            // Works on copies: slots holds slot numbers into slotArray, up holds the direction
            // flags that rampSlot changes by ref, and these are written back after the mode
            // branch. steps is indexed [row, colour], where row is step t1..t4 and the columns are
            // R, G, B, W.
            int[] slots = { slot1, slot2, slot3, slot4 };
            bool[] up = { slot1_value_up, slot2_value_up, slot3_value_up, slot4_value_up };
            byte[,] steps = { { Rt1, Gt1, Bt1, Wt1 }, { Rt2, Gt2, Bt2, Wt2 }, { Rt3, Gt3, Bt3, Wt3 }, { Rt4, Gt4, Bt4, Wt4 } };
            if (radioButtonDemo1.Checked)
            {
                // Each slot bounces between 0 and 255 on its own direction flag.
                for (int i = 0; i < 4; i++)
                    rampSlot(slots[i], ref up[i]);
            }
            else if (radioButtonDemo2.Checked)
            {
                // The moving slot goes up to 255 and back; at 0 again the next one moves.
                if (rampSlot(slots[rgb_demo_state], ref up[rgb_demo_state]) == 0)
                    rgb_demo_state = (rgb_demo_state + 1) % 4;
            }
            else if (radioButtonDemo3.Checked || radioButtonDemo5.Checked)
            {
                // Modes 3 and 5 jump to one step row per tick. Mode 3 uses rows t1..t3 and only R,
                // G, B, leaving the white slot as it was; mode 5 uses all four rows and columns.
                // Example, mode 3: state 0 sets Rt1, Gt1, Bt1, then state 1, then 2, then back to
                // 0.
                int colours = radioButtonDemo3.Checked ? 3 : 4;
                for (int i = 0; i < colours; i++)
                    slotArray[slots[i]] = steps[rgb_demo_state, i];
                rgb_demo_state = (rgb_demo_state + 1) % colours;
            }
            else
            {
                // Fade: each slot moves at most the increment towards step rgb_demo_state.
                bool reached = true;
                for (int i = 0; i < 4; i++)
                {
                    int target = steps[rgb_demo_state, i];
                    int value = slotArray[slots[i]];
                    // The difference is clamped to plus or minus the increment. Example with
                    // increment 10 and value 100: target 130 gives 110; target 105 gives +5 and
                    // lands on it; target 95 gives -5.
                    value += Math.Max(-slot_value_increment, Math.Min(slot_value_increment, target - value));
                    slotArray[slots[i]] = (byte)value;
                    reached &= value == target;
                }
                // The row advances only once all four slots sit on their targets, cycling t1 to t4
                // and back to t1.
                if (reached)
                    rgb_demo_state = (rgb_demo_state + 1) % 4;
            }
            // Writes the possibly flipped directions back; in modes 3, 4 and 5 they are unchanged.
            slot1_value_up = up[0];
            slot2_value_up = up[1];
            slot3_value_up = up[2];
            slot4_value_up = up[3];

            // Only the four demo slots changed, so only their cells are refreshed before the
            // universe is sent.
            foreach (int slot in slots)
                updateOverviewCell(slot);
            // The whole universe is sent as label 6 with length currentNumberOfDataSlots + 1, not
            // just the four demo slots.
            writeFirstSerial(6, currentNumberOfDataSlots + 1, slotArray);
            updateAllSliders();
            // The preview adds white to each of red, green and blue, capped at 255. Example: R 200
            // with W 100 shows 255; R 50 with W 100 shows 150.
            byte white = slotArray[slot4];
            pictureBoxDemoColor.BackColor = Color.FromArgb(Math.Min(255, slotArray[slot1] + white),
                Math.Min(255, slotArray[slot2] + white), Math.Min(255, slotArray[slot3] + white));
        }
        /// <summary>
        /// Moves a slot by the increment, turning at 0 and 255; returns the new level.
        /// </summary>
        private byte rampSlot(int slot, ref bool up)
        {
            int value = slotArray[slot] + (up ? slot_value_increment : -slot_value_increment);
            if (value >= 255)
            {
                value = 255;
                up = false;
            }
            else if (value <= 0)
            {
                value = 0;
                up = true;
            }
            slotArray[slot] = (byte)value;
            return slotArray[slot];
        }
        /// <summary>
        /// Text starting with "&gt;" gets no line break, so the prompt stays open and the next echo
        /// follows it on the same line. All other text ends with CRLF. The caret then moves to the
        /// end and the box scrolls, keeping the newest line visible.
        /// </summary>
        private void controlAddText(String msg)
        {
            // Add text in memo field
            textBoxControl.AppendText(msg);
            if (!msg.StartsWith(">"))
                textBoxControl.AppendText("\r\n");
            textBoxControl.Select(textBoxControl.TextLength, 0);
            textBoxControl.ScrollToCaret();
        }
        /// <summary>
        /// Return sends only the first character as a label with no data: "help" sends 'h', but the
        /// full text is echoed. Return on an empty box prints a blank line and a fresh prompt.
        /// </summary>
        private void textBoxCommand_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (textBoxCommand.TextLength > 0)
                {
                    writeFirstSerial((byte)textBoxCommand.Text[0], 0, null);
                    controlAddText(textBoxCommand.Text);
                    textBoxCommand.Text = "";
                }
                else
                {
                    // " " ends with a line break but ">" doesn't, which leaves the prompt open for
                    // the next command.
                    controlAddText(" ");
                    controlAddText(">");
                }
            }
        }

        /// <summary>
        /// Return sends the text as a text packet, label 6: start code 0x17, page 0, characters
        /// per line (the text is one line), the text and a closing 0.
        /// </summary>
        private void textBoxDmxTextMsg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // ASCII encoding writes one byte per character from index 3, and characters
                // outside ASCII become '?'. textArray must hold the text plus four bytes, or
                // GetBytes throws ArgumentException. Example: "Hi" gives len 2, so the buffer
                // holds 0x17, 0, 2, 'H', 'i', 0 and is sent with length 6.
                int len = System.Text.Encoding.ASCII.GetBytes(textBoxDmxTextMsg.Text, 0, textBoxDmxTextMsg.TextLength, textArray, 3);
                textArray[0] = 0x17;
                textArray[1] = 0;
                textArray[2] = (byte)len;
                textArray[3 + len] = 0;
                writeFirstSerial(6, len + 4, textArray);
            }
        }

        private delegate void receivedMsgCallback(byte[] msg);
                
        /// <summary>
        /// Does the same as typing "h" in the console: sends label 'h' with no data and echoes it.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            writeFirstSerial((byte)'h', 0, null);
            controlAddText("h");
       }

        private void linkLabelOBSARIA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Change the color of the link text by setting LinkVisited 
            // to true.
            linkLabelOBSARIA.Links[linkLabelOBSARIA.Links.IndexOf(e.Link)].Visited = true;
            // Open the link
            String selectedLink = linkLabelOBSARIA.Text;
            if ((selectedLink != null) && (selectedLink.StartsWith("http://www."))) {
                try {
                    Process.Start(selectedLink);
                }
                catch (System.ComponentModel.Win32Exception) {
                    // Mono on Linux starts no opener for a web address, so ask the desktop's one.
                    Process.Start("xdg-open", selectedLink);
                }
            }
        }

        /// <summary>
        /// Top-row digits, keypad digits and Backspace count as number keys. The KeyDown handlers
        /// store the result in numberEntered for the KeyPress that follows. Enter gives false, so
        /// its carriage-return character is blocked as well.
        /// </summary>
        private bool checkFixedNumber(KeyEventArgs e)
        {
            bool numberEntered = false;
            // Initialize the flag to false
            if ((e.KeyCode >= Keys.D0 &&
                e.KeyCode <= Keys.D9) ||
                (e.KeyCode >= Keys.NumPad0 &&
                e.KeyCode <= Keys.NumPad9) ||
                e.KeyCode == Keys.Back)
                numberEntered = true;
            // Determine whether the keystroke is a number from the 
            // keypad.
            return numberEntered;
        }
        /// <summary>
        /// WinForms raises KeyDown before KeyPress for the same key, so this sees the flag that the
        /// box's KeyDown just set. Keys that raise no KeyPress, such as arrows and Delete, are not
        /// affected.
        /// </summary>
        private void textBoxFixedNr_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Check for the flag being set in the KeyDown event.
            if (numberEntered == false)
            {
                // Stop the character from being entered into the control 
                // since it is non-numerical.
                e.Handled = true;
            }
        }

        /// <summary>
        /// On Enter, an empty or out-of-range box is reset to "0". Example: "300" becomes "0", not
        /// 255, while "255" stays. Int32.Parse would throw on non-digit text, which the KeyPress
        /// filter keeps out of typing. The number-key flag is then computed for every key, Enter
        /// included.
        /// </summary>
        private void textBoxRt1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxRt1.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxRt1.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxRt1.Text = "0";
                    }
                }
                else
                {
                    textBoxRt1.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        /// <summary>
        /// Same Enter check and number-key flag as textBoxRt1_KeyDown, for Rt2.
        /// </summary>
        private void textBoxRt2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxRt2.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxRt2.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxRt2.Text = "0";
                    }
                }
                else
                {
                    textBoxRt2.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        /// <summary>
        /// Same Enter check and number-key flag as textBoxRt1_KeyDown, for Rt3.
        /// </summary>
        private void textBoxRt3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxRt3.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxRt3.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxRt3.Text = "0";
                    }
                }
                else
                {
                    textBoxRt3.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        /// <summary>
        /// Same Enter check and number-key flag as textBoxRt1_KeyDown, for Rt4.
        /// </summary>
        private void textBoxRt4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxRt4.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxRt4.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxRt4.Text = "0";
                    }
                }
                else
                {
                    textBoxRt4.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        /// <summary>
        /// The green boxes Gt1..Gt4 repeat the red pattern: on Enter, empty or over 255 becomes
        /// "0", then the flag is set for KeyPress.
        /// </summary>
        private void textBoxGt1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxGt1.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxGt1.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxGt1.Text = "0";
                    }
                }
                else
                {
                    textBoxGt1.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        private void textBoxGt2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxGt2.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxGt2.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxGt2.Text = "0";
                    }
                }
                else
                {
                    textBoxGt2.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        private void textBoxGt3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxGt3.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxGt3.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxGt3.Text = "0";
                    }
                }
                else
                {
                    textBoxGt3.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        private void textBoxGt4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxGt4.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxGt4.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxGt4.Text = "0";
                    }
                }
                else
                {
                    textBoxGt4.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        /// <summary>
        /// The blue boxes Bt1..Bt4 repeat the same pattern; they feed the Bt values that
        /// buttonDemoStart_Click reads with byte.Parse.
        /// </summary>
        private void textBoxBt1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxBt1.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxBt1.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxBt1.Text = "0";
                    }
                }
                else
                {
                    textBoxBt1.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        private void textBoxBt2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxBt2.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxBt2.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxBt2.Text = "0";
                    }
                }
                else
                {
                    textBoxBt2.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        private void textBoxBt3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxBt3.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxBt3.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxBt3.Text = "0";
                    }
                }
                else
                {
                    textBoxBt3.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        /// <summary>
        /// Last of the KeyDown checks, for Bt4; the white boxes have none.
        /// </summary>
        private void textBoxBt4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBoxBt4.TextLength > 0)
                {
                    int value = Int32.Parse(textBoxBt4.Text);
                    if ((value < 0) || (value > 255))
                    {
                        textBoxBt4.Text = "0";
                    }
                }
                else
                {
                    textBoxBt4.Text = "0";
                }
            }
            numberEntered = checkFixedNumber(e);
        }
        /// <summary>
        /// The same range check runs on focus loss, so a box left empty or above 255 holds "0" by
        /// the time buttonDemoStart_Click reads it with byte.Parse. Example: leaving "256" gives
        /// "0".
        /// </summary>
        private void textBoxRt1_Leave(object sender, System.EventArgs e)
        {
            if (textBoxRt1.TextLength > 0)
            {
                int value = Int32.Parse(textBoxRt1.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxRt1.Text = "0";
                }
            }
            else
            {
                textBoxRt1.Text = "0";
            }
        }
        private void textBoxRt2_Leave(object sender, System.EventArgs e)
        {
            if (textBoxRt2.TextLength > 0)
            {
                int value = Int32.Parse(textBoxRt2.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxRt2.Text = "0";
                }
            }
            else
            {
                textBoxRt2.Text = "0";
            }
        }
        private void textBoxRt3_Leave(object sender, System.EventArgs e)
        {
            if (textBoxRt3.TextLength > 0)
            {
                int value = Int32.Parse(textBoxRt3.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxRt3.Text = "0";
                }
            }
            else
            {
                textBoxRt3.Text = "0";
            }
        }
        private void textBoxRt4_Leave(object sender, System.EventArgs e)
        {
            if (textBoxRt4.TextLength > 0)
            {
                int value = Int32.Parse(textBoxRt4.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxRt4.Text = "0";
                }
            }
            else
            {
                textBoxRt4.Text = "0";
            }
        }
        /// <summary>
        /// Focus-loss check for the green boxes, same as textBoxRt1_Leave.
        /// </summary>
        private void textBoxGt1_Leave(object sender, System.EventArgs e)
        {
            if (textBoxGt1.TextLength > 0)
            {
                int value = Int32.Parse(textBoxGt1.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxGt1.Text = "0";
                }
            }
            else
            {
                textBoxGt1.Text = "0";
            }
        }
        private void textBoxGt2_Leave(object sender, System.EventArgs e)
        {
            if (textBoxGt2.TextLength > 0)
            {
                int value = Int32.Parse(textBoxGt2.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxGt2.Text = "0";
                }
            }
            else
            {
                textBoxGt2.Text = "0";
            }
        }
        private void textBoxGt3_Leave(object sender, System.EventArgs e)
        {
            if (textBoxGt3.TextLength > 0)
            {
                int value = Int32.Parse(textBoxGt3.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxGt3.Text = "0";
                }
            }
            else
            {
                textBoxGt3.Text = "0";
            }
        }
        private void textBoxGt4_Leave(object sender, System.EventArgs e)
        {
            if (textBoxGt4.TextLength > 0)
            {
                int value = Int32.Parse(textBoxGt4.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxGt4.Text = "0";
                }
            }
            else
            {
                textBoxGt4.Text = "0";
            }
        }
        /// <summary>
        /// Focus-loss check for the blue boxes, same as textBoxRt1_Leave.
        /// </summary>
        private void textBoxBt1_Leave(object sender, System.EventArgs e)
        {
            if (textBoxBt1.TextLength > 0)
            {
                int value = Int32.Parse(textBoxBt1.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxBt1.Text = "0";
                }
            }
            else
            {
                textBoxBt1.Text = "0";
            }
        }
        private void textBoxBt2_Leave(object sender, System.EventArgs e)
        {
            if (textBoxBt2.TextLength > 0)
            {
                int value = Int32.Parse(textBoxBt2.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxBt2.Text = "0";
                }
            }
            else
            {
                textBoxBt2.Text = "0";
            }
        }
        private void textBoxBt3_Leave(object sender, System.EventArgs e)
        {
            if (textBoxBt3.TextLength > 0)
            {
                int value = Int32.Parse(textBoxBt3.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxBt3.Text = "0";
                }
            }
            else
            {
                textBoxBt3.Text = "0";
            }
        }
        private void textBoxBt4_Leave(object sender, System.EventArgs e)
        {
            if (textBoxBt4.TextLength > 0)
            {
                int value = Int32.Parse(textBoxBt4.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxBt4.Text = "0";
                }
            }
            else
            {
                textBoxBt4.Text = "0";
            }
        }
        /// <summary>
        /// The Wt boxes are only checked when they lose focus; they have no KeyDown handler.
        /// </summary>
        private void textBoxWt1_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWt1.TextLength > 0)
            {
                int value = Int32.Parse(textBoxWt1.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxWt1.Text = "0";
                }
            }
            else
            {
                textBoxWt1.Text = "0";
            }
        }
        private void textBoxWt2_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWt2.TextLength > 0)
            {
                int value = Int32.Parse(textBoxWt2.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxWt2.Text = "0";
                }
            }
            else
            {
                textBoxWt2.Text = "0";
            }
        }
        private void textBoxWt3_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWt3.TextLength > 0)
            {
                int value = Int32.Parse(textBoxWt3.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxWt3.Text = "0";
                }
            }
            else
            {
                textBoxWt3.Text = "0";
            }
        }
        /// <summary>
        /// Checks the last white step, whose Wt4 value is used in mode 5 and the fade mode.
        /// </summary>
        private void textBoxWt4_Leave(object sender, System.EventArgs e)
        {
           if (textBoxWt4.TextLength > 0)
            {
                int value = Int32.Parse(textBoxWt4.Text);
                if ((value < 0) || (value > 255))
                {
                    textBoxWt4.Text = "0";
                }
            }
            else
            {
                textBoxWt4.Text = "0";
            }
        }
    }
}
