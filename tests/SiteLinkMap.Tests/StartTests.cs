using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The start-up job and the site list dialog.
/// </summary>
public class StartTests
{
    private const string Site = "http://127.0.0.1:8000/";

    private static void Click(object form, string button)
    {
        AppDriver.Get<Button>(form, button).PerformClick();
    }

    private static int siteListAt;

    /// <summary>
    /// Answers the site list dialog (runs <paramref name="edit"/> on it, then Save), the text
    /// input with <paramref name="newUrl"/> and message boxes with Yes; the settings form and other
    /// dialogs are closed.
    /// </summary>
    private static void AnswerSiteList(string newUrl, Action<Form> edit)
    {
        siteListAt = -1;
        AppDriver.OnDialog(dialog =>
        {
            if (dialog is SiteListDialog)
            {
                siteListAt = AppDriver.Dialogs.Count - 1;
                dialog.BeginInvoke((Action)(() =>
                {
                    edit(dialog);
                    Click(dialog, "saveButton");
                }));
                return true;
            }
            if (dialog is SiteMapSettingsForm)
            {
                // Closed from the message loop: its closing opens the error dialog.
                dialog.BeginInvoke((Action)dialog.Close);
                return true;
            }
            if (dialog.GetType().Name == "TextInputDialog")
            {
                dialog.GetType().GetProperty("Value").SetValue(dialog, newUrl);
                dialog.DialogResult = DialogResult.OK;
                return true;
            }
            if (dialog.GetType().Name == "MessageBoxForm")
            {
                dialog.DialogResult = DialogResult.Yes;
                return true;
            }
            return false;
        });
    }

    /// <summary>
    /// First start without data files: the no-site message, then the site list; a site added
    /// there is in the site box and the saved settings, and still there after a restart.
    /// </summary>
    [Fact]
    public void FirstStart_SiteAddedInSiteList_IsKept()
    {
        MainForm form = AppDriver.Start(f => AnswerSiteList(Site, d => Click(d, "newButton")));
        ToolStripComboBox box = AppDriver.Get<ToolStripComboBox>(form, "siteComboBox");
        string saved;
        try
        {
            Assert.Equal(ResourceStrings.LoadText104(), AppDriver.Dialogs[0]);
            Assert.Equal(1, siteListAt);
            Assert.Equal(Site, form.Config.siteInfoList.Single().url);
            Assert.Equal(new object[] { form.Config.siteInfoList[0].name }, box.Items.Cast<object>());
            Assert.Equal(0, box.SelectedIndex);
            saved = File.ReadAllText(form.ConfigPath);
            Assert.Contains(Site, saved);
        }
        finally
        {
            AppDriver.Close(form);
        }

        // AppDriver.Start removes the data files: the saved settings are put back as a restart finds them.
        form = AppDriver.Start(f => File.WriteAllText(f.ConfigPath, saved));
        try
        {
            Assert.Empty(AppDriver.Dialogs);
            Assert.Equal(Site, form.Config.siteInfoList.Single().url);
            Assert.Equal(1, AppDriver.Get<ToolStripComboBox>(form, "siteComboBox").Items.Count);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>
    /// At start the cached site tables follow the order of the configured sites, also when a
    /// cached URL differs from its configured one only in case.
    /// </summary>
    [Fact]
    public void Start_SiteTablesFollowConfiguredOrder()
    {
        MainForm form = AppDriver.Start(f =>
        {
            f.Config.siteInfoList.Add(new MainForm.SiteInfo { url = Site + "a/", name = "a" });
            f.Config.siteInfoList.Add(new MainForm.SiteInfo { url = Site + "b/", name = "b" });
            AppDriver.Call(f, "SaveConfig");
            f.Sites = new MainForm.SiteTable();
            f.Sites.siteList.Add(new MainForm.UrlTable("HTTP://127.0.0.1:8000/B/"));
            f.Sites.siteList.Add(new MainForm.UrlTable(Site + "a/"));
            f.SaveSites(f.SiteTablePath);
        });
        try
        {
            Assert.Equal(new[] { Site + "a/", "HTTP://127.0.0.1:8000/B/" }, form.Sites.siteList.Select(t => t.siteUrl));
        }
        finally
        {
            AppDriver.Close(form);
        }
    }

    /// <summary>
    /// The site list's save: deleted, moved and added sites give the new order, a kept site keeps
    /// its settings, the file is written and the added (selected) site is chosen in the site box.
    /// </summary>
    [Fact]
    public void SiteList_Save_RewritesSitesInListOrder()
    {
        MainForm form = AppDriver.Start(f =>
        {
            foreach (string name in new[] { "a", "b", "c" })
            {
                f.Config.siteInfoList.Add(new MainForm.SiteInfo { url = Site + name + "/", name = name, maxNodeCount = 42 });
            }
            AppDriver.Call(f, "SaveConfig");
        });
        try
        {
            AnswerSiteList(Site + "d", d =>
            {
                ListBox list = AppDriver.Get<ListBox>(d, "siteListbox");
                list.ClearSelected();
                list.SetSelected(2, true);
                Click(d, "deleteButton");
                list.ClearSelected();
                list.SetSelected(1, true);
                Click(d, "upButton");
                Click(d, "newButton");
            });
            AppDriver.Call(form, "ConfigFileMenuItem_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { Site + "b/", Site + "a/", Site + "d/" }, form.Config.siteInfoList.Select(s => s.url));
            Assert.Equal(42, form.Config.siteInfoList[1].maxNodeCount);
            Assert.Equal(100, form.Config.siteInfoList[2].maxNodeCount);
            Assert.Contains(Site + "d/", File.ReadAllText(form.ConfigPath));
            Assert.DoesNotContain(Site + "c/", File.ReadAllText(form.ConfigPath));
            ToolStripComboBox box = AppDriver.Get<ToolStripComboBox>(form, "siteComboBox");
            Assert.Equal(3, box.Items.Count);
            Assert.Equal(2, box.SelectedIndex);
        }
        finally
        {
            AppDriver.Close(form);
        }
    }
}
