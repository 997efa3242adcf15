/*
 * A modal dialog for picking one image layer from a grid of thumbnails, created through Create as
 * a value editor. The constructor builds and localizes the controls, then takes the layers from an
 * IItemsProvider service if one is registered, else from the edited SQMethodBase's parent image.
 * It fills the list view and preselects the layer whose persistent id matches the current value.
 * On OK, the chosen layer object goes into Value, or null when the property's
 * ImagePickerSettingsAttribute allows an empty selection; otherwise an error is shown and the
 * dialog stays open.
 */
using PhotoTestTool2.Core;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using System.ComponentModel;
using Windows.Win32.UI.WindowsAndMessaging;

namespace PhotoTestTool2.CustomUI;

public class ImagePicker : FormWithValue, IFormWithValue<ImagePicker>
{
    private readonly ImagePickerSettingsAttribute settings;
    private IContainer components;
    private Panel buttonsPanel;
    private ListView listView;
    private Button okButton;
    private Button cancelButton;
    private ImageList imageList;
    private Label imageInsertionInfoLabel;
    public static ImagePicker Create(object value, ITypeDescriptorContext context, IServiceProvider provider)
    {
        return new ImagePicker(value, context, provider);
    }

    public ImagePicker(object value, ITypeDescriptorContext context, IServiceProvider provider) : base(value, context, provider)
    {
        InitializeComponent();
        LocalizeComponent();

        // Scales the designer's 256x256 logical size to device pixels before any thumbnail is
        // generated, so thumbnails are rendered at the final size (for example 384x384 at 150%
        // scaling).
        imageList.ImageSize = LogicalToDeviceUnits( imageList.ImageSize);

        var imageLayersProvider = (IItemsProvider<TemplateImageLayerInfo>?)provider.GetService(typeof(IItemsProvider<TemplateImageLayerInfo>));
        // The service provider wins over the context instance; if neither yields layers,
        // construction fails with an ArgumentException.
        var layers = imageLayersProvider?.GetItems() ??
            (context.Instance as SQMethodBase)?.UserImage.Parent.ImageLayers ?? 
            throw new ArgumentException("Unsupported instance and no IItemsProvider provided");


        settings = GetEditorSettings(context);

        var currentValue = (TemplateImageLayerInfo?)value;
        foreach(var img in layers)
        {
            var imgPath = img.LayerPngPath;
            var label = img.Name;
            var thumb = ImageUtils.GetThumbnailImage(imgPath, imageList.ImageSize, true, true)!;
            // The PNG path is the image key, and the list item below refers to its thumbnail by
            // that same key.
            imageList.Images.Add(imgPath, thumb);
            var li = listView.Items.Add(label, imgPath);
            // Matching uses LayerPersistentId, not object identity, so an equal layer from a fresh
            // list is still preselected.
            li.Selected = currentValue is not null && img.LayerPersistentId == currentValue.LayerPersistentId;
            // The layer object rides in Tag so okButton_Click can return it as the value.
            li.Tag = img;
        }
    }

    private static ImagePickerSettingsAttribute GetEditorSettings(ITypeDescriptorContext? context)
    {
        // Settings come from the attribute on the edited property; without one, a default instance
        // is used.
        return (ImagePickerSettingsAttribute?)context?.PropertyDescriptor?.Attributes[typeof(ImagePickerSettingsAttribute)] 
            ?? new ImagePickerSettingsAttribute();
    }

    private void LocalizeComponent()
    {
        Text = StringResources.ImagePicker_FormName;
        okButton.Text = StringResources.FormButtonOK;
        cancelButton.Text = StringResources.FormButtonCancel;
        imageInsertionInfoLabel.Text = StringResources.ImagePicker_ImageCreationInfo;
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            // The form's window class has no close button.
            cp.ClassStyle = cp.ClassStyle | (int)WNDCLASS_STYLES.CS_NOCLOSE;
            return cp;
        }
    }
    private void okButton_Click(object sender, EventArgs e)
    {
        // MultiSelect is off, so at most one item can be selected here.
        if (listView.SelectedIndices.Count > 0)
        {
            ListViewItem li = listView.SelectedItems[0];
            this.Value = li.Tag;
        }
        else if(settings.AllowEmptySelection)
        {
            Value = null;
        }
        else
        {
            MessageBox.Show(this, StringResources.ImagePickerNoSelectionErroMsg, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            // Returning here skips Close, so the user can still choose a layer.
            return;
        }

        Close(DialogResult.OK);
    }
    private void cancelButton_Click(object sender, EventArgs e)
    {
        Close(DialogResult.Cancel);
    }

    protected override void Dispose( bool disposing )
    {
        if( disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
        components = new Container();
        listView = new ListView();
        imageList = new ImageList(components);
        buttonsPanel = new Panel();
        imageInsertionInfoLabel = new Label();
        okButton = new Button();
        cancelButton = new Button();
        Panel panel1 = new Panel();
        Panel panel2 = new Panel();
        Panel panel3 = new Panel();
        Panel panel4 = new Panel();
        Panel panel5 = new Panel();
        Panel panel7 = new Panel();
        Panel panel6 = new Panel();
        Panel panel9 = new Panel();
        Panel panel8 = new Panel();
        panel5.SuspendLayout();
        panel7.SuspendLayout();
        buttonsPanel.SuspendLayout();
        SuspendLayout();
        // 
        // panel1
        // 
        panel1.Dock = DockStyle.Right;
        panel1.Location = new Point(663, 0);
        panel1.Name = "panel1";
        panel1.Size = new Size(8, 385);
        panel1.TabIndex = 0;
        // 
        // panel2
        // 
        panel2.Dock = DockStyle.Left;
        panel2.Location = new Point(0, 0);
        panel2.Name = "panel2";
        panel2.Size = new Size(8, 385);
        panel2.TabIndex = 1;
        // 
        // panel3
        // 
        panel3.Dock = DockStyle.Top;
        panel3.Location = new Point(8, 0);
        panel3.Name = "panel3";
        panel3.Size = new Size(655, 8);
        panel3.TabIndex = 2;
        // 
        // panel4
        // 
        panel4.Dock = DockStyle.Bottom;
        panel4.Location = new Point(8, 377);
        panel4.Name = "panel4";
        panel4.Size = new Size(655, 8);
        panel4.TabIndex = 3;
        // 
        // panel5
        // 
        panel5.Controls.Add(panel7);
        panel5.Controls.Add(panel6);
        panel5.Controls.Add(buttonsPanel);
        panel5.Dock = DockStyle.Fill;
        panel5.Location = new Point(8, 8);
        panel5.Name = "panel5";
        panel5.Size = new Size(655, 369);
        panel5.TabIndex = 4;
        // 
        // panel7
        // 
        panel7.Controls.Add(listView);
        panel7.Dock = DockStyle.Fill;
        panel7.Location = new Point(0, 0);
        panel7.Name = "panel7";
        panel7.Size = new Size(655, 334);
        panel7.TabIndex = 5;
        // 
        // listView
        // 
        listView.Dock = DockStyle.Fill;
        listView.HideSelection = false;
        listView.LargeImageList = imageList;
        listView.Location = new Point(0, 0);
        listView.MultiSelect = false;
        listView.Name = "listView";
        listView.Size = new Size(655, 334);
        listView.TabIndex = 0;
        listView.UseCompatibleStateImageBehavior = false;
        // 
        // imageList
        // 
        imageList.ColorDepth = ColorDepth.Depth8Bit;
        imageList.ImageSize = new Size(256, 256);
        imageList.TransparentColor = Color.Transparent;
        // 
        // panel6
        // 
        panel6.Dock = DockStyle.Bottom;
        panel6.Location = new Point(0, 334);
        panel6.Name = "panel6";
        panel6.Size = new Size(655, 8);
        panel6.TabIndex = 4;
        // 
        // buttonsPanel
        // 
        buttonsPanel.Controls.Add(imageInsertionInfoLabel);
        buttonsPanel.Controls.Add(panel9);
        buttonsPanel.Controls.Add(okButton);
        buttonsPanel.Controls.Add(panel8);
        buttonsPanel.Controls.Add(cancelButton);
        buttonsPanel.Dock = DockStyle.Bottom;
        buttonsPanel.Location = new Point(0, 342);
        buttonsPanel.Name = "buttonsPanel";
        buttonsPanel.Size = new Size(655, 27);
        buttonsPanel.TabIndex = 0;
        // 
        // imageInsertionInfoLabel
        // 
        imageInsertionInfoLabel.Dock = DockStyle.Fill;
        imageInsertionInfoLabel.Location = new Point(0, 0);
        imageInsertionInfoLabel.Name = "imageInsertionInfoLabel";
        imageInsertionInfoLabel.Size = new Size(489, 27);
        imageInsertionInfoLabel.TabIndex = 4;
        imageInsertionInfoLabel.Text = "You can add new Image using Insert menu in the main window";
        // 
        // panel9
        // 
        panel9.Dock = DockStyle.Right;
        panel9.Location = new Point(489, 0);
        panel9.Name = "panel9";
        panel9.Size = new Size(8, 27);
        panel9.TabIndex = 3;
        // 
        // okButton
        // 
        okButton.Dock = DockStyle.Right;
        okButton.Location = new Point(497, 0);
        okButton.Name = "okButton";
        okButton.Size = new Size(75, 27);
        okButton.TabIndex = 2;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += okButton_Click;
        // 
        // panel8
        // 
        panel8.Dock = DockStyle.Right;
        panel8.Location = new Point(572, 0);
        panel8.Name = "panel8";
        panel8.Size = new Size(8, 27);
        panel8.TabIndex = 1;
        // 
        // cancelButton
        // 
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Dock = DockStyle.Right;
        cancelButton.Location = new Point(580, 0);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(75, 27);
        cancelButton.TabIndex = 0;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += cancelButton_Click;
        // 
        // ImagePicker
        // 
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new Size(671, 385);
        Controls.Add(panel5);
        Controls.Add(panel4);
        Controls.Add(panel3);
        Controls.Add(panel2);
        Controls.Add(panel1);
        Name = "ImagePicker";
        Text = "ImagePicker";
        panel5.ResumeLayout(false);
        panel7.ResumeLayout(false);
        buttonsPanel.ResumeLayout(false);
        ResumeLayout(false);
    }
}
