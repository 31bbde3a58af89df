/*
 * Shows a message in a read-only, resizable dialog. On Load, the text from MessageText goes into
 * the text box and is also written to the error log. Copy puts that text on the clipboard, Help
 * opens the page that HelpLinks builds for "UserGuide", and Close or Escape dismisses the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Display that error dialog。
/// </summary>
public sealed class AboutForm : StyledForm
{
    /// <summary>
    /// Only the Help button's click handler reads this, so it must be assigned before that button
    /// is clicked.
    /// </summary>
    public MainForm HelpLinks;

    /// <summary>
    /// Read once, in the Load handler; changing it after the dialog is shown neither updates the
    /// text box nor logs again.
    /// </summary>
    public string MessageText;

    private IContainer components;
    private System.Windows.Forms.TextBox textBox;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnCopy;
    private System.Windows.Forms.Button helpButton;

    public AboutForm()
    {
        InitializeComponent();
        ApplyFormSettings(this, "AlertMessageBox");
    }

    /// <summary>
    /// Clean up that was used resources should be。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Designer-generated component configuration code

    /// <summary>
    /// Configuration of the component method designer。
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
        this.textBox = new System.Windows.Forms.TextBox();
        this.btnClose = new System.Windows.Forms.Button();
        this.btnCopy = new System.Windows.Forms.Button();
        this.helpButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // textBox
        // 
        resources.ApplyResources(this.textBox, "textBox");
        this.textBox.BackColor = System.Drawing.SystemColors.Window;
        this.textBox.Name = "textBox";
        this.textBox.ReadOnly = true;
        // 
        // btnClose
        // 
        resources.ApplyResources(this.btnClose, "btnClose");
        this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnClose.Name = "btnClose";
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // btnCopy
        // 
        resources.ApplyResources(this.btnCopy, "btnCopy");
        this.btnCopy.Name = "btnCopy";
        this.btnCopy.UseVisualStyleBackColor = true;
        this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
        // 
        // helpButton
        // 
        resources.ApplyResources(this.helpButton, "HelpButton");
        this.helpButton.Name = "HelpButton";
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click +=
            delegate(object sender, EventArgs e)
            {
                System.Diagnostics.Process.Start(HelpLinks.BuildPageUrl("UserGuide"));
            };
        // 
        // AlertMessageBox
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnClose;
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.btnCopy);
        this.Controls.Add(this.btnClose);
        this.Controls.Add(this.textBox);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AlertMessageBox";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AlertBox_FormClosing);
        this.Load += new System.EventHandler(this.AlertMessageBox_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// An error message is displayed and logged。
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    private void AlertMessageBox_Load(object sender, EventArgs e)
    {
        textBox.Text = MessageText;

        // Because logging happens in the Load handler, a message is recorded only when the dialog
        // is actually shown, not when MessageText is assigned.
        AppLogger.LogError(MessageText);
    }

    /// <summary>
    /// Form closing handler。
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void AlertBox_FormClosing(object sender, FormClosingEventArgs e)
    {

    }

    /// <summary>
    /// Close the dialog。
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Message that content was copied to the clipboard。
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void btnCopy_Click(object sender, EventArgs e)
    {
        try
        {
            // A failure in either clipboard call is caught below and shown as a warning with the
            // exception's message appended; the dialog stays open.
            System.Windows.Forms.Clipboard.Clear();
            System.Windows.Forms.Clipboard.SetText(textBox.Text);
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(
              this,
              ResourceStrings.LoadText061()
                + "MESSAGE_DIED_OF_CLIPBOARD"
                + ex.Message,
              AppDefaults.DefaultSuffix,
              System.Windows.Forms.MessageBoxButtons.OK,
              System.Windows.Forms.MessageBoxIcon.Warning);
        }
    }
}
