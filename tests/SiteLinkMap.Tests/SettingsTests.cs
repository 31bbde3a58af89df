using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lassalle.Flow;
using Xunit;

/// <summary>
/// The site settings form and its dialogs, the error dialog, and the two public parts nothing opens
/// (ProgressForm2, PathPicker).
/// </summary>
public class SettingsTests
{
    private const string Site = "http://127.0.0.1:8000/";

    private static void Click(object form, string button)
    {
        AppDriver.Get<Button>(form, button).PerformClick();
    }

    /// <summary>One site with its sitemap name set (else closing the form warns about it).</summary>
    private static MainForm StartWithSites(params string[] urls)
    {
        return AppDriver.Start(f =>
        {
            foreach (string url in urls)
            {
                f.Config.siteInfoList.Add(new MainForm.SiteInfo { url = url, name = url, siteMapFileName = "sitemap.xml", addDefaultIgnorePageUrl = false, useTestMode = true });
            }
            AppDriver.Call(f, "SaveConfig");
        });
    }

    /// <summary>
    /// Opens the settings with the settings button, runs <paramref name="edit"/> on the form and
    /// closes it; a text input gets <paramref name="input"/>, <paramref name="other"/> answers the
    /// rest.
    /// </summary>
    private static void EditSettings(MainForm form, Action<SiteMapSettingsForm> edit, string input = "", Func<Form, bool> other = null)
    {
        AppDriver.OnDialog(dialog =>
        {
            if (dialog is SiteMapSettingsForm settings)
            {
                settings.BeginInvoke((Action)(() =>
                {
                    edit(settings);
                    settings.Close();
                }));
                return true;
            }
            if (dialog.GetType().Name == "TextInputDialog")
            {
                dialog.GetType().GetProperty("Value").SetValue(dialog, input);
                dialog.DialogResult = DialogResult.OK;
                return true;
            }
            return other != null && other(dialog);
        });
        AppDriver.Call(form, "SettingButton_Click", null, EventArgs.Empty);
    }

    private static void AddIgnoredPage(SiteMapSettingsForm settings)
    {
        AppDriver.Get<TabControl>(settings, "cfg_tabControl").SelectedIndex = 1;
        Click(AppDriver.Get<ListEditor>(settings, "gzi_ignorePageUrlList"), "myAddButton");
    }

    /// <summary>
    /// An ignored page URL and a new page limit are saved to the settings file and mark the site
    /// for a full update; opening the form alone marks nothing.
    /// </summary>
    [Fact]
    public void Settings_IgnoredPageAndPageLimit_SavedAndMarkedReload()
    {
        MainForm form = StartWithSites(Site);
        try
        {
            MainForm.UpdateFlags atOpen = 0;
            EditSettings(form, settings =>
            {
                atOpen = form.Config.siteInfoList[0].updateFlag;
                AddIgnoredPage(settings);
                AppDriver.Get<NumericUpDown>(settings, "cfg_limitPageCount").Value = 200;
            }, "/private/");

            Assert.Equal((MainForm.UpdateFlags)0, atOpen & MainForm.UpdateFlags.Reload);
            MainForm.SiteInfo site = form.Config.siteInfoList[0];
            Assert.Equal(new[] { "private" }, site.ignorePageUrlList);
            Assert.Equal(200, site.limitPageCount);
            Assert.True((site.updateFlag & MainForm.UpdateFlags.Reload) != 0);
            string saved = File.ReadAllText(form.ConfigPath);
            Assert.Contains("<string>private</string>", saved);
            Assert.Contains("<limitPageCount>200</limitPageCount>", saved);
            Assert.Contains("Reload", saved);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>
    /// The category prefix box keeps what is typed; the site gets it trimmed, or the default
    /// when the box is empty.
    /// </summary>
    [Fact]
    public void Settings_CategoryPrefix_BoxKeepsTypedText()
    {
        MainForm form = StartWithSites(Site);
        try
        {
            string[] shown = new string[2];
            string[] stored = new string[2];
            EditSettings(form, settings =>
            {
                TextBox box = AppDriver.Get<TextBox>(settings, "idx_categoryPrefix");
                foreach (int i in new[] { 0, 1 })
                {
                    box.Text = i == 0 ? "" : "/cat ";
                    shown[i] = box.Text;
                    stored[i] = form.Config.siteInfoList[0].categoryPrefix;
                }
            });

            Assert.Equal(new[] { "", "/cat " }, shown);
            // The default prefix is a hidden string: the StringTable stand-in gives its id.
            Assert.Equal(new[] { "435776946", "/cat" }, stored);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>An empty ignored page URL gets the form's warning and is not added.</summary>
    [Fact]
    public void Settings_EmptyIgnoredPage_WarnedAndNotAdded()
    {
        MainForm form = StartWithSites(Site);
        try
        {
            EditSettings(form, AddIgnoredPage, "  /  ");

            Assert.Contains(AppDriver.Dialogs, text => text.StartsWith(ResourceStrings.LoadText013()));
            Assert.Empty(form.Config.siteInfoList[0].ignorePageUrlList);
            Assert.Equal((MainForm.UpdateFlags)0, form.Config.siteInfoList[0].updateFlag & MainForm.UpdateFlags.Reload);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>Choosing an article colour in the picker recolours the map shown at once.</summary>
    [Fact]
    public void Settings_ArticleColour_RecoloursMap()
    {
        MainForm form = AppDriver.Start(MapTests.WriteSampleSite);
        try
        {
            AddFlow flow = AppDriver.Get<FlowDesignerPanel>(form, "flowHost").GetDiagram();
            Color[] shown = null;
            EditSettings(form, settings =>
            {
                AppDriver.Call(settings, "pcb_ArticleColor_Click", null, EventArgs.Empty);
                shown = flow.Items.OfType<Node>().Where(n => ((MainForm.NodeTag)n.Tag).Url != MapTests.Category).Select(n => n.FillColor).ToArray();
            }, other: dialog =>
            {
                if (!(dialog is ColorPickerForm))
                {
                    return false;
                }
                DataGridView grid = AppDriver.Get<DataGridView>(dialog, "myDataGrid");
                grid.ClearSelection();
                grid.Rows[Enumerable.Range(0, grid.RowCount).First(i => grid[0, i].Style.BackColor == Color.Blue)].Selected = true;
                Click(dialog, "myOKButton");
                return true;
            });

            Assert.NotEmpty(shown);
            Assert.All(shown, color => Assert.Equal(Color.Blue, color));
            Assert.Equal(Color.Blue, (Color)form.Config.articleColor);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>The all-settings view lists every site's settings.</summary>
    [Fact]
    public void Settings_ShowAll_ListsEverySite()
    {
        MainForm form = StartWithSites(Site + "a/", Site + "b/");
        try
        {
            string content = null;
            EditSettings(form, settings => Click(settings, "btn_ShowAllSettings"), other: dialog =>
            {
                if (!(dialog is CopyTextDialog))
                {
                    return false;
                }
                content = ((CopyTextDialog)dialog).Content;
                return false;
            });

            Assert.Contains(Site + "a/", content);
            Assert.Contains(Site + "b/", content);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>An error opens the error dialog with the message and the exception; Copy puts it on the clipboard.</summary>
    [Fact]
    public void Error_OpensErrorDialog_CopyWorks()
    {
        MainForm form = StartWithSites(Site);
        try
        {
            string shown = null;
            string copied = null;
            AppDriver.OnDialog(dialog =>
            {
                if (!(dialog is AboutForm))
                {
                    return false;
                }
                dialog.BeginInvoke((Action)(() =>
                {
                    shown = AppDriver.Get<TextBox>(dialog, "textBox").Text;
                    Click(dialog, "btnCopy");
                    copied = Clipboard.GetText();
                    dialog.Close();
                }));
                return true;
            });
            AppDriver.Call(form, "OtherLog", "load failed", new InvalidOperationException("boom"));

            Assert.StartsWith("load failed" + Environment.NewLine, shown);
            Assert.Contains("boom", shown);
            Assert.Equal(shown, copied);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>ShowCentered shows the wait dialog modeless over its owner; a Cancel click is reported.</summary>
    [Fact]
    public void ProgressForm2_ShowCentered_ReportsCancel()
    {
        using (Form owner = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 600, 400) })
        using (ProgressForm2 wait = new ProgressForm2())
        {
            owner.Show();
            wait.ShowCentered(owner, "working");
            AppDriver.PumpFor(100);

            Assert.True(wait.Visible);
            Assert.False(wait.Modal);
            Assert.Same(owner, wait.Owner);
            Assert.Equal(owner.Left + (owner.Width - wait.Width) / 2, wait.Left);
            Assert.False(wait.IsCancelRequested());
            Click(wait, "cancelButton");
            Assert.True(wait.IsCancelRequested());
        }
    }

    /// <summary>In open mode a dropped existing file is taken and a missing one is not; in save mode a folder is.</summary>
    [Fact]
    public void PathPicker_Drop_FollowsMode()
    {
        string file = Path.GetTempFileName();
        using (PathPicker picker = new PathPicker())
        {
            picker.SetOptions(new PathPicker.FileDialogOptions { IsSaveMode = false }, true);
            Drop(picker, file);
            Drop(picker, file + ".missing");
            Assert.Equal(file, picker.GetPath());

            picker.SetOptions(new PathPicker.FileDialogOptions { IsSaveMode = true }, true);
            Drop(picker, file);
            Assert.Equal(file, picker.GetPath());
            Drop(picker, Path.GetDirectoryName(file));
            Assert.Equal(Path.GetDirectoryName(file), picker.GetPath());
        }
        File.Delete(file);
    }

    private static void Drop(PathPicker picker, string path)
    {
        DataObject data = new DataObject(DataFormats.FileDrop, new[] { path });
        AppDriver.Call(picker, "pathTextBox_DragDrop", picker, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
    }
}
