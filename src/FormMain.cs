using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;

namespace DMX512control
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container for designer-created components. It is disposed together with the form in
        /// Dispose below.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Form DialogAbout;
        private Form DialogOpenPort;
        private Form DialogErrorMsg;
        private StatusStrip StripStatusBar;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem MenuItemLogFile;
        private ToolStripMenuItem MenuItemFileNew;
        private ToolStripMenuItem MenuItemFileOpen;
        private ToolStripMenuItem MenuItemFileSaveAs;
        private ToolStripMenuItem MenuItemFileExit;
        private ToolStripMenuItem MenuItemHelp;
        private ToolStripMenuItem MenuItemHelpAbout;
        private ToolStripMenuItem MenuItemSetup;
        private ToolStripMenuItem MenuItemSetupOpenComPort;
        private ToolStripStatusLabel StatusBarConnectionStatus;
        private ToolStripMenuItem MenuItemView;
        private ToolStripMenuItem MenuItemViewStatusBar;
        private OpenFileDialog DialogOpenFile;
        private ToolStripMenuItem MenuItemFileClose;
        private SaveFileDialog DialogSaveFile;
        private ToolStripMenuItem MenuItemSetupCloseComPort;
        private ToolStripStatusLabel StatusBarPortStatus;
        private ToolStripStatusLabel StatusBarFileName;
        /// <summary>
        /// Fully qualified because System.Threading is also imported and has its own Timer, so a
        /// bare Timer would not compile. This WinForms timer raises Tick on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private TabPage tabConsole;
        private Button buttonHelp;
        private TextBox textBoxControl;
        private TabPage tabDMX512control;
        private GroupBox groupBoxSettings;
        private TabPage tabSlotNames;
        private DataGridView dataGridSlotNames;
        private TabControl tabMain;
        private TextBox textBoxCommand;
        private TabPage tabStart;
        private TabPage tabContact;
        private PictureBox pictureBox1;
        private LinkLabel linkLabelOBSARIA;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox textBoxValue1;
        private NumericUpDown numericUpDown1;
        private TextBox textBoxValue4;
        private TextBox textBoxValue3;
        private TextBox textBoxValue2;
        private NumericUpDown numericUpDown4;
        private NumericUpDown numericUpDown3;
        private TabPage tabDemoMode;
        private TabPage tabTextPacket;
        private GroupBox groupBoxText;
        private TextBox textBoxLastDmxTextMsg;
        private TextBox textBoxDmxTextMsg;
        private TextBox textBoxValue8;
        private TextBox textBoxValue7;
        private TextBox textBoxValue6;
        private NumericUpDown numericUpDown8;
        private NumericUpDown numericUpDown7;
        private NumericUpDown numericUpDown6;
        private NumericUpDown numericUpDown5;
        private TextBox textBoxValue5;
        private TextBox textBoxValue12;
        private TextBox textBoxValue11;
        private TextBox textBoxValue10;
        private NumericUpDown numericUpDown12;
        private NumericUpDown numericUpDown11;
        private NumericUpDown numericUpDown10;
        private NumericUpDown numericUpDown9;
        private TextBox textBoxValue9;
        private Label label6;
        private Label label5;
        private VScrollBar vScrollBar1;
        private VScrollBar vScrollBar12;
        private VScrollBar vScrollBar11;
        private VScrollBar vScrollBar10;
        private VScrollBar vScrollBar9;
        private VScrollBar vScrollBar8;
        private VScrollBar vScrollBar7;
        private VScrollBar vScrollBar6;
        private VScrollBar vScrollBar5;
        private VScrollBar vScrollBar4;
        private VScrollBar vScrollBar3;
        private VScrollBar vScrollBar2;
        private GroupBox groupBoxRefreshRate;
        private Label label7;
        private TextBox textBoxRefreshRate;
        private GroupBox groupBoxNrOfSlots;
        private TextBox textBoxNrOfSlots;
        private GroupBox groupBoxSlotName;
        private TextBox textBoxSlotName;
        private NumericUpDown numericUpDown2;
        private RadioButton radioButton12;
        private RadioButton radioButton11;
        private RadioButton radioButton10;
        private RadioButton radioButton9;
        private RadioButton radioButton8;
        private RadioButton radioButton7;
        private RadioButton radioButton6;
        private RadioButton radioButton5;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private GroupBox groupBoxDemoMode;
        private Button buttonDemoStop;
        private Button buttonDemoStart;
        private TrackBar trackBar1;
        private RadioButton radioButtonDemo4;
        private RadioButton radioButtonDemo2;
        private TextBox textBoxDemoMode;
        private NumericUpDown numericUpDown16;
        private NumericUpDown numericUpDown15;
        private NumericUpDown numericUpDown14;
        private NumericUpDown numericUpDown13;
        private CheckBox checkBoxAuto;
        private PictureBox pictureBox2;
        private ToolStripMenuItem MenuItemSetupMonitoring;
        private ToolStripStatusLabel StatusBarMode;
        private ToolStripProgressBar StatusBarProgressBar;
        private TabPage tabRDM;
        private Button buttonDiscover;
        private Button buttonClear;
        private GroupBox groupBoxRDM;
        private DataGridView dataGridViewRDM;
        private Button buttonIdentify;
        private Button buttonHide;
        private Button buttonHideAll;
        private CheckBox checkBoxRetries;
        private Label label9;
        private TextBox textBoxDeviceCount;
        private TabPage tabMonitoring;
        private Button buttonStopMonitoring;
        private Button buttonStartMonitoring;
        private TextBox textBoxMonitoring;
        private TextBox textBoxMsgCounter;
        private Label label10;
        private Button buttonClearMonitoring;
        private ToolStripMenuItem MenuItemSetupMasterTimestamps;
        private RadioButton radioButtonDemo1;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private TabPage tabOverview;
        private DataGridView dataGridOverview;
        private DataGridViewTextBoxColumn ColumnSlot;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn UID;
        private DataGridViewTextBoxColumn DeviceAddress;
        private DataGridViewTextBoxColumn DeviceFootprint;
        private DataGridViewTextBoxColumn DeviceSWid;
        private DataGridViewTextBoxColumn DeviceSWlabel;
        private DataGridViewTextBoxColumn FoundFlag;
        private DataGridViewTextBoxColumn dataGridOverviewColumn1;
        private DataGridViewTextBoxColumn dataGridOverviewColumn2;
        private DataGridViewTextBoxColumn dataGridOverviewColumn3;
        private DataGridViewTextBoxColumn dataGridOverviewColumn4;
        private DataGridViewTextBoxColumn dataGridOverviewColumn5;
        private DataGridViewTextBoxColumn dataGridOverviewColumn6;
        private DataGridViewTextBoxColumn dataGridOverviewColumn7;
        private DataGridViewTextBoxColumn dataGridOverviewColumn8;
        private DataGridViewTextBoxColumn dataGridOverviewColumn9;
        private DataGridViewTextBoxColumn dataGridOverviewColumn10;
        private DataGridViewTextBoxColumn dataGridOverviewColumn11;
        private DataGridViewTextBoxColumn dataGridOverviewColumn12;
        private DataGridViewTextBoxColumn dataGridOverviewColumn13;
        private DataGridViewTextBoxColumn dataGridOverviewColumn14;
        private DataGridViewTextBoxColumn dataGridOverviewColumn15;
        private DataGridViewTextBoxColumn dataGridOverviewColumn16;
        private DataGridViewTextBoxColumn dataGridOverviewColumn17;
        private RadioButton radioButtonDemo3;
        private Label label15;
        private Label label8;
        private TextBox textBoxBt3;
        private TextBox textBoxGt3;
        private TextBox textBoxRt3;
        private TextBox textBoxBt2;
        private TextBox textBoxGt2;
        private TextBox textBoxRt2;
        private Label label22;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private TextBox textBoxBt1;
        private TextBox textBoxGt1;
        private TextBox textBoxRt1;
        private GroupBox groupBoxChannelSelection;
        private Label label16;
        private RadioButton radioButtonDemo5;
        private Label label23;
        private GroupBox groupBoxChannelValues;
        private TextBox textBoxBt4;
        private TextBox textBoxGt4;
        private TextBox textBoxRt4;
        private Label label24;
        private TextBox textBoxWt4;
        private TextBox textBoxWt3;
        private TextBox textBoxWt2;
        private TextBox textBoxWt1;
        private Label label25;
        private GroupBox groupBox1;
        private GroupBox groupBoxValueIncrement;
        private RadioButton radioButtonIncrement50;
        private RadioButton radioButtonIncrement25;
        private RadioButton radioButtonIncrement10;
        private RadioButton radioButtonIncrement5;
        private RadioButton radioButtonIncrement1;
        private Button buttonPrevious;
        private Button buttonNext;
        private PictureBox pictureBoxDemoColor;
        private ToolStripMenuItem MenuItemSetupLightshowLoop;

        // create handle to serial port
        private static SerialPort firstSerialPort;

        // create receive thread
        private Thread firstSerialPortReadThread;

        // thread required and controls
        private bool firstSerialThreadContinue = true;
		
        // create file-related handles
        private FileStream loggingfs;
        /// <summary>
        /// Defaults to false, so no logging file counts as open until one is set up.
        /// </summary>
        private Boolean fileOpen;

        // create lightshow file handle
        private FileStream lightshow_fs;
        /// <summary>
        /// Defaults to false, meaning no lightshow file is open at start.
        /// </summary>
        private Boolean lightshow_fs_open;

        // create xml-document handle
        private XmlDocument xmldoc;
		
        // timer
        private enum app_timer_mode { timeout_counter, update_demo, update_rdm_display,
                                        update_timer_display, update_monitor_display
                                    };
        /// <summary>
        /// The field starts as timeout_counter because that is the first enum member, value 0.
        /// Reordering app_timer_mode changes the mode the timer starts in.
        /// </summary>
        private app_timer_mode timer1mode;

        // remember pressed numbers
        private System.Boolean numberEntered;

        // RDM data table
        private int rdm_device_cnt;
        /// <summary>
        /// Starts false, meaning no discovery is running when the form opens.
        /// </summary>
        private bool rdm_discovery_busy = false;
        /// <summary>
        /// Starts true, so a discovery run looks for new devices unless this is cleared.
        /// </summary>
        private bool rdm_find_new_devices = true;
        private bool line_activity;
        private Boolean single_device_found;

        // RDM discovery settings
        private  byte transaction_number = 0xff;
        /// <summary>
        /// Together with upper_bound, this sets the UID search range for RDM discovery. Both start
        /// out covering the full 48-bit space.
        /// </summary>
        private  ulong lower_bound = 0x0000000000;
        /// <summary>
        /// 0xffffffffffff is 2^48 - 1 = 281474976710655. That is above uint's maximum of
        /// 4294967295, so the bounds must be ulong.
        /// </summary>
        private  ulong upper_bound = 0xffffffffffff;
        /// <summary>
        /// Starts at 0 so retries are counted fresh from the first discovery attempt.
        /// </summary>
        private  int discovery_retry_cnt = 0;

        // Lightshow programming
        private uint timestamp_sec_cnt;
        /// <summary>
        /// ushort holds 0 to 65535, so the millisecond part has to be carried into
        /// timestamp_sec_cnt before it passes that range.
        /// </summary>
        private ushort timestamp_msec_cnt;

        // RGB demo mode
        private int slot1;
        private int slot2;
        private int slot3;
        private int slot4;

        /// <summary>
        /// Each colour step value is a byte, so it is limited to 0..255, the same range as a DMX512
        /// slot value. Out-of-range input must be clamped or rejected before assignment.
        /// </summary>
        private byte Rt1;
        private byte Gt1;
        private byte Bt1;
        private byte Wt1;

        private byte Rt2;
        private byte Gt2;
        private byte Bt2;
        private byte Wt2;

        private byte Rt3;
        private byte Gt3;
        private byte Bt3;
        private byte Wt3;

        private byte Rt4;
        private byte Gt4;
        private byte Bt4;
        private byte Wt4;

        private int rgb_demo_state;
        /// <summary>
        /// Starts false so the first reading of the auto checkbox can be compared against an "off"
        /// state.
        /// </summary>
        private Boolean previousAutoState = false;

        private int lcd_text_index;

        // Monitoring
        private FileStream monitoringfs;
        /// <summary>
        /// Starts false, so monitoring is inactive until it is explicitly started.
        /// </summary>
        private bool monitoringStarted = false;
        private int msg_counter;

        // create function prototype for reading values from an ini-file
        [DllImport("kernel32")]
        protected internal static extern int GetPrivateProfileString(string lpAppName,
                           string lpKeyName,
                           string lpDefault,
                           System.Text.StringBuilder lpReturnedString,
                           int nSize,
                           string lpFileName
                           );
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true when called through Dispose(), where managed members may still be
            // released. It is false when called from a finalizer, where they must not be touched.
            if (disposing)
            {
                // components can be null when the designer created no components needing disposal.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Called in both the disposing and finalizer paths so the base Form always releases
            // its own resources, including the window handle.
            base.Dispose(disposing);
        }
    }
}
