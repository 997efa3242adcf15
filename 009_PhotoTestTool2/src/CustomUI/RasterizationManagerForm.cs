/*
 * Manages the rasterization methods that use one sprite across the user images of the sprite's
 * parent: it lists them, adds one onto the chosen user image, edits a method's PositionParams
 * through its type editor, or removes one. The constructor copies every user image's method list,
 * and a single SimpleCancellationService is shared by all editor runs. When the form closes, OK
 * raises CollectionChanged for the changed user images, while any other result puts back both the
 * copied lists and the values the service recorded.
 */
using System.ComponentModel;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI;

/// <summary>
/// Manages a sprite's rasterizations in the photo layers of its orientation: lists them, adds one onto the chosen
/// photo layer, edits (the sprite editor) or removes the selected one. OK raises <see cref="CollectionChanged"/> for
/// the layers changed; Cancel puts the lists and positions back. Opened on the sprite's EditorRunnerField.
/// </summary>
public class RasterizationManagerForm : FormWithValue, IFormWithValue<RasterizationManagerForm>
{
    /// <summary>Raised when the rasterizations of user images were changed.</summary>
    public static event MethodCollectionChanged CollectionChanged;

    private readonly TemplateSpriteInfo sprite;
    private readonly SimpleCancellationService cancellation = new();
    /// <summary>
    /// Keys are all user images of the sprite's parent (none when it has no parent); values are
    /// copies of their method lists taken at opening.
    /// </summary>
    private readonly Dictionary<TemplateUserImageInfo, List<SQMethodBase>> originalLists;
    private readonly ListBox list = new() { Dock = DockStyle.Fill, IntegralHeight = false };
    private readonly ComboBox photoLayers = new() { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nameof(TemplateUserImageInfo.Name), Width = 150 };

    public static RasterizationManagerForm Create(object value, ITypeDescriptorContext context, IServiceProvider provider) => new(value, context, provider);

    private RasterizationManagerForm(object value, ITypeDescriptorContext context, IServiceProvider provider) : base(value, context, provider)
    {
        sprite = (TemplateSpriteInfo)context.Instance;
        originalLists = (sprite.Parent?.UserImages ?? []).ToDictionary(x => x, x => x.MethodsList.ToList());

        Text = $"{StringResources.ManageRasterizations}: {sprite.Name}";
        ClientSize = new Size(680, 320);
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = false;
        ShowInTaskbar = false;

        var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
        top.Controls.AddRange([photoLayers, MakeButton(StringResources.RasterizationManagerForm_AddRasterization, (_, _) => Add()),
            MakeButton(StringResources.EditRasterization, (_, _) => EditSelected()), MakeButton(StringResources.FormButtonDelete, (_, _) => RemoveSelected())]);
        var okButton = MakeButton(StringResources.FormButtonOK, (_, _) => Close(DialogResult.OK));
        var cancelButton = MakeButton(StringResources.FormButtonCancel, (_, _) => Close(DialogResult.Cancel));
        var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
        bottom.Controls.AddRange([cancelButton, okButton]);
        // The Fill list is added first so that the top and bottom panels claim their edges and the
        // list takes the space left between them.
        Controls.AddRange([list, top, bottom]);
        AcceptButton = okButton;
        CancelButton = cancelButton;

        photoLayers.Items.AddRange(originalLists.Keys.ToArray());
        if (photoLayers.Items.Count > 0)
            photoLayers.SelectedIndex = 0;
        list.DoubleClick += (_, _) => EditSelected();
        FormClosed += OnFormClosed;
        RefreshList(null);
    }

    private static Button MakeButton(string text, EventHandler click)
    {
        var button = new Button { Text = text, AutoSize = true };
        button.Click += click;
        return button;
    }

    /// <summary>A row of the list: a rasterization of the sprite and its photo layer.</summary>
    private record Row(SQMethodRasterization Method)
    {
        /// <summary>
        /// The ListBox shows rows through ToString, e.g. "layer name: friendly name (position
        /// mode)".
        /// </summary>
        public override string ToString() => $"{Method.UserImage.Name}: {Method.FriendlyName} ({Method.PositionParams.PositionMode})";
    }

    private void RefreshList(SQMethodRasterization selected)
    {
        list.Items.Clear();
        // Rows follow the user images' order, then each list's order; the row whose method is the
        // given one, by reference, is selected.
        foreach (var method in originalLists.Keys.SelectMany(x => x.MethodsList).OfType<SQMethodRasterization>().Where(x => x.Sprite == sprite))
        {
            list.Items.Add(new Row(method));
            if (method == selected)
                list.SelectedIndex = list.Items.Count - 1;
        }
    }

    /// <summary>A new rasterization onto the chosen photo layer, kept only when its editor is accepted.</summary>
    private void Add()
    {
        if (photoLayers.SelectedItem is not TemplateUserImageInfo userImage)
            return;
        var method = new SQMethodRasterization { UserImage = userImage, Sprite = sprite };
        // The method is put into its layer before editing and taken out again when the edit is not
        // accepted.
        userImage.MethodsList.Add(method);
        if (!Edit(method))
            userImage.MethodsList.Remove(method);
        RefreshList(method);
    }

    private void EditSelected()
    {
        if (list.SelectedItem is Row row)
        {
            // The result is ignored: the list is rebuilt anyway, keeping this row selected.
            Edit(row.Method);
            RefreshList(row.Method);
        }
    }

    /// <summary>Opens the sprite editor on the position; true when it was accepted.</summary>
    private bool Edit(SQMethodRasterization method)
    {
        var old = method.PositionParams;
        var runner = new PropertyEditorRunner(method, nameof(method.PositionParams), serviceProvider, this);
        runner.AddService(typeof(ICancellationService), cancellation);
        // Run returns the old value when the property has no editor, so such an edit counts as not
        // accepted and Add then drops the new method.
        return !ReferenceEquals(runner.Run(), old);
    }

    private void RemoveSelected()
    {
        if (list.SelectedItem is Row row)
        {
            // The snapshot still holds the method, so Cancel brings it back.
            row.Method.UserImage.MethodsList.Remove(row.Method);
            RefreshList(null);
        }
    }

    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        // Computed before any restoring, since afterwards every list would match its snapshot; a
        // user image counts when its list differs in content or order, or when an item the service
        // recorded is a method of that user image.
        var changed = originalLists.Where(x => !x.Key.MethodsList.SequenceEqual(x.Value) ||
            cancellation.EnumerateChangedItems().OfType<SQMethodBase>().Any(m => m.UserImage == x.Key)).Select(x => x.Key).ToList();
        if (DialogResult != DialogResult.OK)
        {
            foreach (var x in originalLists)
            {
                // Cleared and refilled in place, so that holders of the list object see the
                // restored contents.
                x.Key.MethodsList.Clear();
                x.Key.MethodsList.AddRange(x.Value);
            }
            cancellation.RestoreOriginalValues();
        }
        else if (changed.Count > 0)
        {
            CollectionChanged?.Invoke(this, new MethodCollectionChangedArgs(changed));
        }
    }
}
