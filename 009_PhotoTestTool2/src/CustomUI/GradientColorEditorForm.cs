/*
 * Runs a modal editor for a list of gradient color stops: each ColorPoint becomes a nub on a
 * multi-nub slider, and a selected nub's location (typed or wheeled in a text box) and color can
 * be edited, nubs can be added or deleted, or a PSD gradient map preset can be applied. Every
 * slider state change starts preview generation through the helper while the side controls are
 * refreshed. The helper is given the form itself, and the public members (preset list and preview
 * states, main preview, slider state, progress bar, preview generation) are the surface it can
 * drive. The updateLock guard and the textBoxChangedByUser flag keep the slider and the location
 * text box from overwriting each other. OK writes the visible nubs back as Value. Closing cancels
 * the helper's work and waits for it before the form really closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlLibrary;
using ControlLibrary.Slider;
using PhotoTestTool2.CustomUI.GradientColorEditorHelper;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.CustomUI;

public class GradientColorEditorForm
    : FormWithValue,
        IFormWithValue<GradientColorEditorForm>,
        IGradientMapEditorUI
{
    /// <summary>
    /// Only a List&lt;ColorPoint&gt; is accepted: null throws ArgumentNullException and any other
    /// type throws ArgumentException. The same list instance goes to the base class and to the
    /// helper.
    /// </summary>
    public static GradientColorEditorForm Create(
        object value,
        ITypeDescriptorContext context,
        IServiceProvider provider
    )
    {
        ArgumentNullException.ThrowIfNull(value);

        if (value is not List<SQMethodGradientMap.ColorPoint> colors)
        {
            throw new ArgumentException(@"Values should be of type List<ColorPoint>.", nameof(value));
        }

        return new GradientColorEditorForm(colors, context, provider);
    }

    /// <summary>
    /// True while LocationSelector has focus (Enter/Leave) and briefly during a wheel step. While
    /// it is true, slider changes leave the text box alone and text changes are pushed to the
    /// selected nub.
    /// </summary>
    private bool textBoxChangedByUser;
    /// <summary>
    /// UpdateSliderState holds a guard from this during its bulk rebuild so
    /// MultiSliderStateChangedAsync returns early for each intermediate change.
    /// </summary>
    private readonly EventsSuppressor updateLock = new();
    private readonly GradientColorEditorHelper.GradientColorEditorHelper helper;
    /// <summary>
    /// Owned by the form, passed to every GeneratePreviewAsync call and disposed in Dispose.
    /// </summary>
    private readonly LocalProcessing previewProcessing = new();

    private GradientColorEditorForm(
        List<SQMethodGradientMap.ColorPoint> value,
        ITypeDescriptorContext context,
        IServiceProvider provider
    )
        : base(value, context, provider)
    {
        InitializeComponent();

        LocalizeComponent();

        helper = new GradientColorEditorHelper.GradientColorEditorHelper(
            this,
            new MessageBoxProviderImpl(this),
            value,
            context,
            provider
        );

        LocationSelector.MouseWheel += TextBox_MouseWheel;

        multiSlider.Init(
            100,
            1,
            1,
            value.Count,
            new Size(10, 20)
        );
        // These override the false values set in InitializeComponent, which has already run.
        multiSlider.CanUserAddNubs = true;
        multiSlider.CanUserReorderNubs = true;
        multiSlider.StateChanged += MultiSliderStateChangedAsync;

        multiSlider.SetTooltip(StringResources.GradientColorEditorAddNubTooltip);

        psdGradientMapLink.AddTextWithLinkArea("{0}", "?");
    }

    private void LocalizeComponent()
    {
        Text = StringResources.GradientColorEditorName;

        editGroupBox.Text = StringResources.GradientColorEditorGradientColors;

        ColorSelectorLabel.Text = StringResources.GradientColorEditorColorSelectorTitle;
        LocationSelectorLabel.Text = StringResources.GradientColorEditorLocationSelectorTitle;

        okButton.Text = StringResources.FormButtonOK;
        cancelButton.Text = StringResources.FormButtonCancel;

        AddButton.Text = StringResources.FormButtonAdd;
        DeleteButton.Text = StringResources.FormButtonDelete;

        psdGradientMapLabel.Text = StringResources.GradientColorEditorFormGradientsPresetsLabel;
    }

    /// <summary>
    /// Tells the helper the controls exist; it runs once, when the form loads.
    /// </summary>
    private void GradientColorEditorForm_Load(object sender, EventArgs e)
    {
        helper.UIReady();
    }

    /// <summary>
    /// Nonexistent hides the combo, its label and the help link; Loading and Loaded only toggle
    /// whether the combo is enabled. Any other value throws.
    /// </summary>
    public void SetPsdPresetsFeatureState(PsdPresetsFeatureState state)
    {
        switch (state)
        {
            case PsdPresetsFeatureState.Nonexistent:
                psdGradientMaps.Visible = false;
                psdGradientMapLabel.Visible = false;
                psdGradientMapLink.Visible = false;
                break;
            case PsdPresetsFeatureState.Loading:
                psdGradientMaps.Enabled = false;
                break;
            case PsdPresetsFeatureState.Loaded:
                psdGradientMaps.Enabled = true;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }
    }

    /// <summary>
    /// Each map is wrapped in a combo item and appended to any existing items, then the drop-down
    /// width is fitted to the previews.
    /// </summary>
    public void AddPsdPresets(IEnumerable<GradientMap> gradientMaps)
    {
        var convertedMaps = gradientMaps
            .Select(x => new GradientMapComboBox.GradientMapComboBoxItem(x))
            .ToArray();

        psdGradientMaps.Items.AddRange(convertedMaps);

        psdGradientMaps.FitGradientMapPreviewWidth();
    }

    /// <summary>
    /// Available is rejected because a ready preview needs an image path; use the overload that
    /// takes a path. Only the affected item's region is redrawn.
    /// </summary>
    public void SetPresetPreviewState(GradientMap item, PreviewState state)
    {
        var converted = psdGradientMaps.GetItem(item);

        switch (state)
        {
            case PreviewState.NotApplicable:
                converted.SetPreviewNotApplicable();
                break;
            case PreviewState.Generating:
                converted.SetPreviewGenerating();
                break;
            case PreviewState.Available:
                throw new ArgumentOutOfRangeException(nameof(state), state, @"Use another overload (with path) to set success state");
            case PreviewState.Error:
                converted.SetPreviewGeneratingError();
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }

        psdGradientMaps.UpdateRegion(psdGradientMaps.IndexOf(item));
    }

    /// <summary>
    /// The image loaded from the path is disposed right after SetGradient, and then the item's row
    /// is redrawn.
    /// </summary>
    public void SetPresetPreviewState(GradientMap item, string previewImagePath)
    {
        var converted = psdGradientMaps.GetItem(item);

        var previewImage = previewImagePath.LocklessLoadImage();
        converted.SetGradient(previewImage);
        psdGradientMaps.UpdateRegion(psdGradientMaps.IndexOf(item));

        ImageUtils.DisposeImage(previewImage);
    }

    /// <summary>
    /// Four pixels smaller than the preview control in each direction; e.g. a 589x38 control gives
    /// a 585x34 bitmap.
    /// </summary>
    private Size MainPreviewSize
    {
        get
        {
            int width = GradientPreview.Width - 4;
            int height = GradientPreview.Height - 4;

            return new Size(width, height);
        }
    }
    
    /// <summary>
    /// The nub location is rounded to a whole number and formatted with "." and no grouping, e.g.
    /// 37.6 becomes "38". The text box is empty when no nub is selected.
    /// </summary>
    private void UpdateLocationSelector()
    {
        LocationSelector.Text = multiSlider.SelectedNubLocation.HasValue
            ? ((int)Math.Round(multiSlider.SelectedNubLocation.Value)).ToString(floatFormat)
            : string.Empty;
    }

    /// <summary>
    /// Falls back to white when no nub is selected.
    /// </summary>
    private void UpdateColorSelector()
    {
        ColorSelector.Value = multiSlider.SelectedNubColor ?? Color.White;
    }

    /// <summary>
    /// Preview generation starts before the controls are refreshed, so the two overlap. The refresh
    /// is skipped while the user is editing the text box, so partial input is not replaced. If any
    /// preview failed, the preset selection is cleared.
    /// </summary>
    private async void MultiSliderStateChangedAsync(Slider sender, SliderStateChangedEventArgs args)
    {
        if (!updateLock.EventsEnabled)
        {
            return;
        }

        var generatePreviewTask = helper.GeneratePreviewWithProgressAsync();

        if (!textBoxChangedByUser)
        {
            UpdateLocationSelector();
            UpdateColorSelector();

            LocationSelector.Enabled = multiSlider.AnyNubSelected;
            ColorSelector.Enabled = multiSlider.AnyNubSelected;
            DeleteButton.Enabled = multiSlider.AnyNubSelected && multiSlider.CanDeleteNub;
            AddButton.Enabled = multiSlider.CanAddNub;
        }

        bool allGeneratedSuccessfully = await generatePreviewTask;

        if (!allGeneratedSuccessfully)
        {
            psdGradientMaps.ClearSelection();
        }
    }

    private void TextBox_Enter(object sender, EventArgs e)
    {
        textBoxChangedByUser = true;
    }

    private void TextBox_Leave(object sender, EventArgs e)
    {
        textBoxChangedByUser = false;
    }

    /// <summary>
    /// Unparsable text cancels validation and keeps focus in the box; once it parses, Validated
    /// rewrites it as the rounded slider location.
    /// </summary>
    private void TextBox_Validating(object sender, CancelEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            e.Cancel = !float.TryParse(textBox.Text, NumberStyles.Float, floatFormat, out float _);
        }
    }

    private void TextBox_Validated(object sender, EventArgs e)
    {
        UpdateLocationSelector();
    }

    /// <summary>
    /// Only user edits with a selected nub move the slider. Text that does not parse (e.g. empty)
    /// leaves the nub where it is.
    /// </summary>
    private void LocationSelector_TextChanged(object sender, EventArgs e)
    {
        if (!textBoxChangedByUser || !multiSlider.AnyNubSelected)
        {
            return;
        }

        if (LocationSelector.Text.EndsWith('.'))
        {
            // prevent problems while entering partial decimal value
            return;
        }

        if (float.TryParse(LocationSelector.Text, NumberStyles.Float, floatFormat, out float newLocation))
        {
            multiSlider.SetNubLocation(multiSlider.SelectedPointIndex, newLocation);
        }
    }

    /// <summary>
    /// Deletes the selected nub; nothing happens when no nub is selected.
    /// </summary>
    private void DeleteButton_Click(object sender, EventArgs e)
    {
        if (multiSlider.AnyNubSelected)
        {
            multiSlider.RemoveNub(multiSlider.SelectedPointIndex);
        }
    }

    private void AddButton_Click(object sender, EventArgs e)
    {
        multiSlider.AddNub();
    }

    /// <summary>
    /// Commits the chosen color to the selected nub once the Value property changes.
    /// </summary>
    private void ColorSelector_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ColorSelector.Value) && multiSlider.AnyNubSelected)
        {
            multiSlider.SetNubColor(multiSlider.SelectedPointIndex, ColorSelector.Value);
        }
    }

    /// <summary>
    /// Applies the color live while it is still being picked, so the slider and preview follow the
    /// picker.
    /// </summary>
    private void ColorSelector_PreviewColorChanged(object sender, ColorSelector.PreviewColorChangedEventArgs e)
    {
        if (multiSlider.AnyNubSelected)
        {
            multiSlider.SetNubColor(multiSlider.SelectedPointIndex, e.Color);
        }
    }

    /// <summary>
    /// Digits and control characters pass; any other character except a first '.' is swallowed, so
    /// no signs or letters can be typed. Enter is swallowed too, and the box is reset from the
    /// slider.
    /// </summary>
    private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
        {
            // allow decimal separator only if it doesn't exist
            if ((e.KeyChar != '.') || (((TextBox)sender).Text.IndexOf('.') > -1))
            {
                e.Handled = true;
            }
        }
        else
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;

                UpdateLocationSelector();
            }
        }
    }

    /// <summary>
    /// Each wheel notch moves the value by exactly 5 in its direction, whatever the size of Delta;
    /// text that does not parse is left unchanged.
    /// </summary>
    private void TextBox_MouseWheel(object sender, MouseEventArgs e)
    {
        if (sender is TextBox textBox
            && float.TryParse(textBox.Text, NumberStyles.Float, floatFormat, out float value))
        {
            value += e.Delta > 0 ? 5 : -5;
            // The flag is raised around the assignment and then restored so the TextChanged handler
            // treats the wheel step as user input and moves the nub, e.g. "40" becomes "45" on a wheel-up.
            bool previousChangedByUser = textBoxChangedByUser;
            textBoxChangedByUser = true;
            textBox.Text = value.ToString(floatFormat);
            textBoxChangedByUser = previousChangedByUser;
        }
    }

    /// <summary>
    /// A failed apply clears the selection. Focus goes back to the combo unless the user is editing
    /// the location box.
    /// </summary>
    private void psdGradientMaps_SelectedIndexChanged(object sender, EventArgs e)
    {
        bool applySucceeded = helper.ApplyPsdPreset(psdGradientMaps.SelectedGradientMap);

        if (!applySucceeded)
        {
            psdGradientMaps.ClearSelection();
        }

        if (!textBoxChangedByUser)
        {
            psdGradientMaps.Focus();
        }
    }

    /// <summary>
    /// The input is enumerated only once. Under the guard, positions are set first and then colors
    /// by index, so the colors line up with the order in the SliderState. One explicit state-change
    /// call then refreshes the controls and the preview.
    /// </summary>
    public void UpdateSliderState(IEnumerable<SQMethodGradientMap.ColorPoint> colorStops)
    {
        var colors = colorStops as SQMethodGradientMap.ColorPoint[] ?? colorStops.ToArray();

        using (updateLock.CreateGuard())
        {
            multiSlider.UpdateState(new SliderState(colors.Select(colorPoint => colorPoint.Location)));

            for (int i = 0; i < colors.Length; i++)
            {
                multiSlider.SetNubColor(i, colors[i].Color);
            }
        }

        MultiSliderStateChangedAsync(multiSlider, new SliderStateChangedEventArgs(multiSlider.GetState()));
    }

    public GradientMap? SelectedPreset => psdGradientMaps.SelectedGradientMap;

    private void psdGradientMapLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        helper.ShowHelp();
    }

    private void GradientColorEditorForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        // ignore
    }

    /// <summary>
    /// Hidden nubs are skipped and locations are rounded with Math.Round's default to-even rule,
    /// e.g. 12.5 becomes 12 and 13.5 becomes 14.
    /// </summary>
    public List<SQMethodGradientMap.ColorPoint> GetCurrentValue()
    {
        var value = new List<SQMethodGradientMap.ColorPoint>();

        for (int i = 0; i < multiSlider.NubCount; i++)
        {
            if (multiSlider.IsNubVisible(i))
            {
                value.Add(new SQMethodGradientMap.ColorPoint(multiSlider.GetNubColor(i), (int)Math.Round(multiSlider.GetNubLocation(i))));
            }
        }

        return value;
    }

    public void SetMainPreview([DisallowNull] string path)
    {
        SetMainPreview(path, null);
    }

    public void SetMainPreviewError([DisallowNull] string errorMessage)
    {
        SetMainPreview(null, errorMessage);
    }

    /// <summary>
    /// A path produces a scaled copy sized to MainPreviewSize, and the loaded source is disposed. A
    /// null path clears the image and shows the error text instead. The previous image is disposed
    /// only after it has been replaced.
    /// </summary>
    private void SetMainPreview(string? imagePath, string? errorMessage)
    {
        var prevImage = GradientPreview.Image;

        if (imagePath is not null)
        {
            var size = MainPreviewSize;
            var image = imagePath.LocklessLoadImage();

            GradientPreview.Image = new Bitmap(image, size.Width, size.Height);
            GradientPreview.Text = string.Empty;

            ImageUtils.DisposeImage(image);
        }
        else
        {
            GradientPreview.Image = null;
            GradientPreview.Text = errorMessage;
        }

        if (prevImage is not null)
        {
            prevImage.Dispose();
        }
    }
    public bool ProgressVisible
    {
        get => progressBar1.Visible;
        set => progressBar1.Visible = value;
    }

    /// <summary>
    /// Fixes "." as the decimal separator with no group separator, independent of the user's
    /// culture, to match KeyPress, which only admits '.'.
    /// </summary>
    private static readonly NumberFormatInfo floatFormat = new()
    {
        NumberDecimalSeparator = ".",
        NumberGroupSeparator = "",
        NumberDecimalDigits = 0,
    };

    /// <summary>
    /// Passes the form's own previewProcessing; note that CustomTemplateCreator takes the provider
    /// before the image path.
    /// </summary>
    public async Task<ProcessingResult> GeneratePreviewAsync(
        TemplateInfo template,
        string imagePath,
        IDetectorVersionProvider detectorVersionProvider,
        CancellationToken token
    )
    {
        return await CustomTemplateCreator.GeneratePreviewAsync(template, detectorVersionProvider, imagePath, previewProcessing, token);
    }

    /// <summary>
    /// Stores the visible nubs as Value before closing with OK.
    /// </summary>
    private void okButton_Click(object sender, EventArgs e)
    {
        Value = GetCurrentValue();
        Close(DialogResult.OK);
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        Close(DialogResult.Cancel);
    }

    /// <summary>
    /// Pending helper work is cancelled. If it is not finished, this close is cancelled, the form
    /// is disabled and retitled, and after the wait Close is called again with the remembered
    /// DialogResult. That second pass calls WaitAsync again and lets the close through if it has
    /// already completed.
    /// </summary>
    private async void GradientColorEditorForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        helper.CancelAll();

        var waiter = helper.WaitAsync();

        if (!waiter.IsCompleted)
        {
            var dlgRes = DialogResult;

            Enabled = false;
            Text = string.Format(StringResources.GradientColorEditorClosingTitleFmt, Text);
            e.Cancel = true;

            await waiter;

            Close(dlgRes);
        }
    }

    /// <summary>
    /// The helper is disposed before previewProcessing, which it may still use through the form's
    /// preview generation.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            helper.Dispose();

            previewProcessing.Dispose();
            
            components?.Dispose();
        }
        base.Dispose(disposing);
    }

    private IContainer? components = null;
    private GroupBox editGroupBox;
    private TableLayoutPanel PointControlsTable;
    private TextBox LocationSelector;
    private Label LocationSelectorLabel;
    private Label ColorSelectorLabel;
    private Button cancelButton;
    private Button okButton;
    private ColorSelector ColorSelector;
    private Label percentLabel;
    private Button DeleteButton;
    private Cyotek.Windows.Forms.ImageBox GradientPreview;
    private Slider multiSlider;
    private Button AddButton;
    private ProgressBar progressBar1;
    private Panel editPanel;
    private Panel panel9;
    private GradientMapComboBox psdGradientMaps;
    private Label psdGradientMapLabel;
    private LinkLabel psdGradientMapLink;

    /// <summary>
    /// Builds the layout and wires the event handlers; the texts set here are replaced by
    /// LocalizeComponent in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
        editGroupBox = new GroupBox();
        PointControlsTable = new TableLayoutPanel();
        LocationSelectorLabel = new Label();
        ColorSelectorLabel = new Label();
        ColorSelector = new ColorSelector();
        percentLabel = new Label();
        AddButton = new Button();
        DeleteButton = new Button();
        LocationSelector = new TextBox();
        psdGradientMaps = new GradientMapComboBox();
        psdGradientMapLabel = new Label();
        psdGradientMapLink = new LinkLabel();
        editPanel = new Panel();
        GradientPreview = new Cyotek.Windows.Forms.ImageBox();
        multiSlider = new Slider();
        progressBar1 = new ProgressBar();
        panel9 = new Panel();
        cancelButton = new Button();
        okButton = new Button();
        Panel panel5 = new Panel();
        Panel panel6 = new Panel();
        Panel panel7 = new Panel();
        Panel panel8 = new Panel();
        Panel content1 = new Panel();
        Panel panel2 = new Panel();
        Panel panel3 = new Panel();
        Panel panel4 = new Panel();
        Panel panel1 = new Panel();
        FlowLayoutPanel buttonsPanel = new FlowLayoutPanel();
        content1.SuspendLayout();
        editGroupBox.SuspendLayout();
        PointControlsTable.SuspendLayout();
        editPanel.SuspendLayout();
        panel4.SuspendLayout();
        buttonsPanel.SuspendLayout();
        SuspendLayout();
        // 
        // panel5
        // 
        panel5.Dock = DockStyle.Left;
        panel5.Location = new Point(0, 18);
        panel5.MaximumSize = new Size(19, 11538461);
        panel5.MinimumSize = new Size(19, 0);
        panel5.Name = "panel5";
        panel5.Size = new Size(19, 198);
        panel5.TabIndex = 0;
        // 
        // panel6
        // 
        panel6.Dock = DockStyle.Right;
        panel6.Location = new Point(638, 18);
        panel6.MaximumSize = new Size(19, 11538461);
        panel6.MinimumSize = new Size(19, 0);
        panel6.Name = "panel6";
        panel6.Size = new Size(19, 198);
        panel6.TabIndex = 4;
        // 
        // panel7
        // 
        panel7.Dock = DockStyle.Top;
        panel7.Location = new Point(0, 0);
        panel7.MaximumSize = new Size(11666667, 18);
        panel7.MinimumSize = new Size(0, 18);
        panel7.Name = "panel7";
        panel7.Size = new Size(657, 18);
        panel7.TabIndex = 0;
        // 
        // panel8
        // 
        panel8.Dock = DockStyle.Bottom;
        panel8.Location = new Point(0, 216);
        panel8.MaximumSize = new Size(11666667, 18);
        panel8.MinimumSize = new Size(0, 18);
        panel8.Name = "panel8";
        panel8.Size = new Size(657, 18);
        panel8.TabIndex = 1;
        // 
        // content1
        // 
        content1.Controls.Add(editGroupBox);
        content1.Controls.Add(buttonsPanel);
        content1.Dock = DockStyle.Fill;
        content1.Location = new Point(19, 18);
        content1.Name = "content1";
        content1.Size = new Size(619, 198);
        content1.TabIndex = 4;
        // 
        // editGroupBox
        // 
        editGroupBox.Controls.Add(PointControlsTable);
        editGroupBox.Controls.Add(editPanel);
        editGroupBox.Dock = DockStyle.Top;
        editGroupBox.Location = new Point(0, 0);
        editGroupBox.Name = "editGroupBox";
        editGroupBox.Size = new Size(619, 152);
        editGroupBox.TabIndex = 0;
        editGroupBox.TabStop = false;
        editGroupBox.Text = "Выбранный градиент";
        // 
        // PointControlsTable
        // 
        PointControlsTable.ColumnCount = 7;
        PointControlsTable.ColumnStyles.Add(new ColumnStyle());
        PointControlsTable.ColumnStyles.Add(new ColumnStyle());
        PointControlsTable.ColumnStyles.Add(new ColumnStyle());
        PointControlsTable.ColumnStyles.Add(new ColumnStyle());
        PointControlsTable.ColumnStyles.Add(new ColumnStyle());
        PointControlsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 252F));
        PointControlsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
        PointControlsTable.Controls.Add(LocationSelectorLabel, 1, 0);
        PointControlsTable.Controls.Add(ColorSelectorLabel, 0, 0);
        PointControlsTable.Controls.Add(ColorSelector, 0, 1);
        PointControlsTable.Controls.Add(percentLabel, 2, 1);
        PointControlsTable.Controls.Add(AddButton, 4, 1);
        PointControlsTable.Controls.Add(DeleteButton, 3, 1);
        PointControlsTable.Controls.Add(LocationSelector, 1, 1);
        PointControlsTable.Controls.Add(psdGradientMaps, 5, 1);
        PointControlsTable.Controls.Add(psdGradientMapLabel, 5, 0);
        PointControlsTable.Controls.Add(psdGradientMapLink, 6, 1);
        PointControlsTable.Dock = DockStyle.Top;
        PointControlsTable.Location = new Point(3, 88);
        PointControlsTable.Name = "PointControlsTable";
        PointControlsTable.RowCount = 2;
        PointControlsTable.RowStyles.Add(new RowStyle());
        PointControlsTable.RowStyles.Add(new RowStyle());
        PointControlsTable.Size = new Size(613, 52);
        PointControlsTable.TabIndex = 1;
        // 
        // LocationSelectorLabel
        // 
        PointControlsTable.SetColumnSpan(LocationSelectorLabel, 2);
        LocationSelectorLabel.Dock = DockStyle.Fill;
        LocationSelectorLabel.ForeColor = Color.Black;
        LocationSelectorLabel.Location = new Point(61, 0);
        LocationSelectorLabel.Name = "LocationSelectorLabel";
        LocationSelectorLabel.Size = new Size(92, 17);
        LocationSelectorLabel.TabIndex = 6;
        LocationSelectorLabel.Text = "Позиция:";
        LocationSelectorLabel.TextAlign = ContentAlignment.BottomLeft;
        // 
        // ColorSelectorLabel
        // 
        ColorSelectorLabel.Dock = DockStyle.Fill;
        ColorSelectorLabel.ForeColor = Color.Black;
        ColorSelectorLabel.Location = new Point(3, 0);
        ColorSelectorLabel.Name = "ColorSelectorLabel";
        ColorSelectorLabel.Size = new Size(52, 17);
        ColorSelectorLabel.TabIndex = 4;
        ColorSelectorLabel.Text = "Цвет:";
        ColorSelectorLabel.TextAlign = ContentAlignment.BottomLeft;
        // 
        // ColorSelector
        // 
        ColorSelector.Anchor = AnchorStyles.None;
        ColorSelector.BorderStyle = BorderStyle.FixedSingle;
        ColorSelector.Cursor = Cursors.Hand;
        ColorSelector.Location = new Point(7, 25);
        ColorSelector.Margin = new Padding(7, 8, 7, 8);
        ColorSelector.Name = "ColorSelector";
        ColorSelector.Size = new Size(44, 18);
        ColorSelector.TabIndex = 0;
        ColorSelector.Value = SystemColors.Control;
        ColorSelector.PreviewColorChanged += ColorSelector_PreviewColorChanged;
        ColorSelector.PropertyChanged += ColorSelector_PropertyChanged;
        // 
        // percentLabel
        // 
        percentLabel.Anchor = AnchorStyles.None;
        percentLabel.AutoSize = true;
        percentLabel.Location = new Point(136, 27);
        percentLabel.Margin = new Padding(0, 0, 3, 0);
        percentLabel.Name = "percentLabel";
        percentLabel.Size = new Size(17, 15);
        percentLabel.TabIndex = 6;
        percentLabel.Text = "%";
        // 
        // AddButton
        // 
        AddButton.Anchor = AnchorStyles.Left;
        AddButton.Location = new Point(246, 20);
        AddButton.Name = "AddButton";
        AddButton.Size = new Size(87, 29);
        AddButton.TabIndex = 3;
        AddButton.Text = "Добавить";
        AddButton.UseVisualStyleBackColor = true;
        AddButton.Click += AddButton_Click;
        // 
        // DeleteButton
        // 
        DeleteButton.Anchor = AnchorStyles.Left;
        DeleteButton.Location = new Point(159, 20);
        DeleteButton.Name = "DeleteButton";
        DeleteButton.Size = new Size(81, 29);
        DeleteButton.TabIndex = 2;
        DeleteButton.Text = "Удалить";
        DeleteButton.UseVisualStyleBackColor = true;
        DeleteButton.Click += DeleteButton_Click;
        // 
        // LocationSelector
        // 
        LocationSelector.Anchor = AnchorStyles.None;
        LocationSelector.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
        LocationSelector.Location = new Point(61, 23);
        LocationSelector.Margin = new Padding(3, 3, 0, 3);
        LocationSelector.Name = "LocationSelector";
        LocationSelector.Size = new Size(75, 23);
        LocationSelector.TabIndex = 1;
        LocationSelector.TextChanged += LocationSelector_TextChanged;
        LocationSelector.Enter += TextBox_Enter;
        LocationSelector.KeyPress += TextBox_KeyPress;
        LocationSelector.Leave += TextBox_Leave;
        LocationSelector.Validating += TextBox_Validating;
        LocationSelector.Validated += TextBox_Validated;
        // 
        // psdGradientMaps
        // 
        psdGradientMaps.Anchor = AnchorStyles.None;
        psdGradientMaps.AutoCompleteMode = AutoCompleteMode.Suggest;
        psdGradientMaps.AutoCompleteSource = AutoCompleteSource.ListItems;
        psdGradientMaps.DisplayMember = "Label";
        psdGradientMaps.DrawMode = DrawMode.OwnerDrawFixed;
        psdGradientMaps.DropDownStyle = ComboBoxStyle.DropDownList;
        psdGradientMaps.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point);
        psdGradientMaps.FormattingEnabled = true;
        psdGradientMaps.Location = new Point(339, 23);
        psdGradientMaps.Margin = new Padding(3, 3, 0, 3);
        psdGradientMaps.Name = "psdGradientMaps";
        psdGradientMaps.Size = new Size(249, 23);
        psdGradientMaps.TabIndex = 8;
        psdGradientMaps.ValueMember = "Label";
        psdGradientMaps.SelectedIndexChanged += psdGradientMaps_SelectedIndexChanged;
        // 
        // psdGradientMapLabel
        // 
        psdGradientMapLabel.Anchor = AnchorStyles.None;
        psdGradientMapLabel.Location = new Point(339, 0);
        psdGradientMapLabel.Name = "psdGradientMapLabel";
        psdGradientMapLabel.Size = new Size(246, 17);
        psdGradientMapLabel.TabIndex = 9;
        psdGradientMapLabel.Text = "PSD Карта градиента:";
        psdGradientMapLabel.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // psdGradientMapLink
        // 
        psdGradientMapLink.Anchor = AnchorStyles.None;
        psdGradientMapLink.AutoSize = true;
        psdGradientMapLink.Location = new Point(594, 27);
        psdGradientMapLink.Name = "psdGradientMapLink";
        psdGradientMapLink.Size = new Size(12, 15);
        psdGradientMapLink.TabIndex = 10;
        psdGradientMapLink.TabStop = true;
        psdGradientMapLink.Text = "?";
        psdGradientMapLink.LinkClicked += psdGradientMapLink_LinkClicked;
        // 
        // editPanel
        // 
        editPanel.Controls.Add(GradientPreview);
        editPanel.Controls.Add(panel2);
        editPanel.Controls.Add(panel3);
        editPanel.Controls.Add(multiSlider);
        editPanel.Controls.Add(panel4);
        editPanel.Dock = DockStyle.Top;
        editPanel.Location = new Point(3, 19);
        editPanel.Name = "editPanel";
        editPanel.Size = new Size(613, 69);
        editPanel.TabIndex = 1;
        // 
        // GradientPreview
        // 
        GradientPreview.AllowZoom = false;
        GradientPreview.Dock = DockStyle.Fill;
        GradientPreview.Location = new Point(12, 0);
        GradientPreview.Margin = new Padding(0);
        GradientPreview.Name = "GradientPreview";
        GradientPreview.Size = new Size(589, 38);
        GradientPreview.SizeMode = Cyotek.Windows.Forms.ImageBoxSizeMode.Fit;
        GradientPreview.TabIndex = 0;
        // 
        // panel2
        // 
        panel2.Dock = DockStyle.Right;
        panel2.Location = new Point(601, 0);
        panel2.MaximumSize = new Size(12, 115384624);
        panel2.MinimumSize = new Size(12, 0);
        panel2.Name = "panel2";
        panel2.Size = new Size(12, 38);
        panel2.TabIndex = 2;
        // 
        // panel3
        // 
        panel3.Dock = DockStyle.Left;
        panel3.Location = new Point(0, 0);
        panel3.MaximumSize = new Size(12, 11538461);
        panel3.MinimumSize = new Size(12, 0);
        panel3.Name = "panel3";
        panel3.Size = new Size(12, 38);
        panel3.TabIndex = 1;
        // 
        // multiSlider
        // 
        multiSlider.CanUserAddNubs = false;
        multiSlider.CanUserReorderNubs = false;
        multiSlider.Dock = DockStyle.Bottom;
        multiSlider.Location = new Point(0, 38);
        multiSlider.Margin = new Padding(0);
        multiSlider.MaximumSize = new Size(11665, 24);
        multiSlider.MinimumSize = new Size(0, 24);
        multiSlider.Name = "multiSlider";
        multiSlider.NubSize = new Size(10, 10);
        multiSlider.Size = new Size(613, 24);
        multiSlider.TabIndex = 0;
        // 
        // panel4
        // 
        panel4.Controls.Add(progressBar1);
        panel4.Controls.Add(panel9);
        panel4.Controls.Add(panel1);
        panel4.Dock = DockStyle.Bottom;
        panel4.Location = new Point(0, 62);
        panel4.Name = "panel4";
        panel4.Size = new Size(613, 7);
        panel4.TabIndex = 4;
        // 
        // progressBar1
        // 
        progressBar1.Dock = DockStyle.Top;
        progressBar1.Location = new Point(12, 0);
        progressBar1.MarqueeAnimationSpeed = 1;
        progressBar1.Name = "progressBar1";
        progressBar1.Size = new Size(589, 7);
        progressBar1.Style = ProgressBarStyle.Marquee;
        progressBar1.TabIndex = 3;
        progressBar1.Value = 50;
        progressBar1.Visible = false;
        // 
        // panel9
        // 
        panel9.Dock = DockStyle.Right;
        panel9.Location = new Point(601, 0);
        panel9.MaximumSize = new Size(12, 11538461);
        panel9.MinimumSize = new Size(12, 0);
        panel9.Name = "panel9";
        panel9.Size = new Size(12, 7);
        panel9.TabIndex = 3;
        // 
        // panel1
        // 
        panel1.Dock = DockStyle.Left;
        panel1.Location = new Point(0, 0);
        panel1.MaximumSize = new Size(12, 11538461);
        panel1.MinimumSize = new Size(12, 0);
        panel1.Name = "panel1";
        panel1.Size = new Size(12, 7);
        panel1.TabIndex = 2;
        // 
        // buttonsPanel
        // 
        buttonsPanel.AutoSize = true;
        buttonsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        buttonsPanel.Controls.Add(cancelButton);
        buttonsPanel.Controls.Add(okButton);
        buttonsPanel.Dock = DockStyle.Bottom;
        buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
        buttonsPanel.Location = new Point(0, 169);
        buttonsPanel.Name = "buttonsPanel";
        buttonsPanel.Size = new Size(619, 29);
        buttonsPanel.TabIndex = 2;
        // 
        // cancelButton
        // 
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(541, 3);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 1;
        cancelButton.Tag = "";
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += cancelButton_Click;
        // 
        // okButton
        // 
        okButton.Location = new Point(460, 3);
        okButton.Name = "okButton";
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 0;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += okButton_Click;
        // 
        // GradientColorEditorForm
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ShowInTaskbar = false;
        ClientSize = new Size(657, 234);
        Controls.Add(content1);
        Controls.Add(panel5);
        Controls.Add(panel6);
        Controls.Add(panel7);
        Controls.Add(panel8);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        GoogleAnalyticsScreenName = "ColorRangeEditor";
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new Size(480, 235);
        Name = "GradientColorEditorForm";
        Text = "GradientColorEditorForm";
        FormClosing += GradientColorEditorForm_FormClosing;
        Load += GradientColorEditorForm_Load;
        HelpRequested += GradientColorEditorForm_HelpRequested;
        content1.ResumeLayout(false);
        content1.PerformLayout();
        editGroupBox.ResumeLayout(false);
        PointControlsTable.ResumeLayout(false);
        PointControlsTable.PerformLayout();
        editPanel.ResumeLayout(false);
        panel4.ResumeLayout(false);
        buttonsPanel.ResumeLayout(false);
        ResumeLayout(false);
    }
}
