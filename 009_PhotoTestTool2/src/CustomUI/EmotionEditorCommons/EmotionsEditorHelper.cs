using System;
using SystemDialogs;
using static PhotoTestTool2.Methods.SQMethodEmotions;

namespace PhotoTestTool2.CustomUI.EmotionEditorCommons
{
    /// <summary>
    /// The emotions editor's values: set from the method's parameters, loaded from and saved to the
    /// emotion modelling tool's text files.
    /// </summary>
    public class EmotionsEditorHelper
    {
        private readonly IMessageBoxProvider messageBoxProvider;

        public EmotionsEditorHelper(IMessageBoxProvider messageBoxProvider)
        {
            this.messageBoxProvider = messageBoxProvider;
        }

        // The emotions editor is a filter editor (a later issue).
        public void Init(Models model) => throw new NotImplementedException();

        public string EmotionValuesToString() => throw new NotImplementedException();

        public bool LoadValues(string path) => throw new NotImplementedException();

        public EditableParamsStruct GetNewEditableParams(EditableParamsStruct oldValue) => throw new NotImplementedException();

        public void SetEmotionValues(EditableParamsStruct value) => throw new NotImplementedException();
    }
}
