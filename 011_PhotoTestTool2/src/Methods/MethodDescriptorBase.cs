using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.Methods;

/// <summary>
/// Describes the filter methods of one user image layer to the collection editor; the platform's
/// descriptor shows the creation dialog and installs the clipboard worker.
/// </summary>
public abstract class MethodDescriptorBase(TemplateUserImageInfo userImage) : IItemDescriptor<SQMethodBase>
{
    protected static IClipboardWorker clipboardWorker;

    protected IMessageBoxProvider messageBoxProvider;

    public void Init(IMessageBoxProvider messageBoxProvider) => this.messageBoxProvider = messageBoxProvider;

    public string GetItemSourceName() => userImage.Name;

    /// <summary>
    /// The method types that can be created: the filters (<see cref="MethodsJson.MethodTypes"/>), not the detection settings,
    /// nor a rasterization, which the layer menu adds with its sprite.
    /// </summary>
    public IEnumerable<Type> CreateNewItemTypes() => MethodsJson.MethodTypes.Where(x => x != typeof(SQMethodRasterization));

    public abstract SQMethodBase Create();

    public SQMethodBase CreateSilent(Type type)
    {
        var method = (SQMethodBase)Activator.CreateInstance(type);
        PrepareCreatedMethod(ref method);
        return method;
    }

    /// <summary>Attaches a created method (if any) to the layer.</summary>
    protected void PrepareCreatedMethod(ref SQMethodBase method)
    {
        if (method != null)
            method.UserImage = userImage;
    }

    public string GetName(SQMethodBase item) => item.FriendlyName;

    public string DocumentationId(SQMethodBase item) => item.Name;

    public string DocumentationId(Type type) => ((SQMethodBase)Activator.CreateInstance(type)).Name;

    public bool GetEnabled(SQMethodBase item) => item.Enabled;

    public void SetEnabled(SQMethodBase item, bool enabled) => item.Enabled = enabled;

    public bool CanCopy(SQMethodBase item) => true;

    public bool CanDelete(SQMethodBase item) => true;

    public bool CanDisable(SQMethodBase item) => true;

    /// <summary>A rasterization fits the layer only when it draws a sprite of the layer's own layer set.</summary>
    public bool Validate(List<SQMethodBase> items) =>
        items.OfType<SQMethodRasterization>().All(x => x.Sprite != null && x.Sprite.Parent == userImage.Parent);

    /// <summary>The editor works on the layer's own method objects.</summary>
    public IEnumerable<SQMethodBase> Wrap(IEnumerable<SQMethodBase> items) => items;

    public IEnumerable<SQMethodBase> Unwrap(IEnumerable<SQMethodBase> items) => items;

    public bool ClipboardHasItems() => CopyFromClipboard().Length > 0;

    public void CopyToClipboard(SQMethodBase[] items) => clipboardWorker.SetText(ClipboardPrefix + MethodsJson.Serialize(items));

    /// <summary>The methods on the clipboard, new objects bound to this layer; none for any other text.</summary>
    public SQMethodBase[] CopyFromClipboard()
    {
        var text = clipboardWorker.ContainsText() ? clipboardWorker.GetText() : null;
        return text == null || !text.StartsWith(ClipboardPrefix) ? [] : MethodsJson.Deserialize(text[ClipboardPrefix.Length..], userImage);
    }

    /// <summary>Marks the clipboard text of methods: the prefix, then their JSON list (<see cref="MethodsJson"/>).</summary>
    private const string ClipboardPrefix = "PhotoTestTool2.Methods:";
}
