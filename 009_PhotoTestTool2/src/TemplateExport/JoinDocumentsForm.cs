/*
 * Shows a modal dialog that collects the canvas size, the target path and the source-file handling
 * for joining a project's orientation documents into one PSD. The constructor first derives
 * defaults from the project and template and stores them in the public properties, then builds the
 * controls from those values. Closing by Cancel leaves those defaults in the properties. Only
 * buttonOk_Click replaces them with the controls' values.
 */
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// Asks for the canvas and path of the document joining a project's orientations, and what happens
/// to the source documents. The answers are seeded here, since the caller reads them even on cancel;
/// OK takes the controls' values.
/// </summary>
public class JoinDocumentsForm : GATrackedForm
{
    /// <summary>The canvas offered when the template knows no document size.</summary>
    private const int DefaultCanvasSide = 2048;

    /// <summary>
    /// Both size boxes accept 1 to 30000; the constructor overwrites their 2048 start value with
    /// the derived canvas.
    /// </summary>
    private readonly NumericUpDown widthBox = new() { Location = new(80, 24), Width = 90, Minimum = 1, Maximum = 30000, Value = DefaultCanvasSide };
    private readonly NumericUpDown heightBox = new() { Location = new(270, 24), Width = 90, Minimum = 1, Maximum = 30000, Value = DefaultCanvasSide };
    private readonly TextBox pathBox = new() { Location = new(10, 25), Width = 500 };
    private readonly RadioButton renameRadioButton = new() { AutoSize = true, Location = new(10, 26), Text = StringResources.JoinFormSourceFilesRename, Checked = true };
    private readonly RadioButton removeRadioButton = new() { AutoSize = true, Location = new(230, 26), Text = StringResources.JoinFormSourceFilesRemove };
    private readonly RadioButton keepRadioButton = new() { AutoSize = true, Location = new(450, 26), Text = StringResources.JoinFormSourceFilesKeep };
    private readonly Button buttonOk = new() { Location = new(446, 256), Size = new(88, 27), Text = StringResources.FormButtonOK };

    public JoinDocumentsForm(Ptt2Project project, TemplateInfo template)
    {
        // Beside the first document, named after the project (a temporary one after that document).
        string first = template.Documents.OrderBy(x => x.Key).Select(x => x.Value).FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        // For a temporary project with first document "C:\a\shot_v.psd" the name is
        // "shot_v_joined". With no document path the name is just "_joined" and the directory is
        // empty, so the path is relative.
        string name = project.IsTemporary ? Path.GetFileNameWithoutExtension(first) + "_joined" : Path.GetFileNameWithoutExtension(project.FilePath);
        TargetPath = Path.Combine(first.Length > 0 ? Path.GetDirectoryName(first) : string.Empty, name + ".psd");
        // The canvas holds each orientation's document: the widest width and the highest height of them.
        var sizes = template.Frames.SelectMany(x => x.orientations.Values).Where(x => x.Width > 0).ToList();
        // Layouts with zero width are ignored. A vertical 1200x1800 and a horizontal 1800x1200
        // give an 1800x1800 canvas, not the size of either one.
        CanvasSize = sizes.Count == 0 ? new System.Drawing.Size(DefaultCanvasSide, DefaultCanvasSide)
            : new System.Drawing.Size(sizes.Max(x => x.Width), sizes.Max(x => x.Height));
        (widthBox.Value, heightBox.Value) = (CanvasSize.Value.Width, CanvasSize.Value.Height);
        // Move matches the rename radio button, which starts checked, so the seeded answer agrees
        // with the form as first shown.
        SourceFilesAction = SourceFilesActions.Move;

        Text = StringResources.MainFormMenuItemJoin;
        GoogleAnalyticsScreenName = "JoinDocuments";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = ShowInTaskbar = false;
        ClientSize = new System.Drawing.Size(640, 295);

        pathBox.Text = TargetPath;
        // OK is enabled only while the path has non-blank text; buttonOk_Click trims the path, so
        // a path of spaces never reaches the caller.
        pathBox.TextChanged += (_, _) => buttonOk.Enabled = pathBox.Text.Trim().Length > 0;
        var browseButton = new Button { Location = new(520, 22), Size = new(88, 27), Text = StringResources.SplitFormButtonBrowse };
        browseButton.Click += (_, _) => Browse();
        var helpLink = new LinkLabel { AutoSize = true, Location = new(14, 220), Text = StringResources.JoinFormHelp };
        helpLink.LinkClicked += (_, _) => JoinDocumentsFormHelper.OpenHelpLink();

        // The groups stack at tops 12, 80 and 148. The controls' locations are relative to their
        // group box, not to the form.
        Controls.Add(Group(StringResources.JoinFormCanvasSize, 12,
            new Label { AutoSize = true, Location = new(10, 27), Text = StringResources.JoinFormWidth }, widthBox,
            new Label { AutoSize = true, Location = new(200, 27), Text = StringResources.JoinFormHeight }, heightBox));
        Controls.Add(Group(StringResources.JoinFormTargetDocument, 80, pathBox, browseButton));
        Controls.Add(Group(StringResources.JoinFormSourceFiles, 148, renameRadioButton, removeRadioButton, keepRadioButton));
        Controls.Add(helpLink);

        buttonOk.Click += buttonOk_Click;
        var buttonCancel = new Button { Location = new(540, 256), Size = new(88, 27), Text = StringResources.FormButtonCancel, DialogResult = DialogResult.Cancel };
        Controls.Add(buttonOk);
        Controls.Add(buttonCancel);
        // Enter clicks OK. Esc closes with Cancel through the button's own DialogResult, without
        // running buttonOk_Click.
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;
    }

    public System.Drawing.Size? CanvasSize { get; private set; }
    public string? TargetPath { get; private set; }
    public SourceFilesActions? SourceFilesAction { get; private set; }

    private static GroupBox Group(string text, int top, params Control[] controls)
    {
        var group = new GroupBox { Text = text, Location = new(12, top), Size = new(616, 62) };
        group.Controls.AddRange(controls);
        return group;
    }

    private void Browse()
    {
        // The save dialog opens on the current text, so a typed or seeded path is offered for
        // editing rather than lost.
        using var dialog = new SaveFileDialog { DefaultExt = "psd", Filter = "PSD files|*.psd|All files|*.*", FileName = pathBox.Text };
        if (dialog.ShowDialog(this) == DialogResult.OK)
            pathBox.Text = dialog.FileName;
    }

    /// <summary>Takes the controls' values.</summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
        // NumericUpDown values are decimals; with no decimal places and a minimum of 1, the int
        // cast yields whole sizes of at least 1.
        CanvasSize = new System.Drawing.Size((int)widthBox.Value, (int)heightBox.Value);
        TargetPath = pathBox.Text.Trim();
        // Keep maps to Copy, remove to Delete, and rename (the default) to Move.
        SourceFilesAction = keepRadioButton.Checked ? SourceFilesActions.Copy
            : removeRadioButton.Checked ? SourceFilesActions.Delete : SourceFilesActions.Move;
        // The result is set before Close so that ShowDialog returns OK.
        DialogResult = DialogResult.OK;
        Close();
    }
}
