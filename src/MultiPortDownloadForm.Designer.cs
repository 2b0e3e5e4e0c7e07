using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    partial class MultiPortDownloadForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rootLayout = new TableLayoutPanel();
            this.headerCard = new RoundedPanel();
            this.headerLayout = new TableLayoutPanel();
            this.brandRow = new TableLayoutPanel();
            this.lblBrand = new Label();
            this.chkShowLog = new CheckBox();
            this.btnAccount = new FlatButton();
            this.lblLanguage = new Label();
            this.cmbLanguage = new RoundedComboBox();
            this.fileRow = new TableLayoutPanel();
            this.lblFile = new Label();
            this.cmbFile = new RoundedComboBox();
            this.btnBrowse = new FlatButton();
            this.btnClearHistory = new FlatButton();
            this.btnConfigHelp = new FlatButton();
            this.settingsRow = new TableLayoutPanel();
            this.lblBaud = new Label();
            this.cmbBaud = new RoundedComboBox();
            this.lblAddr = new Label();
            this.tbAddr = new RoundedTextBox();
            this.flowCheckboxes = new FlowLayoutPanel();
            this.chkFullErase = new CheckBox();
            this.chkAutoRestart = new CheckBox();
            this.actionLayout = new TableLayoutPanel();
            this.btnRefresh = new FlatButton();
            this.btnListen = new FlatButton();
            this.btnStart = new FlatButton();
            this.btnStopAll = new FlatButton();
            this.btnExportAll = new FlatButton();
            this.portsTitleRow = new TableLayoutPanel();
            this.lblPortsTitle = new Label();
            this.lblPortsCount = new Label();
            this.portsCard = new RoundedPanel();
            this.portsLayout = new TableLayoutPanel();
            this.dgvPorts = new DataGridView();
            this.colSelect = new DataGridViewCheckBoxColumn();
            this.colIndex = new DataGridViewTextBoxColumn();
            this.colPort = new DataGridViewTextBoxColumn();
            this.colProgress = new DataGridViewTextBoxColumn();
            this.colStatus = new DataGridViewTextBoxColumn();
            this.colError = new DataGridViewTextBoxColumn();
            this.colStop = new DataGridViewButtonColumn();
            this.colLog = new DataGridViewButtonColumn();
            this.lblLogTitle = new Label();
            this.logCard = new RoundedPanel();
            this.logLayout = new TableLayoutPanel();
            this.tbLog = new ThemedTextBox();
            this.statusBar = new Panel();
            this.statusLayout = new TableLayoutPanel();
            this.lblFooterAnnouncement = new Label();
            this.lnkFooterSite = new LinkLabel();
            this.lnkFooterSupport = new LinkLabel();
            this.lblFooterMarket = new Label();
            this.lblFooterVersion = new Label();
            this.rootLayout.SuspendLayout();
            this.headerCard.SuspendLayout();
            this.headerLayout.SuspendLayout();
            this.brandRow.SuspendLayout();
            this.fileRow.SuspendLayout();
            this.settingsRow.SuspendLayout();
            this.flowCheckboxes.SuspendLayout();
            this.actionLayout.SuspendLayout();
            this.portsTitleRow.SuspendLayout();
            this.portsCard.SuspendLayout();
            this.portsLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPorts)).BeginInit();
            this.logCard.SuspendLayout();
            this.logLayout.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.statusLayout.SuspendLayout();
            this.SuspendLayout();
            //
            // rootLayout
            //
            this.rootLayout.ColumnCount = 1;
            this.rootLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.rootLayout.Controls.Add(this.headerCard, 0, 0);
            this.rootLayout.Controls.Add(this.actionLayout, 0, 1);
            this.rootLayout.Controls.Add(this.portsTitleRow, 0, 2);
            this.rootLayout.Controls.Add(this.portsCard, 0, 3);
            this.rootLayout.Controls.Add(this.lblLogTitle, 0, 4);
            this.rootLayout.Controls.Add(this.logCard, 0, 5);
            this.rootLayout.Dock = DockStyle.Fill;
            this.rootLayout.Name = "rootLayout";
            this.rootLayout.Padding = new Padding(16, 12, 16, 12);
            this.rootLayout.RowCount = 6;
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 132F));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 52F));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 154F));
            //
            // headerCard
            //
            this.headerCard.Controls.Add(this.headerLayout);
            this.headerCard.Dock = DockStyle.Fill;
            this.headerCard.Margin = new Padding(0);
            this.headerCard.Name = "headerCard";
            this.headerCard.Padding = new Padding(14, 6, 14, 6);
            //
            // headerLayout
            //
            this.headerLayout.ColumnCount = 1;
            this.headerLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.headerLayout.Controls.Add(this.brandRow, 0, 0);
            this.headerLayout.Controls.Add(this.fileRow, 0, 1);
            this.headerLayout.Controls.Add(this.settingsRow, 0, 2);
            this.headerLayout.Dock = DockStyle.Fill;
            this.headerLayout.Margin = new Padding(0);
            this.headerLayout.Name = "headerLayout";
            this.headerLayout.RowCount = 3;
            this.headerLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            this.headerLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            this.headerLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 33.34F));
            //
            // brandRow
            //
            this.brandRow.ColumnCount = 5;
            this.brandRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.brandRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.brandRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.brandRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.brandRow.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            this.brandRow.Controls.Add(this.lblBrand, 0, 0);
            this.brandRow.Controls.Add(this.chkShowLog, 1, 0);
            this.brandRow.Controls.Add(this.btnAccount, 2, 0);
            this.brandRow.Controls.Add(this.lblLanguage, 3, 0);
            this.brandRow.Controls.Add(this.cmbLanguage, 4, 0);
            this.brandRow.Dock = DockStyle.Fill;
            this.brandRow.Margin = new Padding(0);
            this.brandRow.Name = "brandRow";
            this.brandRow.RowCount = 1;
            this.brandRow.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // lblBrand
            //
            this.lblBrand.AutoEllipsis = true;
            this.lblBrand.Dock = DockStyle.Fill;
            this.lblBrand.Font = new Font("Segoe UI", 14F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblBrand.Margin = new Padding(0);
            this.lblBrand.Name = "lblBrand";
            this.lblBrand.TextAlign = ContentAlignment.MiddleLeft;
            //
            // chkShowLog
            //
            this.chkShowLog.Anchor = AnchorStyles.Left;
            this.chkShowLog.AutoSize = true;
            this.chkShowLog.Margin = new Padding(8, 0, 8, 0);
            this.chkShowLog.Name = "chkShowLog";
            this.chkShowLog.UseVisualStyleBackColor = true;
            this.chkShowLog.CheckedChanged += new System.EventHandler(this.ChkShowLog_CheckedChanged);
            //
            // btnAccount
            //
            this.btnAccount.Anchor = AnchorStyles.Left;
            this.btnAccount.AutoSize = true;
            this.btnAccount.Margin = new Padding(0, 0, 12, 0);
            this.btnAccount.MinimumSize = new Size(110, 32);
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new Size(110, 32);
            this.btnAccount.Click += new System.EventHandler(this.BtnAccount_Click);
            //
            // lblLanguage
            //
            this.lblLanguage.Anchor = AnchorStyles.Left;
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Margin = new Padding(0, 0, 6, 0);
            this.lblLanguage.Name = "lblLanguage";
            //
            // cmbLanguage
            //
            this.cmbLanguage.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLanguage.Items.AddRange(new object[] {
            "Auto",
            "English",
            "Español (España)",
            "Español (México)",
            "Português (Brasil)",
            "Deutsch",
            "Français",
            "日本語",
            "한국어",
            "简体中文",
            "Русский",
            "Italiano",
            "العربية",
            "हिन्दी",
            "Bahasa Indonesia",
            "Türkçe",
            "Tiếng Việt",
            "Nederlands (België)",
            "Français (Canada)",
            "Čeština",
            "Suomi",
            "繁體中文 (香港)",
            "עברית",
            "Bahasa Melayu",
            "Malti",
            "العربية (المغرب)",
            "Filipino",
            "Svenska",
            "Deutsch (Schweiz)"});
            this.cmbLanguage.Margin = new Padding(0);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbLanguage_SelectedIndexChanged);
            //
            // fileRow
            //
            this.fileRow.ColumnCount = 5;
            this.fileRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.fileRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.fileRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.fileRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.fileRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.fileRow.Controls.Add(this.lblFile, 0, 0);
            this.fileRow.Controls.Add(this.cmbFile, 1, 0);
            this.fileRow.Controls.Add(this.btnBrowse, 2, 0);
            this.fileRow.Controls.Add(this.btnClearHistory, 3, 0);
            this.fileRow.Controls.Add(this.btnConfigHelp, 4, 0);
            this.fileRow.Dock = DockStyle.Fill;
            this.fileRow.Margin = new Padding(0);
            this.fileRow.Name = "fileRow";
            this.fileRow.RowCount = 1;
            this.fileRow.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // lblFile
            //
            this.lblFile.Anchor = AnchorStyles.Left;
            this.lblFile.AutoSize = true;
            this.lblFile.Margin = new Padding(0, 0, 6, 0);
            this.lblFile.Name = "lblFile";
            //
            // cmbFile
            //
            this.cmbFile.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.cmbFile.DropDownStyle = ComboBoxStyle.DropDown;
            this.cmbFile.Margin = new Padding(0, 0, 8, 0);
            this.cmbFile.Name = "cmbFile";
            //
            // btnBrowse
            //
            this.btnBrowse.Anchor = AnchorStyles.Left;
            this.btnBrowse.AutoSize = true;
            this.btnBrowse.Margin = new Padding(0, 0, 8, 0);
            this.btnBrowse.MinimumSize = new Size(90, 32);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(90, 32);
            this.btnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            //
            // btnClearHistory
            //
            this.btnClearHistory.Anchor = AnchorStyles.Left;
            this.btnClearHistory.AutoSize = true;
            this.btnClearHistory.Margin = new Padding(0, 0, 8, 0);
            this.btnClearHistory.MinimumSize = new Size(90, 32);
            this.btnClearHistory.Name = "btnClearHistory";
            this.btnClearHistory.Size = new Size(90, 32);
            this.btnClearHistory.Click += new System.EventHandler(this.BtnClearHistory_Click);
            //
            // btnConfigHelp
            //
            this.btnConfigHelp.Anchor = AnchorStyles.Left;
            this.btnConfigHelp.AutoSize = true;
            this.btnConfigHelp.Margin = new Padding(0);
            this.btnConfigHelp.MinimumSize = new Size(90, 32);
            this.btnConfigHelp.Name = "btnConfigHelp";
            this.btnConfigHelp.Size = new Size(90, 32);
            this.btnConfigHelp.Click += new System.EventHandler(this.BtnConfigHelp_Click);
            //
            // settingsRow
            //
            this.settingsRow.ColumnCount = 5;
            this.settingsRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.settingsRow.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.settingsRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.settingsRow.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.settingsRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.settingsRow.Controls.Add(this.lblBaud, 0, 0);
            this.settingsRow.Controls.Add(this.cmbBaud, 1, 0);
            this.settingsRow.Controls.Add(this.lblAddr, 2, 0);
            this.settingsRow.Controls.Add(this.tbAddr, 3, 0);
            this.settingsRow.Controls.Add(this.flowCheckboxes, 4, 0);
            this.settingsRow.Dock = DockStyle.Fill;
            this.settingsRow.Margin = new Padding(0);
            this.settingsRow.Name = "settingsRow";
            this.settingsRow.RowCount = 1;
            this.settingsRow.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // lblBaud
            //
            this.lblBaud.Anchor = AnchorStyles.Left;
            this.lblBaud.AutoSize = true;
            this.lblBaud.Margin = new Padding(0, 0, 6, 0);
            this.lblBaud.Name = "lblBaud";
            //
            // cmbBaud
            //
            this.cmbBaud.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.cmbBaud.DropDownStyle = ComboBoxStyle.DropDown;
            this.cmbBaud.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cmbBaud.Margin = new Padding(0, 0, 16, 0);
            this.cmbBaud.Name = "cmbBaud";
            this.cmbBaud.Text = "115200";
            //
            // lblAddr
            //
            this.lblAddr.Anchor = AnchorStyles.Left;
            this.lblAddr.AutoSize = true;
            this.lblAddr.Margin = new Padding(0, 0, 6, 0);
            this.lblAddr.Name = "lblAddr";
            //
            // tbAddr
            //
            this.tbAddr.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tbAddr.Margin = new Padding(0, 0, 16, 0);
            this.tbAddr.Name = "tbAddr";
            //
            // flowCheckboxes
            //
            this.flowCheckboxes.Controls.Add(this.chkFullErase);
            this.flowCheckboxes.Controls.Add(this.chkAutoRestart);
            this.flowCheckboxes.Dock = DockStyle.Fill;
            this.flowCheckboxes.Margin = new Padding(0);
            this.flowCheckboxes.Name = "flowCheckboxes";
            this.flowCheckboxes.WrapContents = true;
            //
            // chkFullErase
            //
            this.chkFullErase.AutoSize = true;
            this.chkFullErase.Margin = new Padding(0, 0, 16, 0);
            this.chkFullErase.Name = "chkFullErase";
            this.chkFullErase.UseVisualStyleBackColor = true;
            this.chkFullErase.CheckedChanged += new System.EventHandler(this.ChkFullErase_CheckedChanged);
            //
            // chkAutoRestart
            //
            this.chkAutoRestart.AutoSize = true;
            this.chkAutoRestart.Checked = true;
            this.chkAutoRestart.CheckState = CheckState.Checked;
            this.chkAutoRestart.Margin = new Padding(0);
            this.chkAutoRestart.Name = "chkAutoRestart";
            this.chkAutoRestart.UseVisualStyleBackColor = true;
            //
            // actionLayout
            //
            this.actionLayout.ColumnCount = 6;
            this.actionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.actionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.actionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.actionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.actionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.actionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.actionLayout.Controls.Add(this.btnRefresh, 0, 0);
            this.actionLayout.Controls.Add(this.btnListen, 1, 0);
            this.actionLayout.Controls.Add(this.btnStart, 2, 0);
            this.actionLayout.Controls.Add(this.btnStopAll, 3, 0);
            this.actionLayout.Controls.Add(this.btnExportAll, 4, 0);
            this.actionLayout.Dock = DockStyle.Fill;
            this.actionLayout.Margin = new Padding(0);
            this.actionLayout.Name = "actionLayout";
            this.actionLayout.RowCount = 1;
            this.actionLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // btnRefresh
            //
            this.btnRefresh.Anchor = AnchorStyles.Left;
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.Margin = new Padding(0, 0, 10, 0);
            this.btnRefresh.MinimumSize = new Size(120, 36);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(120, 36);
            this.btnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
            //
            // btnListen
            //
            this.btnListen.Anchor = AnchorStyles.Left;
            this.btnListen.AutoSize = true;
            this.btnListen.Margin = new Padding(0, 0, 10, 0);
            this.btnListen.MinimumSize = new Size(120, 36);
            this.btnListen.Name = "btnListen";
            this.btnListen.Size = new Size(120, 36);
            this.btnListen.Click += new System.EventHandler(this.BtnListen_Click);
            //
            // btnStart
            //
            this.btnStart.Anchor = AnchorStyles.Left;
            this.btnStart.AutoSize = true;
            this.btnStart.Enabled = false;
            this.btnStart.Margin = new Padding(0, 0, 10, 0);
            this.btnStart.MinimumSize = new Size(120, 36);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(120, 36);
            this.btnStart.Click += new System.EventHandler(this.BtnStart_Click);
            //
            // btnStopAll
            //
            this.btnStopAll.Anchor = AnchorStyles.Left;
            this.btnStopAll.AutoSize = true;
            this.btnStopAll.Margin = new Padding(0, 0, 10, 0);
            this.btnStopAll.MinimumSize = new Size(120, 36);
            this.btnStopAll.Name = "btnStopAll";
            this.btnStopAll.Size = new Size(120, 36);
            this.btnStopAll.Click += new System.EventHandler(this.BtnStopAll_Click);
            //
            // btnExportAll
            //
            this.btnExportAll.Anchor = AnchorStyles.Left;
            this.btnExportAll.AutoSize = true;
            this.btnExportAll.Margin = new Padding(0);
            this.btnExportAll.MinimumSize = new Size(120, 36);
            this.btnExportAll.Name = "btnExportAll";
            this.btnExportAll.Size = new Size(120, 36);
            this.btnExportAll.Click += new System.EventHandler(this.BtnExportAll_Click);
            //
            // portsTitleRow
            //
            this.portsTitleRow.ColumnCount = 2;
            this.portsTitleRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.portsTitleRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.portsTitleRow.Controls.Add(this.lblPortsTitle, 0, 0);
            this.portsTitleRow.Controls.Add(this.lblPortsCount, 1, 0);
            this.portsTitleRow.Dock = DockStyle.Fill;
            this.portsTitleRow.Margin = new Padding(0);
            this.portsTitleRow.Name = "portsTitleRow";
            this.portsTitleRow.RowCount = 1;
            this.portsTitleRow.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // lblPortsTitle
            //
            this.lblPortsTitle.Anchor = AnchorStyles.Left;
            this.lblPortsTitle.AutoSize = true;
            this.lblPortsTitle.Font = new Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblPortsTitle.Margin = new Padding(0);
            this.lblPortsTitle.Name = "lblPortsTitle";
            //
            // lblPortsCount
            //
            this.lblPortsCount.Anchor = AnchorStyles.Right;
            this.lblPortsCount.AutoSize = true;
            this.lblPortsCount.Margin = new Padding(0);
            this.lblPortsCount.Name = "lblPortsCount";
            //
            // portsCard
            //
            this.portsCard.Controls.Add(this.portsLayout);
            this.portsCard.Dock = DockStyle.Fill;
            this.portsCard.Margin = new Padding(0);
            this.portsCard.Name = "portsCard";
            this.portsCard.Padding = new Padding(8);
            //
            // portsLayout
            //
            this.portsLayout.ColumnCount = 1;
            this.portsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.portsLayout.Controls.Add(this.dgvPorts, 0, 0);
            this.portsLayout.Dock = DockStyle.Fill;
            this.portsLayout.Margin = new Padding(0);
            this.portsLayout.Name = "portsLayout";
            this.portsLayout.RowCount = 1;
            this.portsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // dgvPorts
            //
            this.dgvPorts.AllowUserToAddRows = false;
            this.dgvPorts.AllowUserToDeleteRows = false;
            this.dgvPorts.AllowUserToResizeRows = false;
            this.dgvPorts.BorderStyle = BorderStyle.None;
            this.dgvPorts.ColumnHeadersHeight = 36;
            this.dgvPorts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPorts.Columns.AddRange(new DataGridViewColumn[] {
            this.colSelect,
            this.colIndex,
            this.colPort,
            this.colProgress,
            this.colStatus,
            this.colError,
            this.colStop,
            this.colLog});
            this.dgvPorts.Dock = DockStyle.Fill;
            this.dgvPorts.Margin = new Padding(0);
            this.dgvPorts.MultiSelect = false;
            this.dgvPorts.Name = "dgvPorts";
            this.dgvPorts.ReadOnly = true;
            this.dgvPorts.RowHeadersVisible = false;
            this.dgvPorts.RowTemplate.Height = 40;
            this.dgvPorts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvPorts.CellClick += new DataGridViewCellEventHandler(this.DgvPorts_CellClick);
            this.dgvPorts.CellContentClick += new DataGridViewCellEventHandler(this.DgvPorts_CellContentClick);
            //
            // colSelect
            //
            this.colSelect.Name = "colSelect";
            this.colSelect.Width = 44;
            //
            // colIndex
            //
            this.colIndex.Name = "colIndex";
            this.colIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colIndex.Width = 56;
            //
            // colPort
            //
            this.colPort.Name = "colPort";
            this.colPort.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colPort.Width = 110;
            //
            // colProgress
            //
            this.colProgress.Name = "colProgress";
            this.colProgress.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colProgress.Width = 150;
            //
            // colStatus
            //
            this.colStatus.Name = "colStatus";
            this.colStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colStatus.Width = 150;
            //
            // colError
            //
            this.colError.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colError.MinimumWidth = 120;
            this.colError.Name = "colError";
            this.colError.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // colStop
            //
            this.colStop.FlatStyle = FlatStyle.Flat;
            this.colStop.Name = "colStop";
            this.colStop.UseColumnTextForButtonValue = true;
            this.colStop.Width = 80;
            //
            // colLog
            //
            this.colLog.FlatStyle = FlatStyle.Flat;
            this.colLog.Name = "colLog";
            this.colLog.UseColumnTextForButtonValue = true;
            this.colLog.Width = 80;
            //
            // lblLogTitle
            //
            this.lblLogTitle.Dock = DockStyle.Fill;
            this.lblLogTitle.Font = new Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblLogTitle.Margin = new Padding(0);
            this.lblLogTitle.Name = "lblLogTitle";
            this.lblLogTitle.TextAlign = ContentAlignment.MiddleLeft;
            //
            // logCard
            //
            this.logCard.Controls.Add(this.logLayout);
            this.logCard.Dock = DockStyle.Fill;
            this.logCard.Margin = new Padding(0);
            this.logCard.Name = "logCard";
            this.logCard.Padding = new Padding(8);
            //
            // logLayout
            //
            this.logLayout.ColumnCount = 1;
            this.logLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.logLayout.Controls.Add(this.tbLog, 0, 0);
            this.logLayout.Dock = DockStyle.Fill;
            this.logLayout.Margin = new Padding(0);
            this.logLayout.Name = "logLayout";
            this.logLayout.RowCount = 1;
            this.logLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // tbLog
            //
            this.tbLog.BorderStyle = BorderStyle.None;
            this.tbLog.Dock = DockStyle.Fill;
            this.tbLog.Margin = new Padding(0);
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            //
            // statusBar
            //
            this.statusBar.Controls.Add(this.statusLayout);
            this.statusBar.Dock = DockStyle.Bottom;
            this.statusBar.Name = "statusBar";
            this.statusBar.Padding = new Padding(16, 1, 16, 0);
            this.statusBar.Size = new Size(1120, 34);
            this.statusBar.Paint += new PaintEventHandler(this.StatusBar_Paint);
            //
            // statusLayout
            //
            this.statusLayout.ColumnCount = 5;
            this.statusLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.statusLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.statusLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.statusLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.statusLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.statusLayout.Controls.Add(this.lblFooterAnnouncement, 0, 0);
            this.statusLayout.Controls.Add(this.lnkFooterSite, 1, 0);
            this.statusLayout.Controls.Add(this.lnkFooterSupport, 2, 0);
            this.statusLayout.Controls.Add(this.lblFooterMarket, 3, 0);
            this.statusLayout.Controls.Add(this.lblFooterVersion, 4, 0);
            this.statusLayout.Dock = DockStyle.Fill;
            this.statusLayout.Margin = new Padding(0);
            this.statusLayout.Name = "statusLayout";
            this.statusLayout.RowCount = 1;
            this.statusLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            //
            // lblFooterAnnouncement
            //
            this.lblFooterAnnouncement.AutoEllipsis = true;
            this.lblFooterAnnouncement.Dock = DockStyle.Fill;
            this.lblFooterAnnouncement.Margin = new Padding(0);
            this.lblFooterAnnouncement.Name = "lblFooterAnnouncement";
            this.lblFooterAnnouncement.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lnkFooterSite
            //
            this.lnkFooterSite.Anchor = AnchorStyles.Left;
            this.lnkFooterSite.AutoSize = true;
            this.lnkFooterSite.Margin = new Padding(12, 0, 0, 0);
            this.lnkFooterSite.Name = "lnkFooterSite";
            this.lnkFooterSite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LnkFooterSite_LinkClicked);
            //
            // lnkFooterSupport
            //
            this.lnkFooterSupport.Anchor = AnchorStyles.Left;
            this.lnkFooterSupport.AutoSize = true;
            this.lnkFooterSupport.Margin = new Padding(12, 0, 0, 0);
            this.lnkFooterSupport.Name = "lnkFooterSupport";
            this.lnkFooterSupport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LnkFooterSupport_LinkClicked);
            //
            // lblFooterMarket
            //
            this.lblFooterMarket.Anchor = AnchorStyles.Left;
            this.lblFooterMarket.AutoSize = true;
            this.lblFooterMarket.Margin = new Padding(12, 0, 0, 0);
            this.lblFooterMarket.Name = "lblFooterMarket";
            //
            // lblFooterVersion
            //
            this.lblFooterVersion.Anchor = AnchorStyles.Left;
            this.lblFooterVersion.AutoSize = true;
            this.lblFooterVersion.Margin = new Padding(12, 0, 0, 0);
            this.lblFooterVersion.Name = "lblFooterVersion";
            //
            // MultiPortDownloadForm
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(1120, 760);
            // rootLayout goes in before statusBar: docking runs from the last child back, so the
            // bottom bar takes its strip before the fill layout gets the rest.
            this.Controls.Add(this.rootLayout);
            this.Controls.Add(this.statusBar);
            this.MinimumSize = new Size(980, 640);
            this.Name = "MultiPortDownloadForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.rootLayout.ResumeLayout(false);
            this.rootLayout.PerformLayout();
            this.headerCard.ResumeLayout(false);
            this.headerLayout.ResumeLayout(false);
            this.brandRow.ResumeLayout(false);
            this.brandRow.PerformLayout();
            this.fileRow.ResumeLayout(false);
            this.fileRow.PerformLayout();
            this.settingsRow.ResumeLayout(false);
            this.settingsRow.PerformLayout();
            this.flowCheckboxes.ResumeLayout(false);
            this.flowCheckboxes.PerformLayout();
            this.actionLayout.ResumeLayout(false);
            this.actionLayout.PerformLayout();
            this.portsTitleRow.ResumeLayout(false);
            this.portsTitleRow.PerformLayout();
            this.portsCard.ResumeLayout(false);
            this.portsLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPorts)).EndInit();
            this.logCard.ResumeLayout(false);
            this.logLayout.ResumeLayout(false);
            this.logLayout.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusLayout.ResumeLayout(false);
            this.statusLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
