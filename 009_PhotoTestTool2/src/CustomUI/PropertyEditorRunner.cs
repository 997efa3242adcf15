using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace PhotoTestTool2.CustomUI;

/// <summary>
/// Opens the UITypeEditor of one property of an object, as the PropertyGrid would, outside the
/// grid; the editor reaches the services added here and those of the given provider.
/// </summary>
public class PropertyEditorRunner : ITypeDescriptorContext, IWindowsFormsEditorService, IPropertyEditorRunner
{
    private readonly object instance;
    private readonly PropertyDescriptor property;
    private readonly ServiceProvider services;
    private readonly IWin32Window? owner;
    private Form? dropDown;

    public PropertyEditorRunner(object instance, string propertyName, IServiceProvider? provider = null, IWin32Window? owner = null)
    {
        this.instance = instance;
        this.property = TypeDescriptor.GetProperties(instance)[propertyName]
            ?? throw new ArgumentException($"{instance.GetType().Name} has no property {propertyName}", nameof(propertyName));
        this.services = new ServiceProvider(provider);
        this.owner = owner;
        services.AddService(typeof(IWindowsFormsEditorService), this);
    }

    public void AddService(Type serviceType, object service) => services.AddService(serviceType, service);

    /// <summary>
    /// Runs the editor and returns the value it gives (the old one when nothing changed); the caller
    /// stores it. A property without an editor opens nothing, as in the grid.
    /// </summary>
    public object? Run()
    {
        var editor = (UITypeEditor?)property.GetEditor(typeof(UITypeEditor));
        var value = property.GetValue(instance);
        return editor == null ? value : editor.EditValue(this, this, value);
    }

    public IContainer? Container => null;
    public object Instance => instance;
    public PropertyDescriptor PropertyDescriptor => property;
    public bool OnComponentChanging() => true;
    public void OnComponentChanged() { }
    public object? GetService(Type serviceType) => services.GetService(serviceType);

    public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog(owner);

    /// <summary>A drop-down editor is shown in a window of its own here, as there is no grid row to drop from.</summary>
    public void DropDownControl(Control control)
    {
        using var form = dropDown = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.CenterParent, ClientSize = control.Size };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.ShowDialog(owner);
        form.Controls.Remove(control);
        dropDown = null;
    }

    public void CloseDropDown() => dropDown?.Close();
}
