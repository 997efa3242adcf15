namespace PhotoTestTool2.Core;

/// <summary>
/// The program's tool: the open project, its template and the processing. (Only the type here, so the
/// project dialogs compile; b-main owns and writes TestTool.)
/// </summary>
public class TestTool
{
}
