using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using Lassalle.Flow;

public sealed partial class MainForm
{
    private const int WM_CLIPBOARDUPDATE = 0x031D;
    private const int NodeWidth = 160;
    private const int NodeHeight = 48;

    /// <summary>
    /// Choosing a site shows its top page's map.
    /// </summary>
    private void SiteComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!isInitialized || UpdateJob != null)
        {
            return;
        }

        SiteIndex = siteComboBox.SelectedIndex;
        rootDomain = Config.siteInfoList[SiteIndex].url;
        cachedUrl = rootDomain;
        cachedTitle = GetTitleForUrl(rootDomain);

        SetSearchInvalid(false);
        ClearSearchText();
        history.Clear();
        historyIndex = 0;
        LinkStore.Data.GetSymbols().Clear();

        // The previous site's map and lists are cleared before the new site's data is read.
        EnableMapControls(false);
        LoadLinkInfo(rootDomain);
        ShowSite(rootDomain);

        bool hasData = LinkInfo.linkInfoList.Count != 0;
        EnableMapControls(hasData);
        showButton.Enabled = hasData;
        rebuildButton.Enabled = hasData;

        RefreshTitle();
        UpdateButtons();
    }

    /// <summary>
    /// Draws the page's map and adds it to the history.
    /// </summary>
    private void ShowSite(string url)
    {
        if (!DrawPage(url))
        {
            return;
        }

        // Showing a new page drops the pages that were ahead of the current one.
        if (history.Count != 0)
        {
            history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
        }
        history.Add(url);
        historyIndex = history.Count - 1;

        UpdateNavButtons();
    }

    /// <summary>
    /// Draws the page in the centre and the pages it links to or is linked from around it; false if the page is unknown.
    /// </summary>
    private bool DrawPage(string url)
    {
        LinkInfo page = FindPage(url);

        if (page == null)
        {
            return false;
        }

        isDrawing = true;

        SiteInfo site = Config.siteInfoList[SiteIndex];
        AddFlow flow = flowHost.GetDiagram();
        flow.Clear();

        Node center = AddPageNode(flow, page, 0);
        bool cut = false;

        // Outgoing links first, then incoming ones; each linked page gets one node.
        List<LinkPack> links = page.linkList.Where(l => l.outgoing).Concat(page.linkList.Where(l => !l.outgoing)).ToList();

        foreach (LinkPack link in links)
        {
            LinkInfo other = FindPage(link.url);

            if (other == null || FindNode(flow, other.url) != null)
            {
                continue;
            }

            // The centre node is not counted: the ring holds at most maxNodeCount pages.
            if (flow.Items.OfType<Node>().Count() > site.maxNodeCount)
            {
                cut = true;
                continue;
            }

            AddPageNode(flow, other, 1);
        }

        foreach (LinkPack link in links)
        {
            Node node = FindNode(flow, link.url);

            if (node == null || node == center)
            {
                continue;
            }

            Node org = link.outgoing ? center : node;
            Node dst = link.outgoing ? node : center;

            if (site.suppressDuplicatedLinks && org.Links.Any(l => l.Org == org && l.Dst == dst))
            {
                continue;
            }

            ConnectNodes(flow, org, dst, string.Empty);
        }

        PointF location = new PointF(0f, 0f);
        float radius = 0;
        ArrangeNodes(flow, NodeWidth, NodeHeight, false, null, ref location, ref radius);

        // The scroll area covers every node plus the layout margin.
        float right = 0;
        float bottom = 0;
        foreach (Node node in flow.Items.OfType<Node>())
        {
            right = Math.Max(right, node.Bounds.Right);
            bottom = Math.Max(bottom, node.Bounds.Bottom);
        }
        minimumSize = new SizeF(right + 30, bottom + 30);
        ApplyZoom(ScaleFactors[navigationPanel.Index]);

        FillLinkLists(url);

        string title = GetPageTitle(page.url);
        if (page.option != 0)
        {
            title += " [" + page.option + "]";
        }
        titleBox.Text = title;
        SetSearchText(page.url, false);

        isDrawing = false;

        if (cut && !site.suppressManyNodesError)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            ShowErrorMessage(resources.GetString("TooManyNodesMessage"));
        }

        return true;
    }

    /// <summary>
    /// The page of the loaded link data, or null.
    /// </summary>
    private LinkInfo FindPage(string url)
    {
        foreach (LinkInfo page in LinkInfo.linkInfoList)
        {
            if (UrlEquals(page.url, url))
            {
                return page;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds a node for the page: level 0 is the centre, 1 the ring.
    /// </summary>
    private Node AddPageNode(AddFlow flow, LinkInfo page, int level)
    {
        Node node = new Node(0, 0, NodeWidth, NodeHeight, GetPageTitle(page.url), flow);
        NodeTag tag = new NodeTag();
        tag.Level = level;
        tag.Url = page.url;
        tag.SubLinks = page.linkList.Where(l => l.outgoing).Select(l => l.url).ToList();
        node.Tag = tag;
        SetNodeColor(node, page);
        flow.AddNode(node);
        return node;
    }

    /// <summary>
    /// Category pages and articles get their configured colours.
    /// </summary>
    private void SetNodeColor(Node node, LinkInfo page)
    {
        Color color = Config.articleColor;
        if (page.pageType == PageType.Category || IsCategoryUrl(page.url))
        {
            color = Config.categoryColor;
        }
        node.FillColor = color;
        node.GradientColor = color;
    }

    private Node FindNode(AddFlow flow, string name)
    {
        foreach (Node node in flow.Items.OfType<Node>())
        {
            if (UrlEquals(((NodeTag)node.Tag).Url, name))
            {
                return node;
            }
        }
        return null;
    }

    private void ConnectNodes(AddFlow flow, Node org, Node dst, string text)
    {
        flow.AddLink(new Link(org, dst, text, flow));
    }

    /// <summary>
    /// keepLayout only recolours the nodes in place; otherwise the current page is drawn again.
    /// </summary>
    public bool RedrawMap(bool keepLayout = true)
    {
        // FinishCrawl calls this before it clears UpdateJob; the update has finished by then.
        if (!HasSiteMap() || (UpdateJob != null && !layoutCache.Finished))
        {
            return false;
        }

        if (!keepLayout)
        {
            return DrawPage(GetHeaderText());
        }

        AddFlow flow = flowHost.GetDiagram();
        foreach (Node node in flow.Items.OfType<Node>())
        {
            LinkInfo page = FindPage(((NodeTag)node.Tag).Url);
            if (page != null)
            {
                SetNodeColor(node, page);
            }
        }
        flow.Invalidate();
        return true;
    }

    private void RefreshView()
    {
        RedrawMap(false);
    }

    private void RedrawMenuItem_Click(object sender, EventArgs e)
    {
        RedrawMap(false);
    }

    public bool HasSiteMap()
    {
        return history.Count > 0 && LinkInfo.linkInfoList.Count != 0;
    }

    public void ApplyColors()
    {
        AddFlow flow = flowHost.GetDiagram();
        flow.NodeModel.FillColor = Config.articleColor;
        flow.NodeModel.GradientColor = Config.articleColor;
        flow.Invalidate();
    }

    private string GetHeaderText()
    {
        if (history.Count != 0)
        {
            return history[historyIndex];
        }
        return rootDomain;
    }

    /// <summary>
    /// Shows the map of the URL typed in the box; an unknown URL only beeps.
    /// </summary>
    private void ShowButton_Click(object sender, EventArgs e)
    {
        string url = urlBox.Text.Trim();

        SetSearchInvalid(false);

        if (FindPage(url) == null)
        {
            SystemSounds.Beep.Play();
            return;
        }

        ShowSite(url);
    }

    private void UrlBox_TextChanged(object sender, EventArgs e)
    {
        UpdateNavButtons();
    }

    private void UrlBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            e.SuppressKeyPress = true;
            ShowButton_Click(sender, e);
        }
        else if (e.KeyCode == Keys.Escape)
        {
            SetSearchInvalid(false);
        }
    }

    /// <summary>
    /// Swaps the leading replacement strings of the URL, then shows it.
    /// </summary>
    private void ReplaceButton_Click(object sender, EventArgs e)
    {
        string text = urlBox.Text;

        if (text.StartsWith(layoutCache.ReplaceFrom))
        {
            text = layoutCache.ReplaceTo + text.Substring(layoutCache.ReplaceFrom.Length);
        }
        else if (text.StartsWith(layoutCache.ReplaceTo))
        {
            text = layoutCache.ReplaceFrom + text.Substring(layoutCache.ReplaceTo.Length);
        }

        urlBox.Text = text;
        ShowButton_Click(sender, e);
    }

    /// <summary>
    /// Back.
    /// </summary>
    public void GoBack()
    {
        if (historyIndex < 1)
        {
            return;
        }

        --historyIndex;
        DrawPage(history[historyIndex]);
        UpdateNavButtons();
    }

    /// <summary>
    /// Forward.
    /// </summary>
    public void GoForward()
    {
        if (historyIndex >= history.Count - 1)
        {
            return;
        }

        ++historyIndex;
        DrawPage(history[historyIndex]);
        UpdateNavButtons();
    }

    private void ForwardButton_Click(object sender, EventArgs e)
    {
        GoForward();
    }

    private void BackButton_Click(object sender, EventArgs e)
    {
        GoBack();
    }

    internal void ApplyZoom(decimal factor)
    {
        AddFlow flow = flowHost.GetDiagram();
        zoomFactor = (float)factor;
        flow.Zoom = zoomFactor;
        flow.AutoScrollMinSize = new Size((int)(minimumSize.Width * zoomFactor), (int)(minimumSize.Height * zoomFactor));
        flow.Invalidate();
    }

    private void ZoomOutMenuItem_Click(object sender, EventArgs e)
    {
        navigationPanel.Index = navigationPanel.Index - 1;
    }

    private void ResetZoomMenuItem_Click(object sender, EventArgs e)
    {
        navigationPanel.Index = Array.IndexOf(ScaleFactors, 1.0M);
    }

    private void ZoomInMenuItem_Click(object sender, EventArgs e)
    {
        navigationPanel.Index = navigationPanel.Index + 1;
    }

    /// <summary>
    /// Mouse wheel: Ctrl zooms, Shift scrolls sideways, otherwise it scrolls up or down.
    /// </summary>
    public void ScrollOrZoom(MouseEventArgs e)
    {
        if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
        {
            navigationPanel.Index = navigationPanel.Index + (e.Delta > 0 ? 1 : -1);
            return;
        }

        AddFlow flow = flowHost.GetDiagram();
        Point position = new Point(-flow.AutoScrollPosition.X, -flow.AutoScrollPosition.Y);

        if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
        {
            position.X -= e.Delta;
        }
        else
        {
            position.Y -= e.Delta;
        }

        flow.AutoScrollPosition = position;
    }

    /// <summary>
    /// True while an update or the sample drawing runs; the map then ignores the mouse.
    /// </summary>
    public bool IsMapBusy()
    {
        return UpdateJob != null || flowTask != null;
    }

    /// <summary>
    /// Puts the hovered page's URL in the box and shows its title.
    /// </summary>
    public void ShowHoveredPage(string key, string text, bool flag)
    {
        SetSearchText(key, flag);
        ShowTip(text, this);
    }

    public void ShowLinksOf(string key)
    {
        FillLinkLists(key);
    }

    public void ShowLinksOfShownPage()
    {
        FillLinkLists(GetHeaderText());
    }

    /// <summary>
    /// The node copy items work only with a node selected.
    /// </summary>
    public void UpdateNodeMenu()
    {
        bool selected = flowHost.GetDiagram().SelectedItems.Count > 0;
        copyNodeUrlMenuItem.Enabled = selected;
        copyNodeTitleMenuItem.Enabled = selected;
    }

    public void ShowMapMenu(Node node)
    {
        mapMenu.Show(Cursor.Position);
    }

    /// <summary>
    /// Double-click on a ring node shows that page's map.
    /// </summary>
    public void OpenHitNode()
    {
        Item item = flowHost.GetDiagram().HitItem;

        if (item != null && item.GetType() == typeof(Node) && ((NodeTag)item.Tag).Level != 0)
        {
            ShowSite(((NodeTag)item.Tag).Url);
        }
    }

    /// <summary>
    /// Ctrl+click copies an HTML link to the page.
    /// </summary>
    public void CopyHitNodeLink()
    {
        Item item = flowHost.GetDiagram().HitItem;

        if (item != null && item.GetType() == typeof(Node))
        {
            Clipboard.SetText(string.Format("<a href=\"{0}\">{1}</a>", ((NodeTag)item.Tag).Url, item.Text));
        }
    }

    private void CopyNodeUrlMenuItem_Click(object sender, EventArgs e)
    {
        CopySelectedNode(true);
    }

    private void CopyNodeTitleMenuItem_Click(object sender, EventArgs e)
    {
        CopySelectedNode(false);
    }

    /// <summary>
    /// Copies the selected node's URL or title.
    /// </summary>
    private void CopySelectedNode(bool url)
    {
        Node node = flowHost.GetDiagram().SelectedItems.OfType<Node>().FirstOrDefault();

        if (node == null)
        {
            return;
        }

        try
        {
            Clipboard.SetText(url ? ((NodeTag)node.Tag).Url : node.Text);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, $"{ResourceStrings.LoadText061()}\n{ex.Message}", AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Clipboard monitoring: copied text goes to the URL box and a listed page is shown. Never sent under Mono.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);

        if (m.Msg == WM_CLIPBOARDUPDATE && Config.monitorClipboard && isInitialized && UpdateJob == null && Clipboard.ContainsText())
        {
            pasteButton.PerformClick();
            if (ContainsUrl(urlBox.Text))
            {
                ShowButton_Click(this, EventArgs.Empty);
            }
        }
    }
}
