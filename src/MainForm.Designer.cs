using AngleSharp.Io;
using Lassalle.Flow;
using log4net;
using log4net.Config;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Web.Security;
using System.Windows.Forms;

public sealed partial class MainForm : BaseForm
{
    /// <summary>
    /// Builds the split panes, both virtual-mode grids, the menus and the folder buttons; grid
    /// cells are read from the entry and symbol lists on demand.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));

        DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle detailRowHeaderStyle = new DataGridViewCellStyle();

        this.mainSplit = new SplitContainer();
        this.flowHost = new FlowDesignerPanel();
        this.detailSplit = new SplitContainer();
        this.itemGrid = new DataGridView();
        this.colKey = new DataGridViewTextBoxColumn();
        this.colValue = new DataGridViewTextBoxColumn();
        this.colCount = new DataGridViewTextBoxColumn();
        this.colFlag = new DataGridViewTextBoxColumn();
        this.detailMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.detailCopyItem = new System.Windows.Forms.ToolStripMenuItem();
        this.detailPasteItem = new System.Windows.Forms.ToolStripMenuItem();
        this.detailGrid = new DataGridView();
        this.colChangeIcon = new System.Windows.Forms.DataGridViewImageColumn();
        this.colLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.rootSplit = new System.Windows.Forms.SplitContainer();
        this.searchBox2 = new System.Windows.Forms.TextBox();
        this.filterBox = new System.Windows.Forms.TextBox();
        this.removeButton = new Button();
        this.addButton = new Button();
        this.colName = new DataGridViewTextBoxColumn();
        this.colSize = new DataGridViewTextBoxColumn();
        this.colDate = new DataGridViewTextBoxColumn();
        this.colType = new DataGridViewTextBoxColumn();
        this.colPath = new DataGridViewTextBoxColumn();
        this.colHash = new DataGridViewTextBoxColumn();
        this.colStatus = new DataGridViewTextBoxColumn();
        this.colNote = new DataGridViewTextBoxColumn();
        this.mainTabs = new TabControl();
        this.progressTab = new TabPage();
        this.applyButton = new System.Windows.Forms.Button();
        this.navigationPanel = new NavigationPanel();
        this.optionsPanel = new Panel();
        this.resetButton = new Button();
        this.closeButton = new Button();
        this.cancelButton2 = new Button();
        this.cancelButton = new Button();
        this.backButton = new System.Windows.Forms.Button();
        this.hintLabel = new Label();
        this.clearButton = new System.Windows.Forms.Button();
        this.stopButton = new System.Windows.Forms.Button();
        this.primaryButton = new System.Windows.Forms.Button();
        this.loadProgress = new ProgressBar();
        this.statusLabel = new Label();
        this.settingsTab = new TabPage();
        this.searchBox = new TextBox();
        this.mainMenu = new MenuStrip();
        this.siteComboBox = new System.Windows.Forms.ToolStripComboBox();
        this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.copyMenuItem = new ToolStripMenuItem();
        this.pasteMenuItem = new ToolStripMenuItem();
        this.deleteMenuItem = new ToolStripMenuItem();
        this.renameMenuItem = new ToolStripMenuItem();
        this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.helpMenu = new ToolStripMenuItem();
        this.toolsMenu = new ToolStripMenuItem();
        this.filterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.duplicateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.insertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.moveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.moveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.adminMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.optionsGroup = new GroupBox();
        this.balloonToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.gridMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.showMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.sortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.detailDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
        this.detailRenameItem = new System.Windows.Forms.ToolStripMenuItem();
        this.hideTimer = new System.Windows.Forms.Timer(this.components);
        this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);

        ((ISupportInitialize)(this.mainSplit)).BeginInit();
        this.mainSplit.Panel1.SuspendLayout();
        this.mainSplit.Panel2.SuspendLayout();
        this.mainSplit.SuspendLayout();
        ((ISupportInitialize)(this.detailSplit)).BeginInit();
        this.detailSplit.Panel1.SuspendLayout();
        this.detailSplit.Panel2.SuspendLayout();
        this.detailSplit.SuspendLayout();
        ((ISupportInitialize)(this.itemGrid)).BeginInit();
        this.detailMenu.SuspendLayout();
        ((ISupportInitialize)(this.detailGrid)).BeginInit();
        ((ISupportInitialize)(this.rootSplit)).BeginInit();
        this.rootSplit.Panel1.SuspendLayout();
        this.rootSplit.Panel2.SuspendLayout();
        this.rootSplit.SuspendLayout();
        this.mainTabs.SuspendLayout();
        this.progressTab.SuspendLayout();
        this.optionsPanel.SuspendLayout();
        this.settingsTab.SuspendLayout();
        this.mainMenu.SuspendLayout();
        this.gridMenu.SuspendLayout();
        this.SuspendLayout();

        // mainSplit
        resources.ApplyResources(this.mainSplit, "splitContainer1");  // splitContainer1
        this.mainSplit.Name = "splitContainer1";
        this.mainSplit.Panel1.Controls.Add(this.flowHost); // splitContainer1.Panel1
        this.mainSplit.Panel2.Controls.Add(this.detailSplit);  // splitContainer1.Panel2

        // flowHost
        this.flowHost.BackColor = Color.Transparent;
        resources.ApplyResources(this.flowHost, "pictureBoxLinkMap"); // pictureBoxLinkMap
        this.flowHost.BorderStyle = BorderStyle.FixedSingle;
        this.flowHost.SetParentForm(null);
        this.flowHost.Name = "pictureBoxLinkMap";

        // detailSplit
        resources.ApplyResources(this.detailSplit, "splitContainer2");  // splitContainer2
        this.detailSplit.Name = "splitContainer2";
        this.detailSplit.Panel1.Controls.Add(this.itemGrid); // splitContainer2.Panel1
        this.detailSplit.Panel2.Controls.Add(this.detailGrid);  // splitContainer2.Panel2

        // itemGrid
        this.itemGrid.AllowUserToAddRows = false;
        this.itemGrid.AllowUserToDeleteRows = false;
        this.itemGrid.AllowUserToResizeRows = false;
        this.itemGrid.BackgroundColor = SystemColors.Control;
        this.itemGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.itemGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.colKey,
            this.colValue, this.colCount, this.colFlag});
        this.itemGrid.ContextMenuStrip = this.detailMenu;
        resources.ApplyResources(this.itemGrid, "dgvTotalInfoList");  // dgvTotalInfoList
        this.itemGrid.MultiSelect = false;
        this.itemGrid.Name = "dgvTotalInfoList";
        this.itemGrid.ReadOnly = true;

        rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        rowHeaderStyle.BackColor = SystemColors.Control;
        rowHeaderStyle.Font = new Font("MS UI Gothic", 9F);
        rowHeaderStyle.ForeColor = SystemColors.WindowText;
        rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        this.itemGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
        this.itemGrid.RowHeadersVisible = false;
        this.itemGrid.RowTemplate.Height = 24;
        this.itemGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.itemGrid.StandardTab = true;
        this.itemGrid.VirtualMode = true;
        this.itemGrid.CellDoubleClick += this.ItemGrid_CellDoubleClick;
        this.itemGrid.CellMouseDown += this.ItemGrid_CellMouseDown;

        this.itemGrid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler((sender, e) =>
        {
            if (Items.Data.GetEntries().Count <= e.RowIndex)
            {
                e.Value = "";
                return;
            }
            if (e.ColumnIndex == 0)
            {
                e.Value = FormatRefName(Items.Data.GetEntries()[e.RowIndex].GetRefName());
                return;
            }
            if (e.ColumnIndex == 1)
            {
                e.Value = FormatOutName(Items.Data.GetEntries()[e.RowIndex].GetOutName());
                return;
            }
            if (e.ColumnIndex == 2)
            {
                string fileLineInfo = Items.Data.GetEntries()[e.RowIndex].GetFileLineInfo();
                e.Value = fileLineInfo;
                return;
            }
            if (e.ColumnIndex == 3)
            {
                e.Value = Items.Data.GetEntries()[e.RowIndex].GetSecondValue();
            }
            return;
        });
        this.itemGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.ItemGrid_ColumnHeaderMouseClick);

        // colKey
        this.colKey.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.colKey, "Refname");  // Refname
        this.colKey.Name = "Refname";
        this.colKey.ReadOnly = true;
        this.colKey.SortMode = DataGridViewColumnSortMode.Programmatic;

        // colValue
        this.colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.colValue, "Outname");  // Outname
        this.colValue.Name = "Outname";
        this.colValue.ReadOnly = true;
        this.colValue.SortMode = DataGridViewColumnSortMode.Programmatic;

        // colCount
        this.colCount.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        resources.ApplyResources(this.colCount, "Value1");  // Value1
        this.colCount.Name = "Value1";
        this.colCount.ReadOnly = true;
        this.colCount.SortMode = DataGridViewColumnSortMode.Programmatic;

        // colFlag
        this.colFlag.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        resources.ApplyResources(this.colFlag, "Value2");
        this.colFlag.Name = "Value2";
        this.colFlag.ReadOnly = true;
        this.colFlag.SortMode = DataGridViewColumnSortMode.Programmatic;

        // detailMenu
        this.detailMenu.Items.AddRange(new ToolStripItem[] {
            this.detailCopyItem,
            this.detailPasteItem});
        this.detailMenu.Name = "contextMenuStrip_CopyFileLineInfo";
        resources.ApplyResources(this.detailMenu, "contextMenuStrip_CopyFileLineInfo");
        // detailCopyItem
        this.detailCopyItem.Image = ResourceStrings.LoadImage030();
        this.detailCopyItem.Name = "toolStripMenuItem_CopyFileLineInfo1";
        resources.ApplyResources(this.detailCopyItem, "toolStripMenuItem_CopyFileLineInfo1");
        this.detailCopyItem.Click += new System.EventHandler(
            (sender, e) =>
            {
                if (this.itemGrid.SelectedRows.Count != 0)
                {
                    try
                    {
                        int rowIndex = this.itemGrid.SelectedRows[0].Index;
                        if (Items.Data.GetEntries()[rowIndex].GetFileLineInfo() != string.Empty)
                        {
                            Clipboard.SetText(Items.Data.GetEntries()[rowIndex].GetFileLineInfo());
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, $"{ResourceStrings.LoadText061()}\n{ex.Message}", AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                return;
            });
        // detailPasteItem
        this.detailPasteItem.Image = ResourceStrings.LoadImage028();
        this.detailPasteItem.Name = "toolStripMenuItem_CopyRefNameOutName";
        resources.ApplyResources(this.detailPasteItem, "toolStripMenuItem_CopyRefNameOutName");
        this.detailPasteItem.Click += this.CopyRefNameOutNameMenuItem_Click;

        // detailGrid
        this.detailGrid.AllowUserToAddRows = false;
        this.detailGrid.AllowUserToDeleteRows = false;
        this.detailGrid.AllowUserToResizeRows = false;
        this.detailGrid.BackgroundColor = SystemColors.Control;
        this.detailGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.detailGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.colChangeIcon, this.colLabel});
        resources.ApplyResources(this.detailGrid, "dgUnchangedSymbol");
        this.detailGrid.MultiSelect = false;
        this.detailGrid.Name = "dgUnchangedSymbol";
        this.detailGrid.ReadOnly = true;
        detailRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        detailRowHeaderStyle.BackColor = SystemColors.Control;
        detailRowHeaderStyle.Font = new Font("MS UI Gothic", 9F);
        detailRowHeaderStyle.ForeColor = SystemColors.WindowText;
        detailRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        detailRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        this.detailGrid.RowHeadersDefaultCellStyle = detailRowHeaderStyle;
        this.detailGrid.RowHeadersVisible = false;
        this.detailGrid.RowTemplate.Height = 24;
        this.detailGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.detailGrid.StandardTab = true;
        this.detailGrid.VirtualMode = true;
        this.detailGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(
            (sender, e) =>
            {
                if (LinkStore.Data.GetSymbols().Count <= e.RowIndex)
                {
                    e.Value = "";
                    return;
                }
                if (e.ColumnIndex == 0)
                {
                    if (LinkStore.Data.GetSymbols()[e.RowIndex].GetChangeKind() == 0)
                    {
                        e.Value = ResourceStrings.LoadImage178();
                        return;
                    }
                    else
                    {
                        e.Value = ResourceStrings.LoadImage026();
                        return;
                    }
                }
                if (e.ColumnIndex == 1)
                {
                    e.Value = LinkStore.Data.GetSymbols()[e.RowIndex].GetSymbolName();
                }
                return;
            }
        );

        // colChangeIcon
        this.colChangeIcon.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.colChangeIcon, "imageColumn_DisplayChangedSymbol");
        this.colChangeIcon.Name = "imageColumn_DisplayChangedSymbol";
        this.colChangeIcon.ReadOnly = true;
        this.colChangeIcon.Resizable = DataGridViewTriState.False;

        // colLabel
        this.colLabel.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.colLabel, "Symbol");
        this.colLabel.Name = "Symbol";
        this.colLabel.ReadOnly = true;
        this.colLabel.SortMode = DataGridViewColumnSortMode.NotSortable;

        // rootSplit
        resources.ApplyResources(this.rootSplit, "splitContainer3");  // splitContainer3
        this.rootSplit.Name = "splitContainer3";
        this.rootSplit.Panel1.Controls.Add(this.searchBox2);    // splitContainer3.Panel1
        this.rootSplit.Panel2.Controls.Add(this.filterBox);  // splitContainer3.Panel2

        // searchBox2
        resources.ApplyResources(this.searchBox2, "textBox_fileNameFilter");  // textBox_fileNameFilter
        this.searchBox2.Name = "textBox_fileNameFilter";
        this.searchBox2.TextChanged += this.FileNameFilter_TextChanged;
        this.searchBox2.KeyDown += this.FileNameFilter_KeyDown;

        // filterBox
        this.filterBox.BackColor = SystemColors.Window;
        resources.ApplyResources(this.filterBox, "textBox_Links");  // textBox_Links
        this.filterBox.Name = "textBox_Links";
        this.filterBox.ReadOnly = true;

        // removeButton
        resources.ApplyResources(this.removeButton, "button_Exit");  // button_Exit
        this.removeButton.Image = ResourceStrings.LoadImage162();
        this.removeButton.Name = "button_Exit";
        this.removeButton.UseVisualStyleBackColor = true;
        this.removeButton.Click += this.ExitButton_Click;

        // addButton
        resources.ApplyResources(this.addButton, "button_Setting");  // button_Setting
        this.addButton.Image = ResourceStrings.LoadImage161();
        this.addButton.Name = "button_Setting";
        this.addButton.UseVisualStyleBackColor = true;
        this.addButton.Click += this.SettingButton_Click;

        // colName
        this.colName.Frozen = true;
        resources.ApplyResources(this.colName, "RefDateTime");  // RefDateTime
        this.colName.Name = "RefDateTime";
        this.colName.ReadOnly = true;
        this.colName.SortMode = DataGridViewColumnSortMode.NotSortable;

        // colSize
        this.colSize.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
        resources.ApplyResources(this.colSize, "RefDate");  // RefDate
        this.colSize.Name = "RefDate";
        this.colSize.ReadOnly = true;
        this.colSize.SortMode = DataGridViewColumnSortMode.NotSortable;

        // colDate
        this.colDate.Frozen = true;
        resources.ApplyResources(this.colDate, "OutDateTime");  // OutDateTime
        this.colDate.Name = "OutDateTime";
        this.colDate.ReadOnly = true;
        this.colDate.SortMode = DataGridViewColumnSortMode.NotSortable;

        // colType
        this.colType.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
        resources.ApplyResources(this.colType, "OutDate");  // OutDate
        this.colType.Name = "OutDate";
        this.colType.ReadOnly = true;
        this.colType.SortMode = DataGridViewColumnSortMode.NotSortable;

        // colPath
        this.colPath.Frozen = true;
        resources.ApplyResources(this.colPath, "CrcResult");  // CrcResult
        this.colPath.Name = "CrcResult";
        this.colPath.ReadOnly = true;
        this.colPath.SortMode = DataGridViewColumnSortMode.NotSortable;

        // colHash
        this.colHash.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
        resources.ApplyResources(this.colHash, "RefFileSize");  // RefFileSize
        this.colHash.Name = "RefFileSize";
        this.colHash.ReadOnly = true;
        this.colHash.SortMode = DataGridViewColumnSortMode.NotSortable;

        // colStatus
        this.colStatus.Frozen = true;
        resources.ApplyResources(this.colStatus, "OutFileSize");  // OutFileSize
        this.colStatus.Name = "OutFileSize";
        this.colStatus.ReadOnly = true;
        this.colStatus.SortMode = DataGridViewColumnSortMode.NotSortable;

        // colNote
        this.colNote.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
        resources.ApplyResources(this.colNote, "UpdateResult");  // UpdateResult
        this.colNote.Name = "UpdateResult";
        this.colNote.ReadOnly = true;
        this.colNote.SortMode = DataGridViewColumnSortMode.NotSortable;

        // mainTabs
        resources.ApplyResources(this.mainTabs, "tabControl1");  // tabControl1
        this.mainTabs.Controls.Add(this.progressTab);
        this.mainTabs.Controls.Add(this.settingsTab);
        this.mainTabs.Name = "tabControl1";
        this.mainTabs.SelectedIndex = 0;
        this.mainTabs.SelectedIndexChanged += this.MainTabs_SelectedIndexChanged;

        // progressTab
        this.progressTab.Controls.Add(this.applyButton);
        this.progressTab.Controls.Add(this.navigationPanel);
        this.progressTab.Controls.Add(this.optionsPanel);
        this.progressTab.Controls.Add(this.loadProgress);
        this.progressTab.Controls.Add(this.statusLabel);
        resources.ApplyResources(this.progressTab, "tabPage_Main");  // tabPage_Main
        this.progressTab.Name = "tabPage_Main";
        this.progressTab.UseVisualStyleBackColor = true;
        // applyButton
        resources.ApplyResources(this.applyButton, "button_NextFolder");  // button_NextFolder
        this.applyButton.Name = "button_NextFolder";
        this.applyButton.UseVisualStyleBackColor = true;
        this.applyButton.Click += this.NextFolderButton_Click;

        // navigationPanel
        resources.ApplyResources(this.navigationPanel, "tableLayoutPanel1");
        this.navigationPanel.SetRowRatio(1f);
        this.navigationPanel.Name = "tableLayoutPanel1";

        // optionsPanel
        resources.ApplyResources(this.optionsPanel, "panel1");  // panel1
        this.optionsPanel.Controls.Add(this.resetButton);
        this.optionsPanel.Controls.Add(this.rootSplit);
        this.optionsPanel.Controls.Add(this.mainSplit);
        this.optionsPanel.Controls.Add(this.removeButton);
        this.optionsPanel.Controls.Add(this.addButton);
        this.optionsPanel.Controls.Add(this.closeButton);
        this.optionsPanel.Controls.Add(this.cancelButton2);
        this.optionsPanel.Controls.Add(this.cancelButton);
        this.optionsPanel.Controls.Add(this.backButton);
        this.optionsPanel.Controls.Add(this.hintLabel);
        this.optionsPanel.Controls.Add(this.clearButton);
        this.optionsPanel.Controls.Add(this.stopButton);
        this.optionsPanel.Controls.Add(this.primaryButton);
        this.optionsPanel.Name = "panel1";

        // resetButton
        this.resetButton.Image = ResourceStrings.LoadImage073();
        resources.ApplyResources(this.resetButton, "button_Print");  // button_Print
        this.resetButton.Name = "button_Print";
        this.resetButton.UseVisualStyleBackColor = true;
        this.resetButton.Click += this.PrintButton_Click;

        // closeButton
        resources.ApplyResources(this.closeButton, "button_DeleteCurrentFolder");  // button_DeleteCurrentFolder
        this.closeButton.Name = "button_DeleteCurrentFolder";
        this.balloonToolTip.SetToolTip(this.closeButton, resources.GetString("button_DeleteCurrentFolder.ToolTip"));
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += (sender, e) =>
        {
            if ((Config.siteInfoList[PageSize].updateFlag & UpdateFlags.Updated) != 0)
            {
                BeginDelete();
                this.optionsPanel.Enabled = false;
                NotifyHost(false, true, false);
            }
            else
            {
                if (MessageBox.Show(this, ResourceStrings.LoadText140(),
                        AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    BeginDelete();
                    this.optionsPanel.Enabled = false;
                    NotifyHost(true, true, false);
                }
            }
            return;
        };

        // cancelButton2
        resources.ApplyResources(this.cancelButton2, "button_DeleteCurrentAndAfterFolder");  // button_DeleteCurrentAndAfterFolder
        this.cancelButton2.Name = "button_DeleteCurrentAndAfterFolder";
        this.balloonToolTip.SetToolTip(this.cancelButton2, resources.GetString("button_DeleteCurrentAndAfterFolder.ToolTip"));
        this.cancelButton2.UseVisualStyleBackColor = true;
        this.cancelButton2.Click += this.DeleteCurrentAndAfterButton_Click;

        // cancelButton
        resources.ApplyResources(this.cancelButton, "button_MoveFirstFolder");  // button_MoveFirstFolder
        this.cancelButton.Name = "button_MoveFirstFolder";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += this.MoveFirstButton_Click;

        // backButton
        resources.ApplyResources(this.backButton, "button_MovePreviousFolder");  // button_MovePreviousFolder
        this.backButton.Name = "button_MovePreviousFolder";
        this.backButton.UseVisualStyleBackColor = true;
        this.backButton.Click += this.MovePreviousButton_Click;

        // hintLabel
        resources.ApplyResources(this.hintLabel, "label_info");  // label_info
        this.hintLabel.Name = "label_info";

        // clearButton
        resources.ApplyResources(this.clearButton, "button_MoveLastFolder");  // button_MoveLastFolder
        this.clearButton.Name = "button_MoveLastFolder";
        this.clearButton.UseVisualStyleBackColor = true;
        this.clearButton.Click += this.MoveLastButton_Click;

        // stopButton
        resources.ApplyResources(this.stopButton, "button_PasteLinkMapInfo");  // button_PasteLinkMapInfo
        this.stopButton.Name = "button_PasteLinkMapInfo";
        this.stopButton.UseVisualStyleBackColor = true;
        this.stopButton.Click += (sender, e) =>
        {
            try
            {
                IDataObject data = Clipboard.GetDataObject();

                if (data.GetDataPresent(DataFormats.Text))
                {
                    SetSearchInvalid(true);
                    string text = (string)data.GetData(DataFormats.Text);
                    SetSearchText(text, true);
                }
                else
                {
                    MessageBox.Show(this, ResourceStrings.LoadText109(), AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"{ResourceStrings.LoadText048()}\n{ex.Message}", AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return;
        };

        // primaryButton
        resources.ApplyResources(this.primaryButton, "button_OpenClipboardFolder");  // button_OpenClipboardFolder
        this.primaryButton.Name = "button_OpenClipboardFolder";
        this.primaryButton.UseVisualStyleBackColor = true;
        this.primaryButton.Click += this.OpenClipboardFolderButton_Click;

        // loadProgress
        resources.ApplyResources(this.loadProgress, "progressBar1");  // progressBar1
        this.loadProgress.Name = "progressBar1";

        // statusLabel
        resources.ApplyResources(this.statusLabel, "label_Path");  // label_Path
        this.statusLabel.AutoEllipsis = true;
        this.statusLabel.Name = "label_Path";

        // settingsTab
        this.settingsTab.Controls.Add(this.searchBox);
        resources.ApplyResources(this.settingsTab, "tabPage_Log");  // tabPage_Log
        this.settingsTab.Name = "tabPage_Log";
        this.settingsTab.UseVisualStyleBackColor = true;
        // searchBox
        resources.ApplyResources(this.searchBox, "textBox_Log");  // textBox_Log
        this.searchBox.Name = "textBox_Log";

        // mainMenu
        resources.ApplyResources(this.mainMenu, "menuStrip1");  // menuStrip1
        this.mainMenu.Items.AddRange(new ToolStripItem[] {
            this.siteComboBox,
            this.viewMenu,
            this.editMenu,
            this.fileMenu});
        this.mainMenu.Name = "menuStrip1";
        this.mainMenu.ShowItemToolTips = true;

        // siteComboBox
        this.siteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        resources.ApplyResources(this.siteComboBox, "toolStripComboBox_SiteSelect");  // toolStripComboBox_SiteSelect
        this.siteComboBox.Name = "toolStripComboBox_SiteSelect";
        this.siteComboBox.SelectedIndexChanged += this.SiteComboBox_SelectedIndexChanged;

        // viewMenu
        this.viewMenu.Alignment = ToolStripItemAlignment.Right;
        this.viewMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.copyMenuItem,
            this.pasteMenuItem,
            this.deleteMenuItem,
            this.renameMenuItem});
        this.viewMenu.Name = "menu_Tool";
        resources.ApplyResources(this.viewMenu, "menu_Tool");  // menu_Tool
        // copyMenuItem
        this.copyMenuItem.Image = ResourceStrings.LoadImage156();
        this.copyMenuItem.Name = "toolStripMenuItem_ToolFolder";
        resources.ApplyResources(this.copyMenuItem, "toolStripMenuItem_ToolFolder");  // toolStripMenuItem_ToolFolder
        this.copyMenuItem.Click += new System.EventHandler(
            (sender, e) =>
            {
                System.Diagnostics.Process.Start(BuildPageUrl("%cd%"));
                return;
            });
        // pasteMenuItem
        this.pasteMenuItem.Image = ResourceStrings.LoadImage038();
        this.pasteMenuItem.Name = "toolStripMenuItem_Diff";
        resources.ApplyResources(this.pasteMenuItem, "toolStripMenuItem_Diff");  // toolStripMenuItem_Diff
        this.pasteMenuItem.Click += new System.EventHandler(
            (sender, e) =>
            {
                System.Diagnostics.Process.Start(BuildPageUrl(@"%cd%\Diff\WinMergeU.exe"));
                return;
            });
        // deleteMenuItem
        this.deleteMenuItem.Image = ResourceStrings.LoadImage130();
        this.deleteMenuItem.Name = "toolStripMenuItem_LogInfo";
        resources.ApplyResources(this.deleteMenuItem, "toolStripMenuItem_LogInfo");  // toolStripMenuItem_LogInfo
        this.deleteMenuItem.Click += this.LogInfoMenuItem_Click;
        // renameMenuItem
        this.renameMenuItem.Image = ResourceStrings.LoadImage079();
        this.renameMenuItem.Name = "toolStripMenuItem_ConfigFile";
        resources.ApplyResources(this.renameMenuItem, "toolStripMenuItem_ConfigFile");  // toolStripMenuItem_ConfigFile
        this.renameMenuItem.Click += this.ConfigFileMenuItem_Click;

        // editMenu
        this.editMenu.Alignment = ToolStripItemAlignment.Right;
        this.editMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.helpMenu,
            this.toolsMenu,
            this.filterMenuItem});
        this.editMenu.Name = "toolStripMenuItem_OtherFunction";
        resources.ApplyResources(this.editMenu, "toolStripMenuItem_OtherFunction");  // toolStripMenuItem_OtherFunction
        // helpMenu
        this.helpMenu.Image = ResourceStrings.LoadImage074();
        this.helpMenu.Name = "toolStripMenuItem_CopyFileLineInfo";
        resources.ApplyResources(this.helpMenu, "toolStripMenuItem_CopyFileLineInfo");  // toolStripMenuItem_CopyFileLineInfo
        this.helpMenu.Click += this.CopyFileLineInfoMenuItem_Click;
        // toolsMenu
        this.toolsMenu.Image = ResourceStrings.LoadImage031();
        this.toolsMenu.Name = "toolStripMenuItem_CopyFileInfo";
        resources.ApplyResources(this.toolsMenu, "toolStripMenuItem_CopyFileInfo");  // toolStripMenuItem_CopyFileInfo
        this.toolsMenu.Click += this.CopyFileInfoMenuItem_Click;
        // filterMenuItem
        this.filterMenuItem.CheckOnClick = true;
        this.filterMenuItem.Name = "toolStripMenuItem_MonitorClipboard";
        resources.ApplyResources(this.filterMenuItem, "toolStripMenuItem_MonitorClipboard");  // toolStripMenuItem_MonitorClipboard
        this.filterMenuItem.Click += (sender, e) =>
        {
            Config.monitorClipboard = this.filterMenuItem.Checked;
            return;
        };

        // fileMenu
        this.fileMenu.Alignment = ToolStripItemAlignment.Right;
        this.fileMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.duplicateMenuItem,
            this.menuSeparator,
            this.insertMenuItem,
            this.moveUpMenuItem,
            this.moveDownMenuItem,
            this.adminMenuItem});
        this.fileMenu.Name = "menu_Info";
        resources.ApplyResources(this.fileMenu, "menu_Info");  // menu_Info

        // duplicateMenuItem
        this.duplicateMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.exportMenuItem,
            this.importMenuItem});
        this.duplicateMenuItem.Image = ResourceStrings.LoadImage154();
        this.duplicateMenuItem.Name = "toolStripMenuItem_ExportLinkMapImage";
        resources.ApplyResources(this.duplicateMenuItem, "toolStripMenuItem_ExportLinkMapImage");  // toolStripMenuItem_ExportLinkMapImage
        // exportMenuItem
        this.exportMenuItem.Image = ResourceStrings.LoadImage126();
        this.exportMenuItem.Name = "toolStripMenuItem_UnchangedLinkMasuEXMetafile";
        resources.ApplyResources(this.exportMenuItem, "toolStripMenuItem_UnchangedLinkMasuEXMetafile");  // toolStripMenuItem_UnchangedLinkMasuEXMetafile
        this.exportMenuItem.Click += new System.EventHandler((sender, e) =>
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = ResourceStrings.LoadText059();
            dialog.DefaultExt = "emf";
            dialog.RestoreDirectory = true;
            dialog.OverwritePrompt = true;
            dialog.CheckPathExists = true;
            dialog.Filter = "EMF (*.emf)|*.emf|PNG (*.png)|*.png";
            dialog.FilterIndex = 1;
            dialog.InitialDirectory = Config.exportLinkMapFolder;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string ext = Path.GetExtension(dialog.FileName).TrimStart('.').ToLower();
                if (ext != "emf" && ext != "png")
                {
                    dialog.FileName = Path.ChangeExtension(dialog.FileName, "emf");
                    ext = "emf";
                }
                Metafile metafile = this.flowHost.GetDiagram().ExportMetafile(false, true, true);
                if (ext == "emf")
                {
                    // Image.Save has no EMF encoder and would write PNG data, so the map is
                    // played into a metafile recorded to the file.
                    using (Graphics reference = CreateGraphics())
                    {
                        IntPtr hdc = reference.GetHdc();
                        using (Metafile file = new Metafile(dialog.FileName, hdc))
                        using (Graphics g = Graphics.FromImage(file))
                        {
                            g.DrawImage(metafile, 0, 0);
                        }
                        reference.ReleaseHdc(hdc);
                    }
                }
                else
                {
                    metafile.Save(dialog.FileName, ImageFormat.Png);
                }
                metafile.Dispose();
                Config.exportLinkMapFolder = Path.GetDirectoryName(dialog.FileName);
            }
            dialog.Dispose();
            return;
        });
        // importMenuItem
        this.importMenuItem.Image = ResourceStrings.LoadImage182();
        this.importMenuItem.Name = "toolStripMenuItem_SelectLinkMapMasuEXMetafile";
        resources.ApplyResources(this.importMenuItem, "toolStripMenuItem_SelectLinkMapMasuEXMetafile");  // toolStripMenuItem_SelectLinkMapMasuEXMetafile
        this.importMenuItem.Click += this.SelectLinkMapMetafileMenuItem_Click;
        // menuSeparator
        this.menuSeparator.Name = "toolStripSeparator1";
        resources.ApplyResources(this.menuSeparator, "toolStripSeparator1");  // toolStripSeparator1
        // insertMenuItem
        this.insertMenuItem.Image = ResourceStrings.LoadImage122();
        this.insertMenuItem.Name = "toolStripMenuItem_TotalInfoListCopyAll";
        resources.ApplyResources(this.insertMenuItem, "toolStripMenuItem_TotalInfoListCopyAll");  // toolStripMenuItem_TotalInfoListCopyAll
        this.insertMenuItem.Click += this.CopyAllTotalInfoMenuItem_Click;
        // moveUpMenuItem
        this.moveUpMenuItem.Image = ResourceStrings.LoadImage128();
        this.moveUpMenuItem.Name = "toolStripMenuItem_TotalInfoListOutputWorkbook";
        resources.ApplyResources(this.moveUpMenuItem, "toolStripMenuItem_TotalInfoListOutputWorkbook");  // toolStripMenuItem_TotalInfoListOutputWorkbook
        this.moveUpMenuItem.Click += this.OutputTotalInfoWorkbookMenuItem_Click;
        // moveDownMenuItem
        this.moveDownMenuItem.Image = ResourceStrings.LoadImage129();
        this.moveDownMenuItem.Name = "toolStripMenuItem_UnchangedSymbolOutputWorkbook";
        resources.ApplyResources(this.moveDownMenuItem, "toolStripMenuItem_UnchangedSymbolOutputWorkbook");  // toolStripMenuItem_UnchangedSymbolOutputWorkbook
        this.moveDownMenuItem.Click += this.OutputUnchangedSymbolWorkbookMenuItem_Click;
        // adminMenuItem
        this.adminMenuItem.Name = "toolStripMenuItem_AfterInfo";
        resources.ApplyResources(this.adminMenuItem, "toolStripMenuItem_AfterInfo");  // toolStripMenuItem_AfterInfo
        this.adminMenuItem.Click += this.AfterInfoMenuItem_Click;

        // optionsGroup
        resources.ApplyResources(this.optionsGroup, "groupBox1");  // groupBox1
        this.optionsGroup.Name = "groupBox1";
        this.optionsGroup.TabStop = false;

        // gridMenu
        this.gridMenu.Items.AddRange(new ToolStripItem[] {
            this.openMenuItem,
            this.showMenuItem,
            this.refreshMenuItem,
            this.sortMenuItem,
            this.detailDeleteItem,
            this.detailRenameItem});
        this.gridMenu.Name = "contextMenuStrip_LinkMap";
        resources.ApplyResources(this.gridMenu, "contextMenuStrip_LinkMap");  // contextMenuStrip_LinkMap
        // openMenuItem
        this.openMenuItem.Image = ResourceStrings.LoadImage118();
        this.openMenuItem.Name = "toolStripMenuItem_ReDraw";
        resources.ApplyResources(this.openMenuItem, "toolStripMenuItem_ReDraw");  // toolStripMenuItem_ReDraw
        this.openMenuItem.Click += this.RedrawMenuItem_Click;
        // showMenuItem
        this.showMenuItem.Image = ResourceStrings.LoadImage037();
        this.showMenuItem.Name = "toolStripMenuItem_zoomOut";
        resources.ApplyResources(this.showMenuItem, "toolStripMenuItem_zoomOut");  // toolStripMenuItem_zoomOut
        this.showMenuItem.Click += this.ZoomOutMenuItem_Click;
        // refreshMenuItem
        this.refreshMenuItem.Image = ResourceStrings.LoadImage057();
        this.refreshMenuItem.Name = "toolStripMenuItem_resetZoom";
        resources.ApplyResources(this.refreshMenuItem, "toolStripMenuItem_resetZoom");  // toolStripMenuItem_resetZoom
        this.refreshMenuItem.Click += this.ResetZoomMenuItem_Click;
        // sortMenuItem
        this.sortMenuItem.Image = ResourceStrings.LoadImage139();
        this.sortMenuItem.Name = "toolStripMenuItem_zoomIn";
        resources.ApplyResources(this.sortMenuItem, "toolStripMenuItem_zoomIn");  // toolStripMenuItem_zoomIn
        this.sortMenuItem.Click += this.ZoomInMenuItem_Click;
        // detailDeleteItem
        this.detailDeleteItem.Image = ResourceStrings.LoadImage030();
        this.detailDeleteItem.Name = "toolStripMenuItem_CopyFileLineInfo2";
        resources.ApplyResources(this.detailDeleteItem, "toolStripMenuItem_CopyFileLineInfo2");  // toolStripMenuItem_CopyFileLineInfo2
        this.detailDeleteItem.Click += this.CopyFileLineInfo2MenuItem_Click;
        // detailRenameItem
        this.detailRenameItem.Image = ResourceStrings.LoadImage028();
        this.detailRenameItem.Name = "toolStripMenuItem_CopyRefNameOutName2";
        resources.ApplyResources(this.detailRenameItem, "toolStripMenuItem_CopyRefNameOutName2");  // toolStripMenuItem_CopyRefNameOutName2
        this.detailRenameItem.Click += this.CopyRefNameOutName2MenuItem_Click;

        // hideTimer
        this.hideTimer.Tick += this.HideTip;

        // trayIcon
        resources.ApplyResources(this.trayIcon, "notifyIcon");  // notifyIcon

        // MainForm
        resources.ApplyResources(this, "$this");  // $this
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.optionsGroup);
        this.Controls.Add(this.mainTabs);
        this.Controls.Add(this.mainMenu);
        this.KeyPreview = true;  // フォームのキー入力を有効とするよ
        this.Name = "FormMain";
        this.SizeGripStyle = SizeGripStyle.Hide;
        this.FormClosing += this.MainForm_FormClosing;
        this.Load += this.MainForm_Load;
        this.ResizeBegin += this.MainForm_ResizeBegin;
        this.ResizeEnd += this.MainForm_ResizeEnd;
        this.KeyDown += (sender, e) =>
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshView();
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                this.siteComboBox.DroppedDown = !this.siteComboBox.DroppedDown;
            }
            return;
        };

        this.mainSplit.Panel1.ResumeLayout(false);
        this.mainSplit.Panel2.ResumeLayout(false);
        ((ISupportInitialize)(this.mainSplit)).EndInit();
        this.mainSplit.ResumeLayout(false);
        this.detailSplit.Panel1.ResumeLayout(false);
        this.detailSplit.Panel2.ResumeLayout(false);
        ((ISupportInitialize)(this.detailSplit)).EndInit();
        this.detailSplit.ResumeLayout(false);
        ((ISupportInitialize)(this.itemGrid)).EndInit();
        this.detailMenu.ResumeLayout(false);
        ((ISupportInitialize)(this.detailGrid)).EndInit();
        this.rootSplit.Panel1.ResumeLayout(false);
        this.rootSplit.Panel1.PerformLayout();
        this.rootSplit.Panel2.ResumeLayout(false);
        this.rootSplit.Panel2.PerformLayout();
        ((ISupportInitialize)(this.rootSplit)).EndInit();
        this.rootSplit.ResumeLayout(false);
        this.mainTabs.ResumeLayout(false);
        this.progressTab.ResumeLayout(false);
        this.optionsPanel.ResumeLayout(false);
        this.optionsPanel.PerformLayout();
        this.settingsTab.ResumeLayout(false);
        this.settingsTab.PerformLayout();
        this.mainMenu.ResumeLayout(false);
        this.mainMenu.PerformLayout();
        this.gridMenu.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
