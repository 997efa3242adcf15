/*
 * Shows a modal dialog that edits the object-filter settings held in the editor's
 * EditableParamsCopy: the animal type, the object index and the stop-on-detection-error flag. The
 * constructor copies these values into the controls and then locks controls according to the
 * editor's PositionMode. The OK handler writes the values back, turning the 1-based spinner value
 * into a 0-based index, with -1 meaning all objects. Cancel writes nothing: btnCancel carries
 * DialogResult.Cancel and is the form's CancelButton.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using PhotoTestTool2.Methods;
using PhotoTestTool2.PositionEditors;

// ReSharper disable once CheckNamespace
namespace PhotoTestTool2.PositionEditors.StickerEditor
{
    /// <summary>
    /// Фильтры объектов для пошаблонного/попиксельного редактора (индекс, тип)
    /// </summary>
    public class ObjectsFilterForm : Form
    {
        /// <summary>
        /// Pairs a readable name with its enum value so the combo box can bind through
        /// DisplayMember and ValueMember.
        /// </summary>
        private class AnimalTypeListItem
        {
            public string DisplayName { get; set; }
            public SQMethodRasterization.AnimalTypes Value { get; set; }
        }
        
        /// <summary>
        /// The settings in its EditableParamsCopy are read in the constructor and written back only
        /// when OK is clicked.
        /// </summary>
        SpriteEditor editor;

        #region Auto-generated form fields
        
        private System.Windows.Forms.ComboBox cboAnimalType;
        private System.Windows.Forms.Label lblAnimalType;
        private System.Windows.Forms.GroupBox groupBoxIndex;
        private System.Windows.Forms.RadioButton radioIndexSelected;
        private System.Windows.Forms.RadioButton radioIndexAll;
        private System.Windows.Forms.NumericUpDown updownIndex;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkFailOnDetectionErrors;
        #endregion
        
        public ObjectsFilterForm(SpriteEditor editor)
        {
            // InitializeComponent creates every control, so it must run before LocalizeComponent
            // and before any control is touched below.
            InitializeComponent();
            LocalizeComponent();
            this.editor = editor;

            var dataSource = Enum.GetValues<SQMethodRasterization.AnimalTypes>().Select(
                x => new AnimalTypeListItem
                {
                    DisplayName = x.GetFriendlyName(),
                    Value = x
                }).ToList();
            
            // DisplayMember and ValueMember are set before SelectedValue, so the saved AnimalType
            // can be matched against each item's Value.
            cboAnimalType.DataSource = dataSource;
            cboAnimalType.DisplayMember = "DisplayName";
            cboAnimalType.ValueMember = "Value";
            cboAnimalType.SelectedValue = this.editor.EditableParamsCopy.AnimalType;

            // -1 stands for all objects. Other indexes are stored 0-based and shown 1-based, so
            // ObjectIndex 2 appears as 3. In the all case the spinner is set to 1, its Minimum,
            // because -1 + 1 = 0 would be out of range and NumericUpDown would throw.
            if (this.editor.EditableParamsCopy.ObjectIndex == -1)
            {
                this.radioIndexAll.Checked = true;
                this.updownIndex.Value = 1;
            }
            else
            {
                this.radioIndexSelected.Checked = true;
                this.updownIndex.Value = this.editor.EditableParamsCopy.ObjectIndex + 1;
            }

            chkFailOnDetectionErrors.Checked = this.editor.EditableParamsCopy.FailOnDetectionErrors;
            
            // Runs after all values are loaded, so a locked control still shows the saved setting.
            // In Face and Tattoo no object filter applies, Skeleton locks only the
            // animal type, and any unlisted mode throws rather than leaving every control
            // editable.
            switch (this.editor.PositionMode)
            {
                case SQMethodRasterization.PositionModeEnum.Face:
                case SQMethodRasterization.PositionModeEnum.Tattoo:
                {
                    cboAnimalType.Enabled = false;
                    groupBoxIndex.Enabled = false;
                    chkFailOnDetectionErrors.Enabled = false;
                    break;
                }

                case SQMethodRasterization.PositionModeEnum.Skeleton:
                {
                    cboAnimalType.Enabled = false;
                    break;
                }
                
                case SQMethodRasterization.PositionModeEnum.AnimalFace:
                    break;
                
                default:
                    throw new InvalidOperationException();
            }
            
        }

        private void LocalizeComponent()
        {
            this.Text = Properties.StringResources.ObjectsFilterForm_LocalizeComponent_ObjectsFilter;
            this.groupBoxIndex.Text = Properties.StringResources.ObjectsFilterForm_LocalizeComponent_ProcessObjectsWithNumbers;
            this.radioIndexAll.Text = Properties.StringResources.ObjectsFilterForm_LocalizeComponent_All;
            this.radioIndexSelected.Text = Properties.StringResources.ObjectsFilterForm_LocalizeComponent_OnlyWithSpecifiedNumber;
            this.chkFailOnDetectionErrors.Text = Properties.StringResources.ObjectsFilterForm_LocalizeComponent_StopProcessingIfSpecifiedObjectNotFound;
            this.lblAnimalType.Text = Properties.StringResources.ObjectsFilterFormAnimalType;
            this.btnOk.Text = Properties.StringResources.FormButtonOK;
            this.btnCancel.Text = Properties.StringResources.FormButtonCancel;
        }

        /// <summary>
        /// Both radio buttons raise this event. The spinner is disabled only when the sender is
        /// radioIndexAll and it is now checked. Any other call enables it, so switching to a
        /// specific number enables it whichever of the two events arrives first.
        /// </summary>
        private void radioIndexAll_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton radio && radio == this.radioIndexAll && radio.Checked)
            {
                this.updownIndex.Enabled = false;
            }
            else
            {
                this.updownIndex.Enabled = true;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Reverses the constructor's mapping: a spinner value of 3 is stored as 2, and All is
            // stored as -1.
            this.editor.EditableParamsCopy.ObjectIndex = this.radioIndexAll.Checked ? -1 : (int)this.updownIndex.Value - 1;
            // SelectedValue holds the boxed enum from the item's Value property, so this cast
            // unboxes it.
            this.editor.EditableParamsCopy.AnimalType = (SQMethodRasterization.AnimalTypes)this.cboAnimalType.SelectedValue;
            this.editor.EditableParamsCopy.FailOnDetectionErrors = this.chkFailOnDetectionErrors.Checked;
            // Setting DialogResult on a modal form already ends ShowDialog with OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer defaults match the all-objects state: radioIndexAll starts checked and
        /// updownIndex starts disabled with a minimum of 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboAnimalType = new System.Windows.Forms.ComboBox();
            this.lblAnimalType = new System.Windows.Forms.Label();
            this.groupBoxIndex = new System.Windows.Forms.GroupBox();
            this.updownIndex = new System.Windows.Forms.NumericUpDown();
            this.radioIndexSelected = new System.Windows.Forms.RadioButton();
            this.radioIndexAll = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkFailOnDetectionErrors = new System.Windows.Forms.CheckBox();
            this.groupBoxIndex.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // cboAnimalType
            // 
            this.cboAnimalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAnimalType.FormattingEnabled = true;
            this.cboAnimalType.Location = new System.Drawing.Point(104, 111);
            this.cboAnimalType.Name = "cboAnimalType";
            this.cboAnimalType.Size = new System.Drawing.Size(187, 21);
            this.cboAnimalType.TabIndex = 2;
            // 
            // lblAnimalType
            // 
            this.lblAnimalType.AutoSize = true;
            this.lblAnimalType.Location = new System.Drawing.Point(15, 119);
            this.lblAnimalType.Name = "lblAnimalType";
            this.lblAnimalType.Size = new System.Drawing.Size(83, 13);
            this.lblAnimalType.TabIndex = 4;
            this.lblAnimalType.Text = "Тип животного";
            // 
            // groupBoxIndex
            // 
            this.groupBoxIndex.Controls.Add(this.updownIndex);
            this.groupBoxIndex.Controls.Add(this.radioIndexSelected);
            this.groupBoxIndex.Controls.Add(this.radioIndexAll);
            this.groupBoxIndex.Location = new System.Drawing.Point(12, 12);
            this.groupBoxIndex.Name = "groupBoxIndex";
            this.groupBoxIndex.Size = new System.Drawing.Size(279, 93);
            this.groupBoxIndex.TabIndex = 5;
            this.groupBoxIndex.TabStop = false;
            this.groupBoxIndex.Text = "Индекс объекта";
            // 
            // updownIndex
            // 
            this.updownIndex.Enabled = false;
            this.updownIndex.Location = new System.Drawing.Point(6, 65);
            this.updownIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownIndex.Name = "updownIndex";
            this.updownIndex.Size = new System.Drawing.Size(69, 20);
            this.updownIndex.TabIndex = 7;
            this.updownIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // radioIndexSelected
            // 
            this.radioIndexSelected.AutoSize = true;
            this.radioIndexSelected.Location = new System.Drawing.Point(6, 42);
            this.radioIndexSelected.Name = "radioIndexSelected";
            this.radioIndexSelected.Size = new System.Drawing.Size(100, 17);
            this.radioIndexSelected.TabIndex = 6;
            this.radioIndexSelected.Text = "Задать индекс";
            this.radioIndexSelected.UseVisualStyleBackColor = true;
            this.radioIndexSelected.CheckedChanged += new System.EventHandler(this.radioIndexAll_CheckedChanged);
            // 
            // radioIndexAll
            // 
            this.radioIndexAll.AutoSize = true;
            this.radioIndexAll.Checked = true;
            this.radioIndexAll.Location = new System.Drawing.Point(6, 19);
            this.radioIndexAll.Name = "radioIndexAll";
            this.radioIndexAll.Size = new System.Drawing.Size(103, 17);
            this.radioIndexAll.TabIndex = 5;
            this.radioIndexAll.TabStop = true;
            this.radioIndexAll.Text = "Все найденные";
            this.radioIndexAll.UseVisualStyleBackColor = true;
            this.radioIndexAll.CheckedChanged += new System.EventHandler(this.radioIndexAll_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(135, 165);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(216, 165);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // chkFailOnDetectionErrors
            // 
            this.chkFailOnDetectionErrors.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTabList;
            this.chkFailOnDetectionErrors.AutoSize = true;
            this.chkFailOnDetectionErrors.Location = new System.Drawing.Point(18, 145);
            this.chkFailOnDetectionErrors.Name = "chkFailOnDetectionErrors";
            this.chkFailOnDetectionErrors.Size = new System.Drawing.Size(282, 17);
            this.chkFailOnDetectionErrors.TabIndex = 8;
            this.chkFailOnDetectionErrors.Text = "Останавливать обработку, если объект не найден";
            this.chkFailOnDetectionErrors.UseVisualStyleBackColor = true;
            // 
            // ObjectsFilterForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(303, 191);
            this.Controls.Add(this.chkFailOnDetectionErrors);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBoxIndex);
            this.Controls.Add(this.lblAnimalType);
            this.Controls.Add(this.cboAnimalType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(319, 230);
            this.Name = "ObjectsFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ObjectsFilterForm";
            this.groupBoxIndex.ResumeLayout(false);
            this.groupBoxIndex.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownIndex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;

        #endregion
    }
}
