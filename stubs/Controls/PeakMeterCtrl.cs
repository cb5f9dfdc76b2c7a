// Stand-in for the third-party control "PeakMeterCtrl" (Ernzo.WinForms.Controls).
// Written from scratch for this build: a simple LED-style peak meter that draws one
// vertical bar per value, lit in green, yellow and red segments on a 0..100 scale.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ernzo.WinForms.Controls
{
    public class PeakMeterCtrl : Control
    {
        private int[] _values = new int[0];
        private int _bandsCount = 8;
        private int _ledCount = 15;

        public PeakMeterCtrl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
        }

        /// <summary>Number of bars drawn while no data has been set.</summary>
        [DefaultValue(8)]
        public int BandsCount
        {
            get { return _bandsCount; }
            set { _bandsCount = Math.Max(1, value); Invalidate(); }
        }

        /// <summary>Number of LED segments per bar.</summary>
        [DefaultValue(15)]
        public int LEDCount
        {
            get { return _ledCount; }
            set { _ledCount = Math.Max(1, value); Invalidate(); }
        }

        /// <summary>
        /// Stores count values starting at offset (each 0..100, larger values are clipped)
        /// and repaints.
        /// </summary>
        public void SetData(int[] values, int offset, int count)
        {
            if (values == null || count <= 0 || offset < 0 || offset >= values.Length)
            {
                _values = new int[0];
            }
            else
            {
                count = Math.Min(count, values.Length - offset);
                int[] copy = new int[count];
                Array.Copy(values, offset, copy, 0, count);
                _values = copy;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);

            int bars = _values.Length > 0 ? _values.Length : _bandsCount;
            if (bars <= 0 || Width < 2 || Height < 2)
                return;

            const int gap = 1;
            float barWidth = (float)(Width - gap) / bars;
            float ledHeight = (float)(Height - gap) / _ledCount;

            for (int b = 0; b < bars; b++)
            {
                int value = b < _values.Length ? _values[b] : 0;
                if (value < 0) value = 0;
                if (value > 100) value = 100;
                int lit = (int)Math.Round(value * _ledCount / 100.0);

                float x = gap + b * barWidth;
                float w = Math.Max(1f, barWidth - gap);

                for (int l = 0; l < _ledCount; l++)
                {
                    // l = 0 is the bottom LED.
                    float y = Height - (l + 1) * ledHeight;
                    float h = Math.Max(1f, ledHeight - gap);
                    double level = (l + 1) * 100.0 / _ledCount;
                    Color c = level > 85 ? Color.Red : (level > 60 ? Color.Yellow : Color.LimeGreen);

                    // Unlit LEDs are drawn dimmed.
                    if (l < lit)
                    {
                        using (SolidBrush brush = new SolidBrush(c))
                            g.FillRectangle(brush, x, y, w, h);
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(45, c)))
                            g.FillRectangle(brush, x, y, w, h);
                    }
                }
            }
        }
    }
}
