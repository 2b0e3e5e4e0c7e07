/*
 * Shows a dialog with wiring help and three radio buttons for choosing which adapter line drives
 * RESET and which drives BOOT0. The texts arrive in a ConfigHelpStrings and are read once in the
 * constructor. Each radio's index equals a DtrRtsMapping value, so the enum's order must match the
 * order of the texts array. A new choice is stored and raised through MappingChanged at once, not
 * when the dialog closes, and the Mapping setter goes through the same radio handler. The form
 * owns its two fonts and disposes them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    /// <summary>Which adapter line drives the MCU's RESET and BOOT0 pins.</summary>
    public enum DtrRtsMapping
    {
        // DTR drives RESET, RTS drives BOOT0.
        Default,
        // RTS drives RESET, DTR drives BOOT0.
        Swapped,
        // BOOT0 and reset are set by hand.
        None
    }

    /// <summary>
    /// Read only by the form's constructor, so changing a text after the form is built has no
    /// effect.
    /// </summary>
    internal sealed class ConfigHelpStrings
    {
        public string WindowTitle { get; set; }
        public string WiringCaption { get; set; }
        public string MappingCaption { get; set; }
        public string MappingDefault { get; set; }
        public string MappingSwapped { get; set; }
        public string MappingNone { get; set; }
        public string Note { get; set; }
        public string CloseText { get; set; }
    }

    /// <summary>Wiring help that also lets the user pick the DTR/RTS mapping.</summary>
    internal sealed class ConfigHelpForm : Form
    {
        private readonly Font _font = UiTheme.CreateFont();
        private readonly Font _captionFont = UiTheme.CreateFont(9.5f, FontStyle.Bold);
        // Indexed by DtrRtsMapping value.
        private readonly RadioButton[] _radios;
        private DtrRtsMapping _mapping;

        public ConfigHelpForm(ConfigHelpStrings strings, DtrRtsMapping current)
        {
            _mapping = current;

            ThemedDialog.ApplyStyle(this, strings.WindowTitle, _font, new Size(UiTheme.Scale(480), UiTheme.Scale(330)));
            TableLayoutPanel layout = ThemedDialog.CreateLayout();

            Label wiring = ThemedDialog.AddLabel(layout, strings.WiringCaption, UiTheme.TextPrimary);
            wiring.BackColor = UiTheme.CardBack;
            wiring.Padding = new Padding(UiTheme.Scale(8));
            ThemedDialog.AddLabel(layout, strings.MappingCaption, UiTheme.TextPrimary).Font = _captionFont;

            string[] texts = { strings.MappingDefault, strings.MappingSwapped, strings.MappingNone };
            // Radios 0 to 2 stand for Default, Swapped and None; if current is outside that range,
            // no radio starts checked.
            _radios = new RadioButton[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                RadioButton radio = new RadioButton
                {
                    Text = texts[i],
                    AutoSize = true,
                    Checked = i == (int)current,
                    Margin = new Padding(UiTheme.Scale(8), 0, 0, UiTheme.Scale(4))
                };
                // A per-iteration copy is captured because the for loop's i is shared by every
                // closure and would read 3 by the time any handler runs.
                DtrRtsMapping mapping = (DtrRtsMapping)i;
                // Subscribed after the initial check, and only the newly checked radio reports.
                radio.CheckedChanged += delegate
                {
                    // CheckedChanged also fires on the radio that gets unchecked; the Checked test
                    // drops that call, and the comparison keeps the event from firing for the
                    // mapping already held.
                    if (radio.Checked && mapping != _mapping)
                    {
                        _mapping = mapping;
                        MappingChanged?.Invoke(mapping);
                    }
                };
                _radios[i] = radio;
                layout.Controls.Add(radio);
            }

            ThemedDialog.AddLabel(layout, strings.Note, UiTheme.TextSecondary).Margin = new Padding(0, UiTheme.Scale(10), 0, UiTheme.Scale(10));

            FlatButton closeButton = new FlatButton
            {
                Text = strings.CloseText,
                DialogResult = DialogResult.OK,
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom,
                Size = new Size(UiTheme.Scale(110), UiTheme.Scale(32))
            };
            layout.Controls.Add(closeButton);
            AcceptButton = closeButton;
            // Escape also closes with OK, and no choice is rolled back, since each one was already
            // applied when its radio was checked.
            CancelButton = closeButton;

            // The last row takes the spare height, so the button sits at the bottom.
            for (int i = 0; i < layout.Controls.Count; i++)
            {
                layout.RowStyles.Add(layout.Controls[i] == closeButton
                    ? new RowStyle(SizeType.Percent, 100f)
                    : new RowStyle(SizeType.AutoSize));
            }
            layout.RowCount = layout.Controls.Count;
            Controls.Add(layout);
        }

        public event Action<DtrRtsMapping> MappingChanged;

        internal DtrRtsMapping Mapping
        {
            get { return _mapping; }
            // Checking the radio fires its handler, which updates _mapping and raises
            // MappingChanged; setting the current value does nothing because an already checked
            // radio raises no CheckedChanged, and a value outside 0 to 2 throws
            // IndexOutOfRangeException.
            set { _radios[(int)value].Checked = true; }
        }

        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs first so the child controls are released before the fonts assigned
            // to them.
            base.Dispose(disposing);
            if (disposing)
            {
                _font.Dispose();
                _captionFont.Dispose();
            }
        }
    }
}
