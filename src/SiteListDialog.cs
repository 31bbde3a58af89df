/*
 * Lets the user edit the ordered list of site URLs held in Engine.Config.siteInfoList. On load the
 * URLs are copied into a multi-select list box. Each add, delete or move works only on the list
 * box, sets isDirty and recomputes the button states through AdjustToolbarStatus. Apart from the
 * adviceSiteConfig flag set when a site is added, the configuration changes only in
 * saveButton_Click. That handler records the single selected URL in SelectedUrl and, if anything
 * changed, rebuilds siteInfoList in list box order, reusing the existing SiteInfo object for any
 * URL that was already stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class SiteListDialog : LocalizableForm
{
    /// <summary>
    /// 主窗口的参数，其值可以被更改。
    /// </summary>
    public MainForm Engine;

    /// <summary>
    /// 窗口是否已经加载完毕
    /// </summary>
    private bool isLoaded;

    /// <summary>
    /// 是否发生了修改行为
    /// </summary>
    private bool isDirty = false;

    /// <summary>
    /// 起始时的地址
    /// </summary>
    public string SelectedUrl = string.Empty;

    private System.ComponentModel.IContainer components = null;
    private ListBox siteListbox;
    private Button newButton;
    private Button deleteButton;
    private Button upButton;
    private Button downButton;
    private Button saveButton;
    private Button cancelButton;

    public SiteListDialog()
    {
        InitializeComponent();
        ApplyLanguage(this, StringTable.Get(435770133));
    }

    /// <summary>
    /// Assumes Engine was set by the caller before showing; the listbox order mirrors siteInfoList
    /// order.
    /// </summary>
    private void SiteListDialog_Load(object sender, EventArgs e)
    {
        for (int i = 0; i < this.Engine.Config.siteInfoList.Count; i++)
        {
            this.siteListbox.Items.Add(this.Engine.Config.siteInfoList[i].url);
        }
        if (this.siteListbox.Items.Count != 0)
        {
            // Preselecting the first item gives Delete and the move buttons something to act on
            // from the start.
            this.siteListbox.SetSelected(0, true);           
        }
        AdjustToolbarStatus();
        // The flag is set last, so the SelectedIndexChanged raised by SetSelected above does not
        // run AdjustToolbarStatus early; the explicit call just before covers the initial state.
        this.isLoaded = true;
    }

    /// <summary>
    /// 调整按钮的工作状态
    /// </summary>
    private void AdjustToolbarStatus()
    {
        // Every button starts enabled and the checks below only switch buttons off, so the order
        // of the checks does not matter.
        bool enableNew = true;
        bool enableDelete = true;
        bool enableUp = true;
        bool enableDown = true;
        int selectedCount = this.siteListbox.SelectedIndices.Count;

        // 调整基本功能按钮
        if (selectedCount == 0)
        {
            enableDelete = false;
            enableUp = false;
            enableDown = false;
        }
        // Moving needs exactly one selection and at least two items, so with a single item both
        // arrows stay off even when it is selected.
        if (selectedCount >= 2 || this.siteListbox.Items.Count == 1)
        {
            enableUp = false;
            enableDown = false;
        }
        // Caps the list size: New is disabled once the item count reaches
        // AppDefaults.MaxSiteCount.
        if (this.siteListbox.Items.Count >= AppDefaults.MaxSiteCount)
        {
            enableNew = false;
        }
        // With three items, selecting index 0 disables Up only, and selecting index 2 disables
        // Down only.
        if ((selectedCount == 1 && this.siteListbox.SelectedIndices[0] == 0))
        {
            enableUp = false;
        }
        if ((selectedCount == 1 && this.siteListbox.SelectedIndices[0] == this.siteListbox.Items.Count - 1))
        {
            enableDown = false;
        }
        this.newButton.Enabled = enableNew;
        this.deleteButton.Enabled = enableDelete;
        this.upButton.Enabled = enableUp;
        this.downButton.Enabled = enableDown;

        // 调整取消按钮
        this.cancelButton.Enabled = this.isDirty;
    }

    private void newButton_Click(object sender, EventArgs e)
    {
        // 弹出输入框以便用户输入新的地址
        TextInputDialog dialog = new TextInputDialog();
        dialog.Prompt = ResourceStrings.LoadText054();
        dialog.Value = string.Empty;
        dialog.ShowDialog(this);
        if (dialog.DialogResult == DialogResult.OK)
        {
            /// 如果输入的地址没有以 "/" 结尾，那么自动加上。
            if (!dialog.Value.EndsWith("/"))
            {
                dialog.Value += "/";
            }

            /// 进行简单的检查，确定用户输入的内容是一个合法的 url。
            if (!Uri.IsWellFormedUriString(dialog.Value, UriKind.Absolute))
            {
                MessageBox.Show(this,
                                ResourceStrings.LoadText018()
                              + "："
                              + dialog.Value
                              + StringTable.Get(435776986),
                                AppDefaults.DefaultSuffix,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                // The early returns skip the Dispose at the end of the method, so each of them
                // disposes the input dialog itself.
                dialog.Dispose();
                return;
            }

            /// 确定输入的地址不在已经保存的列表中
            if (TheSiteIsAlreadyExist(dialog.Value))
            {
                MessageBox.Show(this,
                                ResourceStrings.LoadText117(),
                                AppDefaults.DefaultSuffix,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                dialog.Dispose();
                return;
            }

            // 在列表里面添加新项目
            this.siteListbox.Items.Add(dialog.Value);
            // Selection is cleared first so that in the multi-select box only the new last item
            // ends up selected.
            this.siteListbox.ClearSelected();
            this.siteListbox.SetSelected(this.siteListbox.Items.Count - 1, true);

            // 刷新按钮的执行状态
            this.isDirty = true;
            this.AdjustToolbarStatus();

            /// 将"建议的站点配置"设置为"需要"。
            /// 建议的站点配置：需要 SiteMap，Feed 等其他文件的配置信息。
            this.Engine.Config.adviceSiteConfig = true;
        }
        dialog.Dispose();
    }

    /// <summary>
    /// 对输入的网址进行过滤，检查是否已经在保存的列表之中。
    /// </summary>
    private bool TheSiteIsAlreadyExist(string url)
    {
        // The first pass compares the URL exactly as entered, ignoring case under the current
        // culture.
        for (int i = 0; i < this.siteListbox.Items.Count; i++)
        {
            if (string.Equals(url, (string)this.siteListbox.Items[i], StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
        }

        /// 忽略用户可能写错的 Secure HTTP
        if (url.StartsWith("https://") || url.StartsWith("http://"))
        {
            if (url.StartsWith("https://"))
            {
                url = url.Replace("https://", "http://");
            }
            else
            {
                url = url.Replace("http://", "https://");
            }
            for (int i = 0; i < this.siteListbox.Items.Count; i++)
            {
                if (string.Equals(url, (string)this.siteListbox.Items[i], StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void deleteButton_Click(object sender, EventArgs e)
    {
        if (this.siteListbox.SelectedIndices.Count < 1)
        {
            return;
        }

        DialogResult ret;

        /// 提示用户确认要删除
        if (this.siteListbox.SelectedIndices.Count == 1)
        {
            /// 单个项目
            string question = string.Format(ResourceStrings.LoadText147(), this.siteListbox.Items[this.siteListbox.SelectedIndices[0]]);
            // Button2 makes No the default answer, so pressing Enter does not delete.
            ret = MessageBox.Show(this,
                                  question,
                                  AppDefaults.DefaultSuffix,
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question,
                                  MessageBoxDefaultButton.Button2);
        }
        else
        {
            /// 多个项目
            string question = string.Format(ResourceStrings.LoadText148(), this.siteListbox.SelectedIndices.Count);
            ret = MessageBox.Show(this,
                                  question,
                                  AppDefaults.DefaultSuffix,
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question,
                                  MessageBoxDefaultButton.Button2);
        }
        if (ret != DialogResult.Yes)
        {
            return;
        }

        /// 记录下我们第一个已选择的项目，以备后用。
        int selectedMinIndex = this.siteListbox.SelectedIndices[0];

        /// 需要从后往前逐个删除
        List<int> selectedIndexList = new List<int>();
        // The indices are copied first because SelectedIndices changes while items are being
        // removed.
        for (int i = 0; i < this.siteListbox.SelectedIndices.Count; i++)
        {
            selectedIndexList.Add(this.siteListbox.SelectedIndices[i]);
        }
        // Removal runs from the end of the copied list, so taking out a higher index never shifts
        // a lower one still waiting; with 1 and 3 selected, 3 goes first and then 1.
        for (int i = selectedIndexList.Count - 1; i >= 0; i--)
        {
            int current = selectedIndexList[i];
            this.siteListbox.Items.RemoveAt(current);
        }
        this.siteListbox.ClearSelected();
        if (this.siteListbox.Items.Count > 0)
        {
            // The selection returns to the position of the first deleted item, clamped to the new
            // last item; deleting items 3 and 4 of five leaves three items, so 3 is clamped to 2.
            if (selectedMinIndex >= this.siteListbox.Items.Count)
            {
                selectedMinIndex = this.siteListbox.Items.Count - 1;
            }
            this.siteListbox.SetSelected(selectedMinIndex, true);
        }

        /// 调整工具栏的执行状态
        this.isDirty = true;
        AdjustToolbarStatus();
    }

    private void upButton_Click(object sender, EventArgs e)
    {
        // Remove-then-insert at index - 1 swaps the item with the one above; with [A,B,C] and C
        // selected, the result is [A,C,B] with C selected.
        if ((this.siteListbox.SelectedIndices.Count == 1)
            && this.siteListbox.SelectedIndices[0] >= 1)
        {
            int selectedIndex = this.siteListbox.SelectedIndices[0];
            string curItem = (string)this.siteListbox.Items[selectedIndex];
            this.siteListbox.Items.RemoveAt(selectedIndex);
            this.siteListbox.Items.Insert(selectedIndex - 1, curItem);
            this.siteListbox.ClearSelected();
            this.siteListbox.SetSelected(selectedIndex - 1, true);

            /// 调整工具栏的执行状态
            this.isDirty = true;
            AdjustToolbarStatus();
        }
    }

    private void downButton_Click(object sender, EventArgs e)
    {
        // With [A,B,C] and A selected, removal gives [B,C] and insertion at 1 gives [B,A,C], with
        // A still selected.
        if ((this.siteListbox.SelectedIndices.Count == 1)
            && this.siteListbox.SelectedIndices[0] != this.siteListbox.Items.Count - 1)
        {
            int selectedIndex = this.siteListbox.SelectedIndices[0];
            string curItem = (string)this.siteListbox.Items[selectedIndex];
            this.siteListbox.Items.RemoveAt(selectedIndex);
            this.siteListbox.Items.Insert(selectedIndex + 1, curItem);
            this.siteListbox.ClearSelected();
            this.siteListbox.SetSelected(selectedIndex + 1, true);

            /// 调整工具栏的执行状态
            this.isDirty = true;
            AdjustToolbarStatus();
        }
    }

    private void saveButton_Click(object sender, EventArgs e)
    {
        // SelectedUrl is written only for exactly one selection; with none or several it keeps
        // whatever value it already had.
        if (this.siteListbox.SelectedIndices.Count == 1)
        {
            this.SelectedUrl = (string)this.siteListbox.Items[this.siteListbox.SelectedIndices[0]];
        }
        // If nothing was changed, siteInfoList is left exactly as it was.
        if (this.isDirty)
        {
            /// 记录下所有已经保存过的"站点信息"。可能用户会删掉某个站点然后又添加旧站点，这样处理可以保留旧站点的设置。
            List<MainForm.SiteInfo> oldItemList = new List<MainForm.SiteInfo>();
            // A snapshot is needed because siteInfoList is cleared next, and it lets a URL that
            // was deleted and then added again get back its old settings.
            for (int i = 0; i < this.Engine.Config.siteInfoList.Count; i++)
            {
                oldItemList.Add(this.Engine.Config.siteInfoList[i]);
            }

            /// 重建 siteInfoList。
            this.Engine.Config.siteInfoList.Clear();
            for (int i = 0; i < this.siteListbox.Items.Count; i++)
            {
                int oldIndex = FindOldItem(oldItemList, (string)this.siteListbox.Items[i]);
                if (oldIndex != -1)
                {
                    /// 如果站点已经曾经保存过
                    MainForm.SiteInfo info = oldItemList[oldIndex];
                    this.Engine.Config.siteInfoList.Add(info);
                }
                else
                {
                    /// 如果站点全新的
                    MainForm.SiteInfo info = new MainForm.SiteInfo();
                    info.url = (string)this.siteListbox.Items[i];
                    info.name = ResourceStrings.LoadText184();
                    if (info.url.Contains("dotnet"))
                    {
                        info.siteMapFileName = "ejddotnetsitemap.xml";
                    }
                    this.Engine.Config.siteInfoList.Add(info);
                }
            }
        }

        /// 退出对话框
        this.Close();
    }

    /// <summary>
    /// Returns the first index whose url equals the given one under ordinal, case-sensitive ==, or
    /// -1 if none does. A URL that differs from a stored one only in letter case therefore gets a
    /// new SiteInfo in saveButton_Click.
    /// </summary>
    private int FindOldItem(List<MainForm.SiteInfo> oldItemList, string url)
    {
        for (int i = 0; i < oldItemList.Count; i++)
        {
            if (oldItemList[i].url == url)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 退出对话框
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e)
    {
        // Closing here leaves siteInfoList unchanged, but adviceSiteConfig stays set if a site was
        // added during this session.
        this.Close();
    }

    private void siteListbox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Selection changes raised while Load is still filling the list are ignored until isLoaded
        // is true.
        if (this.isLoaded)
        {
            /// 调整工具栏的执行状态
            AdjustToolbarStatus();
        }
    }

    private void form_FormClosing(object sender, FormClosingEventArgs e)
    {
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteListDialog));
        this.siteListbox = new ListBox();
        this.newButton = new Button();
        this.deleteButton = new Button();
        this.upButton = new Button();
        this.downButton = new Button();
        this.saveButton = new Button();
        this.cancelButton = new Button();
        this.SuspendLayout();
        // 
        // siteListbox
        // 
        resources.ApplyResources(this.siteListbox, StringTable.Get(435770185));
        this.siteListbox.FormattingEnabled = true;
        this.siteListbox.Name = StringTable.Get(435770185);
        this.siteListbox.SelectionMode = SelectionMode.MultiExtended;
        this.siteListbox.SelectedIndexChanged += new EventHandler(this.siteListbox_SelectedIndexChanged);
        // 
        // newButton
        // 
        resources.ApplyResources(this.newButton, StringTable.Get(435778274));
        this.newButton.Name = StringTable.Get(435778274);
        this.newButton.UseVisualStyleBackColor = true;
        this.newButton.Click += new EventHandler(this.newButton_Click);
        // 
        // deleteButton
        // 
        resources.ApplyResources(this.deleteButton, StringTable.Get(435778253));
        this.deleteButton.Name = StringTable.Get(435778253);
        this.deleteButton.UseVisualStyleBackColor = true;
        this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
        // 
        // upButton
        // 
        resources.ApplyResources(this.upButton, StringTable.Get(435778236));
        this.upButton.Name = StringTable.Get(435778236);
        this.upButton.UseVisualStyleBackColor = true;
        this.upButton.Click += new EventHandler(this.upButton_Click);
        // 
        // downButton
        // 
        resources.ApplyResources(this.downButton, StringTable.Get(435778221));
        this.downButton.Name = StringTable.Get(435778221);
        this.downButton.UseVisualStyleBackColor = true;
        this.downButton.Click += new EventHandler(this.downButton_Click);
        // 
        // saveButton
        // 
        resources.ApplyResources(this.saveButton, StringTable.Get(435776554));
        this.saveButton.DialogResult = DialogResult.OK;
        this.saveButton.Name = StringTable.Get(435776554);
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += new EventHandler(this.saveButton_Click);
        // 
        // cancelButton
        // 
        resources.ApplyResources(this.cancelButton, StringTable.Get(435778499));
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Name = StringTable.Get(435778499);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
        // 
        // SiteListDialog
        // 
        resources.ApplyResources(this, StringTable.Get(435776247));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.downButton);
        this.Controls.Add(this.upButton);
        this.Controls.Add(this.deleteButton);
        this.Controls.Add(this.newButton);
        this.Controls.Add(this.siteListbox);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.Get(435770133);
        this.ShowIcon = false;
        this.SizeGripStyle = SizeGripStyle.Show;
        this.FormClosing += new FormClosingEventHandler(this.form_FormClosing);
        this.Load += new EventHandler(this.SiteListDialog_Load);
        this.ResumeLayout(false);
    }
}
