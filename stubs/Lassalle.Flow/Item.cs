// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: the common part of nodes, links and captions.
using System.Drawing;

namespace Lassalle.Flow
{
    public abstract class Item
    {
        private Color _drawColor = Color.Black;
        private Color _fillColor = Color.White;
        private float _thickness = 1f;
        private Font _font = SystemFonts.DefaultFont;
        private string _text = "";

        /// <summary>
        /// The diagram the item was added to (null for the models).
        /// </summary>
        public AddFlow AddFlow { get; internal set; }

        public object Tag { get; set; }

        public Size ShadowSize { get; set; }

        public int ZOrder { get; set; }

        public Color DrawColor
        {
            get { return _drawColor; }
            set { Change(ref _drawColor, value); }
        }

        public Color FillColor
        {
            get { return _fillColor; }
            set { Change(ref _fillColor, value); }
        }

        public float Thickness
        {
            get { return _thickness; }
            set { Change(ref _thickness, value); }
        }

        public Font Font
        {
            get { return _font; }
            set { Change(ref _font, value); }
        }

        public string Text
        {
            get { return _text; }
            set { Change(ref _text, value); }
        }

        /// <summary>
        /// Takes the visuals shared by every item from its model.
        /// </summary>
        protected void CopyFrom(Item model)
        {
            _drawColor = model._drawColor;
            _fillColor = model._fillColor;
            _thickness = model._thickness;
            _font = model._font;
            ShadowSize = model.ShadowSize;
            ZOrder = model.ZOrder;
        }

        /// <summary>
        /// Stores a visual value and repaints the diagram.
        /// </summary>
        protected void Change<T>(ref T field, T value)
        {
            field = value;
            AddFlow?.Invalidate();
        }

        internal abstract void Draw(Graphics g);

        /// <summary>
        /// The area the item covers when drawn.
        /// </summary>
        internal abstract RectangleF GetExtent();
    }
}
