namespace PhotoTestTool2.CustomUI;

/// <summary>Runs the editor of one property outside a PropertyGrid and gives the edited value.</summary>
public interface IPropertyEditorRunner
{
    object? Run();
}
