/*
 * A borderless, modeless wait window with a message, a progress bar and a cancel button. The first
 * call to ShowCentered positions and shows it; later calls only replace the message. Cancel just
 * sets a flag, so long-running work must poll IsCancelRequested. SetProgress switches between a
 * percentage bar and marquee mode.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class ProgressForm2 : WaitDialog
{
    /// <summary>
    /// Makes sure the window is placed and shown only once.
    /// </summary>
    private bool shown;
    /// <summary>
    /// Never cleared, so one click stays in effect for the life of the form.
    /// </summary>
    private bool cancelRequested;
    private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel messagePanel;
	private System.Windows.Forms.Label messageLabel;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.ProgressBar progressBar;

    public ProgressForm2()
    {
        InitializeComponent();
        ApplyFormSettings(this, "WaitDialog");
        this.DisplayWaitCursor = true;
        shown = false;
        cancelRequested = false;
    }

    // click en el botón cancelar
    private void cancelButton_Click(object sender, EventArgs e)
    {
        cancelRequested = true;
        // Disabled so the request can be made only once.
        cancelButton.Enabled = false;
    }

    // comprueba si se ha cancelado la operación
    public bool IsCancelRequested()
    {
        return cancelRequested;
    }

    // abre el cuadro de diálogo
    public void ShowCentered(Form owner, string message)
    {
        this.messageLabel.Text = message;
        
        if (!shown)
        {
            this.StartPosition = FormStartPosition.Manual;
            
            // centramos con respecto al formulario
            int left = Math.Max(0, owner.Left + (owner.Width - this.Width) / 2);
            int top = Math.Max(0, owner.Top + (owner.Height - this.Height) / 2);
            
            // Keeps the dialog inside the primary screen's right and bottom edges.
            left = Math.Min(left, Screen.PrimaryScreen.Bounds.Width - this.Width);
            top = Math.Min(top, Screen.PrimaryScreen.Bounds.Height - this.Height);
            
            Rectangle bounds = this.RectangleToScreen(this.ClientRectangle);
            
            this.Location = new System.Drawing.Point(left, top);
            this.Owner = owner;
            
            // Modeless show, so the caller's work goes on while the dialog is visible.
            base.Show();
            
            this.shown = true;
        }

        // Repaints at once, so the new text appears even while the UI thread stays busy.
        messageLabel.Update();
    }
    
    // mueve la barra de progreso (indefinida si la posición es negativa)
    public void SetProgress(int position)
    {
        if (position >= 0)
        {
            // inicializamos la barra
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            // position is a percentage from 0 to 100; the ProgressBar setter throws for values
            // above Maximum.
            progressBar.Value = position;
        }
        else
            progressBar.Style = ProgressBarStyle.Marquee;
    }
    
	#region Windows Forms Designer generated code
	
	// Dispose
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
	
	// InitializeComponent
    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm2));
        this.messagePanel = new System.Windows.Forms.Panel();
        this.messageLabel = new System.Windows.Forms.Label();
        this.cancelButton = new System.Windows.Forms.Button();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.messagePanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // messagePanel
        // 
        this.messagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.messagePanel.Controls.Add(this.messageLabel);
        this.messagePanel.Controls.Add(this.cancelButton);
        this.messagePanel.Controls.Add(this.progressBar);
        resources.ApplyResources(this.messagePanel, "pMessage");
        this.messagePanel.Name = "pMessage";
        // 
        // messageLabel
        // 
        this.messageLabel.AutoEllipsis = true;
        resources.ApplyResources(this.messageLabel, "lMessage");
        this.messageLabel.Name = "lMessage";
        // 
        // cancelButton
        // 
        resources.ApplyResources(this.cancelButton, "bCancel");
        this.cancelButton.Name = "bCancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        // 
        // progressBar
        // 
        resources.ApplyResources(this.progressBar, "prgBar");
        this.progressBar.MarqueeAnimationSpeed = 20;
        this.progressBar.Name = "prgBar";
        this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        // 
        // WaitDialog
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        resources.ApplyResources(this, "$this");
        this.ControlBox = false;
        this.Controls.Add(this.messagePanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "WaitDialog";
        this.messagePanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
	
	#endregion
}
