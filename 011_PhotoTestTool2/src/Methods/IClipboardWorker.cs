namespace PhotoTestTool2.Methods;

/// <summary>The platform's clipboard as the method descriptors use it: methods travel as text.</summary>
public interface IClipboardWorker
{
    bool ContainsText();
    string GetText();
    void SetText(string text);
}
