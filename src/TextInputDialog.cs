/*
 * A fixed-size modal dialog with a prompt, one text box and OK and Cancel buttons; its layout and
 * texts come from the form's resources. Enter acts as OK and Escape as Cancel, and each closes the
 * dialog with that result.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Asks for one line of text (a site URL, a selector, a URL pattern). The caller sets Prompt,
/// MaxLength and Value, shows it and reads Value back when the result is OK.
/// </summary>
internal sealed class TextInputDialog : Form
{
    private System.ComponentModel.IContainer components = null;
    private Label promptLabel;
    private TextBox valueTextBox;
    private Button okButton;
    private Button cancelButton;

    public TextInputDialog()
    {
        InitializeComponent();
    }

    public string Prompt
    {
        get { return promptLabel.Text; }
        set { promptLabel.Text = value; }
    }

    public string Value
    {
        get { return valueTextBox.Text; }
        set { valueTextBox.Text = value; }
    }

    /// <summary>
    /// This limits only what is typed, so text set through Value may be longer.
    /// </summary>
    public int MaxLength
    {
        get { return valueTextBox.MaxLength; }
        set { valueTextBox.MaxLength = value; }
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextInputDialog));
        this.promptLabel = new Label();
        this.valueTextBox = new TextBox();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.SuspendLayout();
        // 
        // promptLabel
        // 
        resources.ApplyResources(this.promptLabel, "promptLabel");
        this.promptLabel.Name = "promptLabel";
        // 
        // valueTextBox
        // 
        resources.ApplyResources(this.valueTextBox, "valueTextBox");
        this.valueTextBox.Name = "valueTextBox";
        // 
        // okButton
        // 
        resources.ApplyResources(this.okButton, "okButton");
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Name = "okButton";
        this.okButton.UseVisualStyleBackColor = true;
        // 
        // cancelButton
        // 
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // TextInputDialog
        // 
        resources.ApplyResources(this, "$this");
        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelButton;
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.promptLabel);
        this.Controls.Add(this.valueTextBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "TextInputDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
