/*
 * A multi-port firmware download window. At runtime the constructor scales the layout for DPI,
 * replaces the native scroll bars, then loads settings, language, account login, file history and
 * the port list in a fixed order. Two themed scroll bars track the log text box and the port grid;
 * most of their range updates are queued with BeginInvoke so they read settled state. Login
 * changes raised by the `_orderPay` integration are marshalled to the UI thread, reported through
 * TrackEvent, and shown on the account button and in the busy state. Per-run counters guarded by
 * `_flowLock` are reset by BeginFlow and timed by ElapsedFlowMs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    public partial class MultiPortDownloadForm : Form
    {
        private const int MaxHistoryCount = 10;
        private const string SupportEmail = "support@zalvoria.com";
        private const string SiteUrl = "https://www.zalvoria.com";
        private const string SiteLabel = "www.zalvoria.com";
        private readonly ToolTip addrToolTip = new ToolTip();
        private DtrRtsMapping _bootPinMapping;
        private const int LogTitleRowHeight = 32;
        private const int LogCardRowHeight = 154;
        private readonly ToolTip footerToolTip = new ToolTip();
        /// <summary>
        /// Keys ignore case, so "COM3" and "com3" share one entry. CountRunningPorts counts entries
        /// here whose Isp reports a running download.
        /// </summary>
        private readonly Dictionary<string, PortTaskInfo> portTasks = new Dictionary<string, PortTaskInfo>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Both this path and the settings path point into the same subfolder of the current user's
        /// local application-data folder.
        /// </summary>
        private readonly string _historyFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Stm32MultiComPortUpgrade",
            "firmware_history.txt");
        private readonly string _settingsFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Stm32MultiComPortUpgrade",
            "settings.ini");
        /// <summary>
        /// Lookups here ignore key case, so "language" and "Language" find the same value.
        /// </summary>
        private readonly Dictionary<string, string> _savedSettings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private UiLanguage _language;
        private LanguageChoice _languageChoice;
        private OrderPayIntegration _orderPay;
        private bool _isLoggedIn;
        /// <summary>
        /// Holds the tag of whichever path opened the login dialog, "auto_login" or "manual_login".
        /// The success and cancel handlers report that tag and then clear it.
        /// </summary>
        private string _loginActionPending;
        /// <summary>
        /// Limits success reporting to one "login_flow" success event per session; only a "logout"
        /// or "expired" reason sets it back to false.
        /// </summary>
        private bool _loginSuccessReported;
        /// <summary>
        /// Both coordinates are negative, so the starting value can never match a real grid cell.
        /// </summary>
        private Point _hoverCell = new Point(-1, -1);
        /// <summary>
        /// BeginFlow writes this under `_flowLock`; volatile lets readers that skip the lock still
        /// see the newest id.
        /// </summary>
        private volatile string _flowId;
        /// <summary>
        /// Holds the UTC ticks at which the current flow began, with 0 meaning no flow has begun.
        /// It is written with Interlocked.Exchange and read with Interlocked.Read so a 64-bit value
        /// is never torn on a 32-bit process.
        /// </summary>
        private long _flowStartTicks;
        /// <summary>
        /// BeginFlow seeds this from config.PortCount and sets the three outcome counters below to
        /// zero, all under `_flowLock`.
        /// </summary>
        private int _flowPendingPorts;
        private int _flowSuccessCount;
        private int _flowFailedCount;
        private int _flowStoppedCount;
        private FlowConfig _flowConfig;
        private readonly object _flowLock = new object();
        private int _nextPortSeq = 1;
        /// <summary>
        /// True only while InitializeLanguage sets the language combo's index and applies the
        /// language. The finally block clears it even if ApplyLanguage throws.
        /// </summary>
        private bool _isApplyingLanguage;
        private int _portCount;
        private int _statusSpinFrame;
        /// <summary>
        /// Being a Windows Forms timer, it raises Tick on the UI thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer _statusAnimTimer = new System.Windows.Forms.Timer();
        private readonly ThemedScrollBar _logScroll = new ThemedScrollBar();
        private readonly ThemedScrollBar _portScroll = new ThemedScrollBar();
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel rootLayout;
        private RoundedPanel headerCard;
        private TableLayoutPanel headerLayout;
        private TableLayoutPanel brandRow;
        private Label lblBrand;
        private CheckBox chkShowLog;
        private FlatButton btnAccount;
        private Label lblLanguage;
        private RoundedComboBox cmbLanguage;
        private TableLayoutPanel fileRow;
        private Label lblFile;
        private RoundedComboBox cmbFile;
        private FlatButton btnBrowse;
        private FlatButton btnClearHistory;
        private FlatButton btnConfigHelp;
        private TableLayoutPanel settingsRow;
        private Label lblBaud;
        private RoundedComboBox cmbBaud;
        private Label lblAddr;
        private RoundedTextBox tbAddr;
        private FlowLayoutPanel flowCheckboxes;
        private CheckBox chkFullErase;
        private CheckBox chkAutoRestart;
        private RoundedPanel portsCard;
        private TableLayoutPanel portsLayout;
        private TableLayoutPanel portsTitleRow;
        private Label lblPortsTitle;
        private Label lblPortsCount;
        private DataGridView dgvPorts;
        private RoundedPanel logCard;
        private TableLayoutPanel logLayout;
        private Label lblLogTitle;
        private ThemedTextBox tbLog;
        private TableLayoutPanel actionLayout;
        private FlatButton btnRefresh;
        private FlatButton btnListen;
        private FlatButton btnStart;
        private FlatButton btnStopAll;
        private FlatButton btnExportAll;
        private Panel statusBar;
        private TableLayoutPanel statusLayout;
        private Label lblFooterAnnouncement;
        private LinkLabel lnkFooterSite;
        private LinkLabel lnkFooterSupport;
        private Label lblFooterMarket;
        private Label lblFooterVersion;
        private DataGridViewCheckBoxColumn colSelect;
        private DataGridViewTextBoxColumn colIndex;
        private DataGridViewTextBoxColumn colPort;
        private DataGridViewTextBoxColumn colProgress;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewTextBoxColumn colError;
        private DataGridViewButtonColumn colStop;
        private DataGridViewButtonColumn colLog;
        /// <summary>
        /// The order below matters. InitializeComponent must create the controls before
        /// ApplyDpiMetrics rescales them. SetupThemedScrollBars must also run before the
        /// design-time return so the designer shows the same layout. After that return,
        /// T("FormTitle") is read only once InitializeLanguage has applied the chosen language, and
        /// InitializeOrderPay hands `_language` to the integration, so it has to follow. LoadPorts
        /// runs last.
        /// </summary>
        public MultiPortDownloadForm()
        {
            InitializeComponent();
            ApplyDpiMetrics();
            SetupThemedScrollBars();

            // Designer-time rendering constructs the designer's instance, not the
            // one actually shown; everything below touches device and file state,
            // so it only runs for a real (runtime) construction.
            if (IsInDesignMode())
            {
                return;
            }

            // Wrapped rows change FlowLayoutPanel.Height, which pushes the action row
            // by the same amount: keep the subtitle gap constant for the measured state.
            flowCheckboxes.SizeChanged += (s, e) => UpdateCheckboxFlowPadding();

            LoadSettings();
            ApplyAppIcon();
            InitializeVisualStyle();
            InitializeFlashAddrInput();
            ConfigureDgvProgressColumn();
            InitializeLanguage();
            MsixDesktopShortcut.EnsureCreated(T("FormTitle"));
            InitializeOrderPay();
            ApplySavedSettings();
            UpdateLogSectionVisibility();
            LoadFileHistory();
            RestoreSavedFirmware();
            LoadPorts("startup");
        }
        private static bool IsInDesignMode()
        {
            // LicenseManager reports Designtime while the form designer is building its own
            // instance.
            return System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime;
        }

        private void ApplyDpiMetrics()
        {
            // The 1.001 tolerance treats a scale that differs from 1 only by float rounding as
            // plain 100%. At that scale nothing here runs, including the combo-to-cell hooks.
            if (UiTheme.DpiScale <= 1.001f)
            {
                return;  // 100% 缩放下布局与设计器基线一致，无需任何修正。
            }

            foreach (DataGridViewColumn column in dgvPorts.Columns)
            {
                int width = column.Width;
                int minWidth = column.MinimumWidth;
                // Only fixed-width columns get a scaled Width, because fill and auto-size columns
                // work out their own widths. Every column gets a scaled MinimumWidth.
                if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
                {
                    column.Width = UiTheme.Scale(width);
                }
                column.MinimumWidth = UiTheme.Scale(minWidth);
            }
            dgvPorts.RowTemplate.Height = UiTheme.Scale(dgvPorts.RowTemplate.Height);
            dgvPorts.ColumnHeadersHeight = UiTheme.Scale(dgvPorts.ColumnHeadersHeight);

            tbAddr.ApplyDpiLayout();

            foreach (RoundedComboBox combo in new[] { cmbLanguage, cmbFile, cmbBaud })
            {
                HookComboToCell(combo);
            }
            // Leaves room for nine items plus a small scaled border, capped at 60% of the screen's
            // working-area height. For example, with ItemHeight 30 the list is 270 plus Scale(4),
            // and on a 1040-pixel work area the cap is 624. Math.Max keeps a zero ItemHeight from
            // producing an empty list.
            cmbLanguage.DropDownHeight = Math.Min(
                UiTheme.Scale(4) + 9 * Math.Max(1, cmbLanguage.ItemHeight),
                (int)(Screen.FromControl(this).WorkingArea.Height * 0.6));
        }

        private static void HookComboToCell(RoundedComboBox combo)
        {
            // Only combos placed directly in a TableLayoutPanel are handled; any other parent
            // leaves the combo alone.
            TableLayoutPanel panel = combo.Parent as TableLayoutPanel;
            if (panel == null)
            {
                return;
            }
            // TableLayoutPanel 按 Auto 行高重算并纵向铺满单元格，再回写所有 bounds，
            // 覆盖掉自己设置的下沉位置；监听 Layout 事件在回写之后再压回去。
            panel.Layout += (s, e) => FitComboToCell(combo);
            // Fits the combo once right away, because the Layout handler only runs on the panel's
            // next layout pass.
            FitComboToCell(combo);
        }

        /// <summary>
        /// Centres the combo vertically in its table row and caps its height. For example, with row
        /// heights {40, 60}, the combo in row 1, margins of 3 top and 3 bottom, padding top 0 and a
        /// scaled cap of 51, cellHeight is 54 and height is 51. Then top is 3 + 40 + (54 - 51) / 2
        /// = 44, and ItemHeight becomes 45.
        /// </summary>
        private static void FitComboToCell(RoundedComboBox combo)
        {
            TableLayoutPanel panel = combo.Parent as TableLayoutPanel;
            if (panel == null)
            {
                return;
            }
            TableLayoutPanelCellPosition position = panel.GetCellPosition(combo);
            int[] rowHeights = panel.GetRowHeights();
            // GetCellPosition returns a negative row for a control not placed in a cell, so this
            // check also covers that case.
            if (position.Row < 0 || position.Row >= rowHeights.Length)
            {
                return;
            }
            int cellHeight = rowHeights[position.Row] - combo.Margin.Vertical;
            // 行高已被压到下拉框之下时保留整行高度，不再向下挤压。
            if (cellHeight < UiTheme.Scale(24))
            {
                return;
            }
            // 控件高度上限取 34 逻辑像素。
            int height = Math.Min(cellHeight, UiTheme.Scale(34));
            int top = panel.Padding.Top + combo.Margin.Top;
            for (int row = 0; row < position.Row; row++)
            {
                top += rowHeights[row];
            }
            top += (cellHeight - height) / 2;
            // ItemHeight 随高度联动，留出边框与上下内边距。
            int itemHeight = Math.Max(height - 6, UiTheme.Scale(20));
            // Returns when nothing would change, so the Layout handler does not keep setting
            // bounds and starting new layout passes.
            if (combo.Height == height && combo.Top == top && combo.ItemHeight == itemHeight)
            {
                return;
            }
            combo.ItemHeight = itemHeight;
            combo.SetBounds(combo.Left, top, combo.Width, height);
        }

        private void SetupThemedScrollBars()
        {
            // Each host table gets two columns: the content fills the first, and a fixed column of
            // 12 logical pixels holds the themed bar.
            logLayout.ColumnCount = 2;
            logLayout.ColumnStyles.Clear();
            logLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            logLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, UiTheme.Scale(12)));
            logLayout.SetCellPosition(tbLog, new TableLayoutPanelCellPosition(0, 0));
            _logScroll.Dock = DockStyle.Fill;
            _logScroll.Margin = new Padding(UiTheme.Scale(2), 0, 0, 0);
            _logScroll.BackColor = UiTheme.LogBack;
            _logScroll.ValueChanged += (s, e) => tbLog.ScrollToLine(_logScroll.Value);
            logLayout.Controls.Add(_logScroll, 1, 0);
            // The range is read on a queued call so the text box has finished its own scroll and
            // line update first.
            tbLog.ScrollChanged += (s, e) => BeginInvokeDeferred(UpdateLogScrollBar);

            portsLayout.ColumnCount = 2;
            portsLayout.ColumnStyles.Clear();
            portsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            portsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, UiTheme.Scale(12)));
            portsLayout.SetCellPosition(dgvPorts, new TableLayoutPanelCellPosition(0, 0));
            _portScroll.Dock = DockStyle.Fill;
            _portScroll.Margin = new Padding(UiTheme.Scale(2), 0, 0, 0);
            _portScroll.BackColor = UiTheme.CardBack;
            _portScroll.ValueChanged += (s, e) => ScrollPortsTo(_portScroll.Value);
            portsLayout.Controls.Add(_portScroll, 1, 0);
            // The native bars are turned off, so the grid's scroll state reaches the user only
            // through `_portScroll`. The events below keep its range current.
            dgvPorts.ScrollBars = ScrollBars.None;
            dgvPorts.Scroll += (s, e) => UpdatePortScrollBar();
            dgvPorts.MouseWheel += DgvPorts_MouseWheel;
            // Adding rows, removing rows and resizing go through the queued update so the grid has
            // laid out the change before the visible count is read. Scroll updates at once.
            dgvPorts.RowsAdded += (s, e) => UpdatePortScrollBarDeferred();
            dgvPorts.RowsRemoved += (s, e) => UpdatePortScrollBarDeferred();
            dgvPorts.ClientSizeChanged += (s, e) => UpdatePortScrollBarDeferred();
        }
        private void UpdateLogScrollBar()
        {
            if (tbLog == null || tbLog.IsDisposed)
            {
                return;
            }
            // The arguments are the total lines, how many lines fit, and the first line shown.
            _logScroll.SetRange(tbLog.LineCount, tbLog.VisibleLineCount, tbLog.FirstVisibleLine);
        }

        private void UpdatePortScrollBarDeferred()
        {
            BeginInvokeDeferred(UpdatePortScrollBar);
        }

        // BeginInvoke 可能与 UI 线程随后释放句柄竞态；此处只负责“仍然安全则补做更新”。
        private void BeginInvokeDeferred(Action action)
        {
            // Unlike PostToUi, this always queues the action and drops it silently when the window
            // handle does not yet exist.
            if (action == null || IsDisposed || Disposing || !IsHandleCreated)
            {
                return;
            }

            try
            {
                BeginInvoke(action);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        // Marshal a UI update from any thread while tolerating a close/dispose race.
        private void PostToUi(Action action)
        {
            if (action == null || IsDisposed || Disposing)
            {
                return;
            }

            // On the UI thread the action runs inline right away; only calls from other threads
            // are queued.
            if (!InvokeRequired)
            {
                action();
                return;
            }

            try
            {
                BeginInvoke(action);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }
        private void UpdatePortScrollBar()
        {
            if (dgvPorts == null || dgvPorts.IsDisposed)
            {
                return;
            }
            int rowHeight = Math.Max(1, dgvPorts.RowTemplate.Height);
            // The grid is assumed to have uniform rows of the template height. For example, a
            // 300-pixel client area with a 32-pixel header and 30-pixel rows gives (300 - 32) / 30
            // = 8 visible rows; the result is never below 1.
            int visible = Math.Max(1, (dgvPorts.ClientSize.Height - dgvPorts.ColumnHeadersHeight) / rowHeight);
            int total = dgvPorts.Rows.Count;
            int first = 0;
            if (total > 0)
            {
                // If the read throws, first stays at 0.
                try { first = dgvPorts.FirstDisplayedScrollingRowIndex; }
                catch { }
            }
            _portScroll.SetRange(total, visible, first);
        }

        private void ScrollPortsTo(int row)
        {
            // Out-of-range targets are ignored, which keeps a wheel step past the last row from
            // doing anything.
            if (row < 0 || row >= dgvPorts.Rows.Count)
            {
                return;
            }
            // Any exception from setting the first displayed row is swallowed, and the grid keeps
            // its current position.
            try { dgvPorts.FirstDisplayedScrollingRowIndex = row; }
            catch { }
        }

        private void DgvPorts_MouseWheel(object sender, MouseEventArgs e)
        {
            int first = 0;
            if (dgvPorts.Rows.Count > 0)
            {
                try { first = dgvPorts.FirstDisplayedScrollingRowIndex; }
                catch { }
            }
            // Each wheel event moves exactly 3 rows in the direction of Delta, whatever its size.
            // For example, first=10 with Delta=+120 scrolls to row 7. A step past the top stops at
            // row 0; ScrollPortsTo ignores targets past the bottom.
            ScrollPortsTo(Math.Max(0, first - Math.Sign(e.Delta) * 3));
            UpdatePortScrollBar();
            // Marking the event handled keeps the grid's own wheel handling from scrolling a
            // second time.
            HandledMouseEventArgs handled = e as HandledMouseEventArgs;
            if (handled != null)
            {
                handled.Handled = true;
            }
        }
        private void ApplyAppIcon()
        {
            try
            {
                // Read the icon from the assembly's embedded manifest resources.
                System.Reflection.Assembly assembly = GetType().Assembly;
                // Takes the first embedded resource whose name ends in ".app.ico". When none is
                // found the stream is null and no icon is set.
                string resourceName = assembly.GetManifestResourceNames()
                    .FirstOrDefault(x => x.EndsWith(".app.ico", StringComparison.OrdinalIgnoreCase));
                using (Stream iconStream = resourceName == null ? null : assembly.GetManifestResourceStream(resourceName))
                {
                    if (iconStream != null)
                    {
                        Icon = new Icon(iconStream);
                    }
                }
            }
            catch (Exception)
            {
                // Keep default form icon if missing.
            }
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The queued work runs only after the Shown event has been processed, so the window is
            // already visible before any login dialog opens.
            BeginInvoke(new Action(() =>
            {
                if (IsDisposed || Disposing)
                {
                    return;
                }
                ClearComboSelections();
                UpdateCheckboxFlowPadding();
                EnsureOrderPayLogin();
                if (btnStart.Enabled)
                {
                    // Focus goes to Start only when the refreshed busy state has left it enabled.
                    ActiveControl = btnStart;
                }
            }));
        }
        /// <summary>
        /// Moves the caret to the end of each editable combo with nothing selected, so the startup
        /// text does not appear highlighted.
        /// </summary>
        private void ClearComboSelections()
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (cmbFile != null)
            {
                cmbFile.SelectionStart = cmbFile.Text.Length;
                cmbFile.SelectionLength = 0;
            }

            if (cmbBaud != null)
            {
                cmbBaud.SelectionStart = cmbBaud.Text.Length;
                cmbBaud.SelectionLength = 0;
            }
        }
        private void InitializeVisualStyle()
        {
            BackColor = UiTheme.WindowBack;
            Font = UiTheme.CreateFont();
            lblFile.ForeColor = UiTheme.TextSecondary;
            lblBaud.ForeColor = UiTheme.TextSecondary;
            lblAddr.ForeColor = UiTheme.TextSecondary;
            lblLanguage.ForeColor = UiTheme.TextSecondary;
            chkShowLog.ForeColor = UiTheme.TextSecondary;
            chkFullErase.ForeColor = UiTheme.TextSecondary;
            chkAutoRestart.ForeColor = UiTheme.TextSecondary;
            cmbFile.BackColor = UiTheme.InputBack;
            cmbFile.ForeColor = UiTheme.TextPrimary;
            cmbBaud.BackColor = UiTheme.InputBack;
            cmbBaud.ForeColor = UiTheme.TextPrimary;
            cmbLanguage.BackColor = UiTheme.InputBack;
            cmbLanguage.ForeColor = UiTheme.TextPrimary;
            tbAddr.ForeColor = UiTheme.TextPrimary;
            tbLog.BackColor = UiTheme.LogBack;
            tbLog.ForeColor = UiTheme.TextPrimary;
            statusBar.BackColor = UiTheme.CardBack;
            statusLayout.BackColor = UiTheme.CardBack;
            lblFooterAnnouncement.ForeColor = UiTheme.TextSecondary;
            lblFooterMarket.ForeColor = UiTheme.TextSecondary;
            lblFooterVersion.ForeColor = UiTheme.TextSecondary;
            lnkFooterSite.LinkColor = UiTheme.Accent;
            lnkFooterSite.ActiveLinkColor = UiTheme.AccentHover;
            lnkFooterSite.VisitedLinkColor = UiTheme.Accent;
            lnkFooterSupport.LinkColor = UiTheme.Accent;
            lnkFooterSupport.ActiveLinkColor = UiTheme.AccentHover;
            lnkFooterSupport.VisitedLinkColor = UiTheme.Accent;
            dgvPorts.BackgroundColor = UiTheme.CardBack;
            dgvPorts.GridColor = UiTheme.GridLine;
            // Header visual styles must be off, or the header colours set below would not show.
            dgvPorts.EnableHeadersVisualStyles = false;
            dgvPorts.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.BackColor = UiTheme.GridHeaderBack;
            headerStyle.ForeColor = UiTheme.TextSecondary;
            headerStyle.SelectionBackColor = UiTheme.GridHeaderBack;
            headerStyle.SelectionForeColor = UiTheme.TextSecondary;
            headerStyle.Font = UiTheme.CreateFont(9f, FontStyle.Bold);
            headerStyle.Padding = new Padding(8, 0, 8, 0);
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvPorts.ColumnHeadersDefaultCellStyle = headerStyle;
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.BackColor = Color.White;
            cellStyle.ForeColor = UiTheme.TextPrimary;
            cellStyle.SelectionBackColor = UiTheme.RowSelected;
            cellStyle.SelectionForeColor = UiTheme.TextPrimary;
            cellStyle.Font = UiTheme.CreateFont(9f);
            cellStyle.Padding = new Padding(8, 0, 8, 0);
            dgvPorts.DefaultCellStyle = cellStyle;
            // Only BackColor is set here, so alternate rows take their font, padding and selection
            // colours from DefaultCellStyle.
            DataGridViewCellStyle altStyle = new DataGridViewCellStyle();
            altStyle.BackColor = UiTheme.RowAlternate;
            dgvPorts.AlternatingRowsDefaultCellStyle = altStyle;
            colSelect.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colIndex.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colIndex.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }
        private void InitializeLanguage()
        {
            _isApplyingLanguage = true;
            try
            {
                LanguageChoice saved = ParseLanguageSetting(GetSavedSetting("Language"));
                // The cast assumes the combo lists its items in the same order as the
                // LanguageChoice values.
                cmbLanguage.SelectedIndex = (int)saved;
                ApplyLanguage(saved);
            }
            finally
            {
                _isApplyingLanguage = false;
            }
            ClearComboSelections();
        }
        /// <summary>
        /// If setup fails, `_orderPay` stays null. The members that use it then fall back:
        /// TrackEvent does nothing, EnsureOrderPayLogin only refreshes state, and the account
        /// button shows an error.
        /// </summary>
        private void InitializeOrderPay()
        {
            try
            {
                _orderPay = new OrderPayIntegration();
                _orderPay.LoginStateChanged += OnOrderPayLoginStateChanged;
                _orderPay.SetLanguage(_language);
                _isLoggedIn = _orderPay.IsLoggedIn;
            }
            catch (Exception ex)
            {
                _orderPay = null;
                _isLoggedIn = false;
                AppendLog(string.Format(T("MsgOrderPayInitFailed"), ex.Message));
            }
            UpdateAccountButtonText();
        }
        private void EnsureOrderPayLogin()
        {
            if (_orderPay == null)
            {
                RefreshLoginState(null);
                return;
            }

            if (!_orderPay.IsLoggedIn)
            {
                // The tag is set before the dialog opens, so the success or cancel handlers can
                // report this login as automatic.
                _loginActionPending = "auto_login";
                try
                {
                    _orderPay.ShowLoginIfNeeded(this, new OrderPayLoginCallbackBridge(this));
                }
                catch (Exception ex)
                {
                    _loginActionPending = null;
                    AppendLog(string.Format(T("MsgOrderPayInitFailed"), ex.Message));
                }
            }

            // This runs on every path, including failure, so the button text and busy state always
            // match the integration's current login state.
            RefreshLoginState(null);
        }
        private void OnOrderPayLoginStateChanged(string reason, bool isAnonymous)
        {
            // Calls from other threads are queued back onto the UI thread and come through this
            // method again.
            if (InvokeRequired)
            {
                PostToUi(() => OnOrderPayLoginStateChanged(reason, isAnonymous));
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            if (string.Equals(reason, "login", StringComparison.OrdinalIgnoreCase))
            {
                if (!_loginSuccessReported)
                {
                    // A login with no pending dialog tag is reported as "restore".
                    string action = string.IsNullOrEmpty(_loginActionPending) ? "restore" : _loginActionPending;
                    TrackEvent("login_flow", "action", action, "result", "success", "anonymous", TrackBool(isAnonymous));
                    _loginSuccessReported = true;
                }
                _loginActionPending = null;
            }
            else if (string.Equals(reason, "logout", StringComparison.OrdinalIgnoreCase))
            {
                TrackEvent("login_flow", "action", "session", "result", "logout");
                _loginSuccessReported = false;
                _loginActionPending = null;
            }
            else if (string.Equals(reason, "expired", StringComparison.OrdinalIgnoreCase))
            {
                TrackEvent("login_flow", "action", "session", "result", "expired");
                _loginSuccessReported = false;
                _loginActionPending = null;
            }

            // Reasons other than login, logout and expired are not reported, but the form state is
            // still refreshed.
            RefreshLoginState(reason);
        }
        private void RefreshLoginState(string reason)
        {
            if (InvokeRequired)
            {
                PostToUi(() => RefreshLoginState(reason));
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // The login state is read fresh from the integration; a missing integration counts as
            // logged out. Only the "expired" reason also writes a log line.
            _isLoggedIn = _orderPay != null && _orderPay.IsLoggedIn;
            UpdateAccountButtonText();
            if (string.Equals(reason, "expired", StringComparison.OrdinalIgnoreCase))
            {
                AppendLog(T("MsgSessionExpired"));
            }
            EvaluateUiBusyState();
        }
        private void UpdateAccountButtonText()
        {
            if (btnAccount == null)
            {
                return;
            }
            btnAccount.Text = _isLoggedIn ? T("AccountCenter") : T("AccountLogin");
        }
        private void BtnAccount_Click(object sender, EventArgs e)
        {
            if (_orderPay == null)
            {
                // With no integration there is no exception text, so an empty string fills the
                // message's placeholder.
                MessageBox.Show(string.Format(T("MsgOrderPayInitFailed"), string.Empty), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // A logged-in user gets the account center; anyone else gets the login dialog,
                // tagged as "manual_login".
                if (_orderPay.IsLoggedIn)
                {
                    TrackEvent("login_flow", "action", "account_open", "result", "opened");
                    _orderPay.ShowAccountCenter(this);
                }
                else
                {
                    _loginActionPending = "manual_login";
                    _orderPay.ShowLoginIfNeeded(this, new OrderPayLoginCallbackBridge(this));
                }
            }
            catch (Exception ex)
            {
                _loginActionPending = null;
                MessageBox.Show(string.Format(T("MsgOrderPayInitFailed"), ex.Message), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            RefreshLoginState(null);
        }
        private void OnOrderPayLoginSuccess()
        {
            RefreshLoginState(null);
        }
        private void OnOrderPayLoginCancelled()
        {
            // A cancel with no pending tag is reported as "manual_login".
            string action = string.IsNullOrEmpty(_loginActionPending) ? "manual_login" : _loginActionPending;
            TrackEvent("login_flow", "action", action, "result", "cancel");
            _loginActionPending = null;
            AppendLog(T("MsgLoginCancelled"));
            RefreshLoginState(null);
        }
        private string T(string key)
        {
            return UiTexts.T(key);
        }
        /// <summary>
        /// keyValues is a flat list of key and value pairs, and app_version is always appended. For
        /// example, TrackEvent("login_flow", "action", "session", "result", "logout") sends six
        /// strings: three pairs, the last being app_version with the product version. Without an
        /// integration it does nothing.
        /// </summary>
        private void TrackEvent(string eventName, params string[] keyValues)
        {
            try
            {
                if (_orderPay == null)
                {
                    return;
                }

                List<string> chain = new List<string>(keyValues ?? new string[0]);
                chain.Add("app_version");
                chain.Add(Application.ProductVersion);
                _orderPay.Track(eventName, chain.ToArray());
            }
            catch
            {
                // Event reporting must never affect main workflow.
            }
        }
        private static string TrackBool(bool value)
        {
            return value ? "true" : "false";
        }
        /// <summary>
        /// Turns each CR and each LF into a space, trims the ends, then truncates the text. For
        /// example, "a\r\nb" becomes "a  b" with two spaces, and "abcdef" with maxLength 3 becomes
        /// "abc". Null or empty text returns an empty string.
        /// </summary>
        private static string TrimForReport(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            string normalized = text.Replace("\r", " ").Replace("\n", " ").Trim();
            if (normalized.Length <= maxLength)
            {
                return normalized;
            }

            return normalized.Substring(0, maxLength);
        }
        private int CountRunningPorts()
        {
            try
            {
                // The values are copied with ToArray before counting. Any exception, such as one
                // from another thread changing the dictionary, gives 0. Null entries, and entries
                // with no Isp, are not counted.
                return portTasks.Values.ToArray().Count(x => x != null && x.Isp != null && x.Isp.IsRunDownload);
            }
            catch
            {
                return 0;
            }
        }
        private long ElapsedFlowMs()
        {
            // Returns 0 until BeginFlow has recorded a start time. A negative difference, for
            // example after the system clock moves back, is also clamped to 0.
            long startTicks = Interlocked.Read(ref _flowStartTicks);
            if (startTicks <= 0)
            {
                return 0;
            }
            long ms = (long)(DateTime.UtcNow - new DateTime(startTicks, DateTimeKind.Utc)).TotalMilliseconds;
            return ms >= 0 ? ms : 0;
        }
        private string BeginFlow(FlowConfig config)
        {
            // The "N" format gives 32 hex digits with no hyphens, and the id keeps the first 8.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The id, start time, pending count, outcome counters and config are replaced together
            // under `_flowLock`, so a reader holding the same lock never sees a mix of old and new
            // values.
            lock (_flowLock)
            {
                _flowId = id;
                Interlocked.Exchange(ref _flowStartTicks, DateTime.UtcNow.Ticks);
                _flowPendingPorts = config.PortCount;
                _flowSuccessCount = 0;
                _flowFailedCount = 0;
                _flowStoppedCount = 0;
                _flowConfig = config;
            }
            return id;
        }
    }
}
