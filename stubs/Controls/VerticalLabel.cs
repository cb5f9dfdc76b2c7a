// Stand-in for the third-party control "VerticalLabel" (randz.CustomControls).
// Written from scratch for this build: a label that draws its Text rotated by 90 degrees,
// reading from bottom to top, centred, in ForeColor and Font. Clicks raise the normal
// Click / MouseClick events of Control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace randz.CustomControls
{
    public class VerticalLabel : Control
    {
        public VerticalLabel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Invalidate();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string text = Text;
            if (string.IsNullOrEmpty(text))
                return;

            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            SizeF size = g.MeasureString(text, Font);

            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            // Rotate around the centre of the control, then draw the text centred there.
            g.TranslateTransform(Width / 2f, Height / 2f);
            g.RotateTransform(-90f);
            using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                g.DrawString(text, Font, brush, -size.Width / 2f, -size.Height / 2f);
            }
            g.Restore(state);
        }
    }
}
