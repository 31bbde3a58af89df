using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

/// <summary>
/// Text box plus browse button for a path; SetOptions must be called before browsing or dropping,
/// because the options are null until then.
/// </summary>
public sealed class PathPicker : UserControl
{
    private PathPicker.FileDialogOptions filedlgattrib;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox editFilename;
    private System.Windows.Forms.Button btBrowse;

    public PathPicker()
    {
        this.filedlgattrib = null;
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();
    }

    // establece el cuadro de edición enlazando con él
    public void SetOptions(PathPicker.FileDialogOptions attr, bool enabled)
    {
        this.filedlgattrib = attr;

        this.editFilename.Enabled = enabled;
        this.btBrowse.Enabled = enabled;
    }

    // establece el path
    public void SetPath(string str)
    {
        this.editFilename.Text = str;
    }

    // devuelve el path
    public string GetPath()
    {
        return this.editFilename.Text;
    }

    #region Eventos
    // arrastran un fichero sobre el cuadro de edición
    private void OnDragDrop(object sender, DragEventArgs e)
    {
        // Only the first dropped item is used; the others are ignored.
        Array fileNames = ((System.Array)(e.Data.GetData(DataFormats.FileDrop, false)));
        string strfilename = (string)(fileNames.GetValue(0));

        // Save mode accepts a folder and open mode accepts an existing file; any other drop leaves
        // the text unchanged.
        if (this.filedlgattrib.IsSaveMode)
        {
            if (Directory.Exists(strfilename))
                this.editFilename.Text = strfilename;
        }
        else
        {
            if (File.Exists(strfilename))
                this.editFilename.Text = strfilename;
        }
    }

    // entra un fichero arrastrado sobre el cuadro de edición
    private void OnDragEnter(object sender, DragEventArgs e)
    {
        // When no file list is present, Effect keeps its default and the drop is refused.
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
            e.Effect = DragDropEffects.Copy;
    }

    // clic en el botón de seleccionar
    private void btBrowse_Click(object sender, EventArgs e)
    {
        // Save
        if (this.filedlgattrib.IsSaveMode)
        {
            SaveFileDialog save = new SaveFileDialog();

            save.FileName = this.filedlgattrib.DefaultFileName;

            try
            {
                // Save mode holds a folder, so a separator is added to keep GetDirectoryName from
                // going up to its parent. GetDirectoryName throws on invalid path characters and
                // returns null for a root or an empty path, so the Replace call fails; either way
                // the catch falls back to the user's documents folder.
                save.InitialDirectory = System.IO.Path.GetDirectoryName(this.editFilename.Text + System.IO.Path.DirectorySeparatorChar).Replace('/', '\\');
            }
            catch (Exception)
            {
                save.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            save.Filter = this.filedlgattrib.FileFilter;
            save.FilterIndex = 1;
            save.Title = this.filedlgattrib.DialogTitle;
            save.RestoreDirectory = false;
            // Save mode stores only the folder of the chosen file, so overwrite and path checks
            // would get in the way.
            save.OverwritePrompt = false;
            save.CheckPathExists = false;

            if (save.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Only the directory is kept, which matches the drop rule for save mode.
                    this.editFilename.Text = System.IO.Path.GetDirectoryName(save.FileName);
                }
                catch (Exception)
                {
                }
            }
        }
        else
        {
            OpenFileDialog openf = new OpenFileDialog();

            try
            {
                openf.FileName = System.IO.Path.GetFileName(this.editFilename.Text);
            }
            catch (Exception)
            {
                openf.FileName = string.Empty;
            }

            try
            {
                openf.InitialDirectory = System.IO.Path.GetDirectoryName(this.editFilename.Text).Replace('/', '\\');
            }
            catch (Exception)
            {
                openf.InitialDirectory = string.Empty;
            }

            openf.Filter = this.filedlgattrib.FileFilter;
            openf.FilterIndex = 1;
            openf.Title = this.filedlgattrib.DialogTitle;
            openf.RestoreDirectory = false;
            // A name that does not exist is accepted, unlike a drag-and-drop, which requires an
            // existing file.
            openf.CheckFileExists = false;

            if (openf.ShowDialog() == DialogResult.OK)
            {
                this.editFilename.Text = openf.FileName;
            }
        }
    }

    // cambio en el texto
    private void editFilename_TextChanged(object sender, EventArgs e)
    {
    }
    #endregion
    // atributos 
    public sealed class FileDialogOptions
    {
        public bool IsSaveMode; // indica si es de salva
        public string DialogTitle; // título del diálogo
        public string FileFilter; // filtros
        public string DefaultFileName; // nombre de fichero por defecto
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PathPicker));
		this.editFilename = new System.Windows.Forms.TextBox();
		this.btBrowse = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// editFilename
		// 
		this.editFilename.AllowDrop = true;
		resources.ApplyResources(this.editFilename, "editFilename");
		this.editFilename.Name = "editFilename";
		this.editFilename.TextChanged += new System.EventHandler(this.editFilename_TextChanged);
		this.editFilename.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
		this.editFilename.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
		// 
		// btBrowse
		// 
		resources.ApplyResources(this.btBrowse, "btBrowse");
		this.btBrowse.Name = "btBrowse";
		this.btBrowse.UseVisualStyleBackColor = true;
		this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
		// 
		// SelectFile
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.btBrowse);
		this.Controls.Add(this.editFilename);
		this.Name = "SelectFile";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
    #endregion
}
