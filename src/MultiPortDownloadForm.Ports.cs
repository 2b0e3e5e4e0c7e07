/*
 * Fills the port grid with the serial ports present on the machine. LoadPorts adds them all at
 * once; a listen dialog instead adds ports one at a time through AddListenedPort as they appear.
 * Each route restarts row numbering at _nextPortSeq 1, recomputes _portCount, and then refreshes
 * the count label, select-all header and status animation. It also handles browsing for a firmware
 * file, the wiring help dialog whose DTR/RTS mapping is saved on change, and clearing the file
 * history.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    public partial class MultiPortDownloadForm
    {
        /// <summary>
        /// Rebuilds the grid from the current port names. Cells are added in the order select,
        /// sequence, port, progress, status, error, Stop, Log. Tasks whose port is still present
        /// get their new row index, and trigger is reported in the port_scan event.
        /// </summary>
        private void LoadPorts(string trigger = "refresh")
        {
            dgvPorts.Rows.Clear();
            // Clearing the rows invalidates every task's row; the ports still present get theirs back below.
            foreach (var task in portTasks.Values) task.RowIndex = -1;
            _nextPortSeq = 1;
            int portCount = 0;
            try
            {
                // Present serial ports, in ascending order.
                string[] candidates = SerialPort.GetPortNames()
                    .OrderBy(s => s)
                    .ToArray();
                // If enumeration throws, portCount stays 0 and the label reports no ports.
                portCount = candidates.Length;

                if (candidates.Length == 0)
                {
                    // A disabled, empty grid shows the placeholder drawn by DgvPorts_Paint.
                    dgvPorts.Enabled = false;
                }
                else
                {
                    int rowIndex = 0;
                    foreach (var port in candidates)
                    {
                        dgvPorts.Rows.Add(true, _nextPortSeq++, port, "0%", T("StatusIdle"), "", T("Stop"), T("Log"));
                        if (portTasks.ContainsKey(port))
                        {
                            // The grid was just cleared, so rowIndex matches the index each
                            // Rows.Add call gives in this loop.
                            portTasks[port].RowIndex = rowIndex;
                        }
                        rowIndex++;
                    }
                    dgvPorts.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                AppendLog(string.Format(T("LogEnumPortsFailed"), ex.Message));
            }
            // These updates run whether or not enumeration failed.
            _portCount = portCount;
            UpdatePortCount(_portCount);
            TrackEvent("port_scan", "port_count", _portCount.ToString(CultureInfo.InvariantCulture), "trigger", trigger ?? "refresh");
            dgvPorts.ClearSelection();
            dgvPorts.Invalidate();
            RefreshSelectAllHeaderState();
            UpdateStatusAnimationState();
        }

        private void UpdatePortCount(int count)
        {
            lblPortsCount.Text = string.Format(T("PortCount"), count);
        }

        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            LoadPorts("refresh");
        }

        /// <summary>
        /// Listening is refused while any task is downloading, because ResetPortListForListen
        /// clears every row. The baseline port list is read before the grid is cleared and passed
        /// to the dialog together with AddListenedPort as its callback. FinishPortListening runs
        /// once the modal dialog closes.
        /// </summary>
        private void BtnListen_Click(object sender, EventArgs e)
        {
            if (portTasks.Values.Any(x => x != null && x.Isp != null && x.Isp.IsRunDownload))
            {
                MessageBox.Show(this, T("MsgListenBusy"), T("TitleError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string[] baselinePorts;
            try
            {
                baselinePorts = SerialPort.GetPortNames();
            }
            catch (Exception ex)
            {
                AppendLog(string.Format(T("LogEnumPortsFailed"), ex.Message));
                // On failure the dialog is given an empty baseline.
                baselinePorts = new string[0];
            }

            ResetPortListForListen();
            using (PortListenForm listenForm = new PortListenForm(new PortListenStrings
            {
                WindowTitle = T("ListenTitle"),
                Heading = T("ListenHeading"),
                Steps = T("ListenSteps"),
                CurrentPortsFormat = T("ListenCurrentPorts"),
                AddedCountFormat = T("ListenAddedCount"),
                EmptyHint = T("ListenEmpty"),
                StopText = T("ListenStop")
            }, baselinePorts, AddListenedPort))
            {
                listenForm.Icon = this.Icon;
                listenForm.ShowDialog(this);
            }
            FinishPortListening();
        }

        private void ResetPortListForListen()
        {
            dgvPorts.Rows.Clear();
            _nextPortSeq = 1;
            dgvPorts.Enabled = false;
            dgvPorts.ClearSelection();
            dgvPorts.Invalidate();
            _portCount = 0;
            UpdatePortCount(0);
            RefreshSelectAllHeaderState();
            UpdateStatusAnimationState();
            AppendLog(T("LogListenStart"));
        }

        /// <summary>
        /// Callback for the listen dialog. It returns false when the grid is disposed or the port
        /// already has a row, and true after adding a row. For example, reporting COM3 twice adds
        /// it only once.
        /// </summary>
        private bool AddListenedPort(string port)
        {
            if (dgvPorts.IsDisposed)
            {
                return false;
            }
            if (FindRowByPort(port) >= 0)
            {
                return false;
            }

            dgvPorts.Rows.Add(true, _nextPortSeq++, port, "0%", T("StatusIdle"), "", T("Stop"), T("Log"));
            dgvPorts.Enabled = true;
            dgvPorts.ClearSelection();
            // The count is taken from the rows with port text rather than incremented, so it
            // always matches the grid.
            _portCount = GetRealPortRows().Count();
            UpdatePortCount(_portCount);
            RefreshSelectAllHeaderState();
            UpdateStatusAnimationState();
            AppendLog(string.Format(T("LogPortAdded"), port));
            return true;
        }

        /// <summary>
        /// Recomputes the count from the rows the dialog added, and leaves the grid enabled only
        /// when at least one port row exists. The scan is then tracked with trigger "listen" and
        /// logged.
        /// </summary>
        private void FinishPortListening()
        {
            _portCount = GetRealPortRows().Count();
            if (_portCount == 0)
            {
                dgvPorts.Enabled = false;
            }
            else
            {
                dgvPorts.Enabled = true;
            }
            dgvPorts.ClearSelection();
            dgvPorts.Invalidate();
            UpdatePortCount(_portCount);
            RefreshSelectAllHeaderState();
            UpdateStatusAnimationState();
            TrackEvent("port_scan", "port_count", _portCount.ToString(CultureInfo.InvariantCulture), "trigger", "listen");
            AppendLog(string.Format(T("LogListenStop"), _portCount));
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Firmware files (*.bin;*.hex;*.ihex)|*.bin;*.hex;*.ihex|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen path goes into the combo box and is added to the file history.
                    cmbFile.Text = dlg.FileName;
                    AddFileHistory(dlg.FileName);
                }
            }
        }

        private void BtnConfigHelp_Click(object sender, EventArgs e)
        {
            using (ConfigHelpForm helpForm = new ConfigHelpForm(new ConfigHelpStrings
            {
                WindowTitle = T("ConfigHelp"),
                WiringCaption = T("HelpWiringCaption"),
                MappingCaption = T("HelpMappingCaption"),
                MappingDefault = T("HelpMappingDefault"),
                MappingSwapped = T("HelpMappingSwapped"),
                MappingNone = T("HelpMappingNone"),
                Note = T("HelpNote"),
                CloseText = T("HelpClose")
            }, _bootPinMapping))
            {
                // Each mapping change is applied and saved as soon as the dialog raises it, even
                // before the dialog closes.
                helpForm.MappingChanged += delegate(DtrRtsMapping mapping)
                {
                    _bootPinMapping = mapping;
                    SaveSettings();
                };
                helpForm.ShowDialog(this);
            }
        }

        private void BtnClearHistory_Click(object sender, EventArgs e)
        {
            // If deleting the history file throws, the combo box is left unchanged and the
            // exception message is shown instead.
            try
            {
                if (System.IO.File.Exists(_historyFilePath))
                {
                    System.IO.File.Delete(_historyFilePath);
                }
                cmbFile.Items.Clear();
                cmbFile.Text = string.Empty;
                AppendLog(T("MsgHistoryCleared"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(T("MsgClearHistoryFailed") + ex.Message, T("TitleError"), MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
    }
}
