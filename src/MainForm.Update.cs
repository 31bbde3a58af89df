using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lassalle.Flow;

public sealed partial class MainForm
{
    private void BeginDelete()
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void DeleteCurrentAndAfterButton_Click(object sender, EventArgs e)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void NextFolderButton_Click(object sender, EventArgs e)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    public bool IsExcludedUrl(string url)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private bool IsIgnoredUrl(string url)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private bool IsCategoryUrl(string url)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private bool IsInUrlList(string url)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private List<string> ParseMetaContent(string outerHtml)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private string ExtractHref(string outerHtml)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void RemoveCanonicalSource(string canonicalUrl, string sourceUrl)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void RemoveIncomingLink(string targetUrl, string sourceUrl)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void WriteLog(string message)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    public void AddLog(string message)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void RefreshElapsedTime()
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void FlushLog()
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void MainTabs_SelectedIndexChanged(object sender, EventArgs e)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void LogInfoMenuItem_Click(object sender, EventArgs e)
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }

    private void ShowUpdatedPages()
    {
        throw new NotImplementedException("Update a site: start, progress, cancel, full rebuild");
    }
}
