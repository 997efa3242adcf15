/*
 * Keeps one float per emotion of the chosen model, in the order GetEmotionNames gives. Init must
 * run first, because it sets the model and the zeroed values that the other methods read. Values
 * come in through SetEmotionValues or LoadValues and leave through EmotionValuesToString or
 * GetNewEditableParams. The array passes in and out only as copies, so no caller shares it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PhotoTestTool2.Properties;
using SystemDialogs;
using static PhotoTestTool2.Methods.SQMethodEmotions;

namespace PhotoTestTool2.CustomUI.EmotionEditorCommons
{
    /// <summary>
    /// The emotions editor's values: set from the method's parameters, loaded from and saved to the
    /// emotion modelling tool's text files, one "emotion=value" line for each emotion of the model.
    /// </summary>
    public class EmotionsEditorHelper
    {
        private readonly IMessageBoxProvider messageBoxProvider;
        private Models model;
        /// <summary>
        /// The array has the same length and order as the model's emotion names, and is null before
        /// Init.
        /// </summary>
        private float[] values;

        public EmotionsEditorHelper(IMessageBoxProvider messageBoxProvider)
        {
            this.messageBoxProvider = messageBoxProvider;
        }

        public void Init(Models model)
        {
            this.model = model;
            this.values = new float[GetEmotionNames(model).Length];
        }

        /// <summary>
        /// With names A and B and values 0.5 and 1, the text is "A=0.5", a newline, then "B=1". The
        /// invariant culture keeps the dot that LoadValues parses back.
        /// </summary>
        public string EmotionValuesToString() => string.Join(Environment.NewLine,
            GetEmotionNames(this.model).Zip(this.values, (name, value) => name + "=" + value.ToString(CultureInfo.InvariantCulture)));

        /// <summary>Takes the file's values when it names every emotion of the model once; else tells why and keeps the old ones.</summary>
        public bool LoadValues(string path)
        {
            try
            {
                var names = GetEmotionNames(this.model);
                var read = new Dictionary<string, float>();
                // Blank lines are skipped, and any other line must be exactly name=value. " A =
                // 0.5" passes, because the name is trimmed and NumberStyles.Float allows the
                // spaces. "A=1=2" or an unknown name throws.
                foreach (var line in File.ReadAllLines(path).Where(x => x.Trim().Length != 0))
                {
                    var parts = line.Split('=');
                    if (parts.Length != 2 || !names.Contains(parts[0].Trim()) ||
                        !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                    {
                        throw new FormatException(line);
                    }

                    // A name given twice makes Add throw ArgumentException, which the catch
                    // reports like a format error.
                    read.Add(parts[0].Trim(), value);
                }

                var missing = names.Where(x => !read.ContainsKey(x)).ToArray();
                if (missing.Length != 0)
                {
                    throw new FormatException(string.Join(", ", missing));
                }

                // This is reached only when every name was read, so the values follow the model's
                // order whatever the order of the lines.
                this.values = names.Select(x => read[x]).ToArray();
                return true;
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or FormatException or ArgumentException)
            {
                this.messageBoxProvider.Show(string.Format(StringResources.EmotionValuesUiEditorForm_BadFileFmt, path, ex.Message),
                    StringResources.EmotionValuesUiEditorForm_Localize_EmotionSettingsEditor, UserResponseOption.OK, MessageType.Error);
                return false;
            }
        }

        public EditableParamsStruct GetNewEditableParams(EditableParamsStruct oldValue)
        {
            oldValue.Model = this.model;
            oldValue.Values = this.values.ToArray();
            return oldValue;
        }

        public void SetEmotionValues(EditableParamsStruct value)
        {
            // A null array, or one of another length, is ignored and the current values stay.
            if (value.Values != null && value.Values.Length == this.values.Length)
            {
                this.values = value.Values.ToArray();
            }
        }
    }
}
