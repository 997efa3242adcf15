/*
 * Builds the editor's layout: a preview control beside a list of light sources with add and remove
 * buttons, the per-light editors, and the effect-wide ambient, reflection and texture editors,
 * with OK and Cancel at the bottom. Sizes, docking and text come from the form's resources. Editor
 * values are bound with update mode OnPropertyChanged through two binding sources: one for the
 * whole effect and one for the selected light. Visible and Enabled of the optional editors, and
 * their spacer panels, follow the light's *Available properties. Layout is suspended while
 * controls are added and resumed at the end.
 */
#pragma warning disable CA1861
using ControlLibrary;
using PhotoTestTool2.CustomUI.LightArtistEditorInternals;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.CustomUI;

partial class LightArtistEditorForm
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel buttonsPanel;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Panel panel8;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Panel panel9;
    private System.Windows.Forms.GroupBox lightSourcesGroupBox;
    private System.Windows.Forms.Panel lightSourceParametersPanel;
    private System.Windows.Forms.ListBox listBox1;
    private System.Windows.Forms.Panel panel16;
    private System.Windows.Forms.Button removeButton;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.GroupBox lightSourceTypeGroupBox;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.RadioButton omniTypeRadioButton;
    private System.Windows.Forms.RadioButton spotTypeRadioButton;
    private System.Windows.Forms.RadioButton parallelTypeRadioButton;
    private IntValueSelector intensityEditor;
    private IntValueSelector divergenceEditor;
    private IntValueSelector heightEditor;
    private System.Windows.Forms.Panel panel23;
    private ColorSelector lightSourceColorSelector;
    private System.Windows.Forms.Label colorSelectorLabel;
    private System.Windows.Forms.GroupBox groupBox3;
    private ColorSelector ambientColorSelector;
    private IntValueSelector ambientIntensityEditor;
    private System.Windows.Forms.GroupBox groupBox4;
    private IntValueSelector reflectionEditor;
    private System.Windows.Forms.PictureBox reflectionImage;
    private System.Windows.Forms.GroupBox groupBox5;
    private IntValueSelector landscapeEditor;
    private System.Windows.Forms.PictureBox landscapeImage;
    /// <summary>
    /// Typed at design time to LightArtistViewModel; InitializeBindings adds the one instance it
    /// edits, and the list box takes its LightSources from it.
    /// </summary>
    private System.Windows.Forms.BindingSource lightArtistBindingSource;
    /// <summary>
    /// Its DataSource is swapped by UpdateCurrentLightSource to the selected light, or to an empty
    /// array when no light is selected.
    /// </summary>
    private System.Windows.Forms.BindingSource lightSourceBindingSource;
    private IntValueSelector angleEditor;
    private System.Windows.Forms.TableLayoutPanel positionEditorPanel;
    private System.Windows.Forms.Label positionXLabel;
    private System.Windows.Forms.Label positionYLabel;
    private PreviewControl previewControl;
    private IntValueSelector rotationEditor;
    private System.Windows.Forms.Panel panel29;
    private System.Windows.Forms.NumericUpDown positionXEditor;
    private System.Windows.Forms.Panel panel30;
    private System.Windows.Forms.NumericUpDown positionYEditor;

    /// <summary>
    /// Sets the editor ranges: rotation from -180 to 180, tilt angle and divergence from 1 to 89,
    /// height from 0 to 300, and the others from 0 to 100. The maxima of the X and Y position
    /// editors are bound to PositionXMax and PositionYMax. This runs before InitializeBindings,
    /// which needs the binding sources and preview control created here.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(LightArtistEditorForm));
        this.previewControl = new PreviewControl();
        this.panel9 = new System.Windows.Forms.Panel();
        this.lightSourcesGroupBox = new System.Windows.Forms.GroupBox();
        this.listBox1 = new System.Windows.Forms.ListBox();
        this.lightArtistBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.panel16 = new System.Windows.Forms.Panel();
        this.removeButton = new System.Windows.Forms.Button();
        this.addButton = new System.Windows.Forms.Button();
        this.lightSourceParametersPanel = new System.Windows.Forms.Panel();
        this.positionEditorPanel = new System.Windows.Forms.TableLayoutPanel();
        this.positionXLabel = new System.Windows.Forms.Label();
        this.positionYLabel = new System.Windows.Forms.Label();
        this.lightSourceBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.rotationEditor = new ControlLibrary.IntValueSelector();
        this.angleEditor = new ControlLibrary.IntValueSelector();
        this.divergenceEditor = new ControlLibrary.IntValueSelector();
        this.heightEditor = new ControlLibrary.IntValueSelector();
        this.intensityEditor = new ControlLibrary.IntValueSelector();
        this.lightSourceTypeGroupBox = new System.Windows.Forms.GroupBox();
        this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
        this.omniTypeRadioButton = new System.Windows.Forms.RadioButton();
        this.spotTypeRadioButton = new System.Windows.Forms.RadioButton();
        this.parallelTypeRadioButton = new System.Windows.Forms.RadioButton();
        this.panel23 = new System.Windows.Forms.Panel();
        this.lightSourceColorSelector = new ControlLibrary.ColorSelector();
        this.colorSelectorLabel = new System.Windows.Forms.Label();
        this.groupBox5 = new System.Windows.Forms.GroupBox();
        this.landscapeEditor = new ControlLibrary.IntValueSelector();
        this.landscapeImage = new System.Windows.Forms.PictureBox();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.reflectionEditor = new ControlLibrary.IntValueSelector();
        this.reflectionImage = new System.Windows.Forms.PictureBox();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.ambientIntensityEditor = new ControlLibrary.IntValueSelector();
        this.ambientColorSelector = new ControlLibrary.ColorSelector();
        this.buttonsPanel = new System.Windows.Forms.Panel();
        this.okButton = new System.Windows.Forms.Button();
        this.panel8 = new System.Windows.Forms.Panel();
        this.cancelButton = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.panel29 = new System.Windows.Forms.Panel();
        this.positionXEditor = new System.Windows.Forms.NumericUpDown();
        this.panel30 = new System.Windows.Forms.Panel();
        this.positionYEditor = new System.Windows.Forms.NumericUpDown();

        var panel2 = new System.Windows.Forms.Panel();
        var panel3 = new System.Windows.Forms.Panel();
        var panel4 = new System.Windows.Forms.Panel();
        var panel5 = new System.Windows.Forms.Panel();
        var panel6 = new System.Windows.Forms.Panel();
        var panel24 = new System.Windows.Forms.Panel();
        var panel17 = new System.Windows.Forms.Panel();
        var panel28 = new System.Windows.Forms.Panel();
        var panel15 = new System.Windows.Forms.Panel();
        var panel22 = new System.Windows.Forms.Panel();
        var panel26 = new System.Windows.Forms.Panel();
        var panel19 = new System.Windows.Forms.Panel();
        var panel21 = new System.Windows.Forms.Panel();
        var panel18 = new System.Windows.Forms.Panel();
        var panel14 = new System.Windows.Forms.Panel();
        var panel13 = new System.Windows.Forms.Panel();
        var panel20 = new System.Windows.Forms.Panel();
        var panel27 = new System.Windows.Forms.Panel();
        var panel12 = new System.Windows.Forms.Panel();
        var panel11 = new System.Windows.Forms.Panel();
        var panel25 = new System.Windows.Forms.Panel();
        var panel10 = new System.Windows.Forms.Panel();
        var panel7 = new System.Windows.Forms.Panel();

        panel6.SuspendLayout();
        this.panel9.SuspendLayout();
        panel24.SuspendLayout();
        this.lightSourcesGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lightArtistBindingSource)).BeginInit();
        this.panel16.SuspendLayout();
        this.lightSourceParametersPanel.SuspendLayout();
        this.positionEditorPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lightSourceBindingSource)).BeginInit();
        panel20.SuspendLayout();
        this.lightSourceTypeGroupBox.SuspendLayout();
        this.flowLayoutPanel1.SuspendLayout();
        this.panel23.SuspendLayout();
        this.groupBox5.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.landscapeImage)).BeginInit();
        this.groupBox4.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.reflectionImage)).BeginInit();
        this.groupBox3.SuspendLayout();
        this.buttonsPanel.SuspendLayout();
        this.panel1.SuspendLayout();
        this.panel29.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.positionXEditor)).BeginInit();
        this.panel30.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.positionYEditor)).BeginInit();
        this.SuspendLayout();

        //BEGIN UIHELPER DESIGNER SUPPORT

        resources.ApplyResources(panel2, "panel2");
        panel2.Name = "panel2";

        resources.ApplyResources(panel3, "panel3");
        panel3.Name = "panel3";

        resources.ApplyResources(panel4, "panel4");
        panel4.Name = "panel4";

        resources.ApplyResources(panel5, "panel5");
        panel5.Name = "panel5";

        panel6.Controls.Add(this.previewControl);
        panel6.Controls.Add(this.panel9);
        panel6.Controls.Add(this.buttonsPanel);
        resources.ApplyResources(panel6, "panel6");
        panel6.Name = "panel6";

        this.previewControl.CancelMode = CancellationTokenQueue.CancelMode.Nothing;
        this.previewControl.ImagesLoadMode = PreviewControl.ImageLoadModes.UserSpecified;
        resources.ApplyResources(this.previewControl, "previewControl");
        this.previewControl.Name = "previewControl";
        this.previewControl.TemplateProvider = null;

        this.panel9.Controls.Add(panel24);
        this.panel9.Controls.Add(panel10);
        resources.ApplyResources(this.panel9, "panel9");
        this.panel9.Name = "panel9";

        panel24.Controls.Add(this.lightSourcesGroupBox);
        panel24.Controls.Add(panel25);
        panel24.Controls.Add(this.groupBox5);
        panel24.Controls.Add(this.groupBox4);
        panel24.Controls.Add(this.groupBox3);
        resources.ApplyResources(panel24, "panel24");
        panel24.Name = "panel24";

        this.lightSourcesGroupBox.Controls.Add(this.listBox1);
        this.lightSourcesGroupBox.Controls.Add(this.panel16);
        this.lightSourcesGroupBox.Controls.Add(this.lightSourceParametersPanel);
        this.lightSourcesGroupBox.Controls.Add(panel14);
        this.lightSourcesGroupBox.Controls.Add(panel13);
        this.lightSourcesGroupBox.Controls.Add(panel20);
        this.lightSourcesGroupBox.Controls.Add(panel12);
        this.lightSourcesGroupBox.Controls.Add(panel11);
        resources.ApplyResources(this.lightSourcesGroupBox, "lightSourcesGroupBox");
        this.lightSourcesGroupBox.Name = "lightSourcesGroupBox";
        this.lightSourcesGroupBox.TabStop = false;

        this.listBox1.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.lightArtistBindingSource, "LightSources", true));
        this.listBox1.DisplayMember = "Name";
        resources.ApplyResources(listBox1, "listBox1");
        this.listBox1.FormattingEnabled = true;
        this.listBox1.Name = "listBox1";
        this.listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;

        this.lightArtistBindingSource.AllowNew = false;
        this.lightArtistBindingSource.DataSource = typeof(PhotoTestTool2.CustomUI.LightArtistEditorInternals.LightArtistViewModel);

        this.panel16.Controls.Add(this.removeButton);
        this.panel16.Controls.Add(panel17);
        this.panel16.Controls.Add(this.addButton);
        resources.ApplyResources(this.panel16, "panel16");
        this.panel16.Name = "panel16";

        resources.ApplyResources(this.removeButton, "removeButton");
        this.removeButton.Name = "removeButton";
        this.removeButton.UseVisualStyleBackColor = true;
        this.removeButton.Click += removeButton_Click;

        resources.ApplyResources(panel17, "panel17");
        panel17.Name = "panel17";

        resources.ApplyResources(this.addButton, "addButton");
        this.addButton.Name = "addButton";
        this.addButton.UseVisualStyleBackColor = true;
        this.addButton.Click += addButton_Click;

        //lightSourceParametersPanel
        resources.ApplyResources(lightSourceParametersPanel, "lightSourceParametersPanel");
        lightSourceParametersPanel.Controls.Add(panel28);
        lightSourceParametersPanel.Controls.Add(positionEditorPanel);
        lightSourceParametersPanel.Controls.Add(panel15);
        lightSourceParametersPanel.Controls.Add(rotationEditor);
        lightSourceParametersPanel.Controls.Add(panel22);
        lightSourceParametersPanel.Controls.Add(angleEditor);
        lightSourceParametersPanel.Controls.Add(panel26);
        lightSourceParametersPanel.Controls.Add(divergenceEditor);
        lightSourceParametersPanel.Controls.Add(panel19);
        lightSourceParametersPanel.Controls.Add(heightEditor);
        lightSourceParametersPanel.Controls.Add(panel21);
        lightSourceParametersPanel.Controls.Add(intensityEditor);
        lightSourceParametersPanel.Controls.Add(panel18);
        lightSourceParametersPanel.Name = "lightSourceParametersPanel";

        resources.ApplyResources(panel28, "panel28");
        panel28.Name = "panel28";

        resources.ApplyResources(positionEditorPanel, "positionEditorPanel");
        positionEditorPanel.Controls.Add(this.positionXLabel, 0, 0);
        positionEditorPanel.Controls.Add(this.positionYLabel, 1, 0);
        positionEditorPanel.Controls.Add(this.panel29, 0, 1);
        positionEditorPanel.Controls.Add(this.panel30, 1, 1);
        positionEditorPanel.Name = "positionEditorPanel";

        resources.ApplyResources(positionXLabel, "positionXLabel");
        positionXLabel.Name = "positionXLabel";

        resources.ApplyResources(positionYLabel, "positionYLabel");
        positionYLabel.Name = "positionYLabel";

        this.lightSourceBindingSource.DataSource = typeof(PhotoTestTool2.CustomUI.LightArtistEditorInternals.LightSourceViewModel);

        panel15.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "DivergenceEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(panel15, "panel15");
        panel15.Name = "panel15";

        //rotationEditor
        resources.ApplyResources(this.rotationEditor, "rotationEditor");
        this.rotationEditor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.lightSourceBindingSource, "RotationEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.rotationEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "Rotation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.rotationEditor.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "RotationEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.rotationEditor.Maximum = 180;
        this.rotationEditor.Minimum = -180;
        this.rotationEditor.Name = "rotationEditor";
        this.rotationEditor.Value = 20;

        panel22.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "TiltAngleEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(panel22, "panel22");
        panel22.Name = "panel22";

        //angleEditor
        resources.ApplyResources(this.angleEditor, "angleEditor");
        this.angleEditor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.lightSourceBindingSource, "TiltAngleEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.angleEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "Angle", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.angleEditor.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "TiltAngleEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.angleEditor.Maximum = 89;
        this.angleEditor.Minimum = 1;
        this.angleEditor.Name = "angleEditor";
        this.angleEditor.Value = 20;

        panel26.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "DivergenceEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(panel26, "panel26");
        panel26.Name = "panel26";

        //divergenceEditor
        resources.ApplyResources(this.divergenceEditor, "divergenceEditor");
        this.divergenceEditor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.lightSourceBindingSource, "DivergenceEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.divergenceEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "Divergence", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.divergenceEditor.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "DivergenceEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.divergenceEditor.Maximum = 89;
        this.divergenceEditor.Minimum = 1;
        this.divergenceEditor.Name = "divergenceEditor";
        this.divergenceEditor.Value = 20;

        panel19.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "HeightEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(panel19, "panel19");
        panel19.Name = "panel19";

        //heightEditor
        resources.ApplyResources(this.heightEditor, "heightEditor");
        this.heightEditor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.lightSourceBindingSource, "HeightEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.heightEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "Height", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.heightEditor.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.lightSourceBindingSource, "HeightEditorAvailable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.heightEditor.Maximum = 300;
        this.heightEditor.Minimum = 0;
        this.heightEditor.Name = "heightEditor";
        this.heightEditor.Value = 20;

        resources.ApplyResources(panel21, "panel21");
        panel21.Name = "panel21";

        //intensityEditor
        resources.ApplyResources(this.intensityEditor, "intensityEditor");
        this.intensityEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "Intensity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.intensityEditor.Maximum = 100;
        this.intensityEditor.Minimum = 0;
        this.intensityEditor.Name = "intensityEditor";
        this.intensityEditor.Value = 20;

        resources.ApplyResources(panel18, "panel18");
        panel18.Name = "panel18";

        resources.ApplyResources(panel14, "panel14");
        panel14.Name = "panel14";

        //panel13
        resources.ApplyResources(panel13, "panel13");
        panel13.Name = "panel13";

        panel20.Controls.Add(this.lightSourceTypeGroupBox);
        panel20.Controls.Add(panel27);
        panel20.Controls.Add(panel23);
        resources.ApplyResources(panel20, "panel20");
        panel20.Name = "panel20";

        this.lightSourceTypeGroupBox.Controls.Add(this.flowLayoutPanel1);
        resources.ApplyResources(this.lightSourceTypeGroupBox, "lightSourceTypeGroupBox");
        this.lightSourceTypeGroupBox.Name = "lightSourceTypeGroupBox";
        this.lightSourceTypeGroupBox.TabStop = false;

        this.flowLayoutPanel1.Controls.Add(this.omniTypeRadioButton);
        this.flowLayoutPanel1.Controls.Add(this.spotTypeRadioButton);
        this.flowLayoutPanel1.Controls.Add(this.parallelTypeRadioButton);
        resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
        this.flowLayoutPanel1.Name = "flowLayoutPanel1";

        this.omniTypeRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.lightSourceBindingSource, "OmniTypeSelected", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(this.omniTypeRadioButton, "omniTypeRadioButton");
        this.omniTypeRadioButton.Name = "omniTypeRadioButton";
        this.omniTypeRadioButton.TabStop = true;
        this.omniTypeRadioButton.UseVisualStyleBackColor = true;

        this.spotTypeRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.lightSourceBindingSource, "SpotTypeSelected", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(this.spotTypeRadioButton, "spotTypeRadioButton");
        this.spotTypeRadioButton.Name = "spotTypeRadioButton";
        this.spotTypeRadioButton.TabStop = true;
        this.spotTypeRadioButton.UseVisualStyleBackColor = true;

        this.parallelTypeRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.lightSourceBindingSource, "ParallelTypeSelected", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(this.parallelTypeRadioButton, "parallelTypeRadioButton");
        this.parallelTypeRadioButton.Name = "parallelTypeRadioButton";
        this.parallelTypeRadioButton.TabStop = true;
        this.parallelTypeRadioButton.UseVisualStyleBackColor = true;

        resources.ApplyResources(panel27, "panel27");
        panel27.Name = "panel27";

        this.panel23.Controls.Add(this.lightSourceColorSelector);
        this.panel23.Controls.Add(this.colorSelectorLabel);
        resources.ApplyResources(panel23, "panel23");
        panel23.Name = "panel23";

        this.lightSourceColorSelector.BackColor = System.Drawing.Color.White;
        this.lightSourceColorSelector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lightSourceColorSelector.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lightSourceColorSelector.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "Color", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(this.lightSourceColorSelector, "lightSourceColorSelector");
        this.lightSourceColorSelector.Name = "lightSourceColorSelector";
        this.lightSourceColorSelector.Value = System.Drawing.Color.White;

        resources.ApplyResources(this.colorSelectorLabel, "colorSelectorLabel");
        this.colorSelectorLabel.Name = "colorSelectorLabel";

        resources.ApplyResources(panel12, "panel12");
        panel12.Name = "panel12";

        resources.ApplyResources(panel11, "panel11");
        panel11.Name = "panel11";

        resources.ApplyResources(panel25, "panel25");
        panel25.Name = "panel25";

        this.groupBox5.Controls.Add(this.landscapeEditor);
        this.groupBox5.Controls.Add(this.landscapeImage);
        resources.ApplyResources(this.groupBox5, "groupBox5");
        this.groupBox5.Name = "groupBox5";
        this.groupBox5.TabStop = false;

        resources.ApplyResources(this.landscapeEditor, "landscapeEditor");
        this.landscapeEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightArtistBindingSource, "Landscape", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.landscapeEditor.Maximum = 100;
        this.landscapeEditor.Minimum = 0;
        this.landscapeEditor.Name = "landscapeEditor";
        this.landscapeEditor.Value = 20;

        this.landscapeImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.landscapeImage.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(this.landscapeImage, "landscapeImage");
        this.landscapeImage.Name = "landscapeImage";
        this.landscapeImage.TabStop = false;
        this.landscapeImage.Click += landscapeImage_Click;

        this.groupBox4.Controls.Add(this.reflectionEditor);
        this.groupBox4.Controls.Add(this.reflectionImage);
        resources.ApplyResources(this.groupBox4, "groupBox4");
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.TabStop = false;

        resources.ApplyResources(this.reflectionEditor, "reflectionEditor");
        this.reflectionEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightArtistBindingSource, "ReflectDiffuseToMirrorRatio", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.reflectionEditor.Maximum = 100;
        this.reflectionEditor.Minimum = 0;
        this.reflectionEditor.Name = "reflectionEditor";
        this.reflectionEditor.Value = 20;

        this.reflectionImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.reflectionImage.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(this.reflectionImage, "reflectionImage");
        this.reflectionImage.Name = "reflectionImage";
        this.reflectionImage.TabStop = false;
        this.reflectionImage.Click += reflectionImage_Click;

        this.groupBox3.Controls.Add(this.ambientIntensityEditor);
        this.groupBox3.Controls.Add(this.ambientColorSelector);
        resources.ApplyResources(this.groupBox3, "groupBox3");
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.TabStop = false;

        resources.ApplyResources(this.ambientIntensityEditor, "ambientIntensityEditor");
        this.ambientIntensityEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightArtistBindingSource, "AmbientIntensity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.ambientIntensityEditor.Maximum = 100;
        this.ambientIntensityEditor.Minimum = 0;
        this.ambientIntensityEditor.Name = "ambientIntensityEditor";
        this.ambientIntensityEditor.Value = 20;

        this.ambientColorSelector.BackColor = System.Drawing.Color.White;
        this.ambientColorSelector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.ambientColorSelector.Cursor = System.Windows.Forms.Cursors.Hand;
        this.ambientColorSelector.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightArtistBindingSource, "AmbientColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(this.ambientColorSelector, "ambientColorSelector");
        this.ambientColorSelector.Name = "ambientColorSelector";
        this.ambientColorSelector.Value = System.Drawing.Color.White;

        resources.ApplyResources(panel10, "panel10");
        panel10.Name = "panel10";

        this.buttonsPanel.Controls.Add(this.okButton);
        this.buttonsPanel.Controls.Add(this.panel8);
        this.buttonsPanel.Controls.Add(this.cancelButton);
        this.buttonsPanel.Controls.Add(panel7);
        resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
        this.buttonsPanel.Name = "buttonsPanel";

        resources.ApplyResources(this.okButton, "okButton");
        this.okButton.Name = "okButton";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += okButton_Click;

        resources.ApplyResources(this.panel8, "panel8");
        this.panel8.Name = "panel8";

        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += cancelButton_Click;

        resources.ApplyResources(panel7, "panel7");
        panel7.Name = "panel7";

        this.panel1.Controls.Add(panel6);
        this.panel1.Controls.Add(panel5);
        this.panel1.Controls.Add(panel4);
        this.panel1.Controls.Add(panel3);
        this.panel1.Controls.Add(panel2);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";

        panel29.Controls.Add(this.positionXEditor);
        resources.ApplyResources(panel29, "panel29");
        panel29.Name = "panel29";

        this.positionXEditor.DataBindings.Add(new System.Windows.Forms.Binding("Maximum", this.lightSourceBindingSource, "PositionXMax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.positionXEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "X", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.positionXEditor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.lightSourceBindingSource, "PositionEditorsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(this.positionXEditor, "positionXEditor");
        this.positionXEditor.Name = "positionXEditor";

        panel30.Controls.Add(this.positionYEditor);
        resources.ApplyResources(panel30, "panel30");
        panel30.Name = "panel30";

        this.positionYEditor.DataBindings.Add(new System.Windows.Forms.Binding("Maximum", this.lightSourceBindingSource, "PositionYMax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.positionYEditor.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.lightSourceBindingSource, "Y", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.positionYEditor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.lightSourceBindingSource, "PositionEditorsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        resources.ApplyResources(this.positionYEditor, "positionYEditor");
        this.positionYEditor.Name = "positionYEditor";

        //LightArtistEditorForm
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.Controls.Add(this.panel1);
        this.Name = "LightArtistEditorForm";

        //END UIHELPER DESIGNER SUPPORT

        panel6.ResumeLayout(false);
        this.panel9.ResumeLayout(false);
        panel24.ResumeLayout(false);
        this.lightSourcesGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.lightArtistBindingSource)).EndInit();
        this.panel16.ResumeLayout(false);
        this.lightSourceParametersPanel.ResumeLayout(false);
        this.lightSourceParametersPanel.PerformLayout();
        positionEditorPanel.ResumeLayout(false);
        positionEditorPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lightSourceBindingSource)).EndInit();
        panel20.ResumeLayout(false);
        this.lightSourceTypeGroupBox.ResumeLayout(false);
        this.flowLayoutPanel1.ResumeLayout(false);
        this.flowLayoutPanel1.PerformLayout();
        this.panel23.ResumeLayout(false);
        this.groupBox5.ResumeLayout(false);
        this.groupBox5.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.landscapeImage)).EndInit();
        this.groupBox4.ResumeLayout(false);
        this.groupBox4.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.reflectionImage)).EndInit();
        this.groupBox3.ResumeLayout(false);
        this.groupBox3.PerformLayout();
        this.buttonsPanel.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        panel29.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.positionXEditor)).EndInit();
        panel30.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.positionYEditor)).EndInit();
        this.ResumeLayout(false);
    }
}
