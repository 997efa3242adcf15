using System.ComponentModel;
using System.Drawing.Design;

namespace PhotoTestTool2.Methods;

/// <summary>Changes the face's emotions; its parameters are edited by the emotions editor.</summary>
public class SQMethodEmotions : SQMethodBase
{
    public override string Name => "emotions";

    [Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.CustomUI.EmotionValuesUiEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
    public EditableParamsStruct EditableParams { get; set; }

    /// <summary>The model, then each of its emotions with its strength (none before any were set).</summary>
    protected override IEnumerable<(string Key, object Value)> GetParams() =>
        GetEmotionNames(EditableParams.Model).Select((name, i) => (name, (object)EditableParams.Values?[i]))
            .Prepend(("model", EditableParams.Model.ToString().ToLowerInvariant()));

    /// <summary>The emotion model the values are made for.</summary>
    public enum Models
    {
        /// <summary>The six basic emotions.</summary>
        Basic,
    }

    /// <summary>The emotions of a model, in the order of <see cref="EditableParamsStruct.Values"/>.</summary>
    public static string[] GetEmotionNames(Models model) => model switch
    {
        Models.Basic => ["anger", "disgust", "fear", "happiness", "sadness", "surprise"],
        _ => throw new ArgumentOutOfRangeException(nameof(model)),
    };

    public struct EditableParamsStruct
    {
        public Models Model { get; set; }

        /// <summary>The strength of each emotion of the model; null before any were set.</summary>
        public float[] Values { get; set; }
    }
}
