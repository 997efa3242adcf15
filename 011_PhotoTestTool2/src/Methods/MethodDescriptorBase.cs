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

    /// <summary>The method types that can be created: every concrete SQMethodBase with a parameterless constructor.</summary>
    public IEnumerable<Type> CreateNewItemTypes() => typeof(SQMethodBase).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(SQMethodBase)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);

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

    // The filter editor's own job (a later issue): validation, wrapping and the clipboard.
    public bool Validate(List<SQMethodBase> items) => throw new NotImplementedException();

    public IEnumerable<SQMethodBase> Wrap(IEnumerable<SQMethodBase> items) => throw new NotImplementedException();

    public IEnumerable<SQMethodBase> Unwrap(IEnumerable<SQMethodBase> items) => throw new NotImplementedException();

    public bool ClipboardHasItems() => throw new NotImplementedException();

    public void CopyToClipboard(SQMethodBase[] items) => throw new NotImplementedException();

    public SQMethodBase[] CopyFromClipboard() => throw new NotImplementedException();
}
