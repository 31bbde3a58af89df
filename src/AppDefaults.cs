using System.Drawing;

/// <summary>
/// Program-wide constants. The names are labels only; each value is chosen for how the code uses
/// it (noted beside it).
/// </summary>
internal static class AppDefaults
{
    // Caption of every message box; set to the program name at start-up.
    public static string DefaultSuffix = "";

    public static readonly bool EnableCompression = false;      // debug tab and menu
    public static readonly bool EnableDebugMode = false;        // forced culture
    public static readonly bool EnableCaching = false;          // bypass of the ownership check
    public static readonly bool EnableAutoSave = true;          // pause after each page fetch
    public static readonly int ThumbnailWidth = 200;            // length of that pause, ms

    public static readonly int MinZoomLevel = 8;                // nodes on the inner ring
    public static readonly int MaxZoomLevel = 8;                // "few nodes" threshold of the layout
    public static readonly long PercentScaleFull = 2000;        // chain search limit, ms

    public static readonly long PollIntervalMs = 500;           // shortest job time, ms
    public static readonly long LongTimeoutMs = 60000;          // slow-crawl notice, ms
    public static readonly long ShortDelayMs = 100;             // warm-up drawing time limit, ms
    public static readonly long RequestTimeoutMs = 3000;        // longest "please wait" window, ms

    public static readonly int MinPasswordLength = 3;           // download retries
    public static readonly int SessionTimeoutMinutes = 30;      // most sites in the site list
    public static readonly string DefaultFileName = "SiteLinkMap"; // meta value looked for on the site

    public static readonly int MaxPathLength = 200;             // input length limits
    public static readonly int MaxInputLength = 200;
    public static readonly int MaxDescriptionLength = 200;

    public static readonly int MaxLoginAttempts = 10;           // list editor capacities
    public static readonly int MaxRetryAttempts = 10;
    public static readonly int MaxNameLength = 50;
    public static readonly int MaxTitleLength = 50;

    public static readonly int DefaultMargin = 10;              // maxNodeCount minimum, maximum, step
    public static readonly int DefaultWindowWidth = 500;
    public static readonly int DefaultWindowHeight = 10;

    public static readonly int DefaultSpacing = 10;             // limitPageCount minimum, maximum, step
    public static readonly int DefaultTimeoutMs = 5000;
    public static readonly int DefaultIndentSize = 10;

    public static readonly Color HighlightColor = Color.Lime;   // default article colour
    public static readonly Color WarningColor = Color.Magenta;  // default category colour
    public static readonly Color ErrorColor = Color.Red;        // default highlight colour
}
