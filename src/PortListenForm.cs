using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    internal sealed class PortListenStrings
    {
        public string WindowTitle { get; set; }
        public string Heading { get; set; }
        public string Steps { get; set; }
        public string CurrentPortsFormat { get; set; }
        public string AddedCountFormat { get; set; }
        public string EmptyHint { get; set; }
        public string StopText { get; set; }
    }

    /// <summary>
    /// Modal dialog that watches for serial ports plugged in while it is open and hands each new
    /// one to the caller.
    /// </summary>
    internal sealed class PortListenForm : Form
    {
        private readonly PortListenStrings _strings;
        private readonly Func<string, bool> _onNewPort;
        // Baseline ports and ports already passed on, so each port is offered only once.
        private readonly HashSet<string> _seenPorts;
        private readonly Timer _timer = new Timer { Interval = 500 };
        private readonly Font _font = UiTheme.CreateFont();
        private readonly Font _headingFont = UiTheme.CreateFont(12f, FontStyle.Bold);
        private readonly Label _portsLabel;
        private readonly Label _addedLabel;

        public PortListenForm(PortListenStrings strings, string[] baselinePorts, Func<string, bool> onNewPort)
        {
            _strings = strings;
            _onNewPort = onNewPort;
            _seenPorts = new HashSet<string>(baselinePorts, StringComparer.OrdinalIgnoreCase);
            _timer.Tick += delegate { PollPorts(); };

            ThemedDialog.ApplyStyle(this, strings.WindowTitle, _font, new Size(UiTheme.Scale(460), UiTheme.Scale(320)));
            TableLayoutPanel layout = ThemedDialog.CreateLayout();

            Label heading = ThemedDialog.AddLabel(layout, strings.Heading, UiTheme.TextPrimary);
            heading.Font = _headingFont;
            ThemedDialog.AddLabel(layout, strings.Steps, UiTheme.TextSecondary);
            _portsLabel = ThemedDialog.AddLabel(layout, strings.EmptyHint, UiTheme.TextPrimary);
            _portsLabel.BackColor = UiTheme.CardBack;
            _portsLabel.Padding = new Padding(UiTheme.Scale(8));
            _portsLabel.AutoSize = false;
            _portsLabel.Dock = DockStyle.Fill;
            _addedLabel = ThemedDialog.AddLabel(layout, string.Format(strings.AddedCountFormat, 0), UiTheme.Accent);

            FlatButton stopButton = new FlatButton
            {
                Text = strings.StopText,
                DialogResult = DialogResult.OK,
                Anchor = AnchorStyles.Right,
                Size = new Size(UiTheme.Scale(110), UiTheme.Scale(32))
            };
            layout.Controls.Add(stopButton);
            AcceptButton = stopButton;
            CancelButton = stopButton;

            // The port list takes the space the texts leave.
            for (int i = 0; i < layout.Controls.Count; i++)
            {
                layout.RowStyles.Add(layout.Controls[i] == _portsLabel
                    ? new RowStyle(SizeType.Percent, 100f)
                    : new RowStyle(SizeType.AutoSize));
            }
            layout.RowCount = layout.Controls.Count;
            Controls.Add(layout);
        }

        internal int AddedCount { get; private set; }

        internal void PollPorts()
        {
            string[] ports;
            try
            {
                ports = SerialPort.GetPortNames();
            }
            catch (Exception)
            {
                return;
            }
            Array.Sort(ports, StringComparer.OrdinalIgnoreCase);

            foreach (string port in ports)
            {
                if (_seenPorts.Add(port) && _onNewPort(port))
                {
                    AddedCount++;
                }
            }
            _portsLabel.Text = ports.Length == 0
                ? _strings.EmptyHint
                : string.Format(_strings.CurrentPortsFormat, string.Join(", ", ports));
            _addedLabel.Text = string.Format(_strings.AddedCountFormat, AddedCount);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PollPorts();
            _timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Stop();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _timer.Dispose();
                _font.Dispose();
                _headingFont.Dispose();
            }
        }
    }
}
