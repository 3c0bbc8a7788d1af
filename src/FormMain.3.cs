/*
 * Runs RDM discovery and per-device requests over the first serial port, plus the slot slider
 * pages, refresh-rate settings and the shared timer1 of the main form. A Discover click un-mutes
 * all devices, mutes and marks each listed one, and then binary-searches the 48-bit UID space:
 * each range request arms timer1 as a 20 ms timeout, and a timeout either retries the range or
 * steps to the next lower range. When the lowest range is done, rows still marked "0" are dropped
 * and the rest get info requests. Every request is built in the shared rdm_packet_req buffer with
 * a 16-bit sum checksum and handed to writeFirstSerial. timer1mode picks which single job timer1
 * serves, so arming one job replaces another.
 */
namespace DMX512control
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.IO.Ports;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    public partial class FormMain : Form
    {
        /// <summary>
        /// After editing a row, column 0 is read as the device UID in hex and column 1 as the new
        /// start address. If the address does not parse or lies outside 0..65535, the cell is
        /// cleared and nothing is sent.
        /// An empty cell turns into "", which fails to parse the same way.
        /// </summary>
        private void dataGridViewRDM_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Selection and button states are refreshed before the row is read, so the edited row
            // becomes the selected device even when its address is then rejected.
            this.selected_device = e.RowIndex;
            this.updateRDM();
            // Only the address parse below sits inside the try; the UID in column 0 is parsed here
            // unguarded and must be valid hex or the handler throws.
            string s = this.dataGridViewRDM.Rows[this.selected_device].Cells[0].Value.ToString();
            ulong uid = ulong.Parse(s, System.Globalization.NumberStyles.HexNumber);
            string addressText = Convert.ToString(this.dataGridViewRDM.Rows[this.selected_device].Cells[1].Value);
            try
            {
                // ushort.Parse sets the bounds: "512" is sent as 512, "-1" or "70000" throw
                // OverflowException and "abc" throws FormatException, and both end in the catch
                // below.
                ushort new_address = ushort.Parse(addressText);
                this.rdm_send_dmx_address_cmd(uid, new_address);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                this.dataGridViewRDM.Rows[this.selected_device].Cells[1].Value = "";
            }
        }
        /// <summary>
        /// Recomputes the enabled state of the RDM buttons and most other controls from
        /// rdm_discovery_busy, rdm_device_cnt, selected_device and the monitoring menu check. It
        /// keeps no state of its own, so callers run it after changing any of those fields.
        /// </summary>
        private void updateRDM()
        {
            this.buttonDiscover.Enabled = !this.rdm_discovery_busy;
            this.checkBoxRetries.Enabled = !this.rdm_discovery_busy;
            // Clear needs at least one listed device and no discovery in progress.
            if (this.rdm_discovery_busy || (this.rdm_device_cnt == 0))
            {
                this.buttonClear.Enabled = false;
            }
            else
            {
                this.buttonClear.Enabled = true;
            }
            // Identify, Hide and HideAll follow the selection, not the device count, so HideAll
            // needs a selected row even though it sends to every device.
            if (this.rdm_discovery_busy || (this.selected_device < 0))
            {
                this.buttonIdentify.Enabled = false;
                this.buttonHide.Enabled = false;
                this.buttonHideAll.Enabled = false;
            }
            else
            {
                this.buttonIdentify.Enabled = true;
                this.buttonHide.Enabled = true;
                this.buttonHideAll.Enabled = true;
            }
            this.MenuItemSetupMonitoring.Enabled = !this.rdm_discovery_busy;
            this.groupBoxDemoMode.Enabled = !this.rdm_discovery_busy;
            // With monitoring checked, the slot-count and refresh-rate groups stay disabled
            // whether or not discovery runs; otherwise they follow the busy flag like the rest.
            if (this.MenuItemSetupMonitoring.Checked)
            {
                this.groupBoxNrOfSlots.Enabled = false;
                this.groupBoxRefreshRate.Enabled = false;
            }
            else
            {
                this.groupBoxNrOfSlots.Enabled = !this.rdm_discovery_busy;
                this.groupBoxRefreshRate.Enabled = !this.rdm_discovery_busy;
            }
            this.groupBoxSlotName.Enabled = !this.rdm_discovery_busy;
            this.groupBoxSettings.Enabled = !this.rdm_discovery_busy;
            this.groupBoxText.Enabled = !this.rdm_discovery_busy;
            this.textBoxCommand.Enabled = !this.rdm_discovery_busy;
            this.buttonHelp.Enabled = !this.rdm_discovery_busy;
        }
        /// <summary>
        /// Called when a discovery range got no answer in time. With retry_same and no retry yet,
        /// discovery_retry_cnt goes from 0 to 1 and the same range is resent, so each range is
        /// tried at most twice. Otherwise the counter resets and the search either ends or steps to
        /// the next lower range.
        /// </summary>
        private void rdm_set_new_range(bool retry_same)
        {
            if (retry_same && (this.discovery_retry_cnt < 1))
            {
                this.discovery_retry_cnt++;
            }
            else
            {
                this.discovery_retry_cnt = 0;
                // A lower bound of zero means the range just finished reaches the bottom of the
                // UID space, so no lower range remains and discovery ends here.
                if (this.lower_bound == 0)
                {
                    int i;
                    string s;
                    // Stopping timer1 and clearing the busy flag first means no further discovery
                    // tick fires while the rows below are processed.
                    this.timer1.Enabled = false;
                    this.rdm_discovery_busy = false;
                    // Rows are walked from last to first so that RemoveAt only shifts rows already
                    // visited. Column 5 holds a per-device mark: "0" rows are removed, "1" rows
                    // get device-info and software-label requests, "2" rows get device info only,
                    // and any other value leaves the row untouched.
                    for (i = this.rdm_device_cnt - 1; i >= 0; i--)
                    {
                        s = this.dataGridViewRDM.Rows[i].Cells[5].Value.ToString();
                        if (s == "0")
                        {
                            // buttonDiscover sets every listed row to "0" before the search, so a
                            // row still at "0" here was not marked otherwise during this
                            // discovery. The count box is updated on each removal.
                            this.dataGridViewRDM.Rows.RemoveAt(i);
                            this.rdm_device_cnt--;
                            this.textBoxDeviceCount.Text = this.rdm_device_cnt.ToString();
                        }
                        else if (s == "1")
                        {
                            string uidText = this.dataGridViewRDM.Rows[i].Cells[0].Value.ToString();
                            ulong uid = ulong.Parse(uidText, System.Globalization.NumberStyles.HexNumber);
                            this.rdm_send_device_info_cmd(uid);
                            // The 15 ms pauses keep consecutive requests to the same or the next
                            // device apart on the line.
                            Thread.Sleep(15);
                            this.rdm_send_software_label_cmd(uid);
                            Thread.Sleep(15);
                        }
                        else if (s == "2")
                        {
                            string uidText = this.dataGridViewRDM.Rows[i].Cells[0].Value.ToString();
                            ulong uid = ulong.Parse(uidText, System.Globalization.NumberStyles.HexNumber);
                            this.rdm_send_device_info_cmd(uid);
                            Thread.Sleep(15);
                        }
                    }
                    // Keeps the selection inside the shrunken list: -1 becomes 0 when devices
                    // remain, and an index past the end becomes the last row, e.g. 5 with 3
                    // devices left becomes 2. An empty list gives -1.
                    if (this.rdm_device_cnt > 0)
                    {
                        if (this.selected_device < 0)
                        {
                            this.selected_device = 0;
                        }
                        else if (this.selected_device > (this.rdm_device_cnt - 1))
                        {
                            this.selected_device = this.rdm_device_cnt - 1;
                        }
                    }
                    else
                    {
                        this.selected_device = -1;
                    }
                    // Buttons are re-enabled first, then the refresh-rate poll is restarted if
                    // discovery stopped it. The return skips the rdm_search_range call at the end.
                    this.updateRDM();
                    this.restartRefreshRatePoll();
                    return;
                }
                // Steps to the next lower range: the new upper bound lies just below the finished
                // range. If the range-size bit is set in lower_bound, the range was an upper half
                // and its same-size lower sibling follows. In a 4-bit example, [12,15] has size 4
                // and 12&4 is 4, so the next range is [8,11].
                ulong rangeSize = ((this.upper_bound - this.lower_bound) + 1);
                this.upper_bound = this.lower_bound - 1;
                if ((this.lower_bound & rangeSize) == rangeSize)
                {
                    this.lower_bound -= rangeSize;
                }
                else
                {
                    // Otherwise the range was a lower half and the step doubles: [8,11] has 8&4
                    // equal to 0, so lower becomes 8-8=0 and the next range is [0,7].
                    this.lower_bound -= 2 * rangeSize;
                }
            }
            // Both the retry and the step end here. The bounds now held in the fields are sent,
            // and timer1 again waits for an answer.
            this.rdm_search_range(this.lower_bound, this.upper_bound);
        }
        /// <summary>
        /// Narrows the current range to its upper half and leaves upper_bound as it is; the lower
        /// half is covered later when rdm_set_new_range steps down. For the full range,
        /// (0xffffffffffff-0)/2+1 is 0x800000000000, giving 0x800000000000..0xffffffffffff.
        /// </summary>
        private void rdm_search_upper_half()
        {
            ulong half = ((this.upper_bound - this.lower_bound) / 2) + 1;
            this.lower_bound += half;
            this.rdm_search_range(this.lower_bound, this.upper_bound);
        }
        /// <summary>
        /// Resets the retry counter and widens the range to the whole UID space before the first
        /// request. buttonDiscover and the TIMER_DISCOVERY_START tick both begin the search here.
        /// </summary>
        private void rdm_start_search()
        {
            this.discovery_retry_cnt = 0;
            this.lower_bound = 0;
            // 0xffffffffffff is 2^48-1, the top of the 48-bit UID space. The first request covers
            // every possible UID.
            this.upper_bound = 0xffffffffffff;
            this.rdm_find_new_devices = true;
            this.rdm_search_range(this.lower_bound, this.upper_bound);
        }
        /// <summary>
        /// Sends one discovery request for [min, max] and arms timer1 as a 20 ms answer timeout in
        /// TIMER_DISCOVERY_CONTINU mode.
        /// </summary>
        private void rdm_search_range(ulong min, ulong max)
        {
            // Both flags are cleared for each range so that nothing set for one range carries into
            // the next; single_device_found is read at the timeout tick to decide on a retry.
            this.line_activity = false;
            this.single_device_found = false;
            this.rdm_send_discovery_cmd(min, max);
            // Disabling timer1 before changing mode and interval makes the 20 ms count start fresh
            // at Enabled = true, not part-way through an earlier job's interval.
            this.timer1.Enabled = false;
            this.timer1mode = app_timer_mode.TIMER_DISCOVERY_CONTINU;
            this.timer1.Interval = 20;
            this.timer1.Enabled = true;
        }

        /// <summary>
        /// Removes every listed row from last to first, then resets the count and selection to the
        /// empty state and refreshes the buttons. With no devices it does nothing.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            int i;
            if (this.rdm_device_cnt > 0)
            {
                for (i = this.rdm_device_cnt - 1; i >= 0; i--)
                {
                    this.dataGridViewRDM.Rows.RemoveAt(i);
                }
                this.rdm_device_cnt = 0;
                this.selected_device = -1;
                this.textBoxDeviceCount.Text = this.rdm_device_cnt.ToString();
                this.updateRDM();
            }
        }

        /// <summary>
        /// Starts discovery. The refresh-rate poll is stopped and the controls are locked before
        /// anything is sent, because discovery takes over timer1.
        /// </summary>
        private void buttonDiscover_Click(object sender, EventArgs e)
        {
            int i;
            string s;
            ulong uid;
            this.stopRefreshRatePoll();
            // rdm_find_new_devices is false while the listed devices are being muted and becomes
            // true once rdm_start_search runs.
            this.rdm_find_new_devices = false;
            this.rdm_discovery_busy = true;
            this.updateRDM();
            this.data_bytes[0] = 0;
            this.writeFirstSerial(8, 1, this.data_bytes);
            Thread.Sleep(30);
            // The un-mute goes to the all-ones UID 0xffffffffffff, the same value rdm_start_search
            // uses as the top of the UID space.
            this.rdm_send_disc_un_mute_cmd(0xffffffffffff);

            // With no listed devices the search starts at once. Otherwise it starts only from the
            // TIMER_DISCOVERY_START tick 200 ms after the last mute request.
            if (this.rdm_device_cnt == 0)
            {
                this.rdm_start_search();
            }
            else
            {
                for (i = 0; i < this.rdm_device_cnt; i++)
                {
                    // Marking the row "0" before muting it means the row is dropped when the
                    // search ends unless its mark is changed in between.
                    this.dataGridViewRDM.Rows[i].Cells[5].Value = "0";
                    s = this.dataGridViewRDM.Rows[i].Cells[0].Value.ToString();
                    uid = ulong.Parse(s, System.Globalization.NumberStyles.HexNumber);
                    this.rdm_send_disc_mute_cmd(uid);
                    Thread.Sleep(15);
                }
                this.timer1.Enabled = false;
                this.timer1mode = app_timer_mode.TIMER_DISCOVERY_START;
                this.timer1.Interval = 200;
                this.timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Sends identify value 1 to the selected device. A selection of -1 passes the count check;
        /// Rows[-1] then throws ArgumentOutOfRangeException, which the empty catch takes, so
        /// nothing is sent.
        /// </summary>
        private void buttonIdentify_Click(object sender, EventArgs e)
        {
            if (this.selected_device < this.rdm_device_cnt)
            {
                try
                {
                    string s = this.dataGridViewRDM.Rows[this.selected_device].Cells[0].Value.ToString();
                    ulong uid = ulong.Parse(s, System.Globalization.NumberStyles.HexNumber);
                    this.rdm_send_identify_cmd(uid, 1);
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }
        }

        /// <summary>
        /// Same path as buttonIdentify_Click, but sends value 0 to the selected device.
        /// </summary>
        private void buttonHide_Click(object sender, EventArgs e)
        {
            if (this.selected_device < this.rdm_device_cnt)
            {
                try
                {
                    string s = this.dataGridViewRDM.Rows[this.selected_device].Cells[0].Value.ToString();
                    ulong uid = ulong.Parse(s, System.Globalization.NumberStyles.HexNumber);
                    this.rdm_send_identify_cmd(uid, 0);
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }
        }

        /// <summary>
        /// Sends value 0 to the all-ones UID instead of a row's UID, so no row lookup or parse is
        /// needed.
        /// </summary>
        private void buttonHideAll_Click(object sender, EventArgs e)
        {
            this.rdm_send_identify_cmd(0xffffffffffff, 0);
        }
        /// <summary>
        /// Builds a 38-byte request in the shared rdm_packet_req buffer and writes it under label
        /// 11. The other senders here share its layout of bytes 0..23 and differ in bytes 2, 3..8
        /// and 20..23 and in their data. Each sender overwrites the buffer, so a request must be
        /// written before the next one is built.
        /// </summary>
        private void rdm_send_discovery_cmd(ulong lower_bound, ulong upper_bound)
        {
            ushort checksum;
            int i;
            this.rdm_packet_req[0] = 0xcc;
            this.rdm_packet_req[1] = 1;
            // Byte 2 is the count of bytes the checksum covers, which is also where the checksum
            // starts: 0x24 = 36, so bytes 0..35 are summed and the checksum lands in 36 and 37.
            this.rdm_packet_req[2] = 0x24;
            // All six destination bytes are 0xff here, while the other senders pack a target UID
            // into bytes 3..8.
            this.rdm_packet_req[3] = 0xff;
            this.rdm_packet_req[4] = 0xff;
            this.rdm_packet_req[5] = 0xff;
            this.rdm_packet_req[6] = 0xff;
            this.rdm_packet_req[7] = 0xff;
            this.rdm_packet_req[8] = 0xff;
            this.rdm_packet_req[9] = 0x3b;
            this.rdm_packet_req[10] = 0x10;
            // Bytes 9..14 are two fixed bytes followed by the four widget_unique_id bytes, the
            // same in every sender.
            this.rdm_packet_req[11] = this.widget_unique_id[0];
            this.rdm_packet_req[12] = this.widget_unique_id[1];
            this.rdm_packet_req[13] = this.widget_unique_id[2];
            this.rdm_packet_req[14] = this.widget_unique_id[3];
            // transaction_number is post-incremented, so every request built by any sender here
            // carries the next value.
            this.rdm_packet_req[15] = this.transaction_number++;
            this.rdm_packet_req[16] = 1;
            this.rdm_packet_req[17] = 0;
            this.rdm_packet_req[18] = 0;
            this.rdm_packet_req[19] = 0;
            this.rdm_packet_req[20] = 0x10;
            this.rdm_packet_req[21] = 0;
            this.rdm_packet_req[22] = 1;
            // Byte 23 counts the data bytes that follow: 12 here, two 6-byte bounds.
            this.rdm_packet_req[23] = 12;
            // Each bound is packed as 48 bits, most significant byte first; the shifts and masks
            // drop any bits above 47. For example, 0x800000000000 gives 80 00 00 00 00 00.
            this.rdm_packet_req[24] = (byte)((lower_bound >> 40) & 0xff);
            this.rdm_packet_req[25] = (byte)((lower_bound >> 32) & 0xff);
            this.rdm_packet_req[26] = (byte)((lower_bound >> 24) & 0xff);
            this.rdm_packet_req[27] = (byte)((lower_bound >> 16) & 0xff);
            this.rdm_packet_req[28] = (byte)((lower_bound >> 8) & 0xff);
            this.rdm_packet_req[29] = (byte)(lower_bound & 0xff);
            this.rdm_packet_req[30] = (byte)((upper_bound >> 40) & 0xff);
            this.rdm_packet_req[31] = (byte)((upper_bound >> 32) & 0xff);
            this.rdm_packet_req[32] = (byte)((upper_bound >> 24) & 0xff);
            this.rdm_packet_req[33] = (byte)((upper_bound >> 16) & 0xff);
            this.rdm_packet_req[34] = (byte)((upper_bound >> 8) & 0xff);
            this.rdm_packet_req[35] = (byte)(upper_bound & 0xff);
            // The checksum is a plain 16-bit sum of bytes 0..35, stored high byte first. It cannot
            // wrap here, since 36 bytes of at most 255 add up to at most 9180.
            for (checksum = 0, i = 0; i < 0x24; i++)
            {
                checksum = (ushort)(checksum + this.rdm_packet_req[i]);
            }
            this.rdm_packet_req[36] = (byte)((checksum >> 8) & 0xff);
            this.rdm_packet_req[37] = (byte)(checksum & 0xff);
            // The frame is logged, then written. The length passed, 0x26 = 38, is the 36 summed
            // bytes plus the two checksum bytes.
            this.WriteLineToLogFile(false, 0x26, this.rdm_packet_req, 0);
            this.writeFirstSerial(11, 0x26, this.rdm_packet_req);
        }
        /// <summary>
        /// Builds a 26-byte request addressed to one UID, with no data bytes, and writes it under
        /// label 7. It differs from rdm_send_disc_un_mute_cmd only in byte 22: 2 here, 3 there.
        /// </summary>
        private void rdm_send_disc_mute_cmd(ulong uid)
        {
            ushort checksum;
            int i;
            this.rdm_packet_req[0] = 0xcc;
            this.rdm_packet_req[1] = 1;
            this.rdm_packet_req[2] = 0x18;
            // The target UID goes into bytes 3..8, most significant byte first: 0x123456789ABC
            // becomes 12 34 56 78 9A BC.
            this.rdm_packet_req[3] = (byte)((uid >> 40) & 0xff);
            this.rdm_packet_req[4] = (byte)((uid >> 32) & 0xff);
            this.rdm_packet_req[5] = (byte)((uid >> 24) & 0xff);
            this.rdm_packet_req[6] = (byte)((uid >> 16) & 0xff);
            this.rdm_packet_req[7] = (byte)((uid >> 8) & 0xff);
            this.rdm_packet_req[8] = (byte)(uid & 0xff);
            this.rdm_packet_req[9] = 0x3b;
            this.rdm_packet_req[10] = 0x10;
            this.rdm_packet_req[11] = this.widget_unique_id[0];
            this.rdm_packet_req[12] = this.widget_unique_id[1];
            this.rdm_packet_req[13] = this.widget_unique_id[2];
            this.rdm_packet_req[14] = this.widget_unique_id[3];
            this.rdm_packet_req[15] = this.transaction_number++;
            this.rdm_packet_req[16] = 1;
            this.rdm_packet_req[17] = 0;
            this.rdm_packet_req[18] = 0;
            this.rdm_packet_req[19] = 0;
            this.rdm_packet_req[20] = 0x10;
            this.rdm_packet_req[21] = 0;
            this.rdm_packet_req[22] = 2;
            this.rdm_packet_req[23] = 0;
            // With byte 2 at 0x18 = 24, the sum covers bytes 0..23, the checksum fills bytes 24
            // and 25, and 0x1a = 26 bytes are logged and written.
            for (checksum = 0, i = 0; i < 0x18; i++)
            {
                checksum = (ushort)(checksum + this.rdm_packet_req[i]);
            }
            this.rdm_packet_req[24] = (byte)((checksum >> 8) & 0xff);
            this.rdm_packet_req[25] = (byte)(checksum & 0xff);
            this.WriteLineToLogFile(false, 0x1a, this.rdm_packet_req, 0);
            this.writeFirstSerial(7, 0x1a, this.rdm_packet_req);
        }
        /// <summary>
        /// Same 26-byte frame as the mute request, with byte 22 set to 3. buttonDiscover sends it
        /// to the all-ones UID before muting the listed devices.
        /// </summary>
        private void rdm_send_disc_un_mute_cmd(ulong uid)
        {
            ushort checksum;
            int i;
            this.rdm_packet_req[0] = 0xcc;
            this.rdm_packet_req[1] = 1;
            this.rdm_packet_req[2] = 0x18;
            this.rdm_packet_req[3] = (byte)((uid >> 40) & 0xff);
            this.rdm_packet_req[4] = (byte)((uid >> 32) & 0xff);
            this.rdm_packet_req[5] = (byte)((uid >> 24) & 0xff);
            this.rdm_packet_req[6] = (byte)((uid >> 16) & 0xff);
            this.rdm_packet_req[7] = (byte)((uid >> 8) & 0xff);
            this.rdm_packet_req[8] = (byte)(uid & 0xff);
            this.rdm_packet_req[9] = 0x3b;
            this.rdm_packet_req[10] = 0x10;
            this.rdm_packet_req[11] = this.widget_unique_id[0];
            this.rdm_packet_req[12] = this.widget_unique_id[1];
            this.rdm_packet_req[13] = this.widget_unique_id[2];
            this.rdm_packet_req[14] = this.widget_unique_id[3];
            this.rdm_packet_req[15] = this.transaction_number++;
            this.rdm_packet_req[16] = 1;
            this.rdm_packet_req[17] = 0;
            this.rdm_packet_req[18] = 0;
            this.rdm_packet_req[19] = 0;
            this.rdm_packet_req[20] = 0x10;
            this.rdm_packet_req[21] = 0;
            this.rdm_packet_req[22] = 3;
            this.rdm_packet_req[23] = 0;
            for (checksum = 0, i = 0; i < 0x18; i++)
            {
                checksum = (ushort)(checksum + this.rdm_packet_req[i]);
            }
            this.rdm_packet_req[24] = (byte)((checksum >> 8) & 0xff);
            this.rdm_packet_req[25] = (byte)(checksum & 0xff);
            this.WriteLineToLogFile(false, 0x1a, this.rdm_packet_req, 0);
            this.writeFirstSerial(7, 0x1a, this.rdm_packet_req);
        }
        /// <summary>
        /// Builds a 27-byte request carrying one data byte, value, which the buttons set to 1 for
        /// Identify and to 0 for Hide and HideAll.
        /// </summary>
        private void rdm_send_identify_cmd(ulong uid, byte value)
        {
            ushort checksum;
            int i;
            this.rdm_packet_req[0] = 0xcc;
            this.rdm_packet_req[1] = 1;
            this.rdm_packet_req[2] = 0x19;
            this.rdm_packet_req[3] = (byte)((uid >> 40) & 0xff);
            this.rdm_packet_req[4] = (byte)((uid >> 32) & 0xff);
            this.rdm_packet_req[5] = (byte)((uid >> 24) & 0xff);
            this.rdm_packet_req[6] = (byte)((uid >> 16) & 0xff);
            this.rdm_packet_req[7] = (byte)((uid >> 8) & 0xff);
            this.rdm_packet_req[8] = (byte)(uid & 0xff);
            this.rdm_packet_req[9] = 0x3b;
            this.rdm_packet_req[10] = 0x10;
            this.rdm_packet_req[11] = this.widget_unique_id[0];
            this.rdm_packet_req[12] = this.widget_unique_id[1];
            this.rdm_packet_req[13] = this.widget_unique_id[2];
            this.rdm_packet_req[14] = this.widget_unique_id[3];
            this.rdm_packet_req[15] = this.transaction_number++;
            this.rdm_packet_req[16] = 1;
            this.rdm_packet_req[17] = 0;
            this.rdm_packet_req[18] = 0;
            this.rdm_packet_req[19] = 0;
            this.rdm_packet_req[20] = 0x30;
            this.rdm_packet_req[21] = 0x10;
            this.rdm_packet_req[22] = 0;
            // Byte 23 is 1 for the single data byte at 24, which moves the checksum to bytes 25
            // and 26 and the length to 0x1b = 27.
            this.rdm_packet_req[23] = 1;
            this.rdm_packet_req[24] = value;
            for (checksum = 0, i = 0; i < 0x19; i++)
            {
                checksum = (ushort)(checksum + this.rdm_packet_req[i]);
            }
            this.rdm_packet_req[25] = (byte)((checksum >> 8) & 0xff);
            this.rdm_packet_req[26] = (byte)(checksum & 0xff);
            this.WriteLineToLogFile(false, 0x1b, this.rdm_packet_req, 0);
            this.writeFirstSerial(7, 0x1b, this.rdm_packet_req);
        }

        /// <summary>
        /// Same 26-byte frame as the mute request, with bytes 20..22 set to 0x20, 0 and 0x60 and no
        /// data. rdm_set_new_range sends it to rows marked "1" or "2" when discovery ends.
        /// </summary>
        private void rdm_send_device_info_cmd(ulong uid)
        {
            ushort checksum;
            int i;
            this.rdm_packet_req[0] = 0xcc;
            this.rdm_packet_req[1] = 1;
            this.rdm_packet_req[2] = 0x18;
            this.rdm_packet_req[3] = (byte)((uid >> 40) & 0xff);
            this.rdm_packet_req[4] = (byte)((uid >> 32) & 0xff);
            this.rdm_packet_req[5] = (byte)((uid >> 24) & 0xff);
            this.rdm_packet_req[6] = (byte)((uid >> 16) & 0xff);
            this.rdm_packet_req[7] = (byte)((uid >> 8) & 0xff);
            this.rdm_packet_req[8] = (byte)(uid & 0xff);
            this.rdm_packet_req[9] = 0x3b;
            this.rdm_packet_req[10] = 0x10;
            this.rdm_packet_req[11] = this.widget_unique_id[0];
            this.rdm_packet_req[12] = this.widget_unique_id[1];
            this.rdm_packet_req[13] = this.widget_unique_id[2];
            this.rdm_packet_req[14] = this.widget_unique_id[3];
            this.rdm_packet_req[15] = this.transaction_number++;
            this.rdm_packet_req[16] = 1;
            this.rdm_packet_req[17] = 0;
            this.rdm_packet_req[18] = 0;
            this.rdm_packet_req[19] = 0;
            this.rdm_packet_req[20] = 0x20;
            this.rdm_packet_req[21] = 0;
            this.rdm_packet_req[22] = 0x60;
            this.rdm_packet_req[23] = 0;
            for (checksum = 0, i = 0; i < 0x18; i++)
            {
                checksum = (ushort)(checksum + this.rdm_packet_req[i]);
            }
            this.rdm_packet_req[24] = (byte)((checksum >> 8) & 0xff);
            this.rdm_packet_req[25] = (byte)(checksum & 0xff);
            this.WriteLineToLogFile(false, 0x1a, this.rdm_packet_req, 0);
            this.writeFirstSerial(7, 0x1a, this.rdm_packet_req);
        }
        /// <summary>
        /// Matches rdm_send_device_info_cmd except for byte 22, 0xc0 instead of 0x60. It goes only
        /// to rows marked "1".
        /// </summary>
        private void rdm_send_software_label_cmd(ulong uid)
        {
            ushort checksum;
            int i;
            this.rdm_packet_req[0] = 0xcc;
            this.rdm_packet_req[1] = 1;
            this.rdm_packet_req[2] = 0x18;
            this.rdm_packet_req[3] = (byte)((uid >> 40) & 0xff);
            this.rdm_packet_req[4] = (byte)((uid >> 32) & 0xff);
            this.rdm_packet_req[5] = (byte)((uid >> 24) & 0xff);
            this.rdm_packet_req[6] = (byte)((uid >> 16) & 0xff);
            this.rdm_packet_req[7] = (byte)((uid >> 8) & 0xff);
            this.rdm_packet_req[8] = (byte)(uid & 0xff);
            this.rdm_packet_req[9] = 0x3b;
            this.rdm_packet_req[10] = 0x10;
            this.rdm_packet_req[11] = this.widget_unique_id[0];
            this.rdm_packet_req[12] = this.widget_unique_id[1];
            this.rdm_packet_req[13] = this.widget_unique_id[2];
            this.rdm_packet_req[14] = this.widget_unique_id[3];
            this.rdm_packet_req[15] = this.transaction_number++;
            this.rdm_packet_req[16] = 1;
            this.rdm_packet_req[17] = 0;
            this.rdm_packet_req[18] = 0;
            this.rdm_packet_req[19] = 0;
            this.rdm_packet_req[20] = 0x20;
            this.rdm_packet_req[21] = 0;
            this.rdm_packet_req[22] = 0xc0;
            this.rdm_packet_req[23] = 0;
            for (checksum = 0, i = 0; i < 0x18; i++)
            {
                checksum = (ushort)(checksum + this.rdm_packet_req[i]);
            }
            this.rdm_packet_req[24] = (byte)((checksum >> 8) & 0xff);
            this.rdm_packet_req[25] = (byte)(checksum & 0xff);
            this.WriteLineToLogFile(false, 0x1a, this.rdm_packet_req, 0);
            this.writeFirstSerial(7, 0x1a, this.rdm_packet_req);
        }
        /// <summary>
        /// Builds a 28-byte request whose two data bytes are new_address, high byte first. The grid
        /// edit handler calls it once the address has parsed as a ushort.
        /// </summary>
        private void rdm_send_dmx_address_cmd(ulong uid, ushort new_address)
        {
            ushort checksum;
            int i;
            this.rdm_packet_req[0] = 0xcc;
            this.rdm_packet_req[1] = 1;
            this.rdm_packet_req[2] = 0x1a;
            this.rdm_packet_req[3] = (byte)((uid >> 40) & 0xff);
            this.rdm_packet_req[4] = (byte)((uid >> 32) & 0xff);
            this.rdm_packet_req[5] = (byte)((uid >> 24) & 0xff);
            this.rdm_packet_req[6] = (byte)((uid >> 16) & 0xff);
            this.rdm_packet_req[7] = (byte)((uid >> 8) & 0xff);
            this.rdm_packet_req[8] = (byte)(uid & 0xff);
            this.rdm_packet_req[9] = 0x3b;
            this.rdm_packet_req[10] = 0x10;
            this.rdm_packet_req[11] = this.widget_unique_id[0];
            this.rdm_packet_req[12] = this.widget_unique_id[1];
            this.rdm_packet_req[13] = this.widget_unique_id[2];
            this.rdm_packet_req[14] = this.widget_unique_id[3];
            this.rdm_packet_req[15] = this.transaction_number++;
            this.rdm_packet_req[16] = 1;
            this.rdm_packet_req[17] = 0;
            this.rdm_packet_req[18] = 0;
            this.rdm_packet_req[19] = 0;
            this.rdm_packet_req[20] = 0x30;
            this.rdm_packet_req[21] = 0;
            this.rdm_packet_req[22] = 0xf0;
            this.rdm_packet_req[23] = 2;
            // For example, address 513 is sent as 0x02 0x01. Byte 23 is 2 for these two bytes, so
            // the sum covers 0x1a = 26 bytes and the frame is 0x1c = 28 bytes long.
            this.rdm_packet_req[24] = (byte)((new_address >> 8) & 0xff);
            this.rdm_packet_req[25] = (byte)(new_address & 0xff);
            for (checksum = 0, i = 0; i < 0x1a; i++)
            {
                checksum = (ushort)(checksum + this.rdm_packet_req[i]);
            }
            this.rdm_packet_req[26] = (byte)((checksum >> 8) & 0xff);
            this.rdm_packet_req[27] = (byte)(checksum & 0xff);
            this.WriteLineToLogFile(false, 0x1c, this.rdm_packet_req, 0);
            this.writeFirstSerial(7, 0x1c, this.rdm_packet_req);
        }
        /// <summary>
        /// Shows a page of 12 consecutive slots starting at slot, then refreshes their values and
        /// sliders. The first radio button is checked, and the name shown is that of the page's
        /// first slot.
        /// </summary>
        private void initSlaveControlWindow(int slot)
        {
            this.firstSlidebarSlot = slot;
            this.buttonPrevious.Enabled = true;
            // Previous is off only on the first page. Next is off from 501 on, where the page
            // 501..512 is the last.
            if (this.firstSlidebarSlot == 1)
            {
                this.buttonPrevious.Enabled = false;
            }
            this.buttonNext.Enabled = true;
            if (this.firstSlidebarSlot >= 501)
            {
                this.buttonNext.Enabled = false;
            }
            // The slot-count box is reset to the count in use, which drops any unconfirmed edit.
            this.textBoxNrOfSlots.Text = this.currentNumberOfDataSlots.ToString();
            this.updateRadioButtons(1);
            this.updateSlotName(slot);
            // The boxes get slot, slot+1 up to slot+11, so a page starting at 13 shows 13..24.
            // updateAllSliders then reads these texts back as indexes, so they must be set first.
            this.numericUpDown1.Text = slot.ToString();
            slot++;
            this.numericUpDown2.Text = slot.ToString();
            slot++;
            this.numericUpDown3.Text = slot.ToString();
            slot++;
            this.numericUpDown4.Text = slot.ToString();
            slot++;
            this.numericUpDown5.Text = slot.ToString();
            slot++;
            this.numericUpDown6.Text = slot.ToString();
            slot++;
            this.numericUpDown7.Text = slot.ToString();
            slot++;
            this.numericUpDown8.Text = slot.ToString();
            slot++;
            this.numericUpDown9.Text = slot.ToString();
            slot++;
            this.numericUpDown10.Text = slot.ToString();
            slot++;
            this.numericUpDown11.Text = slot.ToString();
            slot++;
            this.numericUpDown12.Text = slot.ToString();
            this.updateAllSliders();
        }
        /// <summary>
        /// slot is used directly as the index into slotName, with no offset, so slot 1 reads
        /// slotName[1].
        /// </summary>
        private void updateSlotName(int slot)
        {
            this.textBoxSlotName.Text = this.slotName[slot];
        }
        private void clearSlotName()
        {
            this.textBoxSlotName.Text = "";
        }

        /// <summary>
        /// Checks the radio button whose number equals button_on_nr; a value outside 1..12 changes
        /// nothing. The method never unchecks a button itself.
        /// </summary>
        private void updateRadioButtons(int button_on_nr)
        {
            if (button_on_nr == 1)
            {
                this.radioButton1.Checked = true;
            }
            if (button_on_nr == 2)
            {
                this.radioButton2.Checked = true;
            }
            if (button_on_nr == 3)
            {
                this.radioButton3.Checked = true;
            }
            if (button_on_nr == 4)
            {
                this.radioButton4.Checked = true;
            }
            if (button_on_nr == 5)
            {
                this.radioButton5.Checked = true;
            }
            if (button_on_nr == 6)
            {
                this.radioButton6.Checked = true;
            }
            if (button_on_nr == 7)
            {
                this.radioButton7.Checked = true;
            }
            if (button_on_nr == 8)
            {
                this.radioButton8.Checked = true;
            }
            if (button_on_nr == 9)
            {
                this.radioButton9.Checked = true;
            }
            if (button_on_nr == 10)
            {
                this.radioButton10.Checked = true;
            }
            if (button_on_nr == 11)
            {
                this.radioButton11.Checked = true;
            }
            if (button_on_nr == 12)
            {
                this.radioButton12.Checked = true;
            }
        }
        /// <summary>
        /// For each of the 12 slot boxes that has text, parses the slot number and shows slotArray
        /// at that index in the matching value box. The slider is set to 255 minus the value, so
        /// higher values sit nearer the top of the vertical bar: 200 gives position 55, and 0 gives
        /// 255. Empty boxes are skipped and keep their old value and slider.
        /// </summary>
        private void updateAllSliders()
        {
            int index;
            if (this.numericUpDown1.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown1.Text);
                this.textBoxValue1.Text = this.slotArray[index].ToString();
                this.vScrollBar1.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown2.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown2.Text);
                this.textBoxValue2.Text = this.slotArray[index].ToString();
                this.vScrollBar2.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown3.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown3.Text);
                this.textBoxValue3.Text = this.slotArray[index].ToString();
                this.vScrollBar3.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown4.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown4.Text);
                this.textBoxValue4.Text = this.slotArray[index].ToString();
                this.vScrollBar4.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown5.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown5.Text);
                this.textBoxValue5.Text = this.slotArray[index].ToString();
                this.vScrollBar5.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown6.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown6.Text);
                this.textBoxValue6.Text = this.slotArray[index].ToString();
                this.vScrollBar6.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown7.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown7.Text);
                this.textBoxValue7.Text = this.slotArray[index].ToString();
                this.vScrollBar7.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown8.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown8.Text);
                this.textBoxValue8.Text = this.slotArray[index].ToString();
                this.vScrollBar8.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown9.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown9.Text);
                this.textBoxValue9.Text = this.slotArray[index].ToString();
                this.vScrollBar9.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown10.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown10.Text);
                this.textBoxValue10.Text = this.slotArray[index].ToString();
                this.vScrollBar10.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown11.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown11.Text);
                this.textBoxValue11.Text = this.slotArray[index].ToString();
                this.vScrollBar11.Value = 255 - this.slotArray[index];
            }
            if (this.numericUpDown12.Text.Length > 0)
            {
                index = int.Parse(this.numericUpDown12.Text);
                this.textBoxValue12.Text = this.slotArray[index].ToString();
                this.vScrollBar12.Value = 255 - this.slotArray[index];
            }
        }
        /// <summary>
        /// timer1 does one job at a time, the one timer1mode names.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The cases that set Enabled to false before working run once per arming.
            // TIMER_GET_R_RATE and update_demo leave the timer running and repeat at the current
            // interval until another job re-arms it.
            switch (this.timer1mode)
            {
                case app_timer_mode.TIMER_OPEN_VCOM:
                    this.timer1.Enabled = false;
                    this.openComPort();
                    break;
                case app_timer_mode.TIMER_GET_R_RATE:
                    // The reply, label 0x72, shows the rate while Auto is checked.
                    this.writeFirstSerial(0x72, 0, null);
                    break;
                case app_timer_mode.TIMER_DISCOVERY_START:
                    this.timer1.Enabled = false;
                    this.rdm_start_search();
                    break;
                case app_timer_mode.TIMER_DISCOVERY_CONTINU:
                    // Every frame during discovery stops timer1, so this tick means no answer came
                    // for the range. The same range is tried once more with Retries, or when a
                    // device was found and muted but its mute reply did not come.
                    this.timer1.Enabled = false;
                    this.rdm_set_new_range(this.checkBoxRetries.Checked || this.single_device_found);
                    break;
                case app_timer_mode.update_demo:
                    this.updateDemo();
                    break;
                case app_timer_mode.TIMER_WRITE_MONITORED_DATA:
                    this.timer1.Enabled = false;
                    this.WriteLineToMonitoringTextbox();
                    break;
            }
        }
        /// <summary>
        /// The refresh-rate poll also uses timer1, so in auto mode it is stopped while discovery or
        /// the demo use the timer, and restartRefreshRatePoll starts it again when they end.
        /// </summary>
        private void stopRefreshRatePoll()
        {
            // Only a running poll is stopped; if timer1 is already serving another job, that job
            // keeps the timer. previousAutoState is set whenever Auto is checked, so the later
            // restart happens even if the poll was not running at this moment.
            if (this.checkBoxAuto.Checked)
            {
                if (this.timer1mode == app_timer_mode.TIMER_GET_R_RATE)
                {
                    this.timer1.Enabled = false;
                }
                this.textBoxRefreshRate.Text = "";
                this.previousAutoState = true;
            }
        }
        private void restartRefreshRatePoll()
        {
            // Clearing the flag first makes a second call do nothing until stopRefreshRatePoll
            // sets it again. rdm_set_new_range calls this when discovery ends.
            if (this.previousAutoState)
            {
                this.previousAutoState = false;
                this.startTimerToGetRefreshRate();
            }
        }
        private void startTimerToGetRefreshRate()
        {
            // Disabling before switching mode ends whatever job timer1 was serving and restarts
            // the interval count at Enabled = true.
            this.timer1.Enabled = false;
            this.timer1mode = app_timer_mode.TIMER_GET_R_RATE;
            // Poll for the measured refresh rate every 4000 ms.
            this.timer1.Interval = 4000;
            this.timer1.Enabled = true;
        }
        /// <summary>
        /// Switches between the polled rate (Auto) and the manual rate, then sends the five-byte
        /// settings block under label 4: rate 0 in Auto, refreshRate otherwise. The break and MAB
        /// times are resent unchanged in both cases.
        /// </summary>
        private void checkBoxAuto_CheckedChanged(object sender, EventArgs e)
        {
            int refresh_rate;
            if (this.checkBoxAuto.Checked)
            {
                this.textBoxRefreshRate.ReadOnly = true;
                this.textBoxRefreshRate.Text = "";
                this.startTimerToGetRefreshRate();
                refresh_rate = 0;
            }
            else
            {
                // Turning Auto off stops the timer only if it is polling, so a discovery or demo
                // that is using timer1 goes on.
                if (this.timer1mode == app_timer_mode.TIMER_GET_R_RATE)
                {
                    this.timer1.Enabled = false;
                }
                this.textBoxRefreshRate.ReadOnly = false;
                this.textBoxRefreshRate.Text = this.refreshRate.ToString();
                refresh_rate = this.refreshRate;
            }
            this.data_bytes[0] = 0;
            this.data_bytes[1] = 0;
            // The byte casts keep only the low 8 bits of each value; 300, for example, would go
            // out as 44.
            this.data_bytes[2] = (byte)this.dmx_output_break_time;
            this.data_bytes[3] = (byte)this.dmx_output_mab_time;
            this.data_bytes[4] = (byte)refresh_rate;
            this.writeFirstSerial(4, 5, this.data_bytes);
        }
        /// <summary>
        /// Return applies the typed count through updateOverview(1). Every key, Return included,
        /// then updates numberEntered from checkFixedNumber.
        /// </summary>
        private void textBoxNrOfSlots_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return) && (this.textBoxNrOfSlots.TextLength > 0))
            {
                int value = int.Parse(this.textBoxNrOfSlots.Text);
                // The new slot count is taken only if it differs from the current one and lies in
                // 24..max_data_slots. In every case the box then shows the value actually
                // in use.
                if (((value != this.currentNumberOfDataSlots) && (value >= 24)) && (value <= this.max_data_slots))
                {
                    this.currentNumberOfDataSlots = value;
                    this.updateOverview(1);
                }
                // For example, with 100 in use, typing 10 is below 24, so 100 stays and the box
                // shows 100 again.
                this.textBoxNrOfSlots.Text = this.currentNumberOfDataSlots.ToString();
            }
            this.numberEntered = this.checkFixedNumber(e);
        }
        /// <summary>
        /// Leaving the box drops an unconfirmed entry by showing the count in use again.
        /// </summary>
        private void textBoxNrOfSlots_Leave(object sender, EventArgs e)
        {
            this.textBoxNrOfSlots.Text = this.currentNumberOfDataSlots.ToString();
        }
        /// <summary>
        /// On Return, a rate in 1..40 that differs from refreshRate is sent in the same five-byte
        /// block as checkBoxAuto_CheckedChanged, and refreshRate is updated only after the write.
        /// With 30 in use, 25 is sent and kept, while 0 or 50 is ignored and the box shows 30
        /// again.
        /// </summary>
        private void textBoxRefreshRate_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return) && (this.textBoxRefreshRate.TextLength > 0))
            {
                int rate = int.Parse(this.textBoxRefreshRate.Text);
                if (((rate != this.refreshRate) && (rate > 0)) && (rate <= 40))
                {
                    this.data_bytes[0] = 0;
                    this.data_bytes[1] = 0;
                    this.data_bytes[2] = (byte)this.dmx_output_break_time;
                    this.data_bytes[3] = (byte)this.dmx_output_mab_time;
                    this.data_bytes[4] = (byte)rate;
                    this.writeFirstSerial(4, 5, this.data_bytes);
                    this.refreshRate = rate;
                }
                this.textBoxRefreshRate.Text = this.refreshRate.ToString();
            }
            this.numberEntered = this.checkFixedNumber(e);
        }
        /// <summary>
        /// Leaving the box drops an unconfirmed rate by showing the rate in use again.
        /// </summary>
        private void textBoxRefreshRate_Leave(object sender, EventArgs e)
        {
            this.textBoxRefreshRate.Text = this.refreshRate.ToString();
        }
        /// <summary>
        /// Steps back one page of 12 while that stays at slot 2 or above, else snaps to 1: 25 gives
        /// 13, 13 gives 1, 14 gives 2, and 501 gives 489.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (this.firstSlidebarSlot > 13)
            {
                this.firstSlidebarSlot -= 12;
            }
            else
            {
                this.firstSlidebarSlot = 1;
            }
            this.initSlaveControlWindow(this.firstSlidebarSlot);
        }
        /// <summary>
        /// Go forward one page of 12 while the page starts below 489. Otherwise snap to
        /// 501, the last full page (501..512).
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Worked steps: 477 gives 489, 489 gives 501, and 493 gives 501 as well.
            if (this.firstSlidebarSlot < 489)
            {
                this.firstSlidebarSlot += 12;
            }
            else
            {
                this.firstSlidebarSlot = 501;
            }
            this.initSlaveControlWindow(this.firstSlidebarSlot);
        }
        /// <summary>
        /// Each value-box click is forwarded to the click handler of the slot-number box with the
        /// same number, so clicking either has the same effect.
        /// </summary>
        private void textBoxValue1_Click(object sender, EventArgs e)
        {
            this.numericUpDown1_Click(sender, e);
        }

        private void textBoxValue2_Click(object sender, EventArgs e)
        {
            this.numericUpDown2_Click(sender, e);
        }

        private void textBoxValue3_Click(object sender, EventArgs e)
        {
            this.numericUpDown3_Click(sender, e);
        }

        private void textBoxValue4_Click(object sender, EventArgs e)
        {
            this.numericUpDown4_Click(sender, e);
        }

        private void textBoxValue5_Click(object sender, EventArgs e)
        {
            this.numericUpDown5_Click(sender, e);
        }

        private void textBoxValue6_Click(object sender, EventArgs e)
        {
            this.numericUpDown6_Click(sender, e);
        }

        private void textBoxValue7_Click(object sender, EventArgs e)
        {
            this.numericUpDown7_Click(sender, e);
        }

        private void textBoxValue8_Click(object sender, EventArgs e)
        {
            this.numericUpDown8_Click(sender, e);
        }

        private void textBoxValue9_Click(object sender, EventArgs e)
        {
            this.numericUpDown9_Click(sender, e);
        }

        private void textBoxValue10_Click(object sender, EventArgs e)
        {
            this.numericUpDown10_Click(sender, e);
        }

        private void textBoxValue11_Click(object sender, EventArgs e)
        {
            this.numericUpDown11_Click(sender, e);
        }

        private void textBoxValue12_Click(object sender, EventArgs e)
        {
            this.numericUpDown12_Click(sender, e);
        }
    }
}
