using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Lassalle.Flow;
using Xunit;

/// <summary>
/// Updating a site (update button, full rebuild, cancel) against a site served on 127.0.0.1, and
/// the rules the update rests on.
/// </summary>
public class UpdateTests
{
    /// <summary>
    /// A small web site on 127.0.0.1 (a TcpListener: Mono's HttpListener fails in this process):
    /// every request gets the same page. While held, requests wait until released.
    /// </summary>
    private sealed class TestSite : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly ManualResetEventSlim open = new ManualResetEventSlim(true);
        public readonly string Root;
        public int Requests;

        public TestSite()
        {
            listener.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        while (reader.ReadLine() != string.Empty)
                        {
                        }
                        Interlocked.Increment(ref Requests);
                        open.Wait();
                        byte[] body = Encoding.UTF8.GetBytes("<html><head><title>Test</title></head><body><p>page</p></body></html>");
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        public void Hold()
        {
            open.Reset();
        }

        public void Release()
        {
            open.Set();
        }

        public void Dispose()
        {
            open.Set();
            listener.Stop();
        }
    }

    /// <summary>
    /// One site at <paramref name="root"/> with two pages linking each other, written through the
    /// program's own save methods.
    /// </summary>
    private static void WriteSite(MainForm f, string root)
    {
        f.Config.siteInfoList.Add(new MainForm.SiteInfo { url = root, name = "Test site" });
        AppDriver.Call(f, "SaveConfig");
        MainForm.UrlTable table = new MainForm.UrlTable(root);
        table.urlList.Add(new MainForm.UrlPack { url = root, title = "Home", date = DateTime.Today });
        table.urlList.Add(new MainForm.UrlPack { url = root + "a/", title = "Page A", date = DateTime.Today });
        f.Sites = new MainForm.SiteTable();
        f.Sites.siteList.Add(table);
        f.SaveSites(f.SiteTablePath);
        f.Links = new MainForm.LinkTable();
        f.LoadLinkInfo(root);
        f.LinkInfo.linkInfoList.Add(Page(root, "Home", root + "a/"));
        f.LinkInfo.linkInfoList.Add(Page(root + "a/", "Page A", root));
        f.SaveLinkInfo(root);
    }

    private static LinkInfo Page(string url, string title, string linksTo)
    {
        LinkInfo page = new LinkInfo { url = url, title = title };
        page.linkList.Add(new MainForm.LinkPack { url = linksTo, href = linksTo, outgoing = true });
        page.linkList.Add(new MainForm.LinkPack { url = linksTo, outgoing = false });
        return page;
    }

    /// <summary>
    /// Message boxes: the "update now?" question gets Yes, others No; other dialogs (the new
    /// site's settings) are closed once the driver's tick has returned, as they may open more.
    /// </summary>
    private static void AnswerUpdateQuestion()
    {
        AppDriver.OnDialog(dialog =>
        {
            if (dialog.GetType().Name == "MessageBoxForm")
            {
                dialog.DialogResult = AppDriver.Dialogs.Last() == ResourceStrings.LoadText140() ? DialogResult.Yes : DialogResult.No;
            }
            else
            {
                dialog.BeginInvoke((Action)(() => dialog.DialogResult = DialogResult.Cancel));
            }
            return true;
        });
    }

    private static T Control<T>(MainForm f, string field)
    {
        return AppDriver.Get<T>(f, field);
    }

    private static void AssertWindowUsable(MainForm f)
    {
        Assert.True(f.Enabled);
        string[] off = new[] { "siteComboBox", "fileMenu", "otherMenu" }.Where(n => !Control<ToolStripItem>(f, n).Enabled)
            .Concat(new[] { "optionsPanel", "navigationPanel", "updateButton", "settingsButton" }.Where(n => !Control<Control>(f, n).Enabled))
            .ToArray();
        Assert.Empty(off);
        Assert.False(Control<Button>(f, "cancelUpdateButton").Visible);
        Assert.False(Control<ProgressBar>(f, "loadProgress").Visible);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), o => o is ProgressForm);
    }

    private static void WaitForEnd(MainForm f)
    {
        BackgroundWorker poll = AppDriver.Get<BackgroundWorker>(AppDriver.Get<BackgroundJob>(f, "pollTask"), "worker");
        AppDriver.Pump(() => f.UpdateJob == null && !poll.IsBusy, 20000);
        AppDriver.PumpFor(200);
    }

    /// <summary>
    /// The update button: the question, then the update runs with its progress bar and cancel
    /// button; the ownership check fails here, so it ends in FinishCrawl's failure message and
    /// the window is usable again.
    /// </summary>
    [Fact]
    public void UpdateButton_RunsUpdate_EndsInFailureMessage_WindowRestored()
    {
        using (TestSite site = new TestSite())
        {
            MainForm f = AppDriver.Start(form => WriteSite(form, site.Root));
            try
            {
                AnswerUpdateQuestion();
                site.Hold();

                Control<Button>(f, "updateButton").PerformClick();
                AppDriver.Pump(() => site.Requests > 0);

                Assert.NotNull(f.UpdateJob);
                Assert.True(Control<Button>(f, "cancelUpdateButton").Visible);
                Assert.True(Control<ProgressBar>(f, "loadProgress").Visible);
                Assert.False(Control<ToolStripComboBox>(f, "siteComboBox").Enabled);
                Assert.False(Control<Panel>(f, "optionsPanel").Enabled);

                site.Release();
                WaitForEnd(f);

                Assert.Equal(new[] { ResourceStrings.LoadText140(), ResourceStrings.LoadText105() }, AppDriver.Dialogs.Take(2));
                Assert.Equal(1, site.Requests);
                AssertWindowUsable(f);
                Assert.Equal(MainForm.UpdateFlags.Updated, f.Config.siteInfoList[0].updateFlag);
            }
            finally
            {
                AppDriver.Close(f);
            }
        }
    }

    /// <summary>
    /// The full-rebuild button starts an update; its cancel button stops it and the cancel branch
    /// empties the map and marks the site's links as cleared.
    /// </summary>
    [Fact]
    public void FullRebuild_Cancelled_EmptiesMap()
    {
        using (TestSite site = new TestSite())
        {
            MainForm f = AppDriver.Start(form => WriteSite(form, site.Root));
            try
            {
                AnswerUpdateQuestion();
                AddFlow diagram = Control<FlowDesignerPanel>(f, "flowHost").GetDiagram();
                Assert.NotEmpty(diagram.Items);
                site.Hold();

                Control<Button>(f, "rebuildButton").PerformClick();
                AppDriver.Pump(() => site.Requests > 0 && f.Enabled);
                Button cancel = Control<Button>(f, "cancelUpdateButton");
                cancel.PerformClick();
                Assert.False(cancel.Enabled);
                site.Release();
                WaitForEnd(f);

                Assert.Empty(f.LinkInfo.linkInfoList);
                Assert.Empty(diagram.Items);
                Assert.False(Control<Button>(f, "rebuildButton").Enabled);
                Assert.Equal(MainForm.UpdateFlags.Updated | MainForm.UpdateFlags.LinksCleared, f.Config.siteInfoList[0].updateFlag);
                Assert.True(Control<ToolStripComboBox>(f, "siteComboBox").Enabled);
                Assert.True(Control<Button>(f, "updateButton").Enabled);
            }
            finally
            {
                AppDriver.Close(f);
            }
        }
    }

    /// <summary>
    /// A started update that was cancelled without an error leaves the saved link data as it was.
    /// </summary>
    [Fact]
    public void CancelledUpdate_SavesNoLinkData()
    {
        const string root = "http://127.0.0.1:8000/";
        MainForm f = AppDriver.Start(form => WriteSite(form, root));
        try
        {
            f.LinkInfo.linkInfoList.Add(new LinkInfo { url = root + "partial/" });
            AppDriver.Get<MainForm.CrawlState>(f, "layoutCache").RootUrl = root;
            AppDriver.Set(f, "crawlStarted", true);
            AppDriver.Set(f, "errorMessage", string.Empty);
            f.UpdateJob = new BackgroundJob(() => { }, () => { }, () => { });
            f.UpdateJob.RequestCancel();

            AppDriver.Call(f, "FinishCrawl");

            f.LoadLinkInfo(root);
            Assert.Equal(new[] { root, root + "a/" }, f.LinkInfo.linkInfoList.Select(p => p.url));
        }
        finally
        {
            AppDriver.Close(f);
        }
    }

    /// <summary>
    /// The background job: a message with progress shows both in its window; a cancel asked for
    /// before the window exists is still seen; work that throws still runs the completion (its
    /// exception is raised again after it, which Mono's message loop drops).
    /// </summary>
    [Fact]
    public void BackgroundJob_MessageAndProgress_EarlyCancel_FailingWork()
    {
        using (Form owner = new Form())
        {
            owner.Show();
            BackgroundJob job = null;
            bool done = false;
            job = new BackgroundJob(() =>
            {
                job.RequestCancel();
                job.ShowMessageAndProgress(owner, "step", 40);
            }, () => { }, () => done = true);
            job.Start();
            AppDriver.Pump(() => done);

            ProgressForm window = AppDriver.Get<ProgressForm>(job, "progressForm");
            Assert.Equal("step", AppDriver.Get<Label>(window, "labMessage").Text);
            Assert.Equal(40, AppDriver.Get<ProgressBar>(window, "progressBar").Value);
            Assert.True(job.IsCancellationRequested());
            job.CloseForm();

            done = false;
            job = new BackgroundJob(() => throw new InvalidOperationException("work failed"), () => { }, () => done = true);
            job.Start();
            AppDriver.Pump(() => done);
        }
    }

    /// <summary>
    /// New URLs of the site's page list are crawled and added, except excluded ones; pages under
    /// the category prefix become category pages.
    /// </summary>
    [Fact]
    public void AddNewUrls_SkipsExcludedUrls_MarksCategoryPages()
    {
        using (TestSite site = new TestSite())
        {
            MainForm f = AppDriver.Start(form => WriteSite(form, site.Root));
            try
            {
                MainForm.SiteInfo info = f.Config.siteInfoList[0];
                info.ignorePageUrlList.Add("tag");
                info.categoryPrefix = "/Category/";
                foreach (string path in new[] { "tag/x/", "category/news/", "blog/tag/" })
                {
                    f.Sites.siteList[0].urlList.Add(new MainForm.UrlPack { url = site.Root + path, title = path });
                }
                f.UpdateJob = new BackgroundJob(() => { }, () => { }, () => { });

                AppDriver.Call(f, "AddNewUrls");

                Assert.Equal(new[] { "", "a/", "category/news/", "blog/tag/" }, f.LinkInfo.linkInfoList.Select(p => p.url.Substring(site.Root.Length)));
                Assert.Equal(MainForm.PageType.Category, f.LinkInfo.linkInfoList[2].pageType);
                Assert.Equal(MainForm.PageType.Article, f.LinkInfo.linkInfoList[3].pageType);
                Assert.Equal(2, site.Requests);
                f.UpdateJob = null;
            }
            finally
            {
                AppDriver.Close(f);
            }
        }
    }

    /// <summary>
    /// Excluded pages (as PageCrawler asks for sitemap URLs) and ignored links: the path below
    /// the site root in either scheme, any case, patterns without their slashes; other sites never.
    /// </summary>
    [Fact]
    public void ExcludedAndIgnoredUrls_MatchPathBelowSiteRoot()
    {
        MainForm f = AppDriver.Start(form => WriteSite(form, "http://127.0.0.1:8000/"));
        try
        {
            f.Config.siteInfoList[0].ignorePageUrlList.Add("/tag/");
            f.Config.siteInfoList[0].ignoreLinkUrlList.Add("files");

            Assert.True(f.IsExcludedUrl("http://127.0.0.1:8000/tag/x/"));
            Assert.True(f.IsExcludedUrl("https://127.0.0.1:8000/TAG/"));
            Assert.False(f.IsExcludedUrl("http://127.0.0.1:8000/blog/tag/"));
            Assert.False(f.IsExcludedUrl("http://example.test/tag/"));
            Assert.False(f.IsExcludedUrl("http://127.0.0.1:8000/files/a/"));
            Assert.True((bool)AppDriver.Call(f, "IsIgnoredUrl", "http://127.0.0.1:8000/files/a/"));
            Assert.False((bool)AppDriver.Call(f, "IsIgnoredUrl", "http://127.0.0.1:8000/tag/x/"));
        }
        finally
        {
            AppDriver.Close(f);
        }
    }

    /// <summary>A meta tag's content split at commas and trimmed; a tag's href.</summary>
    [Fact]
    public void MetaContentAndHref_AreReadFromTheTag()
    {
        MainForm f = AppDriver.Start();
        try
        {
            Assert.Equal(new[] { "noindex", "nofollow" }, (List<string>)AppDriver.Call(f, "ParseMetaContent", "<meta name=\"robots\" content=\"noindex, nofollow\">"));
            Assert.Empty((List<string>)AppDriver.Call(f, "ParseMetaContent", "<meta charset=\"utf-8\">"));
            Assert.Equal("http://127.0.0.1:8000/a/", AppDriver.Call(f, "ExtractHref", "<link rel=\"canonical\" href=\"http://127.0.0.1:8000/a/\">"));
            Assert.Equal("", AppDriver.Call(f, "ExtractHref", "<link rel=\"canonical\">"));
        }
        finally
        {
            AppDriver.Close(f);
        }
    }

    /// <summary>
    /// A page gone from the site's page list is removed: its incoming-link entry and its canonical
    /// registration are withdrawn from the page it pointed to, whose link to it becomes broken.
    /// </summary>
    [Fact]
    public void RemovedPage_WithdrawsIncomingLinkAndCanonical()
    {
        const string root = "http://127.0.0.1:8000/";
        MainForm f = AppDriver.Start(form => WriteSite(form, root));
        try
        {
            LinkInfo home = f.LinkInfo.linkInfoList[0];
            LinkInfo a = f.LinkInfo.linkInfoList[1];
            a.canonical.url = root;
            home.canonicalList.Add(new MainForm.LinkPack { url = a.url });
            f.Sites.siteList[0].urlList.RemoveAt(1);

            AppDriver.Call(f, "MarkMissingPages");
            AppDriver.Call(f, "RemoveDeletedPages");

            Assert.Equal(new[] { home }, f.LinkInfo.linkInfoList);
            Assert.Empty(home.canonicalList);
            MainForm.LinkPack link = Assert.Single(home.linkList);
            Assert.True(link.outgoing && link.broken);
            Assert.True(home.touched);

            // Of the two entries for a page, only the outgoing link is marked broken.
            link.broken = false;
            home.linkList.Insert(0, new MainForm.LinkPack { url = a.url, outgoing = false });
            AppDriver.Call(f, "ClearLinkReference", root, a.url);
            Assert.False(home.linkList[0].broken);
            Assert.True(link.broken);
        }
        finally
        {
            AppDriver.Close(f);
        }
    }

    /// <summary>
    /// PageCrawler drops pages no longer in the sitemap and logs each one: the line reaches the
    /// log view (Log menu item → text dialog).
    /// </summary>
    [Fact]
    public void PageCrawler_RemovedPage_IsShownInLogView()
    {
        const string root = "http://127.0.0.1:8000/";
        MainForm f = AppDriver.Start(form => WriteSite(form, root));
        try
        {
            PageCrawler crawler = new PageCrawler(new PageCrawler.CrawlContext { Core = f, PageList = f.Sites.siteList[0].urlList });
            Assert.True(crawler.RemoveMissingPages(new List<MainForm.PendingPage> { new MainForm.PendingPage(root) }));
            string shown = null;
            AppDriver.OnDialog(dialog =>
            {
                shown = AppDriver.Get<string>(dialog, "Content");
                dialog.DialogResult = DialogResult.Cancel;
                return true;
            });

            AppDriver.Call(f, "LogInfoMenuItem_Click", null, EventArgs.Empty);

            Assert.Single(f.Sites.siteList[0].urlList);
            Assert.Contains(root + "a/", shown);
        }
        finally
        {
            AppDriver.Close(f);
        }
    }
}
