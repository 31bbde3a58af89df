/*
 * Shows PreviewText in a read-only, borderless text box inside a fixed-size modal dialog with Yes
 * and No buttons and one check box. Both buttons only close the form. When the form closes, by a
 * button or any other way, the check box state is copied into Confirmed.
 */
using System;
using System.Windows.Forms;
#pragma warning disable 219
#pragma warning disable 162

public sealed class ConfirmDialog : BaseForm
{

	public MainForm Core;

	/// <summary>
	/// Must be set before the form loads, because the Load handler copies it into the text box only
	/// once.
	/// </summary>
	public string PreviewText;

	/// <summary>
	/// Holds the check box state, not which button was pressed; the button choice is available only
	/// through DialogResult.
	/// </summary>
	public bool Confirmed;

	private System.ComponentModel.IContainer components;

	private Button yesButton;

	private TextBox previewTextBox;

	private Button noButton;

	private CheckBox optionCheckBox;

	public ConfirmDialog()
	{
		//

		// The InitializeComponent() call is required for Windows Forms designer support.
		//

		InitializeComponent();

		ApplyText(this, StringTable.Get(435776259));

		IsModalDialog = true;
	}

	void ConfirmDialog_FormClosing(object sender, FormClosingEventArgs e)
	{

		Confirmed = optionCheckBox.Checked;
	}

	void yesButton_Click(object sender, EventArgs e)
	{

		Close();
	}

	void noButton_Click(object sender, EventArgs e)
	{

		Close();
	}

	/// <summary>

	/// Clean up any resources being used.

	/// </summary>

	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

	protected override void Dispose(bool disposing)
	{

		if (disposing && components != null)
		{

			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>

	/// This method is required for Windows Forms designer support.

	/// Do not change the method contents inside the source code editor. The Forms designer might

	/// not be able to load this method if it was changed manually.

	/// </summary>

	private void InitializeComponent()
	{

		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmDialog));

		this.yesButton = new System.Windows.Forms.Button();

		this.previewTextBox = new System.Windows.Forms.TextBox();

		this.noButton = new System.Windows.Forms.Button();

		this.optionCheckBox = new System.Windows.Forms.CheckBox();

		this.SuspendLayout();
		// 

		// noButton

		// 

		resources.ApplyResources(this.noButton, StringTable.Get(435776272));

		this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;

		this.noButton.Name = StringTable.Get(435776272);

		this.noButton.UseVisualStyleBackColor = true;


		this.noButton.Click += new System.EventHandler(this.noButton_Click);
		// 

		// previewTextBox

		// 

		this.previewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;

		resources.ApplyResources(this.previewTextBox, StringTable.Get(435776289));

		this.previewTextBox.Name = StringTable.Get(435776289);

		this.previewTextBox.ReadOnly = true;

		this.previewTextBox.TabStop = false;
		// 

		// yesButton

		// 

		resources.ApplyResources(this.yesButton, StringTable.Get(435776308));

		this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;

		this.yesButton.Name = StringTable.Get(435776308);

		this.yesButton.UseVisualStyleBackColor = true;


		this.yesButton.Click += new System.EventHandler(this.yesButton_Click);
		// 

		// optionCheckBox

		// 

		resources.ApplyResources(this.optionCheckBox, StringTable.Get(435776324));

		this.optionCheckBox.Name = StringTable.Get(435776324);

		this.optionCheckBox.UseVisualStyleBackColor = true;
		// 

		// ConfirmDialog

		// 

		resources.ApplyResources(this, StringTable.Get(435776247));

		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

		this.Controls.Add(this.optionCheckBox);

		this.Controls.Add(this.yesButton);

		this.Controls.Add(this.previewTextBox);

		this.Controls.Add(this.noButton);

		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

		this.MaximizeBox = false;

		this.MinimizeBox = false;

		this.Name = StringTable.Get(435776259);

		this.ShowIcon = false;

		this.ShowInTaskbar = false;


		this.FormClosing += new FormClosingEventHandler(this.ConfirmDialog_FormClosing);

		this.Load += new System.EventHandler((sender, e) =>
		{

			previewTextBox.Text = PreviewText;
		});

		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
