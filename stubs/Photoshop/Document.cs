// Stand-in for Photoshop's Document: an open document, known by its file.
namespace Photoshop;

public class Document
{
    public string FullName { get; } = "";
}
