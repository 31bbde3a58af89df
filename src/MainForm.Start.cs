using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

public sealed partial class MainForm
{
    /// <summary>
    /// Reads the settings and this installation's id, then starts loading the site data.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));

            using (StreamReader sr = new StreamReader(
                ConfigPath, new System.Text.UTF8Encoding(false)))
            {
                Config = (AppSettings)serializer.Deserialize(sr);
            }
        }
        catch (Exception ex)
        {
            // A missing file is a first start; an unreadable one is logged. Either way the
            // defaults are used.
            if (File.Exists(ConfigPath))
            {
                AppLogger.LogError(ResourceStrings.LoadText068(), ex);
            }

            Config = new AppSettings();
        }

        // This installation's id is the token the ownership check looks for.
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UuidInfo));

            using (StreamReader sr = new StreamReader(
                CacheDirectory, new System.Text.UTF8Encoding(false)))
            {
                Identity = (UuidInfo)serializer.Deserialize(sr);
            }
        }
        catch (Exception)
        {
            Identity = new UuidInfo();
            Identity.Uuid = Guid.NewGuid().ToString();

            XmlSerializer serializer = new XmlSerializer(typeof(UuidInfo));

            using (StreamWriter sw = new StreamWriter(
                CacheDirectory, false,
                new System.Text.UTF8Encoding(false)))
            {
                serializer.Serialize(sw, Identity);
            }
        }

        SuccessToken = Identity.Uuid;

        // Without a site file this is the first start: the "not loaded" warning is not shown.
        SiteTableMissing = !File.Exists(SiteTablePath);

        // InitializeView took these from the defaults.
        ApplyColors();
        monitorClipboardMenuItem.Checked = Config.monitorClipboard;

        ApplyTabs();

        // user32 is missing off Windows: clipboard monitoring is then inert.
        try
        {
            AddClipboardFormatListener(Handle);
        }
        catch (Exception)
        {
        }

        RefreshTitle();
        UpdateButtons();

        // The wait dialog disables this window. Under Mono a window disabled during Load stays
        // disabled for the mouse, so the loading starts once the window is shown.
        Shown += (s, ev) => LoadSitesAsync();
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        UpdateJob?.RequestCancel();

        SaveConfig();

        try
        {
            RemoveClipboardFormatListener(Handle);
        }
        catch (Exception)
        {
        }
    }

    private void MainForm_ResizeBegin(object sender, EventArgs e)
    {
        SuspendLayout();
    }

    private void MainForm_ResizeEnd(object sender, EventArgs e)
    {
        ResumeLayout(true);
    }

    private void ExitButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void SettingButton_Click(object sender, EventArgs e)
    {
        OpenSiteSettings();
    }

    private void ConfigFileMenuItem_Click(object sender, EventArgs e)
    {
        if (UpdateJob == null)
        {
            EditSiteList();
        }
    }

    /// <summary>
    /// Opens the site settings; with no site yet the site list comes first. False when there is
    /// still no site.
    /// </summary>
    private bool OpenSiteSettings(bool isNewSite = false)
    {
        if (Config.siteInfoList.Count == 0 && EditSiteList() == false)
        {
            return false;
        }

        // A new site opens on the first page (ownership tag and connection test).
        if (isNewSite)
        {
            Config.configPage = 0;
        }

        SiteMapSettingsForm dialog = new SiteMapSettingsForm();
        dialog.Engine = this;
        dialog.ShowDialog(this);
        dialog.Dispose();

        // The flags that ask for a new site list or map are handled here and cleared; the others
        // stay for the next update.
        bool refillList = false;
        bool redraw = false;

        for (int p = 0; p < Config.siteInfoList.Count; ++p)
        {
            SiteInfo info = Config.siteInfoList[p];

            if ((info.updateFlag & UpdateFlags.SiteList) != 0)
            {
                refillList = true;
            }

            if (p == SiteIndex && (info.updateFlag & (UpdateFlags.Redraw | UpdateFlags.Relayout)) != 0)
            {
                redraw = true;
            }

            info.updateFlag &= ~(UpdateFlags.SiteList | UpdateFlags.Redraw | UpdateFlags.Relayout);
        }

        SaveConfig();

        if (refillList)
        {
            ApplyTabs();
        }

        if (redraw)
        {
            RedrawMap(false);
        }

        return true;
    }

    /// <summary>
    /// Edits the site list; returns whether any site exists.
    /// </summary>
    private bool EditSiteList()
    {
        SiteListDialog dialog = new SiteListDialog();
        dialog.Engine = this;

        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            SaveConfig();

            SyncSites();

            int index = Config.siteInfoList.FindIndex(info => info.url == dialog.SelectedUrl);

            if (index != -1)
            {
                SiteIndex = index;
            }

            ApplyTabs();
        }

        dialog.Dispose();

        return Config.siteInfoList.Count != 0;
    }

    private void SaveConfig()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));

        using (StreamWriter sw = new StreamWriter(
            ConfigPath, false,
            new System.Text.UTF8Encoding(false)))
        {
            serializer.Serialize(sw, Config);
        }
    }

    /// <summary>
    /// Refills the site box; once the site data is loaded the site SiteIndex is chosen.
    /// </summary>
    private void ApplyTabs()
    {
        // The site box's handler stays off while the box is emptied and filled.
        isInitialized = false;

        siteComboBox.Items.Clear();

        for (int p = 0; p < Config.siteInfoList.Count; ++p)
        {
            if (Config.siteInfoList[p].name != string.Empty)
            {
                siteComboBox.Items.Add(Config.siteInfoList[p].name);
            }
            else
            {
                siteComboBox.Items.Add(Config.siteInfoList[p].url);
            }
        }

        if (Sites != null && Links != null)
        {
            isInitialized = true;

            if (siteComboBox.Items.Count != 0)
            {
                SiteIndex = Math.Max(0, Math.Min(SiteIndex, siteComboBox.Items.Count - 1));

                siteComboBox.SelectedIndex = SiteIndex;
            }
        }

        if (siteComboBox.Items.Count == 0)
        {
            EnableMapControls(false);
        }

        UpdateButtons();
    }

    private void InitializeOptions()
    {
        cancelUpdateButton.Visible = false;
        loadProgress.Visible = false;
        statusLabel.Text = string.Empty;
        elapsedLabel.Text = string.Empty;
        showButton.Enabled = false;
        rebuildButton.Enabled = false;

        EnableMapControls(false);

        UpdateButtons();
    }

    private void SetTrayMode(bool toTray)
    {
        trayIcon.Visible = toTray;
        ShowInTaskbar = !toTray;

        // Hiding is left out otherwise: making the form visible here would load it too early.
        if (toTray)
        {
            Hide();
        }
    }

    /// <summary>
    /// Program name and version, a newer version if one was found, and the chosen site.
    /// </summary>
    private void RefreshTitle()
    {
        string title = AppDefaults.DefaultSuffix + " " + GetVersionText();

        if (LatestVersion > GetVersionNumber())
        {
            title += " (" + (LatestVersion / 10000) + "." + (LatestVersion / 100 % 100) + "." + (LatestVersion % 100) + ")";
        }

        if (siteComboBox.SelectedIndex >= 0)
        {
            title += " - " + siteComboBox.Text;
        }

        Text = title;
    }

    /// <summary>
    /// Update and settings need a chosen site and no update running.
    /// </summary>
    private void UpdateButtons()
    {
        // FinishCrawl calls this before it clears UpdateJob; the update has finished by then.
        bool enabled = siteComboBox.SelectedIndex >= 0 && (UpdateJob == null || layoutCache.Finished);

        updateButton.Enabled = enabled;
        settingsButton.Enabled = enabled;

        UpdateNavButtons();
    }

    /// <summary>
    /// Map and link list controls; turning them off also clears what they show.
    /// </summary>
    private void EnableMapControls(bool enabled)
    {
        flowHost.Enabled = enabled;
        urlBox.Enabled = enabled;
        pasteButton.Enabled = enabled;
        printButton.Enabled = enabled;
        itemGrid.Enabled = enabled;
        detailGrid.Enabled = enabled;
        exportImageMenuItem.Enabled = enabled;
        copyAllMenuItem.Enabled = enabled;
        newWorkbookMenuItem.Enabled = enabled;
        addSheetMenuItem.Enabled = enabled;
        copyUrlMenuItem.Enabled = enabled;
        copyTitleAndUrlMenuItem.Enabled = enabled;

        if (enabled == false)
        {
            flowHost.GetDiagram().Clear();
            Items.Data.GetEntries().Clear();
            itemGrid.RowCount = 0;
            detailGrid.RowCount = 0;
        }
    }

    public void ShowErrorMessage(string message)
    {
        AboutForm dialog = new AboutForm();
        dialog.HelpLinks = this;
        dialog.MessageText = message;
        dialog.ShowDialog(this);
        dialog.Dispose();
    }

    private void OtherLog(string message)
    {
        ShowErrorMessage(message);
    }

    private void OtherLog(string message, Exception ex)
    {
        ShowErrorMessage(message + Environment.NewLine + ex);
    }

    private void LogException(string message, Exception ex)
    {
        OtherLog(message, ex);
    }

    public void ReportException(string message, Exception ex)
    {
        OtherLog(message, ex);
    }
}
