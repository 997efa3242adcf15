// Stand-in for Photoshop's Application: the running host program with its open documents, and the action manager
// (see Actions.cs) for what its object model does not reach.
using System.Runtime.InteropServices;

namespace Photoshop;

public class Application
{
    private readonly Dictionary<string, int> stringIds = [];

    public Documents Documents { get; } = new();

    // The document in front: the one added or opened last (or set), until it is closed.
    public Document ActiveDocument
    {
        get => this.Documents.Active ?? throw new COMException("No document is open.");
        set => this.Documents.Active = this.Documents.Items.Contains(value) ? value : throw new COMException("The document is not open.");
    }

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

    // The id of a string id; the same string always gives the same id.
    public int StringIDToTypeID(string StringID)
    {
        if (!this.stringIds.TryGetValue(StringID, out var id))
        {
            id = this.stringIds[StringID] = 0x10000 + this.stringIds.Count;
        }

        return id;
    }

    public ActionDescriptor ExecuteAction(int EventID, ActionDescriptor? Descriptor = null, PsDialogModes DisplayDialogs = PsDialogModes.psDisplayNoDialogs)
    {
        ActionManager.Execute(this, EventID, Descriptor ?? new ActionDescriptor());
        return new ActionDescriptor();
    }

    public ActionDescriptor ExecuteActionGet(ActionReference Reference) => ActionManager.Get(this, Reference);
}
