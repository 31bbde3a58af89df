using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

/// <summary>
/// Runs Work on a BackgroundWorker thread; progress and completion callbacks run through the
/// worker's ProgressChanged and RunWorkerCompleted events, so the progress window is touched only
/// there.
/// </summary>
public sealed class BackgroundJob {
    public delegate void JobAction();

    private struct JobCallbacks {
        public JobAction Work;

        public JobAction OnWorkDone;

        public JobAction OnCompleted;
    }

    private ProgressForm ogF;

    private string str_Message;

    private string str_Title;

    private Form oFrm;

    private int intResourceID;

    private JobCallbacks argProcData;

    private BackgroundWorker oBGW;

    private JobAction oPropress;

    private JobAction oNotify;

    private JobAction oModeless;

    private bool trn_WaitAction;

    private bool bln_CanCancel;

    private bool bln_IndicateProgress = true;

    public BackgroundJob(JobAction work, JobAction progress, JobAction completed) {
        oBGW = new BackgroundWorker();
        // Callbacks are copied into a struct that travels as the worker argument and returns as
        // e.Result, so OnCompleted comes from the copy passed to Start.
        argProcData.Work = work.Invoke;
        argProcData.OnWorkDone = progress.Invoke;
        argProcData.OnCompleted = completed.Invoke;
        oPropress = showForm;
        oNotify = Procressing;
        oModeless = Procressing2;
        bln_CanCancel = false;
        oBGW.WorkerReportsProgress = true;
        oBGW.DoWork += prvProc;
        oBGW.RunWorkerCompleted += Callback_ProcCompleted;
        oBGW.ProgressChanged += Callback_ProcProgressChanged;
    }

    public void Start() {
        oBGW.RunWorkerAsync(argProcData);
    }

    private void prvProc(object sender, DoWorkEventArgs e) {
        ((JobCallbacks)e.Argument).Work();
        // Callback_ProcCompleted casts e.Result back to JobCallbacks; without this assignment that
        // cast fails.
        e.Result = e.Argument;
    }

    public void ReportStatus() {
        // ReportProgress needs WorkerReportsProgress set in the constructor and a running worker;
        // the delegate passed as user state is what runs on the progress event.
        oBGW.ReportProgress(0, (object)oPropress);
    }

    private void Callback_ProcCompleted(object sender, RunWorkerCompletedEventArgs e) {
        // e.Result throws when Work threw, so the completion then runs from the constructor's
        // copy before Work's exception is raised again here.
        JobCallbacks pA = e.Error == null ? (JobCallbacks)e.Result : argProcData;
        pA.OnCompleted();
        if (e.Error != null) {
            ExceptionDispatchInfo.Capture(e.Error).Throw();
        }
    }

    /// <summary>
    /// Before the window exists the request is kept in a flag, which a window created later takes
    /// over; once it exists, the window holds the cancel state instead.
    /// </summary>
    public void RequestCancel() {
        if (ogF != null) {
            ogF.RequestCancel();
            return;
        }
        bln_CanCancel = true;
    }

    public bool IsCancellationRequested() {
        if (ogF != null) {
            return ogF.IsCancelled();
        }
        return bln_CanCancel;
    }

    public void CloseForm() {
        if (ogF != null) {
            ogF.CloseAndRestoreOwner();
            ogF = null;
        }
    }

    private void Callback_ProcProgressChanged(object sender, ProgressChangedEventArgs e) {
        ((JobAction)e.UserState)();
    }

    public void SetTitle(string p_Text) {
        str_Title = p_Text;
    }

    public void ShowMessage(Form fm, string p_Message) {
        oFrm = fm;
        str_Message = p_Message;
        oBGW.ReportProgress(0, (object)oNotify);
    }

    /// <summary>
    /// Fields are shared with the progress step, so a later call before that step runs overwrites
    /// these values.
    /// </summary>
    public void ShowProgress(Form fm, int resourceid) {
        oFrm = fm;
        intResourceID = resourceid;
        oBGW.ReportProgress(0, (object)oModeless);
    }

    public void ShowMessageAndProgress(Form fm, string p_Message, int resourceid) {
        oFrm = fm;
        str_Message = p_Message;
        intResourceID = resourceid;
        // The message step shows the window with the message, then the progress step sets the bar.
        oBGW.ReportProgress(0, (object)(oNotify + oModeless));
    }

    /// <summary>
    /// The button is toggled only when the value changes; before the window exists, the value is
    /// applied when it is created.
    /// </summary>
    public void SetClosable(bool value) {
        if (ogF != null && bln_IndicateProgress != value) {
            ogF.SetButtonVisible(value);
        }
        bln_IndicateProgress = value;
    }

    public void MakePersistent() {
        trn_WaitAction = true;
    }

    private void Procressing() {
        if (ogF == null) {
            ogF = new ProgressForm();
            ogF.Text = str_Title;
            ogF.ShowCancelButton = bln_IndicateProgress;
            ogF.DisableOwnerOnShow = trn_WaitAction;
            if (bln_CanCancel) {
                ogF.RequestCancel();
            }
        }
        ogF.ShowOver(oFrm, str_Message);
        argProcData.OnWorkDone();
    }

    /// <summary>
    /// A window created here keeps the default cancel-button and owner settings, unlike one created
    /// by ShowMessage.
    /// </summary>
    private void Procressing2() {
        if (ogF == null) {
            ogF = new ProgressForm();
            ogF.Text = str_Title;
            if (bln_CanCancel) {
                ogF.RequestCancel();
            }
        }
        ogF.SetProgress(intResourceID);
        argProcData.OnWorkDone();
    }

    private void showForm() {
        argProcData.OnWorkDone();
    }
}
