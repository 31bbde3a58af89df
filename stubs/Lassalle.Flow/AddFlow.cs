// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: the scrollable, zoomable diagram that draws nodes, links
// and captions, tells which item is under the mouse, selects nodes and records a metafile.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    public class AddFlow : ScrollableControl
    {
        public AddFlow()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Nodes, links and captions in the order they were added.
        /// </summary>
        public List<Item> Items { get; } = new List<Item>();

        public List<Item> SelectedItems { get; } = new List<Item>();

        /// <summary>
        /// The item under the mouse at the last mouse event; null after the mouse leaves.
        /// </summary>
        public Item HitItem { get; private set; }

        /// <summary>
        /// New nodes, links and captions copy the look of these models.
        /// </summary>
        public Node NodeModel { get; } = new Node();

        public Link LinkModel { get; } = new Link();

        public Caption CaptionModel { get; } = new Caption();

        public TaskManager TaskManager { get; } = new TaskManager();

        /// <summary>
        /// Drawing scale; 1 is actual size.
        /// </summary>
        public float Zoom { get; set; } = 1f;

        public float LinkSelectionAreaWidth { get; set; } = 6f;

        public GraphicsUnit PageUnit { get; set; }

        public bool CanShowJumps { get; set; }

        public bool CanChangeDst { get; set; }

        public bool CanChangeOrg { get; set; }

        public bool CanDrawCaption { get; set; }

        public bool CanDrawLink { get; set; }

        public bool CanDrawNode { get; set; }

        public bool CanEditContentItem { get; set; }

        public bool CanMoveItems { get; set; }

        public bool CanMultiSelect { get; set; }

        public bool CanSizeItems { get; set; }

        public bool CanStretchLink { get; set; }

        public bool IsSelectionHandleDisplayed { get; set; }

        public float RemovePointDistance { get; set; }

        public Color PinColor2 { get; set; }

        public event EventHandler SelectionChange;

        public void Clear()
        {
            UnselectAll();
            Items.Clear();
            HitItem = null;
            Invalidate();
        }

        public void AddNode(Node node)
        {
            Add(node);
        }

        public void AddCaption(Caption caption)
        {
            Add(caption);
        }

        /// <summary>
        /// Adds the link and joins it to its two nodes.
        /// </summary>
        public void AddLink(Link link)
        {
            link.Org.Links.Add(link);
            link.Dst.Links.Add(link);
            Add(link);
        }

        public void UnselectAll()
        {
            foreach (Node node in SelectedItems.ToArray())
            {
                node.IsSelected = false;
            }
        }

        /// <summary>
        /// Records every item at actual size into a metafile. The flags are not used.
        /// </summary>
        public Metafile ExportMetafile(bool a, bool b, bool c)
        {
            return ExportMetafile(a, b, c, false);
        }

        public Metafile ExportMetafile(bool a, bool b, bool c, bool d)
        {
            RectangleF bounds = new RectangleF(0, 0, 1, 1);
            if (Items.Count != 0)
            {
                bounds = Items[0].GetExtent();
                foreach (Item item in Items)
                {
                    bounds = RectangleF.Union(bounds, item.GetExtent());
                }
                bounds.Inflate(10, 10);
            }
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics reference = Graphics.FromImage(bitmap))
            {
                IntPtr hdc = reference.GetHdc();
                Metafile metafile = new Metafile(hdc, bounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                reference.ReleaseHdc(hdc);
                using (Graphics g = Graphics.FromImage(metafile))
                {
                    DrawItems(g);
                }
                return metafile;
            }
        }

        internal void OnSelectionChange()
        {
            SelectionChange?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            e.Graphics.ScaleTransform(Zoom, Zoom);
            DrawItems(e.Graphics);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HitItem = HitTest(e.Location);
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A left press selects the node under the mouse, or unselects all when there is none.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitItem = HitTest(e.Location);
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                UnselectAll();
                Node node = HitItem as Node;
                if (node != null)
                {
                    node.IsSelected = true;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            HitItem = HitTest(e.Location);
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            HitItem = HitTest(e.Location);
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            HitItem = HitTest(e.Location);
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            HitItem = null;
            base.OnMouseLeave(e);
        }

        private void Add(Item item)
        {
            item.AddFlow = this;
            Items.Add(item);
            Invalidate();
        }

        /// <summary>
        /// Links first, then nodes, then captions.
        /// </summary>
        private void DrawItems(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Link link in Items.OfType<Link>())
            {
                link.Draw(g);
            }
            foreach (Node node in Items.OfType<Node>())
            {
                node.Draw(g);
            }
            foreach (Caption caption in Items.OfType<Caption>())
            {
                caption.Draw(g);
            }
        }

        /// <summary>
        /// The topmost node under the point, else a link near it, else null.
        /// </summary>
        private Item HitTest(Point location)
        {
            PointF point = new PointF((location.X - AutoScrollPosition.X) / Zoom, (location.Y - AutoScrollPosition.Y) / Zoom);
            Node node = Items.OfType<Node>().LastOrDefault(n => n.Bounds.Contains(point));
            if (node != null)
            {
                return node;
            }
            return Items.OfType<Link>().LastOrDefault(l => l.IsNear(point, LinkSelectionAreaWidth / 2 + l.Thickness));
        }
    }
}
