using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.GoogleAnalytics.Decorators;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods;

/// <summary>
/// The editor of a user image's filter methods: the methods window with its preview, editing the list in
/// place; OK raises <see cref="CollectionChanged"/> for the layer.
/// </summary>
public class MethodCollectionEditorV2 : UITypeEditor
{
    /// <summary>Raised when the methods of user images were changed.</summary>
    public static event MethodCollectionChanged CollectionChanged;

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        var userImage = (TemplateUserImageInfo)context.Instance;
        using var form = new CollectionEditorFormWithPreview((List<SQMethodBase>)value,
            new MethodDescriptorGADecorator(new MethodDescriptorWin(userImage)), provider);
        var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        var result = editorService != null ? editorService.ShowDialog(form) : form.ShowDialog();
        if (result == DialogResult.OK)
            CollectionChanged?.Invoke(this, new MethodCollectionChangedArgs([userImage]));
        return value;
    }
}
