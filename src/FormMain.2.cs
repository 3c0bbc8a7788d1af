/*
 * Drives a DMX512 master device over a serial port from a WinForms window. It frames commands to
 * the master, reads the master's replies on a background thread, and shows those replies as slot
 * values, text, RDM device rows and log lines. Slot names and the port name are kept in an XML
 * file, which the constructor loads before it fills the slot tables. The reader thread builds each
 * frame byte by byte and passes the whole frame to the UI thread through Invoke, where
 * parseSerialMsg acts on the frame's label. Received DMX frames can be appended as hex text to a
 * log file chosen from the File menu.
 */
#region Using directives
using System;
using System.IO;
using System.Drawing;
using System.Text;

using System.Resources;
using System.Xml;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO.Ports;
#endregion

namespace DMX512control
{
    public partial class FormMain : Form  {

        private String lightshow_file = "";
        private byte[] lightshowByteArray = new byte[10];

        /// <summary>
        /// Relative path, so the XML file is read and written in the process's current working
        /// directory, not necessarily beside the executable.
        /// </summary>
        private string xmlFile = ".\\DMX512control.xml";

        /// <summary>
        /// Highest slot number. The arrays below hold max_data_slots + 1 entries so that an index
        /// equals its slot number.
        /// </summary>
        private int max_data_slots = 512;
        /// <summary>
        /// Number of slots sent with each universe update. Each received start-code-0 frame
        /// replaces it with its own count, e.g. 512 when the frame carries 512 values.
        /// </summary>
        private int currentNumberOfDataSlots = 512;
        /// <summary>
        /// Index 0 holds the start code that goes out ahead of the slot values, because
        /// writeFirstSerial sends this array from index 0.
        /// </summary>
        private byte[] slotArray = new byte[513];
        private string[] slotName = new string[513];
        private byte[] textArray = new byte[513];

        /// <summary>
        /// Default value until a label 0x03 reply overwrites it from that reply's byte 7. It is
        /// shown again when monitoring is switched off.
        /// </summary>
        private int refreshRate = 40;

        /// <summary>
        /// Both timing values are overwritten from bytes 5 and 6 of a label 0x03 reply.
        /// </summary>
        private int dmx_output_break_time = 16;
        private int dmx_output_mab_time = 1;

        /// <summary>
        /// Filled from a label 0x0A reply whose payload is exactly four bytes. It is zeroed each
        /// time the port opens, so a previous device's id does not linger.
        /// </summary>
        private byte[] widget_unique_id = new byte[4];

        private int firstSlidebarSlot = 1;

        /// <summary>
        /// Four-byte scratch for the frame header: 0x7E, label, length low byte, length high byte.
        /// Its first byte is reused for the closing 0xE7.
        /// </summary>
        private byte[] msg_to_dmx_master = new byte[4];
        /// <summary>
        /// Shared payload scratch for short commands. Each caller fills only the bytes it sends.
        /// </summary>
        private byte[] data_bytes = new byte[5];

        private byte[] rdm_packet_req = new byte[513];
        private int selected_device = -1;
        /// <summary>
        /// Holds the encoded timestamp prefix of each logged frame before that prefix is written.
        /// </summary>
        private byte[] loggingByteArray = new byte[1024];
        /// <summary>
        /// Maps a nibble 0..15 to its ASCII hex digit. Init_hexnumbers fills it in the constructor,
        /// before any frame can be logged.
        /// </summary>
        private byte[] hexnumbers = new byte[16];
        /// <summary>
        /// Scratch for two hex digits plus one separator byte, or for CR LF.
        /// </summary>
        private byte[] outputhex = new byte[4];
        private StringBuilder sb = new StringBuilder();
        
        private byte slot_value_increment = 5;
        private bool slot1_value_up = true;
        private bool slot2_value_up = true;
        private bool slot3_value_up = true;
        private bool slot4_value_up = true;

        private string monitoringString = "";


        /// <summary>
        /// Order matters here. The XML document must be loaded before initSlotArray reads names
        /// from it, and initSlotArray must run before initOverview and initSlotNames display those
        /// names. The port is not opened in the constructor: when a name was saved, the settings
        /// are applied and timer1 is started in TIMER_OPEN_VCOM mode with a 200 ms interval.
        /// </summary>
        public FormMain(string[] args)
        {
            foreach (string arg in args) {
            }
            InitializeComponent();

            // The dialogs are created once and reused for every later ShowDialog.
            DialogErrorMsg = new FormErrorMsg();
            DialogAbout = new FormAbout();
            DialogOpenPort = new FormOpenPort();

            // The port object exists even when no name was saved, so updateStatusBar, appExit and
            // writeFirstSerial can always query IsOpen.
            firstSerialPort = new SerialPort();

            Init_hexnumbers();

            xmldoc = new XmlDocument();

            // Only a missing file is caught; an empty document of the same shape takes its place,
            // so the SLOT_NAMES lookups below find that element and the next save writes the file.
            try {
                xmldoc.Load(xmlFile);
            }
            catch (FileNotFoundException) {
               showErrorDialog("File DMX512control.xml is missing.");
               xmldoc.LoadXml("<DMX512control><SERIAL_PORT><PortName></PortName></SERIAL_PORT><SLOT_NAMES></SLOT_NAMES></DMX512control>");
            }

            // Copies the saved port name into FormOpenPort.PortName. If several PortName elements
            // exist, the last one wins; if none is found, the value is left unchanged.
            XmlNodeList nodeList= xmldoc.GetElementsByTagName("SERIAL_PORT");
            for (int n = 0; n < nodeList.Count; n++) {
                for (int m = 0; m < nodeList[n].ChildNodes.Count; m++) {
                    if (nodeList[n].ChildNodes[m].Name == "PortName") {
                        FormOpenPort.PortName = nodeList[n].ChildNodes[m].InnerText;
                    }
                }
            }

            initSlotArray();

            initOverview();
            initSlotNames();

            initSlaveControlWindow(firstSlidebarSlot);

            clearSlotName();

            // An empty saved name skips all port setup, so the user has to pick a port from the
            // Setup menu.
            if (FormOpenPort.PortName != "") {
                firstSerialPort.PortName = FormOpenPort.PortName;

                firstSerialPort.BaudRate = 115200;
                firstSerialPort.DataBits = 8;
                firstSerialPort.Parity = Parity.None;
                firstSerialPort.StopBits = StopBits.One;
                firstSerialPort.Handshake = Handshake.None;

                timer1mode = app_timer_mode.TIMER_OPEN_VCOM;
                timer1.Interval = 200;
                timer1.Enabled = true;
            }
        }

        

        /// <summary>
        /// Leaving the form is handled the same way as File &gt; Exit.
        /// </summary>
        private void FormMain_Leave(object sender, EventArgs e)
        {
            MenuItemFileExit_Click(sender, e);
        }


        /// <summary>
        /// Also runs after MenuItemFileExit_Click has already called appExit. The second call finds
        /// the port closed and fileOpen false, so it does nothing.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            appExit();
        }


        /// <summary>
        /// Reads every slot name from the XML document, which must already be loaded, and sets
        /// every slot value to 0.
        /// </summary>
        private void initSlotArray()
        {
            // Nobody is using index 0 of slot array, as DMX512 starts with slot 1.
            // But we need to handle it, as we want to stick with index == slot number.

            slotName[0] = "";
            slotArray[0] = 0;
            for (int i = 1; i <= max_data_slots; i++) {
                slotName[i] = getNameFromXml(i);
                slotArray[i] = 0;
            }
        }


        /// <summary>
        /// One row per 16 slots: column 1 names the row's first slot, columns 2..17 hold the
        /// values.
        /// </summary>
        private void initOverview()
        {
            // With 512 slots this gives 512 / 16 = 32 rows. Row 0 is labelled "Slot 1", row 1
            // "Slot 17", and so on up to "Slot 497".
            dataGridOverview.Rows.Add(max_data_slots / 16);
            for (int row = 0; row < max_data_slots / 16; row++) {
                dataGridOverview.Rows[row].Cells[0].Value = "Slot " + (row * 16 + 1).ToString();
            }
            // Passing slot 0 redraws every value cell without sending anything to the master.
            updateOverview(0);
        }


        /// <summary>
        /// Slot 0 refreshes every cell after values were received. A slot 1..512 refreshes its
        /// cell and sends the universe, start code in slotArray[0], to the master.
        /// </summary>
        private void updateOverview(int slot)
        {
            if (slot == 0) {
                for (int i = 1; i <= max_data_slots; i++) {
                    updateOverviewCell(i);
                }
            }
            else {
                updateOverviewCell(slot);
                // Sends currentNumberOfDataSlots + 1 bytes from index 0 under label 6, e.g. 513
                // bytes for 512 slots. A slot above the current count still gets its cell updated,
                // but its value is not sent.
                writeFirstSerial(6, currentNumberOfDataSlots + 1, slotArray);
            }
        }


        private void updateOverviewCell(int slot)
        {
            // Column 0 holds the row label, so slot 1 lands in row 0 column 1, slot 16 in row 0
            // column 16, and slot 17 in row 1 column 1.
            dataGridOverview.Rows[(slot - 1) / 16].Cells[(slot - 1) % 16 + 1].Value = slotArray[slot];
        }


        private void initSlotNames()
        {
            // One row per slot: row i - 1 shows slot i, with its number in column 0 and its name
            // in column 1.
            dataGridSlotNames.Rows.Add(max_data_slots);
            for (int i = 1; i <= max_data_slots; i++) {
                dataGridSlotNames.Rows[i - 1].Cells[0].Value = i;
                dataGridSlotNames.Rows[i - 1].Cells[1].Value = slotName[i];
            }
        }


        /// <summary>
        /// An edited name is kept for its slot and saved in DMX512control.xml; the DMX512 control
        /// tab shows it at once when that slot is the selected one.
        /// </summary>
        private void dataGridSlotNames_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Rows are zero-based and slots start at 1, so row 0 is slot 1.
            int slot = e.RowIndex + 1;
            // Convert.ToString turns the null value of a cleared cell into an empty string, so the
            // stored name is "" rather than null.
            string name = Convert.ToString(dataGridSlotNames.Rows[e.RowIndex].Cells[1].Value);
            slotName[slot] = name;
            updateNameInXml(slot, name);

            // The twelve radio buttons and the twelve pickers are paired by index. The picker next
            // to the checked button gives the slot currently selected.
            RadioButton[] columns = { radioButton1, radioButton2, radioButton3, radioButton4, radioButton5, radioButton6,
                                      radioButton7, radioButton8, radioButton9, radioButton10, radioButton11, radioButton12 };
            NumericUpDown[] pickers = { numericUpDown1, numericUpDown2, numericUpDown3, numericUpDown4, numericUpDown5, numericUpDown6,
                                        numericUpDown7, numericUpDown8, numericUpDown9, numericUpDown10, numericUpDown11, numericUpDown12 };
            // FindIndex returns -1 when no button is checked, and the refresh is then skipped.
            int column = Array.FindIndex(columns, r => r.Checked);
            // The test compares text, so the picker must display exactly slot.ToString(), e.g.
            // "7", to match.
            if (column >= 0 && pickers[column].Text == slot.ToString()) {
                updateSlotName(slot);
            }
        }


        private void showErrorDialog(string ErrorMsg)
        {
            // The message goes through a static property, so it must be set before ShowDialog for
            // the dialog to display it.
            FormErrorMsg.ErrorMsg = ErrorMsg;
            DialogErrorMsg.ShowDialog();
        }


        /// <summary>
        /// Scans the children of the first SLOT_NAMES element and returns the attribute that
        /// follows a matching "nr" attribute. For a child written as nr="3" name="x", slot 3 gives
        /// "x". The first matching child wins, and a slot with no entry gives "".
        /// </summary>
        private string getNameFromXml(int slot)
        {
            XmlNodeList xnList= xmldoc.GetElementsByTagName("SLOT_NAMES");
            XmlElement xnode = (XmlElement) xnList.Item(0);

            for (int i = 0; i < xnode.ChildNodes.Count; i++) {
                XmlAttributeCollection attributeCollection = xnode.ChildNodes[i].Attributes;

                // The loop steps by two, so "nr" is only found at an even attribute position, with
                // the name right after it. That is the order addNameToXml writes.
                for (int k = 0; k < attributeCollection.Count; k += 2) {
                    if (attributeCollection[k].Name == "nr") {
                        if (attributeCollection[k].Value == slot.ToString()) {
                            return attributeCollection[k + 1].Value;
                        }
                    }
                }
            }
            return "";
        }


        /// <summary>
        /// Changes an existing entry in place and saves the whole document at once. When the slot
        /// has no entry yet, addNameToXml appends one and saves.
        /// </summary>
        private void updateNameInXml(int slot, string nameStr)
        {
            XmlNodeList xnList= xmldoc.GetElementsByTagName("SLOT_NAMES");
            XmlElement xnode = (XmlElement) xnList.Item(0);

            for (int i = 0; i < xnode.ChildNodes.Count; i++) {
                XmlAttributeCollection attributeCollection = xnode.ChildNodes[i].Attributes;

                for (int k = 0; k < attributeCollection.Count; k += 2) {
                    if (attributeCollection[k].Name == "nr") {
                        if (attributeCollection[k].Value == slot.ToString()) {
                            attributeCollection[k + 1].Value = nameStr;
                            xmldoc.Save(xmlFile);
                            return;
                        }
                    }
                }
            }
            addNameToXml(slot, nameStr);
        }


        /// <summary>
        /// Appends a SLOT element under the first SLOT_NAMES element. The nr attribute is added
        /// before name so the paired lookups above find it. The whole document is then written back
        /// to xmlFile.
        /// </summary>
        private void addNameToXml(int slot, string nameStr)
        {

            XmlNodeList xnList = xmldoc.GetElementsByTagName("SLOT_NAMES");
            XmlElement  xnode = (XmlElement) xnList.Item(0);

            XmlElement newSlot = xmldoc.CreateElement("SLOT");

            XmlAttribute newSlotNr = xmldoc.CreateAttribute("nr");
            newSlotNr.Value = slot.ToString();
            newSlot.SetAttributeNode(newSlotNr);

            XmlAttribute newSlotName = xmldoc.CreateAttribute("name");
            newSlotName.Value = nameStr;
            newSlot.SetAttributeNode(newSlotName);

            xnode.AppendChild(newSlot);

            // Save the document to a file.
            xmldoc.Save(xmlFile);
        }


        /// <summary>
        /// Index 10 gives 'A', so logged values are upper-case hex.
        /// </summary>
        private void Init_hexnumbers()
        {
            hexnumbers[0]  = (byte) '0';
            hexnumbers[1]  = (byte) '1';
            hexnumbers[2]  = (byte) '2';
            hexnumbers[3]  = (byte) '3';
            hexnumbers[4]  = (byte) '4';
            hexnumbers[5]  = (byte) '5';
            hexnumbers[6]  = (byte) '6';
            hexnumbers[7]  = (byte) '7';
            hexnumbers[8]  = (byte) '8';
            hexnumbers[9]  = (byte) '9';
            hexnumbers[10] = (byte) 'A';
            hexnumbers[11] = (byte) 'B';
            hexnumbers[12] = (byte) 'C';
            hexnumbers[13] = (byte) 'D';
            hexnumbers[14] = (byte) 'E';
            hexnumbers[15] = (byte) 'F';
        }


        /// <summary>
        /// Advances the status-bar progress bar by one step per logged frame and wraps from Maximum
        /// back to 0. Nothing is written while no log file is open.
        /// </summary>
        private void WriteLineToLogFile(bool timestamp_from_dmxmaster, int len, byte[] msg, int offset)
        {
            if (fileOpen) {
                if (StatusBarProgressBar.Value == StatusBarProgressBar.Maximum) {
                    StatusBarProgressBar.Value = 0;
                }
                else {
                    StatusBarProgressBar.Value += 1;
                }
                writeFrameAsText(loggingfs, timestamp_from_dmxmaster, len, msg, offset);
            }
        }


        /// <summary>
        /// The text format of one frame, shared by the log file and the monitoring file.
        /// </summary>
        private void writeFrameAsText(FileStream fs, bool timestamp_from_dmxmaster, int len, byte[] msg, int offset)
        {
            // With master timestamps, the counters set by a label 0x74 reply give a prefix such as
            // "12s345ms : ". Otherwise local time is used without zero padding, e.g. "14h5m9s7ms :
            // ".
            string timestamp = "";
            if (timestamp_from_dmxmaster) {
                timestamp = timestamp_sec_cnt.ToString() + "s" + timestamp_msec_cnt.ToString() + "ms : ";
            }
            else {
                DateTime now = DateTime.Now;
                timestamp = now.Hour.ToString() + "h" + now.Minute.ToString() + "m" + now.Second.ToString() + "s" + now.Millisecond.ToString() + "ms : ";
            }
            timestamp = timestamp + "Startcode=";
            // Encoding.Default turns the prefix into bytes inside loggingByteArray, and cnt of
            // them are then written.
            int cnt = Encoding.Default.GetBytes(timestamp, 0, timestamp.Length, loggingByteArray, 0);

            fs.Write(loggingByteArray, 0, cnt);

            // The start code byte msg[offset] gets its own line, high nibble first: 0xCC prints
            // "CC" and 0 prints "00".
            outputhex[0] = hexnumbers[msg[offset] >> 4 & 0x0F];
            outputhex[1] = hexnumbers[msg[offset] & 0x0F];

            outputhex[2] = 13; // CR
            outputhex[3] = 10; // LF

            fs.Write(outputhex, 0, 4);

            int chars_out = 0;
            // Data bytes follow the start code, so a frame of len bytes produces len - 1 hex
            // values of three characters each.
            for (int k = 1; k < len; k++) {

                outputhex[0] = hexnumbers[msg[offset + k] >> 4 & 0x0F];
                outputhex[1] = hexnumbers[msg[offset + k] & 0x0F];
                outputhex[2] = 32; // space

                fs.Write(outputhex, 0, 3);
                chars_out += 1;

                // A line break follows every 32 values. With exactly 64 values, the second break
                // comes from here and chars_out ends at 0, so no empty line is added after it.
                if (chars_out >= 32) {
                    chars_out = 0;
                    outputhex[0] = 13; // CR
                    outputhex[1] = 10; // LF
                    fs.Write(outputhex, 0, 2);
                }
            }
            // Ends a partial last line: 40 values give one line of 32 and one line of 8.
            if (chars_out > 0) {
                outputhex[0] = 13; // CR
                outputhex[1] = 10; // LF
                fs.Write(outputhex, 0, 2);
            }
        }


        /// <summary>
        /// Closes any open log first, then creates "untitled" in the working directory. File.Create
        /// empties an existing file of that name. If creation fails, fileOpen stays false and Close
        /// and Save As stay disabled.
        /// </summary>
        void MenuItemFileNew_Click(object sender, EventArgs e)
        {
            if (fileOpen) {
                loggingfs.Flush();
                loggingfs.Close();
                fileOpen = false;
                MenuItemFileClose.Enabled = false;
                MenuItemFileSaveAs.Enabled = false;
            }

            try {
               loggingfs = File.Create("untitled");

               fileOpen = true;
               MenuItemFileClose.Enabled = true;
               MenuItemFileSaveAs.Enabled = true;

               // The status bar shows this name, and Save As later moves the file it names.
               DialogOpenFile.FileName = loggingfs.Name;
            }
            catch (IOException) {
            	showErrorDialog("This file is in use by another program.");
            }
            catch (UnauthorizedAccessException) {
            	showErrorDialog("This file can't be written to.");
            }

            StatusBarProgressBar.Value = 0;
            updateStatusBar();
        }


        void MenuItemFileOpen_Click(object sender, EventArgs e)
        {
            DialogOpenFile.ShowDialog();
        }


        /// <summary>
        /// Runs after the user confirms a file. The previous log is closed first, even if opening
        /// the new one then fails.
        /// </summary>
        void DialogOpenFile_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (fileOpen) {
                loggingfs.Flush();
                loggingfs.Close();
                fileOpen = false;
                MenuItemFileClose.Enabled = false;
                MenuItemFileSaveAs.Enabled = false;
            }

            // New entries go after those already in the file.
            try {
			    // FileShare.None stops other programs from opening the file while it is the active
			    // log.
			    loggingfs = File.Open(DialogOpenFile.FileName, FileMode.Append, FileAccess.Write, FileShare.None);

                fileOpen = true;
                MenuItemFileClose.Enabled = true;
                MenuItemFileSaveAs.Enabled = true;
            }
            catch (IOException) {
            	showErrorDialog("This file is in use by another program.");
            }
            catch (UnauthorizedAccessException) {
            	showErrorDialog("This file can't be written to.");
            }

            StatusBarProgressBar.Value = 0;
            updateStatusBar();
        }


        /// <summary>
        /// Clearing DialogOpenFile.FileName makes the status bar show "File: " with no name.
        /// </summary>
        void MenuItemFileClose_Click(object sender, EventArgs e)
        {
            if (fileOpen) {
                loggingfs.Flush();
                loggingfs.Close();
                fileOpen = false;

                MenuItemFileClose.Enabled = false;
                MenuItemFileSaveAs.Enabled = false;

                DialogOpenFile.FileName = "";

                updateStatusBar();
            }
        }


        void MenuItemFileSaveAs_Click(object sender, EventArgs e)
        {
            DialogSaveFile.ShowDialog();
        }


        /// <summary>
        /// Save As is enabled only while a log is open, so loggingfs is an open stream whenever
        /// this runs.
        /// </summary>
        void DialogSaveFile_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            loggingfs.Flush();
            loggingfs.Close();

			// The log is renamed, not copied, so the old name no longer exists; the stream is
			// closed first because an open file cannot be moved. Move replaces no file, so one that
			// the dialog was told to overwrite is deleted first, unless it is the log itself.
			if (DialogSaveFile.FileName != DialogOpenFile.FileName) {
			    File.Delete(DialogSaveFile.FileName);
			}
			File.Move(DialogOpenFile.FileName, DialogSaveFile.FileName);

            // Logging continues under the new name, appended after the content already in the
            // file.
            DialogOpenFile.FileName = DialogSaveFile.FileName;
            loggingfs = File.Open(DialogOpenFile.FileName, FileMode.Append, FileAccess.Write, FileShare.None);

            StatusBarProgressBar.Value = 0;
            updateStatusBar();
        }
        

        /// <summary>
        /// Close raises FormClosed, which calls appExit a second time.
        /// </summary>
        void MenuItemFileExit_Click(object sender, EventArgs e)
        {
            appExit();
        	Close();
        }


        void MenuItemViewStatusBar_Click(object sender, EventArgs e)
		{
            // The check mark and the bar's visibility are flipped separately, so they stay matched
            // only as long as they start matched.
            MenuItemViewStatusBar.Checked = !MenuItemViewStatusBar.Checked;
            StripStatusBar.Visible = !StripStatusBar.Visible;
        }


        /// <summary>
        /// Saves the port name only after the port actually opened, and only when it differs from
        /// the stored name.
        /// </summary>
        void MenuItemSetupOpenComPort_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = DialogOpenPort.ShowDialog();
            if (dlgResult == DialogResult.OK) {
                firstSerialPort.PortName = FormOpenPort.PortName;
                openComPort();

                if (firstSerialPort.IsOpen) {
                    XmlNodeList nodeList= xmldoc.GetElementsByTagName("SERIAL_PORT");
                    for (int n = 0; n < nodeList.Count; n++) {
                        for (int m = 0; m < nodeList[n].ChildNodes.Count; m++) {
                            if (nodeList[n].ChildNodes[m].Name == "PortName") {
                                if (nodeList[n].ChildNodes[m].InnerText != FormOpenPort.PortName) {
                                    nodeList[n].ChildNodes[m].InnerText = FormOpenPort.PortName;
                                    xmldoc.Save(xmlFile);
                                    // This break leaves only the inner loop over child nodes.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }


        void MenuItemSetupCloseComPort_Click(object sender, EventArgs e)
        {
            closeComPort();
            enableGuiElements(false);
        }


        /// <summary>
        /// Sends label 116 with 1 when checked and 0 when unchecked, so the master follows the
        /// menu. writeFrameAsText reads the same check mark to choose which timestamp to write.
        /// </summary>
        void MenuItemSetupMasterTimestamps_Click(object sender, EventArgs e)
        {
            MenuItemSetupMasterTimestamps.Checked = !MenuItemSetupMasterTimestamps.Checked;
            if (MenuItemSetupMasterTimestamps.Checked) {
                data_bytes[0] = 1;
            }
            else {
                data_bytes[0] = 0;
            }
            writeFirstSerial(116, 1, data_bytes);
        }


        /// <summary>
        /// Turning monitoring on sends label 8 with 0 and label 109 with 1, and locks the control
        /// groups. Turning it off sends label 109 with 0 and unlocks them. The refresh-rate box is
        /// cleared while monitoring, so it only shows rates reported by the master.
        /// </summary>
        void MenuItemSetupMonitoring_Click(object sender, EventArgs e)
        {
            MenuItemSetupMonitoring.Checked = !MenuItemSetupMonitoring.Checked;
            if (MenuItemSetupMonitoring.Checked) {
                updateDemoMode(true, true);
                
                checkBoxAuto.Checked = false;
                // The timer is stopped only when it is polling the refresh rate. In any other mode
                // it keeps running.
                if(timer1mode == app_timer_mode.TIMER_GET_R_RATE){
                    timer1.Enabled = false;
                }
                textBoxRefreshRate.Text = "";

                data_bytes[0] = 0;
                writeFirstSerial(8, 1, data_bytes);
                data_bytes[0] = 1;
                writeFirstSerial(109, 1, data_bytes);

                groupBoxNrOfSlots.Enabled = false;
                groupBoxRefreshRate.Enabled = false;
                groupBoxText.Enabled = false;
                groupBoxDemoMode.Enabled = false;
                groupBoxRDM.Enabled = false;

                buttonStartMonitoring.Enabled = true;
            }
            else {
                data_bytes[0] = 0;
                writeFirstSerial(109, 1, data_bytes);

                // Restores the last refresh rate known to the program.
                textBoxRefreshRate.Text = refreshRate.ToString();

                groupBoxNrOfSlots.Enabled = true;
                groupBoxRefreshRate.Enabled = true;
                groupBoxText.Enabled = true;
                groupBoxDemoMode.Enabled = true;
                groupBoxRDM.Enabled = true;

                buttonStartMonitoring.Enabled = false;
                updateDemoMode(true, false);
            }

            updateStatusBar();
        }


        void MenuItemSetupLightshowLoop_Click(object sender, EventArgs e)
        {
            MenuItemSetupLightshowLoop.Checked = !MenuItemSetupLightshowLoop.Checked;
        }


        void MenuItemHelpAbout_Click(object sender, EventArgs e)
        {
            DialogAbout.ShowDialog();
        }


        /// <summary>
        /// A new Thread object is created on every open because a Thread cannot be started twice.
        /// The 500 ms timeouts limit how long the reader's blocking Read can delay closeComPort.
        /// The reader starts only after Open succeeds, and the start-up commands are then sent in
        /// the order shown.
        /// </summary>
        private void openComPort()
        {
            firstSerialPortReadThread = new Thread(firstSerialReadThreadProcSafe);
            firstSerialPort.ReadTimeout = 500;
            firstSerialPort.WriteTimeout = 500;
            try {
                firstSerialPort.Open();

                enableGuiElements(true);
                firstSerialPortReadThread.Start();

                controlAddText("---- Port opened ----");
                controlAddText(">");

                writeFirstSerial(105, 0, null); // Get firmware id
                controlAddText("i");               

                data_bytes[0] = 0;
                data_bytes[1] = 0;
                writeFirstSerial(3, 2, data_bytes); // Reset 

                // Zeroed before the request, so the id reads as zeros until the label 0x0A reply
                // arrives.
                widget_unique_id[0] = 0;
                widget_unique_id[1] = 0;
                widget_unique_id[2] = 0;
                widget_unique_id[3] = 0;
                writeFirstSerial(10, 0, null); // Get DMX512 master's unique id.

                // Timestamps are only ever switched off here. When the menu item is checked, the
                // master's setting is left as it is.
                if (!MenuItemSetupMasterTimestamps.Checked) {
                    data_bytes[0] = 0;
                    writeFirstSerial(116, 1, data_bytes);
                }
                writeFirstSerial(5, 0, null); // Get current firmware configuration.

            }
            catch (IOException) {
            	// Only exceptions thrown before enableGuiElements(true) can reach here from Open,
            	// so the controls keep their closed state.
            	showErrorDialog("Communication port not available. Insert DMX512 master USB cable.");
            }
            catch (UnauthorizedAccessException) {
            	showErrorDialog("Communication port couldn't be opened, maybe it's in use already.");
            }
        }


        /// <summary>
        /// Only runs while the port is open, so the reader thread created by openComPort exists.
        /// After label 113 is sent with 0, the reader gets 250 ms before it is told to stop. The
        /// 500 ms Join matches ReadTimeout, so a Read in progress normally times out and the loop
        /// sees the cleared flag. The port is closed last, after the join or abort.
        /// </summary>
        private void closeComPort()
        {
            data_bytes[0] = 0;
            writeFirstSerial(113, 1, data_bytes);
            
            Thread.Sleep(250);
            firstSerialThreadContinue = false;

            firstSerialPortReadThread.Join(500);
            firstSerialPortReadThread.Abort();

            firstSerialPort.Close();

            controlAddText(" ");
            controlAddText("---- Port closed ----");
        }


        /// <summary>
        /// Closes the port, then the log. Calling it again does nothing once both are closed.
        /// </summary>
        private void appExit()
        {
            if (firstSerialPort.IsOpen) {
                closeComPort();
            }

            if (fileOpen) {
                loggingfs.Flush();
                loggingfs.Close();
                fileOpen = false;
                updateStatusBar();
            }
        }
        

        /// <summary>
        /// The open and close menu items flip on portOpen. In monitoring mode the demo group stays
        /// disabled and the start button follows portOpen; otherwise the demo group follows
        /// portOpen and the button stays off. On opening, column 1 is selected and the name of its
        /// picker's slot is shown.
        /// </summary>
        private void enableGuiElements(bool portOpen)
        {
            MenuItemSetupOpenComPort.Enabled = !portOpen;
            MenuItemSetupCloseComPort.Enabled = portOpen;
            MenuItemSetupMasterTimestamps.Enabled = portOpen;
            MenuItemSetupMonitoring.Enabled = portOpen;

            if (MenuItemSetupMonitoring.Checked) {
                groupBoxDemoMode.Enabled = false;
                buttonStartMonitoring.Enabled = portOpen;
            }
            else {
                groupBoxDemoMode.Enabled = portOpen;
                buttonStartMonitoring.Enabled = false;
            }

            updateDemoMode(portOpen, MenuItemSetupMonitoring.Checked);

            updateStatusBar();

            if (portOpen) {
                updateRadioButtons(1);
                int slot = int.Parse(numericUpDown1.Text);
                updateSlotName(slot);
            }
            else { 
                clearSlotName();
            }
        }


        /// <summary>
        /// Redraws port, mode and file fields from the current state. The file field always reads
        /// DialogOpenFile.FileName, so after File &gt; Close it shows only "File: ".
        /// </summary>
        private void updateStatusBar()
        {
            if (firstSerialPort.IsOpen == false) {
                StatusBarPortStatus.Text = "Port: closed";
                StatusBarPortStatus.BackColor = Color.White;
                StatusBarConnectionStatus.Text = " ";
                StatusBarConnectionStatus.BackColor = Color.White;
                StatusBarMode.Text =  "Mode:                        ";
                StatusBarMode.BackColor = Color.White;
                StatusBarProgressBar.Value = 0;
            }
            else {
                StatusBarPortStatus.Text = "Port: " + FormOpenPort.PortName + " open";
                StatusBarPortStatus.BackColor = Color.FromArgb(151, 146, 0);
                if (MenuItemSetupMonitoring.Checked == false) {
                    StatusBarMode.Text = "Mode: Controlling";
                    StatusBarMode.BackColor = Color.FromArgb(151, 146, 0);
                }
                else {
                    StatusBarMode.Text = "Mode: Monitoring";
                    StatusBarMode.BackColor = Color.Red;
                }
            }
            StatusBarConnectionStatus.Enabled = firstSerialPort.IsOpen;
            StatusBarMode.Enabled = firstSerialPort.IsOpen;

            StatusBarFileName.Enabled = fileOpen;
            StatusBarFileName.Text = "File: " + DialogOpenFile.FileName;
            StatusBarProgressBar.Visible = fileOpen;
        }


        /// <summary>
        /// Frames one command as 0x7E, label, length low byte, length high byte, len payload bytes,
        /// then 0xE7. For len 513 the length bytes are 0x01 and 0x02. Nothing is sent while the
        /// port is closed, and timeouts or I/O errors drop the frame without a message.
        /// </summary>
        private void writeFirstSerial(byte label, int len, byte[] msg_data)
        {
            if (firstSerialPort.IsOpen) {
			    try {
			        msg_to_dmx_master[0] = 0x7E;
			        msg_to_dmx_master[1] = label;
			        msg_to_dmx_master[2] = (byte) (len & 0xFF);
			        msg_to_dmx_master[3] = (byte) ((len >> 8) & 0xFF);
			        firstSerialPort.Write(msg_to_dmx_master, 0, 4);
			        if (len > 0) {
			           firstSerialPort.Write(msg_data, 0, len);
			        }
			        msg_to_dmx_master[0] = 0xE7;
			        firstSerialPort.Write(msg_to_dmx_master, 0, 1);
			    }
			    catch (TimeoutException) {}
				catch (IOException) {}
            }
        }


        /// <summary>
        /// Parses the incoming bytes one at a time. State 0 waits for 0x7E; states 1 to 3 store the
        /// label and little-endian length in msgBuffer[0..2]; state 4 copies that many payload
        /// bytes to msgBuffer[3..]; state 5 passes the frame on only if the next byte is 0xE7. Any
        /// other end byte drops the frame and the search for 0x7E starts again.
        /// </summary>
        private void firstSerialReadThreadProcSafe()
        {
            int parserState = 0;
            int parserRcvMsgLastDataByte = 0;
            int parserRcvMsgOffset = 0;
            byte[] oneByte, msgBuffer;

            int rcvLen;
            oneByte = new byte[1];
            // Room for three header bytes plus the largest payload the parser accepts.
            msgBuffer = new byte[MAX_PC_MSG_SIZE + 3];

            firstSerialThreadContinue = true;
            while (firstSerialThreadContinue) {
                try {
                    // One byte per Read; a TimeoutException after ReadTimeout lets the loop check
                    // firstSerialThreadContinue again, so closeComPort can stop it. An IOException,
                    // as when the master's USB cable is pulled, ends the thread.
                    rcvLen = firstSerialPort.Read(oneByte, 0, 1);
                    if (rcvLen > 0) {

                        switch (parserState) {
                        case 0:
                            if (0x7E == oneByte[0]) {
                                parserState = 1;
                            }
                            break;

                        case 1:
                            msgBuffer[0] = oneByte[0];
                            parserState = 2;
                            break;

                        case 2:
                            msgBuffer[1] = oneByte[0];
                            parserState = 3;
                            break;

                        case 3:
                            msgBuffer[2] = oneByte[0];
                            // The length is little-endian: the bytes 0x01 then 0x02 give 513.
                            parserRcvMsgLastDataByte = (msgBuffer[2] << 8) + msgBuffer[1];
                            // A zero-length frame goes straight to waiting for the end byte.
                            if (parserRcvMsgLastDataByte == 0) {
                                parserState = 5;
                            }
                            else {
                                if ((parserRcvMsgLastDataByte > 0) && (parserRcvMsgLastDataByte <= MAX_PC_MSG_SIZE)) {
                                    parserRcvMsgOffset = 0;
                                    parserState = 4;
                                }
                                else {
                                    parserState = 0; // Message length too long
                                }
                            }
                            break;

                        case 4:
                            msgBuffer[3 + parserRcvMsgOffset] = oneByte[0];
                            parserRcvMsgOffset += 1;
                            if (parserRcvMsgOffset == parserRcvMsgLastDataByte) {
                                parserState = 5;
                            }
                            break;

                        case 5:
                            if (0xE7 == oneByte[0]) {
                                // msgBuffer is passed on without being copied and is refilled by
                                // the next frame. The Invoke in handleFirstSerialReceivedMsg
                                // blocks this thread until parsing ends, so the buffer is not
                                // refilled during a parse.
                                handleFirstSerialReceivedMsg(msgBuffer);
                            }

                            parserState = 0;
                            break;

                        default:
                            break;
                        }
                    }
                }
                catch (TimeoutException) { }
                catch (IOException) {
                    firstSerialThreadContinue = false;
                }
            }
        }


        /// <summary>
        /// Runs on the reader thread; Invoke hops onto the UI thread and blocks until
        /// parseSerialMsg returns. InvalidOperationException is swallowed for the case where the
        /// form handle is gone while closing. The form is asked, not a control on a tab: under Mono a
        /// control whose tab was never shown has no handle and reports no Invoke required.
        /// </summary>
        private void handleFirstSerialReceivedMsg(byte[] msg)
        {
            // Invoke calls this method again on the UI thread. There InvokeRequired is false, so
            // parseSerialMsg runs.
            if (this.InvokeRequired) {
                var d = new receivedMsgCallback(handleFirstSerialReceivedMsg);
                try {
                    Invoke(d, new object[] { msg });
                }
                catch (InvalidOperationException) {}
            }
            else {
                parseSerialMsg(msg);
            }
        }


        /// <summary>
        /// msg[0] is the label, msg[1..2] the payload length, and the payload starts at msg[3].
        /// Each label reads its values from fixed byte positions.
        /// </summary>
        private void parseSerialMsg(byte[] msg)
        {
            string serialStr = "";
            byte serialMsgLabel = msg[0];
            int serialMsgLen = (msg[2] << 8) + msg[1];

            switch (serialMsgLabel) {
            case 0x03:
                dmx_output_break_time = msg[5];
                dmx_output_mab_time = msg[6];
                refreshRate = msg[7];
                break;

            case 0x05:
                // A payload needs at least the byte at msg[3] and a start code.
                if (serialMsgLen < 2) {
                    break;
                }
                // After the decrement, the length counts bytes from the start code at msg[4]; 514
                // becomes 513, a start code plus 512 slots. For the same reason, offset 4 is
                // passed to the log writers.
                serialMsgLen -= 1;


                // While monitoring is running, frames only go to the monitoring file and are not
                // parsed further.
                if (monitoringStarted) {
                    WriteLineToMonitoringLogFile(MenuItemSetupMasterTimestamps.Checked, serialMsgLen, msg, 4);
                    break;
                }
                else {
                    WriteLineToLogFile(MenuItemSetupMasterTimestamps.Checked, serialMsgLen, msg, 4);
                }


			    // During RDM discovery, every path through this block ends the case, so slot
			    // values and text are not parsed from these frames.
			    if (rdm_discovery_busy) {

                    // Any frame seen while searching for new devices sets line_activity and stops
                    // timer1.
                    if (rdm_find_new_devices) {
                        line_activity = true;
                        timer1.Enabled = false;
                    }

                    // RDM field layout from msg[4]: start code 0xCC, sub start code 0x01, source
                    // UID msg[13..18], response type msg[20], command class msg[24], parameter id
                    // msg[25..26], data length msg[27].
                    if (0xCC == msg[4] && 0x01 == msg[5] && 0x11 == msg[24]) { // Extended message detected
                        if (serialMsgLen >= 27) {
                            // Requires an acknowledged response (msg[20] equal to 0) for parameter
                            // 0x0002 that carries two data bytes.
                            if (msg[25] == 0x00 && msg[26] == 0x02 && msg[20] == 0x00 && msg[27] == 0x02) { // Packet looks valid, is it a reply to our broadcast?
                                ulong resp_uid = 0;

                                // Packs the six UID bytes big-endian into a ulong, with msg[13] as
                                // the most significant byte.
                                resp_uid |= msg[13]; resp_uid <<= 8;
                                resp_uid |= msg[14]; resp_uid <<= 8;
                                resp_uid |= msg[15]; resp_uid <<= 8;
                                resp_uid |= msg[16]; resp_uid <<= 8;
                                resp_uid |= msg[17]; resp_uid <<= 8;
                                resp_uid |= msg[18];

                                bool uid_filled = false;
                                // Rows store UIDs as upper-case hex from ToString("X"), so they
                                // are parsed back as hex to compare numbers. A known device gets
                                // "2" in column 5; a new one gets a row with "1" there.
                                for (int k = 0; k < rdm_device_cnt; k++) {
                                    string str = dataGridViewRDM.Rows[k].Cells[0].Value.ToString();
                                    ulong rowUid = ulong.Parse(str, System.Globalization.NumberStyles.HexNumber);
                                    if (resp_uid == rowUid) {

                                        dataGridViewRDM.Rows[k].Cells[5].Value = "2";
                                        uid_filled = true;
                                        break;
                                    }
                                }

                                if (uid_filled == false) {
                    			    dataGridViewRDM.Rows.Add();
                                    dataGridViewRDM.Rows[rdm_device_cnt].Cells[0].Value = resp_uid.ToString("X");
                                    dataGridViewRDM.Rows[rdm_device_cnt].Cells[1].Value = "1";
                                    dataGridViewRDM.Rows[rdm_device_cnt].Cells[2].Value = 0;
                                    dataGridViewRDM.Rows[rdm_device_cnt].Cells[3].Value = 0;
                                    dataGridViewRDM.Rows[rdm_device_cnt].Cells[4].Value = "";
                                    dataGridViewRDM.Rows[rdm_device_cnt].Cells[5].Value = "1";
                                    rdm_device_cnt += 1;
                                    textBoxDeviceCount.Text = rdm_device_cnt.ToString();
                                }

                                if (rdm_find_new_devices == true) { // Lets Discover all devices, step by step
                                    // While the two bounds differ, the range is narrowed with
                                    // true; once they are equal, with false.
                                    if (lower_bound != upper_bound) { // Check lower half
                                        rdm_set_new_range(true);
                                    }
                                    else { // Done with lower part
                                        rdm_set_new_range(false);
                                    }
                                }
                            } // valid message

                            // This break ends the switch case, because the surrounding ifs are not
                            // loops.
                            break; // out of case statement.
                        } // serialMsgLen >= 27
                    } // Extended message

                    // Otherwise the frame is scanned for 0xAA, the separator in an RDM discovery
                    // reply. The 16 bytes after it encode the 6-byte UID and the 2-byte checksum
                    // as byte pairs.
                    for (int k = 0; k < serialMsgLen; k++) {
                        if (0xAA == msg[4 + k]) { // Seems to be a valid lead byte of a response
                                // The 16th byte after the separator is msg[k + 20], which is
                                // inside the payload only when serialMsgLen - k - 1 is at least
                                // 16.
                                if (serialMsgLen - k - 1 < 16) {
                                    break;
                                }

                                byte uid0, uid1, uid2, uid3, uid4, uid5, dChkSumHigh, dChkSumLow;
                                ushort dCheckSumRx;
                                ushort dCheckSumCalc;

                                // Each value arrives twice with mask bits set, and ANDing the pair
                                // recovers it: 0xAB and 0x57 give 0x03.
                                uid0        = (byte)(msg[k + 5]  & msg[k + 6]);
                                uid1        = (byte)(msg[k + 7]  & msg[k + 8]);
                                uid2        = (byte)(msg[k + 9]  & msg[k + 10]);
                                uid3        = (byte)(msg[k + 11] & msg[k + 12]);
                                uid4        = (byte)(msg[k + 13] & msg[k + 14]);
                                uid5        = (byte)(msg[k + 15] & msg[k + 16]);
                                dChkSumHigh = (byte)(msg[k + 17] & msg[k + 18]);
                                dChkSumLow  = (byte)(msg[k + 19] & msg[k + 20]);

                                dCheckSumRx  = (ushort) ((dChkSumHigh << 8) | dChkSumLow);
                                dCheckSumCalc = 0;

                                // The checksum sums the twelve encoded UID bytes, not the decoded
                                // ones, and keeps the result in 16 bits.
                                for (int i = 0; i < 12; i++) {
                                    dCheckSumCalc += msg[k + 5 + i];
                                }

                                // A checksum mismatch leaves the scan without setting
                                // single_device_found in this method.
                                if (dCheckSumCalc != dCheckSumRx) {
                                    break;
                                }

                                // If we are here, received message looks fine
                                single_device_found = true;

                                ulong resp_uid = 0;

                                resp_uid |= uid0; resp_uid <<= 8;
                                resp_uid |= uid1; resp_uid <<= 8;
                                resp_uid |= uid2; resp_uid <<= 8;
                                resp_uid |= uid3; resp_uid <<= 8;
                                resp_uid |= uid4; resp_uid <<= 8;
                                resp_uid |= uid5;

                                line_activity = false;

                                // The device just found is muted. timer1 is then switched off and
                                // back on in TIMER_DISCOVERY_CONTINU mode with a 20 ms interval.
                                rdm_send_disc_mute_cmd(resp_uid);
                            								
								timer1.Enabled = false;
                                timer1mode = app_timer_mode.TIMER_DISCOVERY_CONTINU;
                                timer1.Interval = 20;
                                timer1.Enabled = true;

                                break;
                        } // 0xAA
                    } // for
                    if (single_device_found == true) {
                        break; // out of case statement
                    }

                    // If no device was found, the upper half of the range is searched next.
                    rdm_search_upper_half();
                    break;
                } // rdm_discovery_busy


                // Start code 0 carries slot values, which replace slots 1 onward; 25 bytes from
                // the start code give 24 slots. The overview is redrawn without sending anything
                // back to the master.
                if (msg[4] == 0) { // We received the dmx step values of all slots
                    currentNumberOfDataSlots = serialMsgLen - 1;
                    textBoxNrOfSlots.Text = currentNumberOfDataSlots.ToString();
                    for (int i = 1; i <= currentNumberOfDataSlots; i++) {
                        slotArray[i] = msg[4 + i];
                    }
                    updateOverview(0);
                    break;
                }


                // Start code 0x17 marks a DMX512 text packet. The two bytes after the start code
                // are skipped, and characters are read from msg[7] until the payload ends or a
                // zero byte appears.
                if (0x17 == msg[4]) {
                    string text = "";
                    for (int i = 0; i < (serialMsgLen - 3); i++) {
                        if (msg[7 + i] == 0) { // End of string detected
                            break;
                        }
                        text += (char)msg[7 + i];
                    }
                    textBoxLastDmxTextMsg.Text = text;
                    break;
                }

                if ((0xCC == msg[4]) && (0x01 == msg[5])) {

                    if (MenuItemSetupMonitoring.Checked) { // RDM replies are not handled in monitoring mode
                        break; // out of case statement.
                    }

                    switch (msg[24]) {
                    // No action is taken for this command class.
                    case 0x31: // RDM DISC MUTE response or Extended Message received

                        break;

                    case 0x21: // RDM GET Reply Packet received
                        if (msg[25] == 0x00 && msg[26] == 0x60) { // DEVICE_INFO
                            // 45 bytes are a 24-byte RDM header, 19 data bytes and a 2-byte
                            // checksum. The response type must be 0 and the data length 19.
                            if (serialMsgLen == 45 && msg[20] == 0 && msg[27] == 19) { // Packet looks valid, is it a reply to our broadcast?
                                ulong resp_uid = 0;

                                resp_uid |= msg[13]; resp_uid <<= 8;
                                resp_uid |= msg[14]; resp_uid <<= 8;
                                resp_uid |= msg[15]; resp_uid <<= 8;
                                resp_uid |= msg[16]; resp_uid <<= 8;
                                resp_uid |= msg[17]; resp_uid <<= 8;
                                resp_uid |= msg[18];

                                for (int k = 0; k < rdm_device_cnt; k++) {
                                    string str = dataGridViewRDM.Rows[k].Cells[0].Value.ToString();
                                    ulong rowUid = ulong.Parse(str, System.Globalization.NumberStyles.HexNumber);
                                    if (resp_uid == rowUid) {

                                        // The start address is big-endian in msg[42..43], e.g. 0x00
                                        // 0x0C shows as "12".
                                        dataGridViewRDM.Rows[k].Cells[1].Value = ((ushort) (msg[42] << 8 | msg[43])).ToString();
                                        dataGridViewRDM.Rows[k].Cells[2].Value = msg[39];
                                        string version = "";
                                        version += msg[34].ToString();
                                        version += ".";
                                        version += msg[35].ToString();
                                        version += ".";
                                        version += msg[36].ToString();
                                        version += ".";
                                        version += msg[37].ToString();
                                        dataGridViewRDM.Rows[k].Cells[3].Value = version;
                                        break;
                                    }
                                }

                            }
                        }
                        else if (msg[25] == 0x00 && msg[26] == 0xC0) { // DEVICE_LABEL
                            // Any label length above zero is accepted.
                            if (serialMsgLen >= 26 && msg[20] == 0 && msg[27] > 0)
                            { // Packet looks valid, is it a reply to our broadcast?
                                ulong resp_uid = 0;

                                resp_uid |= msg[13]; resp_uid <<= 8;
                                resp_uid |= msg[14]; resp_uid <<= 8;
                                resp_uid |= msg[15]; resp_uid <<= 8;
                                resp_uid |= msg[16]; resp_uid <<= 8;
                                resp_uid |= msg[17]; resp_uid <<= 8;
                                resp_uid |= msg[18];

                                for (int k = 0; k < rdm_device_cnt; k++) {
                                    string str = dataGridViewRDM.Rows[k].Cells[0].Value.ToString();
                                    ulong rowUid = ulong.Parse(str, System.Globalization.NumberStyles.HexNumber);
                                    if (resp_uid == rowUid) {
                                        string label = "";
                                        // msg[27] bytes from msg[28] onward become one character
                                        // each.
                                        for (int j = 0; j < msg[27]; j++) {
                                            label += (char)msg[28 + j];
                                        }
                                        dataGridViewRDM.Rows[k].Cells[4].Value = label;
                                        break;
                                    }
                                }
                            }

                        }
                        break;
                    } // switch
                }
                break;

            case 0x0A:
                // Only a payload of exactly four bytes is taken as the unique id.
                if (serialMsgLen != 4) {
                    break;
                }
                widget_unique_id[0] = msg[3];
                widget_unique_id[1] = msg[4];
                widget_unique_id[2] = msg[5];
                widget_unique_id[3] = msg[6];
                break;
            
            // Echoes the firmware id text to the console. When the text starts with the expected
            // device string, the status bar reports the master as connected.
            case 0x61:
                for (int i = 0; i < serialMsgLen; i++) {
                    char c = (char)msg[3 + i];
                    serialStr += c.ToString();
                }
                controlAddText(serialStr);
                if (serialStr.StartsWith("OBSARIA LPC11U14 DMX512 Master")) {
                    StatusBarConnectionStatus.Text = "DMX512 Master connected";
                    StatusBarConnectionStatus.BackColor = Color.FromArgb(151, 146, 0);
                }
                controlAddText(">");
                break;

            case 0x72:
                // Refresh-rate reports are shown only in monitoring mode or when auto refresh is
                // checked. The value is little-endian, so 0x28 then 0x00 shows 40.
                if (!MenuItemSetupMonitoring.Checked && !checkBoxAuto.Checked) {
                    break;
                }
                int rr_number = (msg[4] << 8) + msg[3];
                textBoxRefreshRate.Text = rr_number.ToString();
                break;

            // Seconds are a little-endian 32-bit count in msg[3..6] and milliseconds a 16-bit
            // count in msg[7..8]. The bytes 0x05 0 0 0 and 0xF4 0x01 give "5s500ms".
            case 0x74:
                timestamp_sec_cnt = msg[6];
                timestamp_sec_cnt <<= 8;
                timestamp_sec_cnt |= msg[5];
                timestamp_sec_cnt <<= 8;
                timestamp_sec_cnt |= msg[4];
                timestamp_sec_cnt <<= 8;
                timestamp_sec_cnt |= msg[3];
                timestamp_msec_cnt = msg[8];
                timestamp_msec_cnt <<= 8;
                timestamp_msec_cnt |= msg[7];
                break;
            }
        }


        void dataGridViewRDM_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header click reports RowIndex -1, which is stored as is before updateRDM runs.
            selected_device = e.RowIndex;
            updateRDM();
        }
    }
}
