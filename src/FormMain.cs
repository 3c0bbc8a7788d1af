/*
 * Builds the main window of a Windows Forms program that drives a DMX512 master over a serial
 * port, and declares the state its handlers share: the port and its reader thread, the log,
 * lightshow and monitoring files, the RDM discovery range and counters, and the colour demo's
 * slots and step values. InitializeComponent first creates the controls. It then lays out each tab
 * through placeControl and the layout helpers, which set a control's text and bounds and add it to
 * a parent, and it attaches the event handlers. The helpers that write into groupBoxSettings or
 * groupBoxChannelValues need those boxes to exist already, so all creation must come before any
 * layout. Dispose releases the component container, and that container owns the timer.
 */
using System;
using System.Drawing;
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
        /// Container passed to the timer's constructor, so disposing it in Dispose also disposes
        /// timer1.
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
        /// <summary>
        /// Starts enabled, while Close COM port, Master timestamps and Monitoring start disabled.
        /// </summary>
        private ToolStripMenuItem MenuItemSetupOpenComPort;
        private ToolStripStatusLabel StatusBarConnectionStatus;
        private ToolStripMenuItem MenuItemView;
        private ToolStripMenuItem MenuItemViewStatusBar;
        /// <summary>
        /// Its FileOk event is wired to DialogOpenFile_FileOk, which runs when the user confirms a
        /// file name.
        /// </summary>
        private OpenFileDialog DialogOpenFile;
        private ToolStripMenuItem MenuItemFileClose;
        private SaveFileDialog DialogSaveFile;
        private ToolStripMenuItem MenuItemSetupCloseComPort;
        private ToolStripStatusLabel StatusBarPortStatus;
        private ToolStripStatusLabel StatusBarFileName;
        /// <summary>
        /// Owned by components; each Tick goes to timer1_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private TabPage tabConsole;
        private Button buttonHelp;
        private TextBox textBoxControl;
        private TabPage tabDMX512control;
        private GroupBox groupBoxSettings;
        private TabPage tabSlotNames;
        private DataGridView dataGridSlotNames;
        /// <summary>
        /// Docked to fill and added to the form before the menu and status strips. WinForms docks
        /// the last added controls first, so the strips take the top and bottom edges and the tabs
        /// get the space left between them.
        /// </summary>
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
        /// <summary>
        /// Step time of the demo in milliseconds, limited to 20..1000 and starting at 100. Small
        /// and large steps are 10 and 100.
        /// </summary>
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
        /// <summary>
        /// First overview column, headed "Slots" and 70 wide. The sixteen columns after it are
        /// headed +0 to +15 and are 42 wide, so 32 rows of 16 cover 512 slots.
        /// </summary>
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
        /// <summary>
        /// Colour swatch of the demo, black until something changes its BackColor.
        /// </summary>
        private PictureBox pictureBoxDemoColor;
        private ToolStripMenuItem MenuItemSetupLightshowLoop;

        /// <summary>
        /// Largest data part of a frame from the master: status byte, start code and 512 slots.
        /// </summary>
        private const int MAX_PC_MSG_SIZE = 514;

        // create handle to serial port
        private static SerialPort firstSerialPort;

        // create receive thread
        private Thread firstSerialPortReadThread;

        // thread required and controls
        private bool firstSerialThreadContinue = true;
		
        // create file-related handles
        private FileStream loggingfs;
        /// <summary>
        /// Field default false; nothing sets it while the window is built.
        /// </summary>
        private Boolean fileOpen;

        // create lightshow file handle
        private FileStream lightshow_fs;
        private Boolean lightshow_fs_open;

        // create xml-document handle
        private XmlDocument xmldoc;
		
        // timer
        private enum app_timer_mode { timeout_counter, update_demo, update_rdm_display,
                                        /// <summary>
                                        /// The members take the numbers 0 upward in the order they
                                        /// are declared.
                                        /// </summary>
                                        update_timer_display, update_monitor_display,
                                        TIMER_OPEN_VCOM, TIMER_GET_R_RATE, TIMER_DISCOVERY_START,
                                        TIMER_DISCOVERY_CONTINU, TIMER_WRITE_MONITORED_DATA
                                    };
        /// <summary>
        /// Starts as timeout_counter, the enum's member with value 0, as a field default.
        /// </summary>
        private app_timer_mode timer1mode;

        // remember pressed numbers
        private System.Boolean numberEntered;

        // RDM data table
        private int rdm_device_cnt;
        /// <summary>
        /// Starts false, and rdm_find_new_devices starts true.
        /// </summary>
        private bool rdm_discovery_busy = false;
        private bool rdm_find_new_devices = true;
        private bool line_activity;
        private Boolean single_device_found;

        // RDM discovery settings
        private  byte transaction_number = 0xff;
        /// <summary>
        /// This range covers every 48-bit RDM UID, 0 to 0xffffffffffff (281474976710655).
        /// </summary>
        private  ulong lower_bound = 0x0000000000;
        private  ulong upper_bound = 0xffffffffffff;
        /// <summary>
        /// Starts at zero.
        /// </summary>
        private  int discovery_retry_cnt = 0;

        // Lightshow programming
        private uint timestamp_sec_cnt;
        /// <summary>
        /// As a ushort it holds 0..65535.
        /// </summary>
        private ushort timestamp_msec_cnt;

        // RGB demo mode
        private int slot1;
        /// <summary>
        /// Slot numbers of the demo's colour channels. Their field default is 0, while the pickers
        /// numericUpDown13 to 16 start at slots 1 to 4.
        /// </summary>
        private int slot2;
        private int slot3;
        private int slot4;

        /// <summary>
        /// Step t1 values, one byte per colour, so 0..255. All sixteen step bytes start at 0. Their
        /// text boxes get their own start texts in layoutStepValue, for example 255 for red at t1.
        /// </summary>
        private byte Rt1;
        private byte Gt1;
        private byte Bt1;
        private byte Wt1;

        /// <summary>
        /// Step t2 values, same layout as t1.
        /// </summary>
        private byte Rt2;
        private byte Gt2;
        private byte Bt2;
        private byte Wt2;

        /// <summary>
        /// Step t3 values, same layout as t1.
        /// </summary>
        private byte Rt3;
        private byte Gt3;
        private byte Bt3;
        private byte Wt3;

        /// <summary>
        /// Step t4 values. Its text boxes all start at 255.
        /// </summary>
        private byte Rt4;
        private byte Gt4;
        private byte Bt4;
        private byte Wt4;

        private int rgb_demo_state;
        /// <summary>
        /// Starts false, matching checkBoxAuto, which is unchecked when the window is built.
        /// </summary>
        private Boolean previousAutoState = false;

        private int lcd_text_index;

        // Monitoring
        private FileStream monitoringfs;
        /// <summary>
        /// Starts false; msg_counter starts at 0, like the "0" shown in textBoxMsgCounter.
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
        /// Creates the controls, places each on its tab or group and attaches the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StripStatusBar = new StatusStrip();
            this.menuStrip1 = new MenuStrip();
            this.MenuItemLogFile = new ToolStripMenuItem();
            this.MenuItemFileNew = new ToolStripMenuItem();
            this.MenuItemFileOpen = new ToolStripMenuItem();
            this.MenuItemFileSaveAs = new ToolStripMenuItem();
            this.MenuItemFileExit = new ToolStripMenuItem();
            this.MenuItemHelp = new ToolStripMenuItem();
            this.MenuItemHelpAbout = new ToolStripMenuItem();
            this.MenuItemSetup = new ToolStripMenuItem();
            this.MenuItemSetupOpenComPort = new ToolStripMenuItem();
            this.StatusBarConnectionStatus = new ToolStripStatusLabel();
            this.MenuItemView = new ToolStripMenuItem();
            this.MenuItemViewStatusBar = new ToolStripMenuItem();
            this.DialogOpenFile = new OpenFileDialog();
            this.MenuItemFileClose = new ToolStripMenuItem();
            this.DialogSaveFile = new SaveFileDialog();
            this.MenuItemSetupCloseComPort = new ToolStripMenuItem();
            this.StatusBarPortStatus = new ToolStripStatusLabel();
            this.StatusBarFileName = new ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabConsole = new TabPage();
            this.buttonHelp = new Button();
            this.textBoxControl = new TextBox();
            this.tabDMX512control = new TabPage();
            this.groupBoxSettings = new GroupBox();
            this.tabSlotNames = new TabPage();
            this.dataGridSlotNames = new DataGridView();
            this.tabMain = new TabControl();
            this.textBoxCommand = new TextBox();
            this.tabStart = new TabPage();
            this.tabContact = new TabPage();
            this.pictureBox1 = new PictureBox();
            this.linkLabelOBSARIA = new LinkLabel();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.textBoxValue1 = new TextBox();
            this.numericUpDown1 = new NumericUpDown();
            this.textBoxValue4 = new TextBox();
            this.textBoxValue3 = new TextBox();
            this.textBoxValue2 = new TextBox();
            this.numericUpDown4 = new NumericUpDown();
            this.numericUpDown3 = new NumericUpDown();
            this.tabDemoMode = new TabPage();
            this.tabTextPacket = new TabPage();
            this.groupBoxText = new GroupBox();
            this.textBoxLastDmxTextMsg = new TextBox();
            this.textBoxDmxTextMsg = new TextBox();
            this.textBoxValue8 = new TextBox();
            this.textBoxValue7 = new TextBox();
            this.textBoxValue6 = new TextBox();
            this.numericUpDown8 = new NumericUpDown();
            this.numericUpDown7 = new NumericUpDown();
            this.numericUpDown6 = new NumericUpDown();
            this.numericUpDown5 = new NumericUpDown();
            this.textBoxValue5 = new TextBox();
            this.textBoxValue12 = new TextBox();
            this.textBoxValue11 = new TextBox();
            this.textBoxValue10 = new TextBox();
            this.numericUpDown12 = new NumericUpDown();
            this.numericUpDown11 = new NumericUpDown();
            this.numericUpDown10 = new NumericUpDown();
            this.numericUpDown9 = new NumericUpDown();
            this.textBoxValue9 = new TextBox();
            this.label6 = new Label();
            this.label5 = new Label();
            this.vScrollBar1 = new VScrollBar();
            this.vScrollBar12 = new VScrollBar();
            this.vScrollBar11 = new VScrollBar();
            this.vScrollBar10 = new VScrollBar();
            this.vScrollBar9 = new VScrollBar();
            this.vScrollBar8 = new VScrollBar();
            this.vScrollBar7 = new VScrollBar();
            this.vScrollBar6 = new VScrollBar();
            this.vScrollBar5 = new VScrollBar();
            this.vScrollBar4 = new VScrollBar();
            this.vScrollBar3 = new VScrollBar();
            this.vScrollBar2 = new VScrollBar();
            this.groupBoxRefreshRate = new GroupBox();
            this.label7 = new Label();
            this.textBoxRefreshRate = new TextBox();
            this.groupBoxNrOfSlots = new GroupBox();
            this.textBoxNrOfSlots = new TextBox();
            this.groupBoxSlotName = new GroupBox();
            this.textBoxSlotName = new TextBox();
            this.numericUpDown2 = new NumericUpDown();
            this.radioButton12 = new RadioButton();
            this.radioButton11 = new RadioButton();
            this.radioButton10 = new RadioButton();
            this.radioButton9 = new RadioButton();
            this.radioButton8 = new RadioButton();
            this.radioButton7 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.groupBoxDemoMode = new GroupBox();
            this.buttonDemoStop = new Button();
            this.buttonDemoStart = new Button();
            this.trackBar1 = new TrackBar();
            this.radioButtonDemo4 = new RadioButton();
            this.radioButtonDemo2 = new RadioButton();
            this.textBoxDemoMode = new TextBox();
            this.numericUpDown16 = new NumericUpDown();
            this.numericUpDown15 = new NumericUpDown();
            this.numericUpDown14 = new NumericUpDown();
            this.numericUpDown13 = new NumericUpDown();
            this.checkBoxAuto = new CheckBox();
            this.pictureBox2 = new PictureBox();
            this.MenuItemSetupMonitoring = new ToolStripMenuItem();
            this.StatusBarMode = new ToolStripStatusLabel();
            this.StatusBarProgressBar = new ToolStripProgressBar();
            this.tabRDM = new TabPage();
            this.buttonDiscover = new Button();
            this.buttonClear = new Button();
            this.groupBoxRDM = new GroupBox();
            this.dataGridViewRDM = new DataGridView();
            this.buttonIdentify = new Button();
            this.buttonHide = new Button();
            this.buttonHideAll = new Button();
            this.checkBoxRetries = new CheckBox();
            this.label9 = new Label();
            this.textBoxDeviceCount = new TextBox();
            this.tabMonitoring = new TabPage();
            this.buttonStopMonitoring = new Button();
            this.buttonStartMonitoring = new Button();
            this.textBoxMonitoring = new TextBox();
            this.textBoxMsgCounter = new TextBox();
            this.label10 = new Label();
            this.buttonClearMonitoring = new Button();
            this.MenuItemSetupMasterTimestamps = new ToolStripMenuItem();
            this.radioButtonDemo1 = new RadioButton();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.tabOverview = new TabPage();
            this.dataGridOverview = new DataGridView();
            this.ColumnSlot = new DataGridViewTextBoxColumn();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.UID = new DataGridViewTextBoxColumn();
            this.DeviceAddress = new DataGridViewTextBoxColumn();
            this.DeviceFootprint = new DataGridViewTextBoxColumn();
            this.DeviceSWid = new DataGridViewTextBoxColumn();
            this.DeviceSWlabel = new DataGridViewTextBoxColumn();
            this.FoundFlag = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn6 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn7 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn8 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn9 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn10 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn11 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn12 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn13 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn14 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn15 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn16 = new DataGridViewTextBoxColumn();
            this.dataGridOverviewColumn17 = new DataGridViewTextBoxColumn();
            this.radioButtonDemo3 = new RadioButton();
            this.label15 = new Label();
            this.label8 = new Label();
            this.textBoxBt3 = new TextBox();
            this.textBoxGt3 = new TextBox();
            this.textBoxRt3 = new TextBox();
            this.textBoxBt2 = new TextBox();
            this.textBoxGt2 = new TextBox();
            this.textBoxRt2 = new TextBox();
            this.label22 = new Label();
            this.label21 = new Label();
            this.label20 = new Label();
            this.label19 = new Label();
            this.label18 = new Label();
            this.label17 = new Label();
            this.textBoxBt1 = new TextBox();
            this.textBoxGt1 = new TextBox();
            this.textBoxRt1 = new TextBox();
            this.groupBoxChannelSelection = new GroupBox();
            this.label16 = new Label();
            this.radioButtonDemo5 = new RadioButton();
            this.label23 = new Label();
            this.groupBoxChannelValues = new GroupBox();
            this.textBoxBt4 = new TextBox();
            this.textBoxGt4 = new TextBox();
            this.textBoxRt4 = new TextBox();
            this.label24 = new Label();
            this.textBoxWt4 = new TextBox();
            this.textBoxWt3 = new TextBox();
            this.textBoxWt2 = new TextBox();
            this.textBoxWt1 = new TextBox();
            this.label25 = new Label();
            this.groupBox1 = new GroupBox();
            this.groupBoxValueIncrement = new GroupBox();
            this.radioButtonIncrement50 = new RadioButton();
            this.radioButtonIncrement25 = new RadioButton();
            this.radioButtonIncrement10 = new RadioButton();
            this.radioButtonIncrement5 = new RadioButton();
            this.radioButtonIncrement1 = new RadioButton();
            this.buttonPrevious = new Button();
            this.buttonNext = new Button();
            this.pictureBoxDemoColor = new PictureBox();
            this.MenuItemSetupLightshowLoop = new ToolStripMenuItem();
            this.SuspendLayout();
            //
            // menus: File is the log file of the traffic
            //
            this.MenuItemLogFile.Text = "&File";
            this.MenuItemLogFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenuItemFileNew, this.MenuItemFileOpen, this.MenuItemFileSaveAs, this.MenuItemFileClose, this.MenuItemFileExit });
            this.MenuItemFileNew.Text = "&New";
            this.MenuItemFileNew.Click += new EventHandler(this.MenuItemFileNew_Click);
            this.MenuItemFileOpen.Text = "&Open...";
            this.MenuItemFileOpen.Click += new EventHandler(this.MenuItemFileOpen_Click);
            this.MenuItemFileSaveAs.Text = "Save &as...";
            this.MenuItemFileSaveAs.Enabled = false;
            this.MenuItemFileSaveAs.Click += new EventHandler(this.MenuItemFileSaveAs_Click);
            this.MenuItemFileClose.Text = "&Close";
            this.MenuItemFileClose.Enabled = false;
            this.MenuItemFileClose.Click += new EventHandler(this.MenuItemFileClose_Click);
            this.MenuItemFileExit.Text = "E&xit";
            this.MenuItemFileExit.Click += new EventHandler(this.MenuItemFileExit_Click);
            this.MenuItemView.Text = "&View";
            this.MenuItemView.DropDownItems.Add(this.MenuItemViewStatusBar);
            this.MenuItemViewStatusBar.Text = "&Status bar";
            this.MenuItemViewStatusBar.Checked = true;
            this.MenuItemViewStatusBar.Click += new EventHandler(this.MenuItemViewStatusBar_Click);
            this.MenuItemSetup.Text = "&Setup";
            this.MenuItemSetup.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenuItemSetupOpenComPort, this.MenuItemSetupCloseComPort, this.MenuItemSetupMasterTimestamps,
                this.MenuItemSetupMonitoring, this.MenuItemSetupLightshowLoop });
            this.MenuItemSetupOpenComPort.Text = "&Open COM port...";
            this.MenuItemSetupOpenComPort.Click += new EventHandler(this.MenuItemSetupOpenComPort_Click);
            this.MenuItemSetupCloseComPort.Text = "&Close COM port";
            this.MenuItemSetupCloseComPort.Enabled = false;
            this.MenuItemSetupCloseComPort.Click += new EventHandler(this.MenuItemSetupCloseComPort_Click);
            this.MenuItemSetupMasterTimestamps.Text = "Master &timestamps";
            this.MenuItemSetupMasterTimestamps.Enabled = false;
            this.MenuItemSetupMasterTimestamps.Click += new EventHandler(this.MenuItemSetupMasterTimestamps_Click);
            this.MenuItemSetupMonitoring.Text = "&Monitoring";
            this.MenuItemSetupMonitoring.Enabled = false;
            this.MenuItemSetupMonitoring.Click += new EventHandler(this.MenuItemSetupMonitoring_Click);
            this.MenuItemSetupLightshowLoop.Text = "&Lightshow loop";
            this.MenuItemSetupLightshowLoop.Click += new EventHandler(this.MenuItemSetupLightshowLoop_Click);
            this.MenuItemHelp.Text = "&Help";
            this.MenuItemHelp.DropDownItems.Add(this.MenuItemHelpAbout);
            this.MenuItemHelpAbout.Text = "&About...";
            this.MenuItemHelpAbout.Click += new EventHandler(this.MenuItemHelpAbout_Click);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.MenuItemLogFile, this.MenuItemView, this.MenuItemSetup, this.MenuItemHelp });
            this.DialogOpenFile.FileOk += new System.ComponentModel.CancelEventHandler(this.DialogOpenFile_FileOk);
            this.DialogSaveFile.FileOk += new System.ComponentModel.CancelEventHandler(this.DialogSaveFile_FileOk);
            //
            // status bar
            //
            this.StatusBarPortStatus.Text = "Port: closed";
            this.StatusBarConnectionStatus.Text = " ";
            this.StatusBarMode.Text = "Mode:";
            this.StatusBarFileName.Text = "File: ";
            this.StatusBarProgressBar.Visible = false;
            this.StripStatusBar.Items.AddRange(new ToolStripItem[] {
                this.StatusBarPortStatus, this.StatusBarConnectionStatus, this.StatusBarMode, this.StatusBarFileName,
                this.StatusBarProgressBar });
            //
            // tabs
            //
            this.tabMain.Dock = DockStyle.Fill;
            this.tabMain.Controls.AddRange(new Control[] {
                this.tabStart, this.tabDMX512control, this.tabOverview, this.tabSlotNames, this.tabTextPacket,
                this.tabDemoMode, this.tabRDM, this.tabMonitoring, this.tabConsole, this.tabContact });
            this.tabStart.Text = "Start";
            this.tabDMX512control.Text = "DMX512 control";
            this.tabOverview.Text = "Overview";
            this.tabSlotNames.Text = "Slot names";
            this.tabTextPacket.Text = "Text packet";
            this.tabDemoMode.Text = "Demo mode";
            this.tabRDM.Text = "RDM";
            this.tabMonitoring.Text = "Monitoring";
            this.tabConsole.Text = "Console";
            this.tabContact.Text = "Contact";
            //
            // Start and Contact; the pictures are blank placeholders
            //
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            placeControl(this.tabStart, this.pictureBox1, "", 8, 8, 200, 200);
            this.label2.Font = new Font(this.Font.FontFamily, 16F, FontStyle.Bold);
            placeControl(this.tabStart, this.label2, "DMX512control", 224, 16, 400, 32);
            placeControl(this.tabStart, this.label3, "PC control of a USB DMX512 master", 224, 56, 400, 20);
            placeControl(this.tabStart, this.label4, "Connect the master, then choose Setup > Open COM port.", 224, 84, 400, 20);
            this.pictureBox2.BorderStyle = BorderStyle.FixedSingle;
            placeControl(this.tabContact, this.pictureBox2, "", 8, 8, 200, 200);
            placeControl(this.tabContact, this.linkLabelOBSARIA, "http://www.example.com/", 224, 16, 400, 20);
            this.linkLabelOBSARIA.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelOBSARIA_LinkClicked);
            //
            // DMX512 control: twelve slot columns and the settings below them
            //
            placeControl(this.tabDMX512control, this.groupBoxSettings, "Slots", 8, 4, 780, 400);
            placeControl(this.groupBoxSettings, this.label5, "Slot", 6, 42, 40, 20);
            placeControl(this.groupBoxSettings, this.label6, "Level", 6, 334, 40, 20);
            layoutSlotColumn(0, this.radioButton1, this.numericUpDown1, this.vScrollBar1, this.textBoxValue1);
            layoutSlotColumn(1, this.radioButton2, this.numericUpDown2, this.vScrollBar2, this.textBoxValue2);
            layoutSlotColumn(2, this.radioButton3, this.numericUpDown3, this.vScrollBar3, this.textBoxValue3);
            layoutSlotColumn(3, this.radioButton4, this.numericUpDown4, this.vScrollBar4, this.textBoxValue4);
            layoutSlotColumn(4, this.radioButton5, this.numericUpDown5, this.vScrollBar5, this.textBoxValue5);
            layoutSlotColumn(5, this.radioButton6, this.numericUpDown6, this.vScrollBar6, this.textBoxValue6);
            layoutSlotColumn(6, this.radioButton7, this.numericUpDown7, this.vScrollBar7, this.textBoxValue7);
            layoutSlotColumn(7, this.radioButton8, this.numericUpDown8, this.vScrollBar8, this.textBoxValue8);
            layoutSlotColumn(8, this.radioButton9, this.numericUpDown9, this.vScrollBar9, this.textBoxValue9);
            layoutSlotColumn(9, this.radioButton10, this.numericUpDown10, this.vScrollBar10, this.textBoxValue10);
            layoutSlotColumn(10, this.radioButton11, this.numericUpDown11, this.vScrollBar11, this.textBoxValue11);
            layoutSlotColumn(11, this.radioButton12, this.numericUpDown12, this.vScrollBar12, this.textBoxValue12);
            this.textBoxValue1.Click += new EventHandler(this.textBoxValue1_Click);
            this.textBoxValue1.KeyDown += new KeyEventHandler(this.textBoxValue1_KeyDown);
            this.textBoxValue1.Leave += new EventHandler(this.textBoxValue1_Leave);
            this.textBoxValue2.Click += new EventHandler(this.textBoxValue2_Click);
            this.textBoxValue2.KeyDown += new KeyEventHandler(this.textBoxValue2_KeyDown);
            this.textBoxValue2.Leave += new EventHandler(this.textBoxValue2_Leave);
            this.textBoxValue3.Click += new EventHandler(this.textBoxValue3_Click);
            this.textBoxValue3.KeyDown += new KeyEventHandler(this.textBoxValue3_KeyDown);
            this.textBoxValue3.Leave += new EventHandler(this.textBoxValue3_Leave);
            this.textBoxValue4.Click += new EventHandler(this.textBoxValue4_Click);
            this.textBoxValue4.KeyDown += new KeyEventHandler(this.textBoxValue4_KeyDown);
            this.textBoxValue4.Leave += new EventHandler(this.textBoxValue4_Leave);
            this.textBoxValue5.Click += new EventHandler(this.textBoxValue5_Click);
            this.textBoxValue5.KeyDown += new KeyEventHandler(this.textBoxValue5_KeyDown);
            this.textBoxValue5.Leave += new EventHandler(this.textBoxValue5_Leave);
            this.textBoxValue6.Click += new EventHandler(this.textBoxValue6_Click);
            this.textBoxValue6.KeyDown += new KeyEventHandler(this.textBoxValue6_KeyDown);
            this.textBoxValue6.Leave += new EventHandler(this.textBoxValue6_Leave);
            this.textBoxValue7.Click += new EventHandler(this.textBoxValue7_Click);
            this.textBoxValue7.KeyDown += new KeyEventHandler(this.textBoxValue7_KeyDown);
            this.textBoxValue7.Leave += new EventHandler(this.textBoxValue7_Leave);
            this.textBoxValue8.Click += new EventHandler(this.textBoxValue8_Click);
            this.textBoxValue8.KeyDown += new KeyEventHandler(this.textBoxValue8_KeyDown);
            this.textBoxValue8.Leave += new EventHandler(this.textBoxValue8_Leave);
            this.textBoxValue9.Click += new EventHandler(this.textBoxValue9_Click);
            this.textBoxValue9.KeyDown += new KeyEventHandler(this.textBoxValue9_KeyDown);
            this.textBoxValue9.Leave += new EventHandler(this.textBoxValue9_Leave);
            this.textBoxValue10.Click += new EventHandler(this.textBoxValue10_Click);
            this.textBoxValue10.KeyDown += new KeyEventHandler(this.textBoxValue10_KeyDown);
            this.textBoxValue10.Leave += new EventHandler(this.textBoxValue10_Leave);
            this.textBoxValue11.Click += new EventHandler(this.textBoxValue11_Click);
            this.textBoxValue11.KeyDown += new KeyEventHandler(this.textBoxValue11_KeyDown);
            this.textBoxValue11.Leave += new EventHandler(this.textBoxValue11_Leave);
            this.textBoxValue12.Click += new EventHandler(this.textBoxValue12_Click);
            this.textBoxValue12.KeyDown += new KeyEventHandler(this.textBoxValue12_KeyDown);
            this.textBoxValue12.Leave += new EventHandler(this.textBoxValue12_Leave);
            this.numericUpDown1.Click += new EventHandler(this.numericUpDown1_Click);
            this.numericUpDown1.KeyDown += new KeyEventHandler(this.numericUpDown1_KeyDown);
            this.numericUpDown2.Click += new EventHandler(this.numericUpDown2_Click);
            this.numericUpDown2.KeyDown += new KeyEventHandler(this.numericUpDown2_KeyDown);
            this.numericUpDown3.Click += new EventHandler(this.numericUpDown3_Click);
            this.numericUpDown3.KeyDown += new KeyEventHandler(this.numericUpDown3_KeyDown);
            this.numericUpDown4.Click += new EventHandler(this.numericUpDown4_Click);
            this.numericUpDown4.KeyDown += new KeyEventHandler(this.numericUpDown4_KeyDown);
            this.numericUpDown5.Click += new EventHandler(this.numericUpDown5_Click);
            this.numericUpDown5.KeyDown += new KeyEventHandler(this.numericUpDown5_KeyDown);
            this.numericUpDown6.Click += new EventHandler(this.numericUpDown6_Click);
            this.numericUpDown6.KeyDown += new KeyEventHandler(this.numericUpDown6_KeyDown);
            this.numericUpDown7.Click += new EventHandler(this.numericUpDown7_Click);
            this.numericUpDown7.KeyDown += new KeyEventHandler(this.numericUpDown7_KeyDown);
            this.numericUpDown8.Click += new EventHandler(this.numericUpDown8_Click);
            this.numericUpDown8.KeyDown += new KeyEventHandler(this.numericUpDown8_KeyDown);
            this.numericUpDown9.Click += new EventHandler(this.numericUpDown9_Click);
            this.numericUpDown9.KeyDown += new KeyEventHandler(this.numericUpDown9_KeyDown);
            this.numericUpDown10.Click += new EventHandler(this.numericUpDown10_Click);
            this.numericUpDown10.KeyDown += new KeyEventHandler(this.numericUpDown10_KeyDown);
            this.numericUpDown11.Click += new EventHandler(this.numericUpDown11_Click);
            this.numericUpDown11.KeyDown += new KeyEventHandler(this.numericUpDown11_KeyDown);
            this.numericUpDown12.Click += new EventHandler(this.numericUpDown12_Click);
            this.numericUpDown12.KeyDown += new KeyEventHandler(this.numericUpDown12_KeyDown);
            this.vScrollBar1.KeyDown += new KeyEventHandler(this.vScrollBar1_KeyDown);
            this.vScrollBar1.Scroll += new ScrollEventHandler(this.vScrollBar1_Scroll);
            this.vScrollBar2.KeyDown += new KeyEventHandler(this.vScrollBar2_KeyDown);
            this.vScrollBar2.Scroll += new ScrollEventHandler(this.vScrollBar2_Scroll);
            this.vScrollBar3.KeyDown += new KeyEventHandler(this.vScrollBar3_KeyDown);
            this.vScrollBar3.Scroll += new ScrollEventHandler(this.vScrollBar3_Scroll);
            this.vScrollBar4.KeyDown += new KeyEventHandler(this.vScrollBar4_KeyDown);
            this.vScrollBar4.Scroll += new ScrollEventHandler(this.vScrollBar4_Scroll);
            this.vScrollBar5.KeyDown += new KeyEventHandler(this.vScrollBar5_KeyDown);
            this.vScrollBar5.Scroll += new ScrollEventHandler(this.vScrollBar5_Scroll);
            this.vScrollBar6.KeyDown += new KeyEventHandler(this.vScrollBar6_KeyDown);
            this.vScrollBar6.Scroll += new ScrollEventHandler(this.vScrollBar6_Scroll);
            this.vScrollBar7.KeyDown += new KeyEventHandler(this.vScrollBar7_KeyDown);
            this.vScrollBar7.Scroll += new ScrollEventHandler(this.vScrollBar7_Scroll);
            this.vScrollBar8.KeyDown += new KeyEventHandler(this.vScrollBar8_KeyDown);
            this.vScrollBar8.Scroll += new ScrollEventHandler(this.vScrollBar8_Scroll);
            this.vScrollBar9.KeyDown += new KeyEventHandler(this.vScrollBar9_KeyDown);
            this.vScrollBar9.Scroll += new ScrollEventHandler(this.vScrollBar9_Scroll);
            this.vScrollBar10.KeyDown += new KeyEventHandler(this.vScrollBar10_KeyDown);
            this.vScrollBar10.Scroll += new ScrollEventHandler(this.vScrollBar10_Scroll);
            this.vScrollBar11.KeyDown += new KeyEventHandler(this.vScrollBar11_KeyDown);
            this.vScrollBar11.Scroll += new ScrollEventHandler(this.vScrollBar11_Scroll);
            this.vScrollBar12.KeyDown += new KeyEventHandler(this.vScrollBar12_KeyDown);
            this.vScrollBar12.Scroll += new ScrollEventHandler(this.vScrollBar12_Scroll);
            placeControl(this.groupBoxSettings, this.buttonPrevious, "< Previous", 50, 366, 90, 24);
            this.buttonPrevious.Click += new EventHandler(this.buttonPrevious_Click);
            placeControl(this.groupBoxSettings, this.buttonNext, "Next >", 680, 366, 90, 24);
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            placeControl(this.tabDMX512control, this.groupBoxRefreshRate, "Refresh rate", 8, 410, 220, 56);
            placeControl(this.groupBoxRefreshRate, this.textBoxRefreshRate, "", 12, 22, 50, 20);
            this.textBoxRefreshRate.KeyDown += new KeyEventHandler(this.textBoxRefreshRate_KeyDown);
            this.textBoxRefreshRate.KeyPress += new KeyPressEventHandler(this.textBoxFixedNr_KeyPress);
            this.textBoxRefreshRate.Leave += new EventHandler(this.textBoxRefreshRate_Leave);
            placeControl(this.groupBoxRefreshRate, this.label7, "Hz", 66, 25, 30, 20);
            placeControl(this.groupBoxRefreshRate, this.checkBoxAuto, "Auto", 110, 22, 80, 22);
            this.checkBoxAuto.CheckedChanged += new EventHandler(this.checkBoxAuto_CheckedChanged);
            placeControl(this.tabDMX512control, this.groupBoxNrOfSlots, "Number of slots", 236, 410, 150, 56);
            placeControl(this.groupBoxNrOfSlots, this.textBoxNrOfSlots, "", 12, 22, 60, 20);
            this.textBoxNrOfSlots.KeyDown += new KeyEventHandler(this.textBoxNrOfSlots_KeyDown);
            this.textBoxNrOfSlots.KeyPress += new KeyPressEventHandler(this.textBoxFixedNr_KeyPress);
            this.textBoxNrOfSlots.Leave += new EventHandler(this.textBoxNrOfSlots_Leave);
            placeControl(this.tabDMX512control, this.groupBoxSlotName, "Slot name", 394, 410, 394, 56);
            this.textBoxSlotName.ReadOnly = true;
            placeControl(this.groupBoxSlotName, this.textBoxSlotName, "", 12, 22, 370, 20);
            //
            // Overview: 32 rows of 16 slots
            //
            this.dataGridOverviewColumn1.HeaderText = "Slots";
            this.dataGridOverviewColumn1.Width = 70;
            this.dataGridOverview.Columns.Add(this.dataGridOverviewColumn1);
            DataGridViewTextBoxColumn[] overviewColumns = {
                this.dataGridOverviewColumn2, this.dataGridOverviewColumn3, this.dataGridOverviewColumn4,
                this.dataGridOverviewColumn5, this.dataGridOverviewColumn6, this.dataGridOverviewColumn7,
                this.dataGridOverviewColumn8, this.dataGridOverviewColumn9, this.dataGridOverviewColumn10,
                this.dataGridOverviewColumn11, this.dataGridOverviewColumn12, this.dataGridOverviewColumn13,
                this.dataGridOverviewColumn14, this.dataGridOverviewColumn15, this.dataGridOverviewColumn16,
                this.dataGridOverviewColumn17 };
            for (int i = 0; i < overviewColumns.Length; i++) {
                overviewColumns[i].HeaderText = "+" + i.ToString();
                overviewColumns[i].Width = 42;
                this.dataGridOverview.Columns.Add(overviewColumns[i]);
            }
            layoutGrid(this.tabOverview, this.dataGridOverview);
            this.dataGridOverview.ReadOnly = true;
            //
            // Slot names
            //
            this.ColumnSlot.HeaderText = "Slot";
            this.ColumnSlot.ReadOnly = true;
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Width = 400;
            this.dataGridSlotNames.Columns.AddRange(new DataGridViewColumn[] { this.ColumnSlot, this.ColumnName });
            layoutGrid(this.tabSlotNames, this.dataGridSlotNames);
            this.dataGridSlotNames.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridSlotNames_CellEndEdit);
            //
            // Text packet
            //
            placeControl(this.tabTextPacket, this.groupBoxText, "Text packet", 8, 8, 780, 140);
            placeControl(this.groupBoxText, this.label15, "Text to send (Return sends it):", 12, 22, 400, 18);
            this.textBoxDmxTextMsg.MaxLength = 255;
            placeControl(this.groupBoxText, this.textBoxDmxTextMsg, "", 12, 42, 756, 20);
            this.textBoxDmxTextMsg.KeyDown += new KeyEventHandler(this.textBoxDmxTextMsg_KeyDown);
            placeControl(this.groupBoxText, this.label16, "Last text packet received:", 12, 78, 400, 18);
            this.textBoxLastDmxTextMsg.ReadOnly = true;
            placeControl(this.groupBoxText, this.textBoxLastDmxTextMsg, "", 12, 98, 756, 20);
            //
            // Demo mode
            //
            placeControl(this.tabDemoMode, this.groupBoxDemoMode, "Colour demo", 8, 8, 780, 330);
            placeControl(this.groupBoxDemoMode, this.groupBox1, "Mode", 12, 20, 240, 150);
            placeControl(this.groupBox1, this.radioButtonDemo1, "1: all slots ramp up and down", 10, 20, 225, 22);
            placeControl(this.groupBox1, this.radioButtonDemo2, "2: slots ramp one after another", 10, 44, 225, 22);
            placeControl(this.groupBox1, this.radioButtonDemo3, "3: red, green, blue jump t1..t3", 10, 68, 225, 22);
            placeControl(this.groupBox1, this.radioButtonDemo4, "4: all fade from step to step", 10, 92, 225, 22);
            placeControl(this.groupBox1, this.radioButtonDemo5, "5: all jump through t1..t4", 10, 116, 225, 22);
            this.radioButtonDemo1.Checked = true;
            placeControl(this.groupBoxDemoMode, this.groupBoxChannelSelection, "Slots", 260, 20, 170, 150);
            placeControl(this.groupBoxChannelSelection, this.label11, "Red", 10, 26, 50, 20);
            placeControl(this.groupBoxChannelSelection, this.label12, "Green", 10, 56, 50, 20);
            placeControl(this.groupBoxChannelSelection, this.label13, "Blue", 10, 86, 50, 20);
            placeControl(this.groupBoxChannelSelection, this.label14, "White", 10, 116, 50, 20);
            layoutSlotPicker(this.groupBoxChannelSelection, this.numericUpDown13, 70, 24, 1);
            layoutSlotPicker(this.groupBoxChannelSelection, this.numericUpDown14, 70, 54, 2);
            layoutSlotPicker(this.groupBoxChannelSelection, this.numericUpDown15, 70, 84, 3);
            layoutSlotPicker(this.groupBoxChannelSelection, this.numericUpDown16, 70, 114, 4);
            placeControl(this.groupBoxDemoMode, this.groupBoxChannelValues, "Step values", 438, 20, 330, 150);
            placeControl(this.groupBoxChannelValues, this.label20, "t1", 76, 16, 40, 18);
            placeControl(this.groupBoxChannelValues, this.label21, "t2", 136, 16, 40, 18);
            placeControl(this.groupBoxChannelValues, this.label22, "t3", 196, 16, 40, 18);
            placeControl(this.groupBoxChannelValues, this.label25, "t4", 256, 16, 40, 18);
            placeControl(this.groupBoxChannelValues, this.label17, "Red", 10, 40, 56, 18);
            placeControl(this.groupBoxChannelValues, this.label18, "Green", 10, 66, 56, 18);
            placeControl(this.groupBoxChannelValues, this.label19, "Blue", 10, 92, 56, 18);
            placeControl(this.groupBoxChannelValues, this.label24, "White", 10, 118, 56, 18);
            layoutStepValue(this.textBoxRt1, "255", 0, 0);
            layoutStepValue(this.textBoxGt1, "0", 1, 0);
            layoutStepValue(this.textBoxBt1, "0", 2, 0);
            layoutStepValue(this.textBoxWt1, "0", 3, 0);
            layoutStepValue(this.textBoxRt2, "0", 0, 1);
            layoutStepValue(this.textBoxGt2, "255", 1, 1);
            layoutStepValue(this.textBoxBt2, "0", 2, 1);
            layoutStepValue(this.textBoxWt2, "0", 3, 1);
            layoutStepValue(this.textBoxRt3, "0", 0, 2);
            layoutStepValue(this.textBoxGt3, "0", 1, 2);
            layoutStepValue(this.textBoxBt3, "255", 2, 2);
            layoutStepValue(this.textBoxWt3, "0", 3, 2);
            layoutStepValue(this.textBoxRt4, "255", 0, 3);
            layoutStepValue(this.textBoxGt4, "255", 1, 3);
            layoutStepValue(this.textBoxBt4, "255", 2, 3);
            layoutStepValue(this.textBoxWt4, "255", 3, 3);
            this.textBoxRt1.KeyDown += new KeyEventHandler(this.textBoxRt1_KeyDown);
            this.textBoxRt1.Leave += new EventHandler(this.textBoxRt1_Leave);
            this.textBoxRt2.KeyDown += new KeyEventHandler(this.textBoxRt2_KeyDown);
            this.textBoxRt2.Leave += new EventHandler(this.textBoxRt2_Leave);
            this.textBoxRt3.KeyDown += new KeyEventHandler(this.textBoxRt3_KeyDown);
            this.textBoxRt3.Leave += new EventHandler(this.textBoxRt3_Leave);
            this.textBoxRt4.KeyDown += new KeyEventHandler(this.textBoxRt4_KeyDown);
            this.textBoxRt4.Leave += new EventHandler(this.textBoxRt4_Leave);
            this.textBoxGt1.KeyDown += new KeyEventHandler(this.textBoxGt1_KeyDown);
            this.textBoxGt1.Leave += new EventHandler(this.textBoxGt1_Leave);
            this.textBoxGt2.KeyDown += new KeyEventHandler(this.textBoxGt2_KeyDown);
            this.textBoxGt2.Leave += new EventHandler(this.textBoxGt2_Leave);
            this.textBoxGt3.KeyDown += new KeyEventHandler(this.textBoxGt3_KeyDown);
            this.textBoxGt3.Leave += new EventHandler(this.textBoxGt3_Leave);
            this.textBoxGt4.KeyDown += new KeyEventHandler(this.textBoxGt4_KeyDown);
            this.textBoxGt4.Leave += new EventHandler(this.textBoxGt4_Leave);
            this.textBoxBt1.KeyDown += new KeyEventHandler(this.textBoxBt1_KeyDown);
            this.textBoxBt1.Leave += new EventHandler(this.textBoxBt1_Leave);
            this.textBoxBt2.KeyDown += new KeyEventHandler(this.textBoxBt2_KeyDown);
            this.textBoxBt2.Leave += new EventHandler(this.textBoxBt2_Leave);
            this.textBoxBt3.KeyDown += new KeyEventHandler(this.textBoxBt3_KeyDown);
            this.textBoxBt3.Leave += new EventHandler(this.textBoxBt3_Leave);
            this.textBoxBt4.KeyDown += new KeyEventHandler(this.textBoxBt4_KeyDown);
            this.textBoxBt4.Leave += new EventHandler(this.textBoxBt4_Leave);
            this.textBoxWt1.Leave += new EventHandler(this.textBoxWt1_Leave);
            this.textBoxWt2.Leave += new EventHandler(this.textBoxWt2_Leave);
            this.textBoxWt3.Leave += new EventHandler(this.textBoxWt3_Leave);
            this.textBoxWt4.Leave += new EventHandler(this.textBoxWt4_Leave);
            placeControl(this.groupBoxDemoMode, this.groupBoxValueIncrement, "Increment", 12, 178, 240, 52);
            placeControl(this.groupBoxValueIncrement, this.radioButtonIncrement1, "1", 10, 20, 40, 22);
            placeControl(this.groupBoxValueIncrement, this.radioButtonIncrement5, "5", 54, 20, 40, 22);
            placeControl(this.groupBoxValueIncrement, this.radioButtonIncrement10, "10", 98, 20, 44, 22);
            placeControl(this.groupBoxValueIncrement, this.radioButtonIncrement25, "25", 144, 20, 44, 22);
            placeControl(this.groupBoxValueIncrement, this.radioButtonIncrement50, "50", 190, 20, 44, 22);
            this.radioButtonIncrement5.Checked = true;
            placeControl(this.groupBoxDemoMode, this.label23, "Step time, 20 to 1000 ms:", 260, 182, 170, 18);
            this.trackBar1.Minimum = 20;
            this.trackBar1.Maximum = 1000;
            this.trackBar1.SmallChange = 10;
            this.trackBar1.LargeChange = 100;
            this.trackBar1.TickFrequency = 100;
            this.trackBar1.Value = 100;
            placeControl(this.groupBoxDemoMode, this.trackBar1, "", 260, 202, 330, 45);
            this.pictureBoxDemoColor.BackColor = Color.Black;
            this.pictureBoxDemoColor.BorderStyle = BorderStyle.FixedSingle;
            placeControl(this.groupBoxDemoMode, this.pictureBoxDemoColor, "", 608, 178, 160, 140);
            placeControl(this.groupBoxDemoMode, this.buttonDemoStart, "Start", 12, 250, 90, 26);
            this.buttonDemoStart.Enabled = false;
            this.buttonDemoStart.Click += new EventHandler(this.buttonDemoStart_Click);
            placeControl(this.groupBoxDemoMode, this.buttonDemoStop, "Stop", 110, 250, 90, 26);
            this.buttonDemoStop.Enabled = false;
            this.buttonDemoStop.Click += new EventHandler(this.buttonDemoStop_Click);
            placeControl(this.groupBoxDemoMode, this.label8, "Running:", 12, 292, 60, 18);
            this.textBoxDemoMode.ReadOnly = true;
            placeControl(this.groupBoxDemoMode, this.textBoxDemoMode, "", 76, 290, 350, 20);
            //
            // RDM
            //
            placeControl(this.tabRDM, this.groupBoxRDM, "RDM devices", 8, 8, 780, 470);
            placeControl(this.groupBoxRDM, this.buttonDiscover, "Discover", 12, 22, 90, 26);
            this.buttonDiscover.Click += new EventHandler(this.buttonDiscover_Click);
            placeControl(this.groupBoxRDM, this.checkBoxRetries, "Retries", 112, 24, 80, 22);
            placeControl(this.groupBoxRDM, this.buttonClear, "Clear", 200, 22, 90, 26);
            this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
            placeControl(this.groupBoxRDM, this.label9, "Devices:", 600, 28, 60, 18);
            this.textBoxDeviceCount.ReadOnly = true;
            placeControl(this.groupBoxRDM, this.textBoxDeviceCount, "0", 664, 24, 100, 20);
            this.UID.HeaderText = "UID";
            this.UID.ReadOnly = true;
            this.UID.Width = 120;
            this.DeviceAddress.HeaderText = "Start address";
            this.DeviceFootprint.HeaderText = "Footprint";
            this.DeviceFootprint.ReadOnly = true;
            this.DeviceSWid.HeaderText = "Software id";
            this.DeviceSWid.ReadOnly = true;
            this.DeviceSWlabel.HeaderText = "Software label";
            this.DeviceSWlabel.ReadOnly = true;
            this.DeviceSWlabel.Width = 200;
            this.FoundFlag.HeaderText = "Found";
            this.FoundFlag.ReadOnly = true;
            this.dataGridViewRDM.Columns.AddRange(new DataGridViewColumn[] {
                this.UID, this.DeviceAddress, this.DeviceFootprint, this.DeviceSWid, this.DeviceSWlabel, this.FoundFlag });
            layoutGrid(this.groupBoxRDM, this.dataGridViewRDM);
            this.dataGridViewRDM.Dock = DockStyle.None;
            this.dataGridViewRDM.SetBounds(12, 56, 756, 360);
            this.dataGridViewRDM.CellClick += new DataGridViewCellEventHandler(this.dataGridViewRDM_CellClick);
            this.dataGridViewRDM.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewRDM_CellEndEdit);
            placeControl(this.groupBoxRDM, this.buttonIdentify, "Identify", 12, 428, 90, 26);
            this.buttonIdentify.Enabled = false;
            this.buttonIdentify.Click += new EventHandler(this.buttonIdentify_Click);
            placeControl(this.groupBoxRDM, this.buttonHide, "Hide", 110, 428, 90, 26);
            this.buttonHide.Enabled = false;
            this.buttonHide.Click += new EventHandler(this.buttonHide_Click);
            placeControl(this.groupBoxRDM, this.buttonHideAll, "Hide all", 208, 428, 90, 26);
            this.buttonHideAll.Enabled = false;
            this.buttonHideAll.Click += new EventHandler(this.buttonHideAll_Click);
            //
            // Monitoring
            //
            placeControl(this.tabMonitoring, this.buttonStartMonitoring, "Start", 8, 8, 90, 26);
            this.buttonStartMonitoring.Enabled = false;
            this.buttonStartMonitoring.Click += new EventHandler(this.buttonStartMonitoring_Click);
            placeControl(this.tabMonitoring, this.buttonStopMonitoring, "Stop", 106, 8, 90, 26);
            this.buttonStopMonitoring.Enabled = false;
            this.buttonStopMonitoring.Click += new EventHandler(this.buttonStopMonitoring_Click);
            placeControl(this.tabMonitoring, this.buttonClearMonitoring, "Clear", 204, 8, 90, 26);
            this.buttonClearMonitoring.Enabled = false;
            this.buttonClearMonitoring.Click += new EventHandler(this.buttonClearMonitoring_Click);
            placeControl(this.tabMonitoring, this.label10, "Frames:", 600, 14, 60, 18);
            this.textBoxMsgCounter.ReadOnly = true;
            placeControl(this.tabMonitoring, this.textBoxMsgCounter, "0", 664, 10, 100, 20);
            layoutTextArea(this.tabMonitoring, this.textBoxMonitoring, 42, 438);
            this.textBoxMonitoring.WordWrap = false;
            this.textBoxMonitoring.ScrollBars = ScrollBars.Both;
            //
            // Console
            //
            layoutTextArea(this.tabConsole, this.textBoxControl, 8, 440);
            placeControl(this.tabConsole, this.textBoxCommand, "", 8, 456, 680, 20);
            this.textBoxCommand.KeyDown += new KeyEventHandler(this.textBoxCommand_KeyDown);
            placeControl(this.tabConsole, this.buttonHelp, "Help", 698, 454, 90, 24);
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            //
            // FormMain
            //
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.ClientSize = new Size(800, 580);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.StripStatusBar);
            this.MainMenuStrip = this.menuStrip1;
            this.Text = "DMX512control";
            this.FormClosed += new FormClosedEventHandler(this.FormMain_FormClosed);
            this.Leave += new EventHandler(this.FormMain_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Sets the text, then the bounds relative to the parent's client area, then adds the
        /// control to the parent. An empty text is passed for controls that show no caption, such
        /// as pictures, grids and scroll bars.
        /// </summary>
        private static void placeControl(Control parent, Control control, string text, int x, int y, int width, int height)
        {
            control.Text = text;
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
        }

        /// <summary>
        /// One column of the DMX512 control tab. The scroll bar runs upside down, Value 255 minus
        /// the level, so its Maximum leaves room for LargeChange and Value reaches 0 and 255.
        /// </summary>
        private void layoutSlotColumn(int column, RadioButton radio, NumericUpDown picker, VScrollBar bar, TextBox value)
        {
            // Columns are 60 pixels apart from x = 50. Column 0 sits at 50 and column 11 at 710,
            // whose picker ends at 762, inside the 780-wide group box.
            int x = 50 + column * 60;
            placeControl(this.groupBoxSettings, radio, "", x + 18, 18, 16, 16);
            // Column n starts on slot n + 1, so the twelve columns first show slots 1 to 12.
            layoutSlotPicker(this.groupBoxSettings, picker, x, 40, column + 1);
            bar.Minimum = 0;
            bar.SmallChange = 1;
            bar.LargeChange = 16;
            // A scroll bar's Value can only reach Maximum minus LargeChange plus 1 by the user.
            // With LargeChange 16, Maximum is 270 and the top reachable Value is 255.
            bar.Maximum = 255 + bar.LargeChange - 1;
            // Value 255 means level 0, matching the "0" text placed in the value box. A level of
            // 200 would be Value 55.
            bar.Value = 255;
            placeControl(this.groupBoxSettings, bar, "", x + 16, 66, 20, 260);
            placeControl(this.groupBoxSettings, value, "0", x + 6, 332, 40, 20);
            // Added on top of the Click, KeyDown and Leave handlers that InitializeComponent
            // attaches to the same box.
            value.KeyPress += new KeyPressEventHandler(this.textBoxFixedNr_KeyPress);
        }

        /// <summary>
        /// Each picker selects one of the 512 DMX slots and starts on the given slot.
        /// </summary>
        private static void layoutSlotPicker(Control parent, NumericUpDown picker, int x, int y, int slot)
        {
            // Minimum and Maximum are set before Value, because NumericUpDown throws
            // ArgumentOutOfRangeException for a Value outside its current range, which starts at
            // 0..100.
            picker.Minimum = 1;
            picker.Maximum = 512;
            picker.Value = slot;
            // Passing the slot as text keeps the shown text equal to the Value just set.
            placeControl(parent, picker, slot.ToString(), x, y, 52, 20);
        }

        private void layoutStepValue(TextBox box, string value, int row, int step)
        {
            // Steps are columns 60 pixels apart from x = 70, and colours are rows 26 apart from y
            // = 38. For example, blue (row 2) at t3 (step 2) lands at (190, 90), under the t3
            // label and beside the Blue label.
            placeControl(this.groupBoxChannelValues, box, value, 70 + step * 60, 38 + row * 26, 45, 20);
            // Only rows 0 to 2, red, green and blue, get the textBoxFixedNr_KeyPress handler. Row
            // 3, white, does not.
            if (row < 3) {
                box.KeyPress += new KeyPressEventHandler(this.textBoxFixedNr_KeyPress);
            }
        }

        /// <summary>
        /// The grids list fixed rows that the code adds itself, so no blank new row is offered.
        /// </summary>
        private static void layoutGrid(Control parent, DataGridView grid)
        {
            grid.AllowUserToAddRows = false;
            // Rows cannot be deleted by the user either; the code alone decides what the grid
            // holds.
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            // Every grid fills its parent. The RDM grid undoes this right after the call and sets
            // its own bounds, so it sits below the RDM buttons.
            grid.Dock = DockStyle.Fill;
            parent.Controls.Add(grid);
        }

        private static void layoutTextArea(Control parent, TextBox box, int y, int height)
        {
            // The box is read-only to the user, so text reaches it only from code. The Monitoring
            // tab then switches WordWrap off and shows both scroll bars.
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Vertical;
            // A monospaced font keeps columns of numbers lined up from one line to the next.
            box.Font = new Font(FontFamily.GenericMonospace, 9F);
            // The area always starts at x = 8 and is 780 wide; only its top and height change
            // between tabs.
            placeControl(parent, box, "", 8, y, 780, height);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only for an explicit Dispose call. Only then are managed
            // components such as the timer released here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always runs, whatever the value of disposing, so the form's own resources are freed
            // in both paths.
            base.Dispose(disposing);
        }
    }
}
