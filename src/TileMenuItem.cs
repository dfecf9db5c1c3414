using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

public sealed partial class TileMenuItem : ToolStripMenuItem
{
    /// <summary>
    /// Drawn with the icon font to the left of Text, so it is meant to hold icon glyphs.
    /// </summary>
    public string SecondaryText = string.Empty;
    public bool ShowSeparator = true;

    private Color headerBackColor = Color.FromArgb(255, 255, 255);
    private Color separatorColor = Color.FromArgb(201, 197, 197);
    private Color normalBackColor = Color.FromArgb(228, 228, 228);
    private Color hoverBackColor = Color.FromArgb(214, 214, 214);

    public TileMenuItem(bool isHeaderItem = false, bool bottomLine = false)
    {
        try
        {
            isHeader = isHeaderItem;
            showBottomLine = bottomLine;
            // AutoSize is off so the fixed Size below is kept.
            AutoSize = false;
            ForeColor = Color.Black;
            DisplayStyle = ToolStripItemDisplayStyle.Image;
            Padding = new Padding(0, 2, 0, 2);

            if (isHeaderItem)
            {
                // Width is scaled for DPI but the height stays in raw pixels.
                Size = new Size(DpiHelper.ScaleToInt(225d), 60);
                BackColor = headerBackColor;
                Font = new Font("Segoe UI", DpiHelper.ScaleToFloat(14d), FontStyle.Bold);
            }
            else
            {
                Size = new Size(DpiHelper.ScaleToInt(225d), 40);
                BackColor = normalBackColor;
                Font = new Font("Segoe UI", DpiHelper.ScaleToFloat(10d));
                // Only normal items get hover handlers; header items never change color.
                MouseEnter += OnItemMouseEnter;
                MouseLeave += OnItemMouseLeave;
            }
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex);
        }
    }

    public Font LoadIconFont()
    {
        // The fallback font is built first and kept when the AppContext.MenuIconFont family cannot be used.
        var font = new Font("WinGuardian", DpiHelper.ScaleToFloat(12d));
        try
        {
            var iconFont = new Font(AppContext.MenuIconFont, DpiHelper.ScaleToFloat(12d));
            font.Dispose();
            font = iconFont;
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex);
        }

        return font;
    }

    private void OnItemMouseLeave(object sender, EventArgs e)
    {
        try
        {
            isHovered = false;
            ForeColor = Color.Black;
            BackColor = normalBackColor;
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex);
        }
    }

    private void OnItemMouseEnter(object sender, EventArgs e)
    {
        try
        {
            isHovered = true;
            ForeColor = Color.Black;
            BackColor = hoverBackColor;
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex);
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        try
        {
            if (isHeader)
            {
                e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
                if (Image != null)
                {
                    // Clears the image area before the base paint so it draws on the header color.
                    e.Graphics.FillRectangle(new SolidBrush(headerBackColor), ContentRectangle);
                }

                base.OnPaint(e);
                var graphics = e.Graphics;
                var area = ContentRectangle;
                // Repaints the full area after the base paint, covering what it drew, then draws
                // the icon and text.
                graphics.FillRectangle(new SolidBrush(headerBackColor), area);
                // Icon 32 by 32 at a 5 px left inset, with text starting at 40 px to clear it.
                graphics.DrawIcon(ProgramIcon.Extract(), new Rectangle(area.Left + 5, area.Top + 10, 32, 32));
                graphics.DrawString(Text, Font, Brushes.Black, new PointF(area.Left + 40, area.Top + 15));
            }
            else
            {
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                if (Image != null)
                {
                    e.Graphics.FillRectangle(new SolidBrush(normalBackColor), ContentRectangle);
                }

                base.OnPaint(e);
                var graphics = e.Graphics;
                var area = ContentRectangle;

                // Start and end points are the same here, so at most one pixel is drawn.
                if (Image == null && ShowSeparator)
                {
                    graphics.DrawLine(new Pen(separatorColor),
                        new Point(area.Left, area.Bottom - 1),
                        new Point(area.Left, area.Bottom - 1));
                }

                if (isHovered)
                {
                    graphics.FillRectangle(new SolidBrush(hoverBackColor), area);
                    // A new icon font is created on every paint, and disposed after it.
                    using var iconFont = LoadIconFont();
                    graphics.DrawString(SecondaryText, iconFont, Brushes.Black, new PointF(area.Left + 3, area.Top + 10));
                    // Text starts at 35 px so it clears the icon glyph and the separator at x=30.
                    graphics.DrawString(Text, Font, Brushes.Black, new PointF(area.Left + 35, area.Top + 8));
                    if (ShowSeparator)
                    {
                        graphics.DrawLine(new Pen(separatorColor),
                            new Point(area.Left, area.Bottom - 1),
                            new Point(area.Right, area.Bottom - 1));
                    }
                }
                else
                {
                    graphics.FillRectangle(new SolidBrush(normalBackColor), area);
                    using var iconFont = LoadIconFont();
                    graphics.DrawString(SecondaryText, iconFont, Brushes.Black, new PointF(area.Left + 3, area.Top + 10));
                    graphics.DrawString(Text, Font, Brushes.Black, new PointF(area.Left + 35, area.Top + 8));
                    if (ShowSeparator)
                    {
                        var iconColumnPen = new Pen(new SolidBrush(separatorColor));
                        // Fixed 30 px column line in item coordinates, ignoring ContentRectangle
                        // and DPI.
                        graphics.DrawLine(iconColumnPen, new Point(30, 0), new Point(30, 240));
                        if (showBottomLine)
                        {
                            var bottomPen = new Pen(new SolidBrush(separatorColor));
                            // Bottom line starts at 29 px to meet the column line.
                            graphics.DrawLine(bottomPen,
                                new Point(area.Left + 29, area.Bottom - 1),
                                new Point(area.Right, area.Bottom - 1));
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex);
        }
    }
}
