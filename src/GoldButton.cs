/*
 * Draws a flat, custom-painted button. OnPaint picks gradient colours from Primary, hover and
 * Enabled, then draws a border, centred text and, when focused, a focus rectangle. It uses fixed
 * colours plus TableForm.Gold and TableForm.Ivory.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal sealed class GoldButton : Button {
    public bool Primary;
    public GoldButton(string text) { Text = text; FlatStyle = FlatStyle.Flat; FlatAppearance.BorderSize = 0; Cursor = Cursors.Hand; }
    protected override void OnPaint(PaintEventArgs e) {
        Graphics g = e.Graphics; g.SmoothingMode = SmoothingMode.AntiAlias;
        // The rectangle is inset by one pixel and shortened by three so the 1.5-pixel border
        // stroke stays inside the client area.
        Rectangle r = new Rectangle(1, 1, Width - 3, Height - 3);
        // Hover is read from the cursor position at paint time, so it shows only when a repaint
        // happens.
        bool hover = ClientRectangle.Contains(PointToClient(Cursor.Position));
        Color a = Primary ? Color.FromArgb(218, 179, 95) : Color.FromArgb(83, 70, 44);
        Color b = Primary ? Color.FromArgb(151, 110, 41) : Color.FromArgb(34, 30, 24);
        if (!Enabled) { a = Color.FromArgb(70, 71, 66); b = Color.FromArgb(33, 38, 35); }
        else if (hover) a = ControlPaint.Light(a);
        using (LinearGradientBrush brush = new LinearGradientBrush(r, a, b, 90)) g.FillRectangle(brush, r);
        using (Pen p = new Pen(Enabled ? TableForm.Gold : Color.DimGray, 1.5f)) g.DrawRectangle(p, r);
        TextRenderer.DrawText(g, Text, Font, r, Primary ? Color.FromArgb(31, 27, 18) : TableForm.Ivory, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        if (Focused) ControlPaint.DrawFocusRectangle(g, new Rectangle(5, 5, Width - 10, Height - 10));
    }
}
