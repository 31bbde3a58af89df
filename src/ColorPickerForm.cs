/*
 * Shows a fixed palette of named colors in a virtual-mode grid and lets the user pick one. On
 * load, the palette table is filtered by ColorMode into colorRows: light entries in Blank mode,
 * vivid entries otherwise. The grid is then sized to that count, each color cell is painted, and
 * the row equal to SelectedColor is preselected. Cell text is supplied on demand from the same
 * list, so grid row indices and colorRows indices must stay aligned. OK writes the chosen row's
 * color back into SelectedColor before closing, so the caller reads the result from that field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class ColorPickerForm : BaseForm {
	/// <summary>
	/// One palette entry. IsLight and IsVivid are the two flags onLoad filters on, and an entry may
	/// carry both; Lime, Magenta and DeepPink are listed in either mode.
	/// </summary>
	public sealed class ColorEntry {
		public Color Color;
		public bool IsLight, IsVivid;
		public ColorEntry(Color color, bool isLight, bool isVivid) {
			Color = color;
			this.IsLight = isLight;
			IsVivid = isVivid;
		}
	}
	/// <summary>
	/// Holds the filtered rows the grid displays. Rows starts as a new empty list, and GetRows
	/// returns that same instance, so the Clear and Add calls in onLoad act on the list the grid
	/// reads.
	/// </summary>
	public sealed class ColorRowList {
		public List<ColorRow> Rows;
		public ColorRowList() {
			if(Rows == null) {
				Rows = new List<ColorRow>();
			}
		}
		public List<ColorRow> GetRows() {
			return Rows;
		}
	}
	/// <summary>
	/// Pairs a color with its display name, which is computed once here from Color.ToString through
	/// GetColorName rather than on every repaint.
	/// </summary>
	public sealed class ColorRow {
		private readonly Color color;
		private readonly string name;
		public ColorRow(Color color) {
			this.color = color;
			name = ColorPickerForm.GetColorName(color.ToString());
		}
		public Color GetColor() {
			return color;
		}
		public string GetName() {
			return name;
		}
	}
	/// <summary>
	/// Hides the base Form.Owner with a field typed as MainForm.
	/// </summary>
	public new MainForm Owner;
	/// <summary>
	/// Selects which flag onLoad filters on, so it must be set before the form loads; changing it
	/// later has no effect until the next load.
	/// </summary>
	public ColorTarget ColorMode;
	/// <summary>
	/// Both input and output: onLoad reads it to preselect the matching row, and onOKClick
	/// overwrites it. Cancel leaves the value as it was.
	/// </summary>
	public Color SelectedColor;
	private IContainer components;
	private DataGridView myDataGrid;
	private Button myCancelButton;
	private Button myOKButton;
	private DataGridViewTextBoxColumn myColorColumn;
	private DataGridViewTextBoxColumn myNameColumn;
	/// <summary>
	/// The palette in display order. Grid rows follow this order after filtering, and each entry's
	/// flags decide which mode lists it.
	/// </summary>
	private readonly ColorEntry[] colorEntries = new ColorEntry[] {
		new ColorEntry(System.Drawing.Color.Black, false, false),
		new ColorEntry(System.Drawing.Color.White, true, false),
		new ColorEntry(System.Drawing.Color.DimGray, false, false),
		new ColorEntry(System.Drawing.Color.Gray, false, false),
		new ColorEntry(System.Drawing.Color.DarkGray, true, false),
		new ColorEntry(System.Drawing.Color.Silver, true, false),
		new ColorEntry(System.Drawing.Color.LightGray, true, false),
		new ColorEntry(System.Drawing.Color.Gainsboro, true, false),
		new ColorEntry(System.Drawing.Color.WhiteSmoke, true, false),
		new ColorEntry(System.Drawing.Color.Maroon, false, false),
		new ColorEntry(System.Drawing.Color.DarkRed, false, false),
		new ColorEntry(System.Drawing.Color.Red, false, true),
		new ColorEntry(System.Drawing.Color.Brown, false, false),
		new ColorEntry(System.Drawing.Color.Firebrick, false, false),
		new ColorEntry(System.Drawing.Color.IndianRed, true, false),
		new ColorEntry(System.Drawing.Color.Snow, true, false),
		new ColorEntry(System.Drawing.Color.LightCoral, true, false),
		new ColorEntry(System.Drawing.Color.RosyBrown, true, false),
		new ColorEntry(System.Drawing.Color.MistyRose, true, false),
		new ColorEntry(System.Drawing.Color.Salmon, true, false),
		new ColorEntry(System.Drawing.Color.Tomato, true, false),
		new ColorEntry(System.Drawing.Color.DarkSalmon, true, false),
		new ColorEntry(System.Drawing.Color.Coral, true, false),
		new ColorEntry(System.Drawing.Color.OrangeRed, false, true),
		new ColorEntry(System.Drawing.Color.LightSalmon, true, false),
		new ColorEntry(System.Drawing.Color.Sienna, false, false),
		new ColorEntry(System.Drawing.Color.SeaShell, true, false),
		new ColorEntry(System.Drawing.Color.Chocolate, true, false),
		new ColorEntry(System.Drawing.Color.SaddleBrown, false, false),
		new ColorEntry(System.Drawing.Color.SandyBrown, true, false),
		new ColorEntry(System.Drawing.Color.PeachPuff, true, false),
		new ColorEntry(System.Drawing.Color.Peru, true, false),
		new ColorEntry(System.Drawing.Color.Linen, true, false),
		new ColorEntry(System.Drawing.Color.Bisque, true, false),
		new ColorEntry(System.Drawing.Color.DarkOrange, true, false),
		new ColorEntry(System.Drawing.Color.BurlyWood, true, false),
		new ColorEntry(System.Drawing.Color.Tan, true, false),
		new ColorEntry(System.Drawing.Color.AntiqueWhite, true, false),
		new ColorEntry(System.Drawing.Color.NavajoWhite, true, false),
		new ColorEntry(System.Drawing.Color.BlanchedAlmond, true, false),
		new ColorEntry(System.Drawing.Color.PapayaWhip, true, false),
		new ColorEntry(System.Drawing.Color.Moccasin, true, false),
		new ColorEntry(System.Drawing.Color.Orange, true, false),
		new ColorEntry(System.Drawing.Color.Wheat, true, false),
		new ColorEntry(System.Drawing.Color.OldLace, true, false),
		new ColorEntry(System.Drawing.Color.FloralWhite, true, false),
		new ColorEntry(System.Drawing.Color.DarkGoldenrod, true, false),
		new ColorEntry(System.Drawing.Color.Goldenrod, true, false),
		new ColorEntry(System.Drawing.Color.Cornsilk, true, false),
		new ColorEntry(System.Drawing.Color.Gold, true, false),
		new ColorEntry(System.Drawing.Color.Khaki, true, false),
		new ColorEntry(System.Drawing.Color.LemonChiffon, true, false),
		new ColorEntry(System.Drawing.Color.PaleGoldenrod, true, false),
		new ColorEntry(System.Drawing.Color.DarkKhaki, true, false),
		new ColorEntry(System.Drawing.Color.Beige, true, false),
		new ColorEntry(System.Drawing.Color.LightGoldenrodYellow, true, false),
		new ColorEntry(System.Drawing.Color.Olive, false, false),
		new ColorEntry(System.Drawing.Color.Yellow, true, false),
		new ColorEntry(System.Drawing.Color.LightYellow, true, false),
		new ColorEntry(System.Drawing.Color.Ivory, true, false),
		new ColorEntry(System.Drawing.Color.OliveDrab, false, false),
		new ColorEntry(System.Drawing.Color.YellowGreen, true, false),
		new ColorEntry(System.Drawing.Color.DarkOliveGreen, false, false),
		new ColorEntry(System.Drawing.Color.GreenYellow, true, false),
		new ColorEntry(System.Drawing.Color.Chartreuse, true, false),
		new ColorEntry(System.Drawing.Color.LawnGreen, true, false),
		new ColorEntry(System.Drawing.Color.DarkSeaGreen, true, false),
		new ColorEntry(System.Drawing.Color.LightGreen, true, false),
		new ColorEntry(System.Drawing.Color.ForestGreen, false, false),
		new ColorEntry(System.Drawing.Color.LimeGreen, true, false),
		new ColorEntry(System.Drawing.Color.PaleGreen, true, false),
		new ColorEntry(System.Drawing.Color.DarkGreen, false, true),
		new ColorEntry(System.Drawing.Color.Green, false, true),
		new ColorEntry(System.Drawing.Color.Lime, true, true),
		new ColorEntry(System.Drawing.Color.Honeydew, true, false),
		new ColorEntry(System.Drawing.Color.SeaGreen, false, false),
		new ColorEntry(System.Drawing.Color.MediumSeaGreen, false, false),
		new ColorEntry(System.Drawing.Color.SpringGreen, true, false),
		new ColorEntry(System.Drawing.Color.MintCream, true, false),
		new ColorEntry(System.Drawing.Color.MediumSpringGreen, true, false),
		new ColorEntry(System.Drawing.Color.MediumAquamarine, true, false),
		new ColorEntry(System.Drawing.Color.Aquamarine, true, false),
		new ColorEntry(System.Drawing.Color.Turquoise, true, false),
		new ColorEntry(System.Drawing.Color.LightSeaGreen, true, false),
		new ColorEntry(System.Drawing.Color.MediumTurquoise, true, false),
		new ColorEntry(System.Drawing.Color.DarkSlateGray, false, false),
		new ColorEntry(System.Drawing.Color.PaleTurquoise, true, false),
		new ColorEntry(System.Drawing.Color.Teal, false, false),
		new ColorEntry(System.Drawing.Color.DarkCyan, false, false),
		new ColorEntry(System.Drawing.Color.Cyan, true, false),
		new ColorEntry(System.Drawing.Color.Aqua, true, false),
		new ColorEntry(System.Drawing.Color.LightCyan, true, false),
		new ColorEntry(System.Drawing.Color.Azure, true, false),
		new ColorEntry(System.Drawing.Color.DarkTurquoise, true, false),
		new ColorEntry(System.Drawing.Color.CadetBlue, true, false),
		new ColorEntry(System.Drawing.Color.PowderBlue, true, false),
		new ColorEntry(System.Drawing.Color.LightBlue, true, false),
		new ColorEntry(System.Drawing.Color.DeepSkyBlue, true, false),
		new ColorEntry(System.Drawing.Color.SkyBlue, true, false),
		new ColorEntry(System.Drawing.Color.LightSkyBlue, true, false),
		new ColorEntry(System.Drawing.Color.SteelBlue, false, false),
		new ColorEntry(System.Drawing.Color.AliceBlue, true, false),
		new ColorEntry(System.Drawing.Color.DodgerBlue, true, false),
		new ColorEntry(System.Drawing.Color.SlateGray, false, false),
		new ColorEntry(System.Drawing.Color.LightSlateGray, false, false),
		new ColorEntry(System.Drawing.Color.LightSteelBlue, true, false),
		new ColorEntry(System.Drawing.Color.CornflowerBlue, false, false),
		new ColorEntry(System.Drawing.Color.RoyalBlue, false, false),
		new ColorEntry(System.Drawing.Color.MidnightBlue, false, false),
		new ColorEntry(System.Drawing.Color.Lavender, true, false),
		new ColorEntry(System.Drawing.Color.Navy, false, false),
		new ColorEntry(System.Drawing.Color.DarkBlue, false, true),
		new ColorEntry(System.Drawing.Color.MediumBlue, false, true),
		new ColorEntry(System.Drawing.Color.Blue, false, true),
		new ColorEntry(System.Drawing.Color.GhostWhite, true, false),
		new ColorEntry(System.Drawing.Color.SlateBlue, false, false),
		new ColorEntry(System.Drawing.Color.DarkSlateBlue, false, false),
		new ColorEntry(System.Drawing.Color.MediumSlateBlue, false, false),
		new ColorEntry(System.Drawing.Color.MediumPurple, false, false),
		new ColorEntry(System.Drawing.Color.BlueViolet, false, false),
		new ColorEntry(System.Drawing.Color.Indigo, false, false),
		new ColorEntry(System.Drawing.Color.DarkOrchid, false, false),
		new ColorEntry(System.Drawing.Color.DarkViolet, false, true),
		new ColorEntry(System.Drawing.Color.MediumOrchid, true, false),
		new ColorEntry(System.Drawing.Color.Thistle, true, false),
		new ColorEntry(System.Drawing.Color.Plum, true, false),
		new ColorEntry(System.Drawing.Color.Violet, true, false),
		new ColorEntry(System.Drawing.Color.Purple, false, false),
		new ColorEntry(System.Drawing.Color.DarkMagenta, false, false),
		new ColorEntry(System.Drawing.Color.Fuchsia, true, false),
		new ColorEntry(System.Drawing.Color.Magenta, true, true),
		new ColorEntry(System.Drawing.Color.Orchid, true, false),
		new ColorEntry(System.Drawing.Color.MediumVioletRed, false, false),
		new ColorEntry(System.Drawing.Color.DeepPink, true, true),
		new ColorEntry(System.Drawing.Color.HotPink, true, false),
		new ColorEntry(System.Drawing.Color.LavenderBlush, true, false),
		new ColorEntry(System.Drawing.Color.PaleVioletRed, true, false),
		new ColorEntry(System.Drawing.Color.Crimson, false, true),
		new ColorEntry(System.Drawing.Color.Pink, true, false),
		new ColorEntry(System.Drawing.Color.LightPink, true, false)
	};
	private readonly ColorRowList colorRows = new ColorRowList();
	/// <summary>
	/// Row index saved across a window resize so onResizeEnd can reselect it; -1 means nothing is
	/// saved.
	/// </summary>
	private int resizeSelectedIndex = -1;
	public ColorPickerForm() {
		InitializeComponent();
		onetimeInitialization(this, StringTable.Get(435776651));
	}
	private void onLoad(object sender, EventArgs e) {
		// The grid is emptied before the list is cleared so that, while colorRows is rebuilt, the
		// grid never holds rows the list no longer has.
		myDataGrid.RowCount = 0;
		colorRows.GetRows().Clear();
		for(int entryIndex = 0; entryIndex < colorEntries.Length; entryIndex++) {
			bool include = false;
			// Blank mode lists entries marked light; any other mode lists entries marked vivid,
			// such as Red, Blue and Crimson.
			if(ColorMode == ColorTarget.Blank) {
				include = colorEntries[entryIndex].IsLight;
			}
			else {
				include = colorEntries[entryIndex].IsVivid;
			}
			if(!include) {
				continue;
			}
			colorRows.GetRows().Add(new ColorRow(colorEntries[entryIndex].Color));
		}
		// RowCount is set only after the list is complete, so grid row n maps directly to
		// colorRows[n].
		myDataGrid.RowCount = colorRows.GetRows().Count;
		// Columns are sized to their content only now, when rows exist for AllCells to measure.
		for(int columnIndex = 0; columnIndex < myDataGrid.Columns.Count; columnIndex++) {
			myDataGrid.AutoResizeColumn(columnIndex, DataGridViewAutoSizeColumnMode.AllCells);
		}
		for(int rowIndex = 0; rowIndex < myDataGrid.RowCount; rowIndex++) {
			// The color column shows no text and instead paints its background with the row's
			// color. Setting the selection back color to the same value keeps a selected swatch in
			// its own color rather than the highlight color.
			myDataGrid[0, rowIndex].Style.SelectionBackColor = (myDataGrid[0, rowIndex].Style.BackColor = colorRows.GetRows()[rowIndex].GetColor());
			// Color.Equals also compares how a color was created, not just its ARGB value. A
			// SelectedColor made from raw ARGB therefore matches no named entry, and no row is
			// preselected.
			if(colorRows.GetRows()[rowIndex].GetColor().Equals(SelectedColor)) {
				myDataGrid.Rows[rowIndex].Selected = true;
				// Scrolls the preselected row to the top so it is visible when the dialog opens.
				myDataGrid.FirstDisplayedScrollingRowIndex = rowIndex;
			}
		}
		myDataGrid.Refresh();
		// Brings the OK button in line with whether a row was preselected above.
		updateButtonEnabled();
	}
	private void onOKClick(object sender, EventArgs e) {
		// MultiSelect is off, so at most one row can be selected. Its grid index is used directly
		// as the colorRows index.
		if(myDataGrid.SelectedRows.Count == 1) {
			SelectedColor = colorRows.GetRows()[myDataGrid.SelectedRows[0].Index].GetColor();
			Close();
		}
	}
	private void onCancelClick(object sender, EventArgs e) {
		Close();
	}
	private void onCellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
		// A row beyond the list gets a fixed table string instead of an index error.
		if(colorRows.GetRows().Count <= e.RowIndex) {
			e.Value = StringTable.Get(435776664);
		}
		else if(e.ColumnIndex == 0) {
			// The swatch column's text is empty so that only the background color set in onLoad
			// shows.
			e.Value = string.Empty;
		}
		else if(e.ColumnIndex == 1) {
			e.Value = colorRows.GetRows()[e.RowIndex].GetName();
		}
	}
	/// <summary>
	/// Strips two table strings out of the Color.ToString text, and what remains becomes the name
	/// column's value.
	/// </summary>
	private static string GetColorName(string colorText) {
		return colorText.Replace(StringTable.Get(435776678), string.Empty).Replace(StringTable.Get(435776688), string.Empty);
	}
	/// <summary>
	/// OK is enabled only when exactly one row is selected. This runs on every SelectionChanged and
	/// at the end of onLoad.
	/// </summary>
	private void updateButtonEnabled() {
		if(myDataGrid.SelectedRows.Count == 1) {
			myOKButton.Enabled = true;
		}
		else {
			myOKButton.Enabled = false;
		}
	}
	/// <summary>
	/// Deselecting here raises SelectionChanged, so OK is disabled while the resize lasts. The row
	/// index is kept so onResizeEnd can restore the selection.
	/// </summary>
	private void onResizeBegin(object sender, EventArgs e) {
		if(myDataGrid.SelectedRows.Count == 1) {
			resizeSelectedIndex = myDataGrid.SelectedRows[0].Index;
			myDataGrid.Rows[resizeSelectedIndex].Selected = false;
		}
	}
	private void onResizeEnd(object sender, EventArgs e) {
		// Reselecting raises SelectionChanged again, which re-enables OK. The index is then reset
		// to -1 so a later resize with no selection does not restore an old row.
		if(resizeSelectedIndex != -1) {
			myDataGrid.Rows[resizeSelectedIndex].Selected = true;
		}
		resizeSelectedIndex = -1;
	}
	protected override void Dispose(bool disposing) {
		if(disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Builds a read-only, single-row, full-row-select grid in virtual mode. CellValueNeeded
	/// supplies the text, SelectionChanged drives the OK button, and SizeChanged forces a repaint.
	/// Load and the resize events are wired to the handlers above.
	/// </summary>
	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ColorPickerForm));
		DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
		DataGridViewCellStyle colorCellStyle = new DataGridViewCellStyle();
		myDataGrid = new DataGridView();
		myColorColumn = new DataGridViewTextBoxColumn();
		myNameColumn = new DataGridViewTextBoxColumn();
		myCancelButton = new Button();
		myOKButton = new Button();
		((ISupportInitialize)myDataGrid).BeginInit();
		SuspendLayout();
		myDataGrid.AllowUserToAddRows = false;
		myDataGrid.AllowUserToDeleteRows = false;
		myDataGrid.AllowUserToResizeColumns = false;
		myDataGrid.AllowUserToResizeRows = false;
		resources.ApplyResources(myDataGrid, StringTable.Get(435776696));
		myDataGrid.BackgroundColor = SystemColors.Control;
		myDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		myDataGrid.Columns.AddRange(new DataGridViewColumn[] { myColorColumn, myNameColumn });
		myDataGrid.MultiSelect = false;
		myDataGrid.Name = StringTable.Get(435776696);
		myDataGrid.ReadOnly = true;
		rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		rowHeaderStyle.BackColor = SystemColors.Control;
		rowHeaderStyle.Font = new Font(StringTable.Get(435776113), 9f);
		rowHeaderStyle.ForeColor = SystemColors.WindowText;
		rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
		rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
		myDataGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
		myDataGrid.RowHeadersVisible = false;
		myDataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		myDataGrid.RowTemplate.Height = 24;
		myDataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		myDataGrid.StandardTab = true;
		myDataGrid.VirtualMode = true;
		myDataGrid.CellValueNeeded += onCellValueNeeded;
		myDataGrid.SelectionChanged += (sender, e) => updateButtonEnabled();
		myDataGrid.SizeChanged += (sender, e) => myDataGrid.Refresh();
		myColorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		colorCellStyle.SelectionBackColor = System.Drawing.Color.Transparent;
		colorCellStyle.SelectionForeColor = System.Drawing.Color.Transparent;
		myColorColumn.DefaultCellStyle = colorCellStyle;
		myColorColumn.FillWeight = 70f;
		resources.ApplyResources(myColorColumn, StringTable.Get(435776720));
		myColorColumn.Name = StringTable.Get(435776720);
		myColorColumn.ReadOnly = true;
		myColorColumn.Resizable = DataGridViewTriState.False;
		myColorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		myNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
		resources.ApplyResources(myNameColumn, StringTable.Get(435776758));
		myNameColumn.Name = StringTable.Get(435776758);
		myNameColumn.ReadOnly = true;
		myNameColumn.Resizable = DataGridViewTriState.False;
		myNameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		resources.ApplyResources(myCancelButton, StringTable.Get(435776532));
		myCancelButton.Name = StringTable.Get(435776532);
		myCancelButton.UseVisualStyleBackColor = true;
		myCancelButton.Click += onCancelClick;
		resources.ApplyResources(myOKButton, StringTable.Get(435776554));
		myOKButton.DialogResult = DialogResult.OK;
		myOKButton.Name = StringTable.Get(435776554);
		myOKButton.UseVisualStyleBackColor = true;
		myOKButton.Click += onOKClick;
		resources.ApplyResources(this, StringTable.Get(435776247));
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(myOKButton);
		Controls.Add(myCancelButton);
		Controls.Add(myDataGrid);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringTable.Get(435776568);
		ShowIcon = false;
		SizeGripStyle = SizeGripStyle.Show;
		Load += onLoad;
		ResizeBegin += onResizeBegin;
		ResizeEnd += onResizeEnd;
		((ISupportInitialize)myDataGrid).EndInit();
		ResumeLayout(false);
	}
}
