// Stand-in for the third-party component "ColorWithAlpha" (BlueActivity.Controls).
// Written from scratch for this build: holds a colour and an alpha value (0..255).
using System;
using System.ComponentModel;
using System.Drawing;

namespace BlueActivity.Controls
{
    public class ColorWithAlpha : Component
    {
        private Color _color = Color.Black;
        private int _alpha = 255;

        public ColorWithAlpha(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>0 (transparent) .. 255 (opaque); other values are clamped.</summary>
        [DefaultValue(255)]
        public int Alpha
        {
            get { return _alpha; }
            set { _alpha = value < 0 ? 0 : (value > 255 ? 255 : value); }
        }
    }
}
