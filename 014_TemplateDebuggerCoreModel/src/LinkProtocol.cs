using Ardalis.SmartEnum;


namespace TemplateDebugger.Core.Model;

public sealed class LinkProtocol : SmartEnum<LinkProtocol>
{
    public static readonly LinkProtocol DynamicMask = new LinkProtocol("dynmask", 0);
    public static readonly LinkProtocol DetectorMask = new LinkProtocol("detmask", 1);
    public static readonly LinkProtocol AnimationLayerProxy = new LinkProtocol("animproxy", 2);

    private LinkProtocol(string name, int value) : base(name, value)
    {
    }

    /// <summary>
    /// The address becomes the URI host; StepsNavigator.FindStep reads it back from uri.Host.
    /// </summary>
    public Uri CreateLink(string address)
    {
        return new Uri($"{Name}://{address}");
    }
}
