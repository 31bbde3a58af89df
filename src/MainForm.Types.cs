using System;
using System.Collections;
using System.Collections.Generic;
using QueryViewer;

/// <summary>
/// The data types of MainForm: the files it saves (XmlSerializer: public fields, parameterless
/// constructors, lists created empty) and the state of an update and of the map layout.
/// </summary>
public sealed partial class MainForm
{
    /// <summary>
    /// A progress report queued by the update job; a null Text leaves the message as it is.
    /// </summary>
    public sealed class ProgressMessage
    {
        public string Text;
        public int Percent;

        public ProgressMessage(string text, int percent)
        {
            Text = text;
            Percent = percent;
        }
    }

    /// <summary>
    /// One page of a site's page list.
    /// </summary>
    public sealed class UrlPack
    {
        public string url;
        public string title;
        public DateTime date;
    }

    /// <summary>
    /// The page list of one site.
    /// </summary>
    public sealed class UrlTable
    {
        public string siteUrl;
        public List<UrlPack> urlList = new List<UrlPack>();

        public UrlTable()
        {
        }

        public UrlTable(string siteUrl)
        {
            this.siteUrl = siteUrl;
        }
    }

    /// <summary>
    /// The page lists of all sites.
    /// </summary>
    public sealed class SiteTable
    {
        public List<UrlTable> siteList = new List<UrlTable>();
    }

    /// <summary>
    /// Which link-info file number belongs to a site.
    /// </summary>
    public sealed class LinkMapCatalog
    {
        public string siteUrl;
        public int id;

        public LinkMapCatalog()
        {
        }

        public LinkMapCatalog(string siteUrl, int id)
        {
            this.siteUrl = siteUrl;
            this.id = id;
        }
    }

    public sealed class LinkTable
    {
        public List<LinkMapCatalog> linkList = new List<LinkMapCatalog>();
    }

    /// <summary>
    /// A page named by the site's index, waiting to be checked.
    /// </summary>
    public sealed class PendingPage
    {
        public string url;
        public DateTime date = DateTime.MinValue;

        public PendingPage(string url)
        {
            this.url = url;
        }

        public PendingPage(string url, DateTime date)
        {
            this.url = url;
            this.date = date;
        }
    }

    /// <summary>
    /// What changed in a site's settings and has to be acted on.
    /// </summary>
    [Flags]
    public enum UpdateFlags
    {
        LinksCleared = 1,   // last update was cancelled: the next one rebuilds everything
        Updated = 2,        // the site has been updated at least once
        Reload = 4,         // crawl settings changed: the next update rebuilds everything
        SiteList = 8,       // the site list shows something that changed
        Redraw = 16,       // the map shows something that changed
        Relayout = 32      // the map has to be laid out again
    }

    /// <summary>
    /// One configured site.
    /// </summary>
    public sealed class SiteInfo
    {
        public string url = "";
        public string name = "";
        public string siteMapFileName = StringTable.Get(435776927);
        public string removeFromTitle = "";
        public string categoryPrefix = StringTable.Get(435776946);
        public string articleClass = "";
        public bool topPageOnly;
        public bool useTestMode;
        public bool suppressManyNodesError;
        public bool suppressDuplicatedLinks;
        public bool addDefaultIgnorePageUrl = true;
        public int maxNodeCount = 100;
        public int limitPageCount = 100;
        public List<string> mainContentTagList = new List<string>();
        public List<string> ignoreContentTagList = new List<string>();
        public List<string> ignorePageUrlList = new List<string>();
        public List<string> ignoreLinkUrlList = new List<string>();
        public UpdateFlags updateFlag;
    }

    /// <summary>
    /// The program's settings.
    /// </summary>
    public sealed class AppSettings
    {
        public List<SiteInfo> siteInfoList = new List<SiteInfo>();
        public XmlColor articleColor = AppDefaults.DefaultArticleColor;
        public XmlColor categoryColor = AppDefaults.DefaultCategoryColor;
        public XmlColor highLightColor = AppDefaults.DefaultHighlightColor;
        public bool checkNewerVersion;
        public bool adviceSiteConfig;
        public bool monitorClipboard;
        public bool linkInfoWindowOpened = true;
        public int versionCheckedDay;
        public int configPage;
        public string exportLinkMapFolder = "";
    }

    /// <summary>
    /// The crawled pages of one site.
    /// </summary>
    public sealed class LinkInfoPack
    {
        public string siteUrl;
        public List<LinkInfo> linkInfoList = new List<LinkInfo>();
    }

    /// <summary>
    /// One link of a page: to another page (outgoing) or from one (incoming).
    /// </summary>
    public sealed class LinkPack
    {
        public string url = "";
        public string href = "";
        public bool outgoing = true;
        public bool follow = true;
        public bool broken;
        public bool canonical;
    }

    public enum PageState
    {
        Ready,
        Added,
        Updated,
        Delete
    }

    public enum PageType
    {
        Article,
        Category
    }

    [Flags]
    public enum PageOptions
    {
        NoIndex = 1,
        NoFollow = 2,
        BrokenLink = 4,
        CanonicalChain = 8,
        BrokenCanonical = 16,
        NoFollowOutgoing = 32,
        NoFollowIncoming = 64
    }

    /// <summary>
    /// State of the running update, shared by the worker and the UI thread.
    /// </summary>
    public sealed class CrawlState
    {
        public Queue MessageQueue = Queue.Synchronized(new Queue());
        public bool FullRebuild;
        public bool SiteChanged;
        public bool IsNewSite;
        public bool Finished;
        public bool IncrementalUpdate;
        public bool ReplaceEnabled;
        public string RootUrl = "";
        public string SchemeVariantA = "";
        public string SchemeVariantB = "";
        public string ReplaceFrom = "";
        public string ReplaceTo = "";
        public int ProgressCount;
        public int ProgressTotal;
    }

    /// <summary>
    /// Kept in Node.Tag of every map node: the page it shows and its place in the layout.
    /// </summary>
    public sealed class NodeTag
    {
        public int Level;
        public int SortIndex;
        public bool IsLocked;
        public string Url;
        public List<string> SubLinks = new List<string>();
    }

    /// <summary>
    /// A node of the ring being ordered, with the pages it links to.
    /// </summary>
    public sealed class NodeEntry
    {
        public string Name;
        public bool IsLinked;
        public List<string> SubLinks;

        public NodeEntry(NodeTag tag)
        {
            Name = tag.Url;
            SubLinks = new List<string>(tag.SubLinks);
        }
    }

    /// <summary>
    /// One chain of linked node names.
    /// </summary>
    public sealed class NodeGroup
    {
        public List<string> Names = new List<string>();
    }

    /// <summary>
    /// Orders nodes by ascending SortIndex.
    /// </summary>
    public sealed class DepthComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((NodeTag)((Lassalle.Flow.Node)x).Tag).SortIndex.CompareTo(((NodeTag)((Lassalle.Flow.Node)y).Tag).SortIndex);
        }
    }

    public sealed class NodeIndex
    {
    }

    public sealed class TaskItem
    {
    }

    public sealed class PendingTask
    {
    }

    public sealed class PendingEvent
    {
    }

    /// <summary>
    /// This installation's id.
    /// </summary>
    public sealed class UuidInfo
    {
        public string Uuid;
    }

    public enum ResultType
    {
        Ok,
        Ng
    }

    /// <summary>
    /// Where a marker was found in the Excel template.
    /// </summary>
    public sealed class JobPosition
    {
        public string Marker;
        public bool Found;
        public int Row;
        public int Column;

        public JobPosition(string jobName)
        {
            Marker = jobName;
        }
    }

    /// <summary>
    /// The links of the page shown; Data (grid) and LinkData (Excel) are the same list.
    /// </summary>
    public sealed class ConfigStore
    {
        public RowList Data = new RowList();

        public RowList LinkData
        {
            get { return Data; }
        }
    }

    public sealed class RowList
    {
        private List<LinkRow> rows = new List<LinkRow>();

        public List<LinkRow> GetEntries()
        {
            return rows;
        }

        public List<LinkRow> GetList()
        {
            return rows;
        }
    }

    /// <summary>
    /// One link of the page shown: from SourceUrl to TargetUrl; OtherUrl is the page at the
    /// other end, Memo its title.
    /// </summary>
    public sealed class LinkRow
    {
        public string SourceUrl = "";
        public string TargetUrl = "";
        public string OtherUrl = "";
        public string Options = "";
        public bool Broken;
        public bool Outgoing;
        public string Memo = "";

        public string GetRefName()
        {
            return SourceUrl;
        }

        public string GetOutName()
        {
            return TargetUrl;
        }

        public string GetFileLineInfo()
        {
            return OtherUrl;
        }

        public string GetSecondValue()
        {
            return Options;
        }

        public ResultType GetResultType()
        {
            return Broken ? ResultType.Ng : ResultType.Ok;
        }

        public bool IsOutgoing()
        {
            return Outgoing;
        }

        public string GetUrl()
        {
            return OtherUrl;
        }

        public string GetMemo()
        {
            return Memo;
        }
    }

    /// <summary>
    /// Data: pages changed by the last update. Exceptions: the site's excluded URL patterns.
    /// </summary>
    public sealed class CacheStore
    {
        public TextList Data = new TextList();
        public TextList Exceptions = new TextList();
    }

    public sealed class TextList
    {
        private List<TextItem> items = new List<TextItem>();

        public List<TextItem> GetSymbols()
        {
            return items;
        }

        public List<TextItem> GetList()
        {
            return items;
        }
    }

    /// <summary>
    /// A text with its kind (for changed pages: 0 new, 1 changed).
    /// </summary>
    public sealed class TextItem
    {
        public int Kind;
        public string Text = "";

        public int GetChangeKind()
        {
            return Kind;
        }

        public string GetSymbolName()
        {
            return Text;
        }

        public string GetText()
        {
            return Text;
        }
    }
}
