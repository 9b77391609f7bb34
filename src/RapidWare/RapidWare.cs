using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;
using RapidWare.Classes;
using RapidWare.Properties;

namespace RapidWare
{
    public class RapidWare : Form
    {
        #region Controls

        private System.ComponentModel.IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private CustomDataGridView downloadGrid;
        private Button applySettingsButton;
        private Label lblDirectDownloadsWarning;
        private GroupBox groupBox1;
        private TextBox txtPassword;
        private TextBox txtUsername;
        private Label label1;
        private Label label2;
        private Label label4;
        private TextBox txtAddLinks;
        private Button addLinksButton;
        private PictureBox pictureBox1;
        private Label label5;
        private GroupBox groupBox2;
        private TextBox txtDownloadFolder;
        private Label label6;
        private Label label7;
        private Button browseDownloadFolderButton;
        private NumericUpDown simultaniousSelector;
        private Button clearFinishedButton;
        private Label label9;
        private Button startDownloadButton;
        private Label lblStatusDone;
        private Button importLinksButton;
        private Button cancelSettingsButton;
        private NotifyIcon notifyIconRapidWare;
        private GroupBox groupBox3;
        private CheckBox chkConfirmClose;
        private CheckBox chkMinimizeToTray;
        private Label lblRemainingTraffic;
        private CheckBox chkResumeDownloads;
        private CheckBox chkSaveLinksOnExit;
        private TabPage tabPage4;
        private Label label10;
        private TextBox txtExportLinks;
        private Button exportToFileButton;
        private Button exportToWebButton;
        private Label label12;
        private TextBox txtExportNotes;
        private Label label13;
        private TextBox txtExportPassword;
        private Label label14;
        private TextBox txtExportName;
        private Label label11;
        private CheckBox chkRememberAccountDetails;
        private TabPage tabPage5;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private LinkLabel linklblHomepage;
        private LinkLabel linklblReportBug;
        private Button donateButton;
        private CheckBox chkAddLinksOnImport;
        private CheckBox chkStartDownloadsOnStartup;
        private CheckBox chkCheckForUpdates;
        private LinkLabel lnklblCheckForUpdates;
        private Label lblVersion;
        private CheckBox chkAutoRetryFailed;
        private Button clearAllButton;
        private CheckBox chkPlaySoundWhenFinished;
        private Button OpenDownloadFolderButton;
        private Button pauzeDownloadsButton;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private GroupBox groupBox6;
        private PictureBox pictureBox6;
        private Label label20;
        private PictureBox pictureBox5;
        private Label label16;
        private Button btnBuyAccount;
        private Button btnChatSay;
        private TextBox txtChatSay;
        private Label label21;
        private Button btnChatConnect;
        private Label label23;
        private TextBox txtChatname;
        private Label label24;
        private CheckBox chkAutostartAtTime;
        private NumericUpDown numAutoStartHours;
        private NumericUpDown numAutoStartMinutes;
        private Button PasteHtmlButton;
        private TabPage tabPage9;
        private GroupBox groupBox7;
        private PictureBox pictureBox8;
        private Label label35;
        private GroupBox groupBox8;
        private CheckBox chkEnableWebUI;
        private NumericUpDown numPortWebUI;
        private Button btnUpdateWebUiSettings;
        private TextBox txtPasswordWebUI;
        private Label label42;
        private Label label43;
        private PictureBox pictureBox7;
        private Label label26;
        private NumericUpDown numericUpDown1;
        private Label label27;
        private CheckBox checkBox1;
        private NumericUpDown numericUpDown2;
        private Label label28;
        private Label label29;
        private Label label30;
        private Label label31;
        private Button button1;
        private Button button2;
        private TextBox textBox1;
        private Label label32;
        private Label label33;
        private Label label34;
        private Button button3;
        private Button btnTestWebUI;
        private Button btnWhatsMyIP;
        private Button btnSearchLinks;
        private TextBox txtSearch;
        private Label label36;
        private Button btnCheckLinks;
        private Button importLinksFromWebButton;
        private Button btnShutdownComputerWhenFinished;
        private Button btnLivePlayer;
		private RichTextBox txtChatChannel;
		private Button btnChatClear;
		private PictureBox picHappyHours;
		private Button btnClearAddLinks;
		private PictureBox pictureBox2;
		private LinkLabel lnkBuyAccount;
		private Button btnVisitHomepage;

		#endregion Controls

		#region Variables

        private DataTable downloadTable = new DataTable();
        private ChatManager chatManager;
        private DownloadManager downloadManager;
        private CookieManager cookieManager = new CookieManager();
        private UpdateManager updateManager = new UpdateManager();
        private Dictionary<int, Download> downloadDictionary;
        private SupportFileManager supportFileManager;
        private WebManager webManager;
        private bool minimizeToTray;
        private bool confirmClose;
        private bool checkforupdates;
        private bool autostartdownloadsonstartup;
        private bool addlinksonimport;
        private string chatname = "";
        private bool autostartattime;
        private int autostarttimehours;
        private int autostarttimeminutes;
        public bool shutdowncomputerwhendone;
		private System.Windows.Forms.Timer autostarttimer;
		private const int autostarttimer_interval = 55000;
		private SplashScreen splashscreen;
		private bool btnChatConnectState = false;
		private string chatChannelText = "";
		private bool txtChatChannelSelectionChanged = false;

        #endregion Variables

        #region Delegates

        private delegate void AddLineToChatChannelCallback(string message);
        private delegate void RefreshDownloadTableCallback(string filename, int progress);
        private delegate void SetInputListFromAddBridgeCallback(string inputlist);
        private delegate void SetInputListFromWebCallback(string inputlist);
        private delegate void ShowStatusMessageBoxCallback();

        #endregion Delegates

        #region Constructor

        public RapidWare()
        {
            //initialize stuff
            InitializeComponent();
            InitializeDownloadGridComponent();
            InitializeTooltips();

			//start showing the splash screen
			Thread splashThread = new Thread(new ThreadStart(DoSplash));
			// The splash runs its own message loop on a separate thread while the slow
			// initialisation below blocks this one.
			splashThread.Start();

			//actual initializations
            InitializeDownloadManager();
            InitializeDownloadTable();
            InitializeSettings();
            // The update check runs synchronously and can show a message box while the splash is
            // still up.
            if (checkforupdates) ShowUpdateMessageBox(false);
            InitializeAutoStartTimer();
            InitializeChatManager();
            InitializeCookieManager();
            InitializeSettingsPane(); 
            // Filling the grid here builds downloadDictionary. The pause, clear and delete
            // handlers index into it, so it must exist before any of them can run.
            RefreshDownloadTable(null, 0);
            // Auto-start happens before the support file manager exists. RefreshDownloadTable
            // tolerates that through its null check.
            if (autostartdownloadsonstartup) downloadManager.startDownloads();
            InitializeSupportFileManager();
            InitializeWebmanager();
            // The splash is closed before the status message box, so that box is not hidden behind
            // it.
            CloseSplash(splashThread);
            ShowStatusMessageBox();
			SetHappyHoursImage();
        }

        #endregion Constructor

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeTooltips()
        {
            ToolTip toolTip = new ToolTip();
            toolTip.AutomaticDelay = 300;
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 300;
            toolTip.ReshowDelay = 300;
            toolTip.ShowAlways = true;
            toolTip.UseAnimation = true;
            toolTip.UseFading = true;
            toolTip.SetToolTip(startDownloadButton, "Start / Retry");
            toolTip.SetToolTip(pauzeDownloadsButton, "Pause");
            toolTip.SetToolTip(OpenDownloadFolderButton, "Open download folder");
            toolTip.SetToolTip(btnBuyAccount, "Buy account");
            toolTip.SetToolTip(btnChatSay, "Say");
            toolTip.SetToolTip(btnChatClear, "Clear chatbox");
            toolTip.SetToolTip(btnChatConnect, "Connect / Disconnect");
            toolTip.SetToolTip(donateButton, "Donate");
            toolTip.SetToolTip(btnShutdownComputerWhenFinished, "Shutdown computer when done");
            toolTip.SetToolTip(addLinksButton, "Add links to download list");
            toolTip.SetToolTip(btnCheckLinks, "Check links");
            toolTip.SetToolTip(PasteHtmlButton, "Paste HTML");
            toolTip.SetToolTip(importLinksButton, "Import links from file");
            toolTip.SetToolTip(importLinksFromWebButton, "Import links from webpage");
            toolTip.SetToolTip(clearAllButton, "Remove all downloads");
            toolTip.SetToolTip(clearFinishedButton, "Remove finished downloads");
            toolTip.SetToolTip(exportToFileButton, "Export to file");
            toolTip.SetToolTip(exportToWebButton, "Export to web");
            toolTip.SetToolTip(btnLivePlayer, "Stream live");
            toolTip.SetToolTip(picHappyHours, "Happy Hours! (2AM-10AM CET)\r\nOnly 10% of your traffic is counted!");
            toolTip.SetToolTip(btnClearAddLinks, "Clear");
            toolTip.SetToolTip(btnSearchLinks, "Search online");
            toolTip.SetToolTip(btnVisitHomepage, "Visit homepage");
        }

        private void InitializeDownloadGridComponent()
        {
            this.downloadGrid = new CustomDataGridView(this);
            ((System.ComponentModel.ISupportInitialize)(this.downloadGrid)).BeginInit();
            this.tabPage1.Controls.Add(this.downloadGrid);
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            this.downloadGrid.AllowUserToAddRows = false;
            this.downloadGrid.AllowUserToDeleteRows = false;
            this.downloadGrid.AllowUserToResizeRows = false;
            this.downloadGrid.BackgroundColor = System.Drawing.Color.White;
            this.downloadGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.downloadGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.downloadGrid.DefaultCellStyle = cellStyle;
            this.downloadGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.downloadGrid.Location = new System.Drawing.Point(3, 3);
            this.downloadGrid.Name = "downloadGrid";
            this.downloadGrid.ReadOnly = true;
            this.downloadGrid.RowHeadersVisible = false;
            this.downloadGrid.Size = new System.Drawing.Size(389, 254);
            this.downloadGrid.TabIndex = 0;
            this.downloadGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.downloadGrid_CellContentClick);
            ((System.ComponentModel.ISupportInitialize)(this.downloadGrid)).EndInit();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RapidWare));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnVisitHomepage = new System.Windows.Forms.Button();
            this.picHappyHours = new System.Windows.Forms.PictureBox();
            this.btnShutdownComputerWhenFinished = new System.Windows.Forms.Button();
            this.pauzeDownloadsButton = new System.Windows.Forms.Button();
            this.OpenDownloadFolderButton = new System.Windows.Forms.Button();
            this.clearAllButton = new System.Windows.Forms.Button();
            this.lblStatusDone = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.startDownloadButton = new System.Windows.Forms.Button();
            this.clearFinishedButton = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnClearAddLinks = new System.Windows.Forms.Button();
            this.btnLivePlayer = new System.Windows.Forms.Button();
            this.importLinksFromWebButton = new System.Windows.Forms.Button();
            this.btnCheckLinks = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAddLinks = new System.Windows.Forms.TextBox();
            this.PasteHtmlButton = new System.Windows.Forms.Button();
            this.importLinksButton = new System.Windows.Forms.Button();
            this.addLinksButton = new System.Windows.Forms.Button();
            this.btnSearchLinks = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.txtExportPassword = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtExportName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtExportNotes = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtExportLinks = new System.Windows.Forms.TextBox();
            this.exportToFileButton = new System.Windows.Forms.Button();
            this.exportToWebButton = new System.Windows.Forms.Button();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.btnChatClear = new System.Windows.Forms.Button();
            this.txtChatChannel = new System.Windows.Forms.RichTextBox();
            this.txtChatSay = new System.Windows.Forms.TextBox();
            this.btnChatConnect = new System.Windows.Forms.Button();
            this.btnChatSay = new System.Windows.Forms.Button();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnWhatsMyIP = new System.Windows.Forms.Button();
            this.btnTestWebUI = new System.Windows.Forms.Button();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.label35 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.chkEnableWebUI = new System.Windows.Forms.CheckBox();
            this.numPortWebUI = new System.Windows.Forms.NumericUpDown();
            this.btnUpdateWebUiSettings = new System.Windows.Forms.Button();
            this.txtPasswordWebUI = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.numAutoStartMinutes = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.txtChatname = new System.Windows.Forms.TextBox();
            this.numAutoStartHours = new System.Windows.Forms.NumericUpDown();
            this.chkAddLinksOnImport = new System.Windows.Forms.CheckBox();
            this.chkCheckForUpdates = new System.Windows.Forms.CheckBox();
            this.chkSaveLinksOnExit = new System.Windows.Forms.CheckBox();
            this.chkConfirmClose = new System.Windows.Forms.CheckBox();
            this.chkMinimizeToTray = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.chkAutostartAtTime = new System.Windows.Forms.CheckBox();
            this.cancelSettingsButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkResumeDownloads = new System.Windows.Forms.CheckBox();
            this.chkPlaySoundWhenFinished = new System.Windows.Forms.CheckBox();
            this.chkStartDownloadsOnStartup = new System.Windows.Forms.CheckBox();
            this.chkAutoRetryFailed = new System.Windows.Forms.CheckBox();
            this.simultaniousSelector = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.browseDownloadFolderButton = new System.Windows.Forms.Button();
            this.txtDownloadFolder = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lnkBuyAccount = new System.Windows.Forms.LinkLabel();
            this.chkRememberAccountDetails = new System.Windows.Forms.CheckBox();
            this.lblRemainingTraffic = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblDirectDownloadsWarning = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.applySettingsButton = new System.Windows.Forms.Button();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.btnBuyAccount = new System.Windows.Forms.Button();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lnklblCheckForUpdates = new System.Windows.Forms.LinkLabel();
            this.linklblReportBug = new System.Windows.Forms.LinkLabel();
            this.linklblHomepage = new System.Windows.Forms.LinkLabel();
            this.donateButton = new System.Windows.Forms.Button();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.notifyIconRapidWare = new System.Windows.Forms.NotifyIcon(this.components);
            this.label16 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label27 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHappyHours)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPortWebUI)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoStartMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoStartHours)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.simultaniousSelector)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage8.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage9);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.HotTrack = true;
            this.tabControl1.Location = new System.Drawing.Point(-3, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(4, 3);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(403, 320);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.btnVisitHomepage);
            this.tabPage1.Controls.Add(this.picHappyHours);
            this.tabPage1.Controls.Add(this.btnShutdownComputerWhenFinished);
            this.tabPage1.Controls.Add(this.pauzeDownloadsButton);
            this.tabPage1.Controls.Add(this.OpenDownloadFolderButton);
            this.tabPage1.Controls.Add(this.clearAllButton);
            this.tabPage1.Controls.Add(this.lblStatusDone);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.startDownloadButton);
            this.tabPage1.Controls.Add(this.clearFinishedButton);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(395, 294);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Downloads";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnVisitHomepage
            // 
            this.btnVisitHomepage.Image = Resources.home;
            this.btnVisitHomepage.Location = new System.Drawing.Point(120, 264);
            this.btnVisitHomepage.Name = "btnVisitHomepage";
            this.btnVisitHomepage.Size = new System.Drawing.Size(32, 23);
            this.btnVisitHomepage.TabIndex = 20;
            this.btnVisitHomepage.UseVisualStyleBackColor = true;
            this.btnVisitHomepage.Click += new System.EventHandler(this.btnVisitHomepage_Click);
            // 
            // picHappyHours
            // 
            this.picHappyHours.Image = Resources.clock;
            this.picHappyHours.Location = new System.Drawing.Point(153, 267);
            this.picHappyHours.Name = "picHappyHours";
            this.picHappyHours.Size = new System.Drawing.Size(16, 16);
            this.picHappyHours.TabIndex = 19;
            this.picHappyHours.TabStop = false;
            // 
            // btnShutdownComputerWhenFinished
            // 
            this.btnShutdownComputerWhenFinished.Image = Resources.shutdown_disabled;
            this.btnShutdownComputerWhenFinished.Location = new System.Drawing.Point(357, 264);
            this.btnShutdownComputerWhenFinished.Name = "btnShutdownComputerWhenFinished";
            this.btnShutdownComputerWhenFinished.Size = new System.Drawing.Size(32, 23);
            this.btnShutdownComputerWhenFinished.TabIndex = 18;
            this.btnShutdownComputerWhenFinished.UseVisualStyleBackColor = true;
            this.btnShutdownComputerWhenFinished.Click += new System.EventHandler(this.btnShutdownComputerWhenFinished_Click);
            // 
            // pauzeDownloadsButton
            // 
            this.pauzeDownloadsButton.Image = Resources.pause;
            this.pauzeDownloadsButton.Location = new System.Drawing.Point(44, 264);
            this.pauzeDownloadsButton.Name = "pauzeDownloadsButton";
            this.pauzeDownloadsButton.Size = new System.Drawing.Size(32, 23);
            this.pauzeDownloadsButton.TabIndex = 16;
            this.pauzeDownloadsButton.UseVisualStyleBackColor = true;
            this.pauzeDownloadsButton.Click += new System.EventHandler(this.pauzeDownloadsButton_Click);
            // 
            // OpenDownloadFolderButton
            // 
            this.OpenDownloadFolderButton.Image = Resources.folder;
            this.OpenDownloadFolderButton.Location = new System.Drawing.Point(82, 264);
            this.OpenDownloadFolderButton.Name = "OpenDownloadFolderButton";
            this.OpenDownloadFolderButton.Size = new System.Drawing.Size(32, 23);
            this.OpenDownloadFolderButton.TabIndex = 15;
            this.OpenDownloadFolderButton.UseVisualStyleBackColor = true;
            this.OpenDownloadFolderButton.Click += new System.EventHandler(this.OpenDownloadFolderButton_Click);
            // 
            // clearAllButton
            // 
            this.clearAllButton.Image = Resources.delete_all;
            this.clearAllButton.Location = new System.Drawing.Point(281, 264);
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.Size = new System.Drawing.Size(32, 23);
            this.clearAllButton.TabIndex = 14;
            this.clearAllButton.UseVisualStyleBackColor = true;
            this.clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
            // 
            // lblStatusDone
            // 
            this.lblStatusDone.AutoSize = true;
            this.lblStatusDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusDone.Location = new System.Drawing.Point(206, 269);
            this.lblStatusDone.Name = "lblStatusDone";
            this.lblStatusDone.Size = new System.Drawing.Size(11, 13);
            this.lblStatusDone.TabIndex = 13;
            this.lblStatusDone.Text = "-";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(170, 269);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(36, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Done:";
            // 
            // startDownloadButton
            // 
            this.startDownloadButton.Image = Resources.media_play_green;
            this.startDownloadButton.Location = new System.Drawing.Point(6, 264);
            this.startDownloadButton.Name = "startDownloadButton";
            this.startDownloadButton.Size = new System.Drawing.Size(32, 23);
            this.startDownloadButton.TabIndex = 9;
            this.startDownloadButton.UseVisualStyleBackColor = true;
            this.startDownloadButton.Click += new System.EventHandler(this.startDownloadButton_Click);
            // 
            // clearFinishedButton
            // 
            this.clearFinishedButton.Image = ((System.Drawing.Image)(resources.GetObject("clearFinishedButton.Image")));
            this.clearFinishedButton.Location = new System.Drawing.Point(319, 264);
            this.clearFinishedButton.Name = "clearFinishedButton";
            this.clearFinishedButton.Size = new System.Drawing.Size(32, 23);
            this.clearFinishedButton.TabIndex = 8;
            this.clearFinishedButton.UseVisualStyleBackColor = true;
            this.clearFinishedButton.Click += new System.EventHandler(this.clearFinishedButton_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.btnClearAddLinks);
            this.tabPage2.Controls.Add(this.btnLivePlayer);
            this.tabPage2.Controls.Add(this.importLinksFromWebButton);
            this.tabPage2.Controls.Add(this.btnCheckLinks);
            this.tabPage2.Controls.Add(this.txtSearch);
            this.tabPage2.Controls.Add(this.label36);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.txtAddLinks);
            this.tabPage2.Controls.Add(this.PasteHtmlButton);
            this.tabPage2.Controls.Add(this.importLinksButton);
            this.tabPage2.Controls.Add(this.addLinksButton);
            this.tabPage2.Controls.Add(this.btnSearchLinks);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(395, 294);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Add Links";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnClearAddLinks
            // 
            this.btnClearAddLinks.Image = Resources.delete_all;
            this.btnClearAddLinks.Location = new System.Drawing.Point(100, 264);
            this.btnClearAddLinks.Name = "btnClearAddLinks";
            this.btnClearAddLinks.Size = new System.Drawing.Size(32, 23);
            this.btnClearAddLinks.TabIndex = 24;
            this.btnClearAddLinks.UseVisualStyleBackColor = true;
            this.btnClearAddLinks.Click += new System.EventHandler(this.btnClearAddLinks_Click);
            // 
            // btnLivePlayer
            // 
            this.btnLivePlayer.Image = Resources.web_start1;
            this.btnLivePlayer.Location = new System.Drawing.Point(44, 264);
            this.btnLivePlayer.Name = "btnLivePlayer";
            this.btnLivePlayer.Size = new System.Drawing.Size(50, 23);
            this.btnLivePlayer.TabIndex = 23;
            this.btnLivePlayer.UseVisualStyleBackColor = true;
            this.btnLivePlayer.Click += new System.EventHandler(this.btnLivePlayer_Click);
            // 
            // importLinksFromWebButton
            // 
            this.importLinksFromWebButton.Image = Resources.earth_add;
            this.importLinksFromWebButton.Location = new System.Drawing.Point(319, 264);
            this.importLinksFromWebButton.Name = "importLinksFromWebButton";
            this.importLinksFromWebButton.Size = new System.Drawing.Size(32, 23);
            this.importLinksFromWebButton.TabIndex = 22;
            this.importLinksFromWebButton.UseVisualStyleBackColor = true;
            this.importLinksFromWebButton.Click += new System.EventHandler(this.importLinksFromWebButton_Click);
            // 
            // btnCheckLinks
            // 
            this.btnCheckLinks.Image = Resources.check;
            this.btnCheckLinks.Location = new System.Drawing.Point(243, 265);
            this.btnCheckLinks.Name = "btnCheckLinks";
            this.btnCheckLinks.Size = new System.Drawing.Size(32, 23);
            this.btnCheckLinks.TabIndex = 18;
            this.btnCheckLinks.UseVisualStyleBackColor = true;
            this.btnCheckLinks.Click += new System.EventHandler(this.btnCheckLinks_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(59, 9);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(289, 20);
            this.txtSearch.TabIndex = 11;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(6, 12);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(47, 13);
            this.label36.TabIndex = 10;
            this.label36.Text = "Search :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(299, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Place one link per line ( lines that start with # will be ignored ) :";
            // 
            // txtAddLinks
            // 
            this.txtAddLinks.Location = new System.Drawing.Point(6, 48);
            this.txtAddLinks.MaxLength = int.MaxValue;
            this.txtAddLinks.Multiline = true;
            this.txtAddLinks.Name = "txtAddLinks";
            this.txtAddLinks.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtAddLinks.Size = new System.Drawing.Size(383, 210);
            this.txtAddLinks.TabIndex = 0;
            this.txtAddLinks.WordWrap = false;
            this.txtAddLinks.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectAll);
            // 
            // PasteHtmlButton
            // 
            this.PasteHtmlButton.Image = Resources.paste;
            this.PasteHtmlButton.Location = new System.Drawing.Point(281, 265);
            this.PasteHtmlButton.Name = "PasteHtmlButton";
            this.PasteHtmlButton.Size = new System.Drawing.Size(32, 23);
            this.PasteHtmlButton.TabIndex = 9;
            this.PasteHtmlButton.UseVisualStyleBackColor = true;
            this.PasteHtmlButton.Click += new System.EventHandler(this.PasteHtmlButton_Click);
            // 
            // importLinksButton
            // 
            this.importLinksButton.Image = Resources.document_add;
            this.importLinksButton.Location = new System.Drawing.Point(357, 264);
            this.importLinksButton.Name = "importLinksButton";
            this.importLinksButton.Size = new System.Drawing.Size(32, 23);
            this.importLinksButton.TabIndex = 8;
            this.importLinksButton.UseVisualStyleBackColor = true;
            this.importLinksButton.Click += new System.EventHandler(this.importLinksButton_Click);
            // 
            // addLinksButton
            // 
            this.addLinksButton.Image = Resources.add;
            this.addLinksButton.Location = new System.Drawing.Point(6, 264);
            this.addLinksButton.Name = "addLinksButton";
            this.addLinksButton.Size = new System.Drawing.Size(32, 23);
            this.addLinksButton.TabIndex = 4;
            this.addLinksButton.UseVisualStyleBackColor = true;
            this.addLinksButton.Click += new System.EventHandler(this.addLinksButton_Click);
            // 
            // btnSearchLinks
            // 
            this.btnSearchLinks.Image = Resources.view;
            this.btnSearchLinks.Location = new System.Drawing.Point(354, 6);
            this.btnSearchLinks.Name = "btnSearchLinks";
            this.btnSearchLinks.Size = new System.Drawing.Size(32, 23);
            this.btnSearchLinks.TabIndex = 17;
            this.btnSearchLinks.UseVisualStyleBackColor = true;
            this.btnSearchLinks.Click += new System.EventHandler(this.btnSearchLinks_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.Transparent;
            this.tabPage4.Controls.Add(this.label13);
            this.tabPage4.Controls.Add(this.txtExportPassword);
            this.tabPage4.Controls.Add(this.label14);
            this.tabPage4.Controls.Add(this.txtExportName);
            this.tabPage4.Controls.Add(this.label11);
            this.tabPage4.Controls.Add(this.label12);
            this.tabPage4.Controls.Add(this.txtExportNotes);
            this.tabPage4.Controls.Add(this.label10);
            this.tabPage4.Controls.Add(this.txtExportLinks);
            this.tabPage4.Controls.Add(this.exportToFileButton);
            this.tabPage4.Controls.Add(this.exportToWebButton);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(395, 294);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Export";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(333, 39);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(50, 13);
            this.label13.TabIndex = 22;
            this.label13.Text = "(optional)";
            // 
            // txtExportPassword
            // 
            this.txtExportPassword.Location = new System.Drawing.Point(106, 36);
            this.txtExportPassword.Name = "txtExportPassword";
            this.txtExportPassword.Size = new System.Drawing.Size(221, 20);
            this.txtExportPassword.TabIndex = 21;
            this.txtExportPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectAll);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 39);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(97, 13);
            this.label14.TabIndex = 20;
            this.label14.Text = "Archive password :";
            // 
            // txtExportName
            // 
            this.txtExportName.Location = new System.Drawing.Point(106, 10);
            this.txtExportName.Name = "txtExportName";
            this.txtExportName.Size = new System.Drawing.Size(280, 20);
            this.txtExportName.TabIndex = 19;
            this.txtExportName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectAll);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 13);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(88, 13);
            this.label11.TabIndex = 18;
            this.label11.Text = "Collection name :";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 192);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 13);
            this.label12.TabIndex = 17;
            this.label12.Text = "Notes :";
            // 
            // txtExportNotes
            // 
            this.txtExportNotes.Location = new System.Drawing.Point(6, 208);
            this.txtExportNotes.Multiline = true;
            this.txtExportNotes.Name = "txtExportNotes";
            this.txtExportNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtExportNotes.Size = new System.Drawing.Size(383, 50);
            this.txtExportNotes.TabIndex = 16;
            this.txtExportNotes.WordWrap = false;
            this.txtExportNotes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectAll);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 65);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(117, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Place one link per line :";
            // 
            // txtExportLinks
            // 
            this.txtExportLinks.Location = new System.Drawing.Point(6, 81);
            this.txtExportLinks.Multiline = true;
            this.txtExportLinks.Name = "txtExportLinks";
            this.txtExportLinks.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtExportLinks.Size = new System.Drawing.Size(383, 108);
            this.txtExportLinks.TabIndex = 3;
            this.txtExportLinks.WordWrap = false;
            this.txtExportLinks.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectAll);
            // 
            // exportToFileButton
            // 
            this.exportToFileButton.Image = Resources.savetofile;
            this.exportToFileButton.Location = new System.Drawing.Point(357, 264);
            this.exportToFileButton.Name = "exportToFileButton";
            this.exportToFileButton.Size = new System.Drawing.Size(32, 23);
            this.exportToFileButton.TabIndex = 9;
            this.exportToFileButton.UseVisualStyleBackColor = true;
            this.exportToFileButton.Click += new System.EventHandler(this.exportToFileButton_Click);
            // 
            // exportToWebButton
            // 
            this.exportToWebButton.Image = Resources.savetoweb;
            this.exportToWebButton.Location = new System.Drawing.Point(319, 264);
            this.exportToWebButton.Name = "exportToWebButton";
            this.exportToWebButton.Size = new System.Drawing.Size(32, 23);
            this.exportToWebButton.TabIndex = 8;
            this.exportToWebButton.UseVisualStyleBackColor = true;
            this.exportToWebButton.Visible = false;
            this.exportToWebButton.Click += new System.EventHandler(this.exportToWebButton_Click);
            // 
            // tabPage7
            // 
            this.tabPage7.BackColor = System.Drawing.Color.Transparent;
            this.tabPage7.Controls.Add(this.btnChatClear);
            this.tabPage7.Controls.Add(this.txtChatChannel);
            this.tabPage7.Controls.Add(this.txtChatSay);
            this.tabPage7.Controls.Add(this.btnChatConnect);
            this.tabPage7.Controls.Add(this.btnChatSay);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(395, 294);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Chat";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // btnChatClear
            // 
            this.btnChatClear.Image = Resources.delete_all;
            this.btnChatClear.Location = new System.Drawing.Point(319, 263);
            this.btnChatClear.Name = "btnChatClear";
            this.btnChatClear.Size = new System.Drawing.Size(32, 23);
            this.btnChatClear.TabIndex = 19;
            this.btnChatClear.UseVisualStyleBackColor = true;
            this.btnChatClear.Click += new System.EventHandler(this.btnChatClear_Click);
            // 
            // txtChatChannel
            // 
            this.txtChatChannel.BackColor = System.Drawing.Color.White;
            this.txtChatChannel.Location = new System.Drawing.Point(4, 4);
            this.txtChatChannel.Name = "txtChatChannel";
            this.txtChatChannel.ReadOnly = true;
            this.txtChatChannel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtChatChannel.Size = new System.Drawing.Size(385, 253);
            this.txtChatChannel.TabIndex = 18;
            this.txtChatChannel.Text = "";
            this.txtChatChannel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtChatChannel_MouseUp);
            this.txtChatChannel.SelectionChanged += new System.EventHandler(this.txtChatChannel_SelectionChanged);
            this.txtChatChannel.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtChatChannel_LinkClicked);
            // 
            // txtChatSay
            // 
            this.txtChatSay.Location = new System.Drawing.Point(7, 265);
            this.txtChatSay.Name = "txtChatSay";
            this.txtChatSay.Size = new System.Drawing.Size(268, 20);
            this.txtChatSay.TabIndex = 1;
            this.txtChatSay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtChatSay_KeyPress);
            // 
            // btnChatConnect
            // 
            this.btnChatConnect.Image = Resources.plug;
            this.btnChatConnect.Location = new System.Drawing.Point(357, 263);
            this.btnChatConnect.Name = "btnChatConnect";
            this.btnChatConnect.Size = new System.Drawing.Size(32, 23);
            this.btnChatConnect.TabIndex = 17;
            this.btnChatConnect.UseVisualStyleBackColor = true;
            this.btnChatConnect.Click += new System.EventHandler(this.btnChatConnect_Click);
            // 
            // btnChatSay
            // 
            this.btnChatSay.Image = Resources.navigate_right2;
            this.btnChatSay.Location = new System.Drawing.Point(281, 263);
            this.btnChatSay.Name = "btnChatSay";
            this.btnChatSay.Size = new System.Drawing.Size(32, 23);
            this.btnChatSay.TabIndex = 2;
            this.btnChatSay.UseVisualStyleBackColor = true;
            this.btnChatSay.Click += new System.EventHandler(this.btnChatSay_Click);
            // 
            // tabPage9
            // 
            this.tabPage9.BackColor = System.Drawing.Color.Transparent;
            this.tabPage9.Controls.Add(this.groupBox7);
            this.tabPage9.Controls.Add(this.groupBox8);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(395, 294);
            this.tabPage9.TabIndex = 8;
            this.tabPage9.Text = "WebUI";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.btnWhatsMyIP);
            this.groupBox7.Controls.Add(this.btnTestWebUI);
            this.groupBox7.Controls.Add(this.pictureBox8);
            this.groupBox7.Controls.Add(this.label35);
            this.groupBox7.Location = new System.Drawing.Point(8, 93);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(378, 192);
            this.groupBox7.TabIndex = 26;
            this.groupBox7.TabStop = false;
            // 
            // btnWhatsMyIP
            // 
            this.btnWhatsMyIP.Location = new System.Drawing.Point(148, 154);
            this.btnWhatsMyIP.Name = "btnWhatsMyIP";
            this.btnWhatsMyIP.Size = new System.Drawing.Size(98, 23);
            this.btnWhatsMyIP.TabIndex = 31;
            this.btnWhatsMyIP.Text = "What's my IP?";
            this.btnWhatsMyIP.UseVisualStyleBackColor = true;
            this.btnWhatsMyIP.Click += new System.EventHandler(this.btnWhatsMyIP_Click);
            // 
            // btnTestWebUI
            // 
            this.btnTestWebUI.Location = new System.Drawing.Point(64, 154);
            this.btnTestWebUI.Name = "btnTestWebUI";
            this.btnTestWebUI.Size = new System.Drawing.Size(75, 23);
            this.btnTestWebUI.TabIndex = 30;
            this.btnTestWebUI.Text = "Test";
            this.btnTestWebUI.UseVisualStyleBackColor = true;
            this.btnTestWebUI.Click += new System.EventHandler(this.btnTestWebUI_Click);
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = Resources.question_and_answer;
            this.pictureBox8.Location = new System.Drawing.Point(14, 20);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(32, 32);
            this.pictureBox8.TabIndex = 23;
            this.pictureBox8.TabStop = false;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(61, 20);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(308, 117);
            this.label35.TabIndex = 22;
            this.label35.Text = resources.GetString("label35.Text");
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.chkEnableWebUI);
            this.groupBox8.Controls.Add(this.numPortWebUI);
            this.groupBox8.Controls.Add(this.btnUpdateWebUiSettings);
            this.groupBox8.Controls.Add(this.txtPasswordWebUI);
            this.groupBox8.Controls.Add(this.label42);
            this.groupBox8.Controls.Add(this.label43);
            this.groupBox8.Location = new System.Drawing.Point(8, 9);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(378, 78);
            this.groupBox8.TabIndex = 25;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "WebUI";
            // 
            // chkEnableWebUI
            // 
            this.chkEnableWebUI.AutoSize = true;
            this.chkEnableWebUI.Location = new System.Drawing.Point(16, 19);
            this.chkEnableWebUI.Name = "chkEnableWebUI";
            this.chkEnableWebUI.Size = new System.Drawing.Size(130, 17);
            this.chkEnableWebUI.TabIndex = 34;
            this.chkEnableWebUI.Text = "Enable Web Interface";
            this.chkEnableWebUI.UseVisualStyleBackColor = true;
            this.chkEnableWebUI.CheckedChanged += new System.EventHandler(this.chkEnableWebUI_CheckedChanged);
            // 
            // numPortWebUI
            // 
            this.numPortWebUI.Location = new System.Drawing.Point(229, 42);
            this.numPortWebUI.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPortWebUI.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPortWebUI.Name = "numPortWebUI";
            this.numPortWebUI.Size = new System.Drawing.Size(53, 20);
            this.numPortWebUI.TabIndex = 36;
            this.numPortWebUI.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnUpdateWebUiSettings
            // 
            this.btnUpdateWebUiSettings.Location = new System.Drawing.Point(297, 40);
            this.btnUpdateWebUiSettings.Name = "btnUpdateWebUiSettings";
            this.btnUpdateWebUiSettings.Size = new System.Drawing.Size(75, 23);
            this.btnUpdateWebUiSettings.TabIndex = 29;
            this.btnUpdateWebUiSettings.Text = "Update";
            this.btnUpdateWebUiSettings.UseVisualStyleBackColor = true;
            this.btnUpdateWebUiSettings.Click += new System.EventHandler(this.btnUpdateWebUiSettings_Click);
            // 
            // txtPasswordWebUI
            // 
            this.txtPasswordWebUI.Location = new System.Drawing.Point(78, 42);
            this.txtPasswordWebUI.Name = "txtPasswordWebUI";
            this.txtPasswordWebUI.PasswordChar = '●';
            this.txtPasswordWebUI.Size = new System.Drawing.Size(100, 20);
            this.txtPasswordWebUI.TabIndex = 21;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(191, 45);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(32, 13);
            this.label42.TabIndex = 26;
            this.label42.Text = "Port :";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(13, 45);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(59, 13);
            this.label43.TabIndex = 20;
            this.label43.Text = "Password :";
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.Transparent;
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Controls.Add(this.cancelSettingsButton);
            this.tabPage3.Controls.Add(this.groupBox2);
            this.tabPage3.Controls.Add(this.groupBox1);
            this.tabPage3.Controls.Add(this.applySettingsButton);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(395, 294);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Settings";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numAutoStartMinutes);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.txtChatname);
            this.groupBox3.Controls.Add(this.numAutoStartHours);
            this.groupBox3.Controls.Add(this.chkAddLinksOnImport);
            this.groupBox3.Controls.Add(this.chkCheckForUpdates);
            this.groupBox3.Controls.Add(this.chkSaveLinksOnExit);
            this.groupBox3.Controls.Add(this.chkConfirmClose);
            this.groupBox3.Controls.Add(this.chkMinimizeToTray);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.chkAutostartAtTime);
            this.groupBox3.Location = new System.Drawing.Point(212, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(177, 166);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Options";
            // 
            // numAutoStartMinutes
            // 
            this.numAutoStartMinutes.Location = new System.Drawing.Point(132, 105);
            this.numAutoStartMinutes.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.numAutoStartMinutes.Name = "numAutoStartMinutes";
            this.numAutoStartMinutes.Size = new System.Drawing.Size(40, 20);
            this.numAutoStartMinutes.TabIndex = 13;
            this.numAutoStartMinutes.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 135);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(61, 13);
            this.label23.TabIndex = 9;
            this.label23.Text = "Chatname :";
            // 
            // txtChatname
            // 
            this.txtChatname.Location = new System.Drawing.Point(71, 132);
            this.txtChatname.Name = "txtChatname";
            this.txtChatname.Size = new System.Drawing.Size(100, 20);
            this.txtChatname.TabIndex = 9;
            // 
            // numAutoStartHours
            // 
            this.numAutoStartHours.Location = new System.Drawing.Point(84, 105);
            this.numAutoStartHours.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.numAutoStartHours.Name = "numAutoStartHours";
            this.numAutoStartHours.Size = new System.Drawing.Size(40, 20);
            this.numAutoStartHours.TabIndex = 12;
            this.numAutoStartHours.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // chkAddLinksOnImport
            // 
            this.chkAddLinksOnImport.AutoSize = true;
            this.chkAddLinksOnImport.Location = new System.Drawing.Point(6, 89);
            this.chkAddLinksOnImport.Name = "chkAddLinksOnImport";
            this.chkAddLinksOnImport.Size = new System.Drawing.Size(115, 17);
            this.chkAddLinksOnImport.TabIndex = 5;
            this.chkAddLinksOnImport.Text = "Add links on import";
            this.chkAddLinksOnImport.UseVisualStyleBackColor = true;
            // 
            // chkCheckForUpdates
            // 
            this.chkCheckForUpdates.AutoSize = true;
            this.chkCheckForUpdates.Location = new System.Drawing.Point(6, 72);
            this.chkCheckForUpdates.Name = "chkCheckForUpdates";
            this.chkCheckForUpdates.Size = new System.Drawing.Size(113, 17);
            this.chkCheckForUpdates.TabIndex = 3;
            this.chkCheckForUpdates.Text = "Check for updates";
            this.chkCheckForUpdates.UseVisualStyleBackColor = true;
            // 
            // chkSaveLinksOnExit
            // 
            this.chkSaveLinksOnExit.AutoSize = true;
            this.chkSaveLinksOnExit.Location = new System.Drawing.Point(6, 55);
            this.chkSaveLinksOnExit.Name = "chkSaveLinksOnExit";
            this.chkSaveLinksOnExit.Size = new System.Drawing.Size(109, 17);
            this.chkSaveLinksOnExit.TabIndex = 2;
            this.chkSaveLinksOnExit.Text = "Save links on exit";
            this.chkSaveLinksOnExit.UseVisualStyleBackColor = true;
            // 
            // chkConfirmClose
            // 
            this.chkConfirmClose.AutoSize = true;
            this.chkConfirmClose.Location = new System.Drawing.Point(6, 38);
            this.chkConfirmClose.Name = "chkConfirmClose";
            this.chkConfirmClose.Size = new System.Drawing.Size(80, 17);
            this.chkConfirmClose.TabIndex = 1;
            this.chkConfirmClose.Text = "Confirm exit";
            this.chkConfirmClose.UseVisualStyleBackColor = true;
            // 
            // chkMinimizeToTray
            // 
            this.chkMinimizeToTray.AutoSize = true;
            this.chkMinimizeToTray.Location = new System.Drawing.Point(6, 21);
            this.chkMinimizeToTray.Name = "chkMinimizeToTray";
            this.chkMinimizeToTray.Size = new System.Drawing.Size(98, 17);
            this.chkMinimizeToTray.TabIndex = 0;
            this.chkMinimizeToTray.Text = "Minimize to tray";
            this.chkMinimizeToTray.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(123, 107);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(13, 13);
            this.label24.TabIndex = 11;
            this.label24.Text = "h";
            // 
            // chkAutostartAtTime
            // 
            this.chkAutostartAtTime.AutoSize = true;
            this.chkAutostartAtTime.Location = new System.Drawing.Point(6, 106);
            this.chkAutostartAtTime.Name = "chkAutostartAtTime";
            this.chkAutostartAtTime.Size = new System.Drawing.Size(83, 17);
            this.chkAutostartAtTime.TabIndex = 11;
            this.chkAutostartAtTime.Text = "Auto start at";
            this.chkAutostartAtTime.UseVisualStyleBackColor = true;
            // 
            // cancelSettingsButton
            // 
            this.cancelSettingsButton.Location = new System.Drawing.Point(314, 264);
            this.cancelSettingsButton.Name = "cancelSettingsButton";
            this.cancelSettingsButton.Size = new System.Drawing.Size(75, 23);
            this.cancelSettingsButton.TabIndex = 7;
            this.cancelSettingsButton.Text = "Cancel";
            this.cancelSettingsButton.UseVisualStyleBackColor = true;
            this.cancelSettingsButton.Click += new System.EventHandler(this.cancelSettingsButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkResumeDownloads);
            this.groupBox2.Controls.Add(this.chkPlaySoundWhenFinished);
            this.groupBox2.Controls.Add(this.chkStartDownloadsOnStartup);
            this.groupBox2.Controls.Add(this.chkAutoRetryFailed);
            this.groupBox2.Controls.Add(this.simultaniousSelector);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.browseDownloadFolderButton);
            this.groupBox2.Controls.Add(this.txtDownloadFolder);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(11, 178);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(378, 80);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Downloads";
            // 
            // chkResumeDownloads
            // 
            this.chkResumeDownloads.AutoSize = true;
            this.chkResumeDownloads.Location = new System.Drawing.Point(239, 42);
            this.chkResumeDownloads.Name = "chkResumeDownloads";
            this.chkResumeDownloads.Size = new System.Drawing.Size(101, 17);
            this.chkResumeDownloads.TabIndex = 2;
            this.chkResumeDownloads.Text = "Resume broken";
            this.chkResumeDownloads.UseVisualStyleBackColor = true;
            // 
            // chkPlaySoundWhenFinished
            // 
            this.chkPlaySoundWhenFinished.AutoSize = true;
            this.chkPlaySoundWhenFinished.Location = new System.Drawing.Point(239, 58);
            this.chkPlaySoundWhenFinished.Name = "chkPlaySoundWhenFinished";
            this.chkPlaySoundWhenFinished.Size = new System.Drawing.Size(134, 17);
            this.chkPlaySoundWhenFinished.TabIndex = 7;
            this.chkPlaySoundWhenFinished.Text = "Play sound when done";
            this.chkPlaySoundWhenFinished.UseVisualStyleBackColor = true;
            // 
            // chkStartDownloadsOnStartup
            // 
            this.chkStartDownloadsOnStartup.AutoSize = true;
            this.chkStartDownloadsOnStartup.Location = new System.Drawing.Point(134, 58);
            this.chkStartDownloadsOnStartup.Name = "chkStartDownloadsOnStartup";
            this.chkStartDownloadsOnStartup.Size = new System.Drawing.Size(95, 17);
            this.chkStartDownloadsOnStartup.TabIndex = 4;
            this.chkStartDownloadsOnStartup.Text = "Start at startup";
            this.chkStartDownloadsOnStartup.UseVisualStyleBackColor = true;
            // 
            // chkAutoRetryFailed
            // 
            this.chkAutoRetryFailed.AutoSize = true;
            this.chkAutoRetryFailed.Location = new System.Drawing.Point(134, 42);
            this.chkAutoRetryFailed.Name = "chkAutoRetryFailed";
            this.chkAutoRetryFailed.Size = new System.Drawing.Size(99, 17);
            this.chkAutoRetryFailed.TabIndex = 6;
            this.chkAutoRetryFailed.Text = "Auto retry failed";
            this.chkAutoRetryFailed.UseVisualStyleBackColor = true;
            // 
            // simultaniousSelector
            // 
            this.simultaniousSelector.Location = new System.Drawing.Point(84, 46);
            this.simultaniousSelector.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.simultaniousSelector.Name = "simultaniousSelector";
            this.simultaniousSelector.Size = new System.Drawing.Size(40, 20);
            this.simultaniousSelector.TabIndex = 10;
            this.simultaniousSelector.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "# Downloads :";
            // 
            // browseDownloadFolderButton
            // 
            this.browseDownloadFolderButton.Location = new System.Drawing.Point(297, 17);
            this.browseDownloadFolderButton.Name = "browseDownloadFolderButton";
            this.browseDownloadFolderButton.Size = new System.Drawing.Size(75, 23);
            this.browseDownloadFolderButton.TabIndex = 7;
            this.browseDownloadFolderButton.Text = "Browse";
            this.browseDownloadFolderButton.UseVisualStyleBackColor = true;
            this.browseDownloadFolderButton.Click += new System.EventHandler(this.browseDownloadFolderButton_Click);
            // 
            // txtDownloadFolder
            // 
            this.txtDownloadFolder.Enabled = false;
            this.txtDownloadFolder.Location = new System.Drawing.Point(73, 19);
            this.txtDownloadFolder.Name = "txtDownloadFolder";
            this.txtDownloadFolder.Size = new System.Drawing.Size(218, 20);
            this.txtDownloadFolder.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Folder :";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lnkBuyAccount);
            this.groupBox1.Controls.Add(this.chkRememberAccountDetails);
            this.groupBox1.Controls.Add(this.lblRemainingTraffic);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.lblDirectDownloadsWarning);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.txtUsername);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(11, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(195, 166);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Account";
            // 
            // lnkBuyAccount
            // 
            this.lnkBuyAccount.AutoSize = true;
            this.lnkBuyAccount.Location = new System.Drawing.Point(104, 81);
            this.lnkBuyAccount.Name = "lnkBuyAccount";
            this.lnkBuyAccount.Size = new System.Drawing.Size(67, 13);
            this.lnkBuyAccount.TabIndex = 9;
            this.lnkBuyAccount.TabStop = true;
            this.lnkBuyAccount.Text = "Buy account";
            this.lnkBuyAccount.Click += new System.EventHandler(this.btnBuyAccount_Click);
            // 
            // chkRememberAccountDetails
            // 
            this.chkRememberAccountDetails.AutoSize = true;
            this.chkRememberAccountDetails.Location = new System.Drawing.Point(9, 141);
            this.chkRememberAccountDetails.Name = "chkRememberAccountDetails";
            this.chkRememberAccountDetails.Size = new System.Drawing.Size(152, 17);
            this.chkRememberAccountDetails.TabIndex = 8;
            this.chkRememberAccountDetails.Text = "Remember account details";
            this.chkRememberAccountDetails.UseVisualStyleBackColor = true;
            // 
            // lblRemainingTraffic
            // 
            this.lblRemainingTraffic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRemainingTraffic.Location = new System.Drawing.Point(103, 81);
            this.lblRemainingTraffic.Name = "lblRemainingTraffic";
            this.lblRemainingTraffic.Size = new System.Drawing.Size(70, 13);
            this.lblRemainingTraffic.TabIndex = 7;
            this.lblRemainingTraffic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.delete2;
            this.pictureBox1.Location = new System.Drawing.Point(73, 74);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Check :";
            // 
            // lblDirectDownloadsWarning
            // 
            this.lblDirectDownloadsWarning.AutoSize = true;
            this.lblDirectDownloadsWarning.Location = new System.Drawing.Point(6, 106);
            this.lblDirectDownloadsWarning.Name = "lblDirectDownloadsWarning";
            this.lblDirectDownloadsWarning.Size = new System.Drawing.Size(183, 26);
            this.lblDirectDownloadsWarning.TabIndex = 5;
            this.lblDirectDownloadsWarning.Text = "* you must have \"Direct Downloads\" \n  enabled with Rapidshare";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(73, 48);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '●';
            this.txtPassword.Size = new System.Drawing.Size(100, 20);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectAll);
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(73, 19);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(100, 20);
            this.txtUsername.TabIndex = 3;
            this.txtUsername.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectAll);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Username :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password :";
            // 
            // applySettingsButton
            // 
            this.applySettingsButton.Location = new System.Drawing.Point(233, 264);
            this.applySettingsButton.Name = "applySettingsButton";
            this.applySettingsButton.Size = new System.Drawing.Size(75, 23);
            this.applySettingsButton.TabIndex = 0;
            this.applySettingsButton.Text = "Update";
            this.applySettingsButton.UseVisualStyleBackColor = true;
            this.applySettingsButton.Click += new System.EventHandler(this.applySettingsButton_Click);
            // 
            // tabPage8
            // 
            this.tabPage8.BackColor = System.Drawing.Color.Transparent;
            this.tabPage8.Controls.Add(this.groupBox6);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(395, 294);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Buy Account";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label21);
            this.groupBox6.Controls.Add(this.btnBuyAccount);
            this.groupBox6.Controls.Add(this.pictureBox6);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Location = new System.Drawing.Point(7, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(376, 282);
            this.groupBox6.TabIndex = 25;
            this.groupBox6.TabStop = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(17, 13);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(345, 26);
            this.label21.TabIndex = 27;
            this.label21.Text = "RapidShare Premium Accounts";
            // 
            // btnBuyAccount
            // 
            this.btnBuyAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBuyAccount.Location = new System.Drawing.Point(64, 221);
            this.btnBuyAccount.Name = "btnBuyAccount";
            this.btnBuyAccount.Size = new System.Drawing.Size(298, 38);
            this.btnBuyAccount.TabIndex = 26;
            this.btnBuyAccount.Text = "Buy account";
            this.btnBuyAccount.UseVisualStyleBackColor = true;
            this.btnBuyAccount.Click += new System.EventHandler(this.btnBuyAccount_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = Resources.question_and_answer;
            this.pictureBox6.Location = new System.Drawing.Point(14, 48);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(32, 32);
            this.pictureBox6.TabIndex = 23;
            this.pictureBox6.TabStop = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(61, 48);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(309, 170);
            this.label20.TabIndex = 22;
            this.label20.Text = resources.GetString("label20.Text");
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.Transparent;
            this.tabPage5.Controls.Add(this.pictureBox2);
            this.tabPage5.Controls.Add(this.lblVersion);
            this.tabPage5.Controls.Add(this.lnklblCheckForUpdates);
            this.tabPage5.Controls.Add(this.linklblReportBug);
            this.tabPage5.Controls.Add(this.linklblHomepage);
            this.tabPage5.Controls.Add(this.donateButton);
            this.tabPage5.Controls.Add(this.pictureBox4);
            this.tabPage5.Controls.Add(this.pictureBox3);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(395, 294);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "About";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = Resources.globe;
            this.pictureBox2.Location = new System.Drawing.Point(39, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(71, 55);
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(217, 272);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(166, 13);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "version";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lnklblCheckForUpdates
            // 
            this.lnklblCheckForUpdates.AutoSize = true;
            this.lnklblCheckForUpdates.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnklblCheckForUpdates.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnklblCheckForUpdates.Location = new System.Drawing.Point(213, 99);
            this.lnklblCheckForUpdates.Name = "lnklblCheckForUpdates";
            this.lnklblCheckForUpdates.Size = new System.Drawing.Size(139, 20);
            this.lnklblCheckForUpdates.TabIndex = 5;
            this.lnklblCheckForUpdates.TabStop = true;
            this.lnklblCheckForUpdates.Text = "Check for updates";
            this.lnklblCheckForUpdates.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblCheckForUpdates_LinkClicked);
            // 
            // linklblReportBug
            // 
            this.linklblReportBug.AutoSize = true;
            this.linklblReportBug.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklblReportBug.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblReportBug.Location = new System.Drawing.Point(213, 136);
            this.linklblReportBug.Name = "linklblReportBug";
            this.linklblReportBug.Size = new System.Drawing.Size(89, 20);
            this.linklblReportBug.TabIndex = 3;
            this.linklblReportBug.TabStop = true;
            this.linklblReportBug.Text = "Report bug";
            this.linklblReportBug.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblReportBug_LinkClicked);
            // 
            // linklblHomepage
            // 
            this.linklblHomepage.AutoSize = true;
            this.linklblHomepage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklblHomepage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblHomepage.Location = new System.Drawing.Point(213, 63);
            this.linklblHomepage.Name = "linklblHomepage";
            this.linklblHomepage.Size = new System.Drawing.Size(119, 20);
            this.linklblHomepage.TabIndex = 2;
            this.linklblHomepage.TabStop = true;
            this.linklblHomepage.Text = "Visit homepage";
            this.linklblHomepage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblHomepage_LinkClicked);
            // 
            // donateButton
            // 
            this.donateButton.Image = Resources.paypal_donate;
            this.donateButton.Location = new System.Drawing.Point(217, 178);
            this.donateButton.Name = "donateButton";
            this.donateButton.Size = new System.Drawing.Size(87, 61);
            this.donateButton.TabIndex = 4;
            this.donateButton.UseVisualStyleBackColor = true;
            this.donateButton.Click += new System.EventHandler(this.donateButton_Click);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = Resources.Mammoth_Seated_256x256;
            this.pictureBox4.Location = new System.Drawing.Point(7, 63);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(200, 200);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 1;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = Resources.customLogo;
            this.pictureBox3.Location = new System.Drawing.Point(130, 6);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(244, 51);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // notifyIconRapidWare
            // 
            this.notifyIconRapidWare.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconRapidWare.Icon")));
            this.notifyIconRapidWare.Text = "RapidWareX";
            this.notifyIconRapidWare.Click += new System.EventHandler(this.notifyIconRapidWare_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(61, 30);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(301, 117);
            this.label16.TabIndex = 22;
            this.label16.Text = resources.GetString("label16.Text");
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(61, 30);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(301, 117);
            this.label26.TabIndex = 22;
            this.label26.Text = resources.GetString("label26.Text");
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(263, 74);
            this.numericUpDown1.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(40, 20);
            this.numericUpDown1.TabIndex = 37;
            this.numericUpDown1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(251, 78);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(13, 13);
            this.label27.TabIndex = 35;
            this.label27.Text = "h";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(127, 77);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(83, 17);
            this.checkBox1.TabIndex = 34;
            this.checkBox1.Text = "Auto start at";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(210, 74);
            this.numericUpDown2.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(40, 20);
            this.numericUpDown2.TabIndex = 36;
            this.numericUpDown2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(52, 81);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(69, 13);
            this.label28.TabIndex = 33;
            this.label28.Text = "-";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(7, 81);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(47, 13);
            this.label29.TabIndex = 32;
            this.label29.Text = "Current :";
            // 
            // label30
            // 
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.Location = new System.Drawing.Point(52, 63);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(69, 13);
            this.label30.TabIndex = 31;
            this.label30.Text = "-";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(7, 63);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(41, 13);
            this.label31.TabIndex = 30;
            this.label31.Text = "Failed :";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(289, 45);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 29;
            this.button1.Text = "Reset";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(208, 45);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 28;
            this.button2.Text = "Stop";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(93, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(271, 20);
            this.textBox1.TabIndex = 21;
            // 
            // label32
            // 
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(52, 45);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(69, 13);
            this.label32.TabIndex = 27;
            this.label32.Text = "-";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(7, 45);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(50, 13);
            this.label33.TabIndex = 26;
            this.label33.Text = "Counter :";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(7, 22);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(80, 13);
            this.label34.TabIndex = 20;
            this.label34.Text = "Download link :";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(127, 45);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 25;
            this.button3.Text = "Start";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = Resources.question_and_answer;
            this.pictureBox5.Location = new System.Drawing.Point(14, 30);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(32, 32);
            this.pictureBox5.TabIndex = 23;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = Resources.question_and_answer;
            this.pictureBox7.Location = new System.Drawing.Point(14, 30);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(32, 32);
            this.pictureBox7.TabIndex = 23;
            this.pictureBox7.TabStop = false;
            // 
            // RapidWare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 321);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "RapidWare";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RapidWareX";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RapidWare_FormClosing);
            this.Resize += new System.EventHandler(this.RapidWare_Resize);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHappyHours)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPortWebUI)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoStartMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoStartHours)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.simultaniousSelector)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage8.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer

        #region Private Functions

        private void InitializeWebmanager()
        {
            try
            {
                // Any running server is stopped first, so its port is released before a server on
                // the new settings starts.
                if(webManager != null)
                {
                    webManager.StopServer();
                    webManager = null;
                }
                if (chkEnableWebUI.Checked)
                {
                    // The server gets the cookie manager and the current password and port.
                    // Changing either takes effect only by calling this again.
                    webManager = new WebManager(this, cookieManager, txtPasswordWebUI.Text, (int)numPortWebUI.Value);
                    webManager.StartServer();
                }
            }
            catch (Exception e)
            {
                // A failure to start, for example a port already in use, is shown to the user
                // rather than thrown out of the constructor or handler.
                MessageBox.Show(e.Message, "Error");
            }
        }

        public DownloadManager GetDownloadManager()
        {
            return downloadManager;
        }

        public UpdateManager GetUpdateManager()
        {
            return updateManager;
        }

        /// <summary>
        /// Lists each subkey under the NDP registry key, followed by its Version value in
        /// parentheses when one exists. Any registry failure yields an empty or partial list.
        /// </summary>
        private List<string> GetDotNetVersion()
        {
            List<string> result = new List<string>();
            try
            {
                const string subkey = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP";
                string versionsName;
                RegistryKey dotNet = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subkey);
                string[] subkeyNames = dotNet.GetSubKeyNames();
                RegistryKey versionKey;
                foreach (string versionKeyName in subkeyNames)
                {
                    versionKey = dotNet.OpenSubKey(versionKeyName);
                    versionsName = (string)versionKey.GetValue("Version");
                    result.Add(versionKeyName + (versionsName != null ? " (" + versionsName + ")" : ""));
                }
            }
            catch 
            {
            }
            return result;
        }

        /// <summary>
        /// ShowDialog blocks this thread until CloseSplash ends the dialog.
        /// </summary>
        private void DoSplash()
        {
            try
            {
                splashscreen = new SplashScreen();
                splashscreen.ShowDialog();
            }
            catch
            {
                //oh well...
            }
        }

        /// <summary>
        /// CloseSplash is asked to end the splash, and Join waits for that thread before the first
        /// message box appears.
        /// </summary>
        private void CloseSplash(Thread th)
        {
            try
            {
                // The splash thread may not have made the splash yet.
                while (splashscreen == null && th.IsAlive) Thread.Sleep(10);
                splashscreen.CloseSplash();
                th.Join();
            }
            catch
            {
                //oh well...
            }
        }

        private void InitializeSettings()
        {
            cookieManager.Username = Settings.Default.username;
            cookieManager.Password = Settings.Default.password;
            minimizeToTray = Settings.Default.minimizetotray;
            confirmClose = Settings.Default.confirmclose;
            this.downloadManager.SimultaneousDownloads = Settings.Default.simultaneousdownloads;
            this.downloadManager.Resume = Settings.Default.resumedownloads;
            this.txtAddLinks.Text = Settings.Default.notepad;
            this.chkSaveLinksOnExit.Checked = Settings.Default.savelinksonexit;
            this.checkforupdates = Settings.Default.checkforupdates;
            this.addlinksonimport = Settings.Default.addlinksonimport;
            this.autostartdownloadsonstartup = Settings.Default.autostartdownloadsonstartup;
            this.chatname = Settings.Default.chatnickname;
            this.autostartattime = Settings.Default.autostartattime;
            this.autostarttimehours = Settings.Default.autostarttimehours;
            this.autostarttimeminutes = Settings.Default.autostarttimeminutes;
            this.downloadManager.Retryfailed = Settings.Default.autoretryfailed;
            this.downloadManager.Playsoundwhenfinished = Settings.Default.playsoundwhenfinished;
            this.txtPasswordWebUI.Text = Settings.Default.webpassword;
            // Password and port are set before the Checked flag, so the server started from the
            // handler uses the saved values.
            this.numPortWebUI.Value = Settings.Default.webport;
            this.chkEnableWebUI.Checked = Settings.Default.webuienabled;
            // Setting Checked raises CheckedChanged only when the value changes. The explicit call
            // makes sure the web server state always matches the saved setting, even when it stays
            // unchecked.
            this.chkEnableWebUI_CheckedChanged(null,null);

            // A saved folder that no longer exists is replaced by the empty string. Elsewhere, the
            // empty string falls back to the current directory.
            if (Directory.Exists(Settings.Default.downloadfolder))
            {
                this.downloadManager.Downloadfolder = Settings.Default.downloadfolder;
            }
            else
            {
                this.downloadManager.Downloadfolder = "";
            }

            if (Settings.Default.downloads != null)
            {
                // Saved links are deduplicated by file name, so two URLs that resolve to the same
                // file name enqueue only once.
                Dictionary<string, int> dictionary = new Dictionary<string, int>();
                foreach (string url in Settings.Default.downloads)
                {
                    string filename = Download.getFilename(url);
                    if (!dictionary.ContainsKey(filename))
                    {
                        dictionary.Add(filename, 0);
                        this.downloadManager.DownloadList.Enqueue(new Download(url));
                    }
                }
            }
        }

        private void SaveSettings()
        {
            // Credentials are written only when "remember" is set. Otherwise, any previously saved
            // ones are blanked.
            if (Settings.Default.rememberaccountdetails)
            {
                Settings.Default.username = cookieManager.Username;
                Settings.Default.password = cookieManager.Password;
            }
            else
            {
                Settings.Default.username = "";
                Settings.Default.password = "";
            }

            Settings.Default.minimizetotray = minimizeToTray;
            Settings.Default.confirmclose = confirmClose;
            Settings.Default.simultaneousdownloads = downloadManager.SimultaneousDownloads;
            Settings.Default.resumedownloads = downloadManager.Resume;
            Settings.Default.savelinksonexit = chkSaveLinksOnExit.Checked;
            Settings.Default.downloadfolder = downloadManager.Downloadfolder;
            Settings.Default.autostartdownloadsonstartup = this.autostartdownloadsonstartup;
            Settings.Default.autoretryfailed = downloadManager.Retryfailed;
            Settings.Default.playsoundwhenfinished = downloadManager.Playsoundwhenfinished;
            Settings.Default.checkforupdates = this.checkforupdates;
            Settings.Default.addlinksonimport = this.addlinksonimport;
            Settings.Default.chatnickname = this.chatname;
            Settings.Default.autostartattime = this.autostartattime;
            Settings.Default.autostarttimehours = this.autostarttimehours;
            Settings.Default.autostarttimeminutes = this.autostarttimeminutes;
            Settings.Default.Save();
        }

        private void applySettingsButton_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            cookieManager.Username = txtUsername.Text;
            cookieManager.Password = txtPassword.Text;
            minimizeToTray = chkMinimizeToTray.Checked;
            confirmClose = chkConfirmClose.Checked;
            downloadManager.SimultaneousDownloads = (int)this.simultaniousSelector.Value;
            downloadManager.Resume = chkResumeDownloads.Checked;
            downloadManager.Downloadfolder = this.txtDownloadFolder.Text;
            Settings.Default.rememberaccountdetails = chkRememberAccountDetails.Checked;
            this.checkforupdates = chkCheckForUpdates.Checked;
            this.autostartdownloadsonstartup = chkStartDownloadsOnStartup.Checked;
            this.downloadManager.Retryfailed = chkAutoRetryFailed.Checked;
            this.addlinksonimport = chkAddLinksOnImport.Checked;
            this.downloadManager.Playsoundwhenfinished = chkPlaySoundWhenFinished.Checked;
            // A changed nickname takes effect on an open chat only after a reconnect, so the
            // connection is cycled when connected.
            if (!this.chatname.Equals(txtChatname.Text))
            {
                this.chatname = txtChatname.Text;
                chatManager.SetNickname(this.chatname);
                if (btnChatConnectState)
                {
                    chatManager.Disconnect();
                    chatManager.Connect();
                }
            }
            this.autostartattime = chkAutostartAtTime.Checked;
            this.autostarttimehours = (int)numAutoStartHours.Value;
            this.autostarttimeminutes = (int)numAutoStartMinutes.Value;

            SaveSettings();
            // A new login is attempted with the applied credentials before the indicator and
            // status box are refreshed.
            cookieManager.getCookie();
            setLoggedInImage();
            downloadManager.startDownloads();
            this.Cursor = Cursors.Default;
            ShowStatusMessageBox();
        }

        private void cancelSettingsButton_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            txtUsername.Text = cookieManager.Username;
            txtPassword.Text = cookieManager.Password;
            chkMinimizeToTray.Checked = minimizeToTray;
            chkConfirmClose.Checked = confirmClose;
            simultaniousSelector.Value = downloadManager.SimultaneousDownloads;
            chkResumeDownloads.Checked = downloadManager.Resume;
            this.chkSaveLinksOnExit.Checked = Settings.Default.savelinksonexit;
            this.txtDownloadFolder.Text = downloadManager.Downloadfolder;
            this.chkRememberAccountDetails.Checked = Settings.Default.rememberaccountdetails;
            this.chkAddLinksOnImport.Checked = this.addlinksonimport;
            this.chkCheckForUpdates.Checked = this.checkforupdates;
            this.chkStartDownloadsOnStartup.Checked = this.autostartdownloadsonstartup;
            this.chkAutoRetryFailed.Checked = this.downloadManager.Retryfailed;
            this.chkPlaySoundWhenFinished.Checked = this.downloadManager.Playsoundwhenfinished;
            this.txtChatname.Text = this.chatname;
            this.chkAutostartAtTime.Checked = this.autostartattime;
            this.numAutoStartHours.Value = this.autostarttimehours;
            this.numAutoStartMinutes.Value = this.autostarttimeminutes;
            cookieManager.getCookie();
            setLoggedInImage();
            // Cancel also reconnects and restarts downloads, just as Apply does.
            downloadManager.startDownloads();
            this.Cursor = Cursors.Default;
            ShowStatusMessageBox();
        }

        private void InitializeSettingsPane()
        {
            this.txtUsername.Text = cookieManager.Username;
            this.txtPassword.Text = cookieManager.Password;
            this.chkMinimizeToTray.Checked = minimizeToTray;
            this.chkConfirmClose.Checked = confirmClose;
            this.simultaniousSelector.Value = downloadManager.SimultaneousDownloads;
            this.chkResumeDownloads.Checked = downloadManager.Resume;
            this.txtDownloadFolder.Text = downloadManager.Downloadfolder;
            this.chkRememberAccountDetails.Checked = Settings.Default.rememberaccountdetails;
            this.chkCheckForUpdates.Checked = this.checkforupdates;
            this.chkStartDownloadsOnStartup.Checked = this.autostartdownloadsonstartup;
            this.chkAutoRetryFailed.Checked = this.downloadManager.Retryfailed;
            this.chkPlaySoundWhenFinished.Checked = this.downloadManager.Playsoundwhenfinished;
            this.chkAddLinksOnImport.Checked = this.addlinksonimport;
            this.lblVersion.Text = updateManager.VersionName;
            this.txtChatname.Text = this.chatname;
            this.chkAutostartAtTime.Checked = this.autostartattime;
            this.numAutoStartHours.Value = this.autostarttimehours;
            this.numAutoStartMinutes.Value = this.autostarttimeminutes;
            setLoggedInImage();
        }

        private void InitializeCookieManager()
        {
            this.cookieManager.getCookie();
        }

        private void InitializeChatManager()
        {
            chatManager = new ChatManager(this);
            chatManager.SetNickname(this.chatname);
            AddSystemLineToChatChannel("Press connect to start chatting!");
            AddSystemLineToChatChannel("Type '/help' for command-help.");
        }

        private void InitializeSupportFileManager()
        {
            this.supportFileManager = new SupportFileManager(this.cookieManager);
        }

        private void InitializeDownloadManager()
        {
            this.downloadManager = new DownloadManager(this, this.cookieManager);
        }

        private void InitializeDownloadTable()
        {
            downloadTable.Columns.Add("Filename", typeof(String));
            downloadTable.Columns.Add("Progress", typeof(String));

            // File name is the primary key. This lets Rows.Find locate a row for progress updates
            // and lets analyzeLinksInput skip links already listed. Two rows with the same name
            // would throw on Add.
            downloadTable.PrimaryKey = new DataColumn[] { downloadTable.Columns["Filename"] };

            downloadGrid.DataSource = downloadTable;
            DataGridViewButtonColumn deleteButtons = new DataGridViewButtonColumn();
            deleteButtons.Name = "Delete";
            deleteButtons.Text = "X";
            deleteButtons.HeaderText = "";
            deleteButtons.ToolTipText = "";
            deleteButtons.UseColumnTextForButtonValue = true;
            downloadGrid.Columns.Add(deleteButtons);
            // 318 + 50 + 20 = 388 fits the 389-pixel grid.
            // downloadtableVerticalSrollbarVisibleChanged narrows the first column to 300 when a
            // scrollbar takes space.
            downloadGrid.Columns["Filename"].Width = 318;
            downloadGrid.Columns["Progress"].Width = 50;
            downloadGrid.Columns["Delete"].Width = 20;
            downloadGrid.Columns["Progress"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            downloadGrid.Columns["Filename"].SortMode = DataGridViewColumnSortMode.NotSortable;
            downloadGrid.Columns["Progress"].SortMode = DataGridViewColumnSortMode.NotSortable;
            downloadGrid.Columns["Delete"].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        private void downloadGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header click, which has no download behind it.
            if (downloadGrid.Columns[e.ColumnIndex].Name == "Delete" && e.RowIndex != -1)
            {
				downloadManager.cancelDownload(downloadDictionary[e.RowIndex]);
				RefreshDownloadTable(null, 0);
            }
        }

        public void RefreshDownloadTable(string filename, int progress)
        {
            // Downloads report progress from worker threads. Grid updates are marshalled back to
            // the UI thread.
            if (downloadGrid.InvokeRequired)
            {
                RefreshDownloadTableCallback cb = new RefreshDownloadTableCallback( RefreshDownloadTable );
                try
                {
                    Invoke( cb, new Object[] { filename, progress } );
                }
                catch
                {
                    // At that point the window is probably closing
                }
            }
            else
            {
				int speeds = 0;

                if (filename == null)
                {
                    int rowCount = 0;
                    // Rows are added in a fixed order: running, queued, finished, then failed. Row
                    // index n always maps to downloadDictionary[n]. The delete, pause and
                    // clear-all handlers rely on this one-to-one mapping.
                    downloadDictionary = new Dictionary<int, Download>();
                    int totalCount = 0;
                    int finishedCount = 0;
                    downloadTable.Rows.Clear();
                    foreach (Download currentd in this.downloadManager.CurrentDownloadList)
                    {
                        downloadTable.Rows.Add(new object[] { currentd.Name, currentd.Progress + "%" });
                        downloadDictionary.Add(rowCount, currentd);
                        rowCount++;
                        totalCount++;
						speeds += currentd.Speed;
                    }
                    foreach (Download queuedd in this.downloadManager.DownloadList)
                    {
                        // Canceled entries stay in the queue but get no row and no dictionary
                        // slot, so row indices remain contiguous.
                        if (!queuedd.Canceled)
                        {
							if (queuedd.Retry)
							{
								downloadTable.Rows.Add(new object[] { queuedd.Name, "Retry" });
							}
							else if (this.downloadManager.Pauze)
							{
								downloadTable.Rows.Add(new object[] { queuedd.Name, "Paused" });
							}
							else
							{
								downloadTable.Rows.Add(new object[] { queuedd.Name, "Queued" });
							}
                            downloadDictionary.Add(rowCount, queuedd);
                            rowCount++;
                            totalCount++;
                        }

                    }
                    foreach (Download finishedd in this.downloadManager.FinishedDownloadList)
                    {
                        downloadTable.Rows.Add(new object[] { finishedd.Name, "Done" });
                        downloadDictionary.Add(rowCount, finishedd);
                        rowCount++;
                        finishedCount++;
                        totalCount++;
                    }
                    foreach (Download faileddownload in this.downloadManager.FailedDownloadList)
                    {
                        downloadTable.Rows.Add(new object[] { faileddownload.Name, "Failed" });
                        downloadDictionary.Add(rowCount, faileddownload);
                        rowCount++;
                    }
                    // Failed downloads count in neither finished nor total. For example, 2
                    // running, 3 queued, 4 done and 1 failed shows "4/9".
                    lblStatusDone.Text = finishedCount + "/" + totalCount;
                    notifyIconRapidWare.Text = "RapidWareX - " + lblStatusDone.Text;
                }
                else
                {
                    // This is the fast path for a progress tick on one file. It relies on Filename
                    // being the table's primary key. Only that cell changes, and the
                    // row-to-download mapping stays untouched.
                    downloadTable.Rows.Find(filename)["Progress"] = progress + "%";
                    foreach (Download currentd in this.downloadManager.CurrentDownloadList)
                    {
                        speeds += currentd.Speed;
                    }
                }

				if (this.supportFileManager != null)
					speeds += this.supportFileManager.Speed;

				Text = "RapidWareX - " + speeds + " kB/s";
            }
        }

		/// <summary>
		/// Called when the grid's vertical scrollbar appears or disappears. The first column gives
		/// up 18 pixels so the delete column stays visible.
		/// </summary>
		public void downloadtableVerticalSrollbarVisibleChanged(bool visible)
		{
			if (visible)
				downloadGrid.Columns["Filename"].Width = 300;
			else
				downloadGrid.Columns["Filename"].Width = 318;
		}

        public string GetInputList()
        {
            return txtAddLinks.Text;
        }

        public void SetInputListFromWeb(string inputlist)
        {
            if (InvokeRequired)
            {
                SetInputListFromWebCallback cb = new SetInputListFromWebCallback(SetInputListFromWeb);
                try
                {
                    Invoke(cb, new Object[] { inputlist });
                }
                catch
                {
                    // At that point the window is probably closing
                }
            }
            else
            {
                // Links pushed from the web interface replace the text box and are then added as
                // if the add button were clicked, including the status message box.
                txtAddLinks.Text = inputlist;
                addLinksButton_Click(null, null);
            }
        }

        public void SetInputListFromAddBridge(string inputlist)
        {
            if (InvokeRequired)
            {
                SetInputListFromAddBridgeCallback cb = new SetInputListFromAddBridgeCallback(SetInputListFromAddBridge);
                try
                {
                    Invoke(cb, new Object[] { inputlist });
                }
                catch
                {
                    // At that point the window is probably closing
                }
            }
            else
            {
                // Links from the add bridge go straight to the queue. The text box is left as is
                // and no message box is shown.
                addLinksToDownloadManager(inputlist, false);
            }
        }

        private void addLinksButton_Click(object sender, EventArgs e)
        {
            addLinksToDownloadManager(txtAddLinks.Text, true);
        }

        private void addLinksToDownloadManager(string list, bool showStatusMessageBox)
        {
            this.Cursor = Cursors.WaitCursor;
            // The view switches to the Downloads tab so the user sees the new rows.
            tabControl1.SelectedIndex = 0;
            List<string> urls = analyzeLinksInput(list,true);
            foreach (string url in urls)
            {
                downloadManager.DownloadList.Enqueue(new Download(url));
            }
            RefreshDownloadTable(null, 0);
            // Adding links always lifts a pause.
            downloadManager.Pauze = false;
            // A login is attempted only when not already logged in. This spares a round trip on
            // every add.
            if (!cookieManager.LoggedIn)
            {
                cookieManager.getCookie();
                setLoggedInImage();
                if (showStatusMessageBox)
                {
                    ShowStatusMessageBox();
                }
            }
            downloadManager.startDownloads();
            this.Cursor = Cursors.Default;
        }

		public List<string> analyzeLinksInput(string text, bool filtercurrent)
		{
			Dictionary<string, int> filenames = new Dictionary<string, int>();
			List<string> urls = new List<string>();
			string[] lines = text.Split('\n');

			foreach (string line in lines)
			{
				string url = line.Replace("\r", "");
				url = url.Trim();
				if (url.EndsWith(".html"))
					url = url.Substring(0, url.Length - 5);
				if (url.StartsWith("http://rapidshare.net"))
					url = url.Replace("http://rapidshare.net", "http://rapidshare.com");
				if (url.StartsWith("http://www.rapidshare.net"))
					url = url.Replace("http://www.rapidshare.net", "http://rapidshare.com");
				// Blank lines and lines starting with '#' are skipped. The check-links and import
				// paths write '#' in front of lines that should not be added.
				if (!url.Equals("") && !url.ToCharArray()[0].Equals('#'))
				{
					string filename = Download.getFilename(url);
					// When filtercurrent is true, links whose file name is already in the download
					// table are left out. Export passes false so the whole list is written.
					if (!filtercurrent || this.downloadTable.Rows.Find(filename) == null)
					{
						// Within one input, only the first URL for each file name is kept.
						if (!filenames.ContainsKey(filename))
						{
							filenames.Add(filename, 0);
							urls.Add(url);
						}
					}
				}
			}

			return urls;
		}

        public void startDownloadButton_Click(object sender, EventArgs e)
        {
            // Failed downloads go back to the end of the queue, which makes this button double as
            // retry.
            foreach (Download failed in downloadManager.FailedDownloadList)
            {
                downloadManager.DownloadList.Enqueue(failed);
            }
            downloadManager.FailedDownloadList.Clear();

            RefreshDownloadTable(null, 0);
            downloadManager.Pauze = false;
            cookieManager.getCookie();
            setLoggedInImage();
            downloadManager.startDownloads();
            // A null sender means a programmatic call, such as the scheduled start. That path
            // skips the message box so an unattended start does not block.
            if (sender != null)
            {
                ShowStatusMessageBox();
            }
        }

        public void pauzeDownloadsButton_Click(object sender, EventArgs e)
        {
			downloadManager.Pauze = true;
			// The row count equals the downloadDictionary size after the last refresh. Every
			// listed download is cancelled, finished and failed ones included.
			for (int i = 0; i < downloadTable.Rows.Count; i++)
			{
				downloadManager.cancelDownload(downloadDictionary[i]);
			}
			RefreshDownloadTable(null, 0);
		}

		public void clearFinishedButton_Click(object sender, EventArgs e)
        {
			this.downloadManager.FinishedDownloadList.Clear();
            RefreshDownloadTable(null, 0);
        }

        public void clearAllButton_Click(object sender, EventArgs e)
        {
			// Clear-all lifts the pause flag, so new links added afterwards start without pressing
			// play.
			downloadManager.Pauze = false;
			for (int i = 0; i < downloadTable.Rows.Count; i++)
			{
				downloadManager.cancelDownload(downloadDictionary[i]);
			}
			RefreshDownloadTable(null, 0);
		}

		private void OpenDownloadFolderButton_Click(object sender, EventArgs e)
        {
            string folder = this.downloadManager.Downloadfolder;
            // An empty folder setting means the current directory, matching the fallback used when
            // the saved folder is missing.
            if (folder.Equals("")) folder = Environment.CurrentDirectory;
			try
			{
				Process.Start(folder);
			}
			catch
			{
				MessageBox.Show("Could not download folder!\r\nPlease make sure the folder exists.", "Oops");
			}
        }

		private void ShowUpdateMessageBox(bool showNoUpdateAvailableMessage)
        {
            this.Cursor = Cursors.WaitCursor;
            updateManager.CheckForUpdates();
            this.Cursor = Cursors.Default;

            // Connected is false when the update server could not be reached. That case is
            // reported separately from "up to date".
            if (!updateManager.Connected)
            {
                MessageBox.Show("Could not check for updates !\nPlease check your internet connection !\n\nIf this problem persists, please check our homepage for a newer version !", "Update Error");
            }
            else
            {
                if (updateManager.NewVersionAvailable)
                {
                    DialogResult result = MessageBox.Show("There is a new version available !\n\nDo you want to download it now ?", "Software Update", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
						try
						{
							Process.Start("http://homepage.example/?client");
						}
						catch
						{
							MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
						}
                    }
                }
                else
                {
                    // The automatic check at startup stays silent when no update exists. Only the
                    // manual link reports "up to date".
                    if (showNoUpdateAvailableMessage)
                    {
                        MessageBox.Show("Software is up to date !", "Software Update");
                    }
                }
            }
        }

        /// <summary>
        /// Invoked from worker threads too. The message boxes must be shown on the UI thread.
        /// </summary>
        public void ShowStatusMessageBox()
        {
            if (lblRemainingTraffic.InvokeRequired)
            {
                ShowStatusMessageBoxCallback cb = new ShowStatusMessageBoxCallback(ShowStatusMessageBox);
                try
                {
                    Invoke(cb, new Object[] { });
                }
                catch
                {
                    // At that point the window is probably closing
                }
            }
            else
            {
                // The checks run in order: offline, then not logged in, then no direct downloads.
                // Only the first failing one is reported.
                if (!cookieManager.Online)
                {
                    MessageBox.Show("Could not connect to Rapidshare !\nPlease check your internet connection !", "Connection Error");
                    return;
                }

                if (!cookieManager.LoggedIn)
                {
                    string message = "";
                    if (cookieManager.Expired)
                    {
                        message = "Your account is expired !\n\nWould you like to buy a new one ?";
                    }
                    else
                    {
                        message = "Could not login to Rapidshare !\nPlease check the account settings !\n\nWould you like to buy an account ?";
                    }
                    DialogResult result = MessageBox.Show(message, "Authentication failure", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        btnBuyAccount_Click(null, null);
                    }
                    // Index 5 is the Settings tab, given the order in which tabs are added to
                    // tabControl1.
                    tabControl1.SelectedIndex = 5;
                    return;
                }

                if (!cookieManager.DirectDownloads)
                {
                    MessageBox.Show("You do not have 'Direct Downloads' enabled with RapidShare!\nPlease change this on the RapidShare website under account-settings!", "Direct downloads");
                    tabControl1.SelectedIndex = 5;
                }
            }
        }

		/// <summary>
		/// Shows the login state. The traffic label is in MB, and the direct-downloads warning
		/// turns red only when logged in without that option.
		/// </summary>
		public void setLoggedInImage()
        {
            if (cookieManager.LoggedIn)
            {
                pictureBox1.Image = Resources.check2;
                lblRemainingTraffic.Text = cookieManager.RemainingTraffic + " MB";
                lnkBuyAccount.Visible = false;
                if (cookieManager.DirectDownloads)
                {
                    lblDirectDownloadsWarning.ForeColor = Color.Black;
                }
                else
                {
                    lblDirectDownloadsWarning.ForeColor = Color.Red;
                }
            }
            else
            {
                pictureBox1.Image = Resources.delete2;
                lblRemainingTraffic.Text = "";
                lblDirectDownloadsWarning.ForeColor = Color.Black;
                lnkBuyAccount.Visible = true;
            }
		}

        private void RapidWare_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When shutdown-when-done is armed, the confirmation is skipped so an automatic close
            // is not blocked by a dialog.
            if (confirmClose && !shutdowncomputerwhendone)
            {
                e.Cancel = MessageBox.Show("Are you sure you want to exit?", "Confirm Close", MessageBoxButtons.YesNo) == DialogResult.No;
            }
            if (!e.Cancel)
            {
                this.chatManager.Disconnect();
                if(webManager != null)
                {
                    webManager.StopServer();
                }
                // The tray icon is disposed explicitly so it does not linger in the tray after the
                // process exits.
                notifyIconRapidWare.Dispose();
                // Running downloads, uncanceled queued ones and failed ones are saved. Finished
                // downloads are not. With saving disabled, an empty collection overwrites any
                // earlier saved list.
                System.Collections.Specialized.StringCollection files = new System.Collections.Specialized.StringCollection();
                if (Settings.Default.savelinksonexit)
                {
                    foreach (Download download in downloadManager.CurrentDownloadList)
                    {
                        files.Add(download.Url);
                    }
                    foreach (Download download in downloadManager.DownloadList)
                    {
                        if (!download.Canceled)
                        {
                            files.Add(download.Url);
                        }
                    }
                    foreach (Download download in downloadManager.FailedDownloadList)
                    {
                        files.Add(download.Url);
                    }
                }
                Settings.Default.downloads = files;
                if (Settings.Default.savelinksonexit)
                {
                    Settings.Default.notepad = txtAddLinks.Text;
                }
                else
                {
                    Settings.Default.notepad = "";
                }
                Settings.Default.Save();
            }
        }

        private void RapidWare_Resize(object sender, EventArgs e)
        {
            // Minimising with tray mode on hides the window and shows the tray icon. Clicking the
            // icon reverses this.
            if (WindowState == FormWindowState.Minimized && minimizeToTray)
            {
                notifyIconRapidWare.Visible = true;
                Hide();
            }
        }

        private void notifyIconRapidWare_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
            notifyIconRapidWare.Visible = false;
        }

		private void browseDownloadFolderButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Please select a download folder.\n\nThis folder will be used for cache and complete downloads.";
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                txtDownloadFolder.Text = dialog.SelectedPath;
            }
        }

        private void exportToFileButton_Click(object sender, EventArgs e)
        {
            // A name and at least one valid, non-comment link are both required before exporting.
            if (txtExportName.Text.Equals(""))
            {
                MessageBox.Show("Please fill in a name !", "Invalid input");
                return;
            }
            List<string> urls = analyzeLinksInput(txtExportLinks.Text,false);
            if (urls.Count == 0)
            {
                MessageBox.Show("Please fill in at least one link !", "Invalid input");
                return;
            }
            RapidFile rapidFile = new RapidFile(txtExportName.Text, urls, txtExportPassword.Text, txtExportNotes.Text);
            ImportExportManager manager = new ImportExportManager();
            // The file is written to the download folder, not to a location the user picks.
            if (manager.Export(rapidFile, downloadManager.Downloadfolder))
            {
                MessageBox.Show("File saved in download folder !", "Success");
            }
            else
            {
                MessageBox.Show("Could not create file !", "Error");
            }

        }

        private void exportToWebButton_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Sorry, this feature is not implemented yet!");
        }

        private void importLinksButton_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "RAPID files (*.rapid)|*.rapid";
                dialog.Multiselect = false;
                dialog.Title = "Select a rapid file";
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    importFile(dialog.FileName);
                }
            }
            catch
            {
                MessageBox.Show("Could not import file !", "Error");
            }
        }

        /// <summary>
        /// Reads a .rapid file: its links are queued, or written to the Add Links box, as the
        /// settings say. Throws when the file can't be read.
        /// </summary>
        private void importFile(string fileName)
        {
            ImportExportManager manager = new ImportExportManager();
            RapidFile rapidFile = manager.Import(fileName);

            // A protected archive is never queued directly, even with add-on-import set.
            // Its links go into the text box under a "# name" header, followed by a "#
            // password:" line.
            if (!this.addlinksonimport || !rapidFile.Password.Equals(""))
            {
                // A blank line separates the imported block from text already in the box.
                if(!txtAddLinks.Text.Equals("")) txtAddLinks.Text += "\r\n\r\n";
                txtAddLinks.Text += "# " + rapidFile.Name;
            }
            foreach (string url in rapidFile.Links)
            {
                if (this.addlinksonimport && rapidFile.Password.Equals(""))
                {
                    this.downloadManager.DownloadList.Enqueue(new Download(url));
                }
                else
                {
                    txtAddLinks.Text += "\r\n" + url;
                }
            }
            if (!rapidFile.Password.Equals(""))
            {
                txtAddLinks.Text += "\r\n# password: " + rapidFile.Password;
            }
            if (this.addlinksonimport)
            {
                RefreshDownloadTable(null, 0);
                tabControl1.SelectedIndex = 0;
                this.downloadManager.Pauze = false;
                cookieManager.getCookie();
                setLoggedInImage();
                this.downloadManager.startDownloads();
                ShowStatusMessageBox();
            }
        }

        private void PasteHtmlButton_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText(TextDataFormat.Html))
            {
                HtmlFragment fragment = HtmlFragment.FromClipboard();
                List<string> links = HtmlAnalyzer.ExtractLinks(fragment.Fragment);
                foreach (string s in links)
                {
                    // Only links containing the rapidshare.com host are taken from the pasted
                    // HTML.
                    if (s.IndexOf("rapidshare.com") != -1)
                    {
                        txtAddLinks.Text += "\r\n" + s;
                    }
                }
            }
            else
            {
                MessageBox.Show("The clipboard does not contain HTML!", "Error");
            }
        }

        private void linklblHomepage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			try
			{
				Process.Start("http://homepage.example");
			}
			catch
			{
				MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
			}
		}

        private void linklblReportBug_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			try
			{
				Process.Start("http://homepage.example/issues/list");
			}
			catch
			{
				MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
			}
		}

        private void donateButton_Click(object sender, EventArgs e)
        {
			try
			{
				Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=donate%40homepage%2eexample&item_name=RapidWareX&no_shipping=0&no_note=1&tax=0&currency_code=USD&bn=PP%2dDonationsBF&charset=UTF%2d8");
			}
			catch
			{
				MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
			}
		}

        private void lnklblCheckForUpdates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowUpdateMessageBox(true);
        }

        private void SelectAll(object sender, KeyPressEventArgs e)
        {
            // Character 1 is what Ctrl+A produces in a TextBox. Marking it handled suppresses the
            // beep.
            if (e.KeyChar == 1)
            {
                ((TextBox)sender).SelectAll();
                e.Handled = true;
            }
        }

        public void StartSupportDownload()
        {
            supportFileManager.timer_Tick(null, null);
        }

        private void btnChatSay_Click(object sender, EventArgs e)
        {
            if (txtChatSay.Text.Length != 0)
            {
                chatManager.Say(txtChatSay.Text);
                txtChatSay.Text = "";
            }
        }

		public void AddLineToChatChannel(string message)
        {
            if (txtChatChannel.InvokeRequired)
            {
                AddLineToChatChannelCallback cb = new AddLineToChatChannelCallback(AddLineToChatChannel);
                try
                {
                    Invoke(cb, new Object[] { message });
                }
                catch
                {
                    // At that point the window is probably closing
                }
            }
            else
			{
				// Each message ends with a bold marker and the colour pair 1,0, so whatever bold
				// or colour the line opened is reset before the next line. The whole buffer is
				// re-rendered on every call, not appended.
				chatChannelText += message + "\u0002\u00031,0" + "\r\n"; //bold,system-gray
				txtChatChannel.Clear();
				txtChatChannel.AppendText(chatChannelText);
				string fragment = txtChatChannel.Rtf;
				txtChatChannel.Clear();

				//\\highlight = background color
				//\\cf = foreground color

				//colortbl (color definitions)
				string colortemplate = "{\\colortbl ;" +
										"\\red0\\green0\\blue0;" +		//black
										"\\red0\\green0\\blue128;" +	//navy
										"\\red0\\green128\\blue0;" +	//green
										"\\red255\\green0\\blue0;" +	//red
										"\\red128\\green0\\blue0;" +	//maroon
										"\\red128\\green0\\blue128;" +	//purple
										"\\red255\\green128\\blue0;" +	//orange
										"\\red255\\green255\\blue0;" +	//yellow
										"\\red0\\green255\\blue0;" +		//lime
										"\\red0\\green128\\blue128;" +	//teal
										"\\red0\\green255\\blue255;" +	//aqua
										"\\red0\\green0\\blue255;" +		//blue
										"\\red255\\green0\\blue255;" +	//fuchsia
										"\\red128\\green128\\blue128;" +	//gray
										"\\red192\\green192\\blue192;" +	//silver
										"\\red255\\green255\\blue255;" +	//white
										"}";

				// The colour table is swapped for a fixed one. Index 0 is the automatic colour, 1
				// is black and so on up to 16, which is white, so an IRC-style code n maps
				// straight to \cf n.
				int colortblpos = fragment.IndexOf("colortbl;");
				if (colortblpos != -1)
				{
					int colortblend = fragment.IndexOf('}', colortblpos);
					fragment = fragment.Remove(colortblpos, colortblend - colortblpos);
					fragment = fragment.Insert(colortblpos, colortemplate);
				}
				else
				{
					int rtfpos = fragment.IndexOf("\\rtf");
					int bracketpos = fragment.IndexOf('{', rtfpos);
					if (bracketpos == -1)
					{
						bracketpos = fragment.IndexOf('}', rtfpos) - 1;
					}
					fragment = fragment.Insert(bracketpos, colortemplate);
				}


				//bold
				int characterpos = 0;
				// The bold markers toggle between \b and \b0. The end-of-line marker
				// \'02\'031,0\par always closes bold, even when the line held an odd number of
				// markers.
				bool isopened = true;
				while ((characterpos = fragment.IndexOf("\\'02", characterpos)) > -1)
				{
					if (fragment.IndexOf("\\'02\\'031,0\\par", characterpos) == characterpos)
						isopened = false;

					// The 4-character escape \'02 is replaced by an RTF bold control word, so the
					// search resumes at the same position on the shorter string.
					fragment = fragment.Substring(0, characterpos) + "\\b" + (isopened ? " " : "0 ") + fragment.Substring(characterpos + 4);

					isopened = !isopened;
				}

				//color
				fragment = Regex.Replace(fragment, @"\\'03(\d+),(\d+)", "\\cf$1 \\highlight$2 ");
				// The colour pair form is handled first, so "\'034,1" becomes foreground 4 on
				// background 1 before the single-number form can take only the 4.
				fragment = Regex.Replace(fragment, @"\\'03(\d+)", "\\cf$1 ");
				// A bare \'03 with no digits resets to black text on the automatic background.
				fragment = fragment.Replace("\\'03", "\\cf1 \\highlight0 ");
				// Colour 0 in the IRC-style codes means white. That sits at table index 16,
				// because index 0 is reserved for the automatic colour.
				fragment = fragment.Replace("\\cf0", "\\cf16");
				fragment = fragment.Replace("\\highlight0", "\\highlight16");


				txtChatChannel.Rtf = fragment;
                // The caret moves to the end so the newest line scrolls into view.
                txtChatChannel.SelectionStart = txtChatChannel.Text.Length;
                txtChatChannel.ScrollToCaret();
            }
        }

        public void AddSystemLineToChatChannel(string message)
        {
            AddLineToChatChannel("\u00032*** " + message);
        }

        public void AddChatLineToChatChannel(string name, string message)
        {
            AddLineToChatChannel("\u0002<" + name + ">\u0002 " + message);
        }

        public void AddPrivateChatLineToChatChannel(string name, string message)
        {
            AddChatLineToChatChannel(name + "-PRIVATE", message);
        }

        private void txtChatSay_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnChatSay_Click(null, null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clearing empties the buffer and then adds a single system line, so the box is never left
        /// completely empty.
        /// </summary>
        public void btnChatClear_Click(object sender, EventArgs e)
        {
            chatChannelText = "";
            AddSystemLineToChatChannel("Cleared");
        }

        public void btnChatConnect_Click(object sender, EventArgs e)
        {
            // The button image and the state flag are switched together. The flag also tells Apply
            // whether a reconnect is needed.
            if (!btnChatConnectState)
            {
                chatManager.Connect();
                btnChatConnect.Image = Resources.plug_delete;
            }
            else
            {
                chatManager.Disconnect();
                btnChatConnect.Image = Resources.plug;
            }
            btnChatConnectState = !btnChatConnectState;
        }

		private void btnBuyAccount_Click(object sender, EventArgs e)
        {
			try
			{
				Process.Start("http://homepage.example/?premium");
			}
			catch
			{
				MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
			}
		}

        /// <summary>
        /// This Windows Forms timer ticks on the UI thread, so the tick handler can touch controls
        /// and start downloads directly.
        /// </summary>
        public void InitializeAutoStartTimer()
        {
            this.autostarttimer = new System.Windows.Forms.Timer();
            this.autostarttimer.Tick += new System.EventHandler(this.autostarttimer_Tick);
            // The 55-second interval is under a minute, so every clock minute gets at least one
            // tick. A single minute can also get two ticks, and both would start downloads.
            this.autostarttimer.Interval = autostarttimer_interval;
            this.autostarttimer.Start();
        }

		public void autostarttimer_Tick(object sender, EventArgs e)
        {
            if (this.autostartattime)
            {
                DateTime now = DateTime.Now;
                if (now.Hour == this.autostarttimehours)
                {
                    if (DateTime.Now.Minute == this.autostarttimeminutes)
                    {
                        startDownloadButton_Click(null, null);
                    }
                }
            }

			SetHappyHoursImage();
        }

        private void SetHappyHoursImage()
        {
			try
			{
				DateTime cet;
				// Central European time is computed from UTC as +2 in daylight saving and +1
				// otherwise. The icon shows from 02:00 up to but not including 10:00 CET.
				TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");
				if (tzi.SupportsDaylightSavingTime && tzi.IsDaylightSavingTime(DateTime.UtcNow))
					cet = DateTime.UtcNow.AddHours(2);
				else
					cet = DateTime.UtcNow.AddHours(1);

				picHappyHours.Visible = cet.Hour >= 2 && cet.Hour < 10;
			}
			catch
			{
				picHappyHours.Visible = false;
			}
		}

		private void btnUpdateWebUiSettings_Click(object sender, EventArgs e)
        {
            // The server restarts before the new values are saved. If the restart fails, the new
            // values are still persisted.
            InitializeWebmanager();
            Settings.Default.webpassword = txtPasswordWebUI.Text;
            Settings.Default.webport = (int)numPortWebUI.Value;
            Settings.Default.Save();
        }

		private void btnTestWebUI_Click(object sender, EventArgs e)
        {
            if (!chkEnableWebUI.Checked)
            {
                DialogResult result = MessageBox.Show("The WebUI is not enabled!\n\nDo you want to enable it now?", "WebUI", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // Setting Checked raises CheckedChanged, which starts the server. webManager
                    // is therefore set before GetPortNumber is called below.
                    chkEnableWebUI.Checked = true;
                }
            }
            if (chkEnableWebUI.Checked)
            {
				try
				{
					Process.Start("http://localhost:" + webManager.GetPortNumber());
				}
				catch
				{
					MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
				}
			}
		}

		private void btnWhatsMyIP_Click(object sender, EventArgs e)
        {
			try
			{
				Process.Start("http://homepage.example/?myip");
			}
			catch
			{
				MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
			}
		}

		private void chkEnableWebUI_CheckedChanged(object sender, EventArgs e)
        {
            InitializeWebmanager();
            txtPasswordWebUI.Enabled = chkEnableWebUI.Checked;
            numPortWebUI.Enabled = chkEnableWebUI.Checked;
            btnUpdateWebUiSettings.Enabled = chkEnableWebUI.Checked;
            Settings.Default.webuienabled = chkEnableWebUI.Checked;
            Settings.Default.Save();
        }

		private void btnSearchLinks_Click(object sender, EventArgs e)
        {
			try
			{
				Process.Start("http://homepage.example/?search=" + HttpUtility.UrlEncode(txtSearch.Text));
			}
			catch
			{
				MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
			}
		}

		private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnSearchLinks_Click(null, null);
                e.Handled = true;
            }
        }

		private void btnCheckLinks_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Links already in the download table are not checked again.
            List<string> urls = analyzeLinksInput(txtAddLinks.Text, true);
            LinkChecker checker = new LinkChecker();
            List<string> badLinks = checker.CheckLinks(urls);
            if (badLinks == null)
            {
                MessageBox.Show("Could not check links!", "Error");
            }
            else if (badLinks.Count == 0)
            {
                MessageBox.Show("All files OK!", "Check Links");
            }
            else
            {
                foreach (string link in badLinks)
                {
                    // Each bad link is turned into a comment line, so analyzeLinksInput skips it
                    // on the next add.
                    txtAddLinks.Text = txtAddLinks.Text.Replace(link, "# BAD LINK -> " + link);
                }
                MessageBox.Show(badLinks.Count + " bad links found!", "Check Links");
            }
            this.Cursor = Cursors.Default;
        }

		private void importLinksFromWebButton_Click(object sender, EventArgs e)
        {
            ImportFromWebpageDialog dialog = new ImportFromWebpageDialog(this);
            dialog.Show();
        }

        public void importLinksFromWebPage(string url)
        {
            this.Cursor = Cursors.WaitCursor;
            SiteAnalyzer sa = new SiteAnalyzer();
            List<string> links = sa.GetLinksFromWebpage(url);
            this.Cursor = Cursors.Default;
            // A null list means the page could not be fetched, which is distinct from a page with
            // no links.
            if (links == null)
            {
                MessageBox.Show("Could not retreive webpage!", "Error");
            }
            else if(links.Count == 0)
            {
                MessageBox.Show("No links found on page!", "Error");
            }
            else
            {
                MessageBox.Show(links.Count.ToString() + " links found!", "Import");
                foreach (string s in links)
                {
                    txtAddLinks.Text += "\r\n" + s;
                }
            }
        }

        private void btnShutdownComputerWhenFinished_Click(object sender, EventArgs e)
        {
            // Arming asks for confirmation, while disarming does not. The public flag is also read
            // when the form closes.
            if (!shutdowncomputerwhendone)
            {
                DialogResult result = MessageBox.Show("Shutdown computer when all downloads complete?","Shutdown when done",MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    shutdowncomputerwhendone = true;
                    btnShutdownComputerWhenFinished.Image = Resources.shutdown;
                }
            }
            else
            {
                shutdowncomputerwhendone = false;
                btnShutdownComputerWhenFinished.Image = Resources.shutdown_disabled;
            }
        }

        private void btnLivePlayer_Click(object sender, EventArgs e)
        {
            if (!chkEnableWebUI.Checked)
            {
                DialogResult result = MessageBox.Show("The WebUI must be enabled!\n\nDo you want to enable it now?", "WebUI", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    chkEnableWebUI.Checked = true;
                }
            }
            if (chkEnableWebUI.Checked)
            {
				try
				{
					// The whole link list goes into the query string along with the server's
					// secret cookie as "lock". The failure message assumes a long list is what
					// made the start fail.
					Process.Start("http://localhost:" + webManager.GetPortNumber() + "/LiveBridge?list="+ HttpUtility.UrlEncode(txtAddLinks.Text) + "&lock=" + webManager.GetSecretCookie());
				}
				catch
				{
					MessageBox.Show("Too many links!\n\nPlease remove some.", "Oops");
				}
			}
		}

		private void txtChatChannel_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				Uri uri;
				// Only absolute http and https links from chat are opened. Other schemes are
				// ignored.
				if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
					Process.Start(uri.AbsoluteUri);
			}
			catch
			{
				MessageBox.Show("Could not open website!\r\nCheck your browser settings.", "Oops");
			}
		}

		private void txtChatChannel_SelectionChanged(object sender, EventArgs e)
		{
			txtChatChannelSelectionChanged = true;
		}

		private void txtChatChannel_MouseUp(object sender, MouseEventArgs e)
		{
			// Selecting text with the mouse copies it to the clipboard. The selection is then
			// cleared and focus returns to the input box.
			if (txtChatChannelSelectionChanged)
			{
				Clipboard.SetDataObject(this.txtChatChannel.SelectedText, true);
				this.txtChatChannel.Select(this.txtChatChannel.SelectionStart, 0);
				txtChatSay.Select();
				txtChatChannelSelectionChanged = false;
			}
		}

		private void btnClearAddLinks_Click(object sender, EventArgs e)
		{
			txtAddLinks.Clear();
		}

		private void btnVisitHomepage_Click(object sender, EventArgs e)
		{
			linklblHomepage_LinkClicked(null, null);
		}

        #endregion Private Functions
    }
}
