/*
 * Custom-paints the port grid. It draws an empty-state illustration when the grid has no rows,
 * flat action-column headers, button-style Stop/Log cells with hover shading, a status cell with a
 * drawn icon, and a progress bar. DgvPorts_CellPainting sends each cell, by column name, to the
 * painter for it. Those painters set e.Handled so the grid skips its own drawing for that cell.
 * The mouse enter/leave handlers record the hovered button cell in _hoverCell and invalidate it so
 * PaintGridButton redraws it. Select-all state is worked out at paint time from the colSelect
 * cells of rows whose colPort holds text, so invalidating the colSelect column is enough to
 * refresh the header checkbox.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace WindowsFormsApplication2
{
    public partial class MultiPortDownloadForm
    {
        /// <summary>
        /// Paint handler that draws a centred placeholder below the column headers, but only while
        /// the grid has no rows at all.
        /// </summary>
        private void DgvPorts_Paint(object sender, PaintEventArgs e)
        {
            if (dgvPorts.Rows.Count > 0)
            {
                return;
            }

            // The placeholder area starts under the headers; Math.Max keeps its height from going
            // negative when the control is shorter than the header row.
            int headerHeight = dgvPorts.ColumnHeadersHeight;
            Rectangle area = new Rectangle(0, headerHeight, dgvPorts.ClientSize.Width,
                Math.Max(0, dgvPorts.ClientSize.Height - headerHeight));
            // If the area is too small to hold the icon and two lines of text, nothing is drawn
            // rather than drawing clipped content.
            if (area.Width < 120 || area.Height < 90)
            {
                return;
            }

            using (Font titleFont = UiTheme.CreateFont(10.5F, FontStyle.Bold))
            using (Font hintFont = UiTheme.CreateFont(9.0F))
            {
                string title = T("EmptyPortsTitle");
                string hint = T("EmptyPortsHint");
                // Text is measured with the width fixed to the area width, so the heights reflect
                // any wrapping; those heights decide the vertical centring below.
                Size titleSize = TextRenderer.MeasureText(title, titleFont,
                    new Size(area.Width, int.MaxValue),
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);
                Size hintSize = TextRenderer.MeasureText(hint, hintFont,
                    new Size(area.Width, int.MaxValue),
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);

                int iconSize = UiTheme.Scale(48);
                int iconHeight = UiTheme.Scale(30);
                int iconGap = UiTheme.Scale(16);
                int lineGap = UiTheme.Scale(6);
                // The content stack is icon, gap, title, gap, hint. For example, an area starting
                // at 40 that is 300 tall with contentH 100 gives y = 40 + 100 = 140; when the
                // content is taller than the area, Math.Max pins it to the top.
                int contentH = iconHeight + iconGap + titleSize.Height + lineGap + hintSize.Height;
                int y = area.Top + Math.Max(0, (area.Height - contentH) / 2);

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // The icon box is centred horizontally; its scaled 48 by 30 size matches the
                // design grid that DrawEmptyPortsIcon scales from.
                DrawEmptyPortsIcon(e.Graphics, new Rectangle(
                    area.Left + (area.Width - iconSize) / 2, y, iconSize, iconHeight));
                y += iconHeight + iconGap;

                TextRenderer.DrawText(e.Graphics, title, titleFont,
                    new Rectangle(area.Left, y, area.Width, titleSize.Height),
                    UiTheme.TextSecondary,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);
                y += titleSize.Height + lineGap;

                TextRenderer.DrawText(e.Graphics, hint, hintFont,
                    new Rectangle(area.Left, y, area.Width, hintSize.Height),
                    UiTheme.TextSecondary,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);
            }
        }

        /// <summary>
        /// Replaces the default header look: fills with the header colour, paints content only when
        /// the header has text, and draws top and bottom lines. A right edge is drawn only when
        /// keepRightBorder is set, and among the action headers only colLog passes true, so those
        /// headers join into one band.
        /// </summary>
        private void PaintBareHeaderCell(DataGridViewCellPaintingEventArgs e, bool keepRightBorder)
        {
            Rectangle bounds = e.CellBounds;
            using (SolidBrush fill = new SolidBrush(UiTheme.GridHeaderBack))
            {
                e.Graphics.FillRectangle(fill, bounds);
            }
            if (!string.IsNullOrEmpty(Convert.ToString(e.FormattedValue)))
            {
                e.PaintContent(e.ClipBounds);
            }
            using (Pen border = new Pen(UiTheme.GridLine))
            {
                // Lines use Right - 1 and Bottom - 1 because a Rectangle's Right and Bottom lie
                // one pixel outside the cell.
                e.Graphics.DrawLine(border, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
                e.Graphics.DrawLine(border, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                if (keepRightBorder)
                {
                    e.Graphics.DrawLine(border, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                }
            }
            // Without Handled the grid would paint its default header over this drawing.
            e.Handled = true;
        }

        /// <summary>
        /// Draws the placeholder icon on a 48 by 30 design grid, scaled uniformly to fit bounds: a
        /// rounded outline with a row of five dots and, below it, four dots set between them. For
        /// example, 96 by 60 bounds give scale 2, dot 6 and radius 16.
        /// </summary>
        private static void DrawEmptyPortsIcon(Graphics g, Rectangle bounds)
        {
            Color iconColor = Color.FromArgb(199, 205, 214);
            float scale = Math.Min(bounds.Width / 48f, bounds.Height / 30f);
            // The minimums keep the dots and the corner rounding visible when the scale is very
            // small.
            float dot = Math.Max(1.5F, 3f * scale);
            int radius = Math.Max(2, (int)Math.Round(8f * scale));
            using (Pen stroke = new Pen(iconColor, Math.Max(1f, 2f * scale)))
            using (SolidBrush fill = new SolidBrush(iconColor))
            using (System.Drawing.Drawing2D.GraphicsPath path = RoundedPanel.CreateRoundedRect(bounds, radius))
            {
                g.DrawPath(stroke, path);
                // The first row sits 4 design units above the vertical centre; the second row is
                // drawn 7 units below it.
                float row1 = bounds.Top + bounds.Height / 2f - 4f * scale;
                int[] row1Units = new int[] { 12, 18, 24, 30, 36 };
                foreach (int unit in row1Units)
                {
                    float x = bounds.Left + unit * scale;
                    g.FillEllipse(fill, x - dot / 2f, row1 - dot / 2f, dot, dot);
                }
                // These positions fall 3 units to either side of the first row's dots, so the
                // second row sits between them.
                int[] row2Units = new int[] { 15, 21, 27, 33 };
                foreach (int unit in row2Units)
                {
                    float x = bounds.Left + unit * scale;
                    g.FillEllipse(fill, x - dot / 2f, row1 + 7f * scale - dot / 2f, dot, dot);
                }
            }
        }

        /// <summary>
        /// Hover is tracked only on the Stop and Log button cells; header and row-header positions
        /// (index -1) are ignored.
        /// </summary>
        private void DgvPorts_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            string columnName = dgvPorts.Columns[e.ColumnIndex].Name;
            if (columnName != "colStop" && columnName != "colLog")
            {
                return;
            }

            // Stored as (column, row) in X and Y; PaintGridButton compares this point with the
            // cell it paints to pick the hover fill.
            _hoverCell = new Point(e.ColumnIndex, e.RowIndex);
            dgvPorts.InvalidateCell(e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Clears the hover and repaints the cell that had it. The bounds check covers rows or
        /// columns removed since the hover was recorded, for example after the rows are cleared and
        /// reloaded.
        /// </summary>
        private void DgvPorts_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // X below zero means no button cell is currently hovered.
            if (_hoverCell.X < 0)
            {
                return;
            }

            int column = _hoverCell.X;
            int row = _hoverCell.Y;
            _hoverCell = new Point(-1, -1);
            if (row >= 0 && row < dgvPorts.Rows.Count && column >= 0 && column < dgvPorts.Columns.Count)
            {
                dgvPorts.InvalidateCell(column, row);
            }
        }

        /// <summary>
        /// Sends each cell to its painter by column name. Row -1 is the header row and column -1 is
        /// the row header; that column, and any column not matched here, keeps Handled false so the
        /// grid paints it normally.
        /// </summary>
        private void DgvPorts_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The painters switch the shared Graphics to anti-aliasing, so the previous mode is
            // saved here and restored in finally for every path, including the early returns.
            System.Drawing.Drawing2D.SmoothingMode previousSmoothing = e.Graphics.SmoothingMode;
            try
            {
                if (e.ColumnIndex < 0)
                {
                    return;
                }

                string columnName = dgvPorts.Columns[e.ColumnIndex].Name;
                if (e.RowIndex < 0)
                {
                    if (columnName == "colSelect")
                    {
                        PaintSelectAllHeaderCheckBox(e);
                    }
                    else if (columnName == "colError" || columnName == "colStop" || columnName == "colLog")
                    {
                        PaintBareHeaderCell(e, keepRightBorder: columnName == "colLog");
                    }
                    return;
                }

                // In data rows, Stop and Log are painted as rounded buttons rather than with the
                // default cell look.
                if (columnName == "colStop" || columnName == "colLog")
                {
                    PaintGridButton(e);
                    return;
                }

                if (columnName == "colStatus")
                {
                    PaintStatusCell(e);
                    return;
                }

                if (columnName == "colProgress")
                {
                    e.PaintBackground(e.ClipBounds, true);
                    // The progress is read from text such as "42%". Text without a trailing % or
                    // that fails to parse leaves 0, and "150%" is clamped to 100.
                    string value = Convert.ToString(dgvPorts.Rows[e.RowIndex].Cells["colProgress"].Value) ?? "0%";
                    int percent = 0;
                    if (value.EndsWith("%"))
                    {
                        int.TryParse(value.TrimEnd('%'), out percent);
                    }
                    if (percent < 0) percent = 0;
                    if (percent > 100) percent = 100;

                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // The bar is inset 10 px on each side, is 6 px tall, and starts 11 px above
                    // the cell bottom, all at scale 1.
                    int inset = UiTheme.Scale(10);
                    Rectangle track = new Rectangle(
                        e.CellBounds.X + inset,
                        e.CellBounds.Bottom - UiTheme.Scale(11),
                        Math.Max(0, e.CellBounds.Width - inset * 2),
                        UiTheme.Scale(6));
                    // When the track would be 4 px wide or less, the bar is skipped but the
                    // percentage text is still drawn.
                    if (track.Width > 4)
                    {
                        // Selected rows use a different track colour so the bar stays visible
                        // against the selection background.
                        Color trackColor = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected
                            ? UiTheme.ProgressTrackOnSelected
                            : UiTheme.ProgressTrack;
                        using (System.Drawing.Drawing2D.GraphicsPath trackPath = RoundedPanel.CreateRoundedRect(track, track.Height / 2))
                        using (SolidBrush trackBrush = new SolidBrush(trackColor))
                        {
                            e.Graphics.FillPath(trackBrush, trackPath);
                        }
                        // For example, a 200 px track at 37% gives 74 px. A small non-zero fill
                        // such as 1% (2 px) is raised to the track height, 6 px, so the rounded
                        // fill still forms a full cap; Math.Min keeps it from exceeding the track.
                        int fillWidth = (int)(track.Width * percent / 100.0);
                        if (fillWidth > 0)
                        {
                            fillWidth = Math.Min(track.Width, Math.Max(track.Height, fillWidth));
                            Rectangle fill = new Rectangle(track.X, track.Y, fillWidth, track.Height);
                            using (System.Drawing.Drawing2D.GraphicsPath fillPath = RoundedPanel.CreateRoundedRect(fill, fill.Height / 2))
                            using (SolidBrush fillBrush = new SolidBrush(UiTheme.Accent))
                            {
                                e.Graphics.FillPath(fillBrush, fillPath);
                            }
                        }
                    }

                    // The text rectangle is the cell minus 10 scaled px at the bottom, so the
                    // centred label sits above the bar.
                    TextRenderer.DrawText(e.Graphics, percent.ToString() + "%", e.CellStyle.Font,
                        new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width,
                                      e.CellBounds.Height - UiTheme.Scale(10)),
                        UiTheme.TextPrimary,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    // With Handled set the grid draws no grid line, so the bottom border is added
                    // by hand.
                    DrawCellBottomBorder(e.Graphics, e.CellBounds);
                    e.Handled = true;
                }
            }
            catch
            {
            }
            finally
            {
                e.Graphics.SmoothingMode = previousSmoothing;
            }
        }

        /// <summary>
        /// Fills the cell's last pixel row as a 1 px bottom line, matching the default grid line
        /// the handled cells give up.
        /// </summary>
        private static void DrawCellBottomBorder(Graphics g, Rectangle cell)
        {
            using (SolidBrush border = new SolidBrush(UiTheme.GridLine))
            {
                g.FillRectangle(border, cell.Left, cell.Bottom - 1, cell.Width, 1);
            }
        }

        /// <summary>
        /// Paints a 16 px status icon 8 px from the left edge, centred vertically, followed after a
        /// 6 px gap by the status text. The text is ellipsised to leave a 4 px right margin.
        /// </summary>
        private void PaintStatusCell(DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, true);
            int row = e.RowIndex;
            string text = Convert.ToString(dgvPorts.Rows[row].Cells["colStatus"].Value) ?? string.Empty;

            Rectangle cell = e.CellBounds;
            int iconSize = UiTheme.Scale(16);
            int x = cell.X + UiTheme.Scale(8);
            int y = cell.Y + (cell.Height - iconSize) / 2;
            // The icon kind comes from the row's error and status cells, not from the text being
            // drawn here.
            DrawStatusIcon(e.Graphics, new Rectangle(x, y, iconSize, iconSize), GetStatusIconKind(row));

            int textX = x + iconSize + UiTheme.Scale(6);
            Rectangle textBounds = new Rectangle(textX, cell.Y,
                Math.Max(0, cell.Right - textX - UiTheme.Scale(4)), cell.Height);
            TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font ?? dgvPorts.Font,
                textBounds, UiTheme.TextPrimary, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
            DrawCellBottomBorder(e.Graphics, cell);
            e.Handled = true;
        }

        /// <summary>
        /// Any non-blank error cell yields Error whatever the status says. Otherwise the normalised
        /// status is compared with the localised status strings, with Downloading and Restarting
        /// both giving Running. Any unmatched status, including empty, gives Idle.
        /// </summary>
        private StatusIconKind GetStatusIconKind(int row)
        {
            if (!string.IsNullOrWhiteSpace(Convert.ToString(dgvPorts.Rows[row].Cells["colError"].Value)))
            {
                return StatusIconKind.Error;
            }
            string status = NormalizeStatus(Convert.ToString(dgvPorts.Rows[row].Cells["colStatus"].Value));
            if (status == T("StatusFailed")) return StatusIconKind.Error;
            if (status == T("StatusDownloading") || status == T("StatusRestarting")) return StatusIconKind.Running;
            if (status == T("StatusDone")) return StatusIconKind.Success;
            if (status == T("StatusStopped")) return StatusIconKind.Stopped;
            return StatusIconKind.Idle;
        }

        /// <summary>
        /// Draws each icon on a 16-unit grid taken from bounds.Width, so bounds are treated as
        /// square and their height is not used. The bubble fills the bounds, while the inner circle
        /// is inset by one unit on each side.
        /// </summary>
        private void DrawStatusIcon(Graphics g, Rectangle bounds, StatusIconKind kind)
        {
            var previousSmoothing = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            try
            {
                float size = bounds.Width;
                float unit = size / 16.0F;
                RectangleF bubble = new RectangleF(bounds.X, bounds.Y, size, size);
                RectangleF inner = new RectangleF(
                    bounds.X + unit, bounds.Y + unit, size - 2F * unit, size - 2F * unit);
                switch (kind)
                {
                    case StatusIconKind.Idle:
                        using (SolidBrush innerFill = new SolidBrush(Color.FromArgb(243, 244, 246)))
                        using (Pen innerStroke = new Pen(Color.FromArgb(200, 206, 214), 1.2F * unit))
                        using (SolidBrush dot = new SolidBrush(Color.FromArgb(148, 156, 168)))
                        {
                            g.FillEllipse(innerFill, inner);
                            g.DrawEllipse(innerStroke, inner);
                            float dotSize = 2.0F * unit;
                            float centerX = bounds.X + size / 2F;
                            float centerY = bounds.Y + size / 2F;
                            float dotGap = 3.6F * unit;
                            // Three dots, at the centre and one gap to either side of it.
                            for (int i = -1; i <= 1; i++)
                            {
                                g.FillEllipse(dot, centerX + i * dotGap - dotSize / 2F, centerY - dotSize / 2F, dotSize, dotSize);
                            }
                        }
                        break;
                    // A full light ring plus a 250-degree accent arc whose start moves 30 degrees
                    // per _statusSpinFrame. For example, frame 3 starts the arc at 0 degrees, and
                    // frame 12 brings it back to the frame 0 position.
                    case StatusIconKind.Running:
                    {
                        float arcWidth = 1.8F * unit;
                        // The arc rectangle is inset by half the pen width so the stroke stays
                        // inside bounds.
                        RectangleF arcRect = new RectangleF(
                            bounds.X + arcWidth / 2F, bounds.Y + arcWidth / 2F,
                            size - arcWidth, size - arcWidth);
                        using (Pen trackPen = new Pen(Color.FromArgb(219, 234, 254), arcWidth))
                        using (Pen sweepPen = new Pen(UiTheme.Accent, arcWidth))
                        {
                            sweepPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                            sweepPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                            g.DrawEllipse(trackPen, arcRect);
                            g.DrawArc(sweepPen, arcRect, -90 + _statusSpinFrame * 30, 250);
                        }
                        break;
                    }
                    case StatusIconKind.Success:
                        using (SolidBrush okFill = new SolidBrush(Color.FromArgb(34, 197, 94)))
                        using (Pen mark = new Pen(Color.White, 2.0F * unit))
                        {
                            mark.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                            mark.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                            g.FillEllipse(okFill, bubble);
                            // The check mark's three points are fractions of the icon size, so it
                            // scales with the bubble.
                            g.DrawLines(mark, new PointF[] {
                                new PointF(bounds.X + size * 0.27F, bounds.Y + size * 0.52F),
                                new PointF(bounds.X + size * 0.43F, bounds.Y + size * 0.68F),
                                new PointF(bounds.X + size * 0.74F, bounds.Y + size * 0.33F)
                            });
                        }
                        break;
                    case StatusIconKind.Error:
                        using (SolidBrush errFill = new SolidBrush(Color.FromArgb(239, 68, 68)))
                        using (Pen cross = new Pen(Color.White, 2.0F * unit))
                        {
                            cross.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                            cross.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                            g.FillEllipse(errFill, bubble);
                            // Two diagonals from 31% to 69% of the size form the cross.
                            g.DrawLine(cross, bounds.X + size * 0.31F, bounds.Y + size * 0.31F,
                                bounds.X + size * 0.69F, bounds.Y + size * 0.69F);
                            g.DrawLine(cross, bounds.X + size * 0.69F, bounds.Y + size * 0.31F,
                                bounds.X + size * 0.31F, bounds.Y + size * 0.69F);
                        }
                        break;
                    case StatusIconKind.Stopped:
                        using (SolidBrush stopFill = new SolidBrush(Color.FromArgb(243, 244, 246)))
                        using (Pen stopStroke = new Pen(Color.FromArgb(200, 206, 214), 1.2F * unit))
                        using (SolidBrush square = new SolidBrush(Color.FromArgb(148, 156, 168)))
                        {
                            g.FillEllipse(stopFill, inner);
                            g.DrawEllipse(stopStroke, inner);
                            // A rounded square 4.6 units wide, centred in the icon.
                            float squareSize = 4.6F * unit;
                            using (System.Drawing.Drawing2D.GraphicsPath squarePath = RoundedPanel.CreateRoundedRect(
                                new RectangleF(bounds.X + (size - squareSize) / 2F,
                                               bounds.Y + (size - squareSize) / 2F,
                                               squareSize, squareSize), 1.0F * unit))
                            {
                                g.FillPath(square, squarePath);
                            }
                        }
                        break;
                }
            }
            finally
            {
                g.SmoothingMode = previousSmoothing;
            }
        }

        /// <summary>
        /// Paints a rounded button 28 px tall with 4 px side padding, centred vertically in the
        /// cell. Its fill depends on whether _hoverCell equals this cell's (column, row).
        /// </summary>
        private void PaintGridButton(DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, true);

            int buttonHeight = UiTheme.Scale(28);
            int horizontalPadding = UiTheme.Scale(4);
            Rectangle cell = e.CellBounds;
            Rectangle buttonRect = new Rectangle(
                cell.X + horizontalPadding,
                cell.Y + (cell.Height - buttonHeight) / 2,
                Math.Max(0, cell.Width - horizontalPadding * 2),
                buttonHeight);
            // In a cell too narrow for the button, only the background is painted, and the cell is
            // still marked handled.
            if (buttonRect.Width <= 0)
            {
                e.Handled = true;
                return;
            }

            Color fill = (_hoverCell.X == e.ColumnIndex && _hoverCell.Y == e.RowIndex)
                ? Color.FromArgb(229, 231, 235)
                : UiTheme.ButtonHover;
            Color border = Color.FromArgb(224, 227, 232);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (System.Drawing.Drawing2D.GraphicsPath path = RoundedPanel.CreateRoundedRect(buttonRect, UiTheme.Scale(6)))
            using (SolidBrush brush = new SolidBrush(fill))
            using (Pen pen = new Pen(border))
            {
                e.Graphics.FillPath(brush, path);
                e.Graphics.DrawPath(pen, path);
            }

            // An empty cell value falls back to the column header text as the button label.
            string text = Convert.ToString(e.FormattedValue);
            if (string.IsNullOrEmpty(text))
            {
                text = dgvPorts.Columns[e.ColumnIndex].HeaderText;
            }
            Font font = e.CellStyle.Font ?? dgvPorts.Font;
            TextRenderer.DrawText(e.Graphics, text, font, buttonRect,
                UiTheme.TextPrimary,
                TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
            DrawCellBottomBorder(e.Graphics, e.CellBounds);
            e.Handled = true;
        }

        /// <summary>
        /// Paints the default header background and content, then draws a system checkbox glyph
        /// centred on top of them. The glyph is checked only when AreAllPortsSelected returns true.
        /// </summary>
        private void PaintSelectAllHeaderCheckBox(DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, false);
            e.PaintContent(e.ClipBounds);

            CheckBoxState state = AreAllPortsSelected() ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
            var size = CheckBoxRenderer.GetGlyphSize(e.Graphics, state);
            int x = e.CellBounds.X + (e.CellBounds.Width - size.Width) / 2;
            int y = e.CellBounds.Y + (e.CellBounds.Height - size.Height) / 2;
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(x, y), state);
            e.Handled = true;
        }

        /// <summary>
        /// Yields the rows whose colPort has non-blank text. The query is lazy and reads the grid
        /// again each time it is enumerated, so callers see the rows current at that moment.
        /// </summary>
        private IEnumerable<DataGridViewRow> GetRealPortRows()
        {
            return dgvPorts.Rows.Cast<DataGridViewRow>()
                .Where(r => r.Cells["colPort"].Value != null)
                .Where(r => !string.IsNullOrWhiteSpace(Convert.ToString(r.Cells["colPort"].Value)));
        }

        /// <summary>
        /// Returns false when there are no port rows, so an empty grid shows an unchecked header. A
        /// colSelect value that Convert.ToBoolean rejects, such as non-boolean text, counts as
        /// unselected instead of throwing.
        /// </summary>
        private bool AreAllPortsSelected()
        {
            List<DataGridViewRow> rows = GetRealPortRows().ToList();
            if (rows.Count == 0)
            {
                return false;
            }

            return rows.All(r =>
            {
                try
                {
                    return Convert.ToBoolean(r.Cells["colSelect"].Value);
                }
                catch
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Writes the flag into every port row, then invalidates the column so the header checkbox
        /// is repainted from the new values.
        /// </summary>
        private void SetAllPortSelections(bool selected)
        {
            foreach (DataGridViewRow row in GetRealPortRows())
            {
                row.Cells["colSelect"].Value = selected;
            }
            dgvPorts.InvalidateColumn(colSelect.Index);
        }

        /// <summary>
        /// Only a repaint is needed, because the header's checked state is recomputed from the rows
        /// each time it is painted.
        /// </summary>
        private void RefreshSelectAllHeaderState()
        {
            dgvPorts.InvalidateColumn(colSelect.Index);
        }
    }
}
