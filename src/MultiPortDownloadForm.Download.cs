/*
 * Runs the multi-port firmware download. The Start handler checks login, grid selection, firmware
 * file, flash address and baud, loads the image once, opens a telemetry flow, and then starts one
 * background task per selected port. Each task creates an ISP client for its port and wires
 * progress, completion and stop callbacks that update the grid row, the per-port log and
 * telemetry, then awaits the load. Per-port state lives in portTasks entries (row index,
 * cancellation source, flow id, percents, logs), which the UI thread and the tasks share.
 * Background threads reach the grid, log and busy state through PostToUi or Invoke, and Stop or
 * Stop All cancel tokens and clear IsRunDownload so that EvaluateUiBusyState can unlock the
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Globalization;

namespace WindowsFormsApplication2
{
    public partial class MultiPortDownloadForm : Form
    {
        // ------------------ UI event handlers ------------------
        private void BtnExportAll_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Text Files|*.txt|All files|*.*";
                sfd.FileName = "all_ports_logs.txt";
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // The export file is overwritten, not appended to, and holds every port's
                        // log under a header line with its port name, in portTasks enumeration
                        // order.
                        using (StreamWriter w = new StreamWriter(sfd.FileName, false))
                        {
                            foreach (var kv in portTasks)
                            {
                                w.WriteLine("===== " + kv.Key + " =====");
                                foreach (var line in kv.Value.Logs)
                                    w.WriteLine(line);
                                w.WriteLine();
                            }
                        }
                        // The success message is shown only after the writer has been disposed, so
                        // the file is complete when the user is told.
                        MessageBox.Show(T("MsgExportOk") + sfd.FileName, T("TitleExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(T("MsgExportFailed") + ex.Message, T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void BtnStopAll_Click(object sender, EventArgs e)
        {
            StopAll();
        }

        /// <summary>
        /// Reads the selected ports from dgvPorts and starts a download task for each of them.
        /// </summary>
        private void BtnStart_Click(object sender, EventArgs e)
        {
            // Login is checked first, and EnsureOrderPayLogin gets one chance to set _isLoggedIn
            // before the start is refused.
            if (!this._isLoggedIn)
            {
                this.EnsureOrderPayLogin();
                if (!this._isLoggedIn)
                {
                    MessageBox.Show(
                        this.T("MsgLoginRequired"),
                        this.T("TitleError"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
            }

            // Rows whose port cell is null, empty or whitespace are ignored here and in every
            // later pass over the grid.
            var ports = dgvPorts.Rows.Cast<DataGridViewRow>()
                        .Where(r => r.Cells["colPort"].Value != null)
                        .Where(r => !string.IsNullOrWhiteSpace(Convert.ToString(r.Cells["colPort"].Value)))
                        .ToList();
            if (ports.Count == 0)
            {
                MessageBox.Show(T("MsgNoPort"), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Convert.ToBoolean throws on values it cannot convert, so such rows count as
            // unselected instead of aborting the check.
            if (!ports.Any(r => {
                try { return Convert.ToBoolean(r.Cells["colSelect"].Value); } catch { return false; }
            }))
            {
                MessageBox.Show(T("MsgSelectPort"), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Load firmware.
            if (string.IsNullOrEmpty(cmbFile.Text) || !File.Exists(cmbFile.Text))
            {
                MessageBox.Show(T("MsgChooseFile"), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The path is added to history once it exists and before parsing, so a file that then
            // fails to load still stays in the history list.
            AddFileHistory(cmbFile.Text);

            byte[] firmware = null;
            uint flashAddr = 0;
            // The extension is stored without its dot and in lower case: "Image.HEX" gives "hex",
            // and a name without an extension gives an empty string, which makes isHexFile false.
            string firmwareExt = (Path.GetExtension(cmbFile.Text) ?? string.Empty).TrimStart('.').ToLowerInvariant();
            bool isHexFile = firmwareExt == "hex" || firmwareExt == "ihex";
            string firmwareFormat = "bin";
            try
            {
                var hexbin = new File_HexToBin.HexAndBin.CFileHexBin();
                // The hex/bin parser is tried first for every file. When it accepts the file, its
                // data and start address are used, and the format label becomes hex, bin or raw
                // according to the extension.
                if (hexbin.Loading_OpenUpdateFile(cmbFile.Text))
                {
                    firmwareFormat = isHexFile ? "hex" : (firmwareExt == "bin" ? "bin" : "raw");
                    firmware = hexbin.DataList.ToArray();
                    flashAddr = hexbin.FlashStartAddr;
                    AppendLog(string.Format(T("LogLoadedHex"), firmware.Length, flashAddr.ToString("X8")));
                }
                else
                {
                    // When the parser declines, the file is sent byte for byte from address 0, and
                    // the format label records that this fallback was taken.
                    firmwareFormat = isHexFile ? "hex_raw_fallback" : "bin_raw_fallback";
                    firmware = File.ReadAllBytes(cmbFile.Text);
                    flashAddr = 0;
                    AppendLog(string.Format(T("LogLoadedRaw"), firmware.Length));
                }
            }
            catch (Exception ex)
            {
                // A load exception ends the start with only a log line: no busy state is set and
                // no telemetry is sent.
                AppendLog(string.Format(T("LogLoadFileFailed"), ex.Message));
                return;
            }

            // The address box is read as hexadecimal, so "08004000" and "0x08004000" both give
            // 0x08004000. Text that cannot be parsed, or that exceeds 32 bits, is ignored and the
            // parsed or zero address is kept.
            bool flashAddrOverridden = false;
            if (!string.IsNullOrWhiteSpace(tbAddr.Text))
            {
                try
                {
                    flashAddr = Convert.ToUInt32(tbAddr.Text, 16);
                    flashAddrOverridden = true;
                    AppendLog(string.Format(T("LogUserSetFlashAddr"), flashAddr.ToString("X8")));
                }
                catch { /* keep parsed flash address */ }
            }

            // The baud text is trimmed and must parse as a positive int. "115200 " is accepted,
            // while "0", "-9600" or "abc" refuse the start and move focus to the combo box.
            if (!int.TryParse((cmbBaud.Text ?? string.Empty).Trim(), out int baud) || baud <= 0)
            {
                MessageBox.Show(T("MsgInvalidBaud"), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmbBaud.Focus();
                return;
            }

            // Collect selected ports
            var selectedPorts = ports.Where(r => {
                try { return Convert.ToBoolean(r.Cells["colSelect"].Value); } catch { return false; }
            }).Select(r => Convert.ToString(r.Cells["colPort"].Value)).Where(p => !string.IsNullOrWhiteSpace(p)).ToList();
            // selectedPorts is the batch that feeds the telemetry port count and port list, and
            // the start is refused if no name survives the filters.
            if (selectedPorts.Count == 0)
            {
                MessageBox.Show(T("MsgSelectPort"), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Telemetry: flash_start (1 event per batch; port_count is the batch size).
            string portListForReport = TrimForReport(string.Join(",", selectedPorts), 500);
            // The file name and the address as "0x" plus eight hex digits (for example 0x08000000)
            // are shared by the flow config and the flash_start event. The joined port list is
            // capped by TrimForReport at 500.
            string firmwareName = Path.GetFileName(cmbFile.Text) ?? string.Empty;
            string firmwareAddrHex = "0x" + flashAddr.ToString("X8");
            var cfg = new FlowConfig
            {
                PortCount = selectedPorts.Count,
                Baud = baud,
                FirmwareSize = firmware.Length,
                FullErase = chkFullErase.Checked,
                AutoRestart = chkAutoRestart.Checked,
                PortList = portListForReport,
                FirmwareName = firmwareName,
                FirmwareExt = firmwareExt ?? string.Empty,
                FirmwareAddr = firmwareAddrHex,
                FirmwareFormat = firmwareFormat ?? string.Empty,
                AddrOverride = flashAddrOverridden
            };
            // BeginFlow returns the flow id that every port of this batch is stamped with, and
            // later progress, result and error events carry that id.
            string flowId = BeginFlow(cfg);

            long bytes = 0;
            // firmware_file_size is the size on disk, while firmware_size is the parsed image
            // length; the two can differ for hex files. A failed file stat reports 0.
            try { bytes = new FileInfo(cmbFile.Text).Length; } catch { }
            TrackEvent("flash_start", new[]{
                "flow_id", flowId,
                "firmware_name", firmwareName,
                "firmware_ext", firmwareExt,
                "firmware_file_size", bytes.ToString(CultureInfo.InvariantCulture),
                "firmware_size", firmware.Length.ToString(CultureInfo.InvariantCulture),
                "firmware_addr", firmwareAddrHex,
                "firmware_format", firmwareFormat,
                "addr_override", TrackBool(flashAddrOverridden),
                "baud", baud.ToString(CultureInfo.InvariantCulture),
                "port_count", selectedPorts.Count.ToString(CultureInfo.InvariantCulture),
                "port_list", portListForReport,
                "full_erase", TrackBool(chkFullErase.Checked),
                "auto_restart", TrackBool(chkAutoRestart.Checked),
                "language", UiTexts.LanguageCode(_language)
            });


            // The grid is walked once more with the same selection rules, and each selected row
            // with a port name gets its task entry prepared and its download started.
            foreach (DataGridViewRow row in dgvPorts.Rows)
            {
                bool sel = false;
                try { sel = Convert.ToBoolean(row.Cells["colSelect"].Value); } catch { sel = false; }
                if (!sel) continue;
                string port = Convert.ToString(row.Cells["colPort"].Value);
                if (string.IsNullOrWhiteSpace(port)) continue;

                // Port task info keeps the row index and the cancellation source
                PortTaskInfo pinfo;
                // portTasks is keyed by port name. An existing entry keeps its logs but takes the
                // current row index, and it gets a fresh cancellation source if the old one is
                // missing or cancelled, because a cancelled token would keep the new task from
                // running.
                if (!portTasks.ContainsKey(port))
                {
                    pinfo = new PortTaskInfo { PortName = port, RowIndex = row.Index, Cts = new CancellationTokenSource() };
                    portTasks[port] = pinfo;
                }
                else
                {
                    pinfo = portTasks[port];
                    pinfo.RowIndex = row.Index;
                    if (pinfo.Cts == null || pinfo.Cts.IsCancellationRequested)
                    {
                        try { pinfo.Cts?.Dispose(); } catch { }
                        pinfo.Cts = new CancellationTokenSource();
                    }
                }

                // Stamp this port with the flow.
                pinfo.FlowId = flowId;
                // Run fields are reset for each start. StartedAtUtc at MinValue means the transfer
                // has not begun, and the first non-zero progress callback sets it.
                // ResultReportedFlowId is cleared for the new flow.
                pinfo.StartedAtUtc = DateTime.MinValue;
                pinfo.ResultReportedFlowId = null;
                pinfo.TotalBytes = firmware.Length;
                pinfo.LastPercent = 0;
                pinfo.UserStopped = false;

                // Start the download on a background task.
                StartDownloadOnPort(port, baud, firmware, flashAddr);
            }
            // Controls are locked after every task has been launched. Each task also sets busy
            // itself, and EvaluateUiBusyState unlocks the controls once no client reports
            // IsRunDownload.
            SetUiBusyState(true);
        }

        // ------------------ Grid interaction ------------------
        /// <summary>
        /// Header checkbox click toggles "select all"; a row checkbox click toggles that row and refreshes the header state.
        /// </summary>
        private void DgvPorts_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the row-header column (index -1) and on any column other than colSelect
            // are ignored.
            if (e.ColumnIndex < 0) return;
            if (!string.Equals(dgvPorts.Columns[e.ColumnIndex].Name, "colSelect", StringComparison.OrdinalIgnoreCase)) return;

            // RowIndex -1 is the column header. It selects every row when any row is unselected,
            // and clears every row when all are already selected.
            if (e.RowIndex < 0)
            {
                bool target = !AreAllPortsSelected();
                SetAllPortSelections(target);
                return;
            }

            DataGridViewCell cell = dgvPorts.Rows[e.RowIndex].Cells["colSelect"];
            bool current = false;
            // A value that cannot be converted counts as unchecked, so clicking such a cell makes
            // it checked.
            try { current = Convert.ToBoolean(cell.Value); } catch { }
            cell.Value = !current;
            // The header checkbox is refreshed after each row toggle so that it follows whether
            // all rows are selected.
            RefreshSelectAllHeaderState();
        }
        private void DgvPorts_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks are ignored. The stop and log columns act on the port named in the
            // same row.
            if (e.RowIndex < 0) return;
            string colName = dgvPorts.Columns[e.ColumnIndex].Name;
            if (colName == "colStop")
            {
                string port = Convert.ToString(dgvPorts.Rows[e.RowIndex].Cells["colPort"].Value);
                StopPort(port);
            }
            else if (colName == "colLog")
            {
                string port = Convert.ToString(dgvPorts.Rows[e.RowIndex].Cells["colPort"].Value);
                ShowPortDetails(port);
            }
        }

        // ------------------ UI helpers ------------------
        /// <summary>
        /// Map PortRunStatus to the localized display text for the UI.
        /// </summary>
        private string GetStatusText(Stm32UartISP.PortRunStatus status)
        {
            // Idle and any value not listed fall through to the idle text. There is no failed case
            // here, because failures reach the grid as text through the string overload of
            // UpdateRowStatus.
            switch (status)
            {
                case Stm32UartISP.PortRunStatus.Downloading: return T("StatusDownloading");
                case Stm32UartISP.PortRunStatus.Restarting:  return T("StatusRestarting");
                case Stm32UartISP.PortRunStatus.Stopped:     return T("StatusStopped");
                case Stm32UartISP.PortRunStatus.Completed:   return T("StatusDone");
                case Stm32UartISP.PortRunStatus.Idle:
                default:                                     return T("StatusIdle");
            }
        }

        /// <summary>
        /// Backwards-compatible normalization for older local translated status labels.
        /// </summary>
        private string NormalizeStatus(string status)
        {
            // Maps any status string, whether a current label or an older localized one, onto one
            // of the current localized texts. Null, empty or whitespace input gives idle.
            if (string.IsNullOrWhiteSpace(status))
            {
                return T("StatusIdle");
            }

            // UiTexts.NormalizeStatusText is asked first, and any non-null answer it gives is used
            // as is.
            string known = UiTexts.NormalizeStatusText(status);
            if (known != null)
            {
                return known;
            }

            // The fallback tests run in a fixed order and the first match wins. "download failed"
            // therefore maps to downloading, because the downloading test, which matches
            // "download", comes before the failed test.
            var trimmed = status.Trim();
            if (trimmed.Equals(T("StatusIdle"), StringComparison.OrdinalIgnoreCase) ||
                trimmed.Equals("空闲", StringComparison.OrdinalIgnoreCase) ||
                trimmed.Equals("Idle", StringComparison.OrdinalIgnoreCase) ||
                trimmed.IndexOf("простой", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("inativo", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return T("StatusIdle");
            }

            // The downloading category also accepts "running" and several localized fragments, all
            // matched anywhere in the text.
            if (trimmed.Equals(T("StatusDownloading"), StringComparison.OrdinalIgnoreCase) ||
                trimmed.Contains("升级") ||
                trimmed.Contains("下载") ||
                trimmed.IndexOf("download", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("running", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("загруз", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("обновлен", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("atualiz", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return T("StatusDownloading");
            }

            if (trimmed.Equals(T("StatusRestarting"), StringComparison.OrdinalIgnoreCase) ||
                trimmed.Contains("重启") ||
                trimmed.IndexOf("restart", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("перезапуск", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("reinici", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return T("StatusRestarting");
            }

            // Done is matched by fragments such as "done" or "complete" anywhere in the text, so
            // "completed" maps here.
            if (trimmed.Equals(T("StatusDone"), StringComparison.OrdinalIgnoreCase) ||
                trimmed.Contains("完成") ||
                trimmed.IndexOf("done", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("complete", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("готов", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("заверш", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("conclu", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return T("StatusDone");
            }

            // Failed is reached only by labels that matched no earlier category. The overlapping
            // fragments "error" and "erro" both land here.
            if (trimmed.Equals(T("StatusFailed"), StringComparison.OrdinalIgnoreCase) ||
                trimmed.Contains("失败") ||
                trimmed.IndexOf("fail", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("error", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("ошиб", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("сбой", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("falh", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("erro", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return T("StatusFailed");
            }

            if (trimmed.Equals(T("StatusStopped"), StringComparison.OrdinalIgnoreCase) ||
                trimmed.Contains("停止") ||
                trimmed.IndexOf("stop", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("останов", StringComparison.OrdinalIgnoreCase) >= 0 ||
                trimmed.IndexOf("parado", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return T("StatusStopped");
            }

            // Text that matches no category becomes idle instead of being shown unchanged.
            return T("StatusIdle");
        }

        /// <summary>
        /// A port without an ISP client, because it never started or because Stop All released it,
        /// reads as idle.
        /// </summary>
        private string GetCurrentStatusText(PortTaskInfo info)
        {
            if (info != null && info.Isp != null)
            {
                return GetStatusText(info.Isp.GetCurrentStatus());
            }
            return T("StatusIdle");
        }

        /// <summary>
        /// Linear, case-insensitive search, so "com3" finds the row holding "COM3". It returns -1
        /// for a blank name or when nothing matches, and a row whose cell cannot be read is
        /// skipped.
        /// </summary>
        private int FindRowByPort(string port)
        {
            if (string.IsNullOrWhiteSpace(port)) return -1;
            for (int i = 0; i < dgvPorts.Rows.Count; i++)
            {
                try
                {
                    if (string.Equals(Convert.ToString(dgvPorts.Rows[i].Cells["colPort"].Value), port, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
                catch { }
            }
            return -1;
        }

        /// <summary>
        /// From a background thread the call is posted to the UI thread and returns at once, so the
        /// cell changes later and not before the caller continues.
        /// </summary>
        private void UpdateRowError(int row, string error)
        {
            if (this.InvokeRequired)
            {
                PostToUi(() => UpdateRowError(row, error));
                return;
            }
            if (this.IsDisposed || this.Disposing) return;
            if (row < 0 || row >= dgvPorts.Rows.Count) return;
            try
            {
                dgvPorts.Rows[row].Cells["colError"].Value = error ?? string.Empty;
                dgvPorts.Rows[row].Cells["colError"].ToolTipText = error ?? string.Empty;
                dgvPorts.InvalidateCell(dgvPorts.Columns["colError"].Index, row);
                dgvPorts.InvalidateCell(dgvPorts.Columns["colStatus"].Index, row);
                UpdateStatusAnimationState();
            }
            catch { }
        }

        private int GetRowPercent(int row)
        {
            // Unlike the update helpers, this one must return a value, so a background caller
            // blocks on Invoke. A form that is closing or has no handle yields 0 instead of
            // waiting, and so does a failed Invoke.
            if (this.InvokeRequired)
            {
                if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
                {
                    return 0;
                }

                try
                {
                    return (int)this.Invoke(new Func<int, int>(GetRowPercent), row);
                }
                catch
                {
                    return 0;
                }
            }

            if (this.IsDisposed || this.Disposing) return 0;
            if (row < 0 || row >= dgvPorts.Rows.Count) return 0;
            try
            {
                // Parses the "NN%" text that UpdateRowStatus writes: "42%" gives 42. Text without
                // a trailing % or that cannot be parsed gives 0, and the result is clamped to
                // 0..100.
                string v = Convert.ToString(dgvPorts.Rows[row].Cells["colProgress"].Value) ?? "0%";
                int val = 0;
                if (v.EndsWith("%"))
                {
                    int.TryParse(v.TrimEnd('%'), out val);
                }
                if (val < 0) val = 0;
                if (val > 100) val = 100;
                return val;
            }
            catch { return 0; }
        }
        // ------------------ Download Logic ------------------
        /// <summary>
        /// Runs the download for one port on a background task; the port's cancellation token is passed to the task.
        /// </summary>
        private void StartDownloadOnPort(string portName, int baudRate, byte[] firmware, uint flashAddr)
        {
            // Needs the portTasks entry that BtnStart_Click prepared for the port; a missing key
            // throws. The option checkboxes are read here, before the task starts, so later
            // toggles do not change this run.
            var info = portTasks[portName];
            string flowId = info.FlowId ?? _flowId;
            bool fullErase = chkFullErase.Checked;
            bool autoRestart = chkAutoRestart.Checked;
            // The token only keeps the task from starting if the port is already cancelled. After
            // the task starts, cancellation is seen only through the explicit
            // IsCancellationRequested checks and through an OperationCanceledException thrown by
            // the ISP call. The token is captured here because Stop All replaces the port's source.
            CancellationToken token = info.Cts.Token;
            Task.Run(async () =>
            {
                var portSw = System.Diagnostics.Stopwatch.StartNew();
                string portStatus = "completed";
                string portError = "";
                try
                {
                    AppendLog($"[{portName}] Firmware: {firmware.Length} bytes");

                    // initInfo starts as success and is replaced by the result of CheckPortOpens.
                    // If that call throws, an OPEN_PORT_FAILED init error carrying the exception
                    // message is built, so the check below fails the port.
                    Stm32UartISP.ISP.Stm32Error.ErrorInfo initInfo = Stm32UartISP.ISP.Stm32Error.ErrorInfoFactory.CreateSuccessInfo("Stm32UartISP: Initialized (" + portName + ")");
                    try
                    {
                        initInfo = Stm32UartISP.ISP.Client.CheckPortOpens(portName);
                    }
                    catch (Exception exInit)
                    {
                        initInfo = new Stm32UartISP.ISP.Stm32Error.ErrorInfo
                        {
                            Error_code = new Stm32UartISP.ISP.Client.CErr_Init(),
                            extra_info = exInit.Message,
                            extra_num = (int)Stm32UartISP.ISP.Client.CErr_Init.Err_Initial.OPEN_PORT_FAILED,
                            Command = Stm32UartISP.ISP.Stm32Error.CommandType.NONE
                        };
                    }
                    Stm32UartISP.ISP.Client.CErr_File_Read.Err_FileRead frErr;
                    // A file-read error code from the port check is reported as a FileParse error
                    // event, with a flag telling whether the loaded image is empty.
                    if (TryGetFileReadError(initInfo, out frErr))
                        ReportError("FileParse", firmware == null || firmware.Length == 0, Path.GetFileName(cmbFile.Text) ?? cmbFile.Text ?? string.Empty);
                    // The port passes only when the error code is a CErr_Init with value 0. Any
                    // other error type or a non-zero init code fails this port, leaves the row
                    // idle and shows the prefixed message.
                    if (initInfo.Error_code.GetType() != typeof(Stm32UartISP.ISP.Client.CErr_Init) || (int)initInfo.Error_code != 0)
                    {
                        AppendLog("[" + portName + "] " + string.Format(T("LogInitFailed"), initInfo.extra_info));
                        portStatus = "failed";
                        portError = string.IsNullOrWhiteSpace(initInfo.extra_info) ? "initialize" : initInfo.extra_info;
                        UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Idle);
                        UpdateRowError(info.RowIndex, T("ErrorPrefix") + initInfo.extra_info);
                        return;
                    }

                    // A new ISP client is created for each run. Storing it in info.Isp is what
                    // lets StopPort and EvaluateUiBusyState see this port through IsRunDownload.
                    info.Isp = new Stm32UartISP.ISP.Client();
                    info.Isp.IsLogSuccess = true;
                    info.Isp.DataReceivedEnable = true;
                    info.Isp.PortStateChangedEnable = false;
                    info.Isp.Upload_Firmware_size = firmware.Length;
                    info.Isp.IsTelemetrySentryEnabled = true;
                    info.Isp.BootPinMapping = _bootPinMapping;
                    // Device replies are written to the port's own log as RX lines.
                    info.Isp.DeviceReplyObserved += (replyHex) => ReportDeviceReply(portName, replyHex);
                    info.Isp.UploadingCallback = (percent) =>
                    {
                        // The percent is clamped to 0..100, and the first non-zero value sets
                        // StartedAtUtc, so ElapsedPortMs measures from the first progress and not
                        // from setup.
                        int clamped = percent < 0 ? 0 : (percent > 100 ? 100 : percent);
                        if (clamped > 0 && info.StartedAtUtc == DateTime.MinValue)
                            info.StartedAtUtc = DateTime.UtcNow;
                        UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Downloading, clamped);
                        // Telemetry buckets (0/25/50/75/100), at most once per (flow, port).
                        try
                        {
                            // The bucket is the largest of 0/25/50/75/100 that does not exceed the
                            // percent: 37 gives 25, 99 gives 75, and only 100 gives 100.
                            // TrackProgress drops repeats, so a port sends at most five of these
                            // events per flow.
                            int bucket;
                            if (clamped >= 100) bucket = 100;
                            else if (clamped >= 75) bucket = 75;
                            else if (clamped >= 50) bucket = 50;
                            else if (clamped >= 25) bucket = 25;
                            else bucket = 0;
                            // When TotalBytes is not positive, null is passed, and TrackProgress
                            // reports it as 0 bytes.
                            TrackProgress(flowId, portName, bucket, (info != null && info.TotalBytes > 0) ? info.TotalBytes : null);
                        }
                        catch { }
                    };
                    // Byte-based progress is uploaded * 100 / total in long arithmetic: 30000 of
                    // 65536 bytes gives 3000000 / 65536 = 45. Reaching or passing the total gives
                    // 100, and a total of zero skips the update instead of dividing by it.
                    info.Isp.UploadedBytesCallback = (uploadedBytes) =>
                    {
                        try
                        {
                            if (info.TotalBytes <= 0) return;
                            int percent = uploadedBytes >= info.TotalBytes
                                ? 100
                                : (int)Math.Max(0, Math.Min(100, (uploadedBytes * 100L) / info.TotalBytes));
                            if (percent > 0 && info.StartedAtUtc == DateTime.MinValue)
                                info.StartedAtUtc = DateTime.UtcNow;
                            info.LastPercent = percent;
                            UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Downloading, percent);
                        }
                        catch { }
                    };
                    // Completion is recorded as a success only when the user did not stop the
                    // port, and the recorded percent is then raised to at least 100.
                    info.Isp.CompletedCallback = (_) =>
                    {
                        if (!info.UserStopped)
                        {
                            RecordPortResultByRow(flowId, info.RowIndex, portName,
                                Math.Max(info.LastPercent, 100), info.UserStopped,
                                string.Empty, T("MsgUpgradeFinishLog"));
                        }
                        if (!info.UserStopped)
                            AppendLog($"[{portName}] {T("MsgUpgradeFinishLog")}");
                        // The row becomes Stopped or Completed depending on UserStopped, and the
                        // error cell is cleared in both cases.
                        UpdateRowStatus(info.RowIndex, info.UserStopped ? Stm32UartISP.PortRunStatus.Stopped : Stm32UartISP.PortRunStatus.Completed);
                        UpdateRowError(info.RowIndex, "");
                        ReportPortComplete(portName);
                        try
                        {
                            if (!info.UserStopped && !string.IsNullOrEmpty(flowId))
                                TrackEvent("result_success", new[]{
                                    "flow_id", flowId, "port", portName,
                                    "firmware_size", ((info != null) ? info.TotalBytes : 0).ToString(CultureInfo.InvariantCulture),
                                    "elapsed_ms", ElapsedFlowMs().ToString(CultureInfo.InvariantCulture),
                                    "firmware_time_ms", ElapsedPortMs(info).ToString(CultureInfo.InvariantCulture)
                                });
                        }
                        catch { }
                        // The busy state is recomputed last, because whether this port or any
                        // other still reports IsRunDownload decides if the controls unlock.
                        EvaluateUiBusyState();
                    };
                    // A stop result is recorded only for user stops. A stop the client raises by
                    // itself leaves the row idle with no recorded result.
                    info.Isp.StopCallback = (_) =>
                    {
                        if (info.UserStopped)
                        {
                            RecordPortResultByRow(flowId, info.RowIndex, portName,
                                Math.Max(info.LastPercent, 0), true,
                                T("StopStatus"), T("MsgStopStatus"));
                        }
                        AppendLog($"[{portName}] {T("MsgStopStatus")}");
                        UpdateRowStatus(info.RowIndex, info.UserStopped ? Stm32UartISP.PortRunStatus.Stopped : Stm32UartISP.PortRunStatus.Idle);
                        UpdateRowError(info.RowIndex, "");
                        EvaluateUiBusyState();
                    };

                    SetUiBusyState(true);
                    UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Downloading);
                    UpdateRowError(info.RowIndex, "");

                    // Cancellation is checked before the load, so a stop between launch and this
                    // point marks the row stopped without calling Load_Application_File.
                    if (token.IsCancellationRequested)
                    {
                        info.UserStopped = true;
                        portStatus = "stopped";
                        portError = T("StopStatus");
                        UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Stopped);
                        UpdateRowError(info.RowIndex, T("StopStatus"));
                        return;
                    }

                    AppendLog($"[{portName}] Loading program...");
                    // The load is awaited while its callbacks report progress. The UI helpers
                    // those callbacks use move the work to the UI thread themselves.
                    await info.Isp.Load_Application_File(portName, firmware, flashAddr, baudRate, fullErase, autoRestart);
                    // A cancellation requested during the load is seen only after the load
                    // returns, and the row is then shown as stopped.
                    if (token.IsCancellationRequested)
                    {
                        info.UserStopped = true;
                        portStatus = "stopped";
                        if (string.IsNullOrEmpty(portError)) portError = T("StopStatus");
                        UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Stopped);
                        UpdateRowError(info.RowIndex, T("StopStatus"));
                        return;
                    }
                    AppendLog($"[{portName}] Load complete.");
                    // Completed may already have been set by the completion callback.
                    // UpdateRowStatus rewrites only the cells whose text changed.
                    UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Completed);
                }
                catch (OperationCanceledException)
                {
                    // A cancellation that arrives as an exception counts as a user stop: the row
                    // is marked stopped and its error cell is cleared.
                    info.UserStopped = true;
                    portStatus = "stopped";
                    portError = T("StopStatus");
                    portSw.Stop();
                    portSw = null;
                    AppendLog($"[{portName}] {T("MsgStopStatus")}");
                    UpdateRowStatus(info.RowIndex, Stm32UartISP.PortRunStatus.Stopped);
                    UpdateRowError(info.RowIndex, "");
                }
                catch (Exception ex)
                {
                    // Any other exception fails the port. The row keeps its last percent, the
                    // error cell shows the prefixed message, and a failed result plus error and
                    // result_error events are recorded with that percent.
                    portStatus = "failed";
                    portError = ex.Message ?? "Upgrade failed";
                    AppendLog($"[{portName}] Error: {ex.Message}");
                    // The row shows Failed, and the error cell gets the ErrorPrefix text.
                    UpdateRowStatus(info.RowIndex, T("StatusFailed"), GetRowPercent(info.RowIndex));
                    UpdateRowError(info.RowIndex, T("ErrorPrefix") + ex.Message);
                    try
                    {
                        int row = info.RowIndex;
                        // GetRowPercent reads the grid through Invoke from this background thread,
                        // so the reported percent is whatever the row showed when the failure
                        // happened.
                        int percent = GetRowPercent(row);
                        RecordPortResultByRow(flowId, row, portName, percent, false, "Failed", portError);
                        if (!string.IsNullOrEmpty(flowId))
                        {
                            TrackEvent("error", new[]{"flow_id", flowId, "port", portName, "error_type", ex.GetType().Name, "error_message_short", ex.Message ?? "Upgrade failed", "firmware_size", firmware.Length.ToString(CultureInfo.InvariantCulture)});
                            TrackEvent("result_error", new[]{"flow_id", flowId, "port", portName, "stage_progress_percent", percent.ToString(CultureInfo.InvariantCulture), "elapsed_ms", ElapsedFlowMs().ToString(CultureInfo.InvariantCulture), "error_type", ex.GetType().Name, "error_message_short", ex.Message ?? "Upgrade failed"});
                        }
                    }
                    catch { }
                }
                finally
                {
                    // finally runs on every exit, including the early returns above. UserStopped
                    // is reset for the next run and busy is cleared, then EvaluateUiBusyState
                    // locks the controls again if another port still reports IsRunDownload.
                    info.UserStopped = false;
                    SetUiBusyState(false);
                    EvaluateUiBusyState();
                }
            }, token);
        }
        // ------------------ UI helpers ------------------
        /// <summary>
        /// Thread-safe refresh of the row status text and progress text.
        /// Background threads may call it directly (it posts to the UI thread if InvokeRequired).
        /// </summary>
        private void UpdateRowStatus(int row, string status, int percent)
        {
            // The status passes through NormalizeStatus, so callers may give any localized label.
            // Each cell is written and invalidated only when its text changes, which keeps
            // frequent progress callbacks from repainting rows that did not change.
            if (this.InvokeRequired)
            {
                PostToUi(() => UpdateRowStatus(row, status, percent));
                return;
            }
            if (this.IsDisposed || this.Disposing) return;
            if (row < 0 || row >= dgvPorts.Rows.Count) return;
            try
            {
                string normalizedStatus = NormalizeStatus(status);
                DataGridViewCell statusCell = dgvPorts.Rows[row].Cells["colStatus"];
                if (!string.Equals(Convert.ToString(statusCell.Value), normalizedStatus, StringComparison.Ordinal))
                {
                    statusCell.Value = normalizedStatus;
                    dgvPorts.InvalidateCell(dgvPorts.Columns["colStatus"].Index, row);
                }

                // Progress is stored as the text "NN%", which is the format GetRowPercent parses
                // back.
                string nextProgress = percent + "%";
                DataGridViewCell progressCell = dgvPorts.Rows[row].Cells["colProgress"];
                if (!string.Equals(Convert.ToString(progressCell.Value), nextProgress, StringComparison.Ordinal))
                {
                    progressCell.Value = nextProgress;
                    dgvPorts.InvalidateCell(dgvPorts.Columns["colProgress"].Index, row);
                }

                UpdateStatusAnimationState();
            }
            catch { }
        }

        private void UpdateRowStatus(int row, Stm32UartISP.PortRunStatus status)
        {
            // Keeps the row's current percent, so status changes that carry no progress, such as
            // Completed, do not reset the progress column.
            UpdateRowStatus(row, status, GetRowPercent(row));
        }

        private void UpdateRowStatus(int row, Stm32UartISP.PortRunStatus status, int percent)
        {
            UpdateRowStatus(row, GetStatusText(status), percent);
        }

        /// <summary>
        /// Returns true only when the error code object is a CErr_File_Read, whose integer value is
        /// cast to the enum. A null info or any other error type gives false with the default enum
        /// value.
        /// </summary>
        private static bool TryGetFileReadError(Stm32UartISP.ISP.Stm32Error.ErrorInfo info, out Stm32UartISP.ISP.Client.CErr_File_Read.Err_FileRead error)
        {
            var code = info == null ? null : info.Error_code as Stm32UartISP.ISP.Client.CErr_File_Read;
            error = code == null ? default(Stm32UartISP.ISP.Client.CErr_File_Read.Err_FileRead) : (Stm32UartISP.ISP.Client.CErr_File_Read.Err_FileRead)(int)code;
            return code != null;
        }

        private void ReportError(string kind, bool isEmpty, string fileName)
        {
            // Uses the form-wide _flowId rather than a per-port id, and sends an empty string when
            // no flow is open.
            TrackEvent("error", "flow_id", _flowId ?? string.Empty, "error_type", kind, "firmware_empty", TrackBool(isEmpty), "firmware_name", fileName ?? string.Empty);
        }

        // Keys "flow|port|bucket" already sent, so each progress bucket goes out once per flow and port.
        private readonly HashSet<string> _progressReported = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Without a flow id nothing is sent. The Add under the lock is the gate: for flow F, port
        /// COM3 and bucket 50 the key "F|COM3|50" is added once, and every later call returns
        /// early. Keys compare case-insensitively.
        /// </summary>
        private void TrackProgress(string flowId, string port, int bucket, long? totalBytes)
        {
            if (string.IsNullOrEmpty(flowId)) return;
            lock (_progressReported)
            {
                if (!_progressReported.Add(flowId + "|" + port + "|" + bucket)) return;
            }
            // The port log and the event are written outside the lock, because only the dedup set
            // is shared across port tasks.
            AddPortLog(port, "progress " + bucket + "%");
            TrackEvent("flash_progress", "flow_id", flowId, "port", port ?? string.Empty,
                "bucket", bucket.ToString(CultureInfo.InvariantCulture),
                "bytes_total", (totalBytes ?? 0).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reports a port's end through ReportPortResult: stopped, success when no failure status
        /// is given, else failed with the message.
        /// </summary>
        private void RecordPortResultByRow(string flowId, int row, string port, int percent, bool stopped, string status, string message)
        {
            PortTaskInfo info;
            // The entry is looked up by port name, and an empty or unknown port reports nothing.
            // LastPercent is overwritten with the given percent before reporting.
            if (string.IsNullOrEmpty(port) || !portTasks.TryGetValue(port, out info)) return;
            info.LastPercent = percent;
            // A stop outranks everything else. Otherwise an empty status means success and any
            // non-empty status means failed: ("Failed", msg) reports failed with msg, while
            // (empty, text) reports success with no message.
            string result = stopped ? "stopped" : (string.IsNullOrEmpty(status) ? "success" : "failed");
            ReportPortResult(info, info.Isp, flowId, result, result == "failed" ? message : null);
        }

        private void AddPortLog(string port, string line)
        {
            PortTaskInfo info;
            if (string.IsNullOrEmpty(port) || !portTasks.TryGetValue(port, out info)) return;
            // Each port's log list is locked while appending, because progress, device replies and
            // AppendLog can add lines from different threads.
            lock (info.Logs)
            {
                info.Logs.Add("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + line);
            }
        }

        private void ReportPortComplete(string port)
        {
            AddPortLog(port, "Done");
        }

        private void ReportDeviceReply(string port, string hex)
        {
            AddPortLog(port, "RX " + hex);
        }

        /// <summary>
        /// Returns 0 until the first non-zero progress sets StartedAtUtc, and clamps a negative
        /// span to 0.
        /// </summary>
        private static long ElapsedPortMs(PortTaskInfo info)
        {
            if (info == null || info.StartedAtUtc == DateTime.MinValue) return 0;
            long ms = (long)(DateTime.UtcNow - info.StartedAtUtc).TotalMilliseconds;
            return ms >= 0 ? ms : 0;
        }

        /// <summary>
        /// Unknown ports are ignored. UserStopped and the flash_stop event apply only when the
        /// client reports a running download, so stopping an idle port sends no telemetry.
        /// </summary>
        private void StopPort(string port)
        {
            if (!portTasks.ContainsKey(port)) return;
            var info = portTasks[port];
            // Telemetry: flash_stop (scope=port) for an in-flight port.
            bool wasRunning = (info.Isp != null && info.Isp.IsRunDownload);
            if (wasRunning)
            {
                info.UserStopped = true;
            }
            if (wasRunning)
            {
                string fid = _flowId;
                if (!String.IsNullOrEmpty(fid))
                    TrackEvent("flash_stop", new[]{"flow_id", fid, "scope", "port", "port", port, "running_count", CountRunningPorts().ToString(CultureInfo.InvariantCulture), "elapsed_ms", ElapsedFlowMs().ToString(CultureInfo.InvariantCulture)});
            }
            try
            {
                // Cancelling the token, clearing IsRunDownload, closing the serial port and
                // resetting the row share one try. If an earlier step throws, the later ones are
                // skipped, but finally still re-evaluates the busy state.
                info.Cts.Cancel();
                if (info.Isp != null) info.Isp.IsRunDownload = false;
                if (info.Sp != null && info.Sp.IsOpen) { info.Sp.Close(); info.Sp.Dispose(); }
                // The row shows stopped at 0% at once, and the task's own callbacks can overwrite
                // it afterwards.
                UpdateRowStatus(info.RowIndex, T("StatusStopped"), 0);
                UpdateRowError(info.RowIndex, string.Empty);
            }
            catch { }
            finally
            {
                EvaluateUiBusyState();
            }
        }
        /// <summary>
        /// Unlike StopPort, each step has its own try, so a failure on one port does not stop the
        /// rest. The client reference is dropped and a new cancellation source replaces the old
        /// one, while running tasks keep the token they captured at launch.
        /// </summary>
        private void StopAll()
        {
            // The count is taken before anything is stopped, so running_count reports how many
            // ports were in flight.
            int stoppedCount = CountRunningPorts();
            string stopFlowId = _flowId;
            if (stoppedCount > 0 && !String.IsNullOrEmpty(stopFlowId))
                TrackEvent("flash_stop", new[]{"flow_id", stopFlowId, "scope", "all", "running_count", stoppedCount.ToString(CultureInfo.InvariantCulture), "elapsed_ms", ElapsedFlowMs().ToString(CultureInfo.InvariantCulture)});
            foreach (var kv in portTasks)
            {
                var info = kv.Value;
                if (info.Isp != null && info.Isp.IsRunDownload)
                {
                    info.UserStopped = true;
                }
                try { info.Cts.Cancel(); } catch { }
                try { if (info.Isp != null) info.Isp.IsRunDownload = false; } catch { }
                try { if (info.Sp != null && info.Sp.IsOpen) { info.Sp.Close(); info.Sp.Dispose(); } } catch { }
                try { info.Isp = null; } catch { }
                try { info.Cts?.Dispose(); info.Cts = new CancellationTokenSource(); } catch { }
                UpdateRowStatus(info.RowIndex, T("StatusStopped"), 0);
                UpdateRowError(info.RowIndex, string.Empty);
            }
            // Busy is cleared directly, because every entry's client has just been released.
            SetUiBusyState(false);
        }
        /// <summary>
        /// Opens a modeless window, owned by this form, showing the port's log as it stood when the
        /// window opened; lines added later do not appear. An unknown port shows an empty log.
        /// </summary>
        private void ShowPortDetails(string port)
        {
            string txt = string.Empty;
            if (portTasks.ContainsKey(port)) txt = string.Join(Environment.NewLine, portTasks[port].Logs);
            Form f = new Form
            {
                Text = port + " - " + T("DialogPortLog"),
                Width = 600,
                Height = 400,
                Icon = Icon,
                BackColor = UiTheme.WindowBack,
                Font = UiTheme.CreateFont(9.5f),
                StartPosition = FormStartPosition.CenterParent
            };

            var layout = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = 1,
                BackColor = UiTheme.LogBack,
                Padding = new Padding(UiTheme.Scale(10))
            };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            // The second column is a fixed narrow strip for the custom scrollbar beside the text
            // box.
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, UiTheme.Scale(12)));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

            var tb = new ThemedTextBox
            {
                Multiline = true,
                ReadOnly = true,
                Dock = DockStyle.Fill,
                BackColor = UiTheme.LogBack,
                Text = txt,
                Margin = new Padding(0)
            };

            var scroll = new ThemedScrollBar
            {
                Dock = DockStyle.Fill,
                BackColor = UiTheme.LogBack,
                Margin = new Padding(UiTheme.Scale(2), 0, 0, 0)
            };
            // The scrollbar and the text box are kept in step both ways. Moving the bar scrolls to
            // that line, and text scrolling or resizing resets the bar from the line count, the
            // visible line count and the first visible line.
            scroll.ValueChanged += (s, e) => tb.ScrollToLine(scroll.Value);
            Action updateScroll = () =>
            {
                try { scroll.SetRange(tb.LineCount, tb.VisibleLineCount, tb.FirstVisibleLine); }
                catch (Exception) { }
            };
            tb.ScrollChanged += (s, e) => updateScroll();
            tb.SizeChanged += (s, e) => updateScroll();

            layout.Controls.Add(tb, 0, 0);
            layout.Controls.Add(scroll, 1, 0);

            // The bottom panel is at least 64 high and grows with the main Export All button,
            // whose size the dialog buttons copy.
            var bottomPanel = new Panel
            {
                Dock = DockStyle.Bottom,
                Height = Math.Max(64, btnExportAll.Height + 24),
                BackColor = UiTheme.WindowBack
            };

            var btnExport = new FlatButton
            {
                Text = T("DialogExport"),
                Size = btnExportAll.Size
            };

            var btnClose = new FlatButton
            {
                Text = T("DialogClose"),
                Size = btnExportAll.Size
            };

            // Centres the two buttons with a 16-pixel gap. With 120-wide buttons in a panel 600
            // wide, the total is 256 and left is (600 - 256) / 2 = 172; a negative result is
            // clamped to 0.
            Action layoutButtons = () =>
            {
                int gap = 16;
                int totalWidth = btnExport.Width + gap + btnClose.Width;
                int left = Math.Max(0, (bottomPanel.ClientSize.Width - totalWidth) / 2);
                int top = Math.Max(0, (bottomPanel.ClientSize.Height - btnExport.Height) / 2);
                btnExport.Location = new Point(left, top);
                btnClose.Location = new Point(left + btnExport.Width + gap, top);
            };
            bottomPanel.Resize += (s, e) => layoutButtons();

            btnExport.Click += (s, e) =>
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "Text Files|*.txt|All files|*.*";
                    sfd.FileName = port + "_log.txt";
                    if (sfd.ShowDialog(f) == DialogResult.OK)
                    {
                        try
                        {
                            // Export writes the text box contents, which is the snapshot shown,
                            // not the live log.
                            System.IO.File.WriteAllText(sfd.FileName, tb.Text);
                            MessageBox.Show(T("MsgExportOk") + sfd.FileName, T("TitleExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(T("MsgExportFailed") + ex.Message, T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            };
            btnClose.Click += (s, e) => f.Close();

            bottomPanel.Controls.Add(btnExport);
            bottomPanel.Controls.Add(btnClose);
            // The buttons are placed once now and again on every resize of the panel.
            layoutButtons();

            // layout is added before bottomPanel. WinForms docks controls in reverse z-order, so
            // the bottom panel takes its strip first and the fill layout gets the rest.
            f.Controls.Add(layout);
            f.Controls.Add(bottomPanel);
            // The scrollbar range is first computed when the window is shown.
            f.Shown += (s, e) => updateScroll();
            f.Show(this);
        }

        private void AppendLog(string s)
        {
            // From a background thread the line is posted to the UI thread and the call returns at
            // once. Each line is timestamped with local time.
            if (this.InvokeRequired)
            {
                PostToUi(() => AppendLog(s));
                return;
            }
            if (this.IsDisposed || this.Disposing || tbLog == null || tbLog.IsDisposed) return;

            // For the port split below, "[COM3] Load complete." also adds "Load complete." to
            // COM3's log. A line starting "[]", or with no closing bracket, is skipped, because
            // the bracket must come after position 1.
            tbLog.AppendText(DateTime.Now.ToString("HH:mm:ss") + " " + s + Environment.NewLine);
            // A line that starts with "[port]" belongs to that port's log too.
            if (s != null && s.StartsWith("[") && s.IndexOf(']') > 1)
                AddPortLog(s.Substring(1, s.IndexOf(']') - 1), s.Substring(s.IndexOf(']') + 1).Trim());

            // If the log line contains a port prefix and "Error:", write it to the row's error field
            try
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    // Lines containing " Error:" or "Failed" also set the matching row's error
                    // cell. For "[COM3] Error: timeout" the port is COM3 and the message is
                    // "timeout". A line with "Failed" but no " Error:" uses the whole line as the
                    // message, and a line without a bracketed port changes no row.
                    if (s.Contains(" Error:") || s.Contains("Failed"))
                    {
                        // Try to parse the log format: "[port] ... Error: ..."
                        string port = null;
                        string msg = s;
                        int lb = s.IndexOf('[');
                        int rb = s.IndexOf(']');
                        if (lb >= 0 && rb > lb)
                        {
                            port = s.Substring(lb + 1, rb - lb - 1).Trim();
                        }
                        int idx = s.IndexOf(" Error:", StringComparison.Ordinal);
                        // The 7 skips the seven-character " Error:" marker, and a line that ends
                        // right after the marker keeps the whole line as the message.
                        if (idx >= 0 && idx + 7 < s.Length)
                        {
                            msg = s.Substring(idx + 7).Trim();
                        }
                        int row = FindRowByPort(port);
                        if (row >= 0)
                        {
                            UpdateRowError(row, msg);
                        }
                    }
                }
            }
            catch { }
        }

        // UI busy state
        private void SetUiBusyState(bool busy)
        {
            if (this.InvokeRequired)
            {
                PostToUi(() => SetUiBusyState(busy));
                return;
            }
            // Busy locks the file, address, baud, option, browse, refresh and listen controls.
            // Start is enabled only when the form is idle and the user is logged in.
            if (this.IsDisposed || this.Disposing) return;
            btnBrowse.Enabled = !busy;
            btnClearHistory.Enabled = !busy;
            btnConfigHelp.Enabled = !busy;
            btnRefresh.Enabled = !busy;
            btnListen.Enabled = !busy;
            cmbBaud.Enabled = !busy;
            tbAddr.Enabled = !busy;
            cmbFile.Enabled = !busy;
            chkAutoRestart.Enabled = !busy;
            chkFullErase.Enabled = !busy;
            btnStart.Enabled = !busy && _isLoggedIn;
        }

        private void EvaluateUiBusyState()
        {
            if (this.InvokeRequired)
            {
                PostToUi(EvaluateUiBusyState);
                return;
            }
            if (this.IsDisposed || this.Disposing) return;
            // Any port whose client still reports IsRunDownload keeps the UI busy, while entries
            // without a client count as idle.
            bool anyActive = portTasks.Values.Any(x => x != null && x.Isp != null && x.Isp.IsRunDownload);
            SetUiBusyState(anyActive);
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing from code, the designer components container is disposed before the
            // base form's own dispose runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
