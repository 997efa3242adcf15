/*
 * Edits a list of items of type T in a dialog, with all type-specific work done by an
 * IItemDescriptor<T>. The constructor unwraps the caller's items into a working list, and the list
 * view mirrors that list, with checkboxes for each item's enabled state, while the property grid
 * edits whichever items are selected. Add, delete, cut, paste, move and drag operations change the
 * working list first and then patch or rebuild the view; selection changes go through
 * OnItemsSelectionChanged to the grid and the button states. The cancellation service is attached
 * in the constructor and detached on FormClosed. OK validates the list and writes it back wrapped
 * only when something changed, while Cancel or an unaccepted close restores the values the service
 * recorded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.Properties;
using SystemDialogs;
using ControlLibrary.Filter;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// Generic editor over the non-generic base form; with the class constraint, == on T in
    /// SelectNodes is reference equality, and each item is kept in its ListViewItem.Tag.
    /// </summary>
    public class CollectionEditorForm<T> : CollectionEditorForm
        where T : class
    {
        /// <summary>
        ///		Список элементов текущего изображения
        /// </summary>
        protected readonly List<T> originalList;

        /// <summary>
        ///		Текущий список
        /// </summary>
        protected readonly List<T> currentList = new List<T>();

        /// <summary>
        ///		Дескриптор элемента текущей коллекции
        /// </summary>
        protected readonly IItemDescriptor<T> itemDescriptor;

        /// <summary>
        ///     Сервис-провайдер
        /// </summary>
        protected readonly IServiceProvider serviceProvider;

        /// <summary>
        ///     Сервис для обработки отмены изменений
        /// </summary>
        private readonly CancellationService cancellationService;

        /// <summary>
        /// True only while listView_ItemDrag is inside DoDragDrop, which does not return until the
        /// drop ends; the drag handlers accept only drags started in this list.
        /// </summary>
        private bool isDragInProgress;

        /// <summary>
        /// Index among the visible items of the Add drop-down, where 0 is always the filter box; -1
        /// means nothing has been picked yet.
        /// </summary>
        private int dropDownSelectionIndex = -1;

        /// <summary>
        /// Created on first use and created again if the user closed and disposed it; disposed
        /// together with this form.
        /// </summary>
        private MethodHelpBrowser? helpForm;

        private Control? additionalControl;

        private IContainer? components;
        private Label labelFilters;
        private Label labelParameters;
        protected Button moveDownButton;
        protected Button moveUpButton;
        protected PropertyGrid propertyGrid;
        protected Button okButton;
        protected Button cancelButton;
        private ImageList imageListDrag;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private SplitContainer splitContainerPropGridAndAdditionalControl;
        private Panel splitContainer2Panel1;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSplitButton addButton;
        private ToolStripButton deleteButton;
        private ToolStripButton copyButton;
        private ToolStripButton cutButton;
        private ToolStripButton pasteButton;
        private ToolStripButton toolStripHelpButton;
        private ListView listView;
        private ColumnHeader columnHeader1;
        private SplitContainer splitContainerMain;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionEditorForm{T}" />  class.
        /// </summary>
        /// <param name="items">Элементы для редактирования</param>
        /// <param name="typeDescriptor">Дескриптор типа редактируемых элементов</param>
        /// <param name="serviceProvider"></param>
        public CollectionEditorForm(List<T> items, IItemDescriptor<T> typeDescriptor, IServiceProvider serviceProvider)
        {
            this.originalList = items;
            this.itemDescriptor = typeDescriptor;
            this.serviceProvider = serviceProvider;

            // Unwrap converts stored items into their edited form; the working list must be filled
            // before the UI exists because later setup reads it.
            this.currentList.AddRange(this.itemDescriptor.Unwrap(this.originalList));

            // LocalizeComponent must follow InitializeComponent, because it sets text on the
            // controls created there and replaces the designer's literal strings.
            this.InitializeComponent();
            this.LocalizeComponent();

            this.FillAddButtonDropDown();

            // The service needs propertyGrid, so it is created after InitializeComponent;
            // registering ICurrentListService lets property editors read the working list, and
            // Attach starts tracking until FormClosed calls Detach.
            this.cancellationService = new CancellationService(serviceProvider, this.propertyGrid);
            this.cancellationService.AddService(typeof(ICurrentListService<T>), new CurrentListService(this));
            this.cancellationService.Attach();
        }

        /// <summary>
        /// Получает или устанавливает дополнительный контрол который будет распположен справа от <see cref="propertyGrid"/>.
        /// </summary>
        protected Control? AdditionalControl
        {
            get { return this.additionalControl; }

            set
            {
                // Assigning the same control again does nothing, so OnAdditionalControlChanged
                // runs only on a real change and receives the previous control.
                if (value == this.additionalControl)
                {
                    return;
                }

                var oldValue = this.additionalControl;

                this.additionalControl = value;

                this.OnAdditionalControlChanged(oldValue);
            }
        }

        #region Управление кнопками добавления

        /// <summary>
        ///     Заполнить выпадающий список кнопки "Добавить"
        /// </summary>
        private void FillAddButtonDropDown()
        {
            // The filter box is added first, so it is item 0 of the drop-down; the filter, arrow,
            // opening and opened handlers all rely on that position.
            var filterBoxItem = new ToolStripFilterBox();
            this.addButton.DropDown.Items.Add(filterBoxItem);

            // One menu item per creatable type; the Type goes into Tag so the filter can look up
            // its documentation id and the click handler can create an instance of it.
            var newItemTypes = this.itemDescriptor.CreateNewItemTypes();
            foreach (var newItemType in newItemTypes)
            {
                var newItemName = newItemType.Name;
                var item = this.addButton.DropDown.Items.Add(newItemName);
                item.Tag = newItemType;

                // Hovering selects the item and records its visible index, so later arrow presses
                // continue from where the mouse was.
                item.MouseMove += newItem_MouseMove;
            }

            // ReSharper disable once PossibleNullReferenceException
            filterBoxItem.FilterBox.FilterChanged += this.FilterBox_FilterChanged;

            filterBoxItem.FilterBox.ArrowPressed += this.FilterBox_ArrowPressed;

            // When the mouse leaves the drop-down, the remembered item is selected again so the
            // highlight does not disappear.
            this.addButton.DropDown.MouseLeave += this.DropDown_MouseLeave;
        }

        private void newItem_MouseMove(object sender, MouseEventArgs e)
        {
            // Acts only when the item is not already selected, so repeated move events over one
            // item do not recount; the index is taken among visible items, as
            // FilterBox_ArrowPressed expects.
            if (sender is ToolStripItem item && !item.Selected)
            {
                item.Select();
                var newItems = this.addButton.DropDown.Items.Cast<ToolStripItem>().Where(x => x.Visible).ToArray();
                this.dropDownSelectionIndex = Array.IndexOf(newItems, item);
            }
        }

        private void DropDown_MouseLeave(object? sender, EventArgs e)
        {
            // Index 0 is the filter box and -1 means no choice, so only a real item (index 1 or
            // more) that is still within the visible items is selected again.
            if (this.dropDownSelectionIndex > 0)
            {
                var newItems = this.addButton.DropDown.Items.Cast<ToolStripItem>().Where(x => x.Visible).ToArray();
                if (this.dropDownSelectionIndex < newItems.Length)
                {
                    newItems[this.dropDownSelectionIndex].Select();
                }
            }
        }

        private void FilterBox_FilterChanged(object? sender, FilterChangedEventArgs e)
        {
            // Skip(1) keeps the filter box itself visible; an item stays visible when its text or
            // its documentation id contains the trimmed filter text, ignoring case.
            foreach (var item in this.addButton.DropDown.Items.Cast<ToolStripItem>().Skip(1))
            {
                var docId = this.itemDescriptor.DocumentationId(item.Tag as Type);
                var matched = item.Text.Contains(e.filterText.Trim(), StringComparison.OrdinalIgnoreCase) || (docId != null && docId.Contains(e.filterText.Trim(), StringComparison.OrdinalIgnoreCase));

                item.Visible = matched;
            }

            // Recomputes the selected item's index among the items still visible; it becomes -1
            // when the selected item was hidden or nothing is selected.
            var newItems = this.addButton.DropDown.Items.Cast<ToolStripItem>().Where(x => x.Visible).Select(x => x.Selected).ToArray();
            this.dropDownSelectionIndex = Array.IndexOf(newItems, true);
        }

        private void FilterBox_ArrowPressed(object? sender, ArrowPressedEventArgs e)
        {
            var newItems = this.addButton.DropDown.Items.Cast<ToolStripItem>().Where(x => x.Visible).ToArray();

            // min is 1 to step over the filter box, max is the last visible index. Example: filter
            // box plus three visible types gives Length 4, min 1, max 3; Down with index -1
            // selects 1, Up with -1 selects 3, and Down at 3 goes to 4, is out of range and is
            // undone, so there is no wrap-around.
            var min = 1;
            var max = newItems.Length - 1;

            var step = 1;
            var start = min;
            switch (e.Arrow)
            {
                case Arrow.Up:
                    start = max;
                    step = -1;
                    break;

                case Arrow.Down:
                    start = min;
                    step = +1;
                    break;
            }

            if (this.dropDownSelectionIndex < 0)
            {
                this.dropDownSelectionIndex = start;
            }
            else
            {
                this.dropDownSelectionIndex += step;
                if (this.dropDownSelectionIndex < min || this.dropDownSelectionIndex > max)
                {
                    this.dropDownSelectionIndex -= step;
                }
            }

            // Selection is skipped when the index is past the visible items, as when Down is
            // pressed and only the filter box is visible (Length 1, index 1).
            if (this.dropDownSelectionIndex < newItems.Length)
            {
                newItems[this.dropDownSelectionIndex].Select();
            }
        }

        #endregion

        /// <summary>
        /// The ellipsis goes only on the item text; the tooltip uses the bare text with the hotkey
        /// in parentheses, for example "Copy (Ctrl+C)".
        /// </summary>
        private void SetTextAndToolTip(ToolStripItem item, string text, string hotkey, bool ellipsis = false)
        {
            item.Text = text;
            if (ellipsis)
            {
                item.Text += "...";
            }

            item.ToolTipText = $"{text} ({hotkey})";
        }

        private void LocalizeComponent()
        {
            this.SetTextAndToolTip(this.addButton, StringResources.FormButtonAdd, "Ctrl+N / Ctrl+Shift+N", true);
            this.addToolStripMenuItem.Text = $"{StringResources.FormButtonAdd}...";

            this.SetTextAndToolTip(this.deleteButton, StringResources.FormButtonDelete, "Del");
            this.deleteToolStripMenuItem.Text = StringResources.FormButtonDelete;

            this.labelFilters.Text = StringResources.CollectionEditorFormFilters;
            this.labelParameters.Text = StringResources.CollectionEditorFormParameters;
            this.okButton.Text = StringResources.FormButtonOK;
            this.cancelButton.Text = StringResources.FormButtonCancel;

            this.copyToolStripMenuItem.Text = StringResources.MethodEditorCopy;
            this.cutToolStripMenuItem.Text = StringResources.MethodEditorCut;
            this.pasteToolStripMenuItem.Text = StringResources.MethodEditorPaste;

            this.SetTextAndToolTip(this.copyButton, StringResources.MethodEditorCopy, "Ctrl+C");
            this.SetTextAndToolTip(this.cutButton, StringResources.MethodEditorCut, "Ctrl+X");
            this.SetTextAndToolTip(this.pasteButton, StringResources.MethodEditorPaste, "Ctrl+V");

            // The window title inserts the descriptor's source name into a resource format string.
            this.Text = string.Format(StringResources.MethodEditorTitleFmt1, this.itemDescriptor.GetItemSourceName());

            this.SetTextAndToolTip(this.toolStripHelpButton, StringResources.MainFormMenuItemHelp, "F1");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.components?.Dispose();

                // The help window is a separate window that is not in components, so it is
                // disposed here explicitly.
                this.helpForm?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Обработка манипуляций с ListView

        /// <summary>
        /// Обновить список отображаемых элементов
        /// </summary>
        private void RefreshListView()
        {
            // сохраняем выделенные
            var selItems = this.listView.SelectedItems.Cast<ListViewItem>().Select(x => GetItem(x)).ToArray();

            // Selection was saved as items rather than indices, so after the rebuild
            // PopulateListView selects the same items again even when their positions changed
            // after a move or drag.
            this.listView.BeginUpdate();
            this.listView.Items.Clear();
            // An empty filter text adds every item of the working list.
            this.PopulateListView(this.currentList, string.Empty, selItems);
            this.listView.EndUpdate();

            // обновление длины колонок в списке
            this.ListViewColumnsAutoResize(this.listView);
        }

        private void PopulateListView(IEnumerable<T> items, string filterText, T[] selectedItems)
        {
            foreach (var item in items)
            {
                var lvItem = this.CreateListViewItem(item);

                var processItem = true;

                // Фильтруем
                if (!string.IsNullOrEmpty(filterText))
                {
                    // An item is shown when its display text or documentation id contains the
                    // filter, ignoring case; hidden items stay in currentList.
                    processItem = lvItem.Text.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0
                                  || this.itemDescriptor.DocumentationId(item).IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0;
                }

                if (processItem)
                {
                    this.listView.Items.Add(lvItem);

                    // Contains uses the default equality of T to decide whether the new view item
                    // should be selected again.
                    if (selectedItems.Contains(item))
                    {
                        this.SelectListItem(lvItem);
                    }
                }
            }
        }

        private ListViewItem CreateListViewItem(T item)
        {
            // Tag holds the item itself; GetItem reads it back, and each mapping from view to
            // working list goes through it.
            var lvItem = new ListViewItem(this.itemDescriptor.GetName(item))
            {
                Tag = item,
                Checked = this.itemDescriptor.GetEnabled(item)
            };

            return lvItem;
        }

        #endregion

        /// <summary>
        /// Обновить доступность элементов управления кнопок/меню
        /// </summary>
        private void UpdateButtons()
        {
            // Runs on selection changes, form activation, context menu opening and after copying;
            // Copy and Cut menu items are hidden, not just disabled, when not allowed.
            var hasSelection = this.listView.SelectedIndices.Count > 0;

            // копировать: допускается, если для каждого выделенного элемента CanCopy возвращает true
            var canCopy = hasSelection && this.listView.SelectedItems.Cast<ListViewItem>().All(x => this.itemDescriptor.CanCopy(GetItem(x)));

            // вырезать - допускается, если для каждого выделенного элемента CanCopy и CanDelete возвращают true  
            var canDelete = hasSelection && this.listView.SelectedItems.Cast<ListViewItem>().All(x => this.itemDescriptor.CanDelete(GetItem(x)));

            // Cut needs both permissions, since it copies and then deletes, and each must hold for
            // every selected item.
            var canCut = canCopy && canDelete;

            this.copyToolStripMenuItem.Enabled = canCopy;
            this.cutToolStripMenuItem.Enabled = canCut;

            this.copyToolStripMenuItem.Visible = canCopy;
            this.cutToolStripMenuItem.Visible = canCut;

            // Paste depends only on the clipboard, not on the selection, because pasting without a
            // selection appends to the end.
            this.pasteToolStripMenuItem.Enabled = this.itemDescriptor.ClipboardHasItems();

            this.copyButton.Enabled = canCopy;
            this.cutButton.Enabled = canCut;
            this.pasteButton.Enabled = this.itemDescriptor.ClipboardHasItems();

            // удалить - допускается, если для каждого выделенного элемента CanDelete возвращает true

            this.deleteButton.Enabled = canDelete;
            this.deleteToolStripMenuItem.Enabled = canDelete;

            // ReSharper disable once PossibleNullReferenceException
            this.toolStripHelpButton.Enabled = hasSelection;

            // Each move button is enabled when at least one selected item is not already packed
            // against that edge of the list.
            this.moveDownButton.Enabled = this.GetItemIndicesToMoveDown().Length > 0;
            this.moveUpButton.Enabled = this.GetItemIndicesToMoveUp().Length > 0;
        }

        #region Управление выделением

        private void SelectListItem(ListViewItem item)
        {
            // Focus is set along with selection so the focus rectangle and keyboard navigation
            // continue from the chosen item.
            item.Selected = true;
            item.Focused = true;
        }

        /// <summary>
        /// Выделить элементы коллекции в дереве
        /// </summary>
        /// <param name="items">Элементы для выделения</param>
        private void SelectNodes(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                // Items are matched by reference; the selection is added to, not replaced, so
                // callers clear it first when only these items should be selected.
                var lvItems = this.listView.Items.Cast<ListViewItem>().Where(x => item == GetItem(x));
                foreach (var lvItem in lvItems)
                {
                    this.SelectListItem(lvItem);
                }
            }
        }

        #endregion

        #region Обработка нажатий кнопок OK и Cancel

        private void Cancel()
        {
            // Only values recorded by the cancellation service need restoring; structural changes
            // never reached originalList, which is written only on OK.
            this.cancellationService.RestoreOriginalValues();
        }

        private void Close(DialogResult result)
        {
            // DialogResult is set before Close so FormClosed can tell an accepted close from a
            // cancelled one.
            this.DialogResult = result;
            this.Close();
        }

        #endregion

        #region Обработка удаления/копирования/вырезания/вставки/добавления элементов в меню и контекстном меню редактора элементов

        private void DeleteSelectedNodes()
        {
            if (this.listView.SelectedIndices.Count == 0)
            {
                return;
            }

            // The selection is copied into an array, because removing items changes SelectedItems
            // while the loop runs.
            var selectedItems = this.listView.SelectedItems.Cast<ListViewItem>().ToArray();
            var maxSelectedIndex = selectedItems.Select(x => x.Index).Max();

            // The item after the highest selected one is kept for selecting afterwards. Example:
            // items 0 to 4 with 1 and 3 selected gives item 4; if 4 itself is selected there is
            // none, and the last remaining item is selected instead.
            var itemAfterMaxSelected = maxSelectedIndex + 1 < this.listView.Items.Count ? this.listView.Items[maxSelectedIndex + 1] : null;

            this.listView.BeginUpdate();
            // The handler is unhooked so that each removal does not refresh the grid and buttons;
            // one refresh is done explicitly at the end.
            this.listView.SelectedIndexChanged -= this.listView_SelectedIndexChanged;

            foreach (var lvItem in selectedItems)
            {
                var item = GetItem(lvItem);
                lvItem.Remove();
                // List<T>.Remove removes the first item equal to this one.
                this.currentList.Remove(item);
            }

            if (itemAfterMaxSelected != null)
            {
                this.SelectListItem(itemAfterMaxSelected);
            }
            else
            {
                // Если после удалённых элементов ничего нет, выделяем последний
                if (this.listView.Items.Count > 0)
                {
                    this.SelectListItem(this.listView.Items[this.listView.Items.Count - 1]);
                }
            }

            this.listView.EndUpdate();

            this.ListViewColumnsAutoResize(this.listView);

            // Hooked back only after EndUpdate and the column resize, once the final selection is
            // in place.
            this.listView.SelectedIndexChanged += this.listView_SelectedIndexChanged;

            // Subclasses are told about the list change first, then the grid and buttons are
            // updated once for the new selection.
            this.OnItemsListChanged();
            this.OnItemsSelectionChanged();
        }

        #region Автоматическая длина колонок в списке

        private void ListViewColumnsAutoResize(ListView lv)
        {
            // Fits the single column to the widest item text.
            lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        #endregion

        private void CopySelectedNodesToClipboard()
        {
            // копируем объекты
            var objs = this.itemDescriptor.Wrap(this.listView.SelectedItems.Cast<ListViewItem>().Select(x => GetItem(x)));
            // Items are wrapped into their stored form before copying, the reverse of the Unwrap
            // done when pasting.
            this.itemDescriptor.CopyToClipboard(objs.ToArray());

            // Deferred with BeginInvoke so the Paste buttons are re-evaluated after the current
            // message, against the new clipboard contents.
            this.BeginInvoke(new Action(this.UpdateButtons));
        }

        private static T GetItem(ListViewItem lvItem)
        {
            // Cast back from Tag; each view item here is made by CreateListViewItem, which stores
            // a T there.
            return (T)lvItem.Tag;
        }

        private void ExecuteCreationWith(Action<T, ListViewItem> action)
        {
            // Exceptions from Create are shown in an error box instead of escaping the click
            // handler; a null result skips insertion in the overload.
            try
            {
                var newItem = this.itemDescriptor.Create();
                this.ExecuteCreationWith(action, newItem);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The action decides where the new item goes in both the working list and the view; focus
        /// returns to the list even when newItem is null.
        /// </summary>
        private void ExecuteCreationWith(Action<T, ListViewItem> action, T? newItem)
        {
            if (newItem != null)
            {
                this.listView.BeginUpdate();

                var newListViewItem = this.CreateListViewItem(newItem);

                action(newItem, newListViewItem);

                this.listView.EndUpdate();

                this.ListViewColumnsAutoResize(this.listView);
            }

            this.listView.Select();
        }

        private void AppendNewNode(T newItem, ListViewItem newNode)
        {
            // Appends to the end of both the working list and the view, then leaves only the new
            // item selected.
            this.currentList.Add(newItem);
            this.listView.Items.Add(newNode);

            this.listView.SelectedIndices.Clear();
            this.SelectListItem(newNode);
        }

        private void AddNodeDependingOnSelection(T newItem, ListViewItem newNode)
        {
            // Positions are computed separately for the view and for the working list:
            // currentIndex is the highest selected view index and currentListIndex that item's
            // place in currentList. Example: five items with 1 and 3 selected puts the new item at
            // 4 in both; with 4 selected it is appended.
            var currentIndex = -1;
            var currentListIndex = -1;
            if (this.listView.SelectedIndices.Count > 0)
            {
                currentIndex = this.listView.SelectedIndices.Cast<int>().Max();
                currentListIndex = this.currentList.IndexOf(GetItem(this.listView.Items[currentIndex]));
            }

            // добавляем в конец, если не выбран найден последний выбранный элемент, или выбран последний элемент
            if (currentListIndex < 0 || currentListIndex == this.currentList.Count - 1)
            {
                this.currentList.Add(newItem);
            }
            else
            {
                this.currentList.Insert(currentListIndex + 1, newItem);
            }

            // добавляем в конец, если не выбран найден последний выбранный элемент, или выбран последний элемент
            if (currentIndex < 0 || currentIndex == this.listView.Items.Count - 1)
            {
                this.listView.Items.Add(newNode);
            }
            else
            {
                this.listView.Items.Insert(currentIndex + 1, newNode);
            }

            this.listView.SelectedIndices.Clear();
            this.SelectListItem(newNode);
        }
        #endregion

        #region Работа со свойствами в PropertyGrid

        private void ShowSelectedItemsInPropertyGrid()
        {
            var objs = this.listView.SelectedItems.Cast<ListViewItem>().Select(x => GetItem(x)).Cast<object>().ToArray();

            if (objs.Length > 0)
            {
                // optimization - avoid extra rendering on one element selection
                if (objs.Length > 1)
                {
                    // With several objects the grid shows their common properties; with none it is
                    // cleared.
                    this.propertyGrid.SelectedObjects = objs;
                }
                else
                {
                    this.propertyGrid.SelectedObject = objs[0];
                }
            }
            else
            {
                this.propertyGrid.SelectedObject = null;
            }
        }

        #endregion

        #region Справка по методу

        private void ShowDocumentationForSelectedItems()
        {
            // Only the first selected item's documentation is shown.
            var selectedItem = this.listView.SelectedItems.Cast<ListViewItem>().Select(x => GetItem(x)).FirstOrDefault();
            if (selectedItem == null)
            {
                return;
            }


            if (this.helpForm == null || this.helpForm.IsDisposed)
            {
                this.helpForm = new MethodHelpBrowser();
            }

            // The filter is set before the window is shown so it opens on the right entry; an
            // already visible window is just brought to the front.
            this.helpForm.FilterDocumentationId = this.itemDescriptor.DocumentationId(selectedItem);

            if (!this.helpForm.Visible)
            {
                this.helpForm.Show(this);
            }
            else
            {
                this.helpForm.BringToFront();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The base refreshes the grid and the buttons, so an override that skips the base call
        /// leaves both out of date.
        /// </summary>
        protected virtual void OnItemsSelectionChanged()
        {
            this.ShowSelectedItemsInPropertyGrid();

            this.UpdateButtons();
        }

        /// <summary>
        /// Called after a property edit in the grid and after an enabled checkbox is toggled; empty
        /// in the base.
        /// </summary>
        protected virtual void OnSelectedItemChanged(T itemChanged)
        {
        }

        /// <summary>
        /// Raised after selected items are deleted; empty in the base.
        /// </summary>
        protected virtual void OnItemsListChanged()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+N acts like clicking the main part of Add, appending an item from Create;
            // Ctrl+Shift+N opens the type drop-down instead.
            if (keyData == (Keys.Control | Keys.N))
            {
                this.addButton_Click(null, EventArgs.Empty);
                return true;
            }

            if (keyData == (Keys.Control | Keys.Shift | Keys.N))
            {
                this.addButton.ShowDropDown();
                return true;
            }

            if (keyData == Keys.F1)
            {
                // Help is deferred with BeginInvoke so its window opens after the key message has
                // been handled.
                this.BeginInvoke(new MethodInvoker(this.ShowDocumentationForSelectedItems));
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Button states are refreshed on activation because the clipboard may have changed
            // while another window was active.
            this.UpdateButtons();
        }

        #endregion

        #region Работа со свойствами

        private int[] GetItemIndicesToMoveUp()
        {
            var items = this.listView.Items.Cast<ListViewItem>().Where(lvi => lvi.Selected).Select(lvi => GetItem(lvi)).ToArray();

            if (items.Length == 0)
            {
                return Array.Empty<int>();
            }

            // Positions in the working list; any item not found there is dropped.
            var currentIndices = items.Select(i => this.currentList.IndexOf(i)).Where(i => i >= 0).ToArray();

            if (currentIndices.Length == 0)
            {
                return Array.Empty<int>();
            }

            // find first index in progression of indices from 0 with increment of 1 
            Array.Sort(currentIndices);

            // Selected items already packed at the top (0, 1, 2 ...) cannot move up and are
            // skipped. Example: selected {0, 1, 4} sorts to {0, 1, 4}; 0 and 1 match their
            // positions, 4 does not, so {4} is returned; {2, 3} returns both.
            var firstMovableIndex = 0;
            for (; firstMovableIndex < currentIndices.Length && currentIndices[firstMovableIndex] == firstMovableIndex; firstMovableIndex++)
            {
            }

            return currentIndices.Skip(firstMovableIndex).ToArray();
        }

        private int[] GetItemIndicesToMoveDown()
        {
            var items = this.listView.Items.Cast<ListViewItem>().Where(lvi => lvi.Selected).Select(lvi => GetItem(lvi)).ToArray();

            if (items.Length == 0)
            {
                return Array.Empty<int>();
            }

            var currentIndices = items.Select(i => this.currentList.IndexOf(i)).Where(i => i >= 0).ToArray();

            if (currentIndices.Length == 0)
            {
                return Array.Empty<int>();
            }

            // find first index in progression of indices from the max one with step 1 in opposite direction 
            Array.Sort(currentIndices);

            // Mirror of the upward case from the bottom. Example: six items with {1, 4, 5}
            // selected: 5 and 4 are packed at the end, 1 is not, so lastMovableIndex is 2 and
            // Take(1) returns {1}.
            var lastMovableIndex = 0;
            for (; lastMovableIndex < currentIndices.Length && currentIndices[currentIndices.Length - lastMovableIndex - 1] == this.currentList.Count - lastMovableIndex - 1; lastMovableIndex++)
            {
            }

            return currentIndices.Take(currentIndices.Length - lastMovableIndex).ToArray();
        }

        #endregion

        #region Обработка действий пользователя

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            var pg = (PropertyGrid)s;
            // Passes the grid's selected object, cast to T, to the subclass hook.
            this.OnSelectedItemChanged((T)pg.SelectedObject);
        }

        private void moveUpButton_Click(object sender, EventArgs e)
        {
            var indices = this.GetItemIndicesToMoveUp();
            if (indices.Length == 0)
            {
                return;
            }

            // Ascending order moves a selected block up together. Example: {2, 3} swaps 2 with 1,
            // then 3 with 2; since packed top items were excluded, the index minus one is never
            // below 0.
            for (var i = 0; i < indices.Length; i++)
            {
                var currentIndex = indices[i];
                LangUtils.Swap(this.currentList, currentIndex, currentIndex - 1);
            }

            // Rebuilding the view keeps the moved items selected, since selection is restored by
            // item.
            this.RefreshListView();
            this.listView.Focus();
        }

        private void moveDownButton_Click(object sender, EventArgs e)
        {
            var indices = this.GetItemIndicesToMoveDown();
            if (indices.Length == 0)
            {
                return;
            }

            // Descending order keeps a block together when moving down. Example: {2, 3} swaps 3
            // with 4, then 2 with 3.
            for (var i = indices.Length - 1; i >= 0; i--)
            {
                var currentIndex = indices[i];
                LangUtils.Swap(this.currentList, currentIndex, currentIndex + 1);
            }

            this.RefreshListView();
            this.listView.Focus();
        }

        private void CollectionEditorForm_Load(object sender, EventArgs e)
        {
            // Init runs on Load, after the constructor's descriptor calls, and gives the
            // descriptor a way to show messages owned by this form.
            this.itemDescriptor.Init(new MessageBoxProviderImpl(this));

            T[]? itemsToEdit = null;

            // GetService returns null when no IStartupService<T> is registered, and the form then
            // just shows the list.
            var itemsProvider = this.serviceProvider.GetService<IStartupService<T>>();
            
            if (itemsProvider != null)
            {
                var additionalItems = itemsProvider.GetAdditionalItems(this.itemDescriptor);
                if (additionalItems != null && additionalItems.Length > 0)
                {
                    // Additional items are appended to the working list, so OK sees a structure
                    // that differs from originalList.
                    this.currentList.AddRange(this.itemDescriptor.Unwrap(additionalItems));
                }

                itemsToEdit = itemsProvider.GetItemsToEdit(additionalItems, out var caption);

                if (itemsToEdit != null && itemsToEdit.Length > 0)
                {
                    object arg = itemsToEdit;
                    // A single item is passed as the object itself rather than as a one-element
                    // array.
                    if (itemsToEdit.Length == 1)
                    {
                        arg = itemsToEdit[0];
                    }

                    // The runner gets the same list service and this form's cancellation service,
                    // so its edits are recorded and undone if the dialog is cancelled.
                    var runner = new PropertyEditorRunner(arg, caption, this.serviceProvider, this);
                    runner.AddService(typeof(ICurrentListService<T>), new CurrentListService(this));
                    runner.AddService(typeof(ICancellationService), this.cancellationService);
                    runner.Run();
                }
            }

            // The view is built after the startup step; the items passed for editing are then
            // selected, or else the first item of the list.
            this.RefreshListView();
            if (itemsToEdit != null && itemsToEdit.Length > 0)
            {
                this.SelectNodes(itemsToEdit);
            }
            else
            {
                if (this.currentList.Count > 0)
                {
                    this.SelectNodes(this.currentList.Take(1));
                }
            }

            // Check, drag and key handlers are attached only after the initial population, so
            // building the list at load does not reach listView_ItemChecked.
            this.listView.Select();
            this.listView.ItemChecked += this.listView_ItemChecked;

            this.listView.DragEnter += this.listView_DragEnter;
            this.listView.DragDrop += this.listView_DragDrop;
            this.listView.DragOver += this.listView_DragOver;
            this.listView.ItemDrag += this.listView_ItemDrag;
            this.listView.KeyDown += this.listView_KeyDown;
        }

        private void addButton_Click(object? sender, EventArgs e)
        {
            // Clicking the main part of the split button creates a default item with Create and
            // appends it.
            this.ExecuteCreationWith(this.AppendNewNode);
        }

        private void listView_SelectedIndexChanged(object? sender, EventArgs e)
        {
            this.OnItemsSelectionChanged();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedNodes();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A failed validation shows an error and keeps the dialog open.
            if (!this.itemDescriptor.Validate(this.currentList))
            {
                MessageBox.Show(this, StringResources.MethodCompatibilityCheckErrorMessage, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // With the same structure and no recorded changes nothing is written back, and the
            // dialog closes as Cancel, which also runs the restore step in FormClosed.
            if (LangUtils.IsStructureEqual(this.originalList, this.currentList) && !this.cancellationService.HasChanges)
            {
                this.Close(DialogResult.Cancel);
                return;
            }

            // The list is cleared and refilled in place, so a caller holding this same list sees
            // the result.
            this.originalList.Clear();
            this.originalList.AddRange(this.itemDescriptor.Wrap(this.currentList));

            this.Close(DialogResult.OK);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close(DialogResult.Cancel);
        }

        private void CollectionEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
            switch (this.DialogResult)
            {
                // None or Cancel means the edits were not accepted: recorded values are restored
                // and the result is set to Cancel.
                case DialogResult.None:
                case DialogResult.Cancel:
                    this.Cancel();
                    this.DialogResult = DialogResult.Cancel;
                    break;
            }

            // Detach runs on every close, including OK.
            this.cancellationService.Detach();
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu's Add inserts after the last selected item instead of appending.
            this.ExecuteCreationWith(this.AddNodeDependingOnSelection);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedNodes();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedIndices.Count == 0)
            {
                return;
            }

            this.CopySelectedNodesToClipboard();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedIndices.Count == 0)
            {
                return;
            }

            // Copying comes first so the clipboard receives the items before they are removed.
            this.CopySelectedNodesToClipboard();
            this.DeleteSelectedNodes();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.itemDescriptor.ClipboardHasItems())
            {
                return;
            }

            try
            {
                // получаем элементы из буфера и сохраняем
                var items = this.itemDescriptor.CopyFromClipboard();
                // The unwrapped array is what gets inserted and later selected, so selection
                // matches the inserted objects.
                items = this.itemDescriptor.Unwrap(items).ToArray();

                // будем добавлять в последний выделенный
                var lastSelected = this.listView.SelectedItems.Cast<ListViewItem>().LastOrDefault();

                // определяем куда вставлять
                var index = lastSelected != null ? this.currentList.IndexOf(GetItem(lastSelected)) : -1;
                if (index < 0)
                {
                    // если не выделились, то добавляем в конец
                    this.currentList.AddRange(items);
                }
                else
                {
                    this.currentList.InsertRange(index + 1, items);
                }

                this.RefreshListView();

                // снимаем старое выделение
                this.listView.SelectedItems.Clear();

                // выделяем загруженный
                this.SelectNodes(items);
            }
            catch (Exception ex)
            {
                // Any exception from reading the clipboard or inserting is shown in an error box.
                MessageBox.Show(this, ex.Message, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void contextMenuStrip_Opening(object? sender, CancelEventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// Элемент включен/отлючен
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_ItemChecked(object? sender, ItemCheckedEventArgs e)
        {
            var lvItem = e.Item;
            var item = (T)lvItem.Tag;

            // An item that cannot be disabled is checked again at once, so its checkbox cannot be
            // cleared.
            if (!this.itemDescriptor.CanDisable(item))
            {
                lvItem.Checked = true;
                return;
            }

            // The old value is read before SetEnabled so the cancellation service can restore it;
            // EnabledPropertyDescriptor tells it how to write the flag back.
            var oldValue = this.itemDescriptor.GetEnabled(item);

            this.itemDescriptor.SetEnabled(item, lvItem.Checked);
            this.cancellationService.StoreOriginalValue(item, new EnabledPropertyDescriptor(this.itemDescriptor), oldValue);

            // The grid is refreshed only when the toggled item is among those it shows.
            if (lvItem.Selected)
            {
                this.propertyGrid.Refresh();
            }

            this.OnSelectedItemChanged(item);
        }

        private void addButton_DropDownItemClicked(object? sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // Tag holds the Type stored by FillAddButtonDropDown; CreateSilent builds an
                // instance of it, which is appended.
                var newItem = this.itemDescriptor.CreateSilent((Type)e.ClickedItem.Tag);
                this.ExecuteCreationWith(this.AppendNewNode, newItem);
            }
            catch (Exception ex)
            {
                // The error box is deferred with BeginInvoke until the current click message has
                // been handled.
                this.BeginInvoke(new Action(() => { MessageBox.Show(this, ex.Message, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error); })
                );
            }
        }

        private void addButton_MouseUp(object? sender, MouseEventArgs e)
        {
            // A right click on the button also opens the type drop-down.
            if (e.Button == MouseButtons.Right)
            {
                this.addButton.ShowDropDown();
            }
        }

        private void addButton_DropDownOpened(object? sender, EventArgs e)
        {
            // The choice index is reset and the filter box focused, so typing filters at once.
            this.dropDownSelectionIndex = -1;
            ((ToolStripFilterBox)this.addButton.DropDown.Items[0]).FilterBox.Focus();
        }

        private void addButton_DropDownOpening(object? sender, EventArgs e)
        {
            ((ToolStripFilterBox)this.addButton.DropDown.Items[0]).FilterBox.Clear();
        }

        private void toolStripHelpButton_Click(object? sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(this.ShowDocumentationForSelectedItems));
        }


        /// <summary>
        /// The drag payload is the array of selected view indices; DoDragDrop does not return until
        /// the drop ends, so the flag is cleared only after it.
        /// </summary>
        private void listView_ItemDrag(object? sender, ItemDragEventArgs e)
        {
            this.isDragInProgress = true;

            // Drag selected items
            var indices = this.listView.SelectedIndices.Cast<int>().ToArray();
            this.listView.DoDragDrop(indices, DragDropEffects.Move);

            this.isDragInProgress = false;
        }

        private void listView_DragDrop(object? sender, DragEventArgs e)
        {
            if (this.isDragInProgress)
            {
                // Handles only the int[] of list view indices placed by listView_ItemDrag. The
                // isDragInProgress check limits drops to drags that started in this same list.
                if (e.Data is ITypedDataObject dataObject && dataObject.TryGetData<int[]>(out var indices))
                {
                    // Indices are mapped back to view items; the view has not changed during the
                    // drag, so they still match.
                    var draggedItems = indices.Select(i => this.listView.Items[i]).ToList();

                    // No drop without an insertion mark; DragOver sets it to -1 over a dragged
                    // item.
                    if (draggedItems.Count == 0 || this.listView.InsertionMark.Index < 0)
                    {
                        return;
                    }

                    var itemObjects = draggedItems.Select(x => GetItem(x)).ToArray();

                    // If the selected items do not contain the target item, perform the following operation.
                    var targetItem = GetItem(this.listView.Items[this.listView.InsertionMark.Index]);

                    var itemIndices = itemObjects.Select(x => this.currentList.IndexOf(x)).Where(i => i >= 0).ToArray();
                    var targetIndex = this.currentList.IndexOf(targetItem);

                    // Dropping onto one of the dragged items does nothing.
                    if (itemIndices.Length > 0 && targetIndex >= 0 && !itemIndices.Contains(targetIndex))
                    {
                        // Pick up dragged item(s)
                        var itemForMoving = itemIndices.Select(i => this.currentList[i]).ToArray();

                        Array.Sort(itemIndices);

                        // Removal runs from the highest index down so lower indices stay valid,
                        // and each removed item before the target shifts it left. Example: A B C D
                        // E, dragging B, C onto E with the mark after: target 4 becomes 2, the
                        // list is A D E, and insertion at 3 gives A D E B C.
                        for (var i = itemIndices.Length - 1; i >= 0; i--)
                        {
                            var itemIndex = itemIndices[i];
                            this.currentList.RemoveAt(itemIndex);
                            if (itemIndex < targetIndex)
                            {
                                targetIndex--;
                            }
                        }

                        var insertingPosition = targetIndex;

                        if (this.listView.InsertionMark.AppearsAfterItem)
                        {
                            insertingPosition++;
                        }

                        this.currentList.InsertRange(insertingPosition, itemForMoving);

                        this.RefreshListView();
                    }
                }
            }
        }

        private void listView_DragEnter(object? sender, DragEventArgs e)
        {
            // Only drags started in this list are allowed, and only as a move; anything else gets
            // no effect.
            if (this.isDragInProgress)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void listView_DragOver(object? sender, DragEventArgs e)
        {
            if (this.isDragInProgress)
            {
                // MouseInfo  
                if (e.Data is ITypedDataObject dataObject && dataObject.TryGetData<int[]>(out var indices))
                {
                    // Drag coordinates are in screen space and are converted to list view client
                    // coordinates.
                    var mp = this.listView.PointToClient(new Point(e.X, e.Y));

                    // Set up the insert mark
                    var idx = this.listView.InsertionMark.NearestIndex(mp);

                    var draggedItems = indices.Select(i => this.listView.Items[i]).ToList();
                    // The mark is hidden over any dragged item, which also blocks a drop there.
                    if (idx >= 0 && draggedItems.Any(x => x.Index == idx))
                    {
                        idx = -1;
                    }

                    this.listView.InsertionMark.Index = idx;

                    // Is the mouse in the latter half of the item?
                    if (idx >= 0)
                    {
                        // Example: item rectangle top 40, height 16 gives center 48; a mouse Y of
                        // 50 puts the mark after the item.
                        var rc = this.listView.GetItemRect(idx);
                        var center = rc.Top + (rc.Height / 2);
                        this.listView.InsertionMark.AppearsAfterItem = mp.Y >= center;
                    }
                }
                else
                {
                    this.listView.InsertionMark.Index = -1;
                }
            }
            else
            {
                this.listView.InsertionMark.Index = -1;
            }
        }

        private void listView_KeyDown(object? sender, KeyEventArgs e)
        {
            // Ctrl+A selects every item in the list.
            if (e.Control && e.KeyCode == Keys.A)
            {
                foreach (ListViewItem lvItem in this.listView.Items)
                {
                    this.SelectListItem(lvItem);
                }
            }
        }

        protected virtual void OnAdditionalControlChanged(Control? oldValue)
        {
            // Clearing Panel2 removes whatever it held, including the designer's placeholder panel
            // on the first change; the old control is removed, not disposed, and oldValue lets
            // overrides deal with it.
            this.splitContainerPropGridAndAdditionalControl.Panel2.Controls.Clear();
            if (this.AdditionalControl != null)
            {
                this.splitContainerPropGridAndAdditionalControl.Panel2.Controls.Add(this.AdditionalControl);
            }

            this.splitContainerPropGridAndAdditionalControl.Panel2Collapsed = this.AdditionalControl == null;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-generated layout; the literal texts set here are replaced by LocalizeComponent,
        /// and cancelButton's DialogResult together with CancelButton makes Esc close the dialog as
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            Panel panel2;
            Panel panelFiltersList;
            Panel panel6;
            ToolStripSeparator toolStripSeparator2;
            Panel panel7;
            Panel panel4;
            ToolStripSeparator toolStripSeparator1;
            ToolStrip toolStripActions;
            ToolStripSeparator toolStripSeparator3;
            var resources = new ComponentResourceManager(typeof(CollectionEditorForm));
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.listView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.moveDownButton = new Button();
            this.moveUpButton = new Button();
            this.addButton = new ToolStripSplitButton();
            this.deleteButton = new ToolStripButton();
            this.copyButton = new ToolStripButton();
            this.cutButton = new ToolStripButton();
            this.pasteButton = new ToolStripButton();
            this.toolStripHelpButton = new ToolStripButton();
            this.propertyGrid = new PropertyGrid();
            this.labelFilters = new Label();
            this.labelParameters = new Label();
            this.imageListDrag = new ImageList(this.components);
            this.splitContainerPropGridAndAdditionalControl = new SplitContainer();
            this.splitContainer2Panel1 = new Panel();
            this.splitContainerMain = new SplitContainer();
            panel2 = new Panel();
            panelFiltersList = new Panel();
            panel6 = new Panel();
            toolStripSeparator2 = new ToolStripSeparator();
            panel7 = new Panel();
            panel4 = new Panel();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripActions = new ToolStrip();
            toolStripSeparator3 = new ToolStripSeparator();
            panel2.SuspendLayout();
            panelFiltersList.SuspendLayout();
            panel6.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            panel7.SuspendLayout();
            toolStripActions.SuspendLayout();
            ((ISupportInitialize)this.splitContainerPropGridAndAdditionalControl).BeginInit();
            this.splitContainerPropGridAndAdditionalControl.Panel1.SuspendLayout();
            this.splitContainerPropGridAndAdditionalControl.Panel2.SuspendLayout();
            this.splitContainerPropGridAndAdditionalControl.SuspendLayout();
            ((ISupportInitialize)this.splitContainerMain).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            panel2.Controls.Add(this.okButton);
            panel2.Controls.Add(this.cancelButton);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 546);
            panel2.Name = "panel2";
            panel2.Size = new Size(675, 22);
            panel2.TabIndex = 6;
            // 
            // okButton
            // 
            this.okButton.Dock = DockStyle.Right;
            this.okButton.Location = new Point(525, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 22);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += this.okButton_Click;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Dock = DockStyle.Right;
            this.cancelButton.Location = new Point(600, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 22);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += this.cancelButton_Click;
            // 
            // panelFiltersList
            // 
            panelFiltersList.Controls.Add(panel6);
            panelFiltersList.Controls.Add(panel4);
            panelFiltersList.Dock = DockStyle.Fill;
            panelFiltersList.Location = new Point(0, 20);
            panelFiltersList.Name = "panelFiltersList";
            panelFiltersList.Size = new Size(225, 503);
            panelFiltersList.TabIndex = 7;
            // 
            // panel6
            // 
            panel6.Controls.Add(this.listView);
            panel6.Controls.Add(panel7);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(0, 0);
            panel6.Name = "panel6";
            panel6.Size = new Size(225, 503);
            panel6.TabIndex = 2;
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.listView.ContextMenuStrip = this.contextMenuStrip;
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.Location = new Point(0, 0);
            this.listView.Name = "listView";
            this.listView.Size = new Size(197, 503);
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.listView.SelectedIndexChanged += this.listView_SelectedIndexChanged;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 144;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] { this.addToolStripMenuItem, this.deleteToolStripMenuItem, toolStripSeparator2, this.copyToolStripMenuItem, this.cutToolStripMenuItem, this.pasteToolStripMenuItem });
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new Size(145, 120);
            this.contextMenuStrip.Opening += this.contextMenuStrip_Opening;
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
            this.addToolStripMenuItem.Size = new Size(144, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += this.addToolStripMenuItem_Click;
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
            this.deleteToolStripMenuItem.Size = new Size(144, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += this.deleteToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(141, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            this.copyToolStripMenuItem.Size = new Size(144, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += this.copyToolStripMenuItem_Click;
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.X;
            this.cutToolStripMenuItem.Size = new Size(144, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += this.cutToolStripMenuItem_Click;
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.V;
            this.pasteToolStripMenuItem.Size = new Size(144, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += this.pasteToolStripMenuItem_Click;
            // 
            // panel7
            // 
            panel7.Controls.Add(this.moveDownButton);
            panel7.Controls.Add(this.moveUpButton);
            panel7.Dock = DockStyle.Right;
            panel7.Location = new Point(197, 0);
            panel7.Name = "panel7";
            panel7.Size = new Size(28, 503);
            panel7.TabIndex = 0;
            // 
            // moveDownButton
            // 
            this.moveDownButton.Dock = DockStyle.Top;
            this.moveDownButton.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.moveDownButton.Location = new Point(0, 31);
            this.moveDownButton.Margin = new Padding(12, 3, 3, 3);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new Size(28, 31);
            this.moveDownButton.TabIndex = 1;
            this.moveDownButton.Text = "▼";
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += this.moveDownButton_Click;
            // 
            // moveUpButton
            // 
            this.moveUpButton.Dock = DockStyle.Top;
            this.moveUpButton.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.moveUpButton.Location = new Point(0, 0);
            this.moveUpButton.Margin = new Padding(12, 3, 3, 3);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new Size(28, 31);
            this.moveUpButton.TabIndex = 0;
            this.moveUpButton.Text = "▲";
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += this.moveUpButton_Click;
            // 
            // panel4
            // 
            panel4.AutoSize = true;
            panel4.Dock = DockStyle.Top;
            panel4.Location = new Point(0, 0);
            panel4.Name = "panel4";
            panel4.Size = new Size(225, 0);
            panel4.TabIndex = 0;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 23);
            // 
            // toolStripActions
            // 
            toolStripActions.CanOverflow = false;
            toolStripActions.Items.AddRange(new ToolStripItem[] { this.addButton, toolStripSeparator3, this.deleteButton, toolStripSeparator1, this.copyButton, this.cutButton, this.pasteButton, this.toolStripHelpButton });
            toolStripActions.LayoutStyle = ToolStripLayoutStyle.Flow;
            toolStripActions.Location = new Point(0, 0);
            toolStripActions.Name = "toolStripActions";
            toolStripActions.Size = new Size(675, 23);
            toolStripActions.TabIndex = 3;
            toolStripActions.Text = "Actions";
            // 
            // addButton
            // 
            this.addButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.addButton.DropDownButtonWidth = 24;
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(88, 19);
            this.addButton.Text = "Добавить";
            this.addButton.ButtonClick += this.addButton_Click;
            this.addButton.DropDownOpening += this.addButton_DropDownOpening;
            this.addButton.DropDownOpened += this.addButton_DropDownOpened;
            this.addButton.DropDownItemClicked += this.addButton_DropDownItemClicked;
            this.addButton.MouseUp += this.addButton_MouseUp;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 23);
            // 
            // deleteButton
            // 
            this.deleteButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.deleteButton.ImageTransparentColor = Color.Magenta;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new Size(55, 19);
            this.deleteButton.Text = "Удалить";
            this.deleteButton.Click += this.deleteButton_Click;
            // 
            // copyButton
            // 
            this.copyButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.copyButton.ImageTransparentColor = Color.Magenta;
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new Size(76, 19);
            this.copyButton.Text = "Копировать";
            this.copyButton.Click += this.copyToolStripMenuItem_Click;
            // 
            // cutButton
            // 
            this.cutButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.cutButton.ImageTransparentColor = Color.Magenta;
            this.cutButton.Name = "cutButton";
            this.cutButton.Size = new Size(62, 19);
            this.cutButton.Text = "Вырезать";
            this.cutButton.Click += this.cutToolStripMenuItem_Click;
            // 
            // pasteButton
            // 
            this.pasteButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.pasteButton.ImageTransparentColor = Color.Magenta;
            this.pasteButton.Name = "pasteButton";
            this.pasteButton.Size = new Size(59, 19);
            this.pasteButton.Text = "Вставить";
            this.pasteButton.Click += this.pasteToolStripMenuItem_Click;
            // 
            // toolStripHelpButton
            // 
            this.toolStripHelpButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripHelpButton.Name = "toolStripHelpButton";
            this.toolStripHelpButton.Size = new Size(75, 19);
            this.toolStripHelpButton.Text = "Справка  F1";
            this.toolStripHelpButton.Click += this.toolStripHelpButton_Click;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.LineColor = SystemColors.ControlDark;
            this.propertyGrid.Location = new Point(0, 20);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new Size(446, 503);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += this.propertyGrid_PropertyValueChanged;
            // 
            // labelFilters
            // 
            this.labelFilters.Dock = DockStyle.Top;
            this.labelFilters.Location = new Point(0, 0);
            this.labelFilters.Name = "labelFilters";
            this.labelFilters.Size = new Size(225, 20);
            this.labelFilters.TabIndex = 4;
            this.labelFilters.Text = "Список фильров:";
            this.labelFilters.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelParameters
            // 
            this.labelParameters.Dock = DockStyle.Top;
            this.labelParameters.Location = new Point(0, 0);
            this.labelParameters.Name = "labelParameters";
            this.labelParameters.Size = new Size(446, 20);
            this.labelParameters.TabIndex = 5;
            this.labelParameters.Text = "Параметры фильтра:";
            this.labelParameters.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // imageListDrag
            // 
            this.imageListDrag.ColorDepth = ColorDepth.Depth8Bit;
            this.imageListDrag.ImageSize = new Size(16, 16);
            this.imageListDrag.TransparentColor = Color.Transparent;
            // 
            // splitContainerPropGridAndAdditionalControl
            // 
            this.splitContainerPropGridAndAdditionalControl.Dock = DockStyle.Fill;
            this.splitContainerPropGridAndAdditionalControl.FixedPanel = FixedPanel.Panel1;
            this.splitContainerPropGridAndAdditionalControl.Location = new Point(0, 0);
            this.splitContainerPropGridAndAdditionalControl.Margin = new Padding(5);
            this.splitContainerPropGridAndAdditionalControl.Name = "splitContainerPropGridAndAdditionalControl";
            this.splitContainerPropGridAndAdditionalControl.Panel1.Controls.Add(this.propertyGrid);
            this.splitContainerPropGridAndAdditionalControl.Panel1.Controls.Add(this.labelParameters);
            this.splitContainerPropGridAndAdditionalControl.Panel2.Controls.Add(this.splitContainer2Panel1);
            this.splitContainerPropGridAndAdditionalControl.Panel2Collapsed = true;
            this.splitContainerPropGridAndAdditionalControl.Size = new Size(446, 523);
            this.splitContainerPropGridAndAdditionalControl.SplitterDistance = 350;
            this.splitContainerPropGridAndAdditionalControl.TabIndex = 4;
            // 
            // splitContainer2Panel1
            // 
            this.splitContainer2Panel1.Dock = DockStyle.Fill;
            this.splitContainer2Panel1.Location = new Point(0, 0);
            this.splitContainer2Panel1.MinimumSize = new Size(200, 100);
            this.splitContainer2Panel1.Name = "splitContainer2Panel1";
            this.splitContainer2Panel1.Size = new Size(200, 523);
            this.splitContainer2Panel1.TabIndex = 0;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = DockStyle.Fill;
            this.splitContainerMain.FixedPanel = FixedPanel.Panel1;
            this.splitContainerMain.Location = new Point(0, 23);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Panel1.Controls.Add(panelFiltersList);
            this.splitContainerMain.Panel1.Controls.Add(this.labelFilters);
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerPropGridAndAdditionalControl);
            this.splitContainerMain.Size = new Size(675, 523);
            this.splitContainerMain.SplitterDistance = 225;
            this.splitContainerMain.TabIndex = 7;
            // 
            // CollectionEditorForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(675, 568);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(panel2);
            this.Controls.Add(toolStripActions);
            this.GoogleAnalyticsScreenName = "CollectionEditor";
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 400);
            this.Name = "CollectionEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Редактор коллекции";
            this.FormClosed += this.CollectionEditorForm_FormClosed;
            this.Load += this.CollectionEditorForm_Load;
            panel2.ResumeLayout(false);
            panelFiltersList.ResumeLayout(false);
            panelFiltersList.PerformLayout();
            panel6.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            panel7.ResumeLayout(false);
            toolStripActions.ResumeLayout(false);
            toolStripActions.PerformLayout();
            this.splitContainerPropGridAndAdditionalControl.Panel1.ResumeLayout(false);
            this.splitContainerPropGridAndAdditionalControl.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainerPropGridAndAdditionalControl).EndInit();
            this.splitContainerPropGridAndAdditionalControl.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainerMain).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Внутренние классы

        /// <summary>
        /// Presents the enabled flag, which is not a real property of T, as a bool property, so the
        /// cancellation service can restore it through the item descriptor.
        /// </summary>
        private class EnabledPropertyDescriptor : PropertyDescriptor
        {
            private readonly IItemDescriptor<T> itemDescriptor;

            public EnabledPropertyDescriptor(IItemDescriptor<T> descriptor)
                : base("CollectionEditorForm<T>_CustomPropertyDescriptor_Enabled", Array.Empty<Attribute>())
            {
                this.itemDescriptor = descriptor;
            }

            public override Type ComponentType
            {
                get { return typeof(T); }
            }

            public override bool IsReadOnly
            {
                get { return false; }
            }

            public override Type PropertyType
            {
                get { return typeof(bool); }
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override object GetValue(object component)
            {
                // Any component that is not a T reads as false.
                return component is T typedSetting && this.itemDescriptor.GetEnabled(typedSetting);
            }

            public override void ResetValue(object component)
            {
                if (component is T typedSetting)
                {
                    this.itemDescriptor.SetEnabled(typedSetting, true);
                }
            }

            public override void SetValue(object component, object? value)
            {
                // Values that are not bool and components that are not T are ignored.
                if (component is T typedSetting && value is bool enabled)
                {
                    this.itemDescriptor.SetEnabled(typedSetting, enabled);
                }
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }


        /// <summary>
        /// Live read-only view of the form's working list; each read returns the list as it is at
        /// that moment.
        /// </summary>
        private class CurrentListService : ICurrentListService<T>
        {
            private CollectionEditorForm<T> owner;

            public CurrentListService(CollectionEditorForm<T> form)
            {
                this.owner = form;
            }


            public IReadOnlyList<T> CurrentList
            {
                get { return this.owner.currentList; }
            }
        }

        #endregion
    }
}
