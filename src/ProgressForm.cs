using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// progress bar displayed when an application is already open。
/// </summary>
public sealed class ProgressForm : StyledForm
{
    private bool _cancelRequested;
    private bool _isOpen;

    public bool ShowCancelButton;

    public bool KeepOwnerEnabled;

    private Form _parent;

    private IContainer components;

    private Label labMessage;

    private ProgressBar progressBar;

    private Button btnCancel;

    private Panel panel1;

    public ProgressForm()
    {
        InitializeComponent();

        // Layout saving and restoring are both turned off so the manual centring in ShowOver
        // decides the position every time.
        ApplyFormSettings(this, "WaitWin");
        SkipLayoutSave = true;

        _cancelRequested = false;
        _isOpen = false;
        ShowCancelButton = true;
        KeepOwnerEnabled = false;
        SkipLayoutRestore = true;
    }

    /// <summary>
    /// That message is displayed in the progress window is and to open a progress window。
    /// </summary>
    /// <param name="parent">owner form，</param>
    /// <param name="message">message</param>
    public void ShowOver(Form parent, string message)
    {
        labMessage.Text = message;

        // Open the progress window is already open that if you skip。
        if (!_isOpen)
        {
            _parent = parent;

            if (!KeepOwnerEnabled)
            {
                // The owner is disabled while the window is shown and re-enabled only by
                // CloseAndRestoreOwner.
                _parent.Enabled = false;
            }

            StartPosition = FormStartPosition.Manual;
            // The window is centred on the owner and clamped to the primary screen's top-left and
            // bottom-right. Example: owner at 0 with width 400 and this width 300 gives x = 50.
            int x = Math.Max(0, parent.Left + (parent.Width - this.Width) / 2);
            int y = Math.Max(0, parent.Top + (parent.Height - this.Height) / 2);
            //  Display position of a horizontal X the width of the display area rather than by Right expression is not eaten。
            x = Math.Min(x, Screen.PrimaryScreen.Bounds.Width - this.Width);
            //  Display position of the vertical Y If the height of the display area rather than Bottom to eat But it is partially hidden。
            y = Math.Min(y, Screen.PrimaryScreen.Bounds.Height - this.Height);
            this.RectangleToScreen(this.ClientRectangle);
            this.Location = new Point(x, y);

            Owner = parent;

            if (!ShowCancelButton)
            {
                btnCancel.Visible = false;
                // With the cancel button hidden, the height shrinks by its height.
                // SetButtonVisible relies on ShowCancelButton matching that state to avoid
                // shrinking twice.
                this.Height -= btnCancel.Height;
            }

            Show();

            _isOpen = true;
        }

        //  Forcing message display is updated。
        labMessage.Update();
    }

    /// <summary>
    /// Display dialog cancelable。
    /// </summary>
    /// <param name="show">true Cancel displays false Cancel not displayed。</param>
    public void SetButtonVisible(bool show)
    {
        if (show == this.ShowCancelButton)
        {
            return;
        }

        // Before ShowOver only the setting changes; ShowOver hides the button and shrinks the window.
        if (!_isOpen)
        {
            this.ShowCancelButton = show;
            return;
        }

        if (show)
        {
            btnCancel.Visible = true;
            this.Height += btnCancel.Height;
        }
        else
        {
            btnCancel.Visible = false;
            this.Height -= btnCancel.Height;
        }

        this.ShowCancelButton = show;
    }

    /// <summary>
    /// Progress bar progress to show。
    /// </summary>
    /// <param name="position">position</param>
    public void SetProgress(int position)
    {
        // Values 0 to 100 show determinate progress. Any negative value switches to marquee, and
        // -2 also hides the cancel button.
        if (position >= 0)
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            progressBar.Value = position;
        }
        else if (position == -2)
        {
            SetButtonVisible(false);
        }

        if (position < 0)
        {
            progressBar.Style = ProgressBarStyle.Marquee;
        }
    }

    /// <summary>
    /// Cancellation if the state returns。
    /// </summary>
    /// <returns>true If if Cancel button is pressed false If not pressed。</returns>
    public bool IsCancelled()
    {
        // The flag is set once by RequestCancel and never reset here.
        return _cancelRequested;
    }

    /// <summary>
    /// Cancel button is pressed, you snap this method。
    /// </summary>
    public void RequestCancel()
    {
        // The button is disabled so the request is made only once; callers poll IsCancelled.
        btnCancel.Enabled = false;
        _cancelRequested = true;
    }

    /// <summary>
    /// Progress window and close。
    /// </summary>
    public void CloseAndRestoreOwner()
    {
        // This must be called only after ShowOver, since _parent is set there.
        _parent.Enabled = true;
        // Mono does not close a disabled form, and a modal dialog shown meanwhile disables it.
        this.Enabled = true;
        this.Close();
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        RequestCancel();
    }

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Design by the method
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
        this.labMessage = new System.Windows.Forms.Label();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.btnCancel = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // labMessage
        // 
        this.labMessage.AutoEllipsis = true;
        resources.ApplyResources(this.labMessage, "labMessage");
        this.labMessage.Name = "labMessage";
        // 
        // progressBar
        // 
        resources.ApplyResources(this.progressBar, "progressBar");
        this.progressBar.MarqueeAnimationSpeed = 20;
        this.progressBar.Name = "progressBar";
        this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // panel1
        // 
        this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.labMessage);
        this.panel1.Controls.Add(this.btnCancel);
        this.panel1.Controls.Add(this.progressBar);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        // 
        // WaitWin
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.SystemColors.Control;
        resources.ApplyResources(this, "$this");
        this.ControlBox = false;
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "WaitWin";
        this.ShowIcon = false;
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);

    }
}
