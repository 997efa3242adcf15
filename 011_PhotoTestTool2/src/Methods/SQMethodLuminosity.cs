namespace PhotoTestTool2.Methods;

/// <summary>Shifts luminosity by Value (-100..100); -100 gives black.</summary>
public class SQMethodLuminosity : SQMethodBase
{
    public override string Name => "luminosity";
    /// <summary>
    /// The setter stores any int as given and does not clamp it to -100..100.
    /// </summary>
    public int Value { get; set; }
    public bool UseHsv { get; set; }
    public bool SetLevel { get; set; }

    protected override IEnumerable<(string, object)> GetParams() =>
        [("value", Value), ("use_hsv", UseHsv), ("set_level", SetLevel)];
}
