/*
 * Base for descriptor decorators: each member of the item descriptor is virtual and passes the
 * call unchanged to the wrapped component. A subclass overrides only the calls it changes and
 * forwards the rest. Because the component is any item descriptor, decorators can stack, each
 * wrapping the next.
 */
using PhotoTestTool2.CustomUI.CollectionEditor;
using SystemDialogs;

namespace PhotoTestTool2.Methods.Decorators;

/// <summary>Passes every call to the descriptor it wraps; a decorator overrides what it adds to.</summary>
public abstract class MethodDescriptorDecorator(IItemDescriptor<SQMethodBase> component) : IItemDescriptor<SQMethodBase>
{
    /// <summary>
    /// An override of Init has to call base, or the wrapped descriptor never receives the message
    /// box provider.
    /// </summary>
    public virtual void Init(IMessageBoxProvider messageBoxProvider) => component.Init(messageBoxProvider);
    public virtual string GetItemSourceName() => component.GetItemSourceName();
    public virtual IEnumerable<Type> CreateNewItemTypes() => component.CreateNewItemTypes();
    public virtual SQMethodBase Create() => component.Create();
    public virtual SQMethodBase CreateSilent(Type type) => component.CreateSilent(type);
    public virtual string GetName(SQMethodBase item) => component.GetName(item);
    public virtual string DocumentationId(SQMethodBase item) => component.DocumentationId(item);
    public virtual string DocumentationId(Type type) => component.DocumentationId(type);
    public virtual bool GetEnabled(SQMethodBase item) => component.GetEnabled(item);
    public virtual void SetEnabled(SQMethodBase item, bool enabled) => component.SetEnabled(item, enabled);
    public virtual bool CanCopy(SQMethodBase item) => component.CanCopy(item);
    public virtual bool CanDelete(SQMethodBase item) => component.CanDelete(item);
    public virtual bool CanDisable(SQMethodBase item) => component.CanDisable(item);
    public virtual bool Validate(List<SQMethodBase> items) => component.Validate(items);
    /// <summary>
    /// Wrap and Unwrap forward as a pair; overriding only one converts items in one direction but
    /// not back.
    /// </summary>
    public virtual IEnumerable<SQMethodBase> Wrap(IEnumerable<SQMethodBase> items) => component.Wrap(items);
    public virtual IEnumerable<SQMethodBase> Unwrap(IEnumerable<SQMethodBase> items) => component.Unwrap(items);
    /// <summary>
    /// This forwards separately from CopyFromClipboard, so a decorator that changes clipboard
    /// reading must override both to keep them in agreement.
    /// </summary>
    public virtual bool ClipboardHasItems() => component.ClipboardHasItems();
    public virtual void CopyToClipboard(SQMethodBase[] items) => component.CopyToClipboard(items);
    public virtual SQMethodBase[] CopyFromClipboard() => component.CopyFromClipboard();
}
