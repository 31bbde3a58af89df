// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: an arrow from one node to another.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lassalle.Flow
{
    public class Link : Item
    {
        /// <summary>
        /// Makes a diagram's LinkModel.
        /// </summary>
        internal Link()
        {
        }

        /// <summary>
        /// Makes a link that looks like the diagram's LinkModel; AddFlow.AddLink joins it to its nodes.
        /// </summary>
        public Link(Node org, Node dst, string text, AddFlow flow)
        {
            Link model = flow.LinkModel;
            CopyFrom(model);
            LineStyle = model.LineStyle;
            IsAdjustOrg = model.IsAdjustOrg;
            IsAdjustDst = model.IsAdjustDst;
            IsSelectable = model.IsSelectable;
            IsStretchable = model.IsStretchable;
            JumpSize = model.JumpSize;
            Org = org;
            Dst = dst;
            Text = text;
        }

        public Node Org { get; private set; }

        public Node Dst { get; private set; }

        public LineStyle LineStyle { get; set; }

        public bool IsAdjustOrg { get; set; }

        public bool IsAdjustDst { get; set; }

        public bool IsSelectable { get; set; }

        public bool IsStretchable { get; set; }

        public float JumpSize { get; set; }

        /// <summary>
        /// The points the link is drawn through; empty draws a straight line between the two boxes.
        /// </summary>
        public List<PointF> Points { get; } = new List<PointF>();

        /// <summary>
        /// Leaves two points, the centres of the two nodes.
        /// </summary>
        public void ClearPoints()
        {
            Points.Clear();
            Points.Add(GetCenter(Org.Bounds));
            Points.Add(GetCenter(Dst.Bounds));
            AddFlow?.Invalidate();
        }

        public void SetPoint(PointF point, int index)
        {
            Points[index] = point;
            AddFlow?.Invalidate();
        }

        /// <summary>
        /// Inserts the point before the last one.
        /// </summary>
        public void AddPoint(PointF point)
        {
            Points.Insert(Points.Count - 1, point);
            AddFlow?.Invalidate();
        }

        internal override void Draw(Graphics g)
        {
            PointF[] points = GetDrawPoints();
            using (Pen pen = new Pen(DrawColor, Thickness))
            using (StringFormat format = new StringFormat())
            {
                pen.CustomEndCap = new AdjustableArrowCap(4f, 4f);
                g.DrawLines(pen, points);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                int i = (points.Length - 2) / 2;
                PointF middle = new PointF((points[i].X + points[i + 1].X) / 2, (points[i].Y + points[i + 1].Y) / 2);
                g.DrawString(Text, Font, Brushes.Black, middle, format);
            }
        }

        internal override RectangleF GetExtent()
        {
            PointF[] points = GetDrawPoints();
            RectangleF extent = new RectangleF(points[0], SizeF.Empty);
            foreach (PointF point in points)
            {
                extent = RectangleF.Union(extent, new RectangleF(point, SizeF.Empty));
            }
            return extent;
        }

        /// <summary>
        /// Whether the point lies within the distance of the drawn line.
        /// </summary>
        internal bool IsNear(PointF point, float distance)
        {
            PointF[] points = GetDrawPoints();
            for (int i = 1; i < points.Length; i++)
            {
                if (GetDistance(point, points[i - 1], points[i]) <= distance)
                {
                    return true;
                }
            }
            return false;
        }

        private PointF[] GetDrawPoints()
        {
            if (Points.Count >= 2)
            {
                return Points.ToArray();
            }
            PointF org = GetCenter(Org.Bounds);
            PointF dst = GetCenter(Dst.Bounds);
            return new PointF[] { GetBorderPoint(Org.Bounds, dst), GetBorderPoint(Dst.Bounds, org) };
        }

        private static PointF GetCenter(RectangleF rect)
        {
            return new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        /// <summary>
        /// Where the line from the box's centre toward the point leaves the box.
        /// </summary>
        private static PointF GetBorderPoint(RectangleF rect, PointF toward)
        {
            PointF center = GetCenter(rect);
            float dx = toward.X - center.X;
            float dy = toward.Y - center.Y;
            float scale = 1f;
            if (Math.Abs(dx) * rect.Height > Math.Abs(dy) * rect.Width)
            {
                scale = Math.Min(scale, rect.Width / 2 / Math.Abs(dx));
            }
            else if (dy != 0)
            {
                scale = Math.Min(scale, rect.Height / 2 / Math.Abs(dy));
            }
            return new PointF(center.X + dx * scale, center.Y + dy * scale);
        }

        private static float GetDistance(PointF point, PointF start, PointF end)
        {
            float dx = end.X - start.X;
            float dy = end.Y - start.Y;
            float length = dx * dx + dy * dy;
            float t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / length));
            float x = start.X + t * dx - point.X;
            float y = start.Y + t * dy - point.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }
    }
}
