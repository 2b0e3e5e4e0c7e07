/*
 * Drives MultiPortDownloadForm through its private handlers, reached by reflection, on a form
 * whose settings, history and events log live in the test's temporary folder. Ports are added the
 * way the Listen dialog adds them, and simulated boards receive the firmware. Results are read
 * back from grid cells, control states, the boards' flash and the tab-separated key=value lines in
 * events.log. Downloads run off the UI thread, so the tests pump window messages with PumpUntil
 * until rows and buttons settle, and a download needs a signed-in account first.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsFormsApplication2;
using Xunit;
using static St32MultiUpgrade.Tests.FormHarness;

namespace St32MultiUpgrade.Tests
{
    /// <summary>
    /// The main window's jobs, through its handlers on a form built as Program.Main builds it.
    /// </summary>
    public class MainWindowTests : TempFolderTest
    {
        /// <summary>
        /// The application folder is created first so tests can write settings.ini and the history
        /// file before the form reads them.
        /// </summary>
        public MainWindowTests()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "Stm32MultiComPortUpgrade"));
        }

        private string SettingsFile => Path.Combine(Folder, "Stm32MultiComPortUpgrade", "settings.ini");

        private string HistoryFile => Path.Combine(Folder, "Stm32MultiComPortUpgrade", "firmware_history.txt");

        private string NewFile(string name, byte[] bytes = null)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllBytes(path, bytes ?? new byte[] { 1 });
            return path;
        }

        private static string[] Ports(Form form)
        {
            return Grid(form).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["colPort"].Value)).ToArray();
        }

        private static void AssertNumberedFromOne(Form form)
        {
            // colIndex must read 1 up to the row count, in grid order and with no gaps.
            Assert.Equal(Enumerable.Range(1, Grid(form).Rows.Count), Grid(form).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["colIndex"].Value)));
        }

        private static void UsePorts(Form form, params SimBoard[] boards)
        {
            // Starts a fresh port list and adds each board through the call the Listen dialog
            // uses, so the grid holds only these ports, in this order.
            Call(form, "ResetPortListForListen");
            foreach (SimBoard board in boards)
                Call(form, "AddListenedPort", board.Port);
        }

        // Starts a download and waits until this Start's batch result is out and the rows and
        // buttons have taken their final state (the last updates are posted after the result).
        private void StartAndWait(Form form, int batch = 1)
        {
            Click(form, "BtnStart_Click");
            // events.log keeps the lines of earlier Starts in the same folder, so a second Start
            // within one test passes batch 2 to wait for its own result.
            Assert.True(PumpUntil(() => Events(Folder).Count(e => e.StartsWith("flash_batch_result\t")) >= batch));
            // Refresh is enabled again and no row reads Downloading only after the run's last
            // posted updates have been handled.
            Assert.True(PumpUntil(() => Field<Button>(form, "btnRefresh").Enabled
                && Grid(form).Rows.Cast<DataGridViewRow>().All(r => Convert.ToString(r.Cells["colStatus"].Value) != "Downloading")));
        }

        private static object PortTask(Form form, string port)
        {
            // portTasks is keyed by port name; each value carries the per-port Isp, UserStopped
            // flag and Logs that tests read.
            return Field<IDictionary>(form, "portTasks")[port];
        }

        [Fact]
        public void StartFlashesTwoBoardsToDoneAndReportsTheBatch()
        {
            byte[] image = SimBoard.RandomImage(6000, 4);
            using (var board0 = new SimBoard(Folder, "p0"))
            using (var board1 = new SimBoard(Folder, "p1", "--ext-erase"))
            using (var form = NewForm(Folder))
            {
                SignIn(form);
                UsePorts(form, board0, board1);
                // The same hex file goes to a default board and to an extended-erase board, so
                // both erase paths finish in one batch.
                Field<ComboBox>(form, "cmbFile").Text = SimBoard.WriteHex(Path.Combine(Folder, "app.hex"), image, 0x08000000);

                StartAndWait(form);

                Assert.Equal(new[] { "Done", "Done" }, new[] { Cell(form, 0, "colStatus"), Cell(form, 1, "colStatus") });
                Assert.Equal("100%", Cell(form, 0, "colProgress"));
                Assert.Equal(image, board0.Flash(0x08000000, image.Length));
                Assert.Equal(image, board1.Flash(0x08000000, image.Length));
                string[] events = Events(Folder);
                // One batch gives one flash_start line, one flash_port_result per port and one
                // flash_batch_result carrying the success count.
                Assert.Single(events, e => e.StartsWith("flash_start\t"));
                Assert.Equal(2, events.Count(e => e.StartsWith("flash_port_result\t") && e.Contains("\tresult=success\t")));
                Assert.Single(events, e => e.StartsWith("flash_batch_result\t") && e.Contains("\tsuccess_count=2\t"));
            }
        }

        [Fact]
        public void StartReadsSettingsAndHistoryAndListsThePorts()
        {
            string firmware = NewFile("a.bin");
            // The comment line is skipped and FlashAddr is hex without 0x; with no Firmware key,
            // the first history entry becomes the selected file.
            File.WriteAllLines(SettingsFile, new[] { "# saved", "Baud=57600", "FlashAddr=8000400", "AutoRestart=false", "BootPinMapping=Swapped" });
            File.WriteAllLines(HistoryFile, new[] { firmware, NewFile("b.bin") });
            using (var board = new SimBoard(Folder, "ttyUSB97", "", "/dev"))
            using (var form = NewForm(Folder))
            {
                Assert.Equal("57600", Field<ComboBox>(form, "cmbBaud").Text);
                Assert.Equal("8000400", Field<TextBox>(form, "tbAddr").Text);
                Assert.False(Field<CheckBox>(form, "chkAutoRestart").Checked);
                Assert.Equal(DtrRtsMapping.Swapped, Field<DtrRtsMapping>(form, "_bootPinMapping"));
                Assert.Equal(2, Field<ComboBox>(form, "cmbFile").Items.Count);
                Assert.Equal(firmware, Field<ComboBox>(form, "cmbFile").Text);
                // Ports found when the form starts are listed by full path and numbered from 1.
                Assert.Contains("/dev/ttyUSB97", Ports(form));
                AssertNumberedFromOne(form);
            }
        }

        [Fact]
        public void StartIsEnabledOnlyWhileSignedIn()
        {
            using (var form = NewForm(Folder))
            {
                var start = Field<Button>(form, "btnStart");
                // Start stays disabled until the account client reports a sign-in; signing out
                // disables it again and relabels the account button.
                Assert.False(start.Enabled);

                var client = SignIn(form);
                Assert.True(start.Enabled);
                Assert.Equal("Account", Field<Button>(form, "btnAccount").Text);

                client.SignOut();
                Assert.False(start.Enabled);
                Assert.Equal("Sign in", Field<Button>(form, "btnAccount").Text);
            }
        }

        [Fact]
        public void RefreshListsABoardAddedAfterStartNumberedFromOne()
        {
            using (var form = NewForm(Folder))
            {
                Assert.DoesNotContain("/dev/ttyUSB96", Ports(form));
                using (new SimBoard(Folder, "ttyUSB96", "", "/dev"))
                {
                    // A board that appears after the form is built is listed only when Refresh
                    // scans again.
                    Click(form, "BtnRefresh_Click");

                    Assert.Contains("/dev/ttyUSB96", Ports(form));
                    AssertNumberedFromOne(form);
                }
            }
        }

        [Fact]
        public void ListenPassesEachNewPortOnceAndTheFormCountsWhatItAccepted()
        {
            using (var form = NewForm(Folder))
            {
                Call(form, "ResetPortListForListen");
                Assert.True((bool)Call(form, "AddListenedPort", "/tmp/port-a"));
                // The same path in other letter case counts as already listed, so AddListenedPort
                // returns false and adds no row.
                Assert.False((bool)Call(form, "AddListenedPort", "/TMP/PORT-A"));
                Assert.True((bool)Call(form, "AddListenedPort", "/tmp/port-b"));
                // Sets the count label and logs a port_scan line with trigger=listen from the
                // ports accepted, which is 2 here.
                Call(form, "FinishPortListening");

                Assert.Equal("2 port(s)", Field<Label>(form, "lblPortsCount").Text);
                Assert.Contains(Events(Folder), e => e.StartsWith("port_scan\t") && e.Contains("\tport_count=2\ttrigger=listen\t"));
                AssertNumberedFromOne(form);
            }

            var passed = new System.Collections.Generic.List<string>();
            // The dialog takes the ports present now as its baseline, so only a board that appears
            // later is passed to the callback.
            using (var dialog = new PortListenForm(new PortListenStrings { CurrentPortsFormat = "{0}", AddedCountFormat = "{0}", EmptyHint = "-" },
                System.IO.Ports.SerialPort.GetPortNames(), port => { passed.Add(port); return true; }))
            using (new SimBoard(Folder, "ttyUSB95", "", "/dev"))
            {
                dialog.PollPorts();
                // The second poll sees the same new port and must not pass it again; AddedCount
                // counts only accepted ports.
                dialog.PollPorts();

                Assert.Equal(new[] { "/dev/ttyUSB95" }, passed);
                Assert.Equal(1, dialog.AddedCount);
            }
        }

        [Fact]
        public void HistoryKeepsTheTenNewestExistingFilesWithoutCaseRepeats()
        {
            using (var form = NewForm(Folder))
            {
                var files = Field<ComboBox>(form, "cmbFile");
                // Twelve files are added from fw0 to fw11; the list keeps the newest first and
                // only ten, fw11 down to fw2, and a path that does not exist is not added.
                string[] paths = Enumerable.Range(0, 12).Select(i => NewFile("fw" + i + ".bin")).ToArray();
                foreach (string path in paths)
                    Call(form, "AddFileHistory", path);
                Call(form, "AddFileHistory", Path.Combine(Folder, "missing.bin"));

                Assert.Equal(paths.Reverse().Take(10), files.Items.Cast<string>());
                Assert.Equal(files.Items.Cast<string>(), File.ReadAllLines(HistoryFile));

                // FW11.BIN differs from fw11.bin only in case, so it replaces that entry at the
                // top instead of adding a second one.
                string upper = NewFile("FW11.BIN");
                Call(form, "AddFileHistory", upper);
                Assert.Equal(upper, files.Items[0]);
                Assert.DoesNotContain(paths[11], files.Items.Cast<string>());

                Click(form, "BtnClearHistory_Click");
                // Clearing deletes the history file rather than leaving it empty.
                Assert.False(File.Exists(HistoryFile));
                Assert.Empty(files.Items);
            }
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndShownAgainAndABadMappingReadsAsDefault()
        {
            string firmware = NewFile("c.hex");
            using (var form = NewForm(Folder))
            {
                Field<ComboBox>(form, "cmbBaud").Text = "38400";
                Field<TextBox>(form, "tbAddr").Text = "8001000";
                Field<CheckBox>(form, "chkAutoRestart").Checked = false;
                Field<ComboBox>(form, "cmbFile").Text = firmware;
                // None is put in the private field by reflection, so saving is checked with a
                // mapping other than the default.
                typeof(MultiPortDownloadForm).GetField("_bootPinMapping", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, DtrRtsMapping.None);
                form.Close();
            }
            // Close writes the settings in this order, with Language=Auto when no language was
            // chosen and the address as typed, without 0x.
            Assert.Equal(new[] { "Language=Auto", "Firmware=" + firmware, "Baud=38400", "FlashAddr=8001000", "AutoRestart=false", "BootPinMapping=None" },
                File.ReadAllLines(SettingsFile));
            using (var form = NewForm(Folder))
            {
                Assert.Equal("38400", Field<ComboBox>(form, "cmbBaud").Text);
                Assert.Equal("8001000", Field<TextBox>(form, "tbAddr").Text);
                Assert.False(Field<CheckBox>(form, "chkAutoRestart").Checked);
                Assert.Equal(firmware, Field<ComboBox>(form, "cmbFile").Text);
                Assert.Equal(DtrRtsMapping.None, Field<DtrRtsMapping>(form, "_bootPinMapping"));
            }

            // A number and an unknown name both fall back to DtrRtsMapping.Default.
            foreach (string bad in new[] { "7", "Sideways" })
            {
                File.WriteAllText(SettingsFile, "BootPinMapping=" + bad + "\n");
                using (var form = NewForm(Folder))
                    Assert.Equal(DtrRtsMapping.Default, Field<DtrRtsMapping>(form, "_bootPinMapping"));
            }
        }

        [Fact]
        public void AMappingChosenInConfigHelpIsSavedAtOnceAndReachesTheNextDownload()
        {
            using (var board = new SimBoard(Folder, "c0"))
            using (var form = NewForm(Folder))
            {
                SignIn(form);
                bool savedWhileOpen = false;
                // BtnConfigHelp_Click returns only after the dialog closes, so a Forms timer
                // ticking in the dialog's message loop finds it, sets Swapped, reads settings.ini
                // while the dialog is still open, and then closes it.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<ConfigHelpForm>().FirstOrDefault();
                    if (dialog == null) return;
                    timer.Stop();
                    dialog.Mapping = DtrRtsMapping.Swapped;
                    savedWhileOpen = File.ReadAllLines(SettingsFile).Contains("BootPinMapping=Swapped");
                    dialog.Close();
                };
                timer.Start();
                Click(form, "BtnConfigHelp_Click");
                timer.Dispose();
                Assert.True(savedWhileOpen);

                UsePorts(form, board);
                Field<ComboBox>(form, "cmbFile").Text = NewFile("d.bin", SimBoard.RandomImage(1024, 5));
                StartAndWait(form);

                // The port task's Isp carries the mapping the form handed to this download.
                var isp = Field<Stm32UartISP>(PortTask(form, board.Port), "Isp");
                Assert.Equal(DtrRtsMapping.Swapped, isp.BootPinMapping);
            }
        }

        [Fact]
        public void ATypedFlashAddressOverridesTheFilesAddressAndTextThatIsNotHexIsIgnored()
        {
            byte[] image = SimBoard.RandomImage(2048, 6);
            using (var board = new SimBoard(Folder, "a0"))
            using (var form = NewForm(Folder))
            {
                SignIn(form);
                UsePorts(form, board);
                Field<ComboBox>(form, "cmbFile").Text = NewFile("e.bin", image);
                var address = Field<TextBox>(form, "tbAddr");

                // Hex digits without 0x override the 0x08000000 start a .bin would get, and
                // flash_start records the override.
                address.Text = "8000800";
                StartAndWait(form, 1);
                Assert.Equal(image, board.Flash(0x08000800, image.Length));
                Assert.Contains(Events(Folder), e => e.StartsWith("flash_start\t") && e.Contains("\tfirmware_addr=0x08000800\t") && e.Contains("\taddr_override=true\t"));

                address.Text = "not hex";
                // Text that is not hex is ignored, so the bin goes back to 0x08000000; batch 2
                // because the first Start's result is still in events.log.
                StartAndWait(form, 2);
                Assert.Equal(image, board.Flash(0x08000000, image.Length));
                Assert.Equal("Done", Cell(form, 0, "colStatus"));
            }
        }

        [Fact]
        public void StopPortStopsOneBoardAndStopAllStopsTheRestAndUnlocksTheButtons()
        {
            using (var board0 = new SimBoard(Folder, "s0", "--delay-ms 40"))
            using (var board1 = new SimBoard(Folder, "s1", "--delay-ms 40"))
            using (var form = NewForm(Folder))
            {
                SignIn(form);
                UsePorts(form, board0, board1);
                // Replies delayed 40 ms and 32 KB images keep both downloads running long enough
                // to stop them one at a time.
                Field<ComboBox>(form, "cmbFile").Text = NewFile("f.bin", SimBoard.RandomImage(32768, 7));
                Click(form, "BtnStart_Click");
                // Both rows past 0% means both runs are writing; Refresh stays locked while any
                // download runs.
                Assert.True(PumpUntil(() => Cell(form, 0, "colProgress") != "0%" && Cell(form, 1, "colProgress") != "0%"));
                Assert.False(Field<Button>(form, "btnRefresh").Enabled);

                // StopPort ends only this port's run: its result line says stopped while the other
                // row still reads Downloading.
                Call(form, "StopPort", board0.Port);
                Assert.True(PumpUntil(() => Events(Folder).Any(e => e.StartsWith("flash_port_result\t") && e.Contains("\tport=" + board0.Port + "\tresult=stopped\t"))));
                Assert.True(PumpUntil(() => Cell(form, 0, "colStatus") == "Stopped"));
                Assert.Equal("Downloading", Cell(form, 1, "colStatus"));

                Call(form, "StopAll");
                // stopped_count=2 counts the port stopped alone as well as the one StopAll
                // stopped; Refresh and Start are enabled again afterwards.
                Assert.True(PumpUntil(() => Events(Folder).Any(e => e.StartsWith("flash_batch_result\t") && e.Contains("\tstopped_count=2\t"))));
                Assert.True(PumpUntil(() => Field<Button>(form, "btnRefresh").Enabled && Field<Button>(form, "btnStart").Enabled));
                Assert.True(PumpUntil(() => Cell(form, 1, "colStatus") == "Stopped"));
                Assert.Equal("Stopped", Cell(form, 0, "colStatus"));
            }
        }

        [Fact]
        public void StopAllWhileTheBoardSendsItsLastReplyLeavesTheRowStopped()
        {
            using (var board = new SimBoard(Folder, "s0"))
            using (var form = NewForm(Folder))
            {
                SignIn(form);
                UsePorts(form, board);
                Field<ComboBox>(form, "cmbFile").Text = NewFile("f.bin", SimBoard.RandomImage(8192, 3));
                Click(form, "BtnStart_Click");
                Stm32UartISP isp = null;
                // Waits until the port task has its Isp, so the reply hook below is attached while
                // the run is still going.
                Assert.True(PumpUntil(() => (isp = Field<Stm32UartISP>(PortTask(form, board.Port), "Isp")) != null));
                // The go command's second ACK is the run's last read: no stop check follows it.
                int goReplies = 0;
                bool stopped = false, drained = false;
                // On the go command's second reply, StopAll runs on the form's thread through
                // Invoke, after the run's last stop check.
                isp.DeviceReplyObserved += reply =>
                {
                    if (isp.LastStage != "go" || ++goReplies != 2) return;
                    form.Invoke((Action)(() => Call(form, "StopAll")));
                    stopped = true;
                };
                // The task clears UserStopped last; the row updates it posted before that are handled before the marker.
                Assert.True(PumpUntil(() => stopped && !Field<bool>(PortTask(form, board.Port), "UserStopped")));
                // A BeginInvoke marker queued now runs after every update posted before it, so
                // once drained is true the cell holds its final value, which must still be
                // Stopped.
                form.BeginInvoke((Action)(() => drained = true));
                Assert.True(PumpUntil(() => drained));
                Assert.Equal("Stopped", Cell(form, 0, "colStatus"));
            }
        }

        [Fact]
        public void TheHeaderBoxTicksAllThenNoneAndARowBoxTogglesOnlyItsRow()
        {
            using (var form = NewForm(Folder))
            {
                Call(form, "ResetPortListForListen");
                foreach (string port in new[] { "/tmp/x0", "/tmp/x1", "/tmp/x2" })
                    Call(form, "AddListenedPort", port);
                Func<bool[]> ticks = () => Grid(form).Rows.Cast<DataGridViewRow>().Select(r => (bool)r.Cells["colSelect"].Value).ToArray();
                // Column 0 is the tick box, and row -1 is the header.
                Action<int> click = row => Call(form, "DgvPorts_CellClick", null, new DataGridViewCellEventArgs(0, row));

                // All rows start ticked, so this click unticks only row 0; the header then ticks
                // all because not all were ticked, and a second header click unticks all.
                click(0);
                Assert.Equal(new[] { false, true, true }, ticks());
                click(-1);
                Assert.Equal(new[] { true, true, true }, ticks());
                click(-1);
                Assert.Equal(new[] { false, false, false }, ticks());
                click(1);
                Assert.Equal(new[] { false, true, false }, ticks());
            }
        }

        [Fact]
        public void TheLogSwitchShowsAndHidesTheLogRows()
        {
            using (var form = NewForm(Folder))
            {
                var rows = Field<TableLayoutPanel>(form, "rootLayout").RowStyles;
                // The log rows start collapsed to zero height.
                Assert.Equal(0f, rows[5].Height);

                Field<CheckBox>(form, "chkShowLog").Checked = true;
                // Showing the log gives row 4 a height of 32 and row 5 a height of 154; hiding it
                // sets both back to 0.
                Assert.Equal(new[] { 32f, 154f }, new[] { rows[4].Height, rows[5].Height });

                Field<CheckBox>(form, "chkShowLog").Checked = false;
                Assert.Equal(new[] { 0f, 0f }, new[] { rows[4].Height, rows[5].Height });
            }
        }

        [Fact]
        public void EachPortsLogHoldsItsRunAndThePortLogWindowShowsIt()
        {
            using (var board = new SimBoard(Folder, "l0"))
            using (var form = NewForm(Folder))
            {
                SignIn(form);
                UsePorts(form, board);
                Field<ComboBox>(form, "cmbFile").Text = NewFile("g.bin", SimBoard.RandomImage(4096, 8));
                StartAndWait(form);

                // Logs holds the port's run messages, including the firmware size line, the
                // progress steps and the final Done.
                string log = string.Join("\n", Field<System.Collections.Generic.List<string>>(PortTask(form, board.Port), "Logs"));
                Assert.Contains("Firmware: 4096 bytes", log);
                Assert.Contains("progress 50%", log);
                Assert.Contains("Done", log);

                Call(form, "ShowPortDetails", board.Port);
                Form window = Application.OpenForms.Cast<Form>().Single(f => f.Text == board.Port + " - Log");
                try
                {
                    // The log window's text box holds the same lines; its \r\n line ends become \n
                    // for the comparison, and the window is closed in finally so a failed check
                    // does not leave it open.
                    Assert.Equal(log, window.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<ThemedTextBox>().Single().Text.Replace("\r", ""));
                }
                finally
                {
                    window.Close();
                }
            }
        }
    }
}
