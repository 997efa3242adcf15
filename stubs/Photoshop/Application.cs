// Stand-in for Photoshop's Application: the running host program with its open documents.
namespace Photoshop;

public class Application
{
    public Documents Documents { get; } = new();

    // The document in front: the last one opened.
    public Document ActiveDocument => this.Documents.Items.Last();
}
