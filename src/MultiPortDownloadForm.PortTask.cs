/*
 * Runs one firmware download per serial port and shows its progress in a grid row. PortStart opens
 * an even-parity, 8-data-bit serial port and creates an Stm32UartISP engine bound to the port's
 * cancellation token. It wires the engine's start, progress, error and end events to row status,
 * row error text, a per-port log list and result reports, then polls every 200 ms until the engine
 * stops or cancellation is requested. The finally block reports a final result and closes the
 * port. DataGridViewProgressBarColumn and its cell draw an integer from 0 to 100 as a filled bar
 * with a percent label.
 */
using OrderPaySys.Sdk;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Resources;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
namespace WindowsFormsApplication2
{
    public partial class MultiPortDownloadForm : Form
    {
        private enum StatusIconKind
        {
            Idle,
            Running,
            Success,
            Error,
            Stopped
        }

        private enum LanguageChoice
        {
            Auto,
            EnUs,
            EsEs,
            EsMx,
            PtBr,
            DeDe,
            FrFr,
            Ja,
            Ko,
            ZhHans,
            Ru,
            ItIt,
            ArSa,
            Hi,
            Id,
            Tr,
            Vi,
            NlBe,
            FrCa,
            CsCz,
            FiFi,
            ZhHk,
            HeIl,
            MsMy,
            MtMt,
            ArMa,
            FilPh,
            SvSe,
            DeCh
        }

        /// <summary>
        /// Settings for one download flow, held as plain fields with no logic; the port list and
        /// firmware address are kept as strings.
        /// </summary>
        private sealed class FlowConfig
        {
            public int PortCount;
            public int Baud;
            public int FirmwareSize;
            public bool FullErase;
            public bool AutoRestart;
            public string PortList;
            public string FirmwareName;
            public string FirmwareExt;
            public string FirmwareAddr;
            public string FirmwareFormat;
            public bool AddrOverride;
        }

        /// <summary>
        /// Per-port state shared by PortStart, its engine event handlers and the rest of the form.
        /// </summary>
        private class PortTaskInfo
        {
            public string PortName;
            public int RowIndex;
            public CancellationTokenSource Cts;
            public Stm32UartISP Isp;
            public SerialPort Sp;
            public string LastError;
            public string FlowId;
            public DateTime StartedAtUtc;
            public string ResultReportedFlowId;
            /// <summary>
            /// A plain list; every Add in this file is wrapped in try/catch so a failed log write
            /// never interrupts the download flow.
            /// </summary>
            public List<string> Logs = new List<string>();
            public int TotalBytes;
            /// <summary>
            /// These two fields are volatile, so a write on one thread is seen by a read on another
            /// without a lock.
            /// </summary>
            public volatile int LastPercent;
            public volatile bool UserStopped;
        }

        /// <summary>
        /// Forwards SDK login callbacks to the form; userId and isAnonymous are not passed on.
        /// </summary>
        private sealed class OrderPayLoginCallbackBridge : OrderPayLoginCallback
        {
            private readonly MultiPortDownloadForm _form;

            internal OrderPayLoginCallbackBridge(MultiPortDownloadForm form)
            {
                _form = form;
            }

            public override void OnLoginSuccess(string userId, bool isAnonymous)
            {
                _form.OnOrderPayLoginSuccess();
            }

            public override void OnLoginCancelled()
            {
                _form.OnOrderPayLoginCancelled();
            }
        }

        /// <summary>
        /// Needs info.Cts to be set, because its Token and Cancel are used without null checks.
        /// firmware and flashAddr go to Download unchanged, and the task completes once the engine
        /// stops running or cancellation is seen.
        /// </summary>
        private async Task PortStart(PortTaskInfo info, string portName, int baudRate, bool autoRestart, bool fullErase, string flowId, byte[] firmware, uint flashAddr)
        {
            // Set before the try, so the check in finally passes for any failure below, including
            // one while building the port.
            info.StartedAtUtc = DateTime.UtcNow;
            AppendLog(string.Format(T("LogStartPort"), portName));
            Stm32UartISP isp = null;
            try
            {
                // 串口配置
                SerialPort sp = new SerialPort(portName, baudRate, Parity.Even, 8, StopBits.One);
                // A blocked read or write throws after 2 s instead of hanging the port.
                sp.ReadTimeout = 2000;
                sp.WriteTimeout = 2000;
                // Stored on info so the error handler and the finally block can close it.
                info.Sp = sp;

                // 下载引擎（复用 UartStm32ISP）
                UpdateRowStatus(info.RowIndex, T("StatusDownloading"), 0);
                // Clears any error text left in the row from an earlier run.
                UpdateRowError(info.RowIndex, string.Empty);
                isp = new Stm32UartISP();
                info.Isp = isp;
                info.LastError = string.Empty;
                // 允许通过取消令牌中断下载循环
                isp.SetCancellationToken(info.Cts.Token);
                // 应用所选的自动重启选项
                isp.AutoRestartAfterUpgrade = autoRestart;
                isp.FullChipErase = fullErase;
                isp.BootPinMapping = _bootPinMapping;
                isp.DownStartEventHandler += new Action<object>(delegate (object o)
                {
                    UpdateRowStatus(info.RowIndex, GetCurrentStatusText(info), 0);
                    try { info.Logs.Add($"[{DateTime.Now:HH:mm:ss}] Started"); } catch { }
                });
                isp.DownChangeEventHandler += new Action<object, uint, uint, string>(delegate (object o, uint all, uint now, string msg)
                {
                    // Starts from LastPercent, so an event with all or now at zero keeps the bar
                    // where it was. For example, all=2048 and now=512 gives 100*512/2048 = 25.
                    int pct = info.LastPercent;
                    if (all > 0 && now > 0)
                    {
                        pct = (int)((100u * now) / all);
                        if (pct < 0) pct = 0;
                        if (pct > 100) pct = 100;
                    }
                    UpdateRowStatus(info.RowIndex, GetCurrentStatusText(info), pct);
                    info.LastPercent = pct;
                    // With no message, logs "progress N%" when a total is known, otherwise
                    // "running".
                    try { string m = string.IsNullOrWhiteSpace(msg) ? (all > 0 ? ("progress " + pct + "%") : "running") : msg; info.Logs.Add($"[{DateTime.Now:HH:mm:ss}] {m}"); } catch { }
                });
                isp.DownErrorEventHandler += new Action<object, string>(delegate (object o, string err)
                {
                    AppendLog(string.Format(T("LogPortError"), portName, err));
                    info.LastError = err;
                    // Reported as "stopped" when the user stopped the port, otherwise as "failed".
                    ReportPortResult(info, isp, flowId, info.UserStopped ? "stopped" : "failed", err);
                    UpdateRowStatus(info.RowIndex, T("StatusFailed"), GetRowPercent(info.RowIndex));
                    string errText = err;
                    // If the engine failed in its "sync" stage without a cancel, the row shows the
                    // enter-ISP hint instead of the raw error. The raw error is still logged
                    // below.
                    bool cancelled = info.UserStopped || info.Cts.IsCancellationRequested;
                    if (!cancelled && isp != null && string.Equals(isp.LastStage, "sync", StringComparison.Ordinal))
                    {
                        errText = T("IspEnterIspFailedHint");
                        AppendLog(T("IspEnterIspFailedHint"));
                        try { info.Logs.Add("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + T("IspEnterIspFailedHint")); } catch { }
                    }
                    UpdateRowError(info.RowIndex, errText);
                    try { info.Logs.Add($"[{DateTime.Now:HH:mm:ss}] Error: {err}"); } catch { }
                    // Cancelling the token and clearing IsRunDownload both end the polling loop in
                    // PortStart.
                    try { info.Cts.Cancel(); } catch { }
                    try { if (info.Isp != null) info.Isp.IsRunDownload = false; } catch { }
                    try { if (info.Sp != null && info.Sp.IsOpen) { info.Sp.Close(); info.Sp.Dispose(); } } catch { }
                    EvaluateUiBusyState();
                });
                isp.DownEndEventHandler += new Action<object>(delegate (object o)
                {
                    AppendLog(string.Format(T("LogPortDone"), portName));
                    // Set to 100 before reporting, so ReportPortResult sees the full percent.
                    info.LastPercent = 100;
                    ReportPortResult(info, isp, flowId, "success", null);
                    UpdateRowStatus(info.RowIndex, GetCurrentStatusText(info), 100);
                    UpdateRowError(info.RowIndex, string.Empty);
                    try { info.Logs.Add($"[{DateTime.Now:HH:mm:ss}] Done"); } catch { }
                });

                // 串口初始化
                isp.mSerialPortInit(sp);

                // 启动下载
                bool started = isp.Download(portName, baudRate, firmware, flashAddr);
                // When Download returns false, the failure is reported and the method returns
                // early; the finally block still runs.
                if (!started)
                {
                    AppendLog(string.Format(T("LogPortStartFailed"), portName));
                    info.LastError = T("MsgStartFailed");
                    ReportPortResult(info, isp, flowId, info.UserStopped ? "stopped" : "failed", info.LastError);
                    UpdateRowStatus(info.RowIndex, T("StatusFailed"), 0);
                    UpdateRowError(info.RowIndex, T("MsgStartFailed"));
                    try { info.Logs.Add($"[{DateTime.Now:HH:mm:ss}] Failed to start download"); } catch { }
                    EvaluateUiBusyState();
                    return;
                }

                // 等待完成或取消
                while (info.Isp != null && info.Isp.IsRunDownload)
                {
                    if (info.Cts.Token.IsCancellationRequested)
                    {
                        info.Isp.IsRunDownload = false;
                        break;
                    }
                    await Task.Delay(200);
                }
                // 循环退出后根据完成状态重新评估最终进度
                int finalPercent = GetRowPercent(info.RowIndex);
                if (info.Isp != null && info.Isp.GetCurrentStatus() == Stm32UartISP.PortRunStatus.Completed)
                {
                    finalPercent = 100;
                }
                // 更新 LastPercent 以便后续 ReportPortResult 能访问
                info.LastPercent = finalPercent;
                // Any recorded LastError forces the Failed text, even if a later status looks
                // normal.
                string finalText = (string.IsNullOrEmpty(info.LastError) ? GetCurrentStatusText(info) : T("StatusFailed"));
                UpdateRowStatus(info.RowIndex, finalText, finalPercent);
            }
            catch (Exception ex)
            {
                // Catches exceptions from building the port or engine, from port init and from
                // Download.
                AppendLog(string.Format(T("LogPortException"), portName, ex.Message));
                info.LastError = ex.Message;
                ReportPortResult(info, isp, flowId, info.UserStopped ? "stopped" : "failed", ex.Message);
                UpdateRowStatus(info.RowIndex, T("StatusFailed"), 0);
                UpdateRowError(info.RowIndex, ex.Message);
                try { info.Logs.Add($"[{DateTime.Now:HH:mm:ss}] Exception: {ex.Message}"); } catch { }
            }
            finally
            {
                if (info.StartedAtUtc != DateTime.MinValue)
                {
                    // Precedence is stopped, then success (only when the engine reports
                    // Completed), then failed.
                    string finalResult = info.UserStopped
                        ? "stopped"
                        : ((info.Isp != null && info.Isp.GetCurrentStatus() == Stm32UartISP.PortRunStatus.Completed) ? "success" : "failed");
                    ReportPortResult(info, isp, flowId, finalResult, info.LastError);
                }
                // Only Close is called here, and a failure while closing is ignored.
                try { if (info.Sp != null && info.Sp.IsOpen) info.Sp.Close(); } catch { }
                EvaluateUiBusyState();
            }
        }
    }

    #region 数据显示器（进度条图标）用于 DataGridView（进度列按钮图标）

    /// <summary>
    /// Any value whose ToString parses as an int is drawn; null or non-numeric values draw as 0%.
    /// </summary>
    public class DataGridViewProgressBarCell : DataGridViewTextBoxCell
    {
        public DataGridViewProgressBarCell()
        {
            this.ValueType = typeof(int);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // 先绘制背景
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border);

            // 解析进度值
            int progress = 0;
            if (value != null && int.TryParse(value.ToString(), out int v))
            {
                // Clamped to the bar's range, so 150 draws as 100 and -5 as 0.
                progress = Math.Max(0, Math.Min(100, v));
            }

            // 绘制进度条
            Rectangle progressBarBounds = new Rectangle(cellBounds.X + 2, cellBounds.Y + 4, cellBounds.Width - 4, cellBounds.Height - 8);
            ProgressBarRenderer.DrawHorizontalBar(graphics, progressBarBounds);
            // Shrinks the rectangle by 1 px so the fill stays inside the bar's frame.
            progressBarBounds.Inflate(-1, -1);
            // Fill width is truncated. A 100 px cell gives a 94 px inner bar, and at 40% that is
            // 37.6, drawn as 37 px.
            Rectangle filled = new Rectangle(progressBarBounds.X, progressBarBounds.Y, (int)(progressBarBounds.Width * progress / 100f), progressBarBounds.Height);
            using (Brush brush = new SolidBrush(Color.LightGreen))
            {
                graphics.FillRectangle(brush, filled);
            }

            // 文本
            string percentText = progress.ToString() + "%";
            // Drawn last and centred on the whole cell, so the label sits over the fill.
            TextRenderer.DrawText(graphics, percentText, cellStyle.Font, cellBounds, cellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        // 自定义默认新行单元格值
        public override object DefaultNewRowValue
        {
            // New rows start at 0% rather than empty.
            get { return 0; }
        }
    }

    public class DataGridViewProgressBarColumn : DataGridViewColumn
    {
        /// <summary>
        /// The progress cell is the template for every cell in the column; the column defaults to
        /// 100 px wide.
        /// </summary>
        public DataGridViewProgressBarColumn() : base(new DataGridViewProgressBarCell())
        {
            this.ValueType = typeof(int);
            this.Width = 100;
        }
    }

    #endregion
}
