/*
 * Links the main form to its data files, to web pages and to workbook output. ExportWorkbook fills
 * a marker-based Excel template with the current link results, the exception list and a picture of
 * the link diagram. Site, link and per-URL link data are stored as XML files read and written with
 * XmlSerializer, and SyncSites keeps the cached site list in the order of the configured sites.
 * URL lookups in these lists go through UrlEquals. Background jobs load the data at startup, warm
 * up diagram drawing and hold a wait dialog; they reach the form through callbacks and shared
 * fields such as errorMessage, sitesLoaded and isDirty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using AngleSharp.Html.Parser;
using ClosedXML.Excel;
using Lassalle.Flow;

public sealed partial class MainForm
{
    /// <summary>
    /// Excelを書く
    /// 保存結果を返す
    /// ※1回の呼び出しで1枚を書き込む
    /// </summary>
    public bool ExportWorkbook(string xlsPath, string savePath, bool fileOpen)
    {
        // Fills worksheet 1 of the template at xlsPath in three steps: it finds five marker cells,
        // then writes the header, one row per link, the exception list and a diagram picture at
        // those positions. With fileOpen false the filled template is saved as savePath. With
        // fileOpen true, savePath must already be a workbook, and the filled sheet is copied into
        // it as a new sheet. A missing marker returns false after a warning, before anything is
        // saved. Any exception is logged and also returns false.
        try
        {
            // removeFromTitle is the text cut out of titles written to the header.
            string backColumnName = Config.siteInfoList[SiteIndex].removeFromTitle;
            // When DisplayName is not empty it replaces the header text, and that same value is
            // the key for the title lookup below.
            string headRight = GetHeaderText();
            if (DisplayName != string.Empty)
            {
                headRight = DisplayName;
            }

            using (XLWorkbook book = new XLWorkbook(xlsPath, XLEventTracking.Disabled))
            {
                IXLWorksheet sheet = book.Worksheet(1);

                // The scan below sets Found, Row and Column on each of these five positions,
                // matching the cell text against its Marker.
                JobPosition urlJobPosition = new JobPosition(StringTable.Get(435779048));
                JobPosition headRightJobPosition = new JobPosition(StringTable.Get(435779066));
                JobPosition linkDataJobPosition = new JobPosition(StringTable.Get(435778822));
                JobPosition exceptUrlJobPosition = new JobPosition(StringTable.Get(435778833));
                JobPosition linkMapJobPosition = new JobPosition(StringTable.Get(435778844));

                JobPosition[] jobArray = {
                    urlJobPosition,
                    headRightJobPosition,
                    linkDataJobPosition,
                    exceptUrlJobPosition,
                    linkMapJobPosition
                };

                // Only a block of 30 rows by 20 columns (A1:T30) is scanned, so a marker placed
                // outside it is reported as missing.
                for (int r = 1; r <= 30; ++r)
                {
                    for (int c = 1; c <= 20; ++c)
                    {
                        var cellstrraw = sheet.Cell(r, c).GetString();
                        string cellstr = cellstrraw.ToLower();

                        for (int p = 0; p < jobArray.Length; ++p)
                        {
                            // The cell text is lowercased before the compare, so a marker only
                            // matches if Marker is lowercase too. Only the first cell that
                            // matches each marker is used.
                            if (!jobArray[p].Found && cellstr == jobArray[p].Marker)
                            {
                                jobArray[p].Found = true;
                                jobArray[p].Row = r;
                                jobArray[p].Column = c;
                            }
                        }
                    }
                }

                {
                    // The names of all missing markers are joined with a StringTable separator
                    // entry, so one warning lists every missing marker, not just the first.
                    string errorListString = string.Empty;

                    for (int p = 0; p < jobArray.Length; ++p)
                    {
                        if (!jobArray[p].Found)
                        {
                            if (errorListString != string.Empty)
                            {
                                errorListString += StringTable.Get(435776798);
                            }

                            errorListString += jobArray[p].Marker;
                        }
                    }

                    if(errorListString != string.Empty)
                    {
                        MessageBox.Show(this, ResourceStrings.LoadText102() + StringTable.Get(435776770) + errorListString,
                            AppDefaults.DefaultSuffix,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        return false;
                    }
                }

                // ヘッダーのURLを書く
                sheet.Cell(urlJobPosition.Row, urlJobPosition.Column).Value = ChooseTitle(headRight,
                    GetTitleForUrl(headRight),
                    backColumnName);

                // ヘッダー右側を書く
                sheet.Cell(headRightJobPosition.Row, headRightJobPosition.Column).Value =
                    headRight;

                // Link rows start at the link-data marker row. With n links, n - 1 rows are
                // inserted below it and the exception marker row number is moved down by the same
                // count. For example, 5 links, a link marker at row 10 and an exception marker at
                // row 14 give inserted rows 11 to 14 and an exception row of 18.
                if (Items.LinkData.GetList().Count >= 2)
                {
                    sheet.Row(linkDataJobPosition.Row).InsertRowsBelow(Items.LinkData.GetList().Count - 1);
                    exceptUrlJobPosition.Row += (Items.LinkData.GetList().Count - 1);
                }

                // The marker row's formatting is copied onto each following link row so all link
                // rows look alike; with 0 or 1 link this loop does not run.
                var styleRow = sheet.Row(linkDataJobPosition.Row);
                for (int move = 0; move < Items.LinkData.GetList().Count - 1; ++move)
                {
                    styleRow.CopyTo(sheet.Row(linkDataJobPosition.Row + move + 1));
                }

                // Each link fills four adjacent cells starting at the marker column: result text,
                // outgoing text, URL through GetExcelUrl, and memo. The first row overwrites the
                // marker cell itself. Rows whose result is ResultType.Ng get a light pink fill
                // across those four cells.
                for (int r = 0; r < Items.LinkData.GetList().Count; ++r)
                {
                    sheet.Cell(linkDataJobPosition.Row + r, linkDataJobPosition.Column).Value =
                        GetResultText(Items.LinkData.GetList()[r].GetResultType());
                    sheet.Cell(linkDataJobPosition.Row + r, linkDataJobPosition.Column + 1).Value =
                        GetOutgoingText(Items.LinkData.GetList()[r].IsOutgoing());
                    sheet.Cell(linkDataJobPosition.Row + r, linkDataJobPosition.Column + 2).Value =
                        GetExcelUrl(Items.LinkData.GetList()[r].GetUrl());
                    sheet.Cell(linkDataJobPosition.Row + r, linkDataJobPosition.Column + 3).Value =
                        Items.LinkData.GetList()[r].GetMemo();

                    if (Items.LinkData.GetList()[r].GetResultType() == ResultType.Ng)
                    {
                        for (int move = 0; move < 4; ++move)
                        {
                            sheet.Cell(linkDataJobPosition.Row + r,
                                linkDataJobPosition.Column + move).Style.Fill.BackgroundColor =
                                XLColor.LightPink;
                        }
                    }
                }

                {
                    // No rows are inserted for exceptions. The first exception row's style is
                    // copied onto the existing rows below it, one for each extra entry.
                    var styleRow3 = sheet.Row(exceptUrlJobPosition.Row);
                    for (int move = 0; move < LinkStore.Exceptions.GetList().Count - 1; ++move)
                    {
                        styleRow3.CopyTo(sheet.Row(exceptUrlJobPosition.Row + move + 1));
                    }
                }

                // An empty exception list still writes a resource text into the marker cell, so
                // the marker text does not remain in the output.
                if (LinkStore.Exceptions.GetList().Count == 0)
                {
                    sheet.Cell(exceptUrlJobPosition.Row, exceptUrlJobPosition.Column).Value =
                        ResourceStrings.LoadText112();
                }
                else
                {
                    for (int r = 0; r < LinkStore.Exceptions.GetList().Count; ++r)
                    {
                        sheet.Cell(exceptUrlJobPosition.Row + r,
                            exceptUrlJobPosition.Column).Value =
                            LinkStore.Exceptions.GetList()[r].GetText();
                    }
                }

                // スクリーンショットを張り付ける
                Metafile image = flowHost.GetDiagram().ExportMetafile(false, true, true);

                // The diagram is exported as a metafile and re-encoded as PNG into memory, and the
                // picture is added from that stream. The metafile is disposed once the PNG bytes
                // exist.
                MemoryStream ms = new MemoryStream();
                image.Save(ms, ImageFormat.Png);
                image.Dispose();

                sheet.AddPicture(ms).
                    MoveTo(sheet.Cell(linkMapJobPosition.Row,
                    linkMapJobPosition.Column));
                // The marker text in the cell under the picture's top-left corner is cleared so it
                // does not remain in the sheet.
                sheet.Cell(linkMapJobPosition.Row, linkMapJobPosition.Column).Value = string.Empty;

                if (!fileOpen)
                {
                    book.SaveAs(savePath);
                }
                else
                {
                    // savePath is opened as an existing workbook, so this branch throws, and
                    // returns false through the catch, when that file cannot be read. The copied
                    // sheet is named by a StringTable entry followed by the sheet count plus one;
                    // a workbook with 2 sheets gives a suffix of 3.
                    using (XLWorkbook book2 = new XLWorkbook(savePath, XLEventTracking.Disabled))
                    {
                        sheet.CopyTo(book2,
                            StringTable.Get(435778856) +
                            (book2.Worksheets.Count + 1).ToString());
                        book2.Save();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            OtherLog(ResourceStrings.LoadText049(), ex);
            return false;
        }

        return true;
    }

    #region スタートページ対応エクセル

    /// <summary>
    /// エクセルに書き込むURLを返す
    /// </summary>
    private string GetExcelUrl(string url)
    {
        // Returns url unchanged; every link URL that ExportWorkbook writes passes through here.
        return url;
    }

    #endregion

    #region サステムに関係するもの

    /// <summary>
    /// リンク図の描画処理を開始する
    /// </summary>
    public void StartFlowAnimation()
    {
        // The background work only ticks: it calls ReportStatus ten times, 100 ms apart, about one
        // second in all. BackgroundJob also receives RebuildFlow, which redraws through
        // PopulateFlow, and ClearFlowTask, which drops the reference. flowTask is assigned before
        // Start, so the delegate's reads of flowTask reach this job.
        flowTask = new BackgroundJob(delegate
        {
            for(int p = 0; p < 10; ++p)
            {
                flowTask.ReportStatus();
                Thread.Sleep(100);
            }
        }, RebuildFlow, ClearFlowTask);

        flowTask.Start();
    }

    /// <summary>
    /// リンク図を描き直す
    /// </summary>
    private void RebuildFlow()
    {
        // Hands the host's diagram to PopulateFlow, which leaves it empty when it returns.
        PopulateFlow(flowHost.GetDiagram());
    }

    /// <summary>
    /// 処理の参照を外す
    /// </summary>
    private void ClearFlowTask()
    {
        flowTask = null;
    }

    /// <summary>
    /// おためし図形集を書き込んでみる
    /// </summary>
    public void PopulateFlow(AddFlow flow)
    {
        // Each pass clears the diagram and adds 100 captions stacked 25 units apart, plus 100
        // nodes of 40 by 40 laid out in rows with links between them.
        Caption caption = null;
        Node[] node;
        int loc;
        int loc2;
        ElapsedTimer lag = new ElapsedTimer();
        // One font is shared by every caption of every pass and is disposed only after the last
        // Clear, when no caption uses it.
        Font font = new Font(StringTable.Get(435776113), 12.0f, FontStyle.Regular, GraphicsUnit.World, 0);

        // The sample diagram is built again and again until more than WarmUpDrawLimitMs has passed, and
        // then it is cleared, so nothing stays on the diagram afterward.
        while (true)
        {
            flow.Clear();

            String text3 = StringTable.Get(435778868);

            node = new Node[100];
            loc = 0;
            loc2 = 0;

            for (int p = 0; p < node.Length; ++p)
            {
                caption = new Caption(0.0f, (float)(p * 25), 400.0f, 20.0f, text3, null, flow);
                caption.DrawColor = Color.Transparent;
                caption.TextColor = Color.Black;
                caption.Font = font;
                flow.AddCaption(caption);

                // Nodes are placed left to right, 50 units apart. Once loc passes 500 it wraps to
                // 0 and loc2 moves down by 50. Positions 0 to 500 give 11 nodes per row, so the
                // 100 nodes fill 9 full rows plus 1 node on a tenth row at y = 450.
                node[p] = new Node(loc, loc2, 40.0f, 40.0f, StringTable.Get(435778929) + p.ToString(),
                    flow);
                flow.AddNode(node[p]);
                loc += 50;
                if (loc > 500)
                {
                    loc = 0;
                    loc2 += 50;
                }

                // Each node from 1 on links to the node before it. From node 2 on, node 0 also
                // links to node[p - 1], so node 0 gets links to each of nodes 1 through 98.
                if (p >= 1)
                {
                    ConnectNodes(flow, node[p - 1], node[p], p.ToString());
                }

                if (p >= 2)
                {
                    ConnectNodes(flow, node[0], node[p - 1], p.ToString());
                }
            }

            // Elapsed time is checked only after a full pass, so at least one complete pass runs
            // even if the limit is zero or negative.
            if (lag.Stopwatch() > AppDefaults.WarmUpDrawLimitMs)
            {
                break;
            }
        }

        flow.Clear();
        font.Dispose();
    }

    /// <summary>
    /// ソフトのバージョンを文字列にして返す
    /// </summary>
    public string GetVersionText()
    {
        // The version string is split on a StringTable entry, and only the first three parts are
        // joined back with that same entry; the fourth part is dropped.
        string[] version = Assembly.GetExecutingAssembly().GetName().Version.ToString().
            Split(new string[] { StringTable.Get(435774377) }, StringSplitOptions.None);
        try
        {
            return version[0] + StringTable.Get(435774377) +
                version[1] + StringTable.Get(435774377) + version[2];
        }
        catch
        {
            // Reached when the split gives fewer than three parts, because indexing version[1] or
            // version[2] then throws.
            return StringTable.Get(435779232);
        }
    }

    /// <summary>
    /// ソフトのバージョンを数値にして返す
    /// </summary>
    public int GetVersionNumber()
    {
        string[] version = Assembly.GetExecutingAssembly().GetName().Version.ToString().
            Split(new string[] { StringTable.Get(435774377) }, StringSplitOptions.None);
        try
        {
            // Packs the first three parts as major * 10000 + minor * 100 + patch, so parts 1, 2
            // and 3 give 10203. The places only stay apart while minor and patch are below 100. A
            // part that is missing or not an integer returns 0.
            return int.Parse(version[0]) * 10000 +
                int.Parse(version[1]) * 100 + int.Parse(version[2]);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// 最新のバージョンを数値にして返す
    /// </summary>
    public int FetchLatestVersion()
    {
        // The address comes from BuildPageUrl, so which of its two bases is used depends on the
        // resource text checked there.
        string text1 = BuildPageUrl(StringTable.Get(435779244));

        int p = 0;

        try
        {
            // Proxy set to null means no proxy is used; one extra header is sent with an empty
            // value.
            WebClient downloader = new WebClient();
            downloader.Encoding = Encoding.UTF8;
            downloader.Proxy = null;
            downloader.Headers.Add(StringTable.Get(435779258), string.Empty);

            string text2;

            while (true)
            {
                try
                {
                    text2 = downloader.DownloadString(text1);
                    break;
                }
                catch
                {
                    // p counts failures, and the check passes while p is at most DownloadRetries.
                    // With DownloadRetries at 3, the download is tried up to 5 times, 100 ms
                    // apart, before the last exception is rethrown to the outer catch.
                    if (p <= AppDefaults.DownloadRetries)
                    {
                        ++p;
                        Thread.Sleep(100);
                        continue;
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // HTMLソースを解析
            var document = new HtmlParser().ParseDocument(text2);

            // 最新ソフトバージョンを解析
            string[] mess1 = document.QuerySelectorAll(StringTable.Get(435779276))[0].InnerHtml.Split(
                new string[] { StringTable.Get(435779048), StringTable.Get(435779289) },
                StringSplitOptions.None);

            // The first element matching a selector is split on two StringTable entries, and at
            // least three pieces are needed. The second piece, cut at one more entry, must parse
            // as an integer. No matching element, a short split or a failed parse all end as 0, so
            // 0 means the latest version is unknown.
            if (mess1.Length >= 3)
            {
                int ans = int.Parse(mess1[1].Split(
                    new string[] { StringTable.Get(435776963) }, StringSplitOptions.None)[0]);
                return ans;
            }

            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// ページから目的の値を取得して返す
    /// </summary>
    public string FetchPageTitle(string url, out string outErr)
    {
        // outErr is cleared first. A caller can then tell an error (non-empty outErr) from a page
        // with no match (empty result and empty outErr).
        outErr = string.Empty;

        try
        {
            // SecurityProtocol is a process-wide ServicePointManager setting, so this assignment
            // applies to every later request made through it in the process, not only this one.
            ServicePointManager.SecurityProtocol =
                SecurityProtocolType.Tls12;

            int p = 0;

            WebClient downloader = new WebClient();
            downloader.Encoding = Encoding.UTF8;
            downloader.Proxy = null;
            // This cache policy neither reads from nor stores into the local request cache, so
            // each call fetches the page again. Two further headers come from StringTable.
            downloader.CachePolicy =
                new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            downloader.Headers.Add(StringTable.Get(435779258), string.Empty);
            downloader.Headers.Add(StringTable.Get(435779306),
                StringTable.Get(435779321));

            string text2;

            while (true)
            {
                try
                {
                    text2 = downloader.DownloadString(url);
                    break;
                }
                catch
                {
                    if (p <= AppDefaults.DownloadRetries)
                    {
                        ++p;
                        Thread.Sleep(100);
                        continue;
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // HTMLソースを解析
            var document = new HtmlParser().ParseDocument(text2);

            // The elements in metaList are examined only when the document has an element matching
            // a first selector. The first element, in document order, for which FindTaggedValue
            // returns a non-empty value decides the result.
            if (document.QuerySelector(StringTable.Get(435779085)) != null)
            {
                var metaList = document.QuerySelectorAll(StringTable.Get(435779098));

                for (p = 0; p < metaList.Length; ++p)
                {
                    var ans = FindTaggedValue(metaList[p].OuterHtml, AppDefaults.DefaultFileName);

                    if (ans != string.Empty)
                    {
                        return ans;
                    }
                }
            }

            return string.Empty;
        }
        catch (Exception ex)
        {
            outErr = ex.Message;
            return string.Empty;
        }
    }

    /// <summary>
    /// タグの属性から値を取り出す
    /// </summary>
    private string FindTaggedValue(string outerHtml, string path)
    {
        // Works on the raw outer HTML of one tag, cut into pieces on three StringTable entries.
        // The tag matches when some piece equals a key entry and the next piece, with a further
        // entry removed, equals path. Both loops stop one short of the end so split[p + 1] always
        // exists, which means a key in the last piece is ignored.
        bool ok = false;

        var split = outerHtml.Split(new string[] { StringTable.Get(435776963),
            StringTable.Get(435776790), StringTable.Get(435779111) }, StringSplitOptions.None);

        // 内容が一致しているか判定
        for (int p = 0; p < split.Length - 1; ++p)
        {
            if (split[p] == StringTable.Get(435779119))
            {
                string str = split[p + 1].Replace(StringTable.Get(435776986), string.Empty);

                if ( str == path)
                {
                    ok = true;
                    break;
                }
            }
        }

        if(ok == false)
        {
            return string.Empty;
        }

        // The first occurrence of the value key wins. A tag that matches path but has no value key
        // gives an empty string, the same result as no match.
        for (int p = 0; p < split.Length - 1; ++p)
        {
            if (split[p] == StringTable.Get(435779124))
            {
                return split[p + 1].Replace(StringTable.Get(435776986), string.Empty);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// サイト一覧とキャッシュの並びを合わせる
    /// </summary>
    public void SyncSites()
    {
        // Brings Sites.siteList into line with Config.siteInfoList in three steps. It drops cache
        // entries whose URL no configured site has, adds an empty UrlTable for each configured
        // site without one, then rebuilds the list in Config order. For Config [A, B] and cache
        // [B, C], C is dropped, A is appended to give [B, A], and the rebuild gives [A, B].
        try
        {
            // After a removal the scan restarts at 0 instead of staying at p; the loop ends after
            // a full pass with no removal.
            for (int p = 0; p < Sites.siteList.Count;)
            {
                if (HasSiteInfo(Sites.siteList[p].siteUrl) == false)
                {
                    Sites.siteList.RemoveAt(p);
                    p = 0;
                }
                else
                {
                    ++p;
                }
            }

            // サイト一覧の登録推移を確認して
            // 追加が発生していたのならサイト一覧を書き換える
            for (int p = 0; p < Config.siteInfoList.Count;)
            {
                // Each addition restarts the scan at 0, so missing sites end up appended in Config
                // order.
                if (HasSite(Config.siteInfoList[p].url) == false)
                {
                    Sites.siteList.Add(new UrlTable(Config.siteInfoList[p].url));
                    p = 0;
                }
                else
                {
                    ++p;
                }
            }

            // 配置を一緒にする

            List<UrlTable> list = new List<UrlTable>();

            // The cache list is rebuilt in Config order and holds one entry per configured site.
            for (int p = 0; p < Config.siteInfoList.Count; ++p)
            {
                // IndexOfSite returns the first match. When two cache entries are equal under
                // UrlEquals only the first is kept, and two configured URLs equal under UrlEquals
                // share one UrlTable. If a lookup throws, the catch logs it and siteList keeps its
                // state after the first two steps, because the assignment below is never reached.
                int num = IndexOfSite(Config.siteInfoList[p].url);
                list.Add(Sites.siteList[num]);
            }

            Sites.siteList = list;
        }
        catch (Exception ex)
        {
            OtherLog(ResourceStrings.LoadText049(), ex);
        }
    }

    /// <summary>
    /// UrlTableのインデックスを返す
    /// </summary>
    private int IndexOfSite(string url)
    {
        // A linear search by UrlEquals that returns the first hit. Unlike HasSite it throws when
        // nothing matches, so a caller must have checked first or handle the exception.
        for (int p = 0; p < Sites.siteList.Count; ++p)
        {
            if (UrlEquals(Sites.siteList[p].siteUrl, url))
            {
                return p;
            }
        }
        throw new Exception(StringTable.Get(435779142));
    }

    /// <summary>
    /// refUrlがUrl一覧に含まれているかどうか
    /// </summary>
    public bool HasSiteInfo(string refUrl)
    {
        // Searches the configured sites, while HasSite below searches the cache list; both compare
        // with UrlEquals.
        for (int p = 0; p < Config.siteInfoList.Count; ++p)
        {
            if (UrlEquals(Config.siteInfoList[p].url, refUrl))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// refUrlがUrl一覧に含まれているかどうか
    /// </summary>
    public bool HasSite(string refUrl)
    {
        for (int p = 0; p < Sites.siteList.Count; ++p)
        {
            if (UrlEquals(Sites.siteList[p].siteUrl, refUrl))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 一覧に掲載してあるurlならtrue
    /// </summary>
    public bool ContainsUrl(string url)
    {
        // An empty cache returns false before SiteIndex is used; otherwise SiteIndex must be a
        // valid index into Sites.siteList.
        if (Sites.siteList.Count == 0)
        {
            return false;
        }

        for (int p = 0; p < Sites.siteList[SiteIndex].urlList.Count; ++p)
        {
            if (UrlEquals(Sites.siteList[SiteIndex].urlList[p].url, url))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 一覧に掲載してあるurlのタイトルを持ってくる
    /// </summary>
    public string GetPageTitle(string url)
    {
        // The first UrlEquals match among the current site's cached pages decides. A match that
        // also equals rootDomain gives the configured site name. Any other match gives the cached
        // title with every occurrence of removeFromTitle removed.
        for (int p = 0; p < Sites.siteList[SiteIndex].urlList.Count; ++p)
        {
            if (UrlEquals(Sites.siteList[SiteIndex].urlList[p].url, url))
            {
                if (UrlEquals(url, rootDomain))
                {
                    // スタートページ形式はスタートページのタイトルをそのまま拝借
                    return Config.siteInfoList[SiteIndex].name;
                }

                string low = Config.siteInfoList[SiteIndex].removeFromTitle;

                // 共通文字列が入っているのなら切り取る
                if (low != string.Empty)
                {
                    return Sites.siteList[SiteIndex].urlList[p].title.Replace(low, string.Empty);
                }
                else
                {
                    return Sites.siteList[SiteIndex].urlList[p].title;
                }
            }
        }

        // With no match, the result is the URL itself, with each occurrence of rootDomain replaced
        // by the separator string that UrlEquals also appends.
        return url.Replace(rootDomain, StringTable.Get(435778631));
    }

    /// <summary>
    /// Returns the cached title as stored, without GetPageTitle's rootDomain and removeFromTitle
    /// handling. An unknown URL gives an empty string, never null.
    /// </summary>
    public string GetTitleForUrl(string url)
    {
        for (int p = 0; p < Sites.siteList[SiteIndex].urlList.Count; ++p)
        {
            if (UrlEquals(Sites.siteList[SiteIndex].urlList[p].url, url))
            {
                return Sites.siteList[SiteIndex].urlList[p].title;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// リンク準拠
    /// </summary>
    public bool UrlEquals(string left, string right)
    {
        // 置換設定があれば置き換えて比較する
        string qwe = left;
        // Both strings are changed the same way, so a URL written with either ReplaceFrom or
        // ReplaceTo compares equal to its other form. The guard matters because string.Replace
        // throws on an empty search string.
        string rty = right;
        if (layoutCache.ReplaceFrom != string.Empty)
        {
            qwe = left.Replace(layoutCache.ReplaceFrom, layoutCache.ReplaceTo);
            rty = right.Replace(layoutCache.ReplaceFrom, layoutCache.ReplaceTo);
        }

        // 末尾の区切りを揃えて比較する
        if (qwe.EndsWith(StringTable.Get(435778631)) == false)
        {
            qwe += StringTable.Get(435778631);
        }

        if (rty.EndsWith(StringTable.Get(435778631)) == false)
        {
            rty += StringTable.Get(435778631);
        }

        // The comparison ignores case under the current culture. Two URLs that differ only in
        // letter case, or only in one trailing separator, count as equal, and ContainsUrl,
        // GetPageTitle, FindLinkId and the SyncSites lookups all inherit this.
        return string.Equals(qwe, rty, StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// ファイルのURLかどうか判定
    /// </summary>
    public bool IsFileUrl(string url)
    {
        // A URL ending in the separator string is never a file. Otherwise it is split on
        // DefaultUrls and needs at least 4 pieces. The last piece counts as a file only if it does
        // not end with either of the two endings IsHtmlPage treats as pages and it contains the
        // entry GetVersionText splits on.
        if (url.EndsWith(StringTable.Get(435778631)))
        {
            return false;
        }

        string[] split = url.Split(DefaultUrls, StringSplitOptions.None);

        if (split.Length >= 4)
        {
            int num = split.Length - 1;
            if (split[num].EndsWith(StringTable.Get(435779169)) ||
                split[num].EndsWith(StringTable.Get(435779181)))
            {
                return false;
            }

            return split[ num ].Contains(StringTable.Get(435774377));
        }

        return false;
    }

    /// <summary>
    /// ページのURLかどうかを判定する
    /// </summary>
    public bool IsHtmlPage(string url)
    {
        // Needs at least 2 pieces after splitting on DefaultUrls. An empty last piece, as left by
        // a trailing delimiter, is skipped so the piece before it is tested. The URL is a page
        // when that piece ends with either of two StringTable endings.
        string[] split = url.Split(DefaultUrls, StringSplitOptions.None);

        if (split.Length >= 2)
        {
            int num = split.Length - 1;

            if (split[num].Length == 0)
            {
                --num;
            }

            if (split[num].EndsWith(StringTable.Get(435779169)) ||
                split[num].EndsWith(StringTable.Get(435779181)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// urlの微調整
    /// </summary>
    public string NormalizeUrl(string url)
    {
        // One of four results is returned. A file-like URL comes back unchanged; the test matches
        // IsFileUrl but asks for at least 2 pieces, not 4. A URL that nowhere contains the second
        // page ending gets the separator appended if missing. A URL whose last non-empty piece
        // ends with a page ending loses its last character when it ends with the separator.
        // Anything else gets the separator appended.
        if(url.EndsWith(StringTable.Get(435778631)) == false)
        {
            // スラッシュで終わっていない場合はファイルかどうか確認する
            string[] split = url.Split(DefaultUrls, StringSplitOptions.None);

            // URLチェック
            int num = split.Length - 1;

            if (num > 0 &&
                split[num].EndsWith(StringTable.Get(435779169)) == false &&
                split[num].EndsWith(StringTable.Get(435779181)) == false &&
                split[num].Contains(StringTable.Get(435774377)))
            {
                return url;
            }
        }

        if (url.Contains(StringTable.Get(435779181)) == false)
        {
            if (url.EndsWith(StringTable.Get(435778631)) == false)
            {
                url = url + StringTable.Get(435778631);
            }

            return url;
        }

        string[] split2 = url.Split(DefaultUrls, StringSplitOptions.None);

        if (split2.Length >= 2)
        {
            int num = split2.Length - 1;

            if (split2[num].Length == 0)
            {
                --num;
            }

            if (split2[num].EndsWith(StringTable.Get(435779169)) ||
                split2[num].EndsWith(StringTable.Get(435779181)))
            {
                if (url.EndsWith(StringTable.Get(435778631)))
                {
                    url = url.Substring(0, url.Length - 1);
                }

                return url;
            }
        }

        if (url.EndsWith(StringTable.Get(435778631)) == false)
        {
            url = url + StringTable.Get(435778631);
        }

        return url;
    }

    /// <summary>
    /// サイトURLが入っていたら削除する
    /// </summary>
    public void RemoveOutgoing(List<LinkPack> linkPackList)
    {
        // Removes every entry with outgoing set, in place, so the caller's list is changed. The
        // scan restarts at 0 after each removal and ends after a pass with no removal.
        for (int p = 0; p < linkPackList.Count;)
        {
            if (linkPackList[p].outgoing == true)
            {
                linkPackList.RemoveAt(p);
                p = 0;
            }
            else
            {
                ++p;
            }
        }
    }

    /// <summary>
    /// サイト情報を別スレッドで読み込む
    /// </summary>
    public void LoadSitesAsync()
    {
        // The work loads the page cache and then the link list, each in its own try, so a failed
        // cache load does not stop the link load. Results are left in sitesLoaded and errorMessage
        // for OnLoadComplete to read. errorMessage is reset first so text from an earlier run is
        // not reported again.
        loadTask = new BackgroundJob(delegate
        {
            ElapsedTimer timer = new ElapsedTimer();

            errorMessage = string.Empty;

            #region ページのキャッシュの情報の取得

            try
            {
                // OnLoadComplete shows a warning when this is false.
                sitesLoaded = LoadSites(SiteTablePath);
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                sitesLoaded = false;
            }

            #endregion

            #region リンク一覧の取得

            try
            {
                LoadLinks(LinkTablePath);
            }
            catch (Exception ex)
            {
                // A StringTable separator goes between messages only when an earlier message
                // exists, so a single failure gives one message with no leading separator.
                if (errorMessage != string.Empty)
                {
                    errorMessage += StringTable.Get(435777018);
                }
                errorMessage += ex.ToString();
            }

            #endregion

            // The job is padded to at least MinJobTimeMs, so the progress dialog does not just
            // flash.
            while (timer.Stopwatch() < AppDefaults.MinJobTimeMs)
            {
                Thread.Sleep(10);
            }
        }, OnLoadProgress, OnLoadComplete);

        // The progress dialog is set up without a cancel button and is shown before the job
        // starts.
        loadTask.SetCancelButtonVisible(false);
        loadTask.ShowMessage(this, ResourceStrings.LoadText138());
        loadTask.Start();
    }

    /// <summary>
    /// Passed to BackgroundJob by LoadSitesAsync; it has no body.
    /// </summary>
    private void OnLoadProgress()
    {
        // 開始
    }

    private void OnLoadComplete()
    {
        // Runs at the end of the load job. It closes the dialog, logs any collected error text,
        // warns about a failed cache load, and asks for a site when none is set up.
        loadTask.CloseForm();

        #region エラーを出す

        if (errorMessage != string.Empty)
        {
            OtherLog(ResourceStrings.LoadText068() + StringTable.Get(435776770) + errorMessage);
        }

        #endregion

        #region キャッシュの取得が上手くいかないのなら要求を出す

        // The warning is shown only if the site cache failed to load and SiteTableMissing is not set.
        if (sitesLoaded == false && SiteTableMissing == false)
        {
            MessageBox.Show(this, ResourceStrings.LoadText064(),
                AppDefaults.DefaultSuffix,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        #endregion

        #region URLが開けないならメッセージを追加する

        // With no site in the combo box the settings are opened. If OpenSiteSettings returns
        // false, the method returns before SyncSites and ApplyTabs, and SiteTableMissing keeps its
        // value.
        if (siteComboBox.Items.Count == 0)
        {
            MessageBox.Show(this, ResourceStrings.LoadText104(),
                AppDefaults.DefaultSuffix,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            if (OpenSiteSettings() == false)
            {
                return;
            }
        }

        #endregion

        SyncSites();

        ApplyTabs();

        // SiteTableMissing is reset here, after the warning check above has used it.
        SiteTableMissing = false;
    }

    /// <summary>
    /// サイトURL情報を読み出す
    /// </summary>
    public bool LoadLinks(string path)
    {
        // Reads Links from the XML file at path. A null result is turned into an exception so it
        // takes the same path as a read error: Links becomes an empty LinkTable and false is
        // returned. The error is logged only when the file exists, so a missing file fails without
        // a log entry.
        try
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(LinkTable));

            using (StreamReader sr = new StreamReader(
                path, new System.Text.UTF8Encoding(false)))
            {
                Links = (LinkTable)serializer.Deserialize(sr);
            }

            if(Links == null)
            {
                throw new Exception(StringTable.Get(435779194));
            }
        }
        catch (Exception ex)
        {
            if (File.Exists(path))
            {
                AppLogger.LogError(ResourceStrings.LoadText043(), ex);
            }

            Links = new LinkTable();
            return false;
        }

        return true;
    }

    /// <summary>
    /// サイトURL情報を書き出す
    /// </summary>
    public bool SaveLinks(string path)
    {
        // A null Links writes nothing and still returns true. The file is overwritten as UTF-8
        // without a byte order mark. Errors are rethrown, so this method never returns false.
        if(Links == null)
        {
            return true;
        }

        try
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(LinkTable));

            StreamWriter sw = new StreamWriter(
                path, false,
                new System.Text.UTF8Encoding(false));

            serializer.Serialize(sw, Links);

            sw.Close();
        }
        catch (Exception)
        {
            throw;
        }

        return true;
    }

    /// <summary>
    /// ページのキャッシュの情報を読み出す
    /// </summary>
    public bool LoadSites(string path)
    {
        // Follows the same pattern as LoadLinks, but for Sites. On failure, an empty SiteTable is
        // also written to SiteTablePath, which need not be path. SaveSites rethrows, so a failed
        // write leaves this method as an exception instead of a false result.
        try
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(SiteTable));

            using (StreamReader sr = new StreamReader(
                path, new System.Text.UTF8Encoding(false)))
            {
                Sites = (SiteTable)serializer.Deserialize(sr);
            }

            if(Sites == null)
            {
                throw new Exception(StringTable.Get(435779474));
            }
        }
        catch (Exception ex)
        {
            if(File.Exists(path))
            {
                AppLogger.LogError(ResourceStrings.LoadText045(), ex);
            }

            Sites = new SiteTable();
            SaveSites(SiteTablePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// ページのキャッシュの情報を書き出す
    /// </summary>
    public bool SaveSites(string path)
    {
        // A null Sites writes nothing and returns true; write errors are rethrown, as in
        // SaveLinks.
        if(Sites == null)
        {
            return true;
        }

        try
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(SiteTable));

            StreamWriter sw = new StreamWriter(
                path, false,
                new System.Text.UTF8Encoding(false));

            serializer.Serialize(sw, Sites);

            sw.Close();
        }
        catch (Exception)
        {
            throw;
        }
        return true;
    }

    /// <summary>
    /// リンク情報ファイルの番号を返す
    /// 無ければ-1
    ///
    /// !!!!!
    /// リンク一覧の取得前は実行しないこと
    /// !!!!!
    /// </summary>
    private int FindLinkId(string url)
    {
        // Returns the id of the first entry whose siteUrl matches under UrlEquals. After a failed
        // LoadLinks, Links is an empty table, so the result is then -1 for every URL.
        int ans = -1;

        for (int p = 0; p < Links.linkList.Count; ++p)
        {
            if (UrlEquals(Links.linkList[p].siteUrl, url))
            {
                return Links.linkList[p].id;
            }
        }

        return ans;
    }

    /// <summary>
    /// リンク情報ファイルを追加する
    /// ファイルの番号を返す
    /// </summary>
    private int AddLinkEntry(string url)
    {
        // Picks the smallest id not yet used, starting from 0, so gaps are reused: with ids 0, 1
        // and 3 taken it returns 2. The new entry is saved at once. If SaveLinks throws, the entry
        // stays in memory and the exception propagates.
        int ans = 0;

        while(true)
        {
            // 重複確認
            bool hit = false;

            for(int p = 0; p < Links.linkList.Count; ++p)
            {
                if(Links.linkList[p].id == ans)
                {
                    hit = true;
                    break;
                }
            }

            if(hit == false)
            {
                // 番号が被っていなかったら採用
                break;
            }

            // 番号を上げて再探索
            ++ans;
        }

        // リンク情報ファイルを追加する
        Links.linkList.Add(new LinkMapCatalog(url, ans));

        // 保存する
        SaveLinks(LinkTablePath);

        return ans;
    }

    /// <summary>
    /// リンク一覧を読み込む
    /// </summary>
    public bool LoadLinkInfo(string url)
    {
        // A URL without an id gets one from AddLinkEntry, which saves the link list, so even a
        // failed load below leaves a saved entry with its id.
        int id = FindLinkId(url);

        if (id == -1)
        {
            AppLogger.LogInfo(StringTable.Get(435779498) + url);

            id = AddLinkEntry(url);
        }

        // The file name is made from the id, formatted with a fixed format string, under
        // LinkInfoPathPrefix.
        string path = LinkInfoPathPrefix + StringTable.Get(435779527) + id.ToString(StringTable.Get(435779532)) + StringTable.Get(435776012);

        try
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(LinkInfoPack));

            using (StreamReader sr = new StreamReader(
                path, new System.Text.UTF8Encoding(false)))
            {
                LinkInfo = (LinkInfoPack)serializer.Deserialize(sr);
            }

            if(LinkInfo == null)
            {
                throw new Exception(StringTable.Get(435779547));
            }
        }
        catch(Exception ex)
        {
            // On any failure, LinkInfo becomes an empty pack tagged with url and false is
            // returned. A read error is logged only when the file exists, while the info message
            // is written in both cases.
            if(File.Exists(path))
            {
                AppLogger.LogError(ResourceStrings.LoadText042(), ex);
            }

            AppLogger.LogInfo(StringTable.Get(435779564) + url);
            LinkInfo = new LinkInfoPack();
            LinkInfo.siteUrl = url;
            return false;
        }

        return true;
    }

    /// <summary>
    /// リンク一覧を削除する
    /// </summary>
    public void DeleteLinkInfo(string url)
    {
        try
        {
            // Only the per-URL file is deleted; the entry and its id stay in Links. File.Delete
            // does not throw for a file that does not exist, so an absent file passes quietly,
            // while other errors are logged and rethrown.
            int id = FindLinkId(url);

            if (id == -1)
            {
                return;
            }

            File.Delete(LinkInfoPathPrefix + StringTable.Get(435779527) + id.ToString(StringTable.Get(435779532)) + StringTable.Get(435776012));
        }
        catch(Exception ex)
        {
            AppLogger.LogError(StringTable.Get(435779342), ex);
            throw;
        }
    }

    /// <summary>
    /// リンク一覧を書き出す
    /// </summary>
    public bool SaveLinkInfo(string url)
    {
        // Unlike LoadLinkInfo, this never creates an id: a URL without one throws outside the try,
        // so LoadLinkInfo must have run for url first. Write errors are logged and return false.
        int id = FindLinkId(url);

        if (id == -1)
        {
            throw new Exception(StringTable.Get(435779375));
        }

        string path = LinkInfoPathPrefix + StringTable.Get(435779527) + id.ToString(StringTable.Get(435779532)) + StringTable.Get(435776012);

        try
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(LinkInfoPack));

            StreamWriter sw = new StreamWriter(
                path, false,
                new System.Text.UTF8Encoding(false));

            serializer.Serialize(sw, LinkInfo);

            sw.Close();
        }
        catch (Exception ex)
        {
            OtherLog(ResourceStrings.LoadText049(), ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// サーバーモードのHost
    /// </summary>
    public string BuildPageUrl(string destination)
    {
        // Picks one of two base strings by comparing a resource text with a StringTable entry,
        // then appends destination unchanged.
        if(ResourceStrings.LoadText087() == StringTable.Get(435779401))
        {
            return StringTable.Get(435779408) + destination;
        }
        else
        {
            return StringTable.Get(435779449) + destination;
        }
    }

    /// <summary>
    /// ボタンにカーソルを合わせたら説明を表示する
    /// </summary>
    public void ShowTip(string text, MainForm sen)
    {
        // The tip is placed 20 pixels above the cursor in sen's client coordinates, and hideTimer
        // is started with a 1000 ms interval so that HideTip removes it.
        Point cursor = sen.PointToClient(Cursor.Position);
        balloonToolTip.Show(text, sen, cursor.X, cursor.Y - 20);
        hideTimer.Interval = 1000;
        hideTimer.Enabled = true;
    }

    /// <summary>
    /// 表示を消す
    /// </summary>
    private void HideTip(object sender, EventArgs e)
    {
        // The timer is stopped before hiding, so each ShowTip leads to one hide.
        hideTimer.Enabled = false;
        balloonToolTip.Hide(this);
    }

    /// <summary>
    /// タブヘッダに表示する文字列を返す
    /// </summary>
    public string ChooseTitle(string load, string title, string removeSuffix)
    {
        // A null title gives an empty string. When load equals cachedUrl or cachedTitle, the
        // configured site name is used if it is not empty. Otherwise every occurrence of
        // removeSuffix is removed from title; the empty check is needed because string.Replace
        // throws on an empty search string.
        if (title == null)
        {
            return string.Empty;
        }

        // スタートページ式
        if (load == cachedUrl ||
            load == cachedTitle)
        {
            string test = Config.siteInfoList[SiteIndex].name;
            if (test != string.Empty)
            {
                return test;
            }
        }

        if (removeSuffix != string.Empty)
        {
            return title.Replace(removeSuffix, string.Empty);
        }

        return title;
    }

    /// <summary>
    /// 処理待機中に開始
    /// </summary>
    public void StartPolling()
    {
        // isDirty is cleared before the job starts, so a StopPolling left over from an earlier
        // wait does not end this one at once. The dialog has no cancel button, so only StopPolling
        // or the time limit ends the wait.
        isDirty = false;
        pollTask = new BackgroundJob(PollLoop, OnPollStart, OnPollComplete);
        pollTask.SetCancelButtonVisible(false);
        pollTask.ShowMessage(this, ResourceStrings.LoadText152());
        pollTask.Start();
    }

    /// <summary>
    /// 一定時間待機する(キャンセルされたら抜ける)
    /// </summary>
    private void PollLoop()
    {
        // Waits at most MaxWaitWindowMs and checks isDirty every 10 ms, so a StopPolling call ends
        // the wait within about 10 ms.
        ElapsedTimer timer = new ElapsedTimer();

        while (timer.Stopwatch() < AppDefaults.MaxWaitWindowMs)
        {
            Thread.Sleep(10);
            if (isDirty)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Passed to BackgroundJob by StartPolling; it has no body.
    /// </summary>
    private void OnPollStart()
    {
        // 開始
    }
    private void OnPollComplete()
    {
        // Closes the wait dialog that StartPolling showed.
        pollTask.CloseForm();
    }

    /// <summary>
    /// 待機をキャンセルする
    /// </summary>
    public void StopPolling()
    {
        isDirty = true;
    }

    /// <summary>
    /// 入力を抑制する
    /// </summary>
    public void SetSearchInvalid(bool isInhibit)
    {
        // isLoaded holds the inhibit state here: true turns urlBox pink and blocks SetSearchText
        // and ClearSearchText. The colour changes only when the state actually changes.
        if (isLoaded != isInhibit)
        {
            if (isInhibit)
            {
                urlBox.BackColor = Color.Pink;
            }
            else
            {
                urlBox.BackColor = Color.White;
            }
            isLoaded = isInhibit;
        }
    }

    /// <summary>
    /// 実際の入力処理
    /// </summary>
    public void SetSearchText(string url, bool urlIn)
    {
        // Passing urlIn as true writes the text even while input is inhibited.
        if (isLoaded == false || urlIn == true)
        {
            urlBox.Text = url;
        }
    }

    /// <summary>
    /// URLを削除する
    /// </summary>
    public void ClearSearchText()
    {
        if (isLoaded == false)
        {
            urlBox.Clear();
        }
    }

    /// <summary>
    /// フォーム表示時の追加必要情報の取得
    /// </summary>
    public void InitializeView()
    {
        // The diagram host gets its parent form and diagram setup before PopulateFlow runs its
        // timed drawing passes, which leave the diagram empty.
        flowHost.SetParentForm(Instance);

        flowHost.ConfigureDiagram(flowHost.GetDiagram(), Instance);

        navigationPanel.Setup(ScaleFactors, this);

        // リンク図を表示
        PopulateFlow(flowHost.GetDiagram());

        // クリップボードの監視を用意する
        ClipboardMonitor = new Monitoring.ClipboardMonitor();

        InitializeOptions();

        // メニュー > ツール > クリップボードの監視
        monitorClipboardMenuItem.Checked = Config.monitorClipboard;

        // タスクトレイに隠すアプリケーションアイコン
        trayIcon.Icon = ResourceStrings.LoadIcon075();
        trayIcon.Text = ResourceStrings.LoadText010();
        trayIcon.BalloonTipIcon = ToolTipIcon.Info;

        SetTrayMode(false);
    }

    /// <summary>
    /// 履歴ボタンの状態を更新する
    /// </summary>
    private void UpdateNavButtons()
    {
        // Back is enabled when historyIndex is at least 1, and forward when it is before the last
        // entry. With 3 entries, index 1 enables both buttons and index 2 enables only back; an
        // index of 5 is first clamped to 2.
        bool goBack = false;
        bool goNext = false;
        bool punyuu = false;

        if (history.Count != 0)
        {
            // なにかの間違いでオーバーフローしちゃっていたときの救済処理
            if (historyIndex >= history.Count)
            {
                historyIndex = history.Count - 1;
            }

            // 戻る
            if (historyIndex >= 1)
            {
                goBack = true;
            }

            // 進む
            if (history.Count >= 2 && historyIndex < history.Count - 1)
            {
                goNext = true;
            }
        }

        // 戻り禁止中なら戻り機能を強制的に有効にする
        if (IsVisible == true)
        {
            goBack = true;
        }

        // 表示しているURLの出現判定
        if (layoutCache.ReplaceEnabled == true)
        {
            // The replace button depends on the urlBox text starting with ReplaceFrom or
            // ReplaceTo. If either of these is empty it matches any text, because StartsWith with
            // an empty string is true.
            if (urlBox.Text.StartsWith(layoutCache.ReplaceFrom) ||
                urlBox.Text.StartsWith(layoutCache.ReplaceTo))
            {
                punyuu = true;
            }
        }

        backButton.Enabled = goBack;
        forwardButton.Enabled = goNext;
        replaceButton.Enabled = punyuu;
    }

    /// <summary>
    /// 外部へ状態を渡す
    /// </summary>
    public void NotifyHost(bool go, bool back, bool inv)
    {
        // Passes this form and the three flags, in that order, to a method named by a StringTable
        // entry on the shared EmbeddedResources instance.
        EmbeddedResources.GetSharedInstance().InvokeMethod(EmbeddedResources.GetDecryptedStream(), StringTable.Get(435779591), new object[] { this, go, back, inv });
    }

    #endregion
}
