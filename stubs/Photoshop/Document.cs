// Stand-in for Photoshop's Document: a layered image held in memory, saved in the stand-in's own format
// (see DocumentFile) or flattened into PNG/BMP.
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Photoshop;

public class Document : LayerContainer
{
    private string? fullName;

    internal Document(Application application, double width, double height, double resolution, string name)
    {
        this.Application = application;
        this.Width = width;
        this.Height = height;
        this.Resolution = resolution;
        this.Name = name;
        this.Selection = new Selection(this);
    }

    internal override Document Owner => this;

    public Application Application { get; }

    public string Name { get; private set; }

    public double Width { get; }

    public double Height { get; }

    public double Resolution { get; }

    public Selection Selection { get; }

    // The layer that editing applies to: the last one added unless set.
    public ArtLayer? ActiveLayer { get; set; }

    // Like the host, a document never saved has no file name.
    public string FullName => this.fullName ?? throw new COMException("The document has not yet been saved.");

    public string Path => System.IO.Path.GetDirectoryName(this.FullName) + System.IO.Path.DirectorySeparatorChar;

    public void Save() => DocumentFile.Save(this, this.FullName);

    // PNGSaveOptions/BMPSaveOptions write the visible layers flattened; otherwise the document itself is written.
    // Unless AsCopy, the document then carries the new name.
    public void SaveAs(string SaveIn, object? Options = null, bool AsCopy = false)
    {
        if (Options is PNGSaveOptions or BMPSaveOptions)
        {
            using var flat = this.Flatten();
            flat.Save(SaveIn, Options is PNGSaveOptions ? ImageFormat.Png : ImageFormat.Bmp);
        }
        else
        {
            DocumentFile.Save(this, SaveIn);
        }

        if (!AsCopy)
        {
            this.fullName = System.IO.Path.GetFullPath(SaveIn);
            this.Name = System.IO.Path.GetFileName(SaveIn);
        }
    }

    public void Close(object? SaveOptions = null) => this.Application.Closed(this);

    internal void SetFullName(string path)
    {
        this.fullName = System.IO.Path.GetFullPath(path);
        this.Name = System.IO.Path.GetFileName(path);
    }

    // The visible layers composed bottom to top with their opacity.
    internal Bitmap Flatten()
    {
        var result = new Bitmap((int)this.Width, (int)this.Height, PixelFormat.Format32bppArgb);
        using var graphics = Graphics.FromImage(result);
        this.DrawInto(graphics, 1f);
        return result;
    }
}
