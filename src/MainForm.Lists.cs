/*
 * Fills MainForm's link grid for one page and handles the copy, print, image and Excel commands
 * around it. FillLinkLists finds the page in LinkInfo and builds the shared row list of Items
 * through AddLinkRows; the grid gets only a row count and a repaint. GetCellText gives the text of
 * a cell, and both header sorting and Copy All use that same text. Sorting reorders the list in
 * place, so the row numbers that the click and copy handlers index with always match the order
 * shown. Clipboard writes go through CopyText, which reports failures in a message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lassalle.Flow;

public sealed partial class MainForm
{
    private DataGridViewImageColumn colChangeIcon;

    /// <summary>
    /// Column of itemGrid the rows are sorted by (-1: order of the page's links) and its direction.
    /// </summary>
    private int sortColumn = -1;
    private bool sortAscending;

    /// <summary>
    /// Fills Items with the links of a page (outgoing, then incoming) and shows them in itemGrid.
    /// </summary>
    private void FillLinkLists(string url)
    {
        // Works in place on the list Items.Data.GetEntries returns; AddLinkRows adds through its
        // own call, and the count read at the end comes from this variable, so both calls must
        // give the same list.
        List<LinkRow> rows = Items.Data.GetEntries();
        rows.Clear();

        // Nothing is loaded before a site is chosen (the map calls this on mouse leave too).
        LinkInfo page = null;
        // The loop condition checks LinkInfo for null on every pass, so with no site loaded the
        // loop never runs, page stays null and the grid ends up empty; the first URL that
        // UrlEquals matches wins.
        for (int p = 0; LinkInfo != null && p < LinkInfo.linkInfoList.Count; ++p)
        {
            if (UrlEquals(LinkInfo.linkInfoList[p].url, url))
            {
                page = LinkInfo.linkInfoList[p];
                break;
            }
        }

        if (page != null)
        {
            // Outgoing rows come first and incoming rows after them; a page linked in both
            // directions gives one row of each.
            AddLinkRows(page, true);
            AddLinkRows(page, false);
        }

        // With sortColumn at -1 the rows keep this fill order, and the next header click sorts
        // ascending on whatever column it hits, because no column index equals -1.
        sortColumn = -1;
        foreach (DataGridViewColumn column in itemGrid.Columns)
        {
            column.HeaderCell.SortGlyphDirection = SortOrder.None;
        }
        itemGrid.RowCount = rows.Count;
        itemGrid.Invalidate();
    }

    private void AddLinkRows(LinkInfo page, bool outgoing)
    {
        List<LinkRow> rows = Items.Data.GetEntries();
        bool dropRepeats = Config.siteInfoList[SiteIndex].suppressDuplicatedLinks;

        foreach (LinkPack link in page.linkList)
        {
            if (link.outgoing != outgoing)
            {
                continue;
            }
            // Repeats are dropped only among rows of the same direction, and the first link to a
            // URL is kept. Example: outgoing links A, B, A give rows A and B. Each link scans
            // every row added so far.
            if (dropRepeats && rows.Any(row => row.Outgoing == outgoing && UrlEquals(row.OtherUrl, link.url)))
            {
                continue;
            }

            // PageOptions is combined as flags: a no-follow link that is also broken gets both,
            // and a followed, working link gets none, which leaves Options as empty text.
            PageOptions options = 0;
            if (!link.follow)
            {
                options |= PageOptions.NoFollow;
            }
            if (link.broken)
            {
                options |= PageOptions.BrokenLink;
            }

            LinkRow row2 = new LinkRow();
            // Source and target keep the real direction: for page P with an outgoing link to L the
            // row reads P to L, and for an incoming one L to P. OtherUrl is always the far end,
            // and Memo is its title.
            row2.SourceUrl = outgoing ? page.url : link.url;
            row2.TargetUrl = outgoing ? link.url : page.url;
            row2.OtherUrl = link.url;
            row2.Options = options == 0 ? string.Empty : options.ToString();
            row2.Broken = link.broken;
            row2.Outgoing = outgoing;
            row2.Memo = GetPageTitle(link.url);
            rows.Add(row2);
        }
    }

    /// <summary>
    /// The text itemGrid shows in a column of a row.
    /// </summary>
    private string GetCellText(LinkRow row, int column)
    {
        // Columns 0 and 1 both give page titles through GetPageTitle and column 2 the file-line
        // info. Every other index, including negative ones, gives the second value.
        switch (column)
        {
            case 0:
                return FormatRefName(row.GetRefName());
            case 1:
                return FormatOutName(row.GetOutName());
            case 2:
                return row.GetFileLineInfo();
            default:
                return row.GetSecondValue();
        }
    }

    private string FormatRefName(string refName)
    {
        return GetPageTitle(refName);
    }

    private string FormatOutName(string outName)
    {
        return FormatRefName(outName);
    }

    private string GetResultText(ResultType type)
    {
        return type.ToString();
    }

    private string GetOutgoingText(bool outgoing)
    {
        return outgoing ? "→" : "←";
    }

    /// <summary>
    /// Puts a text on the clipboard; a failure is reported as the grid's copy command does.
    /// </summary>
    private void CopyText(string text)
    {
        try
        {
            // Clipboard.SetText throws on a null or empty text, so an empty text also ends in the
            // message box, as does a clipboard held open by another program.
            Clipboard.SetText(text);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, $"{ResourceStrings.LoadText061()}\n{ex.Message}", AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    private void ItemGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // RowIndex is -1 on the header row, and the upper check keeps an index past the list out.
        // ShowSite gets the text of column 2.
        if (e.RowIndex >= 0 && e.RowIndex < Items.Data.GetEntries().Count)
        {
            ShowSite(Items.Data.GetEntries()[e.RowIndex].GetFileLineInfo());
        }
    }

    private void ItemGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
        // Selecting the row under a right click makes the context menu's commands, which read
        // SelectedRows, act on that row; a right click on the header changes nothing.
        if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
        {
            itemGrid.ClearSelection();
            itemGrid.Rows[e.RowIndex].Selected = true;
        }
    }

    private void ItemGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // Clicking the same column again flips the direction, and clicking another column starts
        // ascending. Example: column 1 gives ascending, column 1 again gives descending, then
        // column 2 gives ascending.
        sortAscending = e.ColumnIndex != sortColumn || !sortAscending;
        sortColumn = e.ColumnIndex;

        List<LinkRow> rows = Items.Data.GetEntries();
        // ToList builds the sorted copy before rows is cleared, since a lazy query would read the
        // emptied list. OrderBy is stable, so rows with equal text keep their earlier order.
        List<LinkRow> sorted = sortAscending
            ? rows.OrderBy(row => GetCellText(row, sortColumn), StringComparer.CurrentCulture).ToList()
            : rows.OrderByDescending(row => GetCellText(row, sortColumn), StringComparer.CurrentCulture).ToList();
        rows.Clear();
        rows.AddRange(sorted);

        foreach (DataGridViewColumn column in itemGrid.Columns)
        {
            column.HeaderCell.SortGlyphDirection = SortOrder.None;
        }
        itemGrid.Columns[sortColumn].HeaderCell.SortGlyphDirection = sortAscending ? SortOrder.Ascending : SortOrder.Descending;
        itemGrid.Invalidate();
    }

    private void CopyLinkTitlesMenuItem_Click(object sender, EventArgs e)
    {
        if (itemGrid.SelectedRows.Count != 0)
        {
            // Only the first selected row is copied: its two titles, tab-separated, as columns 0
            // and 1 show them.
            LinkRow row = Items.Data.GetEntries()[itemGrid.SelectedRows[0].Index];
            CopyText(FormatRefName(row.GetRefName()) + "\t" + FormatOutName(row.GetOutName()));
        }
    }

    private void CopyUrlMenuItem_Click(object sender, EventArgs e)
    {
        CopyText(GetHeaderText());
    }

    private void CopyTitleAndUrlMenuItem_Click(object sender, EventArgs e)
    {
        string url = GetHeaderText();
        CopyText(GetPageTitle(url) + Environment.NewLine + url);
    }

    private void CopyAllMenuItem_Click(object sender, EventArgs e)
    {
        StringBuilder text = new StringBuilder();
        foreach (LinkRow row in Items.Data.GetEntries())
        {
            // Every grid column is included, tab-separated, with one line per row; 2 rows and 4
            // columns give 2 lines of 3 tabs each.
            for (int c = 0; c < itemGrid.Columns.Count; ++c)
            {
                if (c != 0)
                {
                    text.Append('\t');
                }
                text.Append(GetCellText(row, c));
            }
            text.Append(Environment.NewLine);
        }

        // With no rows the builder stays empty and nothing is copied, since CopyText would report
        // the empty text as a failure.
        if (text.Length != 0)
        {
            CopyText(text.ToString());
        }
    }

    private void PrintButton_Click(object sender, EventArgs e)
    {
        try
        {
            printer.ShowPreview(flowHost.GetDiagram());
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, $"{ResourceStrings.LoadText049()}\n{ex.Message}", AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    private void CopyImageMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            using (Metafile metafile = flowHost.GetDiagram().ExportMetafile(false, true, true))
            {
                Clipboard.SetImage(new Bitmap(metafile));
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, $"{ResourceStrings.LoadText061()}\n{ex.Message}", AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Asks for an Excel template; null when cancelled.
    /// </summary>
    private string ChooseWorkbook()
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Filter = "Excel (*.xlsx)|*.xlsx";
        dialog.RestoreDirectory = true;
        // Only an existing file can be picked, so the second call in AddSheetMenuItem_Click cannot
        // name a new workbook.
        dialog.CheckFileExists = true;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            return dialog.FileName;
        }
        return null;
    }

    /// <summary>
    /// The site's excluded page and link URL patterns, for the Excel export.
    /// </summary>
    private void FillExceptions()
    {
        List<TextItem> items = LinkStore.Exceptions.GetList();
        // The list is cleared first so that repeated exports don't pile up patterns. Page patterns
        // come before link patterns, and duplicates are kept.
        items.Clear();
        foreach (string text in Config.siteInfoList[SiteIndex].ignorePageUrlList.Concat(Config.siteInfoList[SiteIndex].ignoreLinkUrlList))
        {
            items.Add(new TextItem { Text = text });
        }
    }

    private void NewWorkbookMenuItem_Click(object sender, EventArgs e)
    {
        string template = ChooseWorkbook();
        if (template == null)
        {
            return;
        }

        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Filter = "Excel (*.xlsx)|*.xlsx";
        dialog.DefaultExt = "xlsx";
        dialog.RestoreDirectory = true;
        dialog.OverwritePrompt = true;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // Exceptions are filled only after both files are chosen, so cancelling either dialog
            // leaves them untouched.
            FillExceptions();
            ExportWorkbook(template, dialog.FileName, false);
        }
    }

    private void AddSheetMenuItem_Click(object sender, EventArgs e)
    {
        string template = ChooseWorkbook();
        if (template == null)
        {
            return;
        }

        string workbook = ChooseWorkbook();
        if (workbook != null)
        {
            FillExceptions();
            ExportWorkbook(template, workbook, true);
        }
    }

    private void AdminMenuItem_Click(object sender, EventArgs e)
    {
        StartFlowAnimation();
    }
}
