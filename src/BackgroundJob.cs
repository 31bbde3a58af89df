/*
 * Runs a work callback on a BackgroundWorker thread and lets that work queue steps back through
 * ReportProgress, where Worker_ProgressChanged invokes each queued JobAction. The show methods
 * first store the owner, message and position in fields, then queue a step that reads them,
 * creates a ProgressForm on first use and runs the progress callback. Cancel requests go into a
 * flag until a window exists and into the window after that. On completion the completed callback
 * runs first, then any exception from the work is thrown again.
 */
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

public sealed class BackgroundJob {
    public delegate void JobAction();

    /// <summary>
    /// Passed to RunWorkerAsync as the argument and returned through e.Result, so the completion
    /// handler gets back the same callbacks.
    /// </summary>
    private struct JobCallbacks {
        public JobAction Work;

        public JobAction OnProgress;

        public JobAction OnCompleted;
    }

    private ProgressForm progressForm;

    private string message;

    private string title;

    private Form owner;

    private int progressPosition;

    private JobCallbacks jobCallbacks;

    private BackgroundWorker worker;

    /// <summary>
    /// These three delegates are built once in the constructor and sent as UserState with each
    /// ReportProgress call.
    /// </summary>
    private JobAction progressAction;

    private JobAction showMessageAction;

    private JobAction showProgressAction;

    private bool keepOwnerEnabled;

    private bool cancelRequested;

    /// <summary>
    /// Defaults to true and is copied into a window only when ShowMessageStep creates it.
    /// </summary>
    private bool showCancelButton = true;

    /// <summary>
    /// Each callback must be non-null, because each .Invoke is read here and creating a delegate
    /// from it fails on a null target.
    /// </summary>
    public BackgroundJob(JobAction work, JobAction progress, JobAction completed) {
        worker = new BackgroundWorker();
        jobCallbacks.Work = work.Invoke;
        jobCallbacks.OnProgress = progress.Invoke;
        jobCallbacks.OnCompleted = completed.Invoke;
        progressAction = RunProgressCallback;
        showMessageAction = ShowMessageStep;
        showProgressAction = ShowProgressStep;
        cancelRequested = false;
        worker.WorkerReportsProgress = true;
        worker.DoWork += Worker_DoWork;
        worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        worker.ProgressChanged += Worker_ProgressChanged;
    }

    /// <summary>
    /// BackgroundWorker throws InvalidOperationException if this is called while the worker is
    /// still busy.
    /// </summary>
    public void Start() {
        worker.RunWorkerAsync(jobCallbacks);
    }

    private void Worker_DoWork(object sender, DoWorkEventArgs e) {
        ((JobCallbacks)e.Argument).Work();
        // Worker_RunWorkerCompleted casts e.Result back to JobCallbacks; without this assignment
        // that cast fails.
        e.Result = e.Argument;
    }

    /// <summary>
    /// Queues the progress callback alone, without touching the window; the percentage is always 0
    /// and only the UserState is used.
    /// </summary>
    public void ReportStatus() {
        worker.ReportProgress(0, progressAction);
    }

    private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
        // e.Result throws when Work threw, so the completion then runs from the constructor's
        // copy before Work's exception is raised again here.
        JobCallbacks callbacks = e.Error == null ? (JobCallbacks)e.Result : jobCallbacks;
        callbacks.OnCompleted();
        if (e.Error != null) {
            // Capture keeps the work's original stack trace when the exception is thrown again.
            ExceptionDispatchInfo.Capture(e.Error).Throw();
        }
    }

    /// <summary>
    /// Before the window exists the request is kept in a flag, which a window created later takes
    /// over; once it exists, the window holds the cancel state instead.
    /// </summary>
    public void RequestCancel() {
        if (progressForm != null) {
            progressForm.RequestCancel();
            return;
        }
        cancelRequested = true;
    }

    public bool IsCancellationRequested() {
        if (progressForm != null) {
            return progressForm.IsCancelled();
        }
        return cancelRequested;
    }

    /// <summary>
    /// Once the field is cleared, the next show step builds a new window and cancel queries read
    /// the flag again.
    /// </summary>
    public void CloseForm() {
        if (progressForm != null) {
            progressForm.CloseAndRestoreOwner();
            progressForm = null;
        }
    }

    private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
        ((JobAction)e.UserState)();
    }

    public void SetTitle(string title) {
        this.title = title;
    }

    public void ShowMessage(Form owner, string message) {
        this.owner = owner;
        this.message = message;
        worker.ReportProgress(0, showMessageAction);
    }

    public void ShowProgress(Form owner, int position) {
        this.owner = owner;
        progressPosition = position;
        worker.ReportProgress(0, showProgressAction);
    }

    public void ShowMessageAndProgress(Form owner, string message, int position) {
        this.owner = owner;
        this.message = message;
        progressPosition = position;
        // The message step shows the window with the message, then the progress step sets the bar.
        worker.ReportProgress(0, showMessageAction + showProgressAction);
    }

    public void SetCancelButtonVisible(bool value) {
        // The window is called only when the value changes; the stored value is used for windows
        // created later.
        if (progressForm != null && showCancelButton != value) {
            progressForm.SetButtonVisible(value);
        }
        showCancelButton = value;
    }

    public void KeepOwnerEnabled() {
        keepOwnerEnabled = true;
    }

    /// <summary>
    /// Creates the window on first use with the title, button visibility, owner setting and any
    /// pending cancel, then shows it over the owner and runs the progress callback.
    /// </summary>
    private void ShowMessageStep() {
        if (progressForm == null) {
            progressForm = new ProgressForm();
            progressForm.Text = title;
            progressForm.ShowCancelButton = showCancelButton;
            progressForm.KeepOwnerEnabled = keepOwnerEnabled;
            if (cancelRequested) {
                progressForm.RequestCancel();
            }
        }
        progressForm.ShowOver(owner, message);
        jobCallbacks.OnProgress();
    }

    private void ShowProgressStep() {
        // A window created here gets only the title and any pending cancel, not the button or
        // owner settings.
        if (progressForm == null) {
            progressForm = new ProgressForm();
            progressForm.Text = title;
            if (cancelRequested) {
                progressForm.RequestCancel();
            }
        }
        progressForm.SetProgress(progressPosition);
        jobCallbacks.OnProgress();
    }

    private void RunProgressCallback() {
        jobCallbacks.OnProgress();
    }
}
