/*
 * Edits a list of hue ranges. Each range is a ColorRangeSliderState with four positions on a
 * 360-unit hue scale. The constructor parses the incoming string into `states` and builds, for
 * each state, a tile in `imageList` and a list view item whose image index equals the state's
 * index. Selecting an item loads its state into the four-nub `multiSlider`. Slider changes write
 * back into `states`, redraw that tile and refresh both previews, and the text boxes move
 * individual nubs. OK serializes `states` into Value. A user close with DialogResult OK is blocked
 * while ValidateIntersections fails. The nested slider class maps nub indices 0 to 3 onto the four
 * bounds and draws their markers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyotek.Windows.Forms;
using ControlLibrary.Slider;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.CustomUI
{
    using static ColorRangeEditorCommons;

    /// <summary>
    /// Форма для редактирования диапазонов цветового тона.
    /// </summary>
    public class ColorRangeEditorForm : FormWithValue, IFormWithValue<ColorRangeEditorForm>
    {
        /// <summary>
        /// Factory used through IFormWithValue; the value is cast with a direct cast, so anything
        /// other than a string or null throws InvalidCastException here.
        /// </summary>
        public static ColorRangeEditorForm Create(object value, ITypeDescriptorContext context, IServiceProvider provider)
        {
            return new ColorRangeEditorForm((string)value, context, provider);
        }

        /// <summary>
        /// One entry per range; entry i always pairs with list view item i and with image i in
        /// imageList, and the add and remove handlers keep all three aligned.
        /// </summary>
        private readonly List<ColorRangeSliderState> states;

        /// <summary>
        /// Флаг, указывающий нужно ли обновлять текстовые поля при изменении состояния слайдера 
        /// (от этого зависит адекватность пользовательского интерфейса).
        /// </summary>
        private bool UpdateTextBoxesOnStateChange = true;

        private ColorRangeEditorForm(string value, ITypeDescriptorContext context, IServiceProvider provider)
            : base(value, context, provider)
        {
            InitializeComponent();
            // Scales the designer sizes to the current DPI; this happens before any tile is drawn,
            // because MakeStateTile reads imageList.ImageSize for its pixel width.
            this.imageList.ImageSize = this.LogicalToDeviceUnits(this.imageList.ImageSize);
            this.listView.TileSize = this.LogicalToDeviceUnits(this.listView.TileSize);
            // 360 matches the hue range that the previews sample (0 to 359); the nub count is the
            // four positions that ColorRangeSlider reads by index.
            multiSlider.Init(360, ColorRangeSlider.ColorRangeNubCount, 0, ColorRangeSlider.ColorRangeNubCount, new Size(10, 10));
            multiSlider.StateChanged += multiSlider_StateChanged;
            LocalizeComponent();

            listView.EnableDoubleBuffer();
            this.strictLeftTextBox.MouseWheel += TextBox_MouseWheel;
            this.fuzzyLeftTextBox.MouseWheel += TextBox_MouseWheel;
            this.fuzzyRightTextBox.MouseWheel += TextBox_MouseWheel;
            this.strictRightTextBox.MouseWheel += TextBox_MouseWheel;

            // Each state's tile and item share index i, and the item text is the index itself;
            // later renumbering in removeButton_Click relies on this.
            states = ColorRangeEditorCommons.ParseData(Value as string);
            for (int i = 0, n = states.Count; i < n; ++i)
            {
                imageList.Images.Add(MakeStateTile(states[i]));
                listView.Items.Add(i.ToString(), i);
            }
            // Assumes ParseData returned at least one state. Selecting the item fires
            // listBox_SelectedIndexChanged, which loads states[0] into the slider.
            listView.Items[0].Selected = true;
            UpdateButtonsState();
        }

        private void LocalizeComponent()
        {
            Text = StringResources.ColorRangeEditorName;
            strictLeftLabel.Text = StringResources.ColorRangeEditor_LeftBound;
            fuzzyLeftLabel.Text = StringResources.ColorRangeEditor_LeftThreshold;
            fuzzyRightLabel.Text = StringResources.ColorRangeEditor_RightThreshold;
            strictRightLabel.Text = StringResources.ColorRangeEditor_RightBound;
            okButton.Text = StringResources.FormButtonOK;
            cancelButton.Text = StringResources.FormButtonCancel;
            listGroupBox.Text = StringResources.Colors;
            resultGroupBox.Text = StringResources.ColorRangeEditor_MergedResult;
            editGroupBox.Text = StringResources.SelectedRange;
            multiSlider.SetNubTooltip(StringResources.ColorRangeEditor_NubsTooltip);
        }

        /// <summary>
        /// Paints one vertical line per pixel column, sampling hue evenly across the strict range
        /// at lightness 0.5 with the saturation from GetSaturation. For example, StrictLeft 0,
        /// StrictRight 120 and width 60 give step 2, so column 10 shows hue 20. If drawing throws,
        /// the bitmap is disposed and the exception rethrown; otherwise the caller owns the image.
        /// </summary>
        private Image MakeStateTile(ColorRangeSliderState state)
        {
            var width = imageList.ImageSize.Width;
            var height = imageList.ImageSize.Height;
            var step = (state.StrictRight - state.StrictLeft) / width;
            var image = new Bitmap(width, height);
            try
            {
                using (var graphics = Graphics.FromImage(image))
                {
                    for (int xPixel = 0; xPixel < width; ++xPixel)
                    {
                        var hue = xPixel * step + state.StrictLeft;
                        var saturation = ColorRangeEditorCommons.GetSaturation(hue, state);
                        var hslColor = new HslColor(hue, saturation, 0.5);
                        using (var pen = new Pen(hslColor.ToRgbColor()))
                        {
                            graphics.DrawLine(pen, xPixel, 0, xPixel, height);
                        }
                    }
                }
            }
            catch (Exception)
            {
                image.Dispose();
                throw;
            }
            return image;
        }

        private void UpdateTextBoxes()
        {
            UpdateTextBox(strictLeftTextBox);
            UpdateTextBox(fuzzyLeftTextBox);
            UpdateTextBox(fuzzyRightTextBox);
            UpdateTextBox(strictRightTextBox);
        }

        /// <summary>
        /// Writes the matching nub's position using FloatFormat; boxes are matched by reference,
        /// and null or unknown boxes are ignored. Setting Text raises TextChanged, which parses the
        /// value back into the same nub.
        /// </summary>
        private void UpdateTextBox(TextBox textBox)
        {
            if (textBox == null)
                return;
            if (textBox == strictLeftTextBox)
            {
                textBox.Text = multiSlider.StrictLeft.ToString(ColorRangeEditorCommons.FloatFormat);
                return;
            }
            if (textBox == fuzzyLeftTextBox)
            {
                textBox.Text = multiSlider.FuzzyLeft.ToString(ColorRangeEditorCommons.FloatFormat);
                return;
            }
            if (textBox == fuzzyRightTextBox)
            {
                textBox.Text = multiSlider.FuzzyRight.ToString(ColorRangeEditorCommons.FloatFormat);
                return;
            }
            if (textBox == strictRightTextBox)
            {
                textBox.Text = multiSlider.StrictRight.ToString(ColorRangeEditorCommons.FloatFormat);
            }
        }

        private void UpdateButtonsState()
        {
            // At least two items are required, so removal can never empty the list;
            // removeButton_Click checks the same rule.
            removeButton.Enabled = listView.Items.Count > 1 && listView.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// For every integer hue 0 to 359, takes the highest saturation among states whose strict
        /// range contains it, with both ends inclusive; hues no range covers get saturation 0.
        /// Example: ranges 0–120 and 100–200 both cover hue 110, so the larger of their two
        /// saturations is used.
        /// </summary>
        private void UpdatePreviewOfAllRanges()
        {
            colorPreviewAll.CustomColors = new ColorCollection(Enumerable.Range(0, 360).Select(h =>
            {
                var saturation = states
                    .Where(x => x.StrictLeft <= h && x.StrictRight >= h)
                    .Select(state => ColorRangeEditorCommons.GetSaturation(h, state))
                    .DefaultIfEmpty(0)
                    .Max();
                return new HslColor(h, saturation, 0.5).ToRgbColor();
            }));
        }

        /// <summary>
        /// Runs on every nub change. It stores the new state in the selected slot, rebuilds that
        /// slot's tile, shows the single state in colorPreview and then the union of all states in
        /// colorPreviewAll.
        /// </summary>
        private void multiSlider_StateChanged(Slider sender, ColorRangeSliderStateChangedEventArgs args)
        {
            var state = args.State;
            if (listView.SelectedIndices.Count > 0)
            {
                var index = listView.SelectedIndices[0];
                states[index] = state;
                imageList.Images[index].Dispose();
                // The new tile goes in at the same index, so the item's ImageIndex stays valid.
                imageList.Images[index] = MakeStateTile(state);
                listView.Invalidate();
            }

            colorPreview.CustomColors = new ColorCollection(Enumerable.Range(0, 360).Select(h =>
            {
                var saturation = ColorRangeEditorCommons.GetSaturation(h, state);
                return new HslColor(h, saturation, 0.5).ToRgbColor();
            }));

            UpdatePreviewOfAllRanges();
            // Skipped while a text box has focus, so the box being typed in keeps the user's text.
            if (UpdateTextBoxesOnStateChange)
                UpdateTextBoxes();
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            UpdateTextBoxesOnStateChange = false;
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            UpdateTextBoxesOnStateChange = true;
        }

        /// <summary>
        /// Keeps focus in the box (cancels) until its text parses as a float with the same style
        /// and FloatFormat used everywhere else, so displayed and parsed values round-trip.
        /// </summary>
        private void TextBox_Validating(object sender, CancelEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                e.Cancel = !float.TryParse(textBox.Text, System.Globalization.NumberStyles.Float, ColorRangeEditorCommons.FloatFormat, out _);
            }
        }

        /// <summary>
        /// Replaces whatever was typed with the nub's current position once the value is accepted.
        /// </summary>
        private void TextBox_Validated(object sender, EventArgs e)
        {
            UpdateTextBox(sender as TextBox);
        }

        /// <summary>
        /// Moves the nub live as the user types. Text ending in a point is left unparsed until the
        /// next digit arrives, and unparsable text leaves the nub where it is.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            const string DecimalPointChar = ".";
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                if (textBox.Text.EndsWith(DecimalPointChar))
                    return;
                if (float.TryParse(textBox.Text, System.Globalization.NumberStyles.Float, ColorRangeEditorCommons.FloatFormat, out var result))
                {
                    if (sender == strictLeftTextBox)
                        multiSlider.StrictLeft = result;
                    else if (sender == fuzzyLeftTextBox)
                        multiSlider.FuzzyLeft = result;
                    else if (sender == fuzzyRightTextBox)
                        multiSlider.FuzzyRight = result;
                    else if (sender == strictRightTextBox)
                        multiSlider.StrictRight = result;
                }
            }
        }

        /// <summary>
        /// Accepts digits, control characters and a single decimal point. A second point, a minus
        /// sign or any letter is swallowed, so "12.5" can be typed but "12.5.", "-3" and "1e5"
        /// cannot.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            const string DecimalPointChar = ".";
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != DecimalPointChar[0] || (sender as TextBox).Text.IndexOf(DecimalPointChar[0]) > -1)
                    e.Handled = true;
            }
            else if (e.KeyChar == '\r')
            {
                // Enter is a control character, so it reaches this branch. It is consumed and the
                // text is refreshed from the nub.
                e.Handled = true;
                UpdateTextBox(sender as TextBox);
            }
        }

        /// <summary>
        /// Each wheel event adds or subtracts 5 regardless of Delta's size; for example, 30 with
        /// the wheel rolled forward becomes "35". Setting Text moves the nub through TextChanged,
        /// then UpdateTextBox shows the nub's resulting position.
        /// </summary>
        private void TextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            if (sender is TextBox textBox && 
                float.TryParse(textBox.Text, System.Globalization.NumberStyles.Float, ColorRangeEditorCommons.FloatFormat, out var result))
            {
                result += e.Delta > 0 ? 5 : -5;
                textBox.Text = result.ToString(ColorRangeEditorCommons.FloatFormat);
                UpdateTextBox(textBox);
            }
        }

        /// <summary>
        /// Loads the selected range into the slider. The editing group is disabled while nothing is
        /// selected, since slider edits would then have no slot in `states` to write to.
        /// </summary>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView.SelectedIndices.Count > 0)
            {
                var index = listView.SelectedIndices[0];
                multiSlider.UpdateState(states[index]);
            }
            editGroupBox.Enabled = listView.SelectedIndices.Count > 0;
            listView.Invalidate();
            UpdateButtonsState();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Positions 0, 120, 240 and 360 split the hue scale into thirds.
            var defaultState = new ColorRangeSliderState(0 * 120, 1 * 120, 2 * 120, 3 * 120);
            
            states.Add(defaultState);
            imageList.Images.Add(MakeStateTile(defaultState));
            listView.BeginUpdate();
            var index = states.Count - 1;
            // Item text and image index are both the new last index, and selecting the item loads
            // the new state into the slider.
            listView.Items.Add(index.ToString(), index).Selected = true;
            listView.EndUpdate();
            UpdateButtonsState();
        }

        /// <summary>
        /// Removes the selected range from all three parallel collections. Image indices of later
        /// items are decremented first, because removing the image shifts every later image down by
        /// one. Item texts are then rewritten from those indices so labels stay 0..n-1. Example:
        /// with items 0–3, removing 1 makes the old items 2 and 3 point to images 1 and 2 and read
        /// "1" and "2".
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            if (listView.Items.Count < 2 || listView.SelectedIndices.Count == 0)
                return;
            var index = listView.SelectedIndices[0];
            states.RemoveAt(index);
            listView.BeginUpdate();
            for (var i = index + 1; i < listView.Items.Count; ++i)
            {
                listView.Items[i].ImageIndex--;
            }
            listView.Items.RemoveAt(index);
            imageList.Images[index].Dispose();
            imageList.Images.RemoveAt(index);
            for (var i = index; i < listView.Items.Count; ++i)
            {
                listView.Items[i].Text = listView.Items[i].ImageIndex.ToString();
            }
            // Keeps the selection at the same position, or on the new last item when the last one
            // was removed: removing index 3 of 4 selects index 2.
            index = Math.Min(index, listView.Items.Count - 1);
            listView.Items[index].Selected = true;
            listView.EndUpdate();
            listView.Select();
            UpdateButtonsState();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Value is assigned before closing; the range check then happens in
            // ColorRangeEditorForm_FormClosing.
            Value = ColorRangeEditorCommons.SerializeValue(states);
            Close(DialogResult.OK);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        /// <summary>
        /// Only a user close with DialogResult OK is checked, so Cancel always closes. On failed
        /// validation the message from ValidateIntersections is shown and the close is cancelled.
        /// </summary>
        private void ColorRangeEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            string validationMessage;
            if (e.CloseReason == CloseReason.UserClosing &&
                DialogResult == DialogResult.OK &&
                !ColorRangeEditorCommons.ValidateIntersections(states, out validationMessage))
            {
                MessageBox.Show(this, validationMessage, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Centres each tile horizontally: dx is half the spare client width, e.g. (114 − 90) / 2 =
        /// 12. The selected item gets a focus rectangle inset by one pixel inside the tile.
        /// </summary>
        private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            var dx = (listView.ClientSize.Width - listView.TileSize.Width) / 2;
            var p = e.Bounds.Location;
            p.X += dx;
            e.Graphics.DrawImage(imageList.Images[e.Item.ImageIndex], p);
            if (e.Item.Selected)
            {
                var r = new Rectangle(
                    p.X + 1,
                    p.Y + 1,
                    listView.TileSize.Width - 2,
                    listView.TileSize.Height - 2);
                ControlPaint.DrawFocusRectangle(e.Graphics, r);
            }
        }

        /// <summary>
        /// The components container owns imageList, so disposing it here releases the tiles held in
        /// that list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the unchanged hue strip over colorPreview with multiSlider docked beneath them.
        /// The 10-pixel side panels match NubSize 10, keeping the nub markers within the width of
        /// the strips above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hueColorSliderOriginal = new Cyotek.Windows.Forms.HueColorSlider();
            this.colorPreview = new Cyotek.Windows.Forms.HueColorSlider();
            this.multiSlider = new ColorRangeSlider();
            this.resultGroupBox = new System.Windows.Forms.GroupBox();
            this.colorPreviewAll = new Cyotek.Windows.Forms.HueColorSlider();
            this.editGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.strictLeftTextBox = new System.Windows.Forms.TextBox();
            this.strictRightLabel = new System.Windows.Forms.Label();
            this.fuzzyLeftTextBox = new System.Windows.Forms.TextBox();
            this.fuzzyRightLabel = new System.Windows.Forms.Label();
            this.fuzzyRightTextBox = new System.Windows.Forms.TextBox();
            this.fuzzyLeftLabel = new System.Windows.Forms.Label();
            this.strictRightTextBox = new System.Windows.Forms.TextBox();
            this.strictLeftLabel = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.listGroupBox = new System.Windows.Forms.GroupBox();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.removeButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel5 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel6 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel7 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel8 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel content1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel10 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel12 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel buttonsPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel13 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel listButtonsPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel11 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel4 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            content1.SuspendLayout();
            this.resultGroupBox.SuspendLayout();
            panel10.SuspendLayout();
            panel12.SuspendLayout();
            this.editGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel9.SuspendLayout();
            buttonsPanel.SuspendLayout();
            panel13.SuspendLayout();
            this.listGroupBox.SuspendLayout();
            listButtonsPanel.SuspendLayout();
            panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(tableLayoutPanel2);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(this.multiSlider);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(381, 54);
            panel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.BackColor = System.Drawing.Color.Black;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(this.hueColorSliderOriginal, 0, 0);
            tableLayoutPanel2.Controls.Add(this.colorPreview, 0, 1);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(10, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel2.Size = new System.Drawing.Size(361, 43);
            tableLayoutPanel2.TabIndex = 2;
            // 
            // hueColorSliderOriginal
            // 
            this.hueColorSliderOriginal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hueColorSliderOriginal.Location = new System.Drawing.Point(0, 0);
            this.hueColorSliderOriginal.Margin = new System.Windows.Forms.Padding(0);
            this.hueColorSliderOriginal.Name = "hueColorSliderOriginal";
            this.hueColorSliderOriginal.NubStyle = Cyotek.Windows.Forms.ColorSliderNubStyle.None;
            this.hueColorSliderOriginal.Size = new System.Drawing.Size(361, 21);
            this.hueColorSliderOriginal.TabIndex = 1;
            this.hueColorSliderOriginal.TabStop = false;
            // 
            // colorPreview
            // 
            this.colorPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorPreview.Location = new System.Drawing.Point(0, 21);
            this.colorPreview.Margin = new System.Windows.Forms.Padding(0);
            this.colorPreview.Name = "colorPreview";
            this.colorPreview.NubStyle = Cyotek.Windows.Forms.ColorSliderNubStyle.None;
            this.colorPreview.Size = new System.Drawing.Size(361, 22);
            this.colorPreview.TabIndex = 0;
            this.colorPreview.TabStop = false;
            // 
            // panel2
            // 
            panel2.Dock = System.Windows.Forms.DockStyle.Right;
            panel2.Location = new System.Drawing.Point(371, 0);
            panel2.MaximumSize = new System.Drawing.Size(10, 100000000);
            panel2.MinimumSize = new System.Drawing.Size(10, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(10, 43);
            panel2.TabIndex = 0;
            // 
            // panel3
            // 
            panel3.Dock = System.Windows.Forms.DockStyle.Left;
            panel3.Location = new System.Drawing.Point(0, 0);
            panel3.MaximumSize = new System.Drawing.Size(10, 9999999);
            panel3.MinimumSize = new System.Drawing.Size(10, 0);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(10, 43);
            panel3.TabIndex = 1;
            // 
            // multiSlider
            // 
            this.multiSlider.CanUserAddNubs = false;
            this.multiSlider.CanUserReorderNubs = false;
            this.multiSlider.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.multiSlider.Location = new System.Drawing.Point(0, 43);
            this.multiSlider.Margin = new System.Windows.Forms.Padding(0);
            this.multiSlider.MaximumSize = new System.Drawing.Size(9999, 11);
            this.multiSlider.MinimumSize = new System.Drawing.Size(0, 11);
            this.multiSlider.Name = "multiSlider";
            this.multiSlider.NubSize = new System.Drawing.Size(10, 10);
            this.multiSlider.Size = new System.Drawing.Size(381, 11);
            this.multiSlider.TabIndex = 0;
            // 
            // panel5
            // 
            panel5.Dock = System.Windows.Forms.DockStyle.Left;
            panel5.Location = new System.Drawing.Point(0, 0);
            panel5.MaximumSize = new System.Drawing.Size(16, 9999999);
            panel5.MinimumSize = new System.Drawing.Size(16, 0);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(16, 246);
            panel5.TabIndex = 0;
            // 
            // panel6
            // 
            panel6.Dock = System.Windows.Forms.DockStyle.Right;
            panel6.Location = new System.Drawing.Point(547, 0);
            panel6.MaximumSize = new System.Drawing.Size(16, 9999999);
            panel6.MinimumSize = new System.Drawing.Size(16, 0);
            panel6.Name = "panel6";
            panel6.Size = new System.Drawing.Size(16, 246);
            panel6.TabIndex = 1;
            // 
            // panel7
            // 
            panel7.Dock = System.Windows.Forms.DockStyle.Top;
            panel7.Location = new System.Drawing.Point(16, 0);
            panel7.MaximumSize = new System.Drawing.Size(9999999, 16);
            panel7.MinimumSize = new System.Drawing.Size(0, 16);
            panel7.Name = "panel7";
            panel7.Size = new System.Drawing.Size(531, 16);
            panel7.TabIndex = 2;
            // 
            // panel8
            // 
            panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel8.Location = new System.Drawing.Point(16, 230);
            panel8.MaximumSize = new System.Drawing.Size(9999999, 16);
            panel8.MinimumSize = new System.Drawing.Size(0, 16);
            panel8.Name = "panel8";
            panel8.Size = new System.Drawing.Size(531, 16);
            panel8.TabIndex = 3;
            // 
            // content1
            // 
            content1.Controls.Add(this.resultGroupBox);
            content1.Controls.Add(panel10);
            content1.Dock = System.Windows.Forms.DockStyle.Fill;
            content1.Location = new System.Drawing.Point(16, 16);
            content1.Name = "content1";
            content1.Size = new System.Drawing.Size(531, 214);
            content1.TabIndex = 4;
            // 
            // resultGroupBox
            // 
            this.resultGroupBox.Controls.Add(this.colorPreviewAll);
            this.resultGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultGroupBox.Location = new System.Drawing.Point(0, 0);
            this.resultGroupBox.Name = "resultGroupBox";
            this.resultGroupBox.Size = new System.Drawing.Size(531, 47);
            this.resultGroupBox.TabIndex = 15;
            this.resultGroupBox.TabStop = false;
            this.resultGroupBox.Text = "Общий результат";
            // 
            // colorPreviewAll
            // 
            this.colorPreviewAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorPreviewAll.Location = new System.Drawing.Point(3, 16);
            this.colorPreviewAll.Margin = new System.Windows.Forms.Padding(0);
            this.colorPreviewAll.Name = "colorPreviewAll";
            this.colorPreviewAll.NubStyle = Cyotek.Windows.Forms.ColorSliderNubStyle.None;
            this.colorPreviewAll.Size = new System.Drawing.Size(525, 28);
            this.colorPreviewAll.TabIndex = 2;
            this.colorPreviewAll.TabStop = false;
            // 
            // panel10
            // 
            panel10.Controls.Add(panel12);
            panel10.Controls.Add(buttonsPanel);
            panel10.Controls.Add(panel13);
            panel10.Controls.Add(panel11);
            panel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel10.Location = new System.Drawing.Point(0, 47);
            panel10.Name = "panel10";
            panel10.Size = new System.Drawing.Size(531, 167);
            panel10.TabIndex = 15;
            // 
            // panel12
            // 
            panel12.Controls.Add(this.editGroupBox);
            panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            panel12.Location = new System.Drawing.Point(144, 8);
            panel12.Name = "panel12";
            panel12.Size = new System.Drawing.Size(387, 136);
            panel12.TabIndex = 1;
            // 
            // editGroupBox
            // 
            this.editGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.editGroupBox.Controls.Add(this.panel9);
            this.editGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editGroupBox.Location = new System.Drawing.Point(0, 0);
            this.editGroupBox.Name = "editGroupBox";
            this.editGroupBox.Size = new System.Drawing.Size(387, 136);
            this.editGroupBox.TabIndex = 0;
            this.editGroupBox.TabStop = false;
            this.editGroupBox.Text = "Выбранный диапазон";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.strictLeftTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.strictRightLabel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.fuzzyLeftTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.fuzzyRightLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.fuzzyRightTextBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.fuzzyLeftLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.strictRightTextBox, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.strictLeftLabel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 70);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(381, 52);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // strictLeftTextBox
            // 
            this.strictLeftTextBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.strictLeftTextBox.Location = new System.Drawing.Point(15, 29);
            this.strictLeftTextBox.Name = "strictLeftTextBox";
            this.strictLeftTextBox.Size = new System.Drawing.Size(65, 20);
            this.strictLeftTextBox.TabIndex = 0;
            this.strictLeftTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.strictLeftTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this.strictLeftTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.strictLeftTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
            this.strictLeftTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            this.strictLeftTextBox.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // strictRightLabel
            // 
            this.strictRightLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.strictRightLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.strictRightLabel.Location = new System.Drawing.Point(288, 0);
            this.strictRightLabel.Name = "strictRightLabel";
            this.strictRightLabel.Size = new System.Drawing.Size(90, 26);
            this.strictRightLabel.TabIndex = 7;
            this.strictRightLabel.Text = "Правая граница";
            this.strictRightLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // fuzzyLeftTextBox
            // 
            this.fuzzyLeftTextBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fuzzyLeftTextBox.Location = new System.Drawing.Point(110, 29);
            this.fuzzyLeftTextBox.Name = "fuzzyLeftTextBox";
            this.fuzzyLeftTextBox.Size = new System.Drawing.Size(65, 20);
            this.fuzzyLeftTextBox.TabIndex = 1;
            this.fuzzyLeftTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.fuzzyLeftTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this.fuzzyLeftTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.fuzzyLeftTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
            this.fuzzyLeftTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            this.fuzzyLeftTextBox.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // fuzzyRightLabel
            // 
            this.fuzzyRightLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fuzzyRightLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.fuzzyRightLabel.Location = new System.Drawing.Point(193, 0);
            this.fuzzyRightLabel.Name = "fuzzyRightLabel";
            this.fuzzyRightLabel.Size = new System.Drawing.Size(89, 26);
            this.fuzzyRightLabel.TabIndex = 6;
            this.fuzzyRightLabel.Text = "Правый порог";
            this.fuzzyRightLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // fuzzyRightTextBox
            // 
            this.fuzzyRightTextBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fuzzyRightTextBox.Location = new System.Drawing.Point(205, 29);
            this.fuzzyRightTextBox.Name = "fuzzyRightTextBox";
            this.fuzzyRightTextBox.Size = new System.Drawing.Size(65, 20);
            this.fuzzyRightTextBox.TabIndex = 2;
            this.fuzzyRightTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.fuzzyRightTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this.fuzzyRightTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.fuzzyRightTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
            this.fuzzyRightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            this.fuzzyRightTextBox.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // fuzzyLeftLabel
            // 
            this.fuzzyLeftLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fuzzyLeftLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.fuzzyLeftLabel.Location = new System.Drawing.Point(98, 0);
            this.fuzzyLeftLabel.Name = "fuzzyLeftLabel";
            this.fuzzyLeftLabel.Size = new System.Drawing.Size(89, 26);
            this.fuzzyLeftLabel.TabIndex = 5;
            this.fuzzyLeftLabel.Text = "Левый порог";
            this.fuzzyLeftLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // strictRightTextBox
            // 
            this.strictRightTextBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.strictRightTextBox.Location = new System.Drawing.Point(299, 29);
            this.strictRightTextBox.Name = "strictRightTextBox";
            this.strictRightTextBox.Size = new System.Drawing.Size(68, 20);
            this.strictRightTextBox.TabIndex = 3;
            this.strictRightTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.strictRightTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this.strictRightTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.strictRightTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
            this.strictRightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            this.strictRightTextBox.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // strictLeftLabel
            // 
            this.strictLeftLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.strictLeftLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.strictLeftLabel.Location = new System.Drawing.Point(3, 0);
            this.strictLeftLabel.Name = "strictLeftLabel";
            this.strictLeftLabel.Size = new System.Drawing.Size(89, 26);
            this.strictLeftLabel.TabIndex = 4;
            this.strictLeftLabel.Text = "Левая граница";
            this.strictLeftLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(panel1);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(3, 16);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(381, 54);
            this.panel9.TabIndex = 0;
            // 
            // buttonsPanel
            // 
            buttonsPanel.Controls.Add(this.cancelButton);
            buttonsPanel.Controls.Add(this.okButton);
            buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonsPanel.Location = new System.Drawing.Point(144, 144);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Size = new System.Drawing.Size(387, 23);
            buttonsPanel.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(312, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(231, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // panel13
            // 
            panel13.Controls.Add(this.listGroupBox);
            panel13.Dock = System.Windows.Forms.DockStyle.Left;
            panel13.Location = new System.Drawing.Point(0, 8);
            panel13.Name = "panel13";
            panel13.Size = new System.Drawing.Size(144, 159);
            panel13.TabIndex = 0;
            // 
            // listGroupBox
            // 
            this.listGroupBox.Controls.Add(this.listView);
            this.listGroupBox.Controls.Add(listButtonsPanel);
            this.listGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listGroupBox.Location = new System.Drawing.Point(0, 0);
            this.listGroupBox.Name = "listGroupBox";
            this.listGroupBox.Size = new System.Drawing.Size(144, 159);
            this.listGroupBox.TabIndex = 0;
            this.listGroupBox.TabStop = false;
            this.listGroupBox.Text = "Цвета";
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.imageList;
            this.listView.Location = new System.Drawing.Point(3, 16);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(114, 140);
            this.listView.TabIndex = 0;
            this.listView.TileSize = new System.Drawing.Size(90, 20);
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Tile;
            this.listView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(60, 20);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // listButtonsPanel
            // 
            listButtonsPanel.Controls.Add(this.removeButton);
            listButtonsPanel.Controls.Add(this.addButton);
            listButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            listButtonsPanel.Location = new System.Drawing.Point(117, 16);
            listButtonsPanel.Name = "listButtonsPanel";
            listButtonsPanel.Size = new System.Drawing.Size(24, 140);
            listButtonsPanel.TabIndex = 5;
            // 
            // removeButton
            // 
            this.removeButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.removeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.removeButton.Location = new System.Drawing.Point(0, 27);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(24, 27);
            this.removeButton.TabIndex = 1;
            this.removeButton.Text = "-";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // addButton
            // 
            this.addButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.addButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.addButton.Location = new System.Drawing.Point(0, 0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(24, 27);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "+";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // panel11
            // 
            panel11.Dock = System.Windows.Forms.DockStyle.Top;
            panel11.Location = new System.Drawing.Point(0, 0);
            panel11.Name = "panel11";
            panel11.Size = new System.Drawing.Size(531, 8);
            panel11.TabIndex = 0;
            // 
            // panel4
            // 
            panel4.Controls.Add(content1);
            panel4.Controls.Add(panel8);
            panel4.Controls.Add(panel7);
            panel4.Controls.Add(panel6);
            panel4.Controls.Add(panel5);
            panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            panel4.Location = new System.Drawing.Point(0, 0);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(563, 246);
            panel4.TabIndex = 14;
            // 
            // ColorRangeEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(563, 246);
            this.Controls.Add(panel4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.GoogleAnalyticsScreenName = "ColorRangeEditor";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(419, 228);
            this.Name = "ColorRangeEditorForm";
            this.Text = "ColorRangeEditorForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColorRangeEditorForm_FormClosing);
            panel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            content1.ResumeLayout(false);
            this.resultGroupBox.ResumeLayout(false);
            panel10.ResumeLayout(false);
            panel12.ResumeLayout(false);
            this.editGroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel9.ResumeLayout(false);
            buttonsPanel.ResumeLayout(false);
            panel13.ResumeLayout(false);
            this.listGroupBox.ResumeLayout(false);
            listButtonsPanel.ResumeLayout(false);
            panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container that owns imageList and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Cyotek.Windows.Forms.HueColorSlider colorPreview;
        private ColorRangeSlider multiSlider;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox strictLeftTextBox;
        private System.Windows.Forms.TextBox fuzzyLeftTextBox;
        private System.Windows.Forms.TextBox fuzzyRightTextBox;
        private System.Windows.Forms.TextBox strictRightTextBox;
        private System.Windows.Forms.Label strictLeftLabel;
        private System.Windows.Forms.Label fuzzyLeftLabel;
        private System.Windows.Forms.Label fuzzyRightLabel;
        private System.Windows.Forms.Label strictRightLabel;
        private Cyotek.Windows.Forms.HueColorSlider hueColorSliderOriginal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private Cyotek.Windows.Forms.HueColorSlider colorPreviewAll;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.GroupBox resultGroupBox;
        private System.Windows.Forms.GroupBox listGroupBox;
        private System.Windows.Forms.GroupBox editGroupBox;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        /// <summary>
        /// Four-nub slider whose nub indices 0, 1, 2 and 3 hold StrictLeft, FuzzyLeft, FuzzyRight
        /// and StrictRight; user adding and reordering of nubs is turned off in the designer.
        /// </summary>
        private class ColorRangeSlider : Slider
        {
            public const int ColorRangeNubCount = 4;

            public float StrictLeft
            {
                get => GetNubLocation(0);
                set => SetNubLocation(0, value);
            }

            public float FuzzyLeft
            {
                get => GetNubLocation(1);
                set => SetNubLocation(1, value);
            }

            public float FuzzyRight
            {
                get => GetNubLocation(2);
                set => SetNubLocation(2, value);
            }

            public float StrictRight
            {
                get => GetNubLocation(3);
                set => SetNubLocation(3, value);
            }

            /// <summary>
            /// Wraps the base slider's state in a ColorRangeSliderState.
            /// </summary>
            public ColorRangeSliderState GetState()
            {
                return new ColorRangeSliderState(base.GetState());
            }
            public delegate void ColorRangeSliderStateChangedEventHandler(Slider sender, ColorRangeSliderStateChangedEventArgs args);
            public event ColorRangeSliderStateChangedEventHandler StateChanged;

            /// <summary>
            /// Turns the base notification into the typed StateChanged event, passing a state built
            /// at the moment of the change.
            /// </summary>
            protected override void OnStateChanged()
            {
                StateChanged?.Invoke(this, new ColorRangeSliderStateChangedEventArgs(GetState()));
            }

            /// <summary>
            /// Nubs 0 and 3 get dark red strict-bound triangles and nubs 1 and 2 dark blue fuzzy
            /// triangles; the selected flag does not change the image.
            /// </summary>
            protected override Image DrawNub(NubControl nub, bool selected)
            {
                Image image;
                switch (nub.Index)
                {
                    case 0:
                        image = CreateStrictBoundImage(left: true, size: nub.Size);
                        break;
                    case 3:
                        image = CreateStrictBoundImage(left: false, size: nub.Size);
                        break;
                    default:
                        image = CreateFuzzyBoundImage(size: nub.Size);
                        break;
                }
                return image;
            }

            /// <summary>
            /// Right-angled triangle one pixel larger than the nub. Its vertical edge is on the
            /// right (x = Width) for the left bound and on the left (x = 0) for the right bound.
            /// </summary>
            private Image CreateStrictBoundImage(bool left, Size size)
            {
                var bitmap = new Bitmap(width: size.Width + 1, height: size.Height + 1);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    Point[] points;
                    if (left)
                    {
                        points = new[]
                        {
                            new Point(x: 0, y: 0),
                            new Point(x: size.Width, y: 0),
                            new Point(x: size.Width, y: size.Height)
                        };
                    }
                    else
                    {
                        points = new[]
                        {
                            new Point(x: 0, y: 0),
                            new Point(x: size.Width, y: 0),
                            new Point(x: 0, y: size.Height)
                        };
                    }

                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    using (Brush brush = new SolidBrush(Color.DarkRed))
                    {
                        graphics.FillPolygon(brush, points);
                    }
                }
                return bitmap;
            }

            /// <summary>
            /// Upward triangle with its apex at the top centre, x = Width / 2.
            /// </summary>
            private Image CreateFuzzyBoundImage(Size size)
            {
                var bitmap = new Bitmap(width: size.Width, height: size.Height);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    var points = new[]
                    {
                        new Point(x: 0, y: size.Height),
                        new Point(x: size.Width / 2, y: 0),
                        new Point(x: size.Width, y: size.Height)
                    };

                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    using (Brush brush = new SolidBrush(Color.DarkBlue))
                    {
                        graphics.FillPolygon(brush, points);
                    }
                }
                return bitmap;
            }

            /// <summary>
            /// Offsets match where each image's marking edge or point sits: Width for the left
            /// bound's right-hand edge, 0 for the right bound's left-hand edge, and Width / 2 for
            /// the fuzzy apex.
            /// </summary>
            protected override int GetNubOffset(NubControl nub)
            {
                int offset;
                switch (nub.Index)
                {
                    case 0:
                        offset = NubSize.Width;
                        break;
                    case 3:
                        offset = 0;
                        break;
                    default:
                        offset = NubSize.Width / 2;
                        break;
                }
                return offset;
            }
        }
    }
}
