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
        this.colSource = new DataGridViewTextBoxColumn();
        this.colTarget = new DataGridViewTextBoxColumn();
        this.colOtherUrl = new DataGridViewTextBoxColumn();
        this.colOptions = new DataGridViewTextBoxColumn();
        this.detailMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.copyLinkUrlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.copyLinkTitlesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.detailGrid = new DataGridView();
        this.colChangeIcon = new System.Windows.Forms.DataGridViewImageColumn();
        this.colLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.rootSplit = new System.Windows.Forms.SplitContainer();
        this.urlBox = new System.Windows.Forms.TextBox();
        this.titleBox = new System.Windows.Forms.TextBox();
        this.exitButton = new Button();
        this.settingsButton = new Button();
        this.colName = new DataGridViewTextBoxColumn();
        this.colSize = new DataGridViewTextBoxColumn();
        this.colDate = new DataGridViewTextBoxColumn();
        this.colType = new DataGridViewTextBoxColumn();
        this.colPath = new DataGridViewTextBoxColumn();
        this.colHash = new DataGridViewTextBoxColumn();
        this.colStatus = new DataGridViewTextBoxColumn();
        this.colNote = new DataGridViewTextBoxColumn();
        this.mainTabs = new TabControl();
        this.mapTab = new TabPage();
        this.cancelUpdateButton = new System.Windows.Forms.Button();
        this.navigationPanel = new NavigationPanel();
        this.optionsPanel = new Panel();
        this.printButton = new Button();
        this.updateButton = new Button();
        this.rebuildButton = new Button();
        this.forwardButton = new Button();
        this.backButton = new System.Windows.Forms.Button();
        this.elapsedLabel = new Label();
        this.replaceButton = new System.Windows.Forms.Button();
        this.pasteButton = new System.Windows.Forms.Button();
        this.showButton = new System.Windows.Forms.Button();
        this.loadProgress = new ProgressBar();
        this.statusLabel = new Label();
        this.logTab = new TabPage();
        this.logBox = new TextBox();
        this.mainMenu = new MenuStrip();
        this.siteComboBox = new System.Windows.Forms.ToolStripComboBox();
        this.toolMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.helpMenuItem = new ToolStripMenuItem();
        this.moreHelpMenuItem = new ToolStripMenuItem();
        this.logInfoMenuItem = new ToolStripMenuItem();
        this.configFileMenuItem = new ToolStripMenuItem();
        this.otherMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.copyUrlMenuItem = new ToolStripMenuItem();
        this.copyTitleAndUrlMenuItem = new ToolStripMenuItem();
        this.monitorClipboardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.exportImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.saveImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.copyImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.copyAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.newWorkbookMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.addSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.adminMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.optionsGroup = new GroupBox();
        this.balloonToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.mapMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.redrawMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.zoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.resetZoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.zoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.copyNodeUrlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.copyNodeTitleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
        this.mapTab.SuspendLayout();
        this.optionsPanel.SuspendLayout();
        this.logTab.SuspendLayout();
        this.mainMenu.SuspendLayout();
        this.mapMenu.SuspendLayout();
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
            this.colSource,
            this.colTarget, this.colOtherUrl, this.colOptions});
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

        // colSource
        this.colSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.colSource, "Refname");  // Refname
        this.colSource.Name = "Refname";
        this.colSource.ReadOnly = true;
        this.colSource.SortMode = DataGridViewColumnSortMode.Programmatic;

        // colTarget
        this.colTarget.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.colTarget, "Outname");  // Outname
        this.colTarget.Name = "Outname";
        this.colTarget.ReadOnly = true;
        this.colTarget.SortMode = DataGridViewColumnSortMode.Programmatic;

        // colOtherUrl
        this.colOtherUrl.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        resources.ApplyResources(this.colOtherUrl, "Value1");  // Value1
        this.colOtherUrl.Name = "Value1";
        this.colOtherUrl.ReadOnly = true;
        this.colOtherUrl.SortMode = DataGridViewColumnSortMode.Programmatic;

        // colOptions
        this.colOptions.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        resources.ApplyResources(this.colOptions, "Value2");
        this.colOptions.Name = "Value2";
        this.colOptions.ReadOnly = true;
        this.colOptions.SortMode = DataGridViewColumnSortMode.Programmatic;

        // detailMenu
        this.detailMenu.Items.AddRange(new ToolStripItem[] {
            this.copyLinkUrlMenuItem,
            this.copyLinkTitlesMenuItem});
        this.detailMenu.Name = "contextMenuStrip_CopyFileLineInfo";
        resources.ApplyResources(this.detailMenu, "contextMenuStrip_CopyFileLineInfo");
        // copyLinkUrlMenuItem
        this.copyLinkUrlMenuItem.Image = ResourceStrings.LoadImage030();
        this.copyLinkUrlMenuItem.Name = "toolStripMenuItem_CopyFileLineInfo1";
        resources.ApplyResources(this.copyLinkUrlMenuItem, "toolStripMenuItem_CopyFileLineInfo1");
        this.copyLinkUrlMenuItem.Click += new System.EventHandler(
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
        // copyLinkTitlesMenuItem
        this.copyLinkTitlesMenuItem.Image = ResourceStrings.LoadImage028();
        this.copyLinkTitlesMenuItem.Name = "toolStripMenuItem_CopyRefNameOutName";
        resources.ApplyResources(this.copyLinkTitlesMenuItem, "toolStripMenuItem_CopyRefNameOutName");
        this.copyLinkTitlesMenuItem.Click += this.CopyLinkTitlesMenuItem_Click;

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
        this.rootSplit.Panel1.Controls.Add(this.urlBox);    // splitContainer3.Panel1
        this.rootSplit.Panel2.Controls.Add(this.titleBox);  // splitContainer3.Panel2

        // urlBox
        resources.ApplyResources(this.urlBox, "textBox_fileNameFilter");  // textBox_fileNameFilter
        this.urlBox.Name = "textBox_fileNameFilter";
        this.urlBox.TextChanged += this.UrlBox_TextChanged;
        this.urlBox.KeyDown += this.UrlBox_KeyDown;

        // titleBox
        this.titleBox.BackColor = SystemColors.Window;
        resources.ApplyResources(this.titleBox, "textBox_Links");  // textBox_Links
        this.titleBox.Name = "textBox_Links";
        this.titleBox.ReadOnly = true;

        // exitButton
        resources.ApplyResources(this.exitButton, "button_Exit");  // button_Exit
        this.exitButton.Image = ResourceStrings.LoadImage162();
        this.exitButton.Name = "button_Exit";
        this.exitButton.UseVisualStyleBackColor = true;
        this.exitButton.Click += this.ExitButton_Click;

        // settingsButton
        resources.ApplyResources(this.settingsButton, "button_Setting");  // button_Setting
        this.settingsButton.Image = ResourceStrings.LoadImage161();
        this.settingsButton.Name = "button_Setting";
        this.settingsButton.UseVisualStyleBackColor = true;
        this.settingsButton.Click += this.SettingButton_Click;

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
        this.mainTabs.Controls.Add(this.mapTab);
        this.mainTabs.Controls.Add(this.logTab);
        this.mainTabs.Name = "tabControl1";
        this.mainTabs.SelectedIndex = 0;
        this.mainTabs.SelectedIndexChanged += this.MainTabs_SelectedIndexChanged;

        // mapTab
        this.mapTab.Controls.Add(this.cancelUpdateButton);
        this.mapTab.Controls.Add(this.navigationPanel);
        this.mapTab.Controls.Add(this.optionsPanel);
        this.mapTab.Controls.Add(this.loadProgress);
        this.mapTab.Controls.Add(this.statusLabel);
        resources.ApplyResources(this.mapTab, "tabPage_Main");  // tabPage_Main
        this.mapTab.Name = "tabPage_Main";
        this.mapTab.UseVisualStyleBackColor = true;
        // cancelUpdateButton
        resources.ApplyResources(this.cancelUpdateButton, "button_NextFolder");  // button_NextFolder
        this.cancelUpdateButton.Name = "button_NextFolder";
        this.cancelUpdateButton.UseVisualStyleBackColor = true;
        this.cancelUpdateButton.Click += this.CancelUpdateButton_Click;

        // navigationPanel
        resources.ApplyResources(this.navigationPanel, "tableLayoutPanel1");
        this.navigationPanel.SetRowRatio(1f);
        this.navigationPanel.Name = "tableLayoutPanel1";

        // optionsPanel
        resources.ApplyResources(this.optionsPanel, "panel1");  // panel1
        this.optionsPanel.Controls.Add(this.printButton);
        this.optionsPanel.Controls.Add(this.rootSplit);
        this.optionsPanel.Controls.Add(this.mainSplit);
        this.optionsPanel.Controls.Add(this.exitButton);
        this.optionsPanel.Controls.Add(this.settingsButton);
        this.optionsPanel.Controls.Add(this.updateButton);
        this.optionsPanel.Controls.Add(this.rebuildButton);
        this.optionsPanel.Controls.Add(this.forwardButton);
        this.optionsPanel.Controls.Add(this.backButton);
        this.optionsPanel.Controls.Add(this.elapsedLabel);
        this.optionsPanel.Controls.Add(this.replaceButton);
        this.optionsPanel.Controls.Add(this.pasteButton);
        this.optionsPanel.Controls.Add(this.showButton);
        this.optionsPanel.Name = "panel1";

        // printButton
        this.printButton.Image = ResourceStrings.LoadImage073();
        resources.ApplyResources(this.printButton, "button_Print");  // button_Print
        this.printButton.Name = "button_Print";
        this.printButton.UseVisualStyleBackColor = true;
        this.printButton.Click += this.PrintButton_Click;

        // updateButton
        resources.ApplyResources(this.updateButton, "button_DeleteCurrentFolder");  // button_DeleteCurrentFolder
        this.updateButton.Name = "button_DeleteCurrentFolder";
        this.balloonToolTip.SetToolTip(this.updateButton, resources.GetString("button_DeleteCurrentFolder.ToolTip"));
        this.updateButton.UseVisualStyleBackColor = true;
        this.updateButton.Click += (sender, e) =>
        {
            if ((Config.siteInfoList[SiteIndex].updateFlag & UpdateFlags.Updated) != 0)
            {
                StartUpdate();
                this.optionsPanel.Enabled = false;
                NotifyHost(false, true, false);
            }
            else
            {
                if (MessageBox.Show(this, ResourceStrings.LoadText140(),
                        AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    StartUpdate();
                    this.optionsPanel.Enabled = false;
                    NotifyHost(true, true, false);
                }
            }
            return;
        };

        // rebuildButton
        resources.ApplyResources(this.rebuildButton, "button_DeleteCurrentAndAfterFolder");  // button_DeleteCurrentAndAfterFolder
        this.rebuildButton.Name = "button_DeleteCurrentAndAfterFolder";
        this.balloonToolTip.SetToolTip(this.rebuildButton, resources.GetString("button_DeleteCurrentAndAfterFolder.ToolTip"));
        this.rebuildButton.UseVisualStyleBackColor = true;
        this.rebuildButton.Click += this.RebuildButton_Click;

        // forwardButton
        resources.ApplyResources(this.forwardButton, "button_MoveFirstFolder");  // button_MoveFirstFolder
        this.forwardButton.Name = "button_MoveFirstFolder";
        this.forwardButton.UseVisualStyleBackColor = true;
        this.forwardButton.Click += this.ForwardButton_Click;

        // backButton
        resources.ApplyResources(this.backButton, "button_MovePreviousFolder");  // button_MovePreviousFolder
        this.backButton.Name = "button_MovePreviousFolder";
        this.backButton.UseVisualStyleBackColor = true;
        this.backButton.Click += this.BackButton_Click;

        // elapsedLabel
        resources.ApplyResources(this.elapsedLabel, "label_info");  // label_info
        this.elapsedLabel.Name = "label_info";

        // replaceButton
        resources.ApplyResources(this.replaceButton, "button_MoveLastFolder");  // button_MoveLastFolder
        this.replaceButton.Name = "button_MoveLastFolder";
        this.replaceButton.UseVisualStyleBackColor = true;
        this.replaceButton.Click += this.ReplaceButton_Click;

        // pasteButton
        resources.ApplyResources(this.pasteButton, "button_PasteLinkMapInfo");  // button_PasteLinkMapInfo
        this.pasteButton.Name = "button_PasteLinkMapInfo";
        this.pasteButton.UseVisualStyleBackColor = true;
        this.pasteButton.Click += (sender, e) =>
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

        // showButton
        resources.ApplyResources(this.showButton, "button_OpenClipboardFolder");  // button_OpenClipboardFolder
        this.showButton.Name = "button_OpenClipboardFolder";
        this.showButton.UseVisualStyleBackColor = true;
        this.showButton.Click += this.ShowButton_Click;

        // loadProgress
        resources.ApplyResources(this.loadProgress, "progressBar1");  // progressBar1
        this.loadProgress.Name = "progressBar1";

        // statusLabel
        resources.ApplyResources(this.statusLabel, "label_Path");  // label_Path
        this.statusLabel.AutoEllipsis = true;
        this.statusLabel.Name = "label_Path";

        // logTab
        this.logTab.Controls.Add(this.logBox);
        resources.ApplyResources(this.logTab, "tabPage_Log");  // tabPage_Log
        this.logTab.Name = "tabPage_Log";
        this.logTab.UseVisualStyleBackColor = true;
        // logBox
        resources.ApplyResources(this.logBox, "textBox_Log");  // textBox_Log
        this.logBox.Name = "textBox_Log";

        // mainMenu
        resources.ApplyResources(this.mainMenu, "menuStrip1");  // menuStrip1
        this.mainMenu.Items.AddRange(new ToolStripItem[] {
            this.siteComboBox,
            this.toolMenu,
            this.otherMenu,
            this.fileMenu});
        this.mainMenu.Name = "menuStrip1";
        this.mainMenu.ShowItemToolTips = true;

        // siteComboBox
        this.siteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        resources.ApplyResources(this.siteComboBox, "toolStripComboBox_SiteSelect");  // toolStripComboBox_SiteSelect
        this.siteComboBox.Name = "toolStripComboBox_SiteSelect";
        this.siteComboBox.SelectedIndexChanged += this.SiteComboBox_SelectedIndexChanged;

        // toolMenu
        this.toolMenu.Alignment = ToolStripItemAlignment.Right;
        this.toolMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.helpMenuItem,
            this.moreHelpMenuItem,
            this.logInfoMenuItem,
            this.configFileMenuItem});
        this.toolMenu.Name = "menu_Tool";
        resources.ApplyResources(this.toolMenu, "menu_Tool");  // menu_Tool
        // helpMenuItem
        this.helpMenuItem.Image = ResourceStrings.LoadImage156();
        this.helpMenuItem.Name = "toolStripMenuItem_ToolFolder";
        resources.ApplyResources(this.helpMenuItem, "toolStripMenuItem_ToolFolder");  // toolStripMenuItem_ToolFolder
        this.helpMenuItem.Click += new System.EventHandler(
            (sender, e) =>
            {
                System.Diagnostics.Process.Start(BuildPageUrl("%cd%"));
                return;
            });
        // moreHelpMenuItem
        this.moreHelpMenuItem.Image = ResourceStrings.LoadImage038();
        this.moreHelpMenuItem.Name = "toolStripMenuItem_Diff";
        resources.ApplyResources(this.moreHelpMenuItem, "toolStripMenuItem_Diff");  // toolStripMenuItem_Diff
        this.moreHelpMenuItem.Click += new System.EventHandler(
            (sender, e) =>
            {
                System.Diagnostics.Process.Start(BuildPageUrl(@"%cd%\Diff\WinMergeU.exe"));
                return;
            });
        // logInfoMenuItem
        this.logInfoMenuItem.Image = ResourceStrings.LoadImage130();
        this.logInfoMenuItem.Name = "toolStripMenuItem_LogInfo";
        resources.ApplyResources(this.logInfoMenuItem, "toolStripMenuItem_LogInfo");  // toolStripMenuItem_LogInfo
        this.logInfoMenuItem.Click += this.LogInfoMenuItem_Click;
        // configFileMenuItem
        this.configFileMenuItem.Image = ResourceStrings.LoadImage079();
        this.configFileMenuItem.Name = "toolStripMenuItem_ConfigFile";
        resources.ApplyResources(this.configFileMenuItem, "toolStripMenuItem_ConfigFile");  // toolStripMenuItem_ConfigFile
        this.configFileMenuItem.Click += this.ConfigFileMenuItem_Click;

        // otherMenu
        this.otherMenu.Alignment = ToolStripItemAlignment.Right;
        this.otherMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.copyUrlMenuItem,
            this.copyTitleAndUrlMenuItem,
            this.monitorClipboardMenuItem});
        this.otherMenu.Name = "toolStripMenuItem_OtherFunction";
        resources.ApplyResources(this.otherMenu, "toolStripMenuItem_OtherFunction");  // toolStripMenuItem_OtherFunction
        // copyUrlMenuItem
        this.copyUrlMenuItem.Image = ResourceStrings.LoadImage074();
        this.copyUrlMenuItem.Name = "toolStripMenuItem_CopyFileLineInfo";
        resources.ApplyResources(this.copyUrlMenuItem, "toolStripMenuItem_CopyFileLineInfo");  // toolStripMenuItem_CopyFileLineInfo
        this.copyUrlMenuItem.Click += this.CopyUrlMenuItem_Click;
        // copyTitleAndUrlMenuItem
        this.copyTitleAndUrlMenuItem.Image = ResourceStrings.LoadImage031();
        this.copyTitleAndUrlMenuItem.Name = "toolStripMenuItem_CopyFileInfo";
        resources.ApplyResources(this.copyTitleAndUrlMenuItem, "toolStripMenuItem_CopyFileInfo");  // toolStripMenuItem_CopyFileInfo
        this.copyTitleAndUrlMenuItem.Click += this.CopyTitleAndUrlMenuItem_Click;
        // monitorClipboardMenuItem
        this.monitorClipboardMenuItem.CheckOnClick = true;
        this.monitorClipboardMenuItem.Name = "toolStripMenuItem_MonitorClipboard";
        resources.ApplyResources(this.monitorClipboardMenuItem, "toolStripMenuItem_MonitorClipboard");  // toolStripMenuItem_MonitorClipboard
        this.monitorClipboardMenuItem.Click += (sender, e) =>
        {
            Config.monitorClipboard = this.monitorClipboardMenuItem.Checked;
            return;
        };

        // fileMenu
        this.fileMenu.Alignment = ToolStripItemAlignment.Right;
        this.fileMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.exportImageMenuItem,
            this.menuSeparator,
            this.copyAllMenuItem,
            this.newWorkbookMenuItem,
            this.addSheetMenuItem,
            this.adminMenuItem});
        this.fileMenu.Name = "menu_Info";
        resources.ApplyResources(this.fileMenu, "menu_Info");  // menu_Info

        // exportImageMenuItem
        this.exportImageMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.saveImageMenuItem,
            this.copyImageMenuItem});
        this.exportImageMenuItem.Image = ResourceStrings.LoadImage154();
        this.exportImageMenuItem.Name = "toolStripMenuItem_ExportLinkMapImage";
        resources.ApplyResources(this.exportImageMenuItem, "toolStripMenuItem_ExportLinkMapImage");  // toolStripMenuItem_ExportLinkMapImage
        // saveImageMenuItem
        this.saveImageMenuItem.Image = ResourceStrings.LoadImage126();
        this.saveImageMenuItem.Name = "toolStripMenuItem_UnchangedLinkMasuEXMetafile";
        resources.ApplyResources(this.saveImageMenuItem, "toolStripMenuItem_UnchangedLinkMasuEXMetafile");  // toolStripMenuItem_UnchangedLinkMasuEXMetafile
        this.saveImageMenuItem.Click += new System.EventHandler((sender, e) =>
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
        // copyImageMenuItem
        this.copyImageMenuItem.Image = ResourceStrings.LoadImage182();
        this.copyImageMenuItem.Name = "toolStripMenuItem_SelectLinkMapMasuEXMetafile";
        resources.ApplyResources(this.copyImageMenuItem, "toolStripMenuItem_SelectLinkMapMasuEXMetafile");  // toolStripMenuItem_SelectLinkMapMasuEXMetafile
        this.copyImageMenuItem.Click += this.CopyImageMenuItem_Click;
        // menuSeparator
        this.menuSeparator.Name = "toolStripSeparator1";
        resources.ApplyResources(this.menuSeparator, "toolStripSeparator1");  // toolStripSeparator1
        // copyAllMenuItem
        this.copyAllMenuItem.Image = ResourceStrings.LoadImage122();
        this.copyAllMenuItem.Name = "toolStripMenuItem_TotalInfoListCopyAll";
        resources.ApplyResources(this.copyAllMenuItem, "toolStripMenuItem_TotalInfoListCopyAll");  // toolStripMenuItem_TotalInfoListCopyAll
        this.copyAllMenuItem.Click += this.CopyAllMenuItem_Click;
        // newWorkbookMenuItem
        this.newWorkbookMenuItem.Image = ResourceStrings.LoadImage128();
        this.newWorkbookMenuItem.Name = "toolStripMenuItem_TotalInfoListOutputWorkbook";
        resources.ApplyResources(this.newWorkbookMenuItem, "toolStripMenuItem_TotalInfoListOutputWorkbook");  // toolStripMenuItem_TotalInfoListOutputWorkbook
        this.newWorkbookMenuItem.Click += this.NewWorkbookMenuItem_Click;
        // addSheetMenuItem
        this.addSheetMenuItem.Image = ResourceStrings.LoadImage129();
        this.addSheetMenuItem.Name = "toolStripMenuItem_UnchangedSymbolOutputWorkbook";
        resources.ApplyResources(this.addSheetMenuItem, "toolStripMenuItem_UnchangedSymbolOutputWorkbook");  // toolStripMenuItem_UnchangedSymbolOutputWorkbook
        this.addSheetMenuItem.Click += this.AddSheetMenuItem_Click;
        // adminMenuItem
        this.adminMenuItem.Name = "toolStripMenuItem_AfterInfo";
        resources.ApplyResources(this.adminMenuItem, "toolStripMenuItem_AfterInfo");  // toolStripMenuItem_AfterInfo
        this.adminMenuItem.Click += this.AdminMenuItem_Click;

        // optionsGroup
        resources.ApplyResources(this.optionsGroup, "groupBox1");  // groupBox1
        this.optionsGroup.Name = "groupBox1";
        this.optionsGroup.TabStop = false;

        // mapMenu
        this.mapMenu.Items.AddRange(new ToolStripItem[] {
            this.redrawMenuItem,
            this.zoomOutMenuItem,
            this.resetZoomMenuItem,
            this.zoomInMenuItem,
            this.copyNodeUrlMenuItem,
            this.copyNodeTitleMenuItem});
        this.mapMenu.Name = "contextMenuStrip_LinkMap";
        resources.ApplyResources(this.mapMenu, "contextMenuStrip_LinkMap");  // contextMenuStrip_LinkMap
        // redrawMenuItem
        this.redrawMenuItem.Image = ResourceStrings.LoadImage118();
        this.redrawMenuItem.Name = "toolStripMenuItem_ReDraw";
        resources.ApplyResources(this.redrawMenuItem, "toolStripMenuItem_ReDraw");  // toolStripMenuItem_ReDraw
        this.redrawMenuItem.Click += this.RedrawMenuItem_Click;
        // zoomOutMenuItem
        this.zoomOutMenuItem.Image = ResourceStrings.LoadImage037();
        this.zoomOutMenuItem.Name = "toolStripMenuItem_zoomOut";
        resources.ApplyResources(this.zoomOutMenuItem, "toolStripMenuItem_zoomOut");  // toolStripMenuItem_zoomOut
        this.zoomOutMenuItem.Click += this.ZoomOutMenuItem_Click;
        // resetZoomMenuItem
        this.resetZoomMenuItem.Image = ResourceStrings.LoadImage057();
        this.resetZoomMenuItem.Name = "toolStripMenuItem_resetZoom";
        resources.ApplyResources(this.resetZoomMenuItem, "toolStripMenuItem_resetZoom");  // toolStripMenuItem_resetZoom
        this.resetZoomMenuItem.Click += this.ResetZoomMenuItem_Click;
        // zoomInMenuItem
        this.zoomInMenuItem.Image = ResourceStrings.LoadImage139();
        this.zoomInMenuItem.Name = "toolStripMenuItem_zoomIn";
        resources.ApplyResources(this.zoomInMenuItem, "toolStripMenuItem_zoomIn");  // toolStripMenuItem_zoomIn
        this.zoomInMenuItem.Click += this.ZoomInMenuItem_Click;
        // copyNodeUrlMenuItem
        this.copyNodeUrlMenuItem.Image = ResourceStrings.LoadImage030();
        this.copyNodeUrlMenuItem.Name = "toolStripMenuItem_CopyFileLineInfo2";
        resources.ApplyResources(this.copyNodeUrlMenuItem, "toolStripMenuItem_CopyFileLineInfo2");  // toolStripMenuItem_CopyFileLineInfo2
        this.copyNodeUrlMenuItem.Click += this.CopyNodeUrlMenuItem_Click;
        // copyNodeTitleMenuItem
        this.copyNodeTitleMenuItem.Image = ResourceStrings.LoadImage028();
        this.copyNodeTitleMenuItem.Name = "toolStripMenuItem_CopyRefNameOutName2";
        resources.ApplyResources(this.copyNodeTitleMenuItem, "toolStripMenuItem_CopyRefNameOutName2");  // toolStripMenuItem_CopyRefNameOutName2
        this.copyNodeTitleMenuItem.Click += this.CopyNodeTitleMenuItem_Click;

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
        this.mapTab.ResumeLayout(false);
        this.optionsPanel.ResumeLayout(false);
        this.optionsPanel.PerformLayout();
        this.logTab.ResumeLayout(false);
        this.logTab.PerformLayout();
        this.mainMenu.ResumeLayout(false);
        this.mainMenu.PerformLayout();
        this.mapMenu.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
