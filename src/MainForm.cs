/*
 * Lays out a flow diagram's nodes in rings around a centre point and sets up the main form's
 * culture, file paths and folders. ArrangeNodes runs two passes over every Node of one Level. The
 * first pass only measures how far the rings reach above and to the left. The second pass places
 * each node, shifted by that measurement so no position goes negative. Before the second pass,
 * BuildNodeTree uses WalkChildren, FindEntry and CopyGroup to find the longest chain of sub-links
 * within a time limit. It gives nodes on that chain consecutive SortIndex values and re-sorts the
 * node array. The nodeEntries and nodeGroups lists and each NodeTag's Level, IsLocked and
 * SortIndex are state shared by these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Lassalle.Flow;

public sealed partial class MainForm : BaseForm
{
    private BackgroundJob flowTask;
    private bool sitesLoaded;
    private BackgroundJob loadTask;
    private BackgroundJob pollTask;
    private bool isDirty;
    private bool isLoaded;
    public LinkTable Links;
    public LinkInfoPack LinkInfo;
    public BackgroundJob UpdateJob;
    public Monitoring.ClipboardMonitor ClipboardMonitor;
    private int historyIndex;
    public bool IsVisible;
    private Monitoring currentState;
    private bool testModeAsked;
    public int MaxItems;
    private bool crawlStarted;
    private string cachedTitle;
    private string cachedUrl;
    private List<PendingTask> pendingTasks;
    private bool isSaving;
    private bool isPaused;
    private bool isReady;
    private string lastError;
    private float zoomFactor;
    public BackgroundJob Selection;
    private bool isModified;
    private List<PendingEvent> pendingEvents;
    public UuidInfo Identity;
    public AppSettings Config = new AppSettings();
    public SiteTable Sites;
    public string CacheDirectory;
    public string ConfigPath;
    public string SiteTablePath;
    public string LinkTablePath;
    public string LinkInfoPathPrefix;
    public Queue eventQueue;
    private string errorMessage;
    private bool isInitialized;
    public MainForm Instance;
    private bool isDrawing;
    private string rootDomain;
    public int SiteIndex;
    public int LatestVersion;
    public bool SiteTableMissing;
    public int TotalCount;
    public int Threshold;
    public string SuccessToken;

    private IContainer components;
    private DataGridViewTextBoxColumn colName;
    private DataGridViewTextBoxColumn colSize;
    private DataGridViewTextBoxColumn colDate;
    private DataGridViewTextBoxColumn colType;
    private DataGridViewTextBoxColumn colPath;
    private DataGridViewTextBoxColumn colHash;
    private DataGridViewTextBoxColumn colStatus;
    private DataGridViewTextBoxColumn colNote;
    private TabControl mainTabs;
    private TabPage logTab;
    private TextBox logBox;
    private MenuStrip mainMenu;
    private ToolStripComboBox siteComboBox;
    private ToolStripMenuItem fileMenu;
    private ToolStripMenuItem otherMenu;
    private ToolStripMenuItem toolMenu;
    private GroupBox optionsGroup;
    private ToolStripMenuItem copyUrlMenuItem;
    private ToolStripMenuItem copyTitleAndUrlMenuItem;
    private ToolTip balloonToolTip;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem moreHelpMenuItem;
    private ToolStripMenuItem logInfoMenuItem;
    private ToolStripMenuItem configFileMenuItem;
    private TabPage mapTab;
    private ProgressBar loadProgress;
    private Label statusLabel;
    private Button showButton;
    private Button pasteButton;
    private Button replaceButton;
    private TextBox urlBox;
    private Label elapsedLabel;
    private Panel optionsPanel;
    private FlowDesignerPanel flowHost;
    private Button backButton;
    private Button forwardButton;
    private System.Windows.Forms.Timer hideTimer;
    private NavigationPanel navigationPanel;
    private ContextMenuStrip mapMenu;
    private ToolStripMenuItem redrawMenuItem;
    private ToolStripMenuItem zoomOutMenuItem;
    private ToolStripMenuItem resetZoomMenuItem;
    private Button rebuildButton;
    private Button updateButton;
    private ToolStripMenuItem zoomInMenuItem;
    private ToolStripMenuItem monitorClipboardMenuItem;
    private NotifyIcon trayIcon;
    private SplitContainer mainSplit;
    private DataGridView itemGrid;
    private DataGridViewTextBoxColumn colSource;
    private DataGridViewTextBoxColumn colTarget;
    private DataGridViewTextBoxColumn colOtherUrl;
    private DataGridViewTextBoxColumn colOptions;
    private Button settingsButton;
    private Button exitButton;
    private SplitContainer detailSplit;
    private DataGridView detailGrid;
    private ToolStripMenuItem copyAllMenuItem;
    private ToolStripMenuItem newWorkbookMenuItem;
    private ToolStripMenuItem addSheetMenuItem;
    private ToolStripMenuItem exportImageMenuItem;
    private ToolStripSeparator menuSeparator;
    private DataGridViewImageColumn colIcon;
    private DataGridViewTextBoxColumn colLabel;
    private ToolStripMenuItem saveImageMenuItem;
    private ToolStripMenuItem copyImageMenuItem;
    private ContextMenuStrip detailMenu;
    private ToolStripMenuItem copyLinkUrlMenuItem;
    private ToolStripMenuItem copyLinkTitlesMenuItem;
    private ToolStripMenuItem copyNodeUrlMenuItem;
    private ToolStripMenuItem copyNodeTitleMenuItem;
    private SplitContainer rootSplit;
    private TextBox titleBox;
    private Button cancelUpdateButton;
    private ToolStripMenuItem adminMenuItem;
    private Button printButton;

    /// <summary>
    /// Win32 call that registers the window to receive clipboard-update messages; the matching
    /// Remove call below unregisters it.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "AddClipboardFormatListener", SetLastError = true)]
    private static extern void AddClipboardFormatListener(IntPtr hwnd);

    [DllImport("user32.dll", EntryPoint = "RemoveClipboardFormatListener", SetLastError = true)]
    private static extern void RemoveClipboardFormatListener(IntPtr hwnd);

    /// <summary>
    /// Scratch lists filled by BuildNodeTree and WalkChildren: nodeGroups holds every finished
    /// chain of names, and nodeEntries holds the candidate nodes of the level being arranged.
    /// </summary>
    private List<NodeGroup> nodeGroups = new List<NodeGroup>();
    private List<NodeEntry> nodeEntries = new List<NodeEntry>();
    public string[] DefaultUrls = { StringTable.Get(435778631) };
    private MetafilePrinter printer = new MetafilePrinter();
    private SizeF minimumSize = SizeF.Empty;
    private CrawlState layoutCache = new CrawlState();
    private List<string> history = new List<string>();
    private string lastSearch = string.Empty;
    public string DisplayName = string.Empty;
    public string AuthToken = string.Empty;
    public string ClientId = string.Empty;
    private string lastPath = string.Empty;
    private PointF origin = new PointF(0f, 0f);
    public string Locale = string.Empty;
    private NodeIndex nodeIndex = new NodeIndex();
    private List<string> history2 = new List<string>();
    public string DefaultTheme = ResourceStrings.LoadText155();
    public bool IsAutoRefresh = true;
    private List<TaskItem> tasks = new List<TaskItem>();

    public MainForm()
    {
        // Any failure during setup is logged through LogException and not rethrown, so the form
        // can still open with only part of this setup done.
        try
        {
            Instance = this;
            // Culture and UI culture are switched before InitializeComponent and ApplyLanguage so
            // both run under the forced culture.
            if (AppDefaults.ForceCulture)
            {
                CultureInfo culture = CultureInfo.GetCultureInfo(StringTable.Get(435778639));
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            AppDefaults.DefaultSuffix = ResourceStrings.LoadText010();
            InitializeComponent();
            ApplyLanguage(this, StringTable.Get(435778646));
            InitializeView();
            // The cache path is built in two steps from the startup folder plus three more pieces.
            CacheDirectory = Application.StartupPath + StringTable.Get(435778663);
            CacheDirectory = CacheDirectory + ResourceStrings.LoadText087() + StringTable.Get(435776012);
            ConfigPath = Application.StartupPath + StringTable.Get(435778681);
            SiteTablePath = Application.StartupPath + StringTable.Get(435778962);
            LinkTablePath = Application.StartupPath + StringTable.Get(435778984);
            LinkInfoPathPrefix = Application.StartupPath + StringTable.Get(435779014);
            // GetDirectoryName takes the parent folder of each file path; CreateDirectory does
            // nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(CacheDirectory));
            Directory.CreateDirectory(Path.GetDirectoryName(SiteTablePath));
            // Synchronized wraps the queue so its Enqueue and Dequeue calls are thread-safe.
            eventQueue = Queue.Synchronized(new Queue());
            // Without debug features, the log tab and admin menu are taken out of the UI.
            if (!AppDefaults.EnableDebugFeatures)
            {
                mainTabs.TabPages.Remove(logTab);
                adminMenuItem.Visible = false;
            }
        }
        catch (Exception ex)
        {
            LogException(ResourceStrings.LoadText049(), ex);
        }
    }

    /// <summary>
    /// Per-ring spacing multipliers read by GetRingScale for rings 2 to 6.
    /// </summary>
    private static double[] ZoomSteps = { 1.1, 1.2, 1.4, 1.6, 1.9 };

    private static decimal[] ScaleFactors = new decimal[] {
        0.1M,
        0.2M,
        0.3M,
        0.4M,
        0.5M,
        0.6M,
        0.7M,
        0.8M,
        0.9M,
        1.0M,
        1.1M,
        1.2M,
        1.3M,
        1.5M,
        2.0M
        };

    public static ConfigStore Items = new ConfigStore();
    public static CacheStore LinkStore = new CacheStore();

    /// <summary>
    /// Places nodes of one Level on rings; location returns the ring centre (or the source node's
    /// centre when addAtSource) and radius returns the outermost ring's radius.
    /// </summary>
    public void ArrangeNodes(AddFlow flow, int nodeWidth, int nodeHeight,
    bool addAtSource, string sourceName, ref PointF location, ref float radius)
    {
        Node[] selectNodes;
        // Snapshot of the nodes; BuildNodeTree re-sorts this array in place, so the second pass
        // places nodes in chain order.
        selectNodes = flow.Items.OfType<Node>().ToArray();

        float minX;      //最小x
        float minY;      //最小y
        float marginX;
        float marginY;
        float diagonal;
        int centerOffsetX = 0;
        int centerOffsetY = 0;

        float ringRadius = 0;
        int level = 1;
        Node sourceNode = null;
        float maxX = 0;

        int gap = 20; //一级和二级间距

        bool offsetApplied = false;
        PointF start = new PointF(0f, 0f);

        // minX and minY track the lowest left and top corner any node reaches relative to the ring
        // centre; they start at minus half a node so the centre node counts.
        minX = -(nodeWidth / 2);
        minY = -(nodeHeight / 2);
        marginX = 30;
        marginY = 30;

        // Half the node's diagonal sets the slot size; a 100 by 60 node gives sqrt(13600) / 2 ≈
        // 58.3.
        diagonal = (float)Math.Sqrt((double)nodeWidth * nodeWidth + (double)nodeHeight * nodeHeight) / 2;

        // When adding at a source, the new ring goes right of every level 0 or 1 node other than
        // the source. With maxX 300, width 100 and gap 20, its centre X is 300 + 100 + 20 + 50 =
        // 470.
        if (addAtSource)
        {
            sourceNode = FindNode(flow, sourceName);
            foreach (Node node in selectNodes)
            {
                if (((NodeTag)node.Tag).Level <= 1 && !sourceNode.Equals(node))
                {
                    if (maxX < node.Location.X)
                    {
                        maxX = node.Location.X;
                    }
                }
            }

            //要求那个点的X在最右边
            start = new PointF(maxX + nodeWidth + gap + nodeWidth / 2, location.Y);
            // Only level-2 nodes are arranged in this mode, and extents are measured from zero
            // instead of from half a node.
            level = 2;
            minX = minY = 0;
        }
        // Pass 0 only measures extents; pass 1 writes node locations using the extents found in
        // pass 0.
        for (int i = 0; i < 2; i++)
        {
            // Subtracting the margins makes the later shift by -minX and -minY leave a 30-pixel
            // border at the left and top.
            if (i == 1)
            {
                if (!addAtSource)
                {
                    minX -= marginX;
                    minY -= marginY;
                }

                BuildNodeTree(selectNodes, level);
            }
            // Counts the nodes still to place at this level; the ring loop below decreases this
            // count.
            int remaining = 0;
            foreach (Node node in selectNodes)
            {
                if (((NodeTag)node.Tag).Level == level)
                {
                    remaining = remaining + 1;
                }
            }

            // Nothing to arrange: only the centre node, or the source node, is positioned.
            if (remaining == 0 && i == 1)
            {
                if (!addAtSource)
                {
                    foreach (Node node in selectNodes)
                    {
                        if (((NodeTag)node.Tag).Level == 0)
                        {
                            node.Location = ClampToOrigin(new PointF(marginX, marginY));
                            break;
                        }
                    }
                }
                else
                {
                    if (sourceNode == null)
                    {
                        throw new System.Exception("Added at source link object is null!");
                    }
                    sourceNode.Location = ClampToOrigin(new PointF(start.X - nodeWidth / 2f + gap, start.Y - nodeHeight / 2f));
                }
            }

            // Capacity is how many slots a ring offers before overflow moves on to the next ring.
            int capacity = 0; //同一圈的个数
            int ring = 0;
            bool fewNodes = false;
            float spacing = 2.6f;
            double startAngle = 0;

            while (remaining > 0)
            {
                int count;
                if (ring == 0)
                {
                    // The inner ring's size comes from configuration, not from geometry.
                    capacity = AppDefaults.InnerRingNodeCount;
                }
                else
                {
                    // Outer-ring capacity is its circumference divided by the slot size. With
                    // inner count 8 and diagonal 58.3, ringRadius = 151.6 * 8 / 2π ≈ 193, ring 1
                    // reaches 193 + 151.6 ≈ 344.6, and 2π * 344.6 / 151.6 ≈ 14.3, so 14 slots.
                    float outerRadius = ringRadius + ring * (spacing * diagonal);
                    capacity = (int)Math.Truncate((2 * Math.PI * outerRadius) / (spacing * diagonal * GetRingScale(ring)));
                }

                // Fewer nodes than FewNodesThreshold all go on one ring, and that ring's radius is
                // sized for FewNodesThreshold nodes so a few nodes are not packed close to the centre.
                if (remaining < AppDefaults.FewNodesThreshold)
                {
                    count = remaining;
                    fewNodes = true;
                }
                else if (remaining > capacity)
                {
                    count = capacity;
                }
                else
                {
                    count = remaining;
                }

                // Whatever does not fit on this ring stays in remaining and is placed on the next
                // ring.
                remaining = remaining - count;

                if (ring == 0)
                {
                    if (fewNodes)
                    {
                        // Radius chosen so count slots of spacing * diagonal fill the
                        // circumference; with fewNodes the radius is sized for FewNodesThreshold
                        // slots.
                        ringRadius = (float)(spacing * diagonal * AppDefaults.FewNodesThreshold / (2 * Math.PI));
                    }
                    else
                    {
                        ringRadius = (float)(spacing * diagonal * count / (2 * Math.PI));
                    }

                    // These centre offsets are applied to the level-0 node after both passes, and
                    // only when not adding at a source.
                    if (count == 2)
                    {
                        centerOffsetY = nodeHeight;
                    }
                    else if (count == 3)
                    {
                        centerOffsetY = -(int)(nodeHeight * 0.3);
                    }
                    else if (count == 4)
                    {
                        centerOffsetY = (int)(nodeHeight * 0.3);
                    }
                    else if (count == 5)
                    {
                        centerOffsetY = -(int)(nodeHeight * 0.2);
                    }
                    else if (count >= 6)
                    {
                        centerOffsetX = (int)(nodeHeight * 0.2);
                        centerOffsetY = (int)(nodeHeight * 0.2);
                    }
                    if (count >= 3)
                    {
                        // Start angles are in degrees and rotate each ring so its nodes do not
                        // line up with the ring inside it.
                        startAngle = 19;
                    }
                }
                else
                {
                    // Each outer ring sits one slot further out than the previous ring.
                    ringRadius = ringRadius + spacing * diagonal;

                    if (ring == 1) //添加第一圈时
                    {
                        startAngle = 29;
                    }
                    else if (ring == 2)
                    {
                        startAngle = 37;
                    }
                    else
                    {
                        int divisor;
                        divisor = 3 + ring;
                        // For ring 3 and beyond the rotation shrinks; capacity 30 on ring 3 gives
                        // 360 / 30 / 6 = 2 degrees.
                        startAngle = 360d / capacity / divisor;
                    }
                }
                double step = 360d / count;

                int placed = 0;

                // Applied once in pass 1. If the ring would rise above the top margin, minY is
                // moved so the topmost node lands exactly at marginY: start.Y + minY - (minY +
                // start.Y - marginY) = marginY. Otherwise there is no vertical shift.
                if (addAtSource && i == 1 && !offsetApplied)
                {
                    offsetApplied = true;

                    if (-minY + marginY > start.Y)
                    {
                        minY = -(-minY - start.Y + marginY);
                    }
                    else
                    {
                        minY = 0;
                    }
                }

                // IsLocked stops a node already placed on an inner ring from taking another slot
                // on a later ring in the same pass.
                foreach (Node node in selectNodes)
                {
                    // The source node keeps its own slot at start and is only moved in pass 1.
                    if (addAtSource && sourceNode.Equals(node))
                    {
                        if (i == 1)
                        {
                            node.Location = ClampToOrigin(new PointF(start.X - nodeWidth / 2f - minX, start.Y - nodeHeight / 2f - minY));
                        }
                    }
                    else if (!((NodeTag)node.Tag).IsLocked)
                    {
                        // Centre nodes are locked in both passes, so they never take a ring slot.
                        if (((NodeTag)node.Tag).Level == 0)
                        {
                            if (i == 1)
                            {
                                node.Location = ClampToOrigin(new PointF(start.X - nodeWidth / 2f - minX, start.Y - nodeHeight / 2f - minY));
                            }
                            ((NodeTag)node.Tag).IsLocked = true;
                        }
                        else
                        {
                            if (((NodeTag)node.Tag).Level == level)
                            {
                                // Degrees are converted to radians after wrapping into 0 to 360.
                                double angle = Math.PI * ((step * placed + startAngle) % 360) / 180; //0-2π

                                float x;
                                float y;
                                x = (float)(ringRadius * Math.Cos(angle));
                                y = (float)(ringRadius * Math.Sin(angle));

                                float px;
                                float py;
                                px = x - nodeWidth / 2f;
                                py = y - nodeHeight / 2f;
                                // Pass 0 records only the most negative corner; no location
                                // changes.
                                if (i == 0)
                                {
                                    if (px < minX)
                                    {
                                        minX = px;
                                    }
                                    if (py < minY)
                                    {
                                        minY = py;
                                    }
                                }
                                else if (!addAtSource)
                                {
                                    // Shifting by -minX leaves the leftmost node at marginX. For
                                    // example, minX -250 minus margin 30 gives -280, so px -250
                                    // ends at 30.
                                    node.Location = ClampToOrigin(new PointF(px - minX, py - minY));
                                }
                                else
                                {
                                    // When adding at a source, the ring is offset from start; the
                                    // leftmost left edge lands at start.X.
                                    node.Location = ClampToOrigin(new PointF(start.X + px - minX, start.Y + py - minY));
                                }
                                ((NodeTag)node.Tag).IsLocked = true;
                                placed = placed + 1;
                            }

                            // The ring is full once count nodes are placed; the rest go on the
                            // next ring.
                            if (placed == count)
                            {
                                break;
                            }
                        }
                    }
                }
                ring = ring + 1;
            }

            //恢复自身深度
            if (i == 0)
            {
                // Unlocking after pass 0 lets pass 1 place the same nodes again. When adding at a
                // source, only the arranged level is unlocked, so existing nodes stay where they
                // are.
                if (!addAtSource)
                {
                    foreach (Node node in selectNodes)
                    {
                        ((NodeTag)node.Tag).IsLocked = false;
                    }
                }
                else
                {
                    foreach (Node node in selectNodes)
                    {
                        if (((NodeTag)node.Tag).Level == level)
                        {
                            ((NodeTag)node.Tag).IsLocked = false;
                        }
                    }
                }
            }
        }

        // Ring centre was at (0, 0) before the shift, so it ends at (-minX, -minY).
        if (!addAtSource)
        {
            foreach (Node node in selectNodes)
            {
                if (((NodeTag)node.Tag).Level == 0)
                {
                    node.Location = ClampToOrigin(new PointF(node.Location.X + centerOffsetX, node.Location.Y + centerOffsetY));
                    break;
                }
            }

            location = new PointF(-minX, -minY);
        }
        else
        {
            location = new PointF(sourceNode.Location.X + nodeWidth / 2f, sourceNode.Location.Y + nodeHeight / 2f);
        }
        radius = ringRadius;
    }

    /// <summary>
    /// Prepares nodes of the given depth for pass 1. Parents get SortIndex -1, everything else
    /// 10000, and nodes on the longest chain get 0, 1, 2 and so on along that chain.
    /// </summary>
    private void BuildNodeTree(Node[] selectNodes, int depth)
    {
        nodeEntries.Clear();

        nodeGroups.Clear();

        foreach (Node node in selectNodes)
        {
            if (((NodeTag)node.Tag).Level == depth - 1)
            {
                ((NodeTag)node.Tag).SortIndex = -1;
            }
            else if (((NodeTag)node.Tag).Level == depth)
            {
                ((NodeTag)node.Tag).SortIndex = 10000;
                nodeEntries.Add(new NodeEntry((NodeTag)node.Tag));
            }
            else
            {
                ((NodeTag)node.Tag).SortIndex = 10000;
            }
        }

        // With two or fewer candidates no chain search runs and the array order is left as it is.
        if (nodeEntries.Count <= 2)
        {
            return;
        }

        // One timer covers every starting entry, so the limit bounds the whole search, not each
        // start.
        ElapsedTimer timer = new ElapsedTimer();

        for (int kk = 0; kk < nodeEntries.Count; kk++)
        {
            NodeGroup group = new NodeGroup(); //构建多级链接

            // Every candidate is tried as a chain start; all chains found are collected in
            // nodeGroups.
            WalkChildren(nodeEntries[kk].Name, group, timer);

            // The chain search is exhaustive and can grow exponentially, so it stops once it runs
            // longer than ChainSearchLimitMs; the chains found up to that point are still used.
            if (timer.Elapsed() > AppDefaults.ChainSearchLimitMs)
            {
                break;
            }
        }

        // If no chain was recorded, longest stays 0, the loop below finds no group, and the array
        // is not sorted.
        int longest = 0;
        for (int kk = 0; kk < nodeGroups.Count; kk++)
        {
            if (nodeGroups[kk].Names.Count > longest)
            {
                longest = nodeGroups[kk].Names.Count;
            }
        }

        for (int kk = 0; kk < nodeGroups.Count; kk++)
        {
            // Only the first chain of the greatest length is used; ties after it are ignored.
            if (nodeGroups[kk].Names.Count == longest) //最多的是遍历
            {
                for (int jj = 0; jj < nodeGroups[kk].Names.Count; jj++)
                {
                    SetNodeSlot(selectNodes, nodeGroups[kk].Names[jj], jj);
                }
                // The array is re-sorted with DepthComparer once the chain's SortIndex values are
                // set.
                IComparer comparer = new DepthComparer();
                Array.Sort(selectNodes, comparer);
                return;
            }
        }
    }

    /// <summary>
    /// Depth-first walk through sub-level names. When a name has no unvisited entry, the path
    /// walked so far is recorded as a finished chain. IsLinked marks entries on the current
    /// path and is cleared on return, which stops cycles while still letting other paths reuse the
    /// entry.
    /// </summary>
    private void WalkChildren(string name, NodeGroup group, ElapsedTimer timer)
    {
        // The time limit is checked on every step, so a deep walk ends early without recording its
        // current path.
        if (timer.Elapsed() > AppDefaults.ChainSearchLimitMs)
        {
            return;
        }
        // A name that is not a candidate, or is already on the current path, ends the chain here.
        NodeEntry same = FindEntry(name);
        if (same == null)
        {
            nodeGroups.Add(CopyGroup(group));
            return;
        }

        // An entry with no sub-links records nothing, because no recursive call reaches the record
        // step.
        same.IsLinked = true;
        group.Names.Add(same.Name);

        for (int i = 0; i < same.SubLinks.Count; i++)
        {
            // Each branch gets its own copy of the path so sibling branches do not add to one
            // shared list.
            NodeGroup next = new NodeGroup();

            for (int j = 0; j < group.Names.Count; j++)
            {
                next.Names.Add(group.Names[j]);
            }

            WalkChildren(same.SubLinks[i], next, timer);
        }

        // Clearing the mark lets other paths pass through this entry again.
        same.IsLinked = false;
    }

    /// <summary>
    /// Returns a new group with its own name list, so later changes to the walk's group do not
    /// alter the recorded chain.
    /// </summary>
    private NodeGroup CopyGroup(NodeGroup group)
    {
        NodeGroup copy = new NodeGroup();
        for (int i = 0; i < group.Names.Count; i++)
        {
            copy.Names.Add(group.Names[i]);
        }
        return copy;
    }

    /// <summary>
    /// Linear scan that returns the first candidate not on the current path whose Name matches by
    /// UrlEquals, or null when none does.
    /// </summary>
    private NodeEntry FindEntry(string name)
    {
        for (int i = 0; i < nodeEntries.Count; i++)
        {
            if (!nodeEntries[i].IsLinked && UrlEquals(nodeEntries[i].Name, name))
            {
                return nodeEntries[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Gives the first node whose Url equals the name exactly (ordinal string ==) the chain
    /// position; other nodes with that Url are left unchanged.
    /// </summary>
    private void SetNodeSlot(Node[] selectNodes, string mycompare, int work)
    {
        foreach (Node node in selectNodes)
        {
            if (((NodeTag)node.Tag).Url == mycompare)
            {
                ((NodeTag)node.Tag).SortIndex = work;
                return;
            }
        }
        return;
    }

    /// <summary>
    /// PointF is a struct, so the caller's value is not changed; each negative coordinate becomes
    /// 0, e.g. (-5, 12) becomes (0, 12).
    /// </summary>
    private PointF ClampToOrigin(PointF xy)
    {
        if (xy.X < 0)
        {
            xy.X = 0;
        }
        if (xy.Y < 0)
        {
            xy.Y = 0;
        }
        return xy;
    }

    /// <summary>
    /// Divisor on slot count for a ring: 1 for rings 0 and 1, ZoomSteps[ring - 2] for rings 2 to 6,
    /// and 2 beyond, so outer rings get fewer, wider-spaced slots.
    /// </summary>
    private double GetRingScale(int change)
    {
        if (change <= 1)
        {
            return 1;
        }

        change = change - 2;

        if (change >= ZoomSteps.Length)
        {
            return 2;
        }
        return ZoomSteps[change];
    }
}
