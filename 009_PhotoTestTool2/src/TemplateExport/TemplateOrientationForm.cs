/*
 * Runs a dialog for copying one of a template's existing orientations to an orientation it lacks,
 * with a further orientation to set when the source is Panorama. The constructor fills the source
 * list with the template's orientations and the target list with the missing non-Panorama ones,
 * each headed by an empty item. Every selection, checkbox or text change ends in
 * UpdateButtonStates, which enables the change list, the file name box and the Ok button. Ok
 * builds CopySettings through the helper and keeps them in Result only if the helper accepts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport.OrientationManager;
using SystemDialogs;


namespace PhotoTestTool2.TemplateExport
{
    public partial class TemplateOrientationForm : GATrackedForm, IMessageBoxProvider
    {
        private readonly TemplateInfo template;
        /// <summary>
        /// Receives the template, the project name and this form as its message box provider; it
        /// builds, validates and names the copy settings.
        /// </summary>
        private readonly TemplateOrientationFormHelper helper;
        /// <summary>
        /// Created around this form; the form's Dispose disposes it.
        /// </summary>
        private readonly SystemDialogs.MessageBoxProviderImpl messageBoxProvider;

        /// <summary>
        /// Null until Ok produces settings that pass validation; Cancel and a failed validation
        /// both leave it null.
        /// </summary>
        public CopySettings Result { get; protected set; }

        public TemplateOrientationForm(TemplateInfo templateInfo, string projectName)
        {
            this.template = templateInfo;
            messageBoxProvider = new MessageBoxProviderImpl(this);
            this.helper = new TemplateOrientationFormHelper(templateInfo, projectName, this);

            Result = null;

            // LocalizeComponent runs after InitializeComponent so the resource strings replace the
            // designer texts.
            InitializeComponent();
            LocalizeComponent();

            // The change list gets its single empty item before the target list is bound, because
            // the target handler reads changeComboBox.SelectedValue and dereferences it.
            changeComboBox.DataSource = EMPTY_SOURCE;

            
            // Targets are the orientations the template lacks, never Panorama; index 0 is the
            // empty item meaning nothing chosen.
            var targetItems = TemplateOrientationFormHelper.ALL_ORIENTATIONS
                .Where(o => (!this.template.HasOrientation(o) && o != TemplateOrientation.Panorama))
                .Select(o => new TemplateOrientationFormHelper.ComboItem(o))
                .ToList();
            targetItems.Insert(0, TemplateOrientationFormHelper.ComboItem.EMPTY);
            targetComboBox.DataSource = targetItems;

            
            // Sources are only the orientations the template already has, Panorama included.
            var sourceItems = TemplateOrientationFormHelper.ALL_ORIENTATIONS
                .Where(o => (this.template.HasOrientation(o)))
                .Select(o => new TemplateOrientationFormHelper.ComboItem(o))
                .ToList();
            sourceItems.Insert(0, TemplateOrientationFormHelper.ComboItem.EMPTY);
            sourceComboBox.DataSource = sourceItems;
        }
        protected void LocalizeComponent()
        {
            buttonCncl.Text = StringResources.ButtonCancel;
            changeLabel.Text = StringResources.OrientationFormLabelChange;
            copyRadioButton.Text = StringResources.OrientationFormRadioAsCopy;
            label1.Text = StringResources.OrientationFormLabelCopy;
            newDocCheckBox.Text = StringResources.OrientationFormCheckNewDoc;
            newDocNameTextBox.Text = "<" + StringResources.OrientationFormLabelEnterName + ">";
            pasteLabel.Text = StringResources.OrientationFormLabelPasteAs;
            // The warning text carries a link area whose click opens help through
            // lblWarningDesc_LinkClicked.
            lblWarningDesc.AddTextWithLinkArea(
                StringResources.TemplateOrientationForm_HiddenLayerWarning,
                StringResources.TemplateOrientationForm_HiddenLayerWarningLinkText);
            lblWarning.Text = $"{StringResources.MBTitleWarning}!";
            Text = StringResources.OrientationFormTitle;
        }

        /// <summary>
        /// Central state refresh; it first fills a default file name, so the checks below see that
        /// name.
        /// </summary>
        private void UpdateButtonStates()
        {
            SetDefaultNewDocFilenameIfRequired();
            var source = sourceComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            var target = targetComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            var change = changeComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;

            bool srcSelected = source != null && !source.IsEmpty;
            bool tgtSelected = target != null && !target.IsEmpty;
            bool changeSelected = change != null && !change.IsEmpty;

            bool newDocRequested = newDocCheckBox.Checked;
            bool srcIsVirtual = srcSelected && source.Orientation.Value == TemplateOrientation.Panorama;

            string newDocFileName = GetNewDocFileName();

            // The change list matters only for a Panorama source, so it is disabled for any other
            // source.
            changeComboBox.Enabled = srcIsVirtual;
            newDocNameTextBox.Enabled = newDocRequested;

            // Example: source Panorama, a target chosen, change still empty, so Ok stays disabled;
            // choosing a change, or a non-Panorama source, enables it, provided a new document has
            // a non-empty name.
            buttonOk.Enabled =
                (srcSelected && tgtSelected &&
                 (!srcIsVirtual || changeSelected) &&
                 (!newDocRequested || newDocFileName.Length > 0));
        }

        /// <summary>
        /// Does nothing unless a new document is requested.
        /// </summary>
        private void SetDefaultNewDocFilenameIfRequired()
        {
            if (!newDocCheckBox.Checked)
                return;

            string newDocFileName = GetNewDocFileName();
            var sourceItem = sourceComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            var targetItem = targetComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;

            // A null answer from the helper leaves the typed name as it is.
            var defaultName = helper.GetDefaultNewDocFilename(newDocFileName, sourceItem, targetItem);
            if (defaultName != null)
                newDocNameTextBox.Text = defaultName;
        }

        /// <summary>
        /// Reads all five inputs raw; the helper turns them into CopySettings and the Ok handler
        /// validates the result.
        /// </summary>
        private CopySettings PickCopySettingsFromControls()
        {
            var sourceItem = sourceComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            var targetItem = targetComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            var changeItem = changeComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            bool newDocRequest = newDocCheckBox.Checked;
            var newDocFileName = GetNewDocFileName();

            return helper.CreateResult(
                sourceItem,
                targetItem,
                changeItem,
                newDocRequest,
                newDocFileName);
        }

        private void TemplateOrientationForm_Load(object sender, EventArgs e)
        {
            // A count of 2 means the empty item plus exactly one real orientation, so that one is
            // preselected.
            if (sourceComboBox.Items.Count == 2)
                sourceComboBox.SelectedIndex = 1;
            if (targetComboBox.Items.Count == 2)
                targetComboBox.SelectedIndex = 1;

            // The helper decides both whether a new document is requested by default and whether
            // the user may change that.
            var (newDocCheckBoxChecked, newDocCheckBoxEnabled) = helper.GetNewDocumentUiState();
            newDocCheckBox.Checked = newDocCheckBoxChecked;
            newDocCheckBox.Enabled = newDocCheckBoxEnabled;

            UpdateButtonStates();
        }

        private void buttonCncl_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Result = null;
            Close();
        }

        /// <summary>
        /// On a failed validation neither DialogResult nor Close is set, so the dialog stays open
        /// for correction.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            Result = PickCopySettingsFromControls();
            if (!helper.ValidateResult(Result))
            {
                Result = null;
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void changeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// A non-empty, non-Panorama source leaves the change list as it is, though it is disabled
        /// in that case.
        /// </summary>
        private void sourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var sourceItem = sourceComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            if (!sourceItem.IsEmpty)
            {
                // The change list is rebuilt without Panorama and without the current target, and
                // its selection is reset to empty.
                if (sourceItem.Orientation.Value == TemplateOrientation.Panorama)
                {
                    var targetItem = targetComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
                    var targetOrientation = targetItem.Orientation;
                    var changeItems = TemplateOrientationFormHelper.ALL_ORIENTATIONS
                        .Where(o => (o != TemplateOrientation.Panorama && o != targetOrientation))
                        .Select(o => new TemplateOrientationFormHelper.ComboItem(o))
                        .ToList();
                    changeItems.Insert(0, TemplateOrientationFormHelper.ComboItem.EMPTY);
                    changeComboBox.DataSource = changeItems;
                    changeComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                // An empty source clears the change list back to its single empty item.
                changeComboBox.DataSource = EMPTY_SOURCE;
                changeComboBox.SelectedIndex = 0;
            }
            UpdateButtonStates();
        }

        /// <summary>
        /// Rebuilds the change list so it never offers the chosen target orientation, keeping the
        /// earlier choice where it survives.
        /// </summary>
        private void targetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var targetItem = targetComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            var change = changeComboBox.SelectedValue as TemplateOrientationFormHelper.ComboItem;
            var previousChange = change.Orientation;
            var changeItems = TemplateOrientationFormHelper.ALL_ORIENTATIONS
                .Where(o => (o != TemplateOrientation.Panorama && o != targetItem.Orientation))
                .Select(o => new TemplateOrientationFormHelper.ComboItem(o))
                .ToList();
            changeItems.Insert(0, TemplateOrientationFormHelper.ComboItem.EMPTY);

            changeComboBox.DataSource = changeItems;
            // Example: change was X and the new target is X; X drops out of the list, no match is
            // found and the selection falls back to the empty item at 0.
            var previousChangeIndex = 0;
            if (previousChange != null)
            {
                // The search starts at 1 to skip the empty item.
                for (int i = 1; i < changeItems.Count; ++i)
                    if (changeItems[i].Orientation == previousChange.Value)
                    {
                        previousChangeIndex = i;
                        break;
                    }
            }
            changeComboBox.SelectedIndex = previousChangeIndex;
            UpdateButtonStates();
        }

        private void newDocCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void newDocNameTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// Returns an empty string for blank or placeholder-looking text, otherwise the trimmed
        /// name as the helper converts it.
        /// </summary>
        string GetNewDocFileName()
        {
            var name = newDocNameTextBox.Text;
            if (name == null)
                return string.Empty;
            name = name.Trim();
            if (name.Length == 0)
                return string.Empty;
            // Either bracket alone counts as placeholder, so such a name never enables Ok.
            if (name.StartsWith("<") || name.EndsWith(">")) // имя заполнителя
                return string.Empty;
            return helper.GetNewDocFileName(name);
        }

        /// <summary>
        /// Clears the box on focus only when the text is bracketed at both ends, so the user types
        /// over the placeholder.
        /// </summary>
        private void newDocNameTextBox_GotFocus(object sender, EventArgs e)
        {
            var name = newDocNameTextBox.Text;
            if (!String.IsNullOrEmpty(name))
            {
                name = name.Trim();
                if (name.StartsWith("<") && name.EndsWith(">"))
                    newDocNameTextBox.Text = String.Empty;
            }
        }

        /// <summary>
        /// Restores the placeholder whenever the box would otherwise yield no usable name.
        /// </summary>
        private void newDocNameTextBox_LostFocus(object sender, EventArgs e)
        {
            if (GetNewDocFileName().Length == 0)
                newDocNameTextBox.Text = "<" + StringResources.OrientationFormLabelEnterName + ">";
        }

        private void lblWarningDesc_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            JoinDocumentsFormHelper.OpenHelpLink();
        }

        /// <summary>
        /// Shared by all instances; it holds only the empty item and is bound whenever no change
        /// orientation applies.
        /// </summary>
        private static List<TemplateOrientationFormHelper.ComboItem> EMPTY_SOURCE =
          new List<TemplateOrientationFormHelper.ComboItem> { TemplateOrientationFormHelper.ComboItem.EMPTY };

        /// <summary>
        /// Message boxes requested through this form go to the provider created around it in the
        /// constructor.
        /// </summary>
        UserResponse IMessageBoxProvider.Show(string text,
        string caption,
        UserResponseOption buttons,
        MessageType icon,
        MessageDefaultButton defaultButton,
        string helpFilePath)
        {
            return messageBoxProvider.Show(text, caption, buttons, icon, defaultButton, helpFilePath);
        }
    }
}
