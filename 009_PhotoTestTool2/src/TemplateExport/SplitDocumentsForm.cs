/*
 * Collects one save path per orientation the given template already has, plus a choice of what to
 * do with the source document, and exposes both for the caller to read after the dialog closes
 * with OK. The constructor tags each browse button with its orientation and enables only the
 * orientations the template has. A browse click reads that tag, opens the shared save dialog and
 * asks the helper to accept the chosen path. UpdateUIState then copies the helper's paths into the
 * text boxes and enables OK.
 */
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.TemplateExport;

public partial class SplitDocumentsForm : GATrackedForm
{
    /// <summary>
    /// Holds the per-orientation path state; Paths hands out the helper's dictionary rather than a
    /// copy made here.
    /// </summary>
    private readonly SplitDocumentFormHelper helper;

    public IDictionary<TemplateOrientation, string> Paths
    {
        get { return helper.Paths; }
    }

    public SplitDocumentsForm( TemplateInfo template )
    {
        InitializeComponent();

        helper = new SplitDocumentFormHelper( template );

        Text = StringResources.MainFormMenuItemSplitOrientation;

        vrtGroupBox.Text = TemplateOrientation.Vertical.GetFriendlyName().CapitalizeFirstLetter();
        hrzGroupBox.Text = TemplateOrientation.Horizontal.GetFriendlyName().CapitalizeFirstLetter();
        sqrGroupBox.Text = TemplateOrientation.Square.GetFriendlyName().CapitalizeFirstLetter();
        strGroupBox.Text = TemplateOrientation.Strip.GetFriendlyName().CapitalizeFirstLetter();

        // The orientation stored in Tag lets the single pathButton_Click handler serve all four
        // buttons.
        vrtPathButton.Tag = TemplateOrientation.Vertical;
        hrzPathButton.Tag = TemplateOrientation.Horizontal;
        sqrPathButton.Tag = TemplateOrientation.Square;
        strPathButton.Tag = TemplateOrientation.Strip;

        //разрешим доступ к входным данным для тех из них, которые уже созданы
        if ( template.HasOrientation( TemplateOrientation.Vertical ) )
        {
            vrtPathButton.Enabled = true;
            vrtPathTextBox.Enabled = true;
        }
        if ( template.HasOrientation( TemplateOrientation.Horizontal ) )
        {
            hrzPathButton.Enabled = true;
            hrzPathTextBox.Enabled = true;
        }
        if ( template.HasOrientation( TemplateOrientation.Square ) )
        {
            sqrPathButton.Enabled = true;
            sqrPathTextBox.Enabled = true;
        }
        if ( template.HasOrientation( TemplateOrientation.Strip ) )
        {
            strPathButton.Enabled = true;
            strPathTextBox.Enabled = true;
        }

        vrtPathButton.Text = StringResources.SplitFormButtonBrowse;
        hrzPathButton.Text = StringResources.SplitFormButtonBrowse;
        sqrPathButton.Text = StringResources.SplitFormButtonBrowse;
        strPathButton.Text = StringResources.SplitFormButtonBrowse;
        buttonOk.Text = StringResources.FormButtonOK;
        buttonCancel.Text = StringResources.FormButtonCancel;

        // The rename button is checked in InitializeComponent before its CheckedChanged handler is
        // attached, so the handler never runs for that default and the matching Move value is set
        // here.
        SourceFilesAction = SourceFilesActions.Move;

        originalDocsGroupBox.Text = StringResources.SplitFormSourceFile;
        keepRadioButton.Text = StringResources.JoinFormSourceFilesKeep;
        renameRadioButton.Text = StringResources.JoinFormSourceFilesRename;
        removeRadioButton.Text = StringResources.JoinFormSourceFilesRemove;
    }

    public SourceFilesActions? SourceFilesAction { get; private set; }

    private void ShowPathDialog( TemplateOrientation orientation )
    {
        string path = helper.GetPath( orientation );
        // When no path is stored yet, the shared dialog keeps whatever FileName and folder it had
        // from the previous browse.
        if ( string.IsNullOrEmpty( path ) == false )
        {
            filePathDialog.FileName = path;
            filePathDialog.InitialDirectory = Path.GetDirectoryName( path );
        }

        if ( filePathDialog.ShowDialog( this ) == DialogResult.OK )
        {
            string newPath = filePathDialog.FileName;
            // A false result leaves the helper's paths unchanged and shows only the error box, so
            // the text boxes need no refresh.
            if ( helper.TrySetNewPath( orientation, newPath ) )
            {
                UpdateUIState();
            }
            else
            {
                MessageBox.Show(this, StringResources.SplitDlgMBPathAlreadyUsed, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }
    }

    private void UpdateUIState()
    {
        vrtPathTextBox.Text = helper.GetPath( TemplateOrientation.Vertical );
        hrzPathTextBox.Text = helper.GetPath( TemplateOrientation.Horizontal );
        sqrPathTextBox.Text = helper.GetPath( TemplateOrientation.Square );
        strPathTextBox.Text = helper.GetPath( TemplateOrientation.Strip );
        // All returns true for an empty dictionary, so OK is enabled when Paths holds no entries;
        // with two entries where one is empty, OK stays disabled.
        buttonOk.Enabled = Paths.Values.All( p => string.IsNullOrEmpty( p ) == false );
    }

    #region Event Handlers
    private void pathButton_Click( object sender, EventArgs e )
    {
        // The unboxing cast depends on the Tag values assigned in the constructor; a control
        // without one would throw here.
        TemplateOrientation orientation = (TemplateOrientation) ( (Control) sender ).Tag!;
        ShowPathDialog( orientation );
    }

    private void SplitDocumentsForm_Load( object sender, EventArgs e )
    {
        // Runs once the form loads, replacing the designer's "<not set>" text with whatever the
        // helper already holds.
        UpdateUIState();
    }

    private void buttonOk_Click( object sender, EventArgs e )
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    private void buttonCancel_Click( object sender, EventArgs e )
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// The handler fires for the button being unchecked as well as the one being checked, so it
    /// reads the current Checked state instead of the sender: keep maps to Copy, remove to Delete,
    /// rename to Move.
    /// </summary>
    private void sourceFilesRadioButton_CheckedChanged( object sender, EventArgs e )
    {
        if ( keepRadioButton.Checked )
        {
            SourceFilesAction = SourceFilesActions.Copy;
        }
        else if ( removeRadioButton.Checked )
        {
            SourceFilesAction = SourceFilesActions.Delete;
        }
        else if ( renameRadioButton.Checked )
        {
            SourceFilesAction = SourceFilesActions.Move;
        }
    }
    #endregion
}
