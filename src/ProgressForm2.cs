using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Modeless wait dialog: the caller shows it once with ShowCentered, then polls IsCancelRequested
/// and feeds SetProgress while it works.
/// </summary>
public sealed class ProgressForm2 : WaitDialog
{
    private bool cancel;
    private bool bCanceled;
    private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel pMessage;
	private System.Windows.Forms.Label lMessage;
    private System.Windows.Forms.Button bCancel;
    private System.Windows.Forms.ProgressBar prgBar;

    public ProgressForm2()
    {
        InitializeComponent();
        ApplyFormSettings(this, "WaitDialog");
        this.DisplayWaitCursor = true;
        cancel = false;
        bCanceled = false;
    }

    // click en el botón cancelar
    private void bCancel_Click(object sender, EventArgs e)
    {
        // The flag stays set for the life of the dialog; nothing resets it, so one click cancels
        // every later poll.
        bCanceled = true;
        bCancel.Enabled = false;
    }

    // comprueba si se ha cancelado la operación
    public bool IsCancelRequested()
    {
        return bCanceled;
    }

    // abre el cuadro de diálogo
    public void ShowCentered(Form owner, string message)
    {
        this.lMessage.Text = message;
        
        // Only the first call positions and shows the form; later calls just swap the message
        // text.
        if (!cancel)
        {
            this.StartPosition = FormStartPosition.Manual;
            
            // centramos con respecto al formulario
            int left = Math.Max(0, owner.Left + (owner.Width - this.Width) / 2);
            int top = Math.Max(0, owner.Top + (owner.Height - this.Height) / 2);
            
            // The clamp runs after the Math.Max, so on a screen narrower than the dialog the left
            // edge can still go negative.
            left = Math.Min(left, Screen.PrimaryScreen.Bounds.Width - this.Width);
            top = Math.Min(top, Screen.PrimaryScreen.Bounds.Height - this.Height);
            
            Rectangle bounds = this.RectangleToScreen(this.ClientRectangle);
            
            this.Location = new System.Drawing.Point(left, top);
            this.Owner = owner;
            
            // Shown modeless so the caller's loop keeps running; the caller must pump messages for
            // the cancel click to arrive.
            base.Show();
            
            this.cancel = true;
        }

        // Forces a repaint now, since the caller is usually busy and not processing paint
        // messages.
        lMessage.Update();
    }
    
    // mueve la barra de progreso (indefinida si la posición es negativa)
    public void SetProgress(int pos)
    {
        // Values from 0 to 100 give a percentage bar; anything above 100 makes the Value setter
        // throw. A negative value switches to an indeterminate marquee.
        if (pos >= 0)
        {
            // inicializamos la barra
            prgBar.Style = ProgressBarStyle.Continuous;
            prgBar.Minimum = 0;
            prgBar.Maximum = 100;
            prgBar.Value = pos;
        }
        else
            prgBar.Style = ProgressBarStyle.Marquee;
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
        this.pMessage = new System.Windows.Forms.Panel();
        this.lMessage = new System.Windows.Forms.Label();
        this.bCancel = new System.Windows.Forms.Button();
        this.prgBar = new System.Windows.Forms.ProgressBar();
        this.pMessage.SuspendLayout();
        this.SuspendLayout();
        // 
        // pMessage
        // 
        this.pMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pMessage.Controls.Add(this.lMessage);
        this.pMessage.Controls.Add(this.bCancel);
        this.pMessage.Controls.Add(this.prgBar);
        resources.ApplyResources(this.pMessage, "pMessage");
        this.pMessage.Name = "pMessage";
        // 
        // lMessage
        // 
        this.lMessage.AutoEllipsis = true;
        resources.ApplyResources(this.lMessage, "lMessage");
        this.lMessage.Name = "lMessage";
        // 
        // bCancel
        // 
        resources.ApplyResources(this.bCancel, "bCancel");
        this.bCancel.Name = "bCancel";
        this.bCancel.UseVisualStyleBackColor = true;
        this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
        // 
        // prgBar
        // 
        resources.ApplyResources(this.prgBar, "prgBar");
        this.prgBar.MarqueeAnimationSpeed = 20;
        this.prgBar.Name = "prgBar";
        this.prgBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        // 
        // WaitDialog
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        resources.ApplyResources(this, "$this");
        this.ControlBox = false;
        this.Controls.Add(this.pMessage);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "WaitDialog";
        this.pMessage.ResumeLayout(false);
        this.ResumeLayout(false);
    }
	
	#endregion
}
