// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: a text box on the diagram, not joined to anything.
using System.Drawing;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    public class Caption : Item
    {
        private RectangleF _bounds;
        private Color _textColor = Color.Black;

        /// <summary>
        /// Makes a diagram's CaptionModel.
        /// </summary>
        internal Caption()
        {
        }

        /// <summary>
        /// Makes a caption that looks like the diagram's CaptionModel; the owner node is not used.
        /// </summary>
        public Caption(float left, float top, float width, float height, string text, Node owner, AddFlow flow)
        {
            Caption model = flow.CaptionModel;
            CopyFrom(model);
            _textColor = model._textColor;
            Dock = model.Dock;
            GradientColor = model.GradientColor;
            ShapeFamily = model.ShapeFamily;
            _bounds = new RectangleF(left, top, width, height);
            Text = text;
        }

        public PointF Location
        {
            get { return _bounds.Location; }
            set { Change(ref _bounds, new RectangleF(value, _bounds.Size)); }
        }

        public SizeF Size
        {
            get { return _bounds.Size; }
            set { Change(ref _bounds, new RectangleF(_bounds.Location, value)); }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set { Change(ref _textColor, value); }
        }

        public DockStyle Dock { get; set; }

        public Color GradientColor { get; set; }

        public ShapeFamily ShapeFamily { get; set; }

        internal override void Draw(Graphics g)
        {
            using (Brush fill = new SolidBrush(FillColor))
            using (Pen pen = new Pen(DrawColor, Thickness))
            using (Brush text = new SolidBrush(_textColor))
            {
                g.FillRectangle(fill, _bounds);
                g.DrawRectangle(pen, _bounds.X, _bounds.Y, _bounds.Width, _bounds.Height);
                g.DrawString(Text, Font, text, _bounds);
            }
        }

        internal override RectangleF GetExtent()
        {
            return _bounds;
        }
    }
}
