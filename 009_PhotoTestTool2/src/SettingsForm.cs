/*
 * Lets a SettingsHelper edit the settings through this dialog, with the form acting as its
 * ISettingsUI. On Load the helper fills the controls through the explicit ISettingsUI property
 * setters. When Ok is pressed the helper reads them back through the getters, and the dialog
 * closes with OK only if the helper accepts. Radio-button handlers keep the worker-count box and
 * the test-server URL box enabled only while their own option is selected. Timeouts are stored in
 * milliseconds but shown as whole seconds.
 */
using SystemDialogs;
using System;
using System.Windows.Forms;
using PhotoTestTool2.Properties;
using CoreUI.GoogleAnalytics;
using SettingsHelper;

namespace PhotoTestTool2 {
    /// <summary>
    /// General/ processing settings form
    /// </summary>
	public sealed partial class SettingsForm : GATrackedForm, ISettingsUI {
        /// <summary>
        /// Created once in the constructor and used by every handler below, so it must exist before
        /// Load fires.
        /// </summary>
        readonly SettingsHelper.SettingsHelper helper;
		
        /// <summary>
        /// SettingsForm contructor
        /// </summary>
		public SettingsForm() {
			InitializeComponent();
		    // int.MaxValue/1000 is 2147483, the largest whole number that still fits in an int
		    // after the timeout getters multiply it by 1000.
		    rpProcessingUpDown.Maximum = int.MaxValue/1000;
			rpTemplateUploadUpDown.Maximum = int.MaxValue/1000;
		    rpTestPhotoUploadUpDown.Maximum = int.MaxValue/1000;
		    LocalizeComponent();
		    // Built last, after the controls exist and have their localized texts, with this form
		    // passed as the ISettingsUI it reads and writes.
		    helper = new SettingsHelper.SettingsHelper(new UserInteractionProviderWinForms(this), this);
		}

		/// <summary>
		/// Replaces the designer's fixed texts with StringResources entries, so edits to captions
		/// belong in the resources rather than the designer.
		/// </summary>
		private void LocalizeComponent() {
		    Text = StringResources.SettingsFormTitle;
            tabPageGeneral.Text = StringResources.SettingsFormGeneralLabel;
            tabPageProcessing.Text = StringResources.SettingsFormTabProcessing;
			zoomGroupBox.Text = StringResources.SettingsFormGeneralLabel;
			zoomCheckBox.Text = StringResources.SettingsFormZoomEnabled;
            checkBoxFixZoomMode.Text = StringResources.SettingsFormFixZoomMode;
		    processingModeGroupBox.Text = StringResources.SettingsFormDefaultProcessingModeGroup;
			rdoUseServerProcessingByDefault.Text = StringResources.SettingsFormDefaultProcessingModeServer;
		    rdoUseLocalProcessingByDefault.Text = StringResources.SettingsFormDefaultProcessingModeLocal;
		    processingModeInfoLabel.Text = StringResources.SettingsFormDefaultProcessingModeInfo;
		    maxWorkersGroupBox.Text = StringResources.SettingsFormMaxWorkersLabel;
		    radioMaxWorkersCores.Text = StringResources.SettingsFormMaxWorkersRadioCPU;
		    radioMaxWorkersManual.Text = StringResources.SettingsFormMaxWorkersRadioManual;
		    rpGroupBox.Text = StringResources.SettingsFormRPGroupBoxText;
			rpTemplateUploadLabel.Text = StringResources.SettingsFormRPTemplateUploadLabel;
		    rpTestPhotoUploadLabel.Text = StringResources.SettingsFormRPTestPhotoUploadLabel;
			rpProcessingLabel.Text = StringResources.SettingsFormRPProcessingLabel;
            cancelButton.Text = StringResources.ButtonCancel;
            toolTip.SetToolTip(zoomCheckBox, StringResources.SettingsFormZoomTooltip);
            toolTip.SetToolTip(checkBoxFixZoomMode, StringResources.SettingsFormFixZoomModeTooltip);
            dialogsGroupBox.Text = StringResources.GroupBoxDialogs;
		    doNotShowGreetingsForm.Text = StringResources.SettingsFormDoNotShowGreetingsDialog;
            doNotShowDetectionWarning.Text = StringResources.SettingsFormDoNotShowDetectorSettingsWarning;
		    testServerGroupBox.Text = StringResources.SettingsFormProcessingServerHeader;
			rdoDefaultProcessingServer.Text = StringResources.SettingsFormUseDefaultProductionProcessingServer;
		    rdoTestProcessingServer.Text = StringResources.SettingsFormUseSpecifiedTestProcessingServer;
            favoritesPhotos.Text = StringResources.FavoritePhotos;
		    favoritesBtn.Text = StringResources.Browse;
            resetBtn.Text = StringResources.Reset;
        }

		/// <summary>
		/// Reads only the radio states, so it can be called after any change to either radio pair.
		/// </summary>
		private void UpdateButtonStates() {
			numericMaxWorkers.Enabled = radioMaxWorkersManual.Checked;
			txtTestServerUrl.Enabled = rdoTestProcessingServer.Checked;
		}

		/// <summary>
		/// The helper fills the controls before the max-workers handlers are attached, so its
		/// setter calls don't trigger them; the single UpdateButtonStates call then applies the
		/// loaded state.
		/// </summary>
		private void SettingsForm_Load(object sender, EventArgs e) {
		    helper.InitUI();
			radioMaxWorkersCores.CheckedChanged += radioMaxWorkers_CheckedChanged;
			radioMaxWorkersManual.CheckedChanged += radioMaxWorkers_CheckedChanged;
			UpdateButtonStates();
		}

		private void radioMaxWorkers_CheckedChanged(object sender, EventArgs e) {
			UpdateButtonStates();
		}

		private void rdoDefaultProcessingServer_CheckedChanged(object sender, EventArgs e) {
			UpdateButtonStates();
		}
        
        /// <summary>
        /// If OkHandler returns false the dialog stays open with the user's entries intact.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
		    if (helper.OkHandler()) {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

		private void favoritesBtn_Click(object sender, EventArgs e) {
			helper.FavoritesBrowseClick();
		}

		private void resetBtn_Click(object sender, EventArgs e) {
			helper.FavoritesResetClick();
		}

		/// <summary>
		/// The checkbox has the opposite meaning to the setting, so both the getter and the setter
		/// negate it.
		/// </summary>
		bool ISettingsUI.ShowGreetingsForm {
		    get { return !doNotShowGreetingsForm.Checked; }
		    set { doNotShowGreetingsForm.Checked = !value; }
		}

	    bool ISettingsUI.ZoomOptimizationEnabled {
	        get => zoomCheckBox.Checked;
	        set => zoomCheckBox.Checked = value;
	    }

		bool ISettingsUI.FixZoomMode {
			get => checkBoxFixZoomMode.Checked;
			set => checkBoxFixZoomMode.Checked = value;
		}

		/// <summary>
		/// Has no control on this form: it always reads false and ignores any value written to it.
		/// </summary>
		bool ISettingsUI.JsxHostProgressIndicator {
			get => false;
			set { }
		}

		string ISettingsUI.FavoritesPath {
			get => favPhotosTxt.Text;
			set => favPhotosTxt.Text = value;
		}

		bool ISettingsUI.ManualWorkersLimit {
			get => radioMaxWorkersManual.Checked;
			// Both radios are set explicitly, so the pair ends up consistent whichever one was
			// checked before.
			set { radioMaxWorkersCores.Checked = !value; radioMaxWorkersManual.Checked = value; }
		}

		int ISettingsUI.MaxWorkers {
			// The decimal value is truncated to int; NumericUpDown rejects a value outside its
			// 1–512 range with an ArgumentOutOfRangeException.
			get => (int)numericMaxWorkers.Value;
			set => numericMaxWorkers.Value = value;
		}

		/// <summary>
		/// Writes use integer division, so 1500 ms is shown as 1 s and reads back as 1000 ms, and
		/// any value below 1000 becomes 0 s.
		/// </summary>
		int ISettingsUI.TemplateUploadTimeoutMs {
			get => rpTemplateUploadUpDown.TotalSecondsValue * 1000;
			set => rpTemplateUploadUpDown.TotalSecondsValue = value/1000;
		}

		int ISettingsUI.TestPhotoUploadTimeoutMs {
			get => rpTestPhotoUploadUpDown.TotalSecondsValue * 1000;
			set => rpTestPhotoUploadUpDown.TotalSecondsValue = value / 1000;
		}

		int ISettingsUI.ProcessingTimeoutMs {
			get => rpProcessingUpDown.TotalSecondsValue * 1000;
			set => rpProcessingUpDown.TotalSecondsValue = value/1000;
		}

		bool ISettingsUI.UseTestProcessingHost {
			get => rdoTestProcessingServer.Checked;
			set { rdoDefaultProcessingServer.Checked = !value; rdoTestProcessingServer.Checked = value; }
		}

		string ISettingsUI.TestProcessingHost {
			get => txtTestServerUrl.Text;
			set => txtTestServerUrl.Text = value;
		}

		bool ISettingsUI.DoNotShowDetectionEditorWarning {
			get => doNotShowDetectionWarning.Checked;
			set => doNotShowDetectionWarning.Checked = value;
		}

		/// <summary>
		/// Writes both radios so the server and local options never show the same state.
		/// </summary>
		bool ISettingsUI.UseLocalProcessingByDefault {
			get => rdoUseLocalProcessingByDefault.Checked;
			set { rdoUseServerProcessingByDefault.Checked = !value; rdoUseLocalProcessingByDefault.Checked = value; }
		}
	}
}
