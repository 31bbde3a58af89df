using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using log4net;


public sealed class SiteMapSettingsForm : BaseForm {
    string strCurrentUrl;
    string fetchResult;
    string fetchError;
    BackgroundJob backgroundJob;

    public MainForm Engine;

    int selectedSite;

    bool isLoaded;

    public bool isDirty;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl cfg_tabControl;
    private System.Windows.Forms.TabPage basicConfigPage;
    private System.Windows.Forms.Panel panell;
    private System.Windows.Forms.TabPage siteInfoPage;
    private System.Windows.Forms.Panel pnSite;
    private System.Windows.Forms.Button idx_Ok;
    private System.Windows.Forms.TextBox idx_removeFromTitle;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.TextBox idx_siteName;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.TextBox idx_siteMapFileName;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.ComboBox idx_siteUrl;
    private System.Windows.Forms.CheckBox chk_NewVerDetection;
    private System.Windows.Forms.Button idx_Help;
    private System.Windows.Forms.GroupBox gpb_content;
    private System.Windows.Forms.GroupBox grp_ignorePage;
    private ListEditor gzi_ignorePageUrlList;
    private ListEditor gzi_mainContentTagList;
    private TextBox tbx_articleClass;

    private System.Windows.Forms.TextBox idx_categoryPrefix;
    private System.Windows.Forms.Label label3;

    private System.Windows.Forms.CheckBox chk_topPageOnly;
    private System.Windows.Forms.Label lbl_ArticleClass;

    private System.Windows.Forms.GroupBox gpb_siteInfo; 
    private System.Windows.Forms.GroupBox gpb_AutoColorSetting;
    private System.Windows.Forms.Label lbl_Highlight_sample;
    private System.Windows.Forms.Label lbl_HighlightColor;
    private System.Windows.Forms.Label lbl_category_sample;
    private System.Windows.Forms.Label lbl_CategoryColor;
    private System.Windows.Forms.Label lbl_article_sample;
    private System.Windows.Forms.Label lbl_ArticleColor;
    private System.Windows.Forms.PictureBox pcb_ArticleColor;
    private System.Windows.Forms.PictureBox pcb_HighlightColor;
    private System.Windows.Forms.PictureBox pcb_CategoryColor;
    private System.Windows.Forms.Button btn_Default;
    private GroupBox gpb_anchorLink;
    private ListEditor gzi_ignoreLinkList;
    private RangeTextBox gzi_maxNodeCount;
    private Label lbl_maxNodeCount;
    private GroupBox groupBox4;
    private CheckBox suppressManyNodes;
    private CheckBox suppressDuplicatedLink;
    private Label lbl_limitPageCount;
    private RangeTextBox cfg_limitPageCount;
    private CheckBox useTestMode;
    private Button btn_ShowAllSettings;
    private System.Windows.Forms.GroupBox gbx_ownershipTag;
    private System.Windows.Forms.Button btn_CopyTag;
    private System.Windows.Forms.Button btn_TestSite;
    private System.Windows.Forms.TextBox tbx_ownershipTag;
    private System.Windows.Forms.Label lbl_ownershipTag;
    private GroupBox grp_ignoreContent;
    private ListEditor cfg_ignoreContentTagList;

    public SiteMapSettingsForm()
    {
        InitializeComponent();
        RegisterForm(this, "SiteMapSettingsForm");
    }

    private void SiteMapSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        SaveSettings(false);
    }

    // 画面の内容を設定へ書き戻す
    private void SaveSettings(bool skipCheck)
    {
        Engine.Config.articleColor = pcb_ArticleColor.BackColor;
        Engine.Config.categoryColor = pcb_CategoryColor.BackColor;
        Engine.Config.highLightColor = pcb_HighlightColor.BackColor;
        Engine.Config.checkNewerVersion = chk_NewVerDetection.Checked;
        Engine.Config.configPage = cfg_tabControl.SelectedIndex;
        if (!skipCheck)
        {
            for (int i = 0; i < Engine.Config.siteInfoList.Count; i++)
            {
                if (Engine.Config.siteInfoList[i].siteMapFileName == StringTable.Get(435776927))
                {
                    Engine.ShowErrorMessage(ResourceStrings.LoadText070());
                    break;
                }
            }
        }
        int index = idx_siteUrl.SelectedIndex;
        if (index < 0)
        {
            return;
        }
        gzi_mainContentTagList.SaveItems(Engine.Config.siteInfoList[index].mainContentTagList);
        cfg_ignoreContentTagList.SaveItems(Engine.Config.siteInfoList[index].ignoreContentTagList);
        gzi_ignorePageUrlList.SaveItems(Engine.Config.siteInfoList[index].ignorePageUrlList);
        gzi_ignoreLinkList.SaveItems(Engine.Config.siteInfoList[index].ignoreLinkUrlList);
        if (gzi_mainContentTagList.HasUnsavedChanges() || cfg_ignoreContentTagList.HasUnsavedChanges() || gzi_ignorePageUrlList.HasUnsavedChanges() || gzi_ignoreLinkList.HasUnsavedChanges())
        {
            Engine.Config.siteInfoList[index].updateFlag |= MainForm.UpdateFlags.Reload;
        }
    }

    private void LoadMainContentTags()
    {
        gzi_mainContentTagList.LoadItems(Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].mainContentTagList);
        gzi_mainContentTagList.UpdateButtons(false);
    }

    private void LoadIgnoreContentTags()
    {
        cfg_ignoreContentTagList.LoadItems(Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].ignoreContentTagList);
        cfg_ignoreContentTagList.UpdateButtons(false);
    }

    private void LoadIgnorePageUrls()
    {
        if (Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].addDefaultIgnorePageUrl)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].addDefaultIgnorePageUrl = false;
            if (Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].ignorePageUrlList.Count == 0)
            {
                Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].ignorePageUrlList.Add(StringTable.Get(435776946));
            }
        }
        gzi_ignorePageUrlList.LoadItems(Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].ignorePageUrlList);
        gzi_ignorePageUrlList.UpdateButtons(false);
    }

    private void LoadIgnoreLinkUrls()
    {
        gzi_ignoreLinkList.LoadItems(Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].ignoreLinkUrlList);
        gzi_ignoreLinkList.UpdateButtons(false);
    }

    // 選択中のサイト情報を画面に表示する
    private void ShowSiteInfo()
    {
        int index = idx_siteUrl.SelectedIndex;
        idx_siteUrl.Text = Engine.Config.siteInfoList[index].url;
        idx_siteMapFileName.Text = Engine.Config.siteInfoList[index].siteMapFileName;
        idx_siteName.Text = Engine.Config.siteInfoList[index].name;
        idx_removeFromTitle.Text = Engine.Config.siteInfoList[index].removeFromTitle;
        idx_categoryPrefix.Text = Engine.Config.siteInfoList[index].categoryPrefix;
        tbx_articleClass.Text = Engine.Config.siteInfoList[index].articleClass;
        chk_topPageOnly.Checked = Engine.Config.siteInfoList[index].topPageOnly;
        gzi_maxNodeCount.SetValue(Engine.Config.siteInfoList[index].maxNodeCount);
        suppressManyNodes.Checked = Engine.Config.siteInfoList[index].suppressManyNodesError;
        suppressDuplicatedLink.Checked = Engine.Config.siteInfoList[index].suppressDuplicatedLinks;
        useTestMode.Checked = Engine.Config.siteInfoList[index].useTestMode;
        cfg_limitPageCount.SetValue(Engine.Config.siteInfoList[index].limitPageCount);
        cfg_limitPageCount.Enabled = useTestMode.Checked;
        LoadMainContentTags();
        LoadIgnoreContentTags();
        LoadIgnorePageUrls();
        LoadIgnoreLinkUrls();
    }

    private void siteMapOk_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void siteMapHelp_Click(object sender, EventArgs e)
    {
        Process.Start(Engine.BuildPageUrl(StringTable.Get(435776994)));
    }

    private void cfg_limitPageCount_ValueChanged(object sender, EventArgs e)
    {
        Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].limitPageCount = cfg_limitPageCount.GetIntValue();
        Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Reload;
    }

    private void idx_siteUrl_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            gzi_mainContentTagList.SaveItems(Engine.Config.siteInfoList[selectedSite].mainContentTagList);
            cfg_ignoreContentTagList.SaveItems(Engine.Config.siteInfoList[selectedSite].ignoreContentTagList);
            gzi_ignorePageUrlList.SaveItems(Engine.Config.siteInfoList[selectedSite].ignorePageUrlList);
            gzi_ignoreLinkList.SaveItems(Engine.Config.siteInfoList[selectedSite].ignoreLinkUrlList);
            if (gzi_mainContentTagList.HasUnsavedChanges() || cfg_ignoreContentTagList.HasUnsavedChanges() || gzi_ignorePageUrlList.HasUnsavedChanges() || gzi_ignoreLinkList.HasUnsavedChanges())
            {
                Engine.Config.siteInfoList[selectedSite].updateFlag |= MainForm.UpdateFlags.Reload;
            }
            ShowSiteInfo();
            selectedSite = idx_siteUrl.SelectedIndex;
        }
    }

    private void idx_siteMapFileName_TextChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].siteMapFileName = idx_siteMapFileName.Text;
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.SiteList | MainForm.UpdateFlags.Reload;
        }
    }

    private void idx_siteName_TextChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].name = idx_siteName.Text;
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.SiteList | MainForm.UpdateFlags.Redraw;
        }
    }

    private void idx_removeFromTitle_TextChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].removeFromTitle = idx_removeFromTitle.Text;
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.SiteList | MainForm.UpdateFlags.Redraw;
        }
    }

    private void idx_categoryPrefix_TextChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            string prefix = idx_categoryPrefix.Text.Trim();
            if (prefix == string.Empty)
            {
                prefix = StringTable.Get(435776946);
            }
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].categoryPrefix = prefix;
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Reload;
        }
    }

    private void tbx_articleClass_TextChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].articleClass = tbx_articleClass.Text.Trim();
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Reload;
        }
    }

    private void chk_topPageOnly_CheckedChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].topPageOnly = chk_topPageOnly.Checked;
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Reload;
        }
    }

    private void suppressManyNodes_CheckedChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].suppressManyNodesError = suppressManyNodes.Checked;
        }
    }

    private void useTestMode_CheckedChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].useTestMode = useTestMode.Checked;
            cfg_limitPageCount.Enabled = useTestMode.Checked;
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Reload;
        }
    }

    private void suppressDuplicatedLink_CheckedChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].suppressDuplicatedLinks = suppressDuplicatedLink.Checked;
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Relayout;
        }
    }

    private void gzi_maxNodeCount_ValueChanged(object sender, EventArgs e)
    {
        if (isLoaded)
        {
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].maxNodeCount = gzi_maxNodeCount.GetIntValue();
            Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Redraw;
        }
    }

    private bool IsValidTag(string text)
    {
        if (text.Contains(StringTable.Get(435776963)) || text.Contains(StringTable.Get(435776971)))
        {
            return false;
        }
        if (!text.Contains(StringTable.Get(435774377)))
        {
            return false;
        }
        if (text.Length == 0)
        {
            return false;
        }
        return true;
    }

    // 前後の空白と、先頭・末尾の '/' を取り除く
    private string TrimSlashes(string text)
    {
        text = text.Trim();
        while (text.Length >= 1 && text[0] == '/')
        {
            text = text.Substring(1);
        }
        while (text.Length >= 1 && text[text.Length - 1] == '/')
        {
            text = text.Substring(0, text.Length - 1);
        }
        return text;
    }

    private bool IsValidUrlPattern(string text)
    {
        if (text.Contains(StringTable.Get(435776963)) || text.Contains(StringTable.Get(435776971)))
        {
            return false;
        }
        if (text.Length == 0)
        {
            return false;
        }
        return true;
    }

    private void ShowInvalidInput(string message, string text)
    {
        MessageBox.Show(this, message + StringTable.Get(435776979) + text + StringTable.Get(435776986), AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    private void AddListItem(ListEditor editor, string prompt, int maxLength, bool isUrl, string errorMessage)
    {
        TextInputDialog dialog = new TextInputDialog();
        dialog.Prompt = prompt;
        dialog.MaxLength = maxLength;
        dialog.Value = string.Empty;
        dialog.ShowDialog(this);
        if (dialog.DialogResult == DialogResult.OK)
        {
            string text = isUrl ? TrimSlashes(dialog.Value) : dialog.Value.Trim();
            bool valid = isUrl ? IsValidUrlPattern(text) : IsValidTag(text);
            if (!valid)
            {
                ShowInvalidInput(errorMessage, text);
            }
            else
            {
                editor.GetListBox().Items.Add(text);
                editor.GetListBox().ClearSelected();
                editor.GetListBox().SetSelected(editor.GetListBox().Items.Count - 1, true);
                editor.UpdateButtons(true);
            }
        }
        dialog.Dispose();
    }

    private void EditListItem(ListEditor editor, string prompt, int maxLength, bool isUrl, string errorMessage)
    {
        if (editor.GetListBox().SelectedIndices.Count != 1)
        {
            return;
        }
        int index = editor.GetListBox().SelectedIndices[0];
        if (index < 0 || index >= editor.GetListBox().Items.Count)
        {
            return;
        }
        TextInputDialog dialog = new TextInputDialog();
        dialog.Prompt = prompt;
        dialog.MaxLength = maxLength;
        dialog.Value = (string)editor.GetListBox().Items[index];
        dialog.ShowDialog(this);
        if (dialog.DialogResult == DialogResult.OK)
        {
            string text = isUrl ? TrimSlashes(dialog.Value) : dialog.Value.Trim();
            bool valid = isUrl ? IsValidUrlPattern(text) : IsValidTag(text);
            if (!valid)
            {
                ShowInvalidInput(errorMessage, text);
            }
            else
            {
                editor.GetListBox().Items[index] = text;
            }
            editor.UpdateButtons(true);
        }
        dialog.Dispose();
    }

    private void AddMainContentTag(object sender, EventArgs e)
    {
        AddListItem(gzi_mainContentTagList, ResourceStrings.LoadText052(), AppDefaults.MaxContentTagLength, false, ResourceStrings.LoadText014());
    }

    private void EditMainContentTag(object sender, EventArgs e)
    {
        EditListItem(gzi_mainContentTagList, ResourceStrings.LoadText052(), AppDefaults.MaxContentTagLength, false, ResourceStrings.LoadText014());
    }

    private void AddIgnoreContentTag(object sender, EventArgs e)
    {
        AddListItem(cfg_ignoreContentTagList, ResourceStrings.LoadText050(), AppDefaults.MaxContentTagLength, false, ResourceStrings.LoadText014());
    }

    private void EditIgnoreContentTag(object sender, EventArgs e)
    {
        EditListItem(cfg_ignoreContentTagList, ResourceStrings.LoadText050(), AppDefaults.MaxContentTagLength, false, ResourceStrings.LoadText014());
    }

    private void AddIgnorePageUrl(object sender, EventArgs e)
    {
        AddListItem(gzi_ignorePageUrlList, ResourceStrings.LoadText051(), AppDefaults.MaxIgnorePageUrlLength, true, ResourceStrings.LoadText013());
    }

    private void EditIgnorePageUrl(object sender, EventArgs e)
    {
        EditListItem(gzi_ignorePageUrlList, ResourceStrings.LoadText051(), AppDefaults.MaxIgnorePageUrlLength, true, ResourceStrings.LoadText013());
    }

    private void AddIgnoreLinkUrl(object sender, EventArgs e)
    {
        AddListItem(gzi_ignoreLinkList, ResourceStrings.LoadText053(), AppDefaults.MaxIgnoreLinkUrlLength, true, ResourceStrings.LoadText017());
    }

    private void EditIgnoreLinkUrl(object sender, EventArgs e)
    {
        EditListItem(gzi_ignoreLinkList, ResourceStrings.LoadText053(), AppDefaults.MaxIgnoreLinkUrlLength, true, ResourceStrings.LoadText017());
    }

    // サイトに接続して確認用の文字列が取得できるか調べる
    private void btn_TestSite_Click(object sender, EventArgs e)
    {
        strCurrentUrl = idx_siteUrl.Text;
        fetchError = string.Empty;
        backgroundJob = new BackgroundJob(new BackgroundJob.JobAction(() =>
        {
            ElapsedTimer timer = new ElapsedTimer();
            fetchResult = Engine.FetchPageTitle(strCurrentUrl, out fetchError);
            while (timer.ElapsedMilliseconds() < AppDefaults.MinJobTimeMs)
            {
                Thread.Sleep(10);
            }
        }), new BackgroundJob.JobAction(OnConnectionTestProgress), new BackgroundJob.JobAction(OnConnectionTestCompleted));
        backgroundJob.SetCancelButtonVisible(false);
        backgroundJob.ShowMessage(this, ResourceStrings.LoadText176());
        backgroundJob.Start();
    }

    private void OnConnectionTestProgress()
    {
    }

    private void OnConnectionTestCompleted()
    {
        backgroundJob.CloseForm();
        if (fetchResult == Engine.SuccessToken)
        {
            MessageBox.Show(this, ResourceStrings.LoadText175() + strCurrentUrl, AppDefaults.DefaultSuffix, MessageBoxButtons.OK);
        }
        else if (fetchResult == string.Empty)
        {
            if (fetchError != string.Empty)
            {
                Engine.ShowErrorMessage(ResourceStrings.LoadText067() + strCurrentUrl + StringTable.Get(435776770) + fetchError);
            }
            else
            {
                MessageBox.Show(this, ResourceStrings.LoadText067() + strCurrentUrl, AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        else
        {
            MessageBox.Show(this, ResourceStrings.LoadText157() + strCurrentUrl + StringTable.Get(435776777) + fetchResult, AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        backgroundJob = null;
    }

    private void btn_CopyTag_Click(object sender, EventArgs e)
    {
        try
        {
            Clipboard.Clear();
            Clipboard.SetText(tbx_ownershipTag.Text);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ResourceStrings.LoadText061() + StringTable.Get(435777018) + ex.Message, AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        MessageBox.Show(this, ResourceStrings.LoadText034(), AppDefaults.DefaultSuffix, MessageBoxButtons.OK);
    }

    private void PickColor(PictureBox pictureBox, ColorPickerForm.ColorTarget mode)
    {
        ColorPickerForm dialog = new ColorPickerForm();
        dialog.Owner = Engine;
        dialog.ColorMode = mode;
        dialog.SelectedColor = pictureBox.BackColor;
        dialog.ShowDialog(this);
        if (dialog.DialogResult == DialogResult.OK)
        {
            pictureBox.BackColor = dialog.SelectedColor;
            ApplyColorsToMap();
        }
        dialog.Dispose();
    }

    private void ColorButtonCategory_Click(object sender, EventArgs e)
    {
        PickColor(pcb_CategoryColor, ColorPickerForm.ColorTarget.Node);
    }

    private void pcb_HighlightColor_Click(object sender, EventArgs e)
    {
        PickColor(pcb_HighlightColor, ColorPickerForm.ColorTarget.Highlight);
    }

    private void pcb_ArticleColor_Click(object sender, EventArgs e)
    {
        PickColor(pcb_ArticleColor, ColorPickerForm.ColorTarget.Node);
    }

    private void ColorArticleChanged(object sender, EventArgs e)
    {
        lbl_article_sample.Text = ColorToText(pcb_ArticleColor.BackColor.ToString());
        UpdateDefaultColorsButton();
    }

    private void ColorCategoryChanged(object sender, EventArgs e)
    {
        lbl_category_sample.Text = ColorToText(pcb_CategoryColor.BackColor.ToString());
        UpdateDefaultColorsButton();
    }

    private void ColorHighlightChanged(object sender, EventArgs e)
    {
        lbl_Highlight_sample.Text = ColorToText(pcb_HighlightColor.BackColor.ToString());
        UpdateDefaultColorsButton();
    }

    private string ColorToText(string text)
    {
        return text.Replace(StringTable.Get(435776678), string.Empty).Replace(StringTable.Get(435776688), string.Empty);
    }

    private void ClickDefaultButton(object sender, EventArgs e)
    {
        if (MessageBox.Show(this, ResourceStrings.LoadText150(), AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
        {
            pcb_ArticleColor.BackColor = AppDefaults.DefaultArticleColor;
            pcb_CategoryColor.BackColor = AppDefaults.DefaultCategoryColor;
            pcb_HighlightColor.BackColor = AppDefaults.DefaultHighlightColor;
            ApplyColorsToMap();
        }
    }

    // 既定の色のままなら「既定に戻す」ボタンを無効にする
    private void UpdateDefaultColorsButton()
    {
        if (pcb_ArticleColor.BackColor.Equals(AppDefaults.DefaultArticleColor)
            && pcb_CategoryColor.BackColor.Equals(AppDefaults.DefaultCategoryColor)
            && pcb_HighlightColor.BackColor.Equals(AppDefaults.DefaultHighlightColor))
        {
            btn_Default.Enabled = false;
            return;
        }
        btn_Default.Enabled = true;
    }

    private void ApplyColorsToMap()
    {
        if (Engine.HasSiteMap() && Engine.UpdateJob == null)
        {
            Engine.Config.articleColor = pcb_ArticleColor.BackColor;
            Engine.Config.categoryColor = pcb_CategoryColor.BackColor;
            Engine.Config.highLightColor = pcb_HighlightColor.BackColor;
            Engine.ApplyColors();
            if (!Engine.RedrawMap())
            {
                Engine.Config.siteInfoList[idx_siteUrl.SelectedIndex].updateFlag |= MainForm.UpdateFlags.Redraw;
            }
        }
    }

    // すべての設定内容を文字列にまとめて表示する
    private void btn_ShowAllSettings_Click(object sender, EventArgs e)
    {
        SaveSettings(true);
        string text = string.Empty;
        text += FormatLine(chk_NewVerDetection.Text, Engine.Config.checkNewerVersion.ToString());
        text += FormatLine(lbl_ArticleColor.Text, lbl_article_sample.Text);
        text += FormatLine(lbl_CategoryColor.Text, lbl_category_sample.Text);
        text += FormatLine(lbl_HighlightColor.Text, lbl_Highlight_sample.Text);
        for (int i = 0; i < Engine.Config.siteInfoList.Count; i++)
        {
            text += StringTable.Get(435776770);
            text += FormatLine(ResourceStrings.LoadText159(), Engine.Config.siteInfoList[i].url);
            text += FormatLine(label10.Text, Engine.Config.siteInfoList[i].name);
            text += FormatLine(label11.Text, Engine.Config.siteInfoList[i].siteMapFileName);
            text += FormatLine(label9.Text, Engine.Config.siteInfoList[i].removeFromTitle);
            text += FormatLine(label3.Text, Engine.Config.siteInfoList[i].categoryPrefix);
            text += FormatLine(lbl_ArticleClass.Text, Engine.Config.siteInfoList[i].articleClass);
            text += FormatLine(chk_topPageOnly.Text, Engine.Config.siteInfoList[i].topPageOnly.ToString());
            text += FormatLine(gpb_content.Text, Engine.Config.siteInfoList[i].mainContentTagList);
            text += FormatLine(grp_ignoreContent.Text, Engine.Config.siteInfoList[i].ignoreContentTagList);
            text += FormatLine(grp_ignorePage.Text, Engine.Config.siteInfoList[i].ignorePageUrlList);
            text += FormatLine(gpb_anchorLink.Text, Engine.Config.siteInfoList[i].ignoreLinkUrlList);
            text += FormatLine(lbl_maxNodeCount.Text, Engine.Config.siteInfoList[i].maxNodeCount.ToString());
            text += FormatLine(suppressManyNodes.Text, Engine.Config.siteInfoList[i].suppressManyNodesError.ToString());
            text += FormatLine(suppressDuplicatedLink.Text, Engine.Config.siteInfoList[i].suppressDuplicatedLinks.ToString());
            text += FormatLine(useTestMode.Text, Engine.Config.siteInfoList[i].useTestMode.ToString(), Engine.Config.siteInfoList[i].limitPageCount.ToString());
        }
        CopyTextDialog dialog = new CopyTextDialog() { Owner = Engine, Title = ResourceStrings.LoadText032(), Content = text };
        dialog.ShowDialog(this);
        dialog.Dispose();
    }

    private string FormatLine(string label, string value)
    {
        return label + StringTable.Get(435776790) + value + StringTable.Get(435776770);
    }

    private string FormatLine(string label, string value, string value2)
    {
        return label + StringTable.Get(435776790) + value + StringTable.Get(435776798) + value2 + StringTable.Get(435776770);
    }

    private string FormatLine(string label, List<string> values)
    {
        string text = label + StringTable.Get(435776790) + values.Count.ToString() + ResourceStrings.LoadText083() + StringTable.Get(435776770);
        for (int i = 0; i < values.Count; i++)
        {
            text = text + values[i] + StringTable.Get(435776770);
        }
        return text;
    }

    private void SiteMapSettingsForm_Load(object sender, EventArgs e)
    {
        tbx_ownershipTag.Text = string.Format(StringTable.Get(435776615), Engine.SuccessToken).Replace('\'', '"');
        chk_NewVerDetection.Checked = Engine.Config.checkNewerVersion;
        pcb_ArticleColor.BackColor = Engine.Config.articleColor;
        pcb_CategoryColor.BackColor = Engine.Config.categoryColor;
        pcb_HighlightColor.BackColor = Engine.Config.highLightColor;
        UpdateDefaultColorsButton();
        gzi_mainContentTagList.Configure(AppDefaults.MaxMainContentTags, new EventHandler(AddMainContentTag), new EventHandler(EditMainContentTag), ResourceStrings.LoadText146());
        cfg_ignoreContentTagList.Configure(AppDefaults.MaxIgnoreContentTags, new EventHandler(AddIgnoreContentTag), new EventHandler(EditIgnoreContentTag), ResourceStrings.LoadText146());
        gzi_ignorePageUrlList.Configure(AppDefaults.MaxIgnorePageUrls, new EventHandler(AddIgnorePageUrl), new EventHandler(EditIgnorePageUrl), ResourceStrings.LoadText145());
        gzi_ignoreLinkList.Configure(AppDefaults.MaxIgnoreLinkUrls, new EventHandler(AddIgnoreLinkUrl), new EventHandler(EditIgnoreLinkUrl), ResourceStrings.LoadText149());
        gzi_maxNodeCount.Configure(AppDefaults.NodeCountMinimum, AppDefaults.NodeCountMaximum, AppDefaults.NodeCountStep, true, new EventHandler(gzi_maxNodeCount_ValueChanged));
        cfg_limitPageCount.Configure(AppDefaults.PageCountMinimum, AppDefaults.PageCountMaximum, AppDefaults.PageCountStep, true, new EventHandler(cfg_limitPageCount_ValueChanged));
        selectedSite = 0;
        if (Engine.Config.siteInfoList.Count > 0)
        {
            for (int i = 0; i < Engine.Config.siteInfoList.Count; i++)
            {
                idx_siteUrl.Items.Add(Engine.Config.siteInfoList[i].url);
            }
            idx_siteUrl.Text = Engine.Config.siteInfoList[Engine.SiteIndex].url;
            selectedSite = idx_siteUrl.SelectedIndex;
            ShowSiteInfo();
        }
        else
        {
            btn_TestSite.Enabled = false;
            idx_siteMapFileName.Enabled = false;
            idx_siteName.Enabled = false;
            idx_removeFromTitle.Enabled = false;
            idx_categoryPrefix.Enabled = false;
            gpb_siteInfo.Enabled = false;
            gpb_content.Enabled = false;
            grp_ignorePage.Enabled = false;
            gpb_anchorLink.Enabled = false;
            groupBox4.Enabled = false;
        }
        cfg_tabControl.SelectedIndex = Engine.Config.configPage;
        isLoaded = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteMapSettingsForm));
        this.cfg_tabControl = new System.Windows.Forms.TabControl();
        this.basicConfigPage = new System.Windows.Forms.TabPage();
        this.panell = new System.Windows.Forms.Panel();
        this.gbx_ownershipTag = new System.Windows.Forms.GroupBox();
        this.btn_CopyTag = new System.Windows.Forms.Button();
        this.btn_TestSite = new System.Windows.Forms.Button();
        this.tbx_ownershipTag = new System.Windows.Forms.TextBox();
        this.lbl_ownershipTag = new System.Windows.Forms.Label();
        this.gpb_AutoColorSetting = new System.Windows.Forms.GroupBox();
        this.btn_Default = new System.Windows.Forms.Button();
        this.pcb_HighlightColor = new System.Windows.Forms.PictureBox();
        this.pcb_CategoryColor = new System.Windows.Forms.PictureBox();
        this.pcb_ArticleColor = new System.Windows.Forms.PictureBox();
        this.lbl_Highlight_sample = new System.Windows.Forms.Label();
        this.lbl_HighlightColor = new System.Windows.Forms.Label();
        this.lbl_category_sample = new System.Windows.Forms.Label();
        this.lbl_CategoryColor = new System.Windows.Forms.Label();
        this.lbl_article_sample = new System.Windows.Forms.Label();
        this.lbl_ArticleColor = new System.Windows.Forms.Label();
        this.chk_NewVerDetection = new System.Windows.Forms.CheckBox();
        this.siteInfoPage = new System.Windows.Forms.TabPage();
        this.pnSite = new System.Windows.Forms.Panel();
        this.grp_ignoreContent = new System.Windows.Forms.GroupBox();
        this.cfg_ignoreContentTagList = new ListEditor();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.lbl_limitPageCount = new System.Windows.Forms.Label();
        this.cfg_limitPageCount = new RangeTextBox();
        this.useTestMode = new System.Windows.Forms.CheckBox();
        this.suppressDuplicatedLink = new System.Windows.Forms.CheckBox();
        this.suppressManyNodes = new System.Windows.Forms.CheckBox();
        this.gzi_maxNodeCount = new RangeTextBox();
        this.lbl_maxNodeCount = new System.Windows.Forms.Label();
        this.gpb_anchorLink = new System.Windows.Forms.GroupBox();
        this.gzi_ignoreLinkList = new ListEditor();
        this.gpb_siteInfo = new System.Windows.Forms.GroupBox();
        this.chk_topPageOnly = new System.Windows.Forms.CheckBox();
        this.lbl_ArticleClass = new System.Windows.Forms.Label();
        this.tbx_articleClass = new System.Windows.Forms.TextBox();
        this.idx_categoryPrefix = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.grp_ignorePage = new System.Windows.Forms.GroupBox();
        this.gzi_ignorePageUrlList = new ListEditor();
        this.gpb_content = new System.Windows.Forms.GroupBox();
        this.gzi_mainContentTagList = new ListEditor();
        this.idx_removeFromTitle = new System.Windows.Forms.TextBox();
        this.label9 = new System.Windows.Forms.Label();
        this.idx_siteName = new System.Windows.Forms.TextBox();
        this.label10 = new System.Windows.Forms.Label();
        this.idx_siteMapFileName = new System.Windows.Forms.TextBox();
        this.label11 = new System.Windows.Forms.Label();
        this.idx_siteUrl = new System.Windows.Forms.ComboBox();
        this.idx_Ok = new System.Windows.Forms.Button();
        this.idx_Help = new System.Windows.Forms.Button();
        this.btn_ShowAllSettings = new System.Windows.Forms.Button();
        this.cfg_tabControl.SuspendLayout();
        this.basicConfigPage.SuspendLayout();
        this.panell.SuspendLayout();
        this.gbx_ownershipTag.SuspendLayout();
        this.gpb_AutoColorSetting.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pcb_HighlightColor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pcb_CategoryColor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pcb_ArticleColor)).BeginInit();
        this.siteInfoPage.SuspendLayout();
        this.pnSite.SuspendLayout();
        this.grp_ignoreContent.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.gpb_anchorLink.SuspendLayout();
        this.gpb_siteInfo.SuspendLayout();
        this.grp_ignorePage.SuspendLayout();
        this.gpb_content.SuspendLayout();
        this.SuspendLayout();
        // 
        // cfg_tabControl
        // 
        resources.ApplyResources(this.cfg_tabControl, "cfg_tabControl");
        this.cfg_tabControl.Controls.Add(this.basicConfigPage);
        this.cfg_tabControl.Controls.Add(this.siteInfoPage);
        this.cfg_tabControl.Name = "cfg_tabControl";
        this.cfg_tabControl.SelectedIndex = 0;
        // 
        // basicConfigPage
        // 
        resources.ApplyResources(this.basicConfigPage, "basicConfigPage");
        this.basicConfigPage.Controls.Add(this.panell);
        this.basicConfigPage.Name = "basicConfigPage";
        this.basicConfigPage.UseVisualStyleBackColor = true;
        // 
        // panell
        // 
        resources.ApplyResources(this.panell, "panell");
        this.panell.Controls.Add(this.gbx_ownershipTag);
        this.panell.Controls.Add(this.gpb_AutoColorSetting);
        this.panell.Controls.Add(this.chk_NewVerDetection);
        this.panell.Name = "panell";
        // 
        // gbx_ownershipTag
        // 
        resources.ApplyResources(this.gbx_ownershipTag, "gbx_cfgDataCopy");
        this.gbx_ownershipTag.Controls.Add(this.btn_CopyTag);
        this.gbx_ownershipTag.Controls.Add(this.btn_TestSite);
        this.gbx_ownershipTag.Controls.Add(this.tbx_ownershipTag);
        this.gbx_ownershipTag.Controls.Add(this.lbl_ownershipTag);
        this.gbx_ownershipTag.Name = "gbx_cfgDataCopy";
        this.gbx_ownershipTag.TabStop = false;
        // 
        // btn_CopyTag
        // 
        resources.ApplyResources(this.btn_CopyTag, "btn_CfgDataCopy");
        this.btn_CopyTag.Name = "btn_CfgDataCopy";
        this.btn_CopyTag.UseVisualStyleBackColor = true;
        this.btn_CopyTag.Click += new System.EventHandler(this.btn_CopyTag_Click);
        // 
        // btn_TestSite
        // 
        resources.ApplyResources(this.btn_TestSite, "btn_clipBoardToMemoryCopy");
        this.btn_TestSite.Name = "btn_clipBoardToMemoryCopy";
        this.btn_TestSite.UseVisualStyleBackColor = true;
        this.btn_TestSite.Click += new System.EventHandler(this.btn_TestSite_Click);
        // 
        // tbx_ownershipTag
        // 
        resources.ApplyResources(this.tbx_ownershipTag, "tbx_config");
        this.tbx_ownershipTag.BackColor = System.Drawing.SystemColors.Window;
        this.tbx_ownershipTag.Name = "tbx_config";
        this.tbx_ownershipTag.ReadOnly = true;
        // 
        // lbl_ownershipTag
        // 
        resources.ApplyResources(this.lbl_ownershipTag, "lbl_cfgDataCopy");
        this.lbl_ownershipTag.Name = "lbl_cfgDataCopy";
        // 
        // gpb_AutoColorSetting
        // 
        resources.ApplyResources(this.gpb_AutoColorSetting, "gpb_AutoColorSetting");
        this.gpb_AutoColorSetting.Controls.Add(this.btn_Default);
        this.gpb_AutoColorSetting.Controls.Add(this.pcb_HighlightColor);
        this.gpb_AutoColorSetting.Controls.Add(this.pcb_CategoryColor);
        this.gpb_AutoColorSetting.Controls.Add(this.pcb_ArticleColor);
        this.gpb_AutoColorSetting.Controls.Add(this.lbl_Highlight_sample);
        this.gpb_AutoColorSetting.Controls.Add(this.lbl_HighlightColor);
        this.gpb_AutoColorSetting.Controls.Add(this.lbl_category_sample);
        this.gpb_AutoColorSetting.Controls.Add(this.lbl_CategoryColor);
        this.gpb_AutoColorSetting.Controls.Add(this.lbl_article_sample);
        this.gpb_AutoColorSetting.Controls.Add(this.lbl_ArticleColor);
        this.gpb_AutoColorSetting.Name = "gpb_AutoColorSetting";
        this.gpb_AutoColorSetting.TabStop = false;
        // 
        // btn_Default
        // 
        resources.ApplyResources(this.btn_Default, "btn_Default");
        this.btn_Default.Name = "btn_Default";
        this.btn_Default.UseVisualStyleBackColor = true;
        this.btn_Default.Click += new System.EventHandler(this.ClickDefaultButton);
        // 
        // pcb_HighlightColor
        // 
        resources.ApplyResources(this.pcb_HighlightColor, "pcb_HighlightColor");
        this.pcb_HighlightColor.BackColor = System.Drawing.Color.Transparent;
        this.pcb_HighlightColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pcb_HighlightColor.Name = "pcb_HighlightColor";
        this.pcb_HighlightColor.TabStop = false;
        this.pcb_HighlightColor.BackColorChanged += new System.EventHandler(this.ColorHighlightChanged);
        this.pcb_HighlightColor.Click += new System.EventHandler(this.pcb_HighlightColor_Click);
        // 
        // pcb_CategoryColor
        // 
        resources.ApplyResources(this.pcb_CategoryColor, "pcb_CategoryColor");
        this.pcb_CategoryColor.BackColor = System.Drawing.Color.Transparent;
        this.pcb_CategoryColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pcb_CategoryColor.Name = "pcb_CategoryColor";
        this.pcb_CategoryColor.TabStop = false;
        this.pcb_CategoryColor.BackColorChanged += new System.EventHandler(this.ColorCategoryChanged);
        this.pcb_CategoryColor.Click += new System.EventHandler(this.ColorButtonCategory_Click);
        // 
        // pcb_ArticleColor
        // 
        resources.ApplyResources(this.pcb_ArticleColor, "pcb_ArticleColor");
        this.pcb_ArticleColor.BackColor = System.Drawing.Color.Transparent;
        this.pcb_ArticleColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pcb_ArticleColor.Name = "pcb_ArticleColor";
        this.pcb_ArticleColor.TabStop = false;
        this.pcb_ArticleColor.BackColorChanged += new System.EventHandler(this.ColorArticleChanged);
        this.pcb_ArticleColor.Click += new System.EventHandler(this.pcb_ArticleColor_Click);
        // 
        // lbl_Highlight_sample
        // 
        resources.ApplyResources(this.lbl_Highlight_sample, "lbl_Highlight_sample");
        this.lbl_Highlight_sample.Name = "lbl_Highlight_sample";
        // 
        // lbl_HighlightColor
        // 
        resources.ApplyResources(this.lbl_HighlightColor, "lbl_HighlightColor");
        this.lbl_HighlightColor.Name = "lbl_HighlightColor";
        // 
        // lbl_category_sample
        // 
        resources.ApplyResources(this.lbl_category_sample, "lbl_category_sample");
        this.lbl_category_sample.Name = "lbl_category_sample";
        // 
        // lbl_CategoryColor
        // 
        resources.ApplyResources(this.lbl_CategoryColor, "lbl_CategoryColor");
        this.lbl_CategoryColor.Name = "lbl_CategoryColor";
        // 
        // lbl_article_sample
        // 
        resources.ApplyResources(this.lbl_article_sample, "lbl_article_sample");
        this.lbl_article_sample.Name = "lbl_article_sample";
        // 
        // lbl_ArticleColor
        // 
        resources.ApplyResources(this.lbl_ArticleColor, "lbl_ArticleColor");
        this.lbl_ArticleColor.Name = "lbl_ArticleColor";
        // 
        // chk_NewVerDetection
        // 
        resources.ApplyResources(this.chk_NewVerDetection, "chk_NewVerDetection");
        this.chk_NewVerDetection.Name = "chk_NewVerDetection";
        this.chk_NewVerDetection.UseVisualStyleBackColor = true;
        // 
        // siteInfoPage
        // 
        resources.ApplyResources(this.siteInfoPage, "siteInfoPage");
        this.siteInfoPage.Controls.Add(this.pnSite);
        this.siteInfoPage.Name = "siteInfoPage";
        this.siteInfoPage.UseVisualStyleBackColor = true;
        // 
        // pnSite
        // 
        resources.ApplyResources(this.pnSite, "pnSite");
        this.pnSite.Controls.Add(this.grp_ignoreContent);
        this.pnSite.Controls.Add(this.groupBox4);
        this.pnSite.Controls.Add(this.gpb_anchorLink);
        this.pnSite.Controls.Add(this.gpb_siteInfo);
        this.pnSite.Controls.Add(this.idx_categoryPrefix);
        this.pnSite.Controls.Add(this.label3);
        this.pnSite.Controls.Add(this.grp_ignorePage);
        this.pnSite.Controls.Add(this.gpb_content);
        this.pnSite.Controls.Add(this.idx_removeFromTitle);
        this.pnSite.Controls.Add(this.label9);
        this.pnSite.Controls.Add(this.idx_siteName);
        this.pnSite.Controls.Add(this.label10);
        this.pnSite.Controls.Add(this.idx_siteMapFileName);
        this.pnSite.Controls.Add(this.label11);
        this.pnSite.Controls.Add(this.idx_siteUrl);
        this.pnSite.Name = "pnSite";
        // 
        // grp_ignoreContent
        // 
        resources.ApplyResources(this.grp_ignoreContent, StringTable.Get(435777504));
        this.grp_ignoreContent.Controls.Add(this.cfg_ignoreContentTagList);
        this.grp_ignoreContent.Name = StringTable.Get(435777504);
        this.grp_ignoreContent.TabStop = false;
        // 
        // cfg_ignoreContentTagList
        // 
        resources.ApplyResources(this.cfg_ignoreContentTagList, "cfg_ignoreContentTagList");
        this.cfg_ignoreContentTagList.Name = "cfg_ignoreContentTagList";
        // 
        // groupBox4
        // 
        resources.ApplyResources(this.groupBox4, "groupBox4");
        this.groupBox4.Controls.Add(this.lbl_limitPageCount);
        this.groupBox4.Controls.Add(this.cfg_limitPageCount);
        this.groupBox4.Controls.Add(this.useTestMode);
        this.groupBox4.Controls.Add(this.suppressDuplicatedLink);
        this.groupBox4.Controls.Add(this.suppressManyNodes);
        this.groupBox4.Controls.Add(this.gzi_maxNodeCount);
        this.groupBox4.Controls.Add(this.lbl_maxNodeCount);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.TabStop = false;
        // 
        // lbl_limitPageCount
        // 
        resources.ApplyResources(this.lbl_limitPageCount, StringTable.Get(435777330));
        this.lbl_limitPageCount.Name = StringTable.Get(435777330);
        // 
        // cfg_limitPageCount
        // 
        resources.ApplyResources(this.cfg_limitPageCount, "cfg_limitPageCount");
        this.cfg_limitPageCount.Name = "cfg_limitPageCount";
        // 
        // useTestMode
        // 
        resources.ApplyResources(this.useTestMode, "useTestMode");
        this.useTestMode.Name = "useTestMode";
        this.useTestMode.UseVisualStyleBackColor = true;
        this.useTestMode.CheckedChanged += new System.EventHandler(this.useTestMode_CheckedChanged);
        // 
        // suppressDuplicatedLink
        // 
        resources.ApplyResources(this.suppressDuplicatedLink, "suppressDuplicatedLink");
        this.suppressDuplicatedLink.Name = "suppressDuplicatedLink";
        this.suppressDuplicatedLink.UseVisualStyleBackColor = true;
        this.suppressDuplicatedLink.CheckedChanged += new System.EventHandler(this.suppressDuplicatedLink_CheckedChanged);
        // 
        // suppressManyNodes
        // 
        resources.ApplyResources(this.suppressManyNodes, "suppressManyNodes");
        this.suppressManyNodes.Name = "suppressManyNodes";
        this.suppressManyNodes.UseVisualStyleBackColor = true;
        this.suppressManyNodes.CheckedChanged += new System.EventHandler(this.suppressManyNodes_CheckedChanged);
        // 
        // gzi_maxNodeCount
        // 
        resources.ApplyResources(this.gzi_maxNodeCount, "gzi_maxNodeCount");
        this.gzi_maxNodeCount.Name = "gzi_maxNodeCount";
        // 
        // lbl_maxNodeCount
        // 
        resources.ApplyResources(this.lbl_maxNodeCount, "lbl_maxNodeCount");
        this.lbl_maxNodeCount.Name = "lbl_maxNodeCount";
        // 
        // gpb_anchorLink
        // 
        resources.ApplyResources(this.gpb_anchorLink, "gpb_anchorLink");
        this.gpb_anchorLink.Controls.Add(this.gzi_ignoreLinkList);
        this.gpb_anchorLink.Name = "gpb_anchorLink";
        this.gpb_anchorLink.TabStop = false;
        // 
        // gzi_ignoreLinkList
        // 
        resources.ApplyResources(this.gzi_ignoreLinkList, "gzi_ignoreLinkList");
        this.gzi_ignoreLinkList.Name = "gzi_ignoreLinkList";
        // 
        // gpb_siteInfo
        // 
        resources.ApplyResources(this.gpb_siteInfo, "gpb_siteInfo");
        this.gpb_siteInfo.Controls.Add(this.chk_topPageOnly);
        this.gpb_siteInfo.Controls.Add(this.lbl_ArticleClass);
        this.gpb_siteInfo.Controls.Add(this.tbx_articleClass);
        this.gpb_siteInfo.Name = "gpb_siteInfo";
        this.gpb_siteInfo.TabStop = false;
        // 
        // chk_topPageOnly
        // 
        resources.ApplyResources(this.chk_topPageOnly, "chk_topPageOnly");
        this.chk_topPageOnly.Name = "chk_topPageOnly";
        this.chk_topPageOnly.UseVisualStyleBackColor = true;
        this.chk_topPageOnly.CheckedChanged += new System.EventHandler(this.chk_topPageOnly_CheckedChanged);
        // 
        // lbl_ArticleClass
        // 
        resources.ApplyResources(this.lbl_ArticleClass, "lbl_ArticleClass");
        this.lbl_ArticleClass.Name = "lbl_ArticleClass";
        // 
        // tbx_articleClass
        // 
        resources.ApplyResources(this.tbx_articleClass, "tbx_articleClass");
        this.tbx_articleClass.Name = "tbx_articleClass";
        this.tbx_articleClass.TextChanged += new System.EventHandler(this.tbx_articleClass_TextChanged);
        // 
        // idx_categoryPrefix
        // 
        resources.ApplyResources(this.idx_categoryPrefix, "idx_categoryPrefix");
        this.idx_categoryPrefix.Name = "idx_categoryPrefix";
        this.idx_categoryPrefix.TextChanged += new System.EventHandler(this.idx_categoryPrefix_TextChanged);
        // 
        // label3
        // 
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        // 
        // grp_ignorePage
        // 
        resources.ApplyResources(this.grp_ignorePage, "grp_ignorePage");
        this.grp_ignorePage.Controls.Add(this.gzi_ignorePageUrlList);
        this.grp_ignorePage.Name = "grp_ignorePage";
        this.grp_ignorePage.TabStop = false;
        // 
        // gzi_ignorePageUrlList
        // 
        resources.ApplyResources(this.gzi_ignorePageUrlList, "gzi_ignorePageUrlList");
        this.gzi_ignorePageUrlList.Name = "gzi_ignorePageUrlList";
        // 
        // gpb_content
        // 
        resources.ApplyResources(this.gpb_content, "gpb_content");
        this.gpb_content.Controls.Add(this.gzi_mainContentTagList);
        this.gpb_content.Name = "gpb_content";
        this.gpb_content.TabStop = false;
        // 
        // gzi_mainContentTagList
        // 
        resources.ApplyResources(this.gzi_mainContentTagList, "gzi_mainContentTagList");
        this.gzi_mainContentTagList.Name = "gzi_mainContentTagList";
        // 
        // idx_removeFromTitle
        // 
        resources.ApplyResources(this.idx_removeFromTitle, "idx_removeFromTitle");
        this.idx_removeFromTitle.Name = "idx_removeFromTitle";
        this.idx_removeFromTitle.TextChanged += new System.EventHandler(this.idx_removeFromTitle_TextChanged);
        // 
        // label9
        // 
        resources.ApplyResources(this.label9, "label9");
        this.label9.Name = "label9";
        // 
        // idx_siteName
        // 
        resources.ApplyResources(this.idx_siteName, "idx_siteName");
        this.idx_siteName.Name = "idx_siteName";
        this.idx_siteName.TextChanged += new System.EventHandler(this.idx_siteName_TextChanged);
        // 
        // label10
        // 
        resources.ApplyResources(this.label10, "label10");
        this.label10.Name = "label10";
        // 
        // idx_siteMapFileName
        // 
        resources.ApplyResources(this.idx_siteMapFileName, "idx_siteMapFileName");
        this.idx_siteMapFileName.Name = "idx_siteMapFileName";
        this.idx_siteMapFileName.TextChanged += new System.EventHandler(this.idx_siteMapFileName_TextChanged);
        // 
        // label11
        // 
        resources.ApplyResources(this.label11, "label11");
        this.label11.Name = "label11";
        // 
        // idx_siteUrl
        // 
        resources.ApplyResources(this.idx_siteUrl, "idx_siteUrl");
        this.idx_siteUrl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.idx_siteUrl.FormattingEnabled = true;
        this.idx_siteUrl.Name = "idx_siteUrl";
        this.idx_siteUrl.SelectedIndexChanged += new System.EventHandler(this.idx_siteUrl_SelectedIndexChanged);
        // 
        // idx_Ok
        // 
        resources.ApplyResources(this.idx_Ok, "idx_Ok");
        this.idx_Ok.Name = "idx_Ok";
        this.idx_Ok.UseVisualStyleBackColor = true;
        this.idx_Ok.Click += new System.EventHandler(this.siteMapOk_Click);
        // 
        // idx_Help
        // 
        resources.ApplyResources(this.idx_Help, "idx_Cancel");
        this.idx_Help.Name = "idx_Cancel";
        this.idx_Help.UseVisualStyleBackColor = true;
        this.idx_Help.Click += new System.EventHandler(this.siteMapHelp_Click);
        // 
        // btn_ShowAllSettings
        // 
        resources.ApplyResources(this.btn_ShowAllSettings, StringTable.Get(435778202));
        this.btn_ShowAllSettings.Name = StringTable.Get(435778202);
        this.btn_ShowAllSettings.UseVisualStyleBackColor = true;
        this.btn_ShowAllSettings.Click += new System.EventHandler(this.btn_ShowAllSettings_Click);
        // 
        // SiteMapSettingsForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ControlBox = false;
        this.Controls.Add(this.btn_ShowAllSettings);
        this.Controls.Add(this.idx_Help);
        this.Controls.Add(this.idx_Ok);
        this.Controls.Add(this.cfg_tabControl);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SiteMapSettingsForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SiteMapSettingsForm_FormClosing);
        this.Load += new System.EventHandler(this.SiteMapSettingsForm_Load);
        this.cfg_tabControl.ResumeLayout(false);
        this.basicConfigPage.ResumeLayout(false);
        this.panell.ResumeLayout(false);
        this.panell.PerformLayout();
        this.gbx_ownershipTag.ResumeLayout(false);
        this.gbx_ownershipTag.PerformLayout();
        this.gpb_AutoColorSetting.ResumeLayout(false);
        this.gpb_AutoColorSetting.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pcb_HighlightColor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pcb_CategoryColor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pcb_ArticleColor)).EndInit();
        this.siteInfoPage.ResumeLayout(false);
        this.pnSite.ResumeLayout(false);
        this.pnSite.PerformLayout();
        this.grp_ignoreContent.ResumeLayout(false);
        this.groupBox4.ResumeLayout(false);
        this.groupBox4.PerformLayout();
        this.gpb_anchorLink.ResumeLayout(false);
        this.gpb_siteInfo.ResumeLayout(false);
        this.gpb_siteInfo.PerformLayout();
        this.grp_ignorePage.ResumeLayout(false);
        this.gpb_content.ResumeLayout(false);
        this.ResumeLayout(false);

    }

}
