// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: a box on the diagram, joined to others by links.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    public class Node : Item
    {
        private RectangleF _bounds;
        private LinearGradientMode _gradientMode;
        private Color _gradientColor = Color.White;
        private ShapeFamily _shapeFamily;
        private GraphicsPath _graphicsPath;
        private Padding _textMargin;
        private bool _isSelected;

        /// <summary>
        /// Makes a diagram's NodeModel.
        /// </summary>
        internal Node()
        {
        }

        /// <summary>
        /// Makes a node that looks like the diagram's NodeModel.
        /// </summary>
        public Node(float left, float top, float width, float height, string text, AddFlow flow)
        {
            Node model = flow.NodeModel;
            CopyFrom(model);
            _gradientMode = model._gradientMode;
            _gradientColor = model._gradientColor;
            _shapeFamily = model._shapeFamily;
            _graphicsPath = model._graphicsPath;
            _textMargin = model._textMargin;
            TextPosition = model.TextPosition;
            ImagePosition = model.ImagePosition;
            ImageMargin = model.ImageMargin;
            IsEditable = model.IsEditable;
            IsXMoveable = model.IsXMoveable;
            IsYMoveable = model.IsYMoveable;
            IsXSizeable = model.IsXSizeable;
            IsYSizeable = model.IsYSizeable;
            IsInLinkable = model.IsInLinkable;
            IsOutLinkable = model.IsOutLinkable;
            _bounds = new RectangleF(left, top, width, height);
            Text = text;
        }

        public RectangleF Bounds
        {
            get { return _bounds; }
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

        public LinearGradientMode GradientMode
        {
            get { return _gradientMode; }
            set { Change(ref _gradientMode, value); }
        }

        public Color GradientColor
        {
            get { return _gradientColor; }
            set { Change(ref _gradientColor, value); }
        }

        public ShapeFamily ShapeFamily
        {
            get { return _shapeFamily; }
            set { Change(ref _shapeFamily, value); }
        }

        /// <summary>
        /// Outline drawn when ShapeFamily is Path, given in the unit square and scaled into Bounds.
        /// </summary>
        public GraphicsPath GraphicsPath
        {
            get { return _graphicsPath; }
            set { Change(ref _graphicsPath, value); }
        }

        public Padding TextMargin
        {
            get { return _textMargin; }
            set { Change(ref _textMargin, value); }
        }

        public TextPosition TextPosition { get; set; }

        public ImagePosition ImagePosition { get; set; }

        public Padding ImageMargin { get; set; }

        public bool IsEditable { get; set; }

        public bool IsXMoveable { get; set; }

        public bool IsYMoveable { get; set; }

        public bool IsXSizeable { get; set; }

        public bool IsYSizeable { get; set; }

        public bool IsInLinkable { get; set; }

        public bool IsOutLinkable { get; set; }

        public PropertyCollection Properties { get; } = new PropertyCollection();

        /// <summary>
        /// Links that start or end at this node.
        /// </summary>
        public List<Link> Links { get; } = new List<Link>();

        /// <summary>
        /// The node at the other end of the link.
        /// </summary>
        public Node GetLinkedNode(Link link)
        {
            return link.Org == this ? link.Dst : link.Org;
        }

        /// <summary>
        /// Selecting or unselecting keeps the diagram's SelectedItems and raises its SelectionChange.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                if (value)
                {
                    AddFlow.SelectedItems.Add(this);
                }
                else
                {
                    AddFlow.SelectedItems.Remove(this);
                }
                AddFlow.OnSelectionChange();
            }
        }

        internal override void Draw(Graphics g)
        {
            using (GraphicsPath path = GetOutline())
            using (Brush brush = FillColor == _gradientColor
                ? new SolidBrush(FillColor)
                : (Brush)new LinearGradientBrush(_bounds, FillColor, _gradientColor, _gradientMode))
            using (Pen pen = new Pen(DrawColor, Thickness))
            using (StringFormat format = new StringFormat())
            {
                g.FillPath(brush, path);
                g.DrawPath(pen, path);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                RectangleF textArea = new RectangleF(_bounds.X + _textMargin.Left, _bounds.Y + _textMargin.Top,
                    _bounds.Width - _textMargin.Horizontal, _bounds.Height - _textMargin.Vertical);
                g.DrawString(Text, Font, Brushes.Black, textArea, format);
            }
        }

        internal override RectangleF GetExtent()
        {
            return _bounds;
        }

        private GraphicsPath GetOutline()
        {
            GraphicsPath path;
            if (_shapeFamily == ShapeFamily.Path && _graphicsPath != null)
            {
                path = (GraphicsPath)_graphicsPath.Clone();
                using (Matrix matrix = new Matrix(_bounds.Width, 0, 0, _bounds.Height, _bounds.X, _bounds.Y))
                {
                    path.Transform(matrix);
                }
            }
            else
            {
                path = new GraphicsPath();
                path.AddRectangle(_bounds);
            }
            return path;
        }
    }
}
