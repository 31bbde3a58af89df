/*
 * A user control that pairs a text box with a browse button; the text box is the only place the
 * path is kept, and SetPath and GetPath simply write and read it. SetOptions must be called before
 * any drop or click, because both handlers read the options' fields. In save mode the control
 * holds a folder: drops accept only existing directories, and the save dialog keeps just the
 * folder of the chosen name. In open mode it holds a full file path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

public sealed class PathPicker : UserControl
{
    /// <summary>
    /// Null until SetOptions runs. It picks save or open mode and supplies the dialog title, filter
    /// and default file name.
    /// </summary>
    private PathPicker.FileDialogOptions dialogOptions;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox pathTextBox;
    private System.Windows.Forms.Button browseButton;

    public PathPicker()
    {
        this.dialogOptions = null;
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();
    }

    // establece el cuadro de edición enlazando con él
    public void SetOptions(PathPicker.FileDialogOptions options, bool enabled)
    {
        // The options object is kept by reference, so later changes to its fields affect the next
        // browse or drop.
        this.dialogOptions = options;

        this.pathTextBox.Enabled = enabled;
        this.browseButton.Enabled = enabled;
    }

    // establece el path
    public void SetPath(string path)
    {
        this.pathTextBox.Text = path;
    }

    // devuelve el path
    public string GetPath()
    {
        return this.pathTextBox.Text;
    }

    #region Events
    // arrastran un fichero sobre el cuadro de edición
    private void pathTextBox_DragDrop(object sender, DragEventArgs e)
    {
        // FileDrop data is an array of path strings. When several files are dropped, only the
        // first is used.
        Array fileNames = ((System.Array)(e.Data.GetData(DataFormats.FileDrop, false)));
        string droppedPath = (string)(fileNames.GetValue(0));

        // A dropped path that fails the mode's existence check leaves the current text unchanged.
        if (this.dialogOptions.IsSaveMode)
        {
            if (Directory.Exists(droppedPath))
                this.pathTextBox.Text = droppedPath;
        }
        else
        {
            if (File.Exists(droppedPath))
                this.pathTextBox.Text = droppedPath;
        }
    }

    // entra un fichero arrastrado sobre el cuadro de edición
    private void pathTextBox_DragEnter(object sender, DragEventArgs e)
    {
        // Only file drops get the Copy effect, which lets pathTextBox_DragDrop run for them.
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
            e.Effect = DragDropEffects.Copy;
    }

    // clic en el botón de seleccionar
    private void browseButton_Click(object sender, EventArgs e)
    {
        // Save
        if (this.dialogOptions.IsSaveMode)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();

            saveDialog.FileName = this.dialogOptions.DefaultFileName;

            try
            {
                // The appended separator makes a folder path yield itself: "C:\out" becomes
                // "C:\out\", which gives "C:\out". Any exception, including one from a null
                // directory, falls back to the user's documents folder.
                saveDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.pathTextBox.Text + System.IO.Path.DirectorySeparatorChar).Replace('/', '\\');
            }
            catch (Exception)
            {
                saveDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            saveDialog.Filter = this.dialogOptions.FileFilter;
            saveDialog.FilterIndex = 1;
            saveDialog.Title = this.dialogOptions.DialogTitle;
            saveDialog.RestoreDirectory = false;
            // No overwrite prompt and no path check, since the file name is thrown away and only
            // its folder is stored.
            saveDialog.OverwritePrompt = false;
            saveDialog.CheckPathExists = false;

            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // If getting the directory fails, the text box keeps its old value.
                    this.pathTextBox.Text = System.IO.Path.GetDirectoryName(saveDialog.FileName);
                }
                catch (Exception)
                {
                }
            }
        }
        else
        {
            OpenFileDialog openDialog = new OpenFileDialog();

            try
            {
                // The current file name and folder are pre-filled, and each falls back to empty on
                // failure.
                openDialog.FileName = System.IO.Path.GetFileName(this.pathTextBox.Text);
            }
            catch (Exception)
            {
                openDialog.FileName = string.Empty;
            }

            try
            {
                openDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.pathTextBox.Text).Replace('/', '\\');
            }
            catch (Exception)
            {
                openDialog.InitialDirectory = string.Empty;
            }

            openDialog.Filter = this.dialogOptions.FileFilter;
            openDialog.FilterIndex = 1;
            openDialog.Title = this.dialogOptions.DialogTitle;
            openDialog.RestoreDirectory = false;
            // A name that doesn't exist yet is accepted, and the full path is stored as typed.
            openDialog.CheckFileExists = false;

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                this.pathTextBox.Text = openDialog.FileName;
            }
        }
    }

    // cambio en el texto
    private void pathTextBox_TextChanged(object sender, EventArgs e)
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
		this.pathTextBox = new System.Windows.Forms.TextBox();
		this.browseButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// pathTextBox
		// 
		this.pathTextBox.AllowDrop = true;
		resources.ApplyResources(this.pathTextBox, "editFilename");
		this.pathTextBox.Name = "editFilename";
		this.pathTextBox.TextChanged += new System.EventHandler(this.pathTextBox_TextChanged);
		this.pathTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.pathTextBox_DragDrop);
		this.pathTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.pathTextBox_DragEnter);
		// 
		// browseButton
		// 
		resources.ApplyResources(this.browseButton, "btBrowse");
		this.browseButton.Name = "btBrowse";
		this.browseButton.UseVisualStyleBackColor = true;
		this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
		// 
		// SelectFile
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.browseButton);
		this.Controls.Add(this.pathTextBox);
		this.Name = "SelectFile";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
    #endregion
}
