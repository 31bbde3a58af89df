using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

/// <summary>
/// Link grids, copy commands, print preview, image and Excel export (issue 6), driven through MainForm.
/// </summary>
public class ListsTests
{
    private const string Root = MapTests.Root;
    private const string PageA = MapTests.PageA;
    private const string PageB = MapTests.PageB;
    private const string Gone = Root + "gone/";

    /// <summary>
    /// The map tests' sample site, with the top page's link to PageB made nofollow, a broken link
    /// from PageA to a page the site lacks, and one excluded page and link pattern.
    /// </summary>
    private static void WriteSite(MainForm form, bool suppressDuplicatedLinks = false)
    {
        MapTests.WriteSampleSite(form);
        MainForm.SiteInfo site = form.Config.siteInfoList[0];
        site.suppressDuplicatedLinks = suppressDuplicatedLinks;
        site.ignorePageUrlList.Add("private/");
        site.ignoreLinkUrlList.Add("tag/");
        AppDriver.Call(form, "SaveConfig");

        form.LinkInfo.linkInfoList.Single(p => p.url == Root).linkList.First(l => l.outgoing && l.url == PageB).follow = false;
        form.LinkInfo.linkInfoList.Single(p => p.url == PageA).linkList.Add(new MainForm.LinkPack { url = Gone, href = Gone, outgoing = true, broken = true });
        form.SaveLinkInfo(Root);
    }

    private static List<MainForm.LinkPack> LinksOf(MainForm form, string url)
    {
        return form.LinkInfo.linkInfoList.Single(p => p.url == url).linkList;
    }

    private static List<string[]> GridRows(MainForm form)
    {
        DataGridView grid = AppDriver.Get<DataGridView>(form, "itemGrid");
        return Enumerable.Range(0, grid.RowCount)
            .Select(r => Enumerable.Range(0, 4).Select(c => (string)grid.Rows[r].Cells[c].Value).ToArray())
            .ToList();
    }

    private static void Click(MainForm form, string item)
    {
        AppDriver.Get<ToolStripMenuItem>(form, item).PerformClick();
    }

    /// <summary>
    /// Fills Mono's file dialog with a path and presses its Open/Save button.
    /// </summary>
    private static bool AnswerFileDialog(Form form, string path)
    {
        ComboBox name = Controls(form).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
        name.Text = path;
        ((Button)form.AcceptButton).PerformClick();
        return true;
    }

    private static IEnumerable<Control> Controls(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control inner in Controls(child))
            {
                yield return inner;
            }
        }
    }

    [Fact]
    public void LinkGrid_ListsPageLinks_AndDoubleClickShowsThatPage()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        try
        {
            // Outgoing links (the top page links PageA twice), then incoming ones; from / to as
            // titles, the other page's URL, the link's state. One row per link of the page.
            List<string[]> rows = GridRows(form);
            Assert.Equal(new[] { "Sample site", "Page A", PageA, "" }, rows[0]);
            Assert.Equal(new[] { "Sample site", "Page A", PageA, "" }, rows[1]);
            Assert.Equal(new[] { "Sample site", "Page B", PageB, "NoFollow" }, rows[2]);
            Assert.Equal(new[] { "Page A", "Sample site", PageA, "" }, rows[5]);
            Assert.Equal(LinksOf(form, Root).Count, rows.Count);

            AppDriver.Call(form, "ItemGrid_CellDoubleClick", null, new DataGridViewCellEventArgs(0, 0));

            rows = GridRows(form);
            Assert.Equal(PageA, AppDriver.Call(form, "GetHeaderText"));
            Assert.Equal(new[] { "Page A", "Page B", PageB, "" }, rows[0]);
            Assert.Equal(new[] { Gone, "BrokenLink" }, rows[2].Skip(2));
            Assert.Equal(new[] { "Sample site", "Page A", Root, "" }, rows[3]);
            Assert.Equal(LinksOf(form, PageA).Count, rows.Count);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>
    /// Before any site is chosen no link data is loaded; the map still refreshes the grid when the
    /// mouse leaves it.
    /// </summary>
    [Fact]
    public void LinkGrid_WithoutSite_StaysEmptyWhenMapAsksForRefresh()
    {
        MainForm form = AppDriver.Start();
        try
        {
            AppDriver.Get<FlowDesignerPanel>(form, "flowHost").ResetItemHighlights();

            Assert.Equal(0, AppDriver.Get<DataGridView>(form, "itemGrid").RowCount);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    [Fact]
    public void LinkGrid_DropsRepeatedLinks_WhenSiteSuppressesThem()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f, true));
        try
        {
            List<string[]> rows = GridRows(form);
            Assert.Equal(LinksOf(form, Root).Count - 1, rows.Count);
            Assert.Equal(new[] { PageA, PageB }, rows.Take(2).Select(r => r[2]));
            Assert.Equal(rows.Count, rows.Select(r => string.Join("|", r)).Distinct().Count());
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    [Fact]
    public void LinkGrid_HeaderClickSortsByShownText_AndSecondClickReverses()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        try
        {
            DataGridView grid = AppDriver.Get<DataGridView>(form, "itemGrid");
            DataGridViewCellMouseEventArgs header = new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

            List<string> shown = GridRows(form).Select(r => r[1]).ToList();
            Assert.NotEqual(shown.OrderBy(t => t, StringComparer.CurrentCulture), shown);

            AppDriver.Call(form, "ItemGrid_ColumnHeaderMouseClick", grid, header);
            Assert.Equal(shown.OrderBy(t => t, StringComparer.CurrentCulture), GridRows(form).Select(r => r[1]));
            Assert.Equal(SortOrder.Ascending, grid.Columns[1].HeaderCell.SortGlyphDirection);

            AppDriver.Call(form, "ItemGrid_ColumnHeaderMouseClick", grid, header);
            Assert.Equal(shown.OrderByDescending(t => t, StringComparer.CurrentCulture), GridRows(form).Select(r => r[1]));
            Assert.Equal(SortOrder.Descending, grid.Columns[1].HeaderCell.SortGlyphDirection);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    [Fact]
    public void CopyCommands_PutRowsPageAndListOnClipboard()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        try
        {
            DataGridView grid = AppDriver.Get<DataGridView>(form, "itemGrid");
            AppDriver.Call(form, "ItemGrid_CellMouseDown", grid, new DataGridViewCellMouseEventArgs(0, 5, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            Assert.Equal(5, grid.SelectedRows[0].Index);

            Click(form, "copyLinkTitlesMenuItem");
            Assert.Equal("Page A\tSample site", Clipboard.GetText());

            Click(form, "copyLinkUrlMenuItem");
            Assert.Equal(PageA, Clipboard.GetText());

            Click(form, "copyUrlMenuItem");
            Assert.Equal(Root, Clipboard.GetText());

            Click(form, "copyTitleAndUrlMenuItem");
            Assert.Equal("Sample site" + Environment.NewLine + Root, Clipboard.GetText());

            Click(form, "copyAllMenuItem");
            string[] lines = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(LinksOf(form, Root).Count, lines.Length);
            Assert.Equal("Sample site\tPage B\t" + PageB + "\tNoFollow", lines[2]);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    [Fact]
    public void PrintButton_OpensPrintPreview()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        try
        {
            // Without a printer Mono's preview shows a message box from each paint of its page
            // view; that view is hidden before the preview is closed, so closing the box does not
            // paint it again.
            PrintPreviewDialog preview = null;
            AppDriver.OnDialog(dialog =>
            {
                if (dialog is PrintPreviewDialog)
                {
                    preview = (PrintPreviewDialog)dialog;
                    preview.PrintPreviewControl.Visible = false;
                }
                dialog.DialogResult = DialogResult.Cancel;
                return true;
            });

            AppDriver.Get<Button>(form, "printButton").PerformClick();

            Assert.NotNull(preview);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>
    /// Mono cannot save a Metafile: the PNG image export stops at Metafile.Save (the code has no
    /// catch there) and writes no file. The EMF export records a metafile to the file, never PNG
    /// data (Mono's recording leaves it empty). Copying the map as an image puts a bitmap on the
    /// clipboard.
    /// </summary>
    [Fact]
    public void ImageExport_StopsAtMetafileSave_AndCopyPutsImageOnClipboard()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        string path = Path.Combine(Path.GetTempPath(), "h8-map.png");
        string emf = Path.ChangeExtension(path, "emf");
        File.Delete(path);
        File.Delete(emf);
        try
        {
            AppDriver.OnDialog(dialog => AnswerFileDialog(dialog, path));

            Assert.Throws<ArgumentException>(() => Click(form, "saveImageMenuItem"));
            Assert.False(File.Exists(path));

            AppDriver.OnDialog(dialog => AnswerFileDialog(dialog, emf));
            Click(form, "saveImageMenuItem");
            Assert.False(File.ReadAllBytes(emf).Take(4).SequenceEqual(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }));

            Clipboard.Clear();
            Click(form, "copyImageMenuItem");
            Assert.True(Clipboard.ContainsImage());
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    [Fact]
    public void ExcelExport_TemplateWithoutMarkers_WarnsAndWritesNothing()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        string template = Path.Combine(Path.GetTempPath(), "h8-plain.xlsx");
        string output = Path.Combine(Path.GetTempPath(), "h8-out.xlsx");
        File.Delete(output);
        try
        {
            using (XLWorkbook book = new XLWorkbook())
            {
                book.AddWorksheet("Links").Cell(1, 1).Value = "no markers here";
                book.SaveAs(template);
            }
            Queue<string> answers = new Queue<string>(new[] { template, output });
            AppDriver.OnDialog(dialog =>
            {
                if (dialog.GetType().Name == "DialogForm")
                {
                    return AnswerFileDialog(dialog, answers.Dequeue());
                }
                return false;
            });

            Click(form, "newWorkbookMenuItem");
            AppDriver.PumpFor(300);

            Assert.Contains(AppDriver.Dialogs, text => text.StartsWith(ResourceStrings.LoadText102()));
            Assert.False(File.Exists(output));
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>
    /// A template whose cells hold the marker texts (the ids the StringTable stand-in returns) gets
    /// through the marker check and the rows; both exports then stop at the map picture (Mono cannot
    /// save a Metafile as PNG), which ExportWorkbook reports, before anything is saved.
    /// </summary>
    [Fact]
    public void ExcelExport_TemplateWithMarkers_StopsAtMapPicture()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        string template = Path.Combine(Path.GetTempPath(), "h8-template.xlsx");
        string existing = Path.Combine(Path.GetTempPath(), "h8-existing.xlsx");
        string output = Path.Combine(Path.GetTempPath(), "h8-new.xlsx");
        File.Delete(output);
        try
        {
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.AddWorksheet("Links");
                // The texts the StringTable stand-in returns for the five marker names.
                sheet.Cell(1, 1).Value = 435779048.ToString();
                sheet.Cell(1, 5).Value = 435779066.ToString();
                sheet.Cell(2, 1).Value = 435778844.ToString();
                sheet.Cell(4, 1).Value = 435778822.ToString();
                sheet.Cell(6, 1).Value = 435778833.ToString();
                book.SaveAs(template);
            }
            using (XLWorkbook book = new XLWorkbook())
            {
                book.AddWorksheet("First");
                book.SaveAs(existing);
            }
            Queue<string> answers = new Queue<string>(new[] { template, output, template, existing });
            List<string> errors = new List<string>();
            AppDriver.OnDialog(dialog =>
            {
                if (dialog is AboutForm)
                {
                    errors.Add(((AboutForm)dialog).MessageText);
                    dialog.DialogResult = DialogResult.OK;
                    return true;
                }
                return AnswerFileDialog(dialog, answers.Dequeue());
            });

            Click(form, "newWorkbookMenuItem");
            AppDriver.Pump(() => errors.Count == 1);
            Click(form, "addSheetMenuItem");
            AppDriver.Pump(() => errors.Count == 2);

            Assert.All(errors, text => Assert.StartsWith(ResourceStrings.LoadText049(), text));
            Assert.All(errors, text => Assert.Contains(nameof(ArgumentException), text));
            Assert.DoesNotContain(AppDriver.Dialogs, text => text.StartsWith(ResourceStrings.LoadText102()));
            Assert.Equal(new[] { "private/", "tag/" }, MainForm.LinkStore.Exceptions.GetList().Select(item => item.GetText()));
            Assert.False(File.Exists(output));
            using (XLWorkbook book = new XLWorkbook(existing))
            {
                Assert.Equal(1, book.Worksheets.Count);
            }
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    [Fact]
    public void SampleDiagram_RunsAndEndsWithEmptyMap()
    {
        MainForm form = AppDriver.Start(f => WriteSite(f));
        try
        {
            Assert.NotEmpty(AppDriver.Get<FlowDesignerPanel>(form, "flowHost").GetDiagram().Items);

            // The item is shown only in the admin build (EnableDebugFeatures), so its handler is called.
            AppDriver.Call(form, "AdminMenuItem_Click", null, EventArgs.Empty);
            Assert.NotNull(AppDriver.Get<BackgroundJob>(form, "flowTask"));

            AppDriver.Pump(() => AppDriver.Get<BackgroundJob>(form, "flowTask") == null);
            Assert.Empty(AppDriver.Get<FlowDesignerPanel>(form, "flowHost").GetDiagram().Items);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }
}
