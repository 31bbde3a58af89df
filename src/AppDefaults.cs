using System.Drawing;

/// <summary>
/// Program-wide constants.
/// </summary>
internal static class AppDefaults
{
    // Caption of every message box; set to the program name at start-up.
    public static string DefaultSuffix = "";

    public static readonly bool EnableDebugFeatures = false;    // debug tab and menu
    public static readonly bool ForceCulture = false;
    public static readonly bool EnableCaching = false;          // bypass of the ownership check
    public static readonly bool PauseAfterFetch = true;
    public static readonly int FetchPauseMs = 200;

    public static readonly int InnerRingNodeCount = 8;
    public static readonly int FewNodesThreshold = 8;           // "few nodes" threshold of the layout
    public static readonly long ChainSearchLimitMs = 2000;

    public static readonly long MinJobTimeMs = 500;             // shortest job time
    public static readonly long SlowCrawlNoticeMs = 60000;
    public static readonly long WarmUpDrawLimitMs = 100;        // warm-up drawing time limit
    public static readonly long MaxWaitWindowMs = 3000;         // longest "please wait" window

    public static readonly int DownloadRetries = 3;
    public static readonly int MaxSiteCount = 30;               // most sites in the site list
    public static readonly string DefaultFileName = "SiteLinkMap"; // meta value looked for on the site

    public static readonly int MaxContentTagLength = 200;       // input length limits
    public static readonly int MaxIgnorePageUrlLength = 200;
    public static readonly int MaxIgnoreLinkUrlLength = 200;

    public static readonly int MaxMainContentTags = 10;         // list editor capacities
    public static readonly int MaxIgnoreContentTags = 10;
    public static readonly int MaxIgnorePageUrls = 50;
    public static readonly int MaxIgnoreLinkUrls = 50;

    public static readonly int NodeCountMinimum = 10;           // maxNodeCount range
    public static readonly int NodeCountMaximum = 500;
    public static readonly int NodeCountStep = 10;

    public static readonly int PageCountMinimum = 10;           // limitPageCount range
    public static readonly int PageCountMaximum = 5000;
    public static readonly int PageCountStep = 10;

    public static readonly Color DefaultArticleColor = Color.Lime;
    public static readonly Color DefaultCategoryColor = Color.Magenta;
    public static readonly Color DefaultHighlightColor = Color.Red;
}
