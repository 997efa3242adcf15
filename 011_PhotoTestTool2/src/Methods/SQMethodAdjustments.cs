/*
 * A colour adjustment method that writes its six constructor values, in this order, as its
 * template parameters.
 */
namespace PhotoTestTool2.Methods;

/// <summary>Colour adjustments; brightness 100 gives white.</summary>
public class SQMethodAdjustments(float hue, int brightness, int contrast, int saturation, int sharpness, float gamma) : SQMethodBase
{
    public override string Name => "adjustments";

    /// <summary>
    /// Floats are written culture-invariant, so a gamma of 1.5 becomes "gamma=1.5".
    /// </summary>
    protected override IEnumerable<(string, object)> GetParams() =>
        [("hue", hue), ("brightness", brightness), ("contrast", contrast), ("saturation", saturation), ("sharpness", sharpness), ("gamma", gamma)];
}
