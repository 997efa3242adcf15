/*
 * Dialog for editing the emotion values of an EditableParamsStruct, opened through the static
 * Create factory with the edited value, the type descriptor context and a service provider. The
 * constructor hands the struct's Model to an EmotionsEditorHelper, which holds the editing state,
 * and Shown then seeds the helper from the current Value. Loading, drag-drop and saving move that
 * state to and from text files through the helper. On Ok the old value is recorded with the
 * cancellation service before Value is replaced with the helper's result.
 */
using SystemDialogs;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;
using static PhotoTestTool2.Methods.SQMethodEmotions;
using PhotoTestTool2.CustomUI.EmotionEditorCommons;

namespace PhotoTestTool2.CustomUI
{
    public partial class EmotionValuesUiEditorForm : FormWithValue, IFormWithValue<EmotionValuesUiEditorForm>
    {
        public static EmotionValuesUiEditorForm Create(object value, ITypeDescriptorContext context, IServiceProvider provider)
        {
            return new EmotionValuesUiEditorForm(value, context, provider);
        }

        private readonly ICancellationService cancellationService;
        private readonly EmotionsEditorHelper helper;

        /// <summary>
        /// Localize sets control texts, so InitializeComponent must run first. The provider has to
        /// supply an ICancellationService or construction fails with an exception, and the value is
        /// cast to EditableParamsStruct, so other value types are not accepted.
        /// </summary>
        private EmotionValuesUiEditorForm(object value, ITypeDescriptorContext context, IServiceProvider provider) : base(value, context, provider)
        {
            InitializeComponent();
            Localize();

            helper = new EmotionsEditorHelper(new MessageBoxProviderImpl(this));

            cancellationService = provider.GetService(typeof(ICancellationService)) as ICancellationService;
            if (cancellationService == null)
                throw new Exception("ICancellationService is not found");
            Init(((EditableParamsStruct)value).Model);
        }

        private void Init(Models newModel)
        {
            helper.Init(newModel);
        }

        private void Localize()
        {
            Text = StringResources.EmotionValuesUiEditorForm_Localize_EmotionSettingsEditor;
            btnCancel.Text = StringResources.FormButtonCancel;
            btnOk.Text = StringResources.FormButtonOK;

            btnLoad.Text = StringResources.EmotionValuesUiEditorForm_Localize_Load;
            btnSave.Text = StringResources.EmotionValuesUiEditorForm_Localize_Save;

            toolTip.SetToolTip(btnLoad, StringResources.EmotionValuesUiEditorForm_Localize_LoadEmotionSettingsFromCreatedWithSpecialEmotionModelingTool);
            toolTip.SetToolTip(btnSave, StringResources.EmotionValuesUiEditorForm_Localize_SaveCurrentSettingsWhichCouldBeLoadedAndModifiedWithSpecialEmotionModelingTool);
        }

        private void btnLoadXml_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                LoadValues(openFileDialog1.FileName);
            }
        }

        private void btnSaveXml_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                var path = saveFileDialog1.FileName;
                // The helper turns the current values into one string, which is written whole to
                // the chosen path and replaces any existing file.
                var values = helper.EmotionValuesToString();
                File.WriteAllText(path, values);
            }
        }


        /// <summary>
        /// The effect becomes Copy only for an existing file with a .txt extension in any letter
        /// case, such as Settings.TXT; for any other file the effect is left unchanged.
        /// </summary>
        private void EmotionValuesUiEditorForm_DragEnter(object sender, DragEventArgs e)
        {
            string filename = LangUtilsWin.GetDroppedFile(e);

            string ext = Path.GetExtension(filename);

            if (filename != null && string.Compare(ext, ".txt", StringComparison.InvariantCultureIgnoreCase) == 0 && File.Exists(filename))
                e.Effect = DragDropEffects.Copy;
        }

        private void EmotionValuesUiEditorForm_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                string filename = LangUtilsWin.GetDroppedFile(e);
                if (filename != null)
                {
                    LoadValues(filename);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The confirmation box appears only when the helper reports a successful load; a false
        /// result shows nothing here.
        /// </summary>
        private void LoadValues(string path)
        {
            if (helper.LoadValues(path))
            {
                MessageBox.Show(this, StringResources.EmotionValuesUiEditorForm_ParametersLoaded);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The old value is stored under the EditableParams property of the method object in
            // Context.Instance before Value is overwritten, so the cancellation service keeps the
            // value from before this edit.
            EditableParamsStruct oldValue = (EditableParamsStruct)Value;
            var method = Context.Instance as SQMethodEmotions;
            cancellationService.StoreOriginalValue(method, "EditableParams", oldValue );
            Value = helper.GetNewEditableParams(oldValue);
            Close(DialogResult.OK);
        }

        private void EmotionValuesUiEditorForm_Shown(object sender, EventArgs e)
        {
            // Value may be null, and then the helper keeps only what Init gave it from the model.
            if (Value != null)
            {
                EditableParamsStruct oldValue = (EditableParamsStruct)Value;
                helper.SetEmotionValues(oldValue);
            }
        }
    }
}
