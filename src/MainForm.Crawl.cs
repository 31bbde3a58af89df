/*
 * Refreshes the stored link graph of the selected site by crawling its pages and reconciling them
 * with the site's URL list. RunCrawl probes the root and runs a PageCrawler. It then applies a
 * fixed sequence to LinkInfo.linkInfoList: mark missing pages for deletion, add and crawl new
 * URLs, recrawl pages whose date changed, drop deleted pages, turn each crawled page's outgoing
 * links and canonical into entries on the target pages, and recompute the flags of touched pages.
 * Each page carries a state and a touched flag from step to step, so the order of the steps
 * matters. Progress goes as ProgressMessage items through layoutCache.MessageQueue to
 * DrainProgressQueue, and FinishCrawl restores the form, saves or discards the result and offers
 * follow-up dialogs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AngleSharp.Html.Parser;
using AngleSharp.Html.Dom;
using AngleSharp.Dom;

partial class MainForm
{
    #region 巡回処理

    /// <summary>
    /// Runs one crawl job. errorMessage, crawlStarted, layoutCache and LinkInfo.linkInfoList are
    /// the shared state that FinishCrawl reads afterwards. Cancellation is checked between the
    /// reconciliation steps and inside the per-URL loops, so a cancelled run can leave pages in the
    /// Added, Updated or Delete state. FinishCrawl clears the list when the job was cancelled.
    /// </summary>
    private void RunCrawl()
    {
        // The timer starts before the probe, so the minimum duration enforced at the end covers
        // the whole run.
        ElapsedTimer timer = new ElapsedTimer();
        // The root is probed first. Only a result equal to SuccessToken leads to a crawl; any
        // other result takes the else branch, which loads stored link data without fetching pages.
        string title = FetchPageTitle(rootDomain, out errorMessage);
        // With EnableCaching set, the probe result and its error text are overwritten, so the
        // crawl goes ahead whatever the probe returned.
        if (AppDefaults.EnableCaching)
        {
            title = SuccessToken;
            errorMessage = string.Empty;
        }
        if (title == SuccessToken)
        {
            // FinishCrawl uses crawlStarted to decide whether the save, the map redraw and the
            // advice dialogs happen.
            crawlStarted = true;
            // The context gives the crawler the same message queue, URL list and site and link
            // tables that the steps below use. The URL list it works on is therefore the one
            // AddNewUrls and UpdateChangedPages read.
            PageCrawler.CrawlContext context = new PageCrawler.CrawlContext();
            context.Core = Instance;
            context.Progress = UpdateJob;
            context.MessageQueue = layoutCache.MessageQueue;
            context.PageList = Sites.siteList[SiteIndex].urlList;
            context.BaseUrl = rootDomain;
            context.PagePath = Config.siteInfoList[SiteIndex].siteMapFileName;
            context.ProfileName = SiteTablePath;
            context.LinkFileName = LinkTablePath;
            context.KnownSites = Sites;
            context.KnownLinks = Links;
            context.TestMode = true;
            PageCrawler crawler = new PageCrawler(context);
            try
            {
                if (layoutCache.FullRebuild)
                {
                    DeleteLinkInfo(context.BaseUrl);
                }
                // A percent of -1 switches the progress bar to marquee style in DrainProgressQueue
                // until the first real percentage arrives.
                layoutCache.MessageQueue.Enqueue(new ProgressMessage(ResourceStrings.LoadText019(), -1));
                // SchemeVariantA and SchemeVariantB must be set before any CrawlPage call, because
                // CrawlPage keeps only links that start with one of them.
                ComputeSchemeVariants();
                crawler.RunCrawl(layoutCache.FullRebuild);
                // FinishCrawl reads SiteChanged to decide whether to offer its prompt for
                // unchanged incremental updates.
                layoutCache.SiteChanged = crawler.Changed;
                errorMessage = crawler.ErrorMessage;
                // Reconciliation runs only when the crawler reported no error; otherwise the
                // crawler's message goes on to FinishCrawl.
                if (errorMessage == string.Empty)
                {
                    layoutCache.MessageQueue.Enqueue(new ProgressMessage(ResourceStrings.LoadText019(), -1));
                    // A new site skips loading, so the list is used as it currently stands in
                    // memory.
                    if (!layoutCache.IsNewSite)
                    {
                        LoadLinkInfo(layoutCache.RootUrl);
                    }
                    // Every page starts as Ready and untouched, so after the steps below a page's
                    // state and touched flag show only what this run did to it.
                    for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
                    {
                        LinkInfo.linkInfoList[i].state = PageState.Ready;
                        LinkInfo.linkInfoList[i].touched = false;
                    }
                    layoutCache.ProgressCount = 0;
                    // The total counts one progress step per URL in AddNewUrls and
                    // UpdateChangedPages, and one per stored page in MarkMissingPages,
                    // RemoveDeletedPages and ResolveLinks. With 50 URLs and 40 pages the total is
                    // 50*2 + 40*3 = 220, and at step 110 the bar shows 110*100/220 = 50. Pages
                    // added later raise the count of the last two loops beyond this estimate, and
                    // DrainProgressQueue caps the bar at 100.
                    layoutCache.ProgressTotal = Sites.siteList[SiteIndex].urlList.Count * 2 + LinkInfo.linkInfoList.Count * 3;
                    // MarkMissingPages runs before AddNewUrls, so only pages that were already
                    // stored are tested against the URL list.
                    MarkMissingPages();
                    AddNewUrls();
                    // A cancellation stops the sequence here, and the flag pass and the 100
                    // percent message are then skipped.
                    if (!UpdateJob.IsCancellationRequested())
                    {
                        UpdateChangedPages();
                        if (!UpdateJob.IsCancellationRequested())
                        {
                            // Deleted pages are detached and removed before links are resolved. As
                            // a result, no incoming link or canonical entry is registered on a
                            // page that is about to disappear, and links to removed pages come out
                            // broken.
                            RemoveDeletedPages();
                            ResolveLinks();
                            // Only pages touched during this run get their flags recomputed, and
                            // the flag is cleared so the next run starts fresh.
                            for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
                            {
                                if (LinkInfo.linkInfoList[i].touched)
                                {
                                    SetPageFlags(LinkInfo.linkInfoList[i]);
                                    LinkInfo.linkInfoList[i].touched = false;
                                }
                            }
                            // After ResolveLinks every surviving page should be Ready. Any other
                            // state is logged, and with EnableDebugFeatures set it aborts the run
                            // through the catch below.
                            for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
                            {
                                if (LinkInfo.linkInfoList[i].state != PageState.Ready)
                                {
                                    string message = StringTable.Get(435779751) + LinkInfo.linkInfoList[i].url + StringTable.Get(435776798) + LinkInfo.linkInfoList[i].state.ToString();
                                    WriteLog(message);
                                    if (AppDefaults.EnableDebugFeatures)
                                    {
                                        throw new Exception(message);
                                    }
                                }
                            }
                            // A percent of 100 fills the bar. It is sent only when the whole
                            // sequence ran without cancellation.
                            layoutCache.MessageQueue.Enqueue(new ProgressMessage(null, 100));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An earlier message, such as one left by CrawlPage, is joined to the exception
                // text with a separator, so neither is lost.
                if (errorMessage != string.Empty)
                {
                    errorMessage += StringTable.Get(435777018);
                }
                errorMessage += ex.ToString();
            }
            // A cancelled job returns here, which also skips the minimum-duration wait at the end
            // of the method.
            if (UpdateJob.IsCancellationRequested())
            {
                return;
            }
            // Only the day of the month is stored, so the version check runs at most once per day
            // number. A run on the same day number of a later month also skips it.
            if (errorMessage == string.Empty && Config.checkNewerVersion && Config.versionCheckedDay != DateTime.Today.Day)
            {
                Config.versionCheckedDay = DateTime.Today.Day;
                LatestVersion = FetchLatestVersion();
            }
        }
        else
        {
            // Without a crawl, the scheme variants are still set, and the stored link data for the
            // root is deleted and then loaded again. crawlStarted is not set in this branch.
            ComputeSchemeVariants();
            DeleteLinkInfo(layoutCache.RootUrl);
            LoadLinkInfo(layoutCache.RootUrl);
        }
        // This pads the whole run to at least MinJobTimeMs, sleeping in 10 ms steps, so even a
        // fast or failed run lasts that long.
        while (timer.ElapsedMilliseconds() < AppDefaults.MinJobTimeMs)
        {
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Applies queued progress messages to the status label, progress bar and cancel button in
    /// queue order, so the last message of each kind wins. A null Text keeps the current label. A
    /// Percent of 0 or more shows a continuous bar capped at its maximum of 100, -1 shows a
    /// marquee, and any other value hides both the bar and the cancel button.
    /// </summary>
    private void DrainProgressQueue()
    {
        RefreshElapsedTime();
        while (layoutCache.MessageQueue.Count != 0)
        {
            ProgressMessage message = (ProgressMessage)layoutCache.MessageQueue.Dequeue();
            if (message.Text != null)
            {
                statusLabel.Text = message.Text;
            }
            if (message.Percent >= 0)
            {
                loadProgress.Visible = true;
                loadProgress.Style = ProgressBarStyle.Continuous;
                loadProgress.Minimum = 0;
                loadProgress.Maximum = 100;
                loadProgress.Value = Math.Min(loadProgress.Maximum, message.Percent);
            }
            else if (message.Percent == -1)
            {
                loadProgress.Visible = true;
                loadProgress.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                loadProgress.Visible = false;
                cancelUpdateButton.Visible = false;
            }
        }
    }

    /// <summary>
    /// This runs after RunCrawl to restore the UI and choose which dialogs to offer. UpdateJob is
    /// cleared at the end even when a step throws.
    /// </summary>
    private void FinishCrawl()
    {
        try
        {
            StopPolling();
            layoutCache.Finished = true;
            siteComboBox.Enabled = true;
            fileMenu.Enabled = true;
            otherMenu.Enabled = true;
            // A run that never started a crawl only offers to open a page built by BuildPageUrl;
            // no error is shown and nothing is saved.
            if (!crawlStarted)
            {
                if (MessageBox.Show(this, ResourceStrings.LoadText105(), AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    Process.Start(BuildPageUrl(StringTable.Get(435779768)));
                }
            }
            else if (errorMessage != string.Empty)
            {
                // Errors from the probe, the crawler, a page fetch or the steps all reach the user
                // here, and the link data is then not saved. A single failed page fetch is enough
                // to keep the whole run from being saved.
                ShowErrorMessage(ResourceStrings.LoadText063() + StringTable.Get(435776770) + errorMessage);
            }
            else if (!UpdateJob.IsCancellationRequested())
            {
                // Link data is saved only after a started, error-free run that was not cancelled.
                SaveLinkInfo(layoutCache.RootUrl);
            }
            // A cancelled job discards the in-memory page list, disables the map controls and
            // records LinksCleared in the site's update flags, whatever the earlier branch did.
            if (UpdateJob.IsCancellationRequested())
            {
                LinkInfo.linkInfoList.Clear();
                showButton.Enabled = false;
                rebuildButton.Enabled = false;
                EnableMapControls(false);
                Config.siteInfoList[SiteIndex].updateFlag |= UpdateFlags.LinksCleared;
            }
            else
            {
                // Otherwise the buttons and map controls follow crawlStarted.
                showButton.Enabled = crawlStarted;
                rebuildButton.Enabled = crawlStarted;
                EnableMapControls(crawlStarted);
            }
            optionsPanel.Enabled = true;
            statusLabel.Text = string.Empty;
            loadProgress.Visible = false;
            cancelUpdateButton.Visible = false;
            navigationPanel.Enabled = true;
            RefreshTitle();
            if (crawlStarted && !UpdateJob.IsCancellationRequested())
            {
                RedrawMap(false);
            }
            // A first load or a full rebuild shows the whole site, while an incremental update
            // shows only the updated pages.
            if (!layoutCache.IncrementalUpdate || layoutCache.FullRebuild)
            {
                ShowSite(layoutCache.RootUrl);
            }
            else
            {
                ShowUpdatedPages();
            }
            // The prompt is offered only after an uncancelled incremental update of an existing
            // site that the crawler reported as unchanged, with No as the default button.
            if (!UpdateJob.IsCancellationRequested() && layoutCache.IncrementalUpdate && !layoutCache.FullRebuild && !layoutCache.IsNewSite && !layoutCache.SiteChanged
                && MessageBox.Show(this, ResourceStrings.LoadText160(), AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Process.Start(BuildPageUrl(StringTable.Get(435779794)));
            }
            if (layoutCache.IsNewSite)
            {
                OpenSiteSettings(true);
            }
            if (crawlStarted)
            {
                // The advice dialog takes precedence over the selector prompt. Confirming it turns
                // the advice off in the configuration for later runs.
                if (Instance.Config.adviceSiteConfig)
                {
                    ConfirmDialog dialog = new ConfirmDialog { Core = this, PreviewText = ResourceStrings.LoadText006() };
                    dialog.ShowDialog(this);
                    if (dialog.DialogResult == DialogResult.Yes)
                    {
                        Process.Start(BuildPageUrl(StringTable.Get(435779812)));
                    }
                    if (dialog.Confirmed)
                    {
                        Instance.Config.adviceSiteConfig = false;
                    }
                    dialog.Dispose();
                }
                else if (Config.siteInfoList[SiteIndex].articleClass == string.Empty && Config.siteInfoList[SiteIndex].mainContentTagList.Count == 0
                    && MessageBox.Show(this, ResourceStrings.LoadText132(), AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    Process.Start(BuildPageUrl(StringTable.Get(435779812)));
                }
                // Asked at most once: the prompt is skipped while testModeAsked is already set.
                if (Instance.Config.siteInfoList[SiteIndex].useTestMode && !testModeAsked
                    && MessageBox.Show(this, ResourceStrings.LoadText164(), AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Only a Yes answer sets testModeAsked; after No, the prompt returns on the
                    // next finished run.
                    testModeAsked = true;
                }
            }
            UpdateButtons();
        }
        catch (Exception ex)
        {
            // Any exception while restoring the form is shown as a warning message instead of
            // propagating.
            MessageBox.Show(this, ResourceStrings.LoadText049() + StringTable.Get(435777018) + ex.Message, AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        UpdateJob = null;
    }

    /// <summary>
    /// Sets RootUrl and derives its two scheme forms by swapping the first prefix string for the
    /// second. If the root starts with the first prefix, it becomes SchemeVariantB and
    /// SchemeVariantA is the swapped copy. Otherwise the root is SchemeVariantA and SchemeVariantB
    /// is the swapped copy. CrawlPage keeps a link when it starts with either form.
    /// </summary>
    private void ComputeSchemeVariants()
    {
        layoutCache.RootUrl = rootDomain;
        if (rootDomain.StartsWith(StringTable.Get(435779584)))
        {
            layoutCache.SchemeVariantB = layoutCache.RootUrl;
            layoutCache.SchemeVariantA = layoutCache.SchemeVariantB.Replace(StringTable.Get(435779584), StringTable.Get(435779596));
            return;
        }
        layoutCache.SchemeVariantA = layoutCache.RootUrl;
        layoutCache.SchemeVariantB = layoutCache.SchemeVariantA.Replace(StringTable.Get(435779596), StringTable.Get(435779584));
    }

    #endregion

    #region ページ一覧の更新

    /// <summary>
    /// Marks as Delete every stored page that IsInUrlList does not find, leaving other pages'
    /// states alone. RemoveDeletedPages removes them later, once their references are released.
    /// </summary>
    private void MarkMissingPages()
    {
        for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
        {
            layoutCache.ProgressCount++;
            if (layoutCache.ProgressCount % 10 == 0)
            {
                // Every tenth step sends an integer percentage, so step 30 of 220 gives 3000/220 =
                // 13. ReportStatus is called at the same cadence.
                layoutCache.MessageQueue.Enqueue(new ProgressMessage(null, layoutCache.ProgressCount * 100 / layoutCache.ProgressTotal));
                UpdateJob.ReportStatus();
            }
            if (!IsInUrlList(LinkInfo.linkInfoList[i].url))
            {
                LinkInfo.linkInfoList[i].state = PageState.Delete;
            }
        }
    }

    /// <summary>
    /// Creates a page for each non-excluded URL in the site list that has no stored match under
    /// UrlEquals, crawls it and appends it. Each new page is appended before the next URL is
    /// checked, so a URL listed twice yields only one page. A cancellation returns at once and
    /// skips the count written to the log.
    /// </summary>
    private void AddNewUrls()
    {
        int addedCount = 0;
        for (int i = 0; i < Sites.siteList[SiteIndex].urlList.Count; i++)
        {
            if (UpdateJob.IsCancellationRequested())
            {
                return;
            }
            layoutCache.ProgressCount++;
            if (layoutCache.ProgressCount % 10 == 0)
            {
                layoutCache.MessageQueue.Enqueue(new ProgressMessage(null, layoutCache.ProgressCount * 100 / layoutCache.ProgressTotal));
                UpdateJob.ReportStatus();
            }
            string url = Sites.siteList[SiteIndex].urlList[i].url;
            if (!IsExcludedUrl(url))
            {
                bool found = false;
                for (int j = 0; j < LinkInfo.linkInfoList.Count; j++)
                {
                    if (UrlEquals(LinkInfo.linkInfoList[j].url, url))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // New pages are Added and touched, so ResolveLinks registers their links and
                    // SetPageFlags computes their flags.
                    LinkInfo page = new LinkInfo();
                    page.url = url;
                    page.state = PageState.Added;
                    page.touched = true;
                    if (IsCategoryUrl(url))
                    {
                        page.pageType = PageType.Category;
                    }
                    page.title = Sites.siteList[SiteIndex].urlList[i].title;
                    page.date = Sites.siteList[SiteIndex].urlList[i].date;
                    // The page is crawled before it joins the list, so the crawl can fill its
                    // outgoing links first. A failed crawl still adds the page, and the error is
                    // left in errorMessage.
                    CrawlPage(page);
                    LinkInfo.linkInfoList.Add(page);
                    addedCount++;
                }
            }
        }
        WriteLog(addedCount.ToString() + StringTable.Get(435779615));
    }

    /// <summary>
    /// Recrawls each stored page whose date differs from the date in the site list. A page just
    /// added by AddNewUrls carries the list's date and is skipped. foundIndex keeps its value
    /// between URLs, but it is read only when the same pass found a changed page and set it.
    /// </summary>
    private void UpdateChangedPages()
    {
        int updatedCount = 0;
        int foundIndex = 0;
        for (int i = 0; i < Sites.siteList[SiteIndex].urlList.Count; i++)
        {
            if (UpdateJob.IsCancellationRequested())
            {
                return;
            }
            layoutCache.ProgressCount++;
            if (layoutCache.ProgressCount % 10 == 0)
            {
                layoutCache.MessageQueue.Enqueue(new ProgressMessage(null, layoutCache.ProgressCount * 100 / layoutCache.ProgressTotal));
                UpdateJob.ReportStatus();
            }
            string url = Sites.siteList[SiteIndex].urlList[i].url;
            if (!IsExcludedUrl(url))
            {
                bool changed = false;
                for (int j = 0; j < LinkInfo.linkInfoList.Count; j++)
                {
                    if (UrlEquals(LinkInfo.linkInfoList[j].url, url))
                    {
                        // Equal dates end the search with changed still false, so an unchanged
                        // page is neither refetched nor touched.
                        if (LinkInfo.linkInfoList[j].date == Sites.siteList[SiteIndex].urlList[i].date)
                        {
                            break;
                        }
                        foundIndex = j;
                        changed = true;
                        break;
                    }
                }
                if (changed)
                {
                    LinkInfo page = LinkInfo.linkInfoList[foundIndex];
                    page.state = PageState.Updated;
                    page.touched = true;
                    page.title = Sites.siteList[SiteIndex].urlList[i].title;
                    page.date = Sites.siteList[SiteIndex].urlList[i].date;
                    // Old references must be removed before CrawlPage, which resets the page's
                    // canonical and passes its link list to RemoveOutgoing. After that, the old
                    // targets could no longer be found.
                    RemoveOutgoingReferences(page);
                    CrawlPage(page);
                    updatedCount++;
                }
            }
        }
        WriteLog(updatedCount.ToString() + StringTable.Get(435779628));
    }

    /// <summary>
    /// Works in two passes. The first detaches every Delete page while all pages are still in the
    /// list, so the helpers can still find the pages it points to and the pages pointing to it. The
    /// second pass removes the Delete pages.
    /// </summary>
    private void RemoveDeletedPages()
    {
        int i = 0;
        int removedCount;
        for (; i < LinkInfo.linkInfoList.Count; i++)
        {
            layoutCache.ProgressCount++;
            if (layoutCache.ProgressCount % 10 == 0)
            {
                layoutCache.MessageQueue.Enqueue(new ProgressMessage(null, layoutCache.ProgressCount * 100 / layoutCache.ProgressTotal));
                UpdateJob.ReportStatus();
            }
            if (LinkInfo.linkInfoList[i].state == PageState.Delete)
            {
                LinkInfo page = LinkInfo.linkInfoList[i];
                RemoveOutgoingReferences(page);
                // Pages that link to this page or name it as canonical get their entries marked
                // broken and are touched, so SetPageFlags later gives them BrokenLink or
                // BrokenCanonical.
                ReleaseReferences(page);
            }
        }
        removedCount = 0;
        i = 0;
        // RemoveAt shifts the next item into slot i, so i advances only when nothing was removed.
        // For states Delete, Delete, Ready, i stays 0 through two removals. The Ready page then
        // moves i to 1, and the loop ends with a count of 2.
        while (i < LinkInfo.linkInfoList.Count)
        {
            if (LinkInfo.linkInfoList[i].state == PageState.Delete)
            {
                LinkInfo.linkInfoList.RemoveAt(i);
                removedCount++;
            }
            else
            {
                i++;
            }
        }
        WriteLog(removedCount.ToString() + StringTable.Get(435779655));
    }

    #endregion

    #region リンクの解決

    /// <summary>
    /// Connects each page crawled in this run (Added or Updated) to its targets and sets it back to
    /// Ready. Pages left Ready from loading are not re-resolved, and their existing entries on
    /// other pages stay as they were.
    /// </summary>
    private void ResolveLinks()
    {
        for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
        {
            layoutCache.ProgressCount++;
            if (layoutCache.ProgressCount % 10 == 0)
            {
                layoutCache.MessageQueue.Enqueue(new ProgressMessage(null, layoutCache.ProgressCount * 100 / layoutCache.ProgressTotal));
                UpdateJob.ReportStatus();
            }
            if (LinkInfo.linkInfoList[i].state == PageState.Added || LinkInfo.linkInfoList[i].state == PageState.Updated)
            {
                LinkInfo page = LinkInfo.linkInfoList[i];
                ResolveOutgoingLinks(page);
                ResolveCanonical(page);
                page.state = PageState.Ready;
            }
        }
    }

    /// <summary>
    /// Looks up each outgoing link among the stored pages. A found target receives an incoming
    /// entry for this page and the link is marked not broken. A link to a URL with no stored page,
    /// such as a page removed in this run, is marked broken.
    /// </summary>
    private void ResolveOutgoingLinks(LinkInfo page)
    {
        for (int i = 0; i < page.linkList.Count; i++)
        {
            LinkPack link = page.linkList[i];
            if (link.outgoing)
            {
                bool found = false;
                for (int j = 0; j < LinkInfo.linkInfoList.Count; j++)
                {
                    if (UrlEquals(LinkInfo.linkInfoList[j].url, link.url))
                    {
                        RegisterIncomingLink(LinkInfo.linkInfoList[j], page.url, link.follow);
                        link.broken = false;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    link.broken = true;
                }
            }
        }
    }

    /// <summary>
    /// Keeps one incoming entry per source page. Follow can only change from true to false. If an
    /// existing entry has follow true and the new link is nofollow, the entry becomes false, and a
    /// later follow link leaves it false. A source without an entry gets a fresh one.
    /// </summary>
    private void RegisterIncomingLink(LinkInfo page, string sourceUrl, bool follow)
    {
        for (int i = 0; i < page.linkList.Count; i++)
        {
            if (!page.linkList[i].outgoing && UrlEquals(page.linkList[i].url, sourceUrl))
            {
                if (page.linkList[i].follow)
                {
                    page.linkList[i].follow = follow;
                }
                return;
            }
        }
        LinkPack link = new LinkPack();
        link.url = sourceUrl;
        link.outgoing = false;
        link.follow = follow;
        page.linkList.Add(link);
    }

    /// <summary>
    /// An empty canonical counts as not broken. Otherwise the target page records this page as a
    /// canonical source, and a target with no stored page makes the canonical broken.
    /// </summary>
    private void ResolveCanonical(LinkInfo page)
    {
        if (page.canonical.url == string.Empty)
        {
            page.canonical.broken = false;
            return;
        }
        bool found = false;
        for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
        {
            if (UrlEquals(LinkInfo.linkInfoList[i].url, page.canonical.url))
            {
                RegisterCanonicalSource(LinkInfo.linkInfoList[i], page.url);
                page.canonical.broken = false;
                found = true;
                break;
            }
        }
        if (!found)
        {
            page.canonical.broken = true;
        }
    }

    /// <summary>
    /// Reuses an existing entry for the source and clears its broken mark, or else adds a new
    /// entry. The target is touched in both cases, so its CanonicalChain flag is recomputed.
    /// </summary>
    private void RegisterCanonicalSource(LinkInfo page, string sourceUrl)
    {
        for (int i = 0; i < page.canonicalList.Count; i++)
        {
            if (UrlEquals(page.canonicalList[i].url, sourceUrl))
            {
                page.canonicalList[i].broken = false;
                page.touched = true;
                return;
            }
        }
        LinkPack link = new LinkPack();
        link.url = sourceUrl;
        link.outgoing = false;
        page.canonicalList.Add(link);
        page.touched = true;
    }

    /// <summary>
    /// Recomputes a page's derived flags from its links and canonical data. Only NoIndex and
    /// NoFollow, which CrawlPage sets from meta tags, survive the mask; every other bit is rebuilt.
    /// CanonicalChain means the page names a canonical of its own while other pages also name it as
    /// their canonical. A broken outgoing link sets BrokenLink, and a nofollow outgoing or incoming
    /// link sets the matching flag.
    /// </summary>
    private void SetPageFlags(LinkInfo page)
    {
        bool brokenLink = false;
        bool canonicalChain = false;
        bool noFollowOutgoing = false;
        bool noFollowIncoming = false;
        bool brokenCanonical = false;
        page.option &= PageOptions.NoIndex | PageOptions.NoFollow;
        if (page.canonical.broken)
        {
            brokenCanonical = true;
        }
        // An entry in canonicalList counts here even when it is marked broken.
        if (page.canonical.url != string.Empty && page.canonicalList.Count != 0)
        {
            canonicalChain = true;
        }
        for (int i = 0; i < page.linkList.Count; i++)
        {
            if (page.linkList[i].outgoing)
            {
                if (page.linkList[i].broken)
                {
                    brokenLink = true;
                }
                if (!page.linkList[i].follow)
                {
                    noFollowOutgoing = true;
                }
            }
            else if (!page.linkList[i].follow)
            {
                noFollowIncoming = true;
            }
        }
        if (brokenLink)
        {
            page.option |= PageOptions.BrokenLink;
        }
        if (canonicalChain)
        {
            page.option |= PageOptions.CanonicalChain;
        }
        if (brokenCanonical)
        {
            page.option |= PageOptions.BrokenCanonical;
        }
        if (noFollowOutgoing)
        {
            page.option |= PageOptions.NoFollowOutgoing;
        }
        if (noFollowIncoming)
        {
            page.option |= PageOptions.NoFollowIncoming;
        }
    }

    #endregion

    #region ページ取得

    /// <summary>
    /// This downloads the page, records its meta and canonical data, and adds its internal outgoing
    /// links. It returns false on a download or parse error, or when no content selector applies.
    /// Errors are stored in errorMessage rather than thrown.
    /// </summary>
    private bool CrawlPage(LinkInfo page)
    {
        bool result = true;
        string pageUrl = string.Empty;
        PageDownloader client = null;
        WriteLog(StringTable.Get(435779674) + page.url);
        // page.index, page.follow, the canonical URL and the redirect mark are reset before
        // fetching, so they reflect only the current fetch. The old link list goes to
        // RemoveOutgoing before new links are added.
        page.index = true;
        page.follow = true;
        page.canonical.url = string.Empty;
        page.redirected = false;
        RemoveOutgoing(page.linkList);
        try
        {
            // ServicePointManager.SecurityProtocol is process-wide, so this setting applies to
            // every later request in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            client = new PageDownloader();
            client.Encoding = Encoding.UTF8;
            client.Proxy = null;
            // NoCacheNoStore keeps the request from being served from or stored in the cache, so
            // each recrawl sees the current page.
            client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            client.Headers.Add(StringTable.Get(435779691), ResourceStrings.LoadText087());
            client.Headers.Add(StringTable.Get(435779709), StringTable.Get(435779976));
            client.Headers.Add(StringTable.Get(435779306), StringTable.Get(435779321));
            pageUrl = page.url;

            string html = string.Empty;
            int retryCount = 0;
            while (true)
            {
                try
                {
                    html = client.DownloadString(pageUrl);
                    // A response address that differs from the requested one under UrlEquals marks
                    // the page as redirected. Link resolution below still uses the requested
                    // address.
                    Uri responseUri = client.GetResponseUri();
                    if (!UrlEquals(responseUri.AbsoluteUri, pageUrl))
                    {
                        page.redirected = true;
                    }
                    break;
                }
                catch
                {
                    // Because the test is `<=`, there are DownloadRetries + 1 retries. A value
                    // of 3 gives 5 attempts in total, 100 ms apart, before the last exception is
                    // rethrown.
                    if (retryCount <= AppDefaults.DownloadRetries)
                    {
                        retryCount++;
                        Thread.Sleep(100);
                        continue;
                    }
                    throw;
                }
            }

            // Elements matching the ignore selectors are removed first, so links inside them are
            // never collected. ToArray captures the matches before any removal changes the
            // document.
            IHtmlDocument document = new HtmlParser().ParseDocument(html);
            for (int i = 0; i < Config.siteInfoList[SiteIndex].ignoreContentTagList.Count; i++)
            {
                string selector = Config.siteInfoList[SiteIndex].ignoreContentTagList[i];
                foreach (IElement element in document.QuerySelectorAll(selector).ToArray())
                {
                    element.Remove();
                }
            }

            bool contentFound = false;
            // Index -1 stands for the article class, which is tried before the main-content
            // selectors. It is skipped when no article class is set, or when topPageOnly is on and
            // the page is neither the root nor a category page. For an ordinary article with
            // topPageOnly on, only the main-content selectors are tried.
            for (int tagIndex = -1; tagIndex < Config.siteInfoList[SiteIndex].mainContentTagList.Count; tagIndex++)
            {
                string contentSelector;
                if (tagIndex == -1)
                {
                    if (Config.siteInfoList[SiteIndex].topPageOnly && !UrlEquals(pageUrl, layoutCache.RootUrl) && !IsCategoryUrl(pageUrl) || Config.siteInfoList[SiteIndex].articleClass == string.Empty)
                    {
                        continue;
                    }
                    contentSelector = Config.siteInfoList[SiteIndex].articleClass;
                }
                else
                {
                    contentSelector = Config.siteInfoList[SiteIndex].mainContentTagList[tagIndex];
                }
                IHtmlCollection<IElement> contents = document.QuerySelectorAll(contentSelector);
                if (contents == null)
                {
                    continue;
                }
                // The query gives an empty collection, never null, when the selector matches nothing.
                contentFound = contentFound || contents.Length != 0;

                // The head, meta and canonical handling runs once per selector pass over the whole
                // document. With two selectors it runs twice and sets the same values both times.
                IElement head = document.QuerySelector(StringTable.Get(435779085));
                if (head != null)
                {
                    // Meta tags are searched in the whole document, while the canonical search
                    // below is limited to the head element.
                    IHtmlCollection<IElement> metas = document.QuerySelectorAll(StringTable.Get(435779098));
                    for (int m = 0; m < metas.Length; m++)
                    {
                        // Each meta tag's content values are matched against two markers. The
                        // first clears page.index and sets NoIndex; the second clears page.follow
                        // and sets NoFollow.
                        List<string> values = ParseMetaContent(metas[m].OuterHtml);
                        for (int v = 0; v < values.Count; v++)
                        {
                            if (values[v] == StringTable.Get(435779879))
                            {
                                page.index = false;
                                page.option |= PageOptions.NoIndex;
                            }
                            if (values[v] == StringTable.Get(435779889))
                            {
                                page.follow = false;
                                page.option |= PageOptions.NoFollow;
                            }
                        }
                    }
                    // The first canonical element whose resolved URL is non-empty and differs from
                    // the page's own URL is taken. A canonical pointing at the page itself leaves
                    // page.canonical empty.
                    IHtmlCollection<IElement> canonicals = head.QuerySelectorAll(StringTable.Get(435779906));
                    for (int c = 0; c < canonicals.Length; c++)
                    {
                        INamedNodeMap attributes = canonicals[c].Attributes;
                        string baseHref;
                        if (attributes != null && attributes.Length != 0)
                        {
                            // The base passed to ResolveUrl is the value of the element's first
                            // attribute, whichever attribute that is.
                            baseHref = attributes[0].Value;
                        }
                        else
                        {
                            baseHref = string.Empty;
                        }
                        string canonicalUrl = ResolveUrl(ExtractHref(canonicals[c].OuterHtml), pageUrl, baseHref);
                        if (canonicalUrl != string.Empty && !UrlEquals(canonicalUrl, page.url))
                        {
                            page.canonical.url = canonicalUrl;
                            page.canonical.canonical = true;
                            page.canonical.broken = false;
                            WriteLog(StringTable.Get(435779919) + canonicalUrl);
                            break;
                        }
                    }
                }

                for (int c = 0; c < contents.Length; c++)
                {
                    IEnumerable<IHtmlAnchorElement> anchors = contents[c].QuerySelectorAll(StringTable.Get(435779939)).OfType<IHtmlAnchorElement>();
                    for (int a = 0; a < anchors.Count(); a++)
                    {
                        IHtmlAnchorElement anchor = anchors.ElementAt(a);
                        string href = anchor.Href;
                        INamedNodeMap attributes = anchor.Attributes;
                        string baseHref;
                        if (attributes != null && attributes.Length != 0)
                        {
                            baseHref = attributes[0].Value;
                        }
                        else
                        {
                            baseHref = string.Empty;
                        }
                        // Each href is resolved and normalized, then kept only when it starts with
                        // one of the root's two scheme forms, so links to other hosts are dropped.
                        href = ResolveUrl(href, pageUrl, baseHref);
                        href = NormalizeUrl(href);
                        if (href.StartsWith(layoutCache.SchemeVariantA) || href.StartsWith(layoutCache.SchemeVariantB))
                        {
                            LinkPack link = new LinkPack();
                            // Only the part before the first of the two separators is kept.
                            // link.href holds that part as cut and is used for the file test.
                            // link.url gets the trailing marker appended when missing and is used
                            // for every URL comparison.
                            string[] parts = href.Split(new string[] { StringTable.Get(435779947), StringTable.Get(435779955) }, StringSplitOptions.None);
                            if (parts.Length != 0)
                            {
                                href = parts[0];
                                link.href = href;
                                if (!href.EndsWith(StringTable.Get(435778631)))
                                {
                                    href += StringTable.Get(435778631);
                                }
                            }
                            link.url = href;
                            if (!IsExcludedUrl(link.url))
                            {
                                // Links to files, to the page itself and to ignored URLs are
                                // dropped, and excluded URLs were already dropped. Because
                                // self-links never enter the list, ResolveOutgoingLinks never
                                // registers a page as its own source.
                                if (!IsFileUrl(link.href) && !UrlEquals(link.url, pageUrl) && !IsIgnoredUrl(link.url))
                                {
                                    // A rel value equal to the marker that sets NoFollow in the
                                    // meta check makes the link nofollow, which SetPageFlags turns
                                    // into NoFollowOutgoing.
                                    for (int r = 0; r < anchor.RelationList.Length; r++)
                                    {
                                        if (anchor.RelationList[r] == StringTable.Get(435779889))
                                        {
                                            link.follow = false;
                                            break;
                                        }
                                    }
                                    page.linkList.Add(link);
                                }
                            }
                        }
                    }
                }
            }
            // A page where no selector matched any element returns false, even though meta and
            // canonical data were read in each selector pass. AddNewUrls and UpdateChangedPages
            // ignore the return value.
            if (!contentFound)
            {
                result = false;
            }
        }
        catch (Exception ex)
        {
            // The message replaces any earlier one, so after several failed fetches only the last
            // URL's error remains. FinishCrawl then shows it and does not save.
            errorMessage = ex.ToString() + StringTable.Get(435780235) + pageUrl;
            result = false;
        }
        finally
        {
            if (client != null)
            {
                client.Dispose();
            }
        }
        // With PauseAfterFetch set, each fetch is followed by a pause of FetchPauseMs
        // milliseconds.
        if (AppDefaults.PauseAfterFetch)
        {
            Thread.Sleep(AppDefaults.FetchPauseMs);
        }
        return result;
    }

    /// <summary>
    /// Turns a raw href into an absolute URL based on its leading text, checked in order. A URL
    /// starting with the first marker has every occurrence of the second marker replaced by
    /// pageUrl. For a URL starting with the second marker, the URL itself is discarded and baseHref
    /// is resolved against pageUrl with Uri; a relative pageUrl makes Uri throw, which lands in
    /// CrawlPage's catch. A URL starting with the third marker is joined to RootUrl after dropping
    /// its first character. Anything else is returned unchanged.
    /// </summary>
    private string ResolveUrl(string url, string pageUrl, string baseHref)
    {
        if (url.StartsWith(StringTable.Get(435780252)))
        {
            return url.Replace(StringTable.Get(435780275), pageUrl);
        }
        if (url.StartsWith(StringTable.Get(435780275)))
        {
            return new Uri(new Uri(pageUrl), baseHref).AbsoluteUri;
        }
        if (url.StartsWith(StringTable.Get(435778631)))
        {
            return layoutCache.RootUrl + url.Substring(1);
        }
        return url;
    }

    #endregion

    #region 参照の削除

    /// <summary>
    /// Hands the page's old canonical target and each old outgoing target, together with the page's
    /// own URL, to the removal helpers. This takes away the entries the page created on other
    /// pages. The page is touched when it has any outgoing link.
    /// </summary>
    private void RemoveOutgoingReferences(LinkInfo page)
    {
        if (page.canonical.url != string.Empty)
        {
            RemoveCanonicalSource(page.canonical.url, page.url);
        }
        for (int i = 0; i < page.linkList.Count; i++)
        {
            if (page.linkList[i].outgoing)
            {
                RemoveIncomingLink(page.linkList[i].url, page.url);
                page.touched = true;
            }
        }
    }

    /// <summary>
    /// For a page being deleted, visits every page that names it as canonical and every page that
    /// links to it, and marks their pointers to it broken.
    /// </summary>
    private void ReleaseReferences(LinkInfo page)
    {
        for (int i = 0; i < page.canonicalList.Count; i++)
        {
            // The arguments are source first, then target; the source is the page holding the
            // pointer.
            ClearCanonicalReference(page.canonicalList[i].url, page.url);
        }
        for (int i = 0; i < page.linkList.Count; i++)
        {
            if (!page.linkList[i].outgoing)
            {
                ClearLinkReference(page.linkList[i].url, page.url);
            }
        }
    }

    /// <summary>
    /// This marks the canonical on the source page as broken when it names targetUrl. With
    /// EnableDebugFeatures set, a source that names something else, or a missing source, throws.
    /// </summary>
    private void ClearCanonicalReference(string sourceUrl, string targetUrl)
    {
        for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
        {
            if (UrlEquals(LinkInfo.linkInfoList[i].url, sourceUrl))
            {
                // Only a matching canonical is marked, and the method returns after the first such
                // source.
                if (UrlEquals(LinkInfo.linkInfoList[i].canonical.url, targetUrl))
                {
                    LinkInfo.linkInfoList[i].canonical.broken = true;
                    // Touching the source makes SetPageFlags give it BrokenCanonical.
                    LinkInfo.linkInfoList[i].touched = true;
                    return;
                }
                if (AppDefaults.EnableDebugFeatures)
                {
                    throw new Exception(StringTable.Get(435780291));
                }
            }
        }
        // Without EnableDebugFeatures, a source that cannot be found, or one whose canonical names
        // another page, is passed over silently.
        if (AppDefaults.EnableDebugFeatures)
        {
            throw new Exception(StringTable.Get(435780322));
        }
    }

    /// <summary>
    /// The source's link to targetUrl is marked broken. A source that lacks such a link returns
    /// silently, and a missing source throws only with EnableDebugFeatures set.
    /// </summary>
    private void ClearLinkReference(string sourceUrl, string targetUrl)
    {
        for (int i = 0; i < LinkInfo.linkInfoList.Count; i++)
        {
            if (UrlEquals(LinkInfo.linkInfoList[i].url, sourceUrl))
            {
                LinkInfo page = LinkInfo.linkInfoList[i];
                for (int j = 0; j < page.linkList.Count; j++)
                {
                    if (page.linkList[j].outgoing && UrlEquals(page.linkList[j].url, targetUrl))
                    {
                        page.linkList[j].broken = true;
                        // Touching the source makes SetPageFlags give it BrokenLink.
                        page.touched = true;
                        return;
                    }
                }
                // The search stops at the first page whose URL matches the source, whether or not
                // that page had a link to the target.
                return;
            }
        }
        if (AppDefaults.EnableDebugFeatures)
        {
            throw new Exception(StringTable.Get(435780097));
        }
    }

    #endregion
}
