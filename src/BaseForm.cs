using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Common base of the program's forms. The five init names all do the same: the form's bounds
/// are remembered under its name for this session only and restored when it is shown again. The
/// flags are read when the events fire, so a form may set them after the init call.
/// </summary>
public class BaseForm : Form
{
    private static Dictionary<string, Rectangle> layouts = new Dictionary<string, Rectangle>();

    public bool IsModalDialog;

    public bool SkipLayoutSave;

    public bool SkipLayoutRestore;

    public bool DisplayWaitCursor;

    public void onetimeInitialization(Form form, string formName)
    {
        Init(form, formName);
    }

    public void ApplyText(Form form, string formName)
    {
        Init(form, formName);
    }

    public void RegisterForm(Form form, string formName)
    {
        Init(form, formName);
    }

    public void ApplyFormSettings(Form form, string formName)
    {
        Init(form, formName);
    }

    public void ApplyLanguage(Form form, string formName)
    {
        Init(form, formName);
    }

    private void Init(Form form, string formName)
    {
        form.Load += (sender, e) =>
        {
            Rectangle bounds;
            if (SkipLayoutRestore || !layouts.TryGetValue(formName, out bounds))
            {
                return;
            }
            if (IsModalDialog)
            {
                // A modal dialog keeps only its size and is centred on its owner again.
                form.Size = bounds.Size;
                CenterToParent();
            }
            else
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = bounds;
            }
        };
        form.FormClosing += (sender, e) =>
        {
            if (!SkipLayoutSave)
            {
                layouts[formName] = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            }
        };
        form.Shown += (sender, e) =>
        {
            form.UseWaitCursor = DisplayWaitCursor;
        };
    }
}

public class StyledForm : BaseForm
{
}

public class LocalizableForm : BaseForm
{
}

public class WaitDialog : BaseForm
{
}
