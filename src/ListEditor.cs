/*
 * A control wrapping a multi-select ListBox of strings with Add, Edit, Remove, Up and Down
 * buttons. Configure sets the item limit, the remove confirmation text and the caller's Add and
 * Edit handlers. LoadItems fills the list and clears the modified flag, and SaveItems copies the
 * items back out. Remove and the move buttons call UpdateButtons(true), which recomputes the
 * button states and sets the flag that HasUnsavedChanges reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ListEditor : UserControl {
	private sealed class ListEditorOptions {
		public string ConfirmMessage;
		/// <summary>
		/// Add is disabled once the item count reaches this value; it stays 1 until Configure is
		/// called.
		/// </summary>
		public int MaxItems;
		public ListEditorOptions() {
			MaxItems = 1;
			ConfirmMessage = string.Empty;
		}
	}
	private readonly ListEditorOptions options = new ListEditorOptions();
	private bool isModified;
	private IContainer components;
	private Button myDownButton;
	private Button myUpButton;
	private Button myRemoveButton;
	private Button myAddButton;
	private ListBox myList;
	private Button myEditButton;
	public ListEditor() {
		InitializeComponent();
		myRemoveButton.Click += onRemoveClick;
		myUpButton.Click += onUpClick;
		myDownButton.Click += onDownClick;
	}
	/// <summary>
	/// Each call attaches the handlers again, so calling it twice runs each handler twice per
	/// click. All buttons stay disabled until UpdateButtons runs.
	/// </summary>
	public void Configure(int maxItems, EventHandler addHandler, EventHandler editHandler, string confirmMessage) {
		options.MaxItems = maxItems;
		myAddButton.Click += addHandler.Invoke;
		myEditButton.Click += editHandler.Invoke;
		options.ConfirmMessage = confirmMessage;
		myAddButton.Enabled = false;
		myRemoveButton.Enabled = false;
		myUpButton.Enabled = false;
		myDownButton.Enabled = false;
	}
	public ListBox GetListBox() {
		return myList;
	}
	public bool HasUnsavedChanges() {
		return isModified;
	}
	/// <summary>
	/// Starts with every button enabled and switches each one off by rule. For example, with 3
	/// items and index 2 selected, Edit, Remove and Up stay on, while Down is off because index 2
	/// is the last item.
	/// </summary>
	public void UpdateButtons(bool markModified) {
		bool canMoveUp = true, canMoveDown = true, canEdit = true, canRemove = true, canAdd = true;
		int selectedCount = myList.SelectedIndices.Count;
		if(selectedCount == 0) {
			canEdit = false;
			canRemove = false;
			canMoveUp = false;
			canMoveDown = false;
		}
		if(selectedCount != 1) {
			canEdit = false;
		}
		// Up and Down move a single item, so they are off when several items are selected or when
		// there is only one item.
		if(selectedCount >= 2 || myList.Items.Count == 1) {
			canMoveUp = false;
			canMoveDown = false;
		}
		if(myList.Items.Count >= options.MaxItems) {
			canAdd = false;
		}
		if(selectedCount == 1 && myList.SelectedIndices[0] == 0) {
			canMoveUp = false;
		}
		if(selectedCount == 1 && myList.SelectedIndices[0] == myList.Items.Count - 1) {
			canMoveDown = false;
		}
		myAddButton.Enabled = canAdd;
		myEditButton.Enabled = canEdit;
		myRemoveButton.Enabled = canRemove;
		myUpButton.Enabled = canMoveUp;
		myDownButton.Enabled = canMoveDown;
		if(markModified) {
			isModified = true;
		}
	}
	public void LoadItems(List<string> items) {
		myList.Items.Clear();
		for(int index = 0; index < items.Count; index++) {
			myList.Items.Add(items[index]);
		}
		if(myList.Items.Count != 0) {
			myList.SetSelected(0, true);
		}
		UpdateButtons(false);
		// The freshly loaded state counts as unmodified.
		isModified = false;
	}
	public void SaveItems(List<string> items) {
		items.Clear();
		for(int index = 0; index < myList.Items.Count; index++) {
			items.Add((string)myList.Items[index]);
		}
	}
	private void onRemoveClick(object sender, EventArgs e) {
		if(myList.SelectedIndices.Count < 1) {
			return;
		}
		// The default button is No, so pressing Enter does not delete anything.
		if(MessageBox.Show(this, options.ConfirmMessage,
				   AppDefaults.DefaultSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				   MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
			return;
		}
		// Selection moves back near the removal point. For example, with five items where 3 and 4
		// are removed, the count drops to 3 and the index is clamped from 3 to 2.
		int firstSelected = myList.SelectedIndices[0];
		var selected = new List<int>();
		// The indices are copied first because removing items changes SelectedIndices.
		for(int index = 0; index < myList.SelectedIndices.Count; index++) {
			selected.Add(myList.SelectedIndices[index]);
		}
		// Items are removed from the back of the copied list so earlier removals do not shift the
		// indices still to be removed.
		for(int index = selected.Count - 1; index >= 0; index--) {
			myList.Items.RemoveAt(selected[index]);
		}
		myList.ClearSelected();
		if(myList.Items.Count > 0) {
			if(firstSelected >= myList.Items.Count) {
				firstSelected = myList.Items.Count - 1;
			}
			myList.SetSelected(firstSelected, true);
		}
		UpdateButtons(true);
	}
	private void onUpClick(object sender, EventArgs e) {
		if(myList.SelectedIndices.Count != 1) {
			return;
		}
		if(myList.SelectedIndices[0] < 1) {
			return;
		}
		int index = myList.SelectedIndices[0];
		string item = (string)myList.Items[index];
		// Removing and then inserting at index - 1 swaps the item with its upper neighbor; for
		// example, the item at 2 moves to 1 and the old item 1 shifts to 2.
		myList.Items.RemoveAt(index);
		myList.Items.Insert(index - 1, item);
		// Clearing and reselecting keeps the selection on the moved item.
		myList.ClearSelected();
		myList.SetSelected(index - 1, true);
		UpdateButtons(true);
	}
	private void onDownClick(object sender, EventArgs e) {
		if(myList.SelectedIndices.Count != 1) {
			return;
		}
		if(myList.SelectedIndices[0] == myList.Items.Count - 1) {
			return;
		}
		int index = myList.SelectedIndices[0];
		string item = (string)myList.Items[index];
		// Same swap as onUpClick, in the other direction.
		myList.Items.RemoveAt(index);
		myList.Items.Insert(index + 1, item);
		myList.ClearSelected();
		myList.SetSelected(index + 1, true);
		UpdateButtons(true);
	}
	private void onSelectedIndexChanged(object sender, EventArgs e) {
		UpdateButtons(false);
	}
	protected override void Dispose(bool disposing) {
		if(disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ListEditor));
		myDownButton = new Button();
		myUpButton = new Button();
		myRemoveButton = new Button();
		myAddButton = new Button();
		myList = new ListBox();
		myEditButton = new Button();
		SuspendLayout();
		resources.ApplyResources(myDownButton, StringTable.Get(435778221));
		myDownButton.Name = StringTable.Get(435778221);
		myDownButton.UseVisualStyleBackColor = true;
		resources.ApplyResources(myUpButton, StringTable.Get(435778236));
		myUpButton.Name = StringTable.Get(435778236);
		myUpButton.UseVisualStyleBackColor = true;
		resources.ApplyResources(myRemoveButton, StringTable.Get(435778253));
		myRemoveButton.Name = StringTable.Get(435778253);
		myRemoveButton.UseVisualStyleBackColor = true;
		resources.ApplyResources(myAddButton, StringTable.Get(435778274));
		myAddButton.Name = StringTable.Get(435778274);
		myAddButton.UseVisualStyleBackColor = true;
		resources.ApplyResources(myList, StringTable.Get(435778290));
		myList.FormattingEnabled = true;
		myList.Name = StringTable.Get(435778290);
		myList.SelectionMode = SelectionMode.MultiExtended;
		myList.SelectedIndexChanged += onSelectedIndexChanged;
		resources.ApplyResources(myEditButton, StringTable.Get(435778048));
		myEditButton.Name = StringTable.Get(435778048);
		myEditButton.UseVisualStyleBackColor = true;
		resources.ApplyResources(this, StringTable.Get(435776247));
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(myEditButton);
		Controls.Add(myDownButton);
		Controls.Add(myUpButton);
		Controls.Add(myRemoveButton);
		Controls.Add(myAddButton);
		Controls.Add(myList);
		Name = StringTable.Get(435778071);
		ResumeLayout(false);
	}
}
