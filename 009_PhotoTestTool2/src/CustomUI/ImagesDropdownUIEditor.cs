/*
 * A base for property-grid editors that show a resizable drop-down list of thumbnails and return
 * the value behind the chosen item. A derived class must set parameters and supply items through
 * GetItems. EditValue builds the list, preselects the item equal to the current value and shows it
 * through IWindowsFormsEditorService.DropDownControl, which blocks until the drop-down closes. A
 * click or Enter records the selected item's value in instance fields and closes the drop-down;
 * EditValue then returns that value or the original one. Cleanup resets these shared fields before
 * and after each edit.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using PhotoTestTool2.Core;

namespace PhotoTestTool2.CustomUI;

public abstract class ImagesDropdownUIEditor<T> : UITypeEditor
{
    private static readonly string previewStubPath = FileResourcesPathResolver.Resolve("Data", "previewsStubs", "preview.jpg");
    /// <summary>
    /// Loaded once, on first use; if the file cannot be read, a blank 80x80 bitmap takes its place.
    /// </summary>
    protected static readonly Lazy<Image> previewStubImage = new(() => 
    {
        try
        {
            return Image.FromFile(previewStubPath);
        }
        catch(Exception)
        {
            return new Bitmap(80, 80);
        }
    });
    /// <summary>
    /// Must be assigned by the derived class before EditValue runs, which throws if it is null.
    /// </summary>
    protected DropdownParameters parameters;

    protected class DropdownParameters
    {
        public Size PreviewSize { get; set; }
        /// <summary>
        /// Given in logical pixels; CreateDropDownControl converts both sizes to device units.
        /// </summary>
        public Size DropdownSize { get; set; } = new Size(300, 300);
    }

    protected class ItemInfo
    {
        public string Label { get; set; }
        public Image Thumbnail { get; set; }
        public T Value { get; set; }

        public ItemInfo()
        {
        }

        public ItemInfo(string label, Image thumbnail, T value)
        {
            Label = label;
            Thumbnail = thumbnail;
            Value = value;
        }
    }

    protected abstract IEnumerable<ItemInfo> GetItems(ITypeDescriptorContext? context, IServiceProvider? provider, object? value);

    /// <summary>
    /// The fields below hold per-edit state that is meaningful only while EditValue is running.
    /// </summary>
    private IWindowsFormsEditorService? editorService;
    private T? newValue;
    private bool newValueSelected;
    private ListViewItem? itemToSelect;

    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
    {
        // Without an instance, base behaviour is used, matching GetEditStyle returning the base
        // style in that case.
        if (context is null || context.Instance is null)
            return base.EditValue(context, provider, value);

        ArgumentNullException.ThrowIfNull(parameters, nameof(parameters));
        var items = GetItems(context, provider, value).ToArray();
        // Labels act as both item text and ImageList keys. For example, labels "A", "A", "B" give
        // 2 distinct values against 3 items, so the edit is refused.
        if (items.Select(x => x.Label).Distinct().Count() != items.Length)
            throw new InvalidOperationException("Labels must be unique, as they used as keys.");

        // Resets any state left from a previous edit; passing null skips the unsubscription step.
        Cleanup(null);

        newValue = default;
        var oldValue = (T)value!;

        using var dd = CreateDropDownControl( items);

        // Finds the first item whose value equals the current one under the default comparer.
        for (int it = 0; it < dd.Items.Count; it++)
        {
            if (EqualityComparer<T>.Default.Equals((T)dd.Items[it].Tag, oldValue))
            {
                itemToSelect = dd.Items[it];
                break;
            }
        }
        if (itemToSelect is not null)
        {
            itemToSelect.Selected = true;
        }
        dd.Click += imgView_Click;
        dd.GotFocus += imgView_GotFocus;
        dd.PreviewKeyDown += imgView_PreviewKeyDown;
        editorService = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
        editorService?.DropDownControl(dd);

        // If the drop-down was dismissed without a click or Enter, the original value is returned
        // unchanged.
        var ret = newValueSelected ? newValue : value;
        // Runs after ret is read because Cleanup clears newValueSelected.
        Cleanup(dd);

        return ret;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        if(context is not null && context.Instance is not null)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        return base.GetEditStyle(context);
    }

    public override bool IsDropDownResizable
    {
        get => true;
    }

    void Cleanup(ListView? imgView)
    {
        if (imgView is not null)
        {
            imgView!.Click -= imgView_Click;
            imgView!.GotFocus -= imgView_GotFocus;
            imgView!.PreviewKeyDown -= imgView_PreviewKeyDown;
        }
        editorService = null;
        itemToSelect = null;
        newValueSelected = false;
    }

    private void imgView_GotFocus(object? sender, EventArgs e)
    {
        var imgView = sender as ListView;
        // Detaches itself so the focus and scroll to the preselected item happen only on the first
        // focus.
        imgView!.GotFocus -= imgView_GotFocus;
        if (itemToSelect is not null)
        {
            itemToSelect.Focused = true;
            imgView!.EnsureVisible(imgView.Items.IndexOf(itemToSelect));
        }
    }

    private void imgView_Click(object? sender, EventArgs e)
    {
        SelectionDone(sender as ListView);
    }
    private void imgView_PreviewKeyDown(object? sender, PreviewKeyDownEventArgs e)
    {
        if(e.KeyCode == Keys.Enter)
        {
            SelectionDone(sender as ListView);
        }
    }

    void SelectionDone(ListView? imgView)
    {
        if (imgView!.SelectedItems.Count != 0)
        {
            newValue = (T)imgView!.SelectedItems[0].Tag!;
            newValueSelected = true;
        }
        // Closes even when nothing is selected; EditValue then keeps the old value.
        editorService!.CloseDropDown();
    }

    private ListView CreateDropDownControl(IEnumerable<ItemInfo> values)
    {
        // Ascending sorting orders items by label, so the order from GetItems is not kept.
        var dd = new ListView()
        {
            Size = parameters.DropdownSize,
            MultiSelect = false,
            Sorting = SortOrder.Ascending
        };

        ImageList il = new ImageList()
        {
            ImageSize = dd.LogicalToDeviceUnits(parameters.PreviewSize)
        };
        dd.BeginUpdate();
        // Converts the logical drop-down size to device pixels, for example 300x300 to 450x450 at
        // 150% scaling.
        dd.Size = dd.LogicalToDeviceUnits(dd.Size);
        dd.LargeImageList = il;

        foreach (var val in values)
        {
            il.Images.Add(val.Label, val.Thumbnail);
            // The label serves as both the item text and the key of the thumbnail added just
            // above.
            ListViewItem li = new(val.Label, val.Label)
            {
                Tag = val.Value
            };
            dd.Items.Add(li);
        }
        dd.EndUpdate();

        return dd;
    }
}
