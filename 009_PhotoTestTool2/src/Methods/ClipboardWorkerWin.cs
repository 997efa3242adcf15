using System.Windows.Forms;

namespace PhotoTestTool2.Methods
{
    /// <summary>
    /// The Windows Forms clipboard for the method descriptors.
    /// </summary>
    public class ClipboardWorkerWin : IClipboardWorker
    {
        public bool ContainsText() => Clipboard.ContainsText();

        public string GetText() => Clipboard.GetText();

        public void SetText(string text) => Clipboard.SetText(text);
    }
}
