/*
 * Shows caller-supplied text in a read-only box and copies it to the clipboard on request. The
 * caller sets Title and Content before showing the form, because the Load handler copies them into
 * the caption and text box once and later changes to the fields are not shown.
 */
using System;
using System.Windows.Forms;

public sealed class CopyTextDialog : LocalizableForm
{
    public MainForm Core = null;

    public string Title;
    public string Content;

    private System.ComponentModel.IContainer components = null;
    private TextBox contentTextBox;
    private Button copyButton;
    private Button closeButton;

    public CopyTextDialog()
    {
        InitializeComponent();
        ApplyLanguage(this, StringTable.Get(435770410));
    }

    private void CopyTextDialog_Load(object sender, EventArgs e)
    {
        this.Text = this.Title;
        this.contentTextBox.Text = this.Content;
    }

    private void form_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    private void copyButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Clipboard access can throw when another process holds the clipboard, so both calls
            // sit inside the try and a failure only shows a warning with the exception message.
            Clipboard.Clear();
            Clipboard.SetText(this.contentTextBox.Text);
        }
        catch (Exception x)
        {
            MessageBox.Show(this, ResourceStrings.LoadText061() + "：" + x.Message, AppDefaults.DefaultSuffix, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
        this.Close();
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyTextDialog));
        this.contentTextBox = new TextBox();
        this.copyButton = new Button();
        this.closeButton = new Button();
        this.SuspendLayout();
        // 
        // contentTextBox
        // 
        resources.ApplyResources(this.contentTextBox, StringTable.Get(435776289));
        this.contentTextBox.BackColor = System.Drawing.SystemColors.Window;
        this.contentTextBox.Name = StringTable.Get(435776289);
        this.contentTextBox.ReadOnly = true;
        // 
        // copyButton
        // 
        resources.ApplyResources(this.copyButton, StringTable.Get(435766106));
        this.copyButton.Name = StringTable.Get(435766106);
        this.copyButton.UseVisualStyleBackColor = true;
        this.copyButton.Click += new EventHandler(this.copyButton_Click);
        // 
        // closeButton
        // 
        resources.ApplyResources(this.closeButton, StringTable.Get(435776532));
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Name = StringTable.Get(435776532);
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new EventHandler(this.closeButton_Click);
        // 
        // CopyTextDialog
        // 
        resources.ApplyResources(this, StringTable.Get(435776247));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.contentTextBox);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.Get(435770410);
        this.ShowIcon = false;
        this.SizeGripStyle = SizeGripStyle.Show;
        this.FormClosing += new FormClosingEventHandler(this.form_FormClosing);
        this.Load += new EventHandler(this.CopyTextDialog_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
