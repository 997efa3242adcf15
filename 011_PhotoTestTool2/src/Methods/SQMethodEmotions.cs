namespace PhotoTestTool2.Methods;

/// <summary>Changes the face's emotions; its parameters are edited by the emotions editor.</summary>
public class SQMethodEmotions : SQMethodBase
{
    // The method's name and parameters belong to the filter methods' own job (a later issue).
    public override string Name => throw new NotImplementedException();

    public EditableParamsStruct EditableParams { get; set; }

    protected override IEnumerable<(string Key, object Value)> GetParams() => throw new NotImplementedException();

    /// <summary>The emotion model the values are made for.</summary>
    public enum Models
    {
    }

    public struct EditableParamsStruct
    {
        public Models Model { get; set; }
    }
}
