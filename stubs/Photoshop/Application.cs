// Stand-in for Photoshop's Application: the running host program with its open documents.
using System.Runtime.InteropServices;

namespace Photoshop;

public class Application
{
    private Document? activeDocument;

    public Application()
    {
        this.Documents = new Documents(this);
    }

    public Documents Documents { get; }

    // Like the host, asking for the active document when none is open is an error.
    public Document ActiveDocument
    {
        get => this.activeDocument ?? throw new COMException("No document is open.");
        set => this.activeDocument = value;
    }

    // Opens a document saved by the stand-in (.psd) or a plain image as a one-layer document.
    public Document Open(string Document)
    {
        var document = DocumentFile.Load(this, Document);
        this.Documents.Items.Add(document);
        this.activeDocument = document;
        return document;
    }

    internal void Closed(Document document)
    {
        this.Documents.Items.Remove(document);
        if (this.activeDocument == document)
        {
            this.activeDocument = this.Documents.Items.LastOrDefault();
        }
    }
}
