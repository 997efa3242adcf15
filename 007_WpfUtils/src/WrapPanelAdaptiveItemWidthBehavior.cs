using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace WpfUtils;

/// <summary>
/// Behavior to make the ListView grow cards until a certain size, once the width is reached, it hides the horizontal scroll bar.
/// </summary>
public class WrapPanelAdaptiveItemWidthBehavior : Behavior<ListView>
{
    /// <summary>
    /// Subscribed to the current <see cref="ItemsControl.ItemsSource"/>'s
    /// <see cref="INotifyCollectionChanged.CollectionChanged"/> event so layout is recalculated when items are added or removed without an item source reassignment.
    /// </summary>
    private INotifyCollectionChanged? _observedCollection;

    /// <summary>
    /// Width of one column at its smallest; multiplied by the column count from SlotCount.
    /// </summary>
    public static readonly DependencyProperty MinSlotWidthProperty =
        DependencyProperty.Register(nameof(MinSlotWidth), typeof(double), typeof(WrapPanelAdaptiveItemWidthBehavior),
            new PropertyMetadata(60.0, OnSlotWidthPropertyChanged));

    public double MinSlotWidth
    {
        get => (double)GetValue(MinSlotWidthProperty);
        set => SetValue(MinSlotWidthProperty, value);
    }

    public static readonly DependencyProperty NaturalSlotWidthProperty =
        DependencyProperty.Register(nameof(NaturalSlotWidth), typeof(double), typeof(WrapPanelAdaptiveItemWidthBehavior),
            new PropertyMetadata(100.0, OnSlotWidthPropertyChanged));

    public double NaturalSlotWidth
    {
        get => (double)GetValue(NaturalSlotWidthProperty);
        set => SetValue(NaturalSlotWidthProperty, value);
    }

    /// <summary>
    /// Values of 2 or less give one column, 3 and 4 give two, and larger counts give half rounded
    /// up, so 5 gives 3.
    /// </summary>
    public static readonly DependencyProperty SlotCountProperty =
        DependencyProperty.Register(nameof(SlotCount), typeof(int), typeof(WrapPanelAdaptiveItemWidthBehavior),
            new PropertyMetadata(1, OnSlotWidthPropertyChanged));

    public int SlotCount
    {
        get => (int)GetValue(SlotCountProperty);
        set => SetValue(SlotCountProperty, value);
    }

    /// <summary>
    /// Converts a slot count into the number of <see cref="WrapPanel"/> columns represented by that
    /// respecting the slot defaults: 1 slot = 1 column, 2 slots = 1 column, n(>2) slots = ceil(n / 2) number of columns.
    /// </summary>
    /// <param name="slotCount">The number of slots affecting the <see cref="SlotCount"/>.</param>
    /// <returns>The number of columns needed to fit a slotCount.</returns>
    private static int SlotColumnsForCount(int slotCount) =>
        slotCount switch
        {
            <= 1 => 1,
            2 => 1,
            <= 4 => 2,
            _ => (int)Math.Ceiling(slotCount / 2.0)
        };

    /// <summary>
    /// Calculates the minimum item width of the <see cref="MinSlotWidth"/> based on column count of the SlotCount(<see cref="SlotColumnsForCount"/>).
    /// </summary>
    private double MinItemWidth => SlotColumnsForCount(SlotCount) * MinSlotWidth;

    /// <summary>
    /// Calculates the maximum item width of the <see cref="NaturalSlotWidth"/> based on column count of the SlotCount(<see cref="SlotColumnsForCount"/>).
    /// </summary>
    private double NaturalItemWidth => SlotColumnsForCount(SlotCount) * NaturalSlotWidth;

    /// <summary>
    /// Shared by all three slot properties; any change recomputes the layout immediately, which
    /// returns early if not yet templated.
    /// </summary>
    private static void OnSlotWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
        ((WrapPanelAdaptiveItemWidthBehavior)d).Update();

    private void SubscribeToItemsSource(IEnumerable? source)
    {
        if (_observedCollection is not null)
        {
            // Unsubscribe before replacing, or a reassigned ItemsSource would leave the old
            // collection still triggering updates.
            _observedCollection.CollectionChanged -= OnItemsCollectionChanged;
            _observedCollection = null;
        }

        if (source is INotifyCollectionChanged notify)
        {
            _observedCollection = notify;
            _observedCollection.CollectionChanged += OnItemsCollectionChanged;
        }
    }

    private void OnItemsSourceChanged(object? sender, EventArgs e) =>
        SubscribeToItemsSource(AssociatedObject.ItemsSource);

    private void OnItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) =>
        // Dispatched so the WrapPanel has finished measuring the item before Update runs.
        AssociatedObject.Dispatcher.BeginInvoke(new Action(Update), System.Windows.Threading.DispatcherPriority.Loaded);

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.SizeChanged += OnSizeChanged;
        AssociatedObject.Loaded += OnLoaded;
        // ItemsSource has no change event on ListView, so the property descriptor is the only way
        // to hear reassignment; it must be removed on detach because it holds a strong reference.
        DependencyPropertyDescriptor
            .FromProperty(ItemsControl.ItemsSourceProperty, typeof(ListView))
            .AddValueChanged(AssociatedObject, OnItemsSourceChanged);
    }

    protected override void OnDetaching()
    {
        AssociatedObject.SizeChanged -= OnSizeChanged;
        AssociatedObject.Loaded -= OnLoaded;
        DependencyPropertyDescriptor
            .FromProperty(ItemsControl.ItemsSourceProperty, typeof(ListView))
            .RemoveValueChanged(AssociatedObject, OnItemsSourceChanged);
        // Passing null only drops the collection handler so a long-lived collection does not keep
        // this behavior alive.
        SubscribeToItemsSource(null);
        base.OnDetaching();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Subscribed again here because a ListView that is unloaded and reloaded may have kept its
        // source while the handlers were removed on detach.
        SubscribeToItemsSource(AssociatedObject.ItemsSource);
        Update();
    }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e) => Update();

    private void Update()
    {
        // Depth-first search returns the first match, so a ScrollViewer or WrapPanel nested inside
        // an item template would only be picked if it came before the list's own template parts in
        // tree order.
        var scrollViewer = FindChild<ScrollViewer>(AssociatedObject);
        var wrapPanel = FindChild<WrapPanel>(AssociatedObject);
        if (scrollViewer is null || wrapPanel is null) return;

        var available = scrollViewer.ViewportWidth;
        // ViewportWidth is 0 before the template is applied and laid out, so widths are left
        // untouched until a later resize or load.
        if (available <= 0) return;

        var natural = NaturalItemWidth;
        var minimum = MinItemWidth;

        // Three bands, e.g. with two columns at 60/100: viewport 250 gives 200-wide items, 150
        // gives 150, and 90 fixes the panel at 120 and scrolls sideways.
        if (available >= natural)
        {
            // NaN clears a fixed width left by the scrolling branch so the panel follows the
            // viewport again.
            wrapPanel.Width = double.NaN;
            wrapPanel.ItemWidth = natural;
            ScrollViewer.SetHorizontalScrollBarVisibility(AssociatedObject, ScrollBarVisibility.Disabled);
            ScrollViewer.SetVerticalScrollBarVisibility(AssociatedObject, ScrollBarVisibility.Auto);
        }
        else if (available >= minimum)
        {
            wrapPanel.Width = double.NaN;
            // A single item then fills the whole viewport, shrinking smoothly between the minimum
            // and natural widths.
            wrapPanel.ItemWidth = available;
            ScrollViewer.SetHorizontalScrollBarVisibility(AssociatedObject, ScrollBarVisibility.Disabled);
            ScrollViewer.SetVerticalScrollBarVisibility(AssociatedObject, ScrollBarVisibility.Auto);
        }
        else
        {
            // A fixed panel width wider than the viewport is what makes the horizontal scroll bar
            // have something to scroll.
            wrapPanel.Width = minimum;
            wrapPanel.ItemWidth = minimum;
            ScrollViewer.SetHorizontalScrollBarVisibility(AssociatedObject, ScrollBarVisibility.Auto);
            ScrollViewer.SetVerticalScrollBarVisibility(AssociatedObject, ScrollBarVisibility.Auto);
        }
    }    

    private static T? FindChild<T>(DependencyObject? parent) where T : DependencyObject
    {
        if (parent is null) return null;
        var count = VisualTreeHelper.GetChildrenCount(parent);
        for (var i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is T match) return match;
            var deeper = FindChild<T>(child);
            if (deeper is not null) return deeper;
        }
        return null;
    }
}
