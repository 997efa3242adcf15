// Stand-in for Photoshop's Application: the running host program with its open documents.
using System.Runtime.InteropServices;

namespace Photoshop;

public class Application
{
    public Documents Documents { get; } = new();

    // The document in front: the one added or opened last, until it is closed.
    public Document ActiveDocument => this.Documents.Active ?? throw new COMException("No document is open.");

    // Opens a document file (the stand-in's own format, see DocumentFile); a file already open is brought to
    // the front, as Photoshop does.
    public Document Open(string document)
    {
        var path = System.IO.Path.GetFullPath(document);
        var open = this.Documents.Items.FirstOrDefault(x => string.Equals(x.FullName, path, StringComparison.OrdinalIgnoreCase));
        if (open == null)
        {
            try
            {
                open = DocumentFile.Read(path, this.Documents);
            }
            catch (Exception e) when (e is IOException or InvalidDataException or UnauthorizedAccessException or System.Xml.XmlException)
            {
                throw new COMException(e.Message, e);
            }
            this.Documents.Items.Add(open);
        }
        this.Documents.Active = open;
        return open;
    }
}
