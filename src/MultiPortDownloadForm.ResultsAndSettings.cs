/*
 * Reports per-port and per-batch flashing results as telemetry, switches the UI language, persists
 * settings and a firmware file history, and drives the spinner in the status column. Each port
 * calls ReportPortResult once per flow, and the port that brings `_flowPendingPorts` to zero calls
 * ReportBatchResult. That call clears `_flowId` under `_flowLock`, so the batch is reported only
 * once. OnFormClosing reports a still-running flow as incomplete. LoadSettings must fill
 * `_savedSettings` before ApplySavedSettings and RestoreSavedFirmware read it, and SaveSettings
 * writes it back when the form closes. UpdateStatusAnimationState starts or stops a timer whose
 * ticks redraw only the status cells that show Downloading or Restarting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    public partial class MultiPortDownloadForm : Form
    {
        /// <summary>
        /// Builds one "flash_port_result" event for a port and counts its outcome toward the
        /// current flow. It may be called from several port workers at once, so the flow counters
        /// are touched only under `_flowLock`.
        /// </summary>
        private void ReportPortResult(PortTaskInfo info, Stm32UartISP isp, string flowId, string result, string error)
        {
            // A report for an older Start is dropped, so a late port from a previous run cannot
            // change the counters of the current one.
            if (info == null || string.IsNullOrEmpty(flowId)) return;
            if (!string.Equals(flowId, _flowId, StringComparison.Ordinal)) return;

            // Locking on the port's own info object makes the check and the set one step: a second
            // call for the same port and flow returns here, so a port is counted once even if both
            // an error path and a stop path report it.
            lock (info)
            {
                if (string.Equals(info.ResultReportedFlowId, flowId, StringComparison.Ordinal)) return;
                info.ResultReportedFlowId = flowId;
            }

            // A null or empty result is counted and reported as "failed".
            string outcome = string.IsNullOrEmpty(result) ? "failed" : result;
            // The default StartedAtUtc means the port never started, so the duration is 0 rather
            // than the time since year 1.
            long duration = info.StartedAtUtc == default(DateTime) ? 0L
                : (long)(DateTime.UtcNow - info.StartedAtUtc).TotalMilliseconds;
            // This clamps the negative value that a system clock set back during the run would
            // produce.
            if (duration < 0L) duration = 0L;

            // The payload is a flat list of alternating key and value. Numbers use the invariant
            // culture so that decimal and group separators don't depend on the user's locale.
            var payload = new List<string>
            {
                "flow_id", flowId,
                "port", info.PortName ?? string.Empty,
                "result", outcome,
                "duration_ms", duration.ToString(CultureInfo.InvariantCulture),
                "progress_pct", info.LastPercent.ToString(CultureInfo.InvariantCulture),
                "bytes_total", info.TotalBytes.ToString(CultureInfo.InvariantCulture)
            };

            if (isp != null && isp.stm32_info != null)
            {
                var chip = isp.stm32_info;
                // A Pid of 0 is treated as not read and left out. Otherwise it is written as four
                // hex digits, e.g. 1043 becomes "0x0413".
                if (chip.Pid != 0)
                {
                    payload.Add("chip_pid");
                    payload.Add("0x" + chip.Pid.ToString("X4"));
                }
                if (chip.BootloaderVer != 0)
                {
                    payload.Add("bootloader_ver");
                    // The high and low nibbles become major and minor, e.g. a BootloaderVer of 49
                    // (0x31) gives 49/16 = 3 and 49%16 = 1, so "3.1".
                    payload.Add((chip.BootloaderVer / 16).ToString(CultureInfo.InvariantCulture) + "." +
                                (chip.BootloaderVer % 16).ToString(CultureInfo.InvariantCulture));
                }
            }
            // The last stage is sent whenever it is set, including on success, so it shows how far
            // the port got.
            if (isp != null && !string.IsNullOrWhiteSpace(isp.LastStage))
            {
                payload.Add("error_stage");
                payload.Add(isp.LastStage);
            }

            string trimmedError = TrimForReport(error, 200);
            // An error text is not sent for a stopped port, because a user stop is not a failure.
            if (!string.IsNullOrEmpty(trimmedError) && !string.Equals(outcome, "stopped", StringComparison.Ordinal))
            {
                payload.Add("error");
                payload.Add(trimmedError);
            }

            // The port event is sent before the counters are updated, so for the last port it
            // always goes out before the batch event.
            TrackEvent("flash_port_result", payload.ToArray());

            bool lastPort = false;
            // The flow id is checked again under the lock because ReportBatchResult, for example
            // from OnFormClosing, may have cleared `_flowId` since the first check. A port
            // arriving after that is not counted.
            lock (_flowLock)
            {
                if (!string.Equals(flowId, _flowId, StringComparison.Ordinal)) return;
                // Anything other than "success" or "stopped" counts as failed.
                if (string.Equals(outcome, "success", StringComparison.Ordinal)) _flowSuccessCount++;
                else if (string.Equals(outcome, "stopped", StringComparison.Ordinal)) _flowStoppedCount++;
                else _flowFailedCount++;
                // Only the decrement that reaches exactly zero sets lastPort, so only one port
                // triggers the batch report.
                _flowPendingPorts--;
                if (_flowPendingPorts == 0) lastPort = true;
            }
            // The batch report runs after leaving the lock and takes the lock again itself to
            // snapshot the counters.
            if (lastPort) ReportBatchResult(flowId);
        }

        /// <summary>
        /// Reports the whole-Start result once. Normally fired by the last
        /// completing port; <paramref name="incomplete"/>
        /// marks the case where the form is closing with ports still running.
        /// </summary>
        private void ReportBatchResult(string flowId, bool incomplete = false)
        {
            FlowConfig config;
            int success;
            int failed;
            int stopped;
            int pending;
            long startTicks;
            // The counters are copied and `_flowId` is cleared in one locked step. Every later
            // ReportPortResult or ReportBatchResult call for this flow then returns early, which
            // keeps the batch event to one.
            lock (_flowLock)
            {
                if (!string.Equals(flowId, _flowId, StringComparison.Ordinal)) return;
                config = _flowConfig;
                success = _flowSuccessCount;
                failed = _flowFailedCount;
                stopped = _flowStoppedCount;
                pending = _flowPendingPorts;
                startTicks = _flowStartTicks;
                _flowId = null;
            }
            // A missing config is replaced by a default FlowConfig, so the event still goes out
            // with default field values.
            if (config == null)
            {
                config = new FlowConfig();
            }

            // `_flowStartTicks` holds UTC ticks, and a value of 0 or less means the start time was
            // never recorded.
            long duration = startTicks <= 0L ? 0L
                : (long)(DateTime.UtcNow - new DateTime(startTicks, DateTimeKind.Utc)).TotalMilliseconds;
            if (duration < 0L) duration = 0L;

            // On the normal path pending_count is 0. When called from closing it holds the ports
            // that never reported.
            TrackEvent("flash_batch_result",
                "flow_id", flowId,
                "port_count", config.PortCount.ToString(CultureInfo.InvariantCulture),
                "success_count", success.ToString(CultureInfo.InvariantCulture),
                "failed_count", failed.ToString(CultureInfo.InvariantCulture),
                "stopped_count", stopped.ToString(CultureInfo.InvariantCulture),
                "pending_count", pending.ToString(CultureInfo.InvariantCulture),
                "incomplete", TrackBool(incomplete),
                "duration_ms", duration.ToString(CultureInfo.InvariantCulture),
                "baud", config.Baud.ToString(CultureInfo.InvariantCulture),
                "firmware_size", config.FirmwareSize.ToString(CultureInfo.InvariantCulture),
                "firmware_name", config.FirmwareName ?? string.Empty,
                "firmware_ext", config.FirmwareExt ?? string.Empty,
                "firmware_addr", config.FirmwareAddr ?? string.Empty,
                "firmware_format", config.FirmwareFormat ?? string.Empty,
                "addr_override", TrackBool(config.AddrOverride),
                "port_list", config.PortList ?? string.Empty,
                "full_erase", TrackBool(config.FullErase),
                "auto_restart", TrackBool(config.AutoRestart));
        }

        /// <summary>
        /// Maps each explicit choice to the same UI language. Auto, and any value without a case,
        /// falls back to the detected system language.
        /// </summary>
        private static UiLanguage ResolveLanguage(LanguageChoice choice)
        {
            switch (choice)
            {
                case LanguageChoice.EnUs: return UiLanguage.EnUs;
                case LanguageChoice.EsEs: return UiLanguage.EsEs;
                case LanguageChoice.EsMx: return UiLanguage.EsMx;
                case LanguageChoice.PtBr: return UiLanguage.PtBr;
                case LanguageChoice.DeDe: return UiLanguage.DeDe;
                case LanguageChoice.FrFr: return UiLanguage.FrFr;
                case LanguageChoice.Ja: return UiLanguage.Ja;
                case LanguageChoice.Ko: return UiLanguage.Ko;
                case LanguageChoice.ZhHans: return UiLanguage.ZhHans;
                case LanguageChoice.Ru: return UiLanguage.Ru;
                case LanguageChoice.ItIt: return UiLanguage.ItIt;
                case LanguageChoice.ArSa: return UiLanguage.ArSa;
                case LanguageChoice.Hi: return UiLanguage.Hi;
                case LanguageChoice.Id: return UiLanguage.Id;
                case LanguageChoice.Tr: return UiLanguage.Tr;
                case LanguageChoice.Vi: return UiLanguage.Vi;
                case LanguageChoice.NlBe: return UiLanguage.NlBe;
                case LanguageChoice.FrCa: return UiLanguage.FrCa;
                case LanguageChoice.CsCz: return UiLanguage.CsCz;
                case LanguageChoice.FiFi: return UiLanguage.FiFi;
                case LanguageChoice.ZhHk: return UiLanguage.ZhHk;
                case LanguageChoice.HeIl: return UiLanguage.HeIl;
                case LanguageChoice.MsMy: return UiLanguage.MsMy;
                case LanguageChoice.MtMt: return UiLanguage.MtMt;
                case LanguageChoice.ArMa: return UiLanguage.ArMa;
                case LanguageChoice.FilPh: return UiLanguage.FilPh;
                case LanguageChoice.SvSe: return UiLanguage.SvSe;
                case LanguageChoice.DeCh: return UiLanguage.DeCh;
                default: return UiTexts.DetectSystemLanguage();
            }
        }

        /// <summary>
        /// Auto is stored as the literal "Auto". That string matches no case in
        /// ParseLanguageSetting, so it reads back as Auto.
        /// </summary>
        private static string GetLanguageSettingKey(LanguageChoice choice)
        {
            return choice == LanguageChoice.Auto ? "Auto" : UiTexts.LanguageCode(ResolveLanguage(choice));
        }

        private static LanguageChoice ParseLanguageSetting(string value)
        {
            // A missing or blank setting means Auto.
            if (string.IsNullOrWhiteSpace(value)) return LanguageChoice.Auto;
            // Matching is trimmed and case-insensitive, e.g. " PT-PT " becomes "pt-pt". Regional
            // variants fold into the nearest offered choice: pt-pt gives PtBr, fr-be gives FrFr,
            // de-at gives DeDe, and zh-tw gives ZhHk.
            switch (value.Trim().ToLowerInvariant())
            {
                case "en":
                case "en-us":
                    return LanguageChoice.EnUs;
                case "es":
                case "es-es":
                    return LanguageChoice.EsEs;
                case "es-mx":
                case "es-419":
                    return LanguageChoice.EsMx;
                case "pt":
                case "pt-br":
                case "pt-pt":
                    return LanguageChoice.PtBr;
                case "de":
                case "de-at":
                case "de-de":
                    return LanguageChoice.DeDe;
                case "de-ch":
                    return LanguageChoice.DeCh;
                case "fr":
                case "fr-fr":
                case "fr-be":
                    return LanguageChoice.FrFr;
                case "fr-ca":
                    return LanguageChoice.FrCa;
                case "ja":
                case "ja-jp":
                    return LanguageChoice.Ja;
                case "ko":
                case "ko-kr":
                    return LanguageChoice.Ko;
                case "zh":
                case "zh-cn":
                case "zh-sg":
                case "zh-hans":
                    return LanguageChoice.ZhHans;
                case "zh-tw":
                case "zh-hk":
                case "zh-mo":
                case "zh-hant":
                    return LanguageChoice.ZhHk;
                case "ru":
                case "ru-ru":
                    return LanguageChoice.Ru;
                case "it":
                case "it-it":
                    return LanguageChoice.ItIt;
                case "ar":
                case "ar-ae":
                case "ar-sa":
                case "ar-eg":
                    return LanguageChoice.ArSa;
                case "ar-ma":
                    return LanguageChoice.ArMa;
                case "hi":
                case "hi-in":
                    return LanguageChoice.Hi;
                case "id":
                // "in" is accepted next to "id" as an alternate code for Indonesian.
                case "in":
                case "id-id":
                    return LanguageChoice.Id;
                case "tr":
                case "tr-tr":
                    return LanguageChoice.Tr;
                case "vi":
                case "vi-vn":
                    return LanguageChoice.Vi;
                case "nl":
                case "nl-be":
                case "nl-nl":
                    return LanguageChoice.NlBe;
                case "cs":
                case "cs-cz":
                    return LanguageChoice.CsCz;
                case "fi":
                case "fi-fi":
                    return LanguageChoice.FiFi;
                // "iw" is accepted next to "he" as an alternate code for Hebrew.
                case "iw":
                case "he":
                case "he-il":
                case "iw-il":
                    return LanguageChoice.HeIl;
                case "ms":
                case "ms-my":
                    return LanguageChoice.MsMy;
                case "mt":
                case "mt-mt":
                    return LanguageChoice.MtMt;
                case "tl":
                case "tl-ph":
                case "fil-ph":
                case "fil":
                    return LanguageChoice.FilPh;
                case "sv":
                case "sv-se":
                    return LanguageChoice.SvSe;
                // Unknown codes, and "auto" itself, give Auto.
                default:
                    return LanguageChoice.Auto;
            }
        }

        /// <summary>
        /// Switches the UI language and relabels every control, grid header and status cell. After
        /// that it refreshes fonts and layout, then sends telemetry if the language really changed.
        /// </summary>
        private void ApplyLanguage(LanguageChoice choice)
        {
            string previousLang = UiTexts.LanguageCode(_language);
            // This is captured before the flag is touched. A call made while `_isApplyingLanguage`
            // is already set is treated as programmatic and sends no telemetry.
            bool userInitiated = !_isApplyingLanguage;
            _languageChoice = choice;
            _language = ResolveLanguage(choice);
            UiTexts.SetLanguage(_language);
            UiTheme.FontFamilyName = UiTexts.FontFamilyName(_language);

            // The flag is raised while combo item 0 is replaced, because replacing the selected
            // item can raise SelectedIndexChanged. The handler then returns early instead of
            // calling ApplyLanguage again. The previous value is restored rather than false, so an
            // outer caller's flag survives.
            bool oldApplying = _isApplyingLanguage;
            _isApplyingLanguage = true;
            try
            {
                // Item 0 is the Auto entry, the only item whose text depends on the language. The
                // handler casts the selected index to LanguageChoice, so the item order must match
                // the enum's numeric order.
                if (cmbLanguage.Items.Count > 0)
                    cmbLanguage.Items[0] = T("LangAuto");
            }
            finally
            {
                _isApplyingLanguage = oldApplying;
            }

            Text = T("FormTitle");
            lblBrand.Text = T("BrandTitle");
            lblPortsTitle.Text = T("SectionPorts");
            UpdatePortCount(_portCount);
            lblLogTitle.Text = T("SectionLog");
            chkShowLog.Text = T("SectionLog");
            lblLanguage.Text = T("Lang") + ":";
            lblFile.Text = T("File") + ":";
            btnBrowse.Text = T("Browse");
            btnClearHistory.Text = T("ClearHistory");
            btnConfigHelp.Text = T("ConfigHelp");
            lblBaud.Text = T("Baud");
            lblAddr.Text = T("FlashAddr");
            chkFullErase.Text = T("FullEraseOption");
            chkAutoRestart.Text = T("AutoRestart");
            btnRefresh.Text = T("RefreshPorts");
            btnListen.Text = T("ListenNewPorts");
            btnStart.Text = T("StartDownload");
            btnStopAll.Text = T("StopAll");
            btnExportAll.Text = T("ExportAll");
            ApplyFooterText();
            UpdateAccountButtonText();
            if (_orderPay != null)
                _orderPay.SetLanguage(_language);
            colSelect.HeaderText = string.Empty;
            colIndex.HeaderText = T("Index");
            colPort.HeaderText = T("Port");
            colProgress.HeaderText = T("Progress");
            colStatus.HeaderText = T("Status");
            colError.HeaderText = T("Info");
            colStop.HeaderText = string.Empty;
            colLog.HeaderText = string.Empty;
            colStop.Text = T("Stop");
            colLog.Text = T("Log");
            addrToolTip.SetToolTip(tbAddr, T("TooltipAddrEdit"));
            // Existing status texts are passed through NormalizeStatus so that rows show the
            // wording of the new language.
            foreach (DataGridViewRow row in dgvPorts.Rows)
            {
                DataGridViewCell cell = row.Cells["colStatus"];
                if (cell.Value != null)
                    cell.Value = NormalizeStatus(Convert.ToString(cell.Value));
            }
            dgvPorts.InvalidateColumn(colStatus.Index);
            // The spinner check compares cells with translated status strings, so it must run
            // after the statuses are relabeled.
            UpdateStatusAnimationState();
            // Fonts are swapped after the texts change, because the font family chosen for the
            // language is set on UiTheme above.
            ApplyLanguageFonts();
            flowCheckboxes.PerformLayout();
            UpdateCheckboxFlowPadding();
            statusLayout.PerformLayout();
            // Selections are cleared now and again in a queued call, so any combo text selection
            // made by the relabeling or layout is also removed.
            ClearComboSelections();
            dgvPorts.Invalidate();
            BeginInvokeDeferred(new Action(ClearComboSelections));
            string newLang = UiTexts.LanguageCode(_language);
            // The language code is compared, not the choice. Switching from Auto to the language
            // it already resolved to sends nothing.
            if (userInitiated && !string.Equals(previousLang, newLang, StringComparison.OrdinalIgnoreCase))
            {
                TrackEvent("language_change",
                    "language", newLang,
                    "previous_language", previousLang);
            }
        }

        /// <summary>
        /// The early return covers calls made before the footer label exists.
        /// </summary>
        private void ApplyFooterText()
        {
            if (lblFooterAnnouncement == null) return;
            lblFooterAnnouncement.Text = T("FooterAnnouncement");
            lnkFooterSite.Text = SiteLabel;
            lnkFooterSupport.Text = SupportEmail;
            // Without an order/pay component the market shows as "standard".
            lblFooterMarket.Text = string.Format(T("FooterMarket"), _orderPay == null ? "standard" : _orderPay.MarketName);
            lblFooterVersion.Text = string.Format(T("FooterVersion"), Application.ProductVersion);
            footerToolTip.SetToolTip(lnkFooterSite, string.Format(T("FooterOpenSite"), SiteLabel));
            footerToolTip.SetToolTip(lnkFooterSupport, string.Format(T("FooterContact"), SupportEmail));
        }

        /// <summary>
        /// Draws a one-pixel line across the top edge of the status bar as its border.
        /// </summary>
        private void StatusBar_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(UiTheme.CardBorder))
            {
                e.Graphics.DrawLine(pen, 0, 0, statusBar.ClientSize.Width, 0);
            }
        }

        private void LnkFooterSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenExternalTarget(SiteUrl);
        }

        private void LnkFooterSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenExternalTarget("mailto:" + SupportEmail);
        }

        /// <summary>
        /// UseShellExecute lets the shell open a URL or mailto target with its default handler. Any
        /// failure is swallowed, so a missing handler is silent.
        /// </summary>
        private static void OpenExternalTarget(string target)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(target) { UseShellExecute = true });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the language font family to the whole control tree and the grid styles. Font
        /// objects cannot be changed in place, so new ones are made that keep each size and style.
        /// </summary>
        private void ApplyLanguageFonts()
        {
            string family = UiTheme.FontFamilyName;
            ApplyLanguageFontRecursive(this, family);
            DataGridViewCellStyle headerStyle = dgvPorts.ColumnHeadersDefaultCellStyle;
            headerStyle.Font = new Font(family, headerStyle.Font.Size, headerStyle.Font.Style, GraphicsUnit.Point);
            dgvPorts.DefaultCellStyle.Font = new Font(family, dgvPorts.DefaultCellStyle.Font.Size, dgvPorts.DefaultCellStyle.Font.Style, GraphicsUnit.Point);
            dgvPorts.Refresh();
        }

        /// <summary>
        /// Depth-first over all child controls. A font is replaced only when its family differs, so
        /// repeated calls with the same family allocate nothing. A failure on one control is
        /// ignored and its children are still visited.
        /// </summary>
        private static void ApplyLanguageFontRecursive(Control root, string family)
        {
            foreach (Control child in root.Controls)
            {
                try
                {
                    Font current = child.Font;
                    if (current != null && !string.Equals(current.FontFamily.Name, family, StringComparison.OrdinalIgnoreCase))
                        child.Font = new Font(family, current.Size, current.Style, GraphicsUnit.Point);
                }
                catch
                {
                }
                ApplyLanguageFontRecursive(child, family);
            }
        }

        /// <summary>
        /// The early returns skip the event raised by ApplyLanguage's own item change and the
        /// moment when nothing is selected.
        /// </summary>
        private void CmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isApplyingLanguage) return;
            if (cmbLanguage.SelectedIndex < 0) return;
            ApplyLanguage((LanguageChoice)cmbLanguage.SelectedIndex);
        }

        private void ChkShowLog_CheckedChanged(object sender, EventArgs e)
        {
            UpdateLogSectionVisibility();
        }

        /// <summary>
        /// Full erase asks for confirmation when it is checked. Declining unchecks the box, which
        /// raises this handler again, but it returns at once because the box is now unchecked.
        /// </summary>
        private void ChkFullErase_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkFullErase.Checked) return;
            if (!ThemedDialog.Confirm(this, T("TitleWarning"), T("FullEraseConfirm"), T("DialogYes"), T("DialogNo")))
                chkFullErase.Checked = false;
        }

        /// <summary>
        /// Centers the two checkboxes vertically in their flow panel. For example, with a client
        /// height of 40 and rows of 20: if both boxes fit side by side the padding is (40-20)/2 =
        /// 10; if they wrap to two rows the content is 40 high and the padding is 0.
        /// </summary>
        private void UpdateCheckboxFlowPadding()
        {
            if (flowCheckboxes == null) return;
            int rowHeight = Math.Max(chkFullErase.Height, chkAutoRestart.Height);
            int requiredWidth = chkFullErase.Width + chkFullErase.Margin.Horizontal + chkAutoRestart.Width + chkAutoRestart.Margin.Horizontal;
            int rows = requiredWidth > flowCheckboxes.ClientSize.Width ? 2 : 1;
            int contentHeight = rows * rowHeight;
            int padY = Math.Max(0, (flowCheckboxes.ClientSize.Height - contentHeight) / 2);
            // Padding is set only when it changes, avoiding a needless relayout.
            if (flowCheckboxes.Padding.Top != padY)
                flowCheckboxes.Padding = new Padding(0, padY, 0, 0);
        }

        /// <summary>
        /// Hides or shows the log section by setting rows 4 and 5 of rootLayout (the title row and
        /// the log card row) to a scaled fixed height or to 0.
        /// </summary>
        private void UpdateLogSectionVisibility()
        {
            bool show = chkShowLog.Checked;
            lblLogTitle.Visible = show;
            logCard.Visible = show;

            RowStyle titleRow = rootLayout.RowStyles[4];
            titleRow.SizeType = SizeType.Absolute;
            titleRow.Height = show ? UiTheme.Scale(LogTitleRowHeight) : 0;

            RowStyle logRow = rootLayout.RowStyles[5];
            logRow.SizeType = SizeType.Absolute;
            logRow.Height = show ? UiTheme.Scale(LogCardRowHeight) : 0;

            // The log scroll bar update is queued so it runs after the layout has given the card
            // its new size.
            if (show)
                BeginInvokeDeferred(new Action(UpdateLogScrollBar));
        }

        /// <summary>
        /// Reads key=value lines into `_savedSettings`. Blank lines and lines starting with "#" are
        /// skipped, and for a repeated key the last line wins. Any I/O error is logged, and what
        /// was already stored is kept.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                if (!File.Exists(_settingsFilePath))
                    return;

                foreach (string raw in File.ReadAllLines(_settingsFilePath))
                {
                    if (string.IsNullOrWhiteSpace(raw))
                        continue;
                    if (raw.TrimStart().StartsWith("#"))
                        continue;
                    int separator = raw.IndexOf('=');
                    // The line is split at the first '=' only, so a value may itself contain '='.
                    // Lines without '=' or starting with '=' are skipped.
                    if (separator <= 0)
                        continue;
                    // The key is trimmed, but the value is stored exactly as written, spaces
                    // included.
                    string key = raw.Substring(0, separator).Trim();
                    if (key.Length == 0)
                        continue;
                    _savedSettings[key] = raw.Substring(separator + 1);
                }
            }
            catch (Exception ex)
            {
                AppendLog(string.Format(T("LogLoadSettingsFailed"), ex.Message));
            }
        }

        /// <summary>
        /// Returns null for a key that was not in the file. An empty string means the key was
        /// present with no value.
        /// </summary>
        private string GetSavedSetting(string key)
        {
            string value;
            return _savedSettings.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// The enum name is matched case-insensitively. Enum.TryParse also accepts numeric strings,
        /// so IsDefined rejects numbers such as "99" that name no member. Anything else gives
        /// Default.
        /// </summary>
        private static DtrRtsMapping ParseBootPinMapping(string value)
        {
            DtrRtsMapping parsed;
            return !string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), true, out parsed) && Enum.IsDefined(typeof(DtrRtsMapping), parsed) ? parsed : DtrRtsMapping.Default;
        }

        /// <summary>
        /// A missing, blank or non-boolean value returns the fallback. bool.TryParse accepts "true"
        /// or "False" in any case.
        /// </summary>
        private bool GetSavedBool(string key, bool fallback)
        {
            string value = GetSavedSetting(key);
            bool parsed;
            return string.IsNullOrWhiteSpace(value) || !bool.TryParse(value.Trim(), out parsed) ? fallback : parsed;
        }

        /// <summary>
        /// Baud is applied only when non-blank. FlashAddr is applied whenever the key exists, so a
        /// stored empty value clears the box. AutoRestart defaults to true.
        /// </summary>
        private void ApplySavedSettings()
        {
            string baudText = GetSavedSetting("Baud");
            if (!string.IsNullOrWhiteSpace(baudText))
                cmbBaud.Text = baudText;
            string addrText = GetSavedSetting("FlashAddr");
            if (addrText != null)
                tbAddr.Text = addrText;
            chkAutoRestart.Checked = GetSavedBool("AutoRestart", true);
            _bootPinMapping = ParseBootPinMapping(GetSavedSetting("BootPinMapping"));
            // The log is hidden on every start, whatever was saved.
            chkShowLog.Checked = false; // default off on every open
        }

        /// <summary>
        /// Kept apart from ApplySavedSettings so the saved firmware text can be applied separately,
        /// for example after LoadFileHistory has filled the combo.
        /// </summary>
        private void RestoreSavedFirmware()
        {
            string savedFirmware = GetSavedSetting("Firmware");
            if (savedFirmware != null)
                cmbFile.Text = savedFirmware;
        }

        /// <summary>
        /// Rewrites the whole settings file from the current controls. Only these six keys are
        /// written, so full erase always starts unchecked. A failure is logged, not thrown.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                var lines = new List<string>
                {
                    "Language=" + GetLanguageSettingKey(_languageChoice),
                    "Firmware=" + (cmbFile.Text ?? string.Empty),
                    "Baud=" + (cmbBaud.Text ?? string.Empty),
                    "FlashAddr=" + (tbAddr.Text ?? string.Empty),
                    "AutoRestart=" + (chkAutoRestart.Checked ? "true" : "false"),
                    "BootPinMapping=" + _bootPinMapping.ToString()
                };
                // The settings folder is created first, because WriteAllLines does not create
                // missing directories.
                string directory = Path.GetDirectoryName(_settingsFilePath);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);
                File.WriteAllLines(_settingsFilePath, lines, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                AppendLog(string.Format(T("LogSaveSettingsFailed"), ex.Message));
            }
        }

        /// <summary>
        /// Stops the spinner and saves settings, then reports any running flow as incomplete before
        /// disposing the order/pay component.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                _statusAnimTimer.Stop();
            }
            catch
            {
            }
            SaveSettings();
            // `_flowId` is read without the lock. If the last port finishes in the meantime,
            // ReportBatchResult sees the cleared id under the lock and returns, so the batch is
            // still reported once.
            string activeFlow = _flowId;
            if (!string.IsNullOrEmpty(activeFlow))
                ReportBatchResult(activeFlow, incomplete: true);
            if (_orderPay != null)
                _orderPay.Dispose();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The address box starts read-only and is unlocked by a double-click. Losing focus locks
        /// it again.
        /// </summary>
        private void InitializeFlashAddrInput()
        {
            SetFlashAddrEditable(false);
            addrToolTip.ShowAlways = true;
            addrToolTip.SetToolTip(tbAddr, T("TooltipAddrEdit"));

            tbAddr.DoubleClick += TbAddr_DoubleClick;
            tbAddr.Leave += TbAddr_Leave;
        }

        private void TbAddr_DoubleClick(object sender, EventArgs e)
        {
            SetFlashAddrEditable(true);
            tbAddr.Focus();
            // Puts the caret at the end of the text after unlocking.
            tbAddr.SelectionStart = tbAddr.TextLength;
        }

        private void TbAddr_Leave(object sender, EventArgs e)
        {
            SetFlashAddrEditable(false);
        }

        /// <summary>
        /// Read-only and editable states differ in colour and cursor. The help cursor hints that a
        /// double-click is needed.
        /// </summary>
        private void SetFlashAddrEditable(bool editable)
        {
            tbAddr.ReadOnly = !editable;
            tbAddr.BackColor = editable ? UiTheme.InputBack : UiTheme.ReadOnlyBack;
            tbAddr.ForeColor = editable ? UiTheme.TextPrimary : UiTheme.TextSecondary;
            tbAddr.Cursor = editable ? Cursors.IBeam : Cursors.Help;
        }

        /// <summary>
        /// Loads the history file into the combo and shows the first, most recent entry. Duplicates
        /// are dropped case-insensitively, keeping the earlier line, and the list is capped at
        /// MaxHistoryCount.
        /// </summary>
        private void LoadFileHistory()
        {
            try
            {
                cmbFile.Items.Clear();
                if (!File.Exists(_historyFilePath))
                    return;

                string[] records = File.ReadAllLines(_historyFilePath)
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .Take(MaxHistoryCount)
                    .ToArray();

                cmbFile.Items.AddRange(records);
                if (records.Length > 0)
                    cmbFile.Text = records[0];
            }
            catch (Exception ex)
            {
                AppendLog(string.Format(T("LogLoadHistoryFailed"), ex.Message));
            }
        }

        /// <summary>
        /// Moves or adds an existing firmware path to the top of the history. For example, [a, b,
        /// c] with b added becomes [b, a, c]. Paths that don't exist on disk are ignored.
        /// </summary>
        private void AddFileHistory(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return;
            if (!File.Exists(filePath))
                return;

            try
            {
                List<string> records = new List<string>();
                if (File.Exists(_historyFilePath))
                    records.AddRange(File.ReadAllLines(_historyFilePath).Where(x => !string.IsNullOrWhiteSpace(x)));

                // The path is removed case-insensitively before being inserted at index 0, so it
                // appears once even if its case differs.
                records.RemoveAll(delegate(string x) { return string.Equals(x, filePath, StringComparison.OrdinalIgnoreCase); });
                records.Insert(0, filePath);
                // Once the new path is on top, the oldest entries beyond MaxHistoryCount are
                // dropped.
                if (records.Count > MaxHistoryCount)
                    records = records.Take(MaxHistoryCount).ToList();

                string dir = Path.GetDirectoryName(_historyFilePath);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                File.WriteAllLines(_historyFilePath, records);
                cmbFile.Items.Clear();
                cmbFile.Items.AddRange(records.ToArray());
                cmbFile.Text = filePath;
            }
            catch (Exception ex)
            {
                AppendLog(string.Format(T("LogSaveHistoryFailed"), ex.Message));
            }
        }

        /// <summary>
        /// Makes progress cells plain text cells whose look comes from the CellPainting handler. It
        /// also wires the grid events and the spinner timer.
        /// </summary>
        private void ConfigureDgvProgressColumn()
        {
            DataGridViewColumn progressColumn = dgvPorts.Columns["colProgress"];
            if (progressColumn != null)
                progressColumn.CellTemplate = new DataGridViewTextBoxCell();

            // DoubleBuffered is protected on DataGridView, so it is set through reflection to
            // reduce flicker from frequent cell redraws. If the property is not found, the step is
            // skipped.
            System.Reflection.PropertyInfo prop = typeof(DataGridView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            prop?.SetValue(dgvPorts, true, null);

            dgvPorts.CellPainting += DgvPorts_CellPainting;
            dgvPorts.CellMouseEnter += DgvPorts_CellMouseEnter;
            dgvPorts.CellMouseLeave += DgvPorts_CellMouseLeave;
            dgvPorts.Paint += DgvPorts_Paint;
            // At 75 ms per tick and 12 frames, one spinner turn takes 900 ms.
            _statusAnimTimer.Interval = 75;
            _statusAnimTimer.Tick += StatusAnimTimer_Tick;
        }

        /// <summary>
        /// The timer stops itself and resets the frame once no row is animating or the grid is
        /// gone.
        /// </summary>
        private void StatusAnimTimer_Tick(object sender, EventArgs e)
        {
            if (dgvPorts.IsDisposed || !HasAnimatingStatus())
            {
                _statusAnimTimer.Stop();
                _statusSpinFrame = 0;
                return;
            }

            // The frame index wraps from 11 back to 0.
            _statusSpinFrame = (_statusSpinFrame + 1) % 12;
            int statusColumn = dgvPorts.Columns["colStatus"].Index;
            foreach (DataGridViewRow row in dgvPorts.Rows)
            {
                string status = NormalizeStatus(Convert.ToString(row.Cells["colStatus"].Value));
                // Only the status cells of Downloading or Restarting rows are invalidated, so the
                // rest of the grid is not repainted.
                if (status == T("StatusDownloading") || status == T("StatusRestarting"))
                    dgvPorts.InvalidateCell(statusColumn, row.Index);
            }
        }

        /// <summary>
        /// Returns at the first row whose normalized status is Downloading or Restarting. Empty
        /// statuses are skipped.
        /// </summary>
        private bool HasAnimatingStatus()
        {
            foreach (DataGridViewRow row in dgvPorts.Rows)
            {
                string status = Convert.ToString(row.Cells["colStatus"].Value);
                if (string.IsNullOrWhiteSpace(status))
                    continue;
                string normalized = NormalizeStatus(status);
                if (normalized == T("StatusDownloading") || normalized == T("StatusRestarting"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the timer when some row is animating and stops it otherwise. The frame is reset
        /// only when stopping, so a running spinner keeps its phase.
        /// </summary>
        private void UpdateStatusAnimationState()
        {
            if (dgvPorts.IsDisposed)
            {
                _statusAnimTimer.Stop();
                return;
            }

            if (HasAnimatingStatus())
            {
                if (!_statusAnimTimer.Enabled)
                    _statusAnimTimer.Start();
                return;
            }

            if (_statusAnimTimer.Enabled)
                _statusAnimTimer.Stop();
            _statusSpinFrame = 0;
        }
    }
}
