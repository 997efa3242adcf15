/*
 * Handles the editor's interaction: selecting, adding and removing lights, dragging a light's
 * handles on the preview image, picking reflection and texture images, and closing with OK or
 * Cancel. The mouse handlers share mouseDown, specialPointIndex and previousMousePoint. MouseDown
 * picks the handle under the cursor, MouseMove drags it, and MouseUp ends the drag. Changes made
 * in a batch run under a previewUpdateLocker guard so they do not each render, and one
 * UpdatePreview follows once the guard is disposed.
 */
#pragma warning disable CA1861
using ControlLibrary;
using CoreUI.Windows;
using Cyotek.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Windows.Win32.UI.WindowsAndMessaging;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.CustomUI;

partial class LightArtistEditorForm
{
    protected override CreateParams CreateParams
    {
        get
        {
            var cp = base.CreateParams;
            // The window class created for this form has no close button.
            cp.ClassStyle |= (int)WNDCLASS_STYLES.CS_NOCLOSE;
            return cp;
        }
    }

    /// <summary>
    /// Dragging only acts while specialPointIndex is at least 0, that is after MouseDown hit a
    /// handle.
    /// </summary>
    private void ImageBox_MouseMove(object? sender, MouseEventArgs e)
    {
        if (listBox1.SelectedIndices.Count == 0) return;

        var currentIndex = listBox1.SelectedIndex;
        var currentSource = lightArtistViewModel!.LightSources[currentIndex];

        var imageBox = previewControl.GetImageView().ImageBox;
        // The move cursor shows over a handle or while any button is held, as a hint that the
        // point can be dragged.
        if (mouseDown || painter.IsInsideSpecialPoint(e.Location, currentSource.Type))
            imageBox.Cursor = Cursors.SizeAll;
        else
            imageBox.Cursor = Cursors.Default;

        if (specialPointIndex >= 0)
        {
            using (previewUpdateLocker.CreateGuard())
            {
                // With Ctrl held, the whole light moves by the mouse's step in image pixels as a
                // fraction of the image size. For example, with a 1000-pixel-wide image and a
                // 50-pixel step, X grows by 0.05. Z is kept.
                var moveWholeSource = (Control.ModifierKeys & Keys.Control) != 0;
                if (moveWholeSource)
                {
                    var oldPos = currentSource.Position;
                    var imagePos = imageBox.PointToImage(e.Location);
                    var previousImagePos = imageBox.PointToImage(previousMousePoint);
                    var delta = new Point(imagePos.X - previousImagePos.X, imagePos.Y - previousImagePos.Y);
                    var newPos = new Point3F(
                        oldPos.X + ((float)delta.X / imageBox.Image.Width),
                        oldPos.Y + ((float)delta.Y / imageBox.Image.Height),
                        currentSource.Position.Z);
                    currentSource.Position = newPos;
                }
                else
                    painter.UpdateSpecialPoint(specialPointIndex, e.Location, imageBox, currentSource);

                // Redraws the handles at once; the render itself waits until the guard is
                // disposed.
                imageBox.Refresh();
            }
            UpdatePreview();
        }

        // Stored on every move, dragging or not, so the next Ctrl step is measured from the last
        // event.
        previousMousePoint = e.Location;
    }

    /// <summary>
    /// Ends any drag. It gives panning and zooming back to the image box, and the empty rectangle
    /// lifts the cursor clip set in MouseDown.
    /// </summary>
    private void ImageBox_MouseUp(object? sender, MouseEventArgs e)
    {
        mouseDown = false;
        specialPointIndex = -1;
        var imageBox = previewControl.GetImageView().ImageBox;
        imageBox.PanMode = ImageBoxPanMode.Both;
        imageBox.AllowZoom = true;
        Cursor.Clip = new Rectangle(0, 0, 0, 0);
    }

    private void ImageBox_MouseDown(object? sender, MouseEventArgs e)
    {
        // Set before the selection check, so the move cursor also shows while panning with no
        // light selected.
        mouseDown = true;
        if (listBox1.SelectedIndices.Count == 0) return;

        var currentIndex = listBox1.SelectedIndex;
        var currentSource = LightArtistData.LightSources[currentIndex];
        previousMousePoint = e.Location;
        // A negative index means no handle was hit, and the image box keeps panning as usual.
        specialPointIndex = painter.GetSpecialPointIndex(e.Location, currentSource.Type);
        if (specialPointIndex >= 0)
        {
            var imageBox = previewControl.GetImageView().ImageBox;
            // Keeps the cursor inside the image box, and turns off pan and zoom, so that the drag
            // moves the handle instead of the view.
            Cursor.Clip = imageBox.RectangleToScreen(new Rectangle(Point.Empty, imageBox.ClientSize));
            imageBox.PanMode = ImageBoxPanMode.None;
            imageBox.AllowZoom = false;
        }
    }

    /// <summary>
    /// Rebinds the per-light editors to the selected light. With no selection it binds an empty
    /// array, so they show no item. The enablement is set to match, the handles are redrawn, and a
    /// single preview follows.
    /// </summary>
    private void UpdateCurrentLightSource()
    {
        using (previewUpdateLocker.CreateGuard())
        {
            var index = listBox1.SelectedIndex;
            LightArtistEditorInternals.LightSourceViewModel? lsvm = null;

            var selected = index >= 0;
            if (selected)
            {
                lsvm = lightArtistViewModel!.LightSources[index];
                lightSourceBindingSource.DataSource = lsvm;
            }
            else
            {
                lightSourceBindingSource.DataSource = new LightArtistEditorInternals.LightSourceViewModel[] { };
            }

            UpdateLightSourceControls(selected, lsvm);
            previewControl.GetImageView().ImageBox.Refresh();
        }
        UpdatePreview();
    }

    private void listBox1_SelectedIndexChanged(object? sender, EventArgs e)
    {
        var index = listBox1.SelectedIndex;
        // prevIndex filters out repeated events for the same index, so the editors are not rebound
        // needlessly.
        if (index == prevIndex) return;

        prevIndex = index;
        UpdateCurrentLightSource();
    }

    private void addButton_Click(object? sender, EventArgs e)
    {
        // Detaching and rebinding the list forces it to show the item that was just added. The display member is set
        // first: Mono's list drops its selection, unannounced, when it is set on a bound list.
        listBox1.DataSource = null;
        lightArtistViewModel!.AddNew();
        listBox1.DisplayMember = "Name";
        listBox1.DataSource = lightArtistViewModel.LightSources;
    }

    private void removeButton_Click(object? sender, EventArgs e)
    {
        if (listBox1.SelectedIndices.Count > 0)
        {
            // SelectedIndex is read again after the removal, because the list has already moved
            // its selection. Storing it in prevIndex keeps a later event for that index from
            // rebinding a second time.
            lightArtistViewModel!.RemoveAt(listBox1.SelectedIndex);
            prevIndex = listBox1.SelectedIndex;
            UpdateCurrentLightSource();
        }
    }

    private void SourceTypeRadioButton_CheckedChanged(object? sender, EventArgs e)
    {
        // Switching type unchecks one button and checks another; only the checked one renders, so
        // each switch gives one preview.
        if (((RadioButton)sender!).Checked)
            UpdatePreview();
    }

    private void customImageView1_ImageBoxPaint(object? sender, PaintEventArgs e)
    {
        if (listBox1.SelectedIndices.Count > 0)
        {
            var currentIndex = listBox1.SelectedIndex;
            var currentSource = LightArtistData.LightSources[currentIndex];

            // Handle rectangles are recomputed from the image box and the light on each paint, and
            // then drawn for the light's type.
            painter.UpdateRectangles(previewControl.GetImageView().ImageBox, currentSource);

            painter.Draw(e.Graphics, currentSource.Type);
        }
    }

    private void ValueChangedToUpdatePreview(object? sender, EventArgs e)
    {
        // Used where a value changes only the render and not the drawn handles.
        UpdatePreview();
    }

    /// <summary>Height, divergence and intensity move the drawn handles as well as change the render.</summary>
    private void ValueChangedHandler(object? sender, EventArgs e)
    {
        previewControl.GetImageView().ImageBox.Refresh();
        UpdatePreview();
    }

    private void cancelButton_Click(object? sender, EventArgs e)
    {
        // Value is left untouched, so the caller keeps its original data.
        Close(DialogResult.Cancel);
    }

    private void okButton_Click(object? sender, EventArgs e)
    {
        // Hands back the edited clone; until OK, the caller's object stays unchanged.
        Value = LightArtistData;
        Close(DialogResult.OK);
    }

    private void reflectionImage_Click(object? sender, EventArgs e)
    {
        // Both the stored image layer and the preview change only when the picker was accepted.
        if (TryUpdateSelectedImage(reflectionImage, lightArtistViewModel!.ReflectBitmapInfo, out var result))
        {
            lightArtistViewModel.ReflectBitmapInfo = result;
            UpdatePreview();
        }
    }

    private void landscapeImage_Click(object? sender, EventArgs e)
    {
        if (TryUpdateSelectedImage(landscapeImage, lightArtistViewModel!.LandscapeBitmapInfo, out var result))
        {
            lightArtistViewModel.LandscapeBitmapInfo = result;
            UpdatePreview();
        }
    }

    /// <summary>
    /// Shows the image picker as a modal dialog over this form. On OK, the old picture is disposed
    /// and cleared before a new one is loaded from the layer's PNG path. On any other result
    /// nothing changes and false is returned.
    /// </summary>
    private bool TryUpdateSelectedImage(PictureBox pictureBox, TemplateLayerInfoBase? oldValue, [NotNullWhen(returnValue: true)] out TemplateImageLayerInfo? result)
    {
        using var imagePicker = new ImagePicker(oldValue, Context, serviceProvider)
        {
            StartPosition = FormStartPosition.CenterParent
        };
            
        if (imagePicker.ShowDialog(this) == DialogResult.OK)
        {
            if (pictureBox.Image is not null)
            {
                pictureBox.Image.Dispose();
                pictureBox.Image = null;
            }
                
            result = (TemplateImageLayerInfo?)imagePicker.Value;
            if (result is not null)
                pictureBox.Image = ImageUtils.LocklessLoadImage(result.LayerPngPath);

            return true;
        }

        result = null;

        return false;
    }
}
