using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;

public sealed partial class MainForm
{
    /// <summary>
    /// Pages and their dates when the update started: ShowUpdatedPages compares against it.
    /// </summary>
    private Dictionary<string, DateTime> crawlSnapshot = new Dictionary<string, DateTime>();

    /// <summary>
    /// Runs from the start of the update: RefreshElapsedTime shows it.
    /// </summary>
    private ElapsedTimer crawlTimer = new ElapsedTimer();

    /// <summary>
    /// 選択中のサイトの更新を始める
    /// FinishCrawl が画面を元に戻す
    /// </summary>
    private void StartUpdate()
    {
        if (UpdateJob != null)
        {
            return;
        }

        SiteInfo site = Config.siteInfoList[SiteIndex];

        // The first update of a site is not incremental; a cancelled run or changed crawl settings
        // make this one a full rebuild.
        layoutCache.IsNewSite = (site.updateFlag & UpdateFlags.Updated) == 0;
        layoutCache.FullRebuild = (site.updateFlag & (UpdateFlags.Reload | UpdateFlags.LinksCleared)) != 0;
        layoutCache.IncrementalUpdate = !layoutCache.IsNewSite;
        layoutCache.Finished = false;
        layoutCache.SiteChanged = false;
        site.updateFlag &= ~(UpdateFlags.Reload | UpdateFlags.LinksCleared);
        site.updateFlag |= UpdateFlags.Updated;

        rootDomain = site.url;
        crawlStarted = false;
        errorMessage = string.Empty;

        crawlSnapshot.Clear();
        for (int p = 0; p < LinkInfo.linkInfoList.Count; ++p)
        {
            crawlSnapshot[LinkInfo.linkInfoList[p].url] = LinkInfo.linkInfoList[p].date;
        }

        siteComboBox.Enabled = false;
        fileMenu.Enabled = false;
        otherMenu.Enabled = false;
        navigationPanel.Enabled = false;
        cancelUpdateButton.Enabled = true;
        cancelUpdateButton.Visible = true;
        loadProgress.Style = ProgressBarStyle.Marquee;
        loadProgress.Visible = true;

        crawlTimer = new ElapsedTimer();
        UpdateJob = new BackgroundJob(RunCrawl, DrainProgressQueue, FinishCrawl);
        StartPolling();
        UpdateJob.Start();
    }

    /// <summary>
    /// 全体を作り直す
    /// </summary>
    private void RebuildButton_Click(object sender, EventArgs e)
    {
        Config.siteInfoList[SiteIndex].updateFlag |= UpdateFlags.Reload;
        StartUpdate();
        optionsPanel.Enabled = false;
    }

    /// <summary>
    /// 更新を中止する
    /// </summary>
    private void CancelUpdateButton_Click(object sender, EventArgs e)
    {
        if (UpdateJob != null)
        {
            UpdateJob.RequestCancel();
        }
        cancelUpdateButton.Enabled = false;
    }

    /// <summary>
    /// 巡回しないページのURLならtrue
    /// </summary>
    public bool IsExcludedUrl(string url)
    {
        return StartsWithPattern(url, Config.siteInfoList[SiteIndex].ignorePageUrlList);
    }

    /// <summary>
    /// リンクとして記録しないURLならtrue
    /// </summary>
    private bool IsIgnoredUrl(string url)
    {
        return StartsWithPattern(url, Config.siteInfoList[SiteIndex].ignoreLinkUrlList);
    }

    /// <summary>
    /// カテゴリーページのURLならtrue
    /// </summary>
    private bool IsCategoryUrl(string url)
    {
        return StartsWithPattern(url, new List<string> { Config.siteInfoList[SiteIndex].categoryPrefix });
    }

    private bool IsInUrlList(string url)
    {
        return ContainsUrl(url);
    }

    /// <summary>
    /// The URL's path below the site root (either scheme) starts with one of the patterns, which
    /// are compared without their leading and trailing slashes. URLs outside the site never match.
    /// </summary>
    private bool StartsWithPattern(string url, List<string> patterns)
    {
        string root = RemoveScheme(Config.siteInfoList[SiteIndex].url);
        string path = RemoveScheme(url);

        if (!path.StartsWith(root, StringComparison.CurrentCultureIgnoreCase))
        {
            return false;
        }
        path = path.Substring(root.Length).TrimStart('/');

        for (int p = 0; p < patterns.Count; ++p)
        {
            string pattern = patterns[p].Trim().Trim('/');
            if (pattern != string.Empty && path.StartsWith(pattern, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    private string RemoveScheme(string url)
    {
        int p = url.IndexOf("://");
        if (p < 0)
        {
            return url;
        }
        return url.Substring(p + 3);
    }

    /// <summary>
    /// タグの content 属性をカンマで区切って返す
    /// </summary>
    private List<string> ParseMetaContent(string outerHtml)
    {
        List<string> values = new List<string>();
        IElement element = new HtmlParser().ParseDocument(outerHtml).QuerySelector("[content]");
        if (element == null)
        {
            return values;
        }
        foreach (string value in element.GetAttribute("content").Split(','))
        {
            values.Add(value.Trim());
        }
        return values;
    }

    /// <summary>
    /// タグの href 属性を返す
    /// </summary>
    private string ExtractHref(string outerHtml)
    {
        IElement element = new HtmlParser().ParseDocument(outerHtml).QuerySelector("[href]");
        if (element == null)
        {
            return string.Empty;
        }
        return element.GetAttribute("href");
    }

    /// <summary>
    /// RegisterCanonicalSource の逆: sourceUrl を canonicalUrl のページから外す
    /// </summary>
    private void RemoveCanonicalSource(string canonicalUrl, string sourceUrl)
    {
        for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
        {
            LinkInfo page = LinkInfo.linkInfoList[i];
            if (UrlEquals(page.url, canonicalUrl))
            {
                page.canonicalList.RemoveAll(link => UrlEquals(link.url, sourceUrl));
                page.touched = true;
                return;
            }
        }
    }

    /// <summary>
    /// RegisterIncomingLink の逆: sourceUrl からの被リンクを targetUrl のページから外す
    /// </summary>
    private void RemoveIncomingLink(string targetUrl, string sourceUrl)
    {
        for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
        {
            LinkInfo page = LinkInfo.linkInfoList[i];
            if (UrlEquals(page.url, targetUrl))
            {
                page.linkList.RemoveAll(link => !link.outgoing && UrlEquals(link.url, sourceUrl));
                page.touched = true;
                return;
            }
        }
    }

    /// <summary>
    /// Runs on the update's worker too: only the log file and the queue are touched here;
    /// FlushLog moves the queue into the log box.
    /// </summary>
    private void WriteLog(string message)
    {
        AppLogger.LogInfo(message);
        eventQueue.Enqueue(message);
    }

    public void AddLog(string message)
    {
        WriteLog(message);
    }

    /// <summary>
    /// 更新の経過時間を表示する
    /// </summary>
    private void RefreshElapsedTime()
    {
        elapsedLabel.Text = TimeSpan.FromMilliseconds(crawlTimer.ElapsedMilliseconds()).ToString(@"mm\:ss");
        FlushLog();
    }

    private void FlushLog()
    {
        while (eventQueue.Count != 0)
        {
            logBox.AppendText((string)eventQueue.Dequeue() + Environment.NewLine);
        }
    }

    private void MainTabs_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (mainTabs.SelectedTab == logTab)
        {
            FlushLog();
        }
    }

    /// <summary>
    /// ログを表示する
    /// </summary>
    private void LogInfoMenuItem_Click(object sender, EventArgs e)
    {
        FlushLog();

        CopyTextDialog dialog = new CopyTextDialog();
        dialog.Title = logInfoMenuItem.Text;
        dialog.Content = logBox.Text;
        dialog.ShowDialog(this);
        dialog.Dispose();
    }

    /// <summary>
    /// 更新で追加・変更されたページを一覧に出す
    /// </summary>
    private void ShowUpdatedPages()
    {
        List<TextItem> pages = LinkStore.Data.GetSymbols();
        pages.Clear();

        for (int p = 0; p < LinkInfo.linkInfoList.Count; ++p)
        {
            LinkInfo page = LinkInfo.linkInfoList[p];
            DateTime date;
            if (!crawlSnapshot.TryGetValue(page.url, out date))
            {
                pages.Add(new TextItem { Kind = 0, Text = page.title });
            }
            else if (date != page.date)
            {
                pages.Add(new TextItem { Kind = 1, Text = page.title });
            }
        }

        detailGrid.RowCount = pages.Count;
        detailGrid.Invalidate();

        if (history.Count == 0)
        {
            ShowSite(layoutCache.RootUrl);
        }
    }
}
