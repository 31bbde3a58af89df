/*
 * Tests for the link-map view. Each test starts the program through AppDriver on a sample site
 * written by WriteSampleSite, reaches private handlers and fields by name, and checks the AddFlow
 * diagram inside the form's flowHost panel. The helpers read each node's NodeTag for its URL and
 * level. MouseAt turns a node's diagram bounds into the client point the diagram's mouse handlers
 * expect. Run always closes the form, even when an assertion fails, so one test's window never
 * outlives it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lassalle.Flow;
using Xunit;

/// <summary>
/// Showing a page's link map: choosing the site, double-click, back/forward, zoom, hover and a typed URL.
/// </summary>
public class MapTests
{
    public const string Root = "http://127.0.0.1:8000/";
    public const string PageA = Root + "a/";
    public const string PageB = Root + "b/";
    public const string PageC = Root + "c/";
    public const string PageD = Root + "d/";
    public const string Category = Root + "category/news/";

    /// <summary>
    /// One configured site with six crawled pages linking each other (one a category page, the top
    /// page linking PageA twice), written through the program's own save methods: the settings,
    /// the site's page list, the link table and the site's link-info file. For AppDriver.Start's prepare.
    /// </summary>
    public static void WriteSampleSite(MainForm f)
    {
        f.Config.siteInfoList.Add(new MainForm.SiteInfo { url = Root, name = "Sample site" });
        AppDriver.Call(f, "SaveConfig");

        MainForm.UrlTable table = new MainForm.UrlTable(Root);
        // Each row holds the page URL, then its title, then the pages it links to in order;
        // repeats are kept, so the top page yields two outgoing PageA links.
        string[][] pages =
        {
            new[] { Root, "Home", PageA, PageA, PageB, PageC, Category },
            new[] { PageA, "Page A", PageB, Root },
            new[] { PageB, "Page B", PageC, PageA },
            new[] { PageC, "Page C", Root, Category },
            new[] { Category, "News", PageA, PageB, PageC, PageD },
            new[] { PageD, "Page D", Category },
        };
        List<LinkInfo> infos = new List<LinkInfo>();
        foreach (string[] page in pages)
        {
            table.urlList.Add(new MainForm.UrlPack { url = page[0], title = page[1], date = DateTime.Now });
            LinkInfo info = new LinkInfo { url = page[0], title = page[1] };
            // Only the category URL is typed Category; every other page is an Article, which is
            // what the colour test relies on.
            info.pageType = page[0] == Category ? MainForm.PageType.Category : MainForm.PageType.Article;
            foreach (string target in page.Skip(2))
            {
                info.linkList.Add(new MainForm.LinkPack { url = target, href = target, outgoing = true });
            }
            infos.Add(info);
        }
        // Each page also lists, once, the pages linking to it (as an update records them).
        foreach (LinkInfo source in infos)
        {
            // Distinct keeps one incoming entry per source even where the source links the target
            // twice. ToList takes a snapshot before the targets' link lists are changed. First
            // throws if a target is not among the pages, so every target must also be a listed
            // page.
            foreach (string target in source.linkList.Where(l => l.outgoing).Select(l => l.url).Distinct().ToList())
            {
                infos.First(i => i.url == target).linkList.Add(new MainForm.LinkPack { url = source.url, outgoing = false });
            }
        }

        // The site table is replaced, not appended to, so the saved page list holds only this
        // site.
        f.Sites = new MainForm.SiteTable();
        f.Sites.siteList.Add(table);
        f.SaveSites(f.SiteTablePath);
        f.Links = new MainForm.LinkTable();
        // LoadLinkInfo for Root comes before AddRange, so f.LinkInfo refers to this site's link
        // info when the pages are added and then saved.
        f.LoadLinkInfo(Root);
        f.LinkInfo.linkInfoList.AddRange(infos);
        f.SaveLinkInfo(Root);
    }

    private static AddFlow Diagram(MainForm f)
    {
        return AppDriver.Get<FlowDesignerPanel>(f, "flowHost").GetDiagram();
    }

    private static Node[] Nodes(MainForm f)
    {
        return Diagram(f).Items.OfType<Node>().ToArray();
    }

    /// <summary>
    /// Assumes every node's Tag is a NodeTag; a node with another Tag makes the cast throw.
    /// </summary>
    private static string Name(Node node)
    {
        return ((MainForm.NodeTag)node.Tag).Url;
    }

    private static string CenterUrl(MainForm f)
    {
        // Single throws unless exactly one node has level 0, so every caller also checks that the
        // map has one centre.
        return Name(Nodes(f).Single(n => ((MainForm.NodeTag)n.Tag).Level == 0));
    }

    private static Node NodeOf(MainForm f, string url)
    {
        return Nodes(f).Single(n => Name(n) == url);
    }

    private static MouseEventArgs MouseAt(MainForm f, Node node, int clicks)
    {
        AddFlow flow = Diagram(f);
        RectangleF b = node.Bounds;
        // Centre of the node's bounds, scaled by zoom and shifted by AutoScrollPosition, which is
        // zero or negative. For example, with X 100, Width 160, zoom 1.1 and scroll X -50, the
        // point is (int)(180 * 1.1) - 50 = 148.
        return new MouseEventArgs(MouseButtons.Left, clicks,
            (int)((b.X + b.Width / 2) * flow.Zoom) + flow.AutoScrollPosition.X,
            (int)((b.Y + b.Height / 2) * flow.Zoom) + flow.AutoScrollPosition.Y, 0);
    }

    private static Button Button(MainForm f, string field)
    {
        return AppDriver.Get<Button>(f, field);
    }

    private static void Run(Action<MainForm> test)
    {
        MainForm f = AppDriver.Start(WriteSampleSite);
        try
        {
            test(f);
        }
        finally
        {
            AppDriver.Close(f);
        }
    }

    [Fact]
    public void ChoosingSite_DrawsRootMapWithNodePerLinkedPage()
    {
        Run(f =>
        {
            // Moves away from the root first, so the root map below must come from the site
            // selection and not from the start-up view.
            AppDriver.Call(f, "ShowSite", PageD);

            AppDriver.Call(f, "SiteComboBox_SelectedIndexChanged", null, EventArgs.Empty);

            Assert.Equal(Root, CenterUrl(f));
            // PageD is absent because only Category and PageD itself link to it, not the root.
            // Order is ignored on both sides.
            Assert.Equal(new[] { Root, PageA, PageB, PageC, Category }.OrderBy(u => u), Nodes(f).Select(Name).OrderBy(u => u));
            // Choosing the site restarts the history with one entry, so back has nothing to go to.
            Assert.Equal(1, AppDriver.Get<List<string>>(f, "history").Count);
            Assert.False(Button(f, "backButton").Enabled);
        });
    }

    [Fact]
    public void DoubleClickOnNode_DrawsThatPagesMap()
    {
        Run(f =>
        {
            AppDriver.Call(Diagram(f), "OnMouseDoubleClick", MouseAt(f, NodeOf(f, Category), 2));

            Assert.Equal(Category, CenterUrl(f));
            // Category links to PageA–PageD and is linked from Root, PageC and PageD, giving
            // itself plus five other pages.
            Assert.Equal(6, Nodes(f).Length);
            Assert.True(Button(f, "backButton").Enabled);
        });
    }

    [Fact]
    public void BackAndForward_FollowHistory_ButtonsEnableAsAllowed()
    {
        Run(f =>
        {
            // History becomes Root, Category, PageD. Two backs reach the first entry, where back
            // turns off and forward turns on.
            AppDriver.Call(f, "ShowSite", Category);
            AppDriver.Call(f, "ShowSite", PageD);
            Assert.False(Button(f, "forwardButton").Enabled);

            AppDriver.Call(f, "BackButton_Click", null, EventArgs.Empty);
            AppDriver.Call(f, "BackButton_Click", null, EventArgs.Empty);
            Assert.Equal(Root, CenterUrl(f));
            Assert.False(Button(f, "backButton").Enabled);
            Assert.True(Button(f, "forwardButton").Enabled);

            AppDriver.Call(f, "ForwardButton_Click", null, EventArgs.Empty);
            Assert.Equal(Category, CenterUrl(f));
            Assert.True(Button(f, "backButton").Enabled);

            // A new page drops the pages ahead of the current one.
            AppDriver.Call(f, "ShowSite", PageA);
            Assert.Equal(new[] { Root, Category, PageA }, AppDriver.Get<List<string>>(f, "history"));
            Assert.False(Button(f, "forwardButton").Enabled);
        });
    }

    [Fact]
    public void ZoomMenuItems_RescaleTheMap()
    {
        Run(f =>
        {
            AddFlow flow = Diagram(f);
            Size full = flow.AutoScrollMinSize;

            AppDriver.Call(f, "ZoomInMenuItem_Click", null, EventArgs.Empty);
            // The menu items step by 0.1: 1.0 to 1.1, then two steps down to 0.9.
            Assert.Equal(1.1f, flow.Zoom);
            // A one-pixel tolerance allows for rounding of the scaled scroll size.
            Assert.InRange(flow.AutoScrollMinSize.Width, (int)(full.Width * 1.1f) - 1, (int)(full.Width * 1.1f) + 1);

            AppDriver.Call(f, "ZoomOutMenuItem_Click", null, EventArgs.Empty);
            AppDriver.Call(f, "ZoomOutMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(0.9f, flow.Zoom);

            AppDriver.Call(f, "ResetZoomMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(1f, flow.Zoom);
            // Reset must restore the exact unscaled scroll size, not just the zoom factor.
            Assert.Equal(full, flow.AutoScrollMinSize);
        });
    }

    [Fact]
    public void HoverOnNode_HighlightsItAndShowsItsUrl()
    {
        Run(f =>
        {
            Color highlight = f.Config.highLightColor;
            // Fixing the form and cursor positions makes the tooltip position below predictable.
            f.Location = new Point(300, 200);
            Cursor.Position = new Point(500, 400);

            AppDriver.Call(Diagram(f), "OnMouseMove", MouseAt(f, NodeOf(f, PageB), 0));

            Assert.Equal(highlight, NodeOf(f, PageB).DrawColor);
            // Root, the centre, is highlighted along with the hovered PageB, while PageC keeps its
            // usual colour.
            Assert.Equal(highlight, NodeOf(f, Root).DrawColor);
            Assert.NotEqual(highlight, NodeOf(f, PageC).DrawColor);
            Assert.Equal(PageB, AppDriver.Get<TextBox>(f, "urlBox").Text);
            // The page's title is shown just above the cursor (Mono's tooltip window).
            Control tip = AppDriver.Get<Control>(AppDriver.Get<ToolTip>(f, "balloonToolTip"), "tooltip_window");
            // 20 pixels above the cursor point set earlier.
            Assert.Equal(new Point(500, 380), tip.Location);
        });
    }

    [Fact]
    public void TypedUrlAndEnter_DrawsItsMap_UnknownChangesNothing()
    {
        Run(f =>
        {
            TextBox box = AppDriver.Get<TextBox>(f, "urlBox");

            box.Text = PageB;
            AppDriver.Call(f, "UrlBox_KeyDown", box, new KeyEventArgs(Keys.Enter));
            Assert.Equal(PageB, CenterUrl(f));

            box.Text = Root + "missing/";
            AppDriver.Call(f, "UrlBox_KeyDown", box, new KeyEventArgs(Keys.Enter));
            Assert.Equal(PageB, CenterUrl(f));
            // Only Root and PageB are in the history, so the unknown URL added no entry.
            Assert.Equal(2, AppDriver.Get<List<string>>(f, "history").Count);
        });
    }

    [Fact]
    public void TooManyLinkedPages_AreCutAtMaxNodeCount_WithMessageUnlessSuppressed()
    {
        Run(f =>
        {
            string shown = null;
            // Returning true handles the dialog, and the message text is captured for the check
            // below.
            AppDriver.OnDialog(form =>
            {
                shown = ((AboutForm)form).MessageText;
                form.DialogResult = DialogResult.OK;
                return true;
            });
            f.Config.siteInfoList[0].maxNodeCount = 2;

            AppDriver.Call(f, "RefreshView");
            // Waits until the message has appeared, because it is shown later rather than during
            // RefreshView.
            AppDriver.Pump(() => shown != null);

            // A limit of two linked pages leaves the centre plus two nodes.
            Assert.Equal(3, Nodes(f).Length);
            Assert.Equal(new ComponentResourceManager(typeof(MainForm)).GetString("TooManyNodesMessage"), shown);

            shown = null;
            f.Config.siteInfoList[0].suppressManyNodesError = true;
            AppDriver.Call(f, "RefreshView");
            // With no condition to wait on, a fixed pump gives any message time to appear before
            // the null check.
            AppDriver.PumpFor(300);
            Assert.Null(shown);
        });
    }

    [Fact]
    public void CategoryPage_GetsCategoryColour_ColourChangeRecoloursInPlace()
    {
        Run(f =>
        {
            // The config colours are cast to Color before comparing, so they are stored in some
            // other type.
            Assert.Equal((Color)f.Config.categoryColor, NodeOf(f, Category).FillColor);
            Assert.Equal((Color)f.Config.articleColor, NodeOf(f, PageA).FillColor);
            PointF place = NodeOf(f, PageA).Location;

            f.Config.articleColor = Color.Yellow;
            f.ApplyColors();
            // RedrawMap reports true when it actually drew. Recolouring must keep each node where
            // it was.
            Assert.True(f.RedrawMap());

            Assert.Equal(Color.Yellow, NodeOf(f, PageA).FillColor);
            Assert.Equal(place, NodeOf(f, PageA).Location);
        });
    }

    /// <summary>
    /// While an update runs the map is left alone; once FinishCrawl has marked it finished (before
    /// it clears UpdateJob) the map is drawn again.
    /// </summary>
    [Fact]
    public void RedrawMap_HeldBackWhileUpdateRuns_DrawsOnceFinished()
    {
        Run(f =>
        {
            f.UpdateJob = new BackgroundJob(() => { }, () => { }, () => { });
            try
            {
                // A non-null UpdateJob is enough to hold drawing back. The job's three actions do
                // nothing.
                Assert.False(f.RedrawMap(false));
                AppDriver.Get<MainForm.CrawlState>(f, "layoutCache").Finished = true;
                Assert.True(f.RedrawMap(false));
            }
            finally
            {
                f.UpdateJob = null;
            }
        });
    }

    /// <summary>
    /// A ring added at a source node is centred on that node, and the centre is what comes back.
    /// </summary>
    [Fact]
    public void ArrangeNodes_AtSource_ReturnsRingCentre()
    {
        Run(f =>
        {
            ((MainForm.NodeTag)NodeOf(f, Category).Tag).Level = 2;
            PointF centre = new PointF(0, 400);
            float radius = 0;

            // The node size is 160 by 48. The starting centre and radius are overwritten through
            // ref.
            f.ArrangeNodes(Diagram(f), 160, 48, true, PageA, ref centre, ref radius);

            RectangleF source = NodeOf(f, PageA).Bounds;
            RectangleF added = NodeOf(f, Category).Bounds;
            // The returned centre is the source node's midpoint, half of 160 and half of 48 from
            // its corner.
            Assert.Equal(new PointF(source.X + 80, source.Y + 24), centre);
            double distance = Math.Sqrt(Math.Pow(added.X + 80 - centre.X, 2) + Math.Pow(added.Y + 24 - centre.Y, 2));
            Assert.InRange(distance, radius - 1, radius + 1);
        });
    }

    /// <summary>Setting the horizontal scroll keeps the vertical scroll where it is.</summary>
    [Fact]
    public void SetHorizontalScroll_KeepsVerticalScroll()
    {
        Run(f =>
        {
            AddFlow flow = Diagram(f);
            // Large minimum sizes make both axes scrollable. AutoScrollPosition is set positive
            // but reads back negative.
            flow.AutoScrollMinSize = new Size(5000, 5000);
            flow.AutoScrollPosition = new Point(0, 300);

            AppDriver.Get<FlowDesignerPanel>(f, "flowHost").SetHorizontalScroll(100);

            Assert.Equal(new Point(-100, -300), flow.AutoScrollPosition);
        });
    }

    [Fact]
    public void RepeatedLinks_DrawOneArrowPerDirection_WhenDuplicatesSuppressed()
    {
        Run(f =>
        {
            // Counts Root→PageA arrows among Root's links, looking the nodes up again on each
            // call, because RefreshView redraws the map.
            Func<int> rootToA = () => NodeOf(f, Root).Links.Count(l => l.Org == NodeOf(f, Root) && l.Dst == NodeOf(f, PageA));
            // Two arrows, one for each time the top page lists PageA.
            Assert.Equal(2, rootToA());

            f.Config.siteInfoList[0].suppressDuplicatedLinks = true;
            AppDriver.Call(f, "RefreshView");

            Assert.Equal(1, rootToA());
            // The single PageA→Root arrow stays as it is.
            Assert.Single(NodeOf(f, PageA).Links.Where(l => l.Dst == NodeOf(f, Root)));
        });
    }

    [Fact]
    public void CopiedPageUrl_IsShown_OnlyWhileClipboardIsMonitored()
    {
        Run(f =>
        {
            Clipboard.SetText(PageC);
            // Message number sent to the form's WndProc after PageC has been put on the clipboard.
            Message update = Message.Create(f.Handle, 0x031D, IntPtr.Zero, IntPtr.Zero);

            AppDriver.Call(f, "WndProc", update);
            // With monitoring off, the message leaves the root map in place.
            Assert.Equal(Root, CenterUrl(f));

            f.Config.monitorClipboard = true;
            AppDriver.Call(f, "WndProc", update);
            Assert.Equal(PageC, CenterUrl(f));
        });
    }
}
