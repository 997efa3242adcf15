/*
 * Holds a link's display text, target URI and start offset; Length follows the current Text.
 */
namespace TemplateDebugger.Core.Model;

public class LinkInfo
{
    public LinkInfo(string text, Uri uri)
    {
        Text = text;
        Uri = uri;
    }

    public Uri Uri { get; set; }
    public string Text { get; set; }

    public int Start { get; set; }
    public int Length => Text.Length;
}
