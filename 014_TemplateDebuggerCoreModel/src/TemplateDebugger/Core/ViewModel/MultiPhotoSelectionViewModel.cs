/*
 * Backs a modal dialog that edits an ordered list of image file paths. Prepare stores the dialog
 * input/output object and fills Images from its input list. The add, remove, clear and move
 * commands edit Images while keeping each item's ImageIndex equal to its position and
 * SelectedIndex on a valid item, or -1 when nothing is selected. Ok and Cancel set the dialog
 * result and close the view, so Prepare must run before either of them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCrossExtras.CommunityToolkit;
using SystemDialogs;

namespace TemplateDebugger.Core.ViewModel
{
    public partial class MultiPhotoSelectionViewModel(
        IFileSelectionService fileSelectionService,
        IMvxNavigationService navigationService
    ) : MvxObservableObjectViewModel<ModalDialogInput<List<string>, List<string>>>
    {
        private readonly IFileSelectionService fileSelectionService = fileSelectionService;
        private readonly IMvxNavigationService navigationService = navigationService;

        /// <summary>
        /// Set in Prepare; the outcome is passed back through SetResult(success, paths).
        /// </summary>
        private ModalDialogInput<List<string>, List<string>> dialogInputOutput;

        public MvxObservableCollection<MultiPhotoItemViewModel> Images { get; } = new();

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // Reports a failed, empty result whenever the view goes away; the null check covers a
            // view that disappears before Prepare ran.
            dialogInputOutput?.SetResult(false, null);
        }

        public override void Prepare(ModalDialogInput<List<string>, List<string>> dlgInputOutput)
        {
            dialogInputOutput = dlgInputOutput;

            // Replaces the collection contents and numbers each path by its position in the input
            // list.
            Images.SwitchTo(dlgInputOutput.Input.Select((x, i) => new MultiPhotoItemViewModel(i, x)));
        }

        [RelayCommand(CanExecute = nameof(CanMoveUp))]
        private void MoveUp() => MoveHandler(false);

        [RelayCommand(CanExecute = nameof(CanMoveDown))]
        private void MoveDown() => MoveHandler(true);

        private bool CanMoveUp() => SelectedIndex >= 1;
        /// <summary>
        /// False when nothing is selected (-1) or the last item is selected, so with 3 images only
        /// indexes 0 and 1 can move down.
        /// </summary>
        private bool CanMoveDown() => SelectedIndex >= 0 && SelectedIndex < Images.Count - 1;

        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(InvalidateAllCommandsCommand))]
        public partial int SelectedIndex { get; set; }

        [ObservableProperty]
        public partial bool IsBusy { get; set; }

        private void UpdateImageIndexes()
        {
            var idx = 0;
            foreach (var item in Images)
                item.ImageIndex = idx++;
        }

        [RelayCommand]
        private void AddImage()
        {
            using var busyKeeper = new ValueKeeper<bool>(() => IsBusy, v => IsBusy = v);

            string[] paths = fileSelectionService.SelectFileToRead(new()
            {
                Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png",
                MultiSelect = true
            });

            if (paths != null)
            {
                // New items continue the numbering. With 2 existing images and 3 chosen files they
                // get indexes 2, 3 and 4, and item 4 becomes selected; an empty selection selects
                // the last existing item, or -1 for an empty list.
                var idx = Images.Count;
                foreach (var path in paths)
                    Images.Add(new(idx++, path));

                SelectedIndex = idx - 1;
                this.InvalidateCommandsCanExecute();
            }
        }

        private bool CanRemoveImage() => SelectedIndex >= 0;

        [RelayCommand(CanExecute = nameof(CanRemoveImage))]
        private void RemoveImage()
        {
            if (SelectedIndex < 0)
                return;

            var selectedIndex = SelectedIndex;
            Images.RemoveAt(selectedIndex);
            UpdateImageIndexes();
            // Selects the item before the removed one, or index 0 when the first was removed:
            // removing index 2 selects 1, while removing the only image ends with -1 below.
            SelectedIndex = Math.Max(selectedIndex - 1, 0);
            if (Images.Count == 0)
                SelectedIndex = -1;

            this.InvalidateCommandsCanExecute();
        }

        [RelayCommand]
        private void ClearImages()
        {
            Images.Clear();
            SelectedIndex = -1;
            this.InvalidateCommandsCanExecute();
        }

        private void MoveHandler(bool moveDown)
        {
            // Ignores moves off either end of the list, so the swap below never indexes out of
            // range.
            if (SelectedIndex < 0 || !moveDown && SelectedIndex <= 0 || moveDown && SelectedIndex >= Images.Count - 1)
                return;

            var dir = moveDown ? 1 : -1;
            var selectedIndex = SelectedIndex;
            (Images[SelectedIndex], Images[SelectedIndex + dir]) = (Images[SelectedIndex + dir], Images[SelectedIndex]);
            // The selection follows the moved item: moving index 1 down swaps items 1 and 2 and
            // selects 2.
            SelectedIndex = selectedIndex + dir;
            UpdateImageIndexes();
            this.InvalidateCommandsCanExecute();
        }

        [RelayCommand]
        private async Task OkAsync()
        {
            // Returns the paths in the order currently shown, which may differ from the input
            // after moves.
            dialogInputOutput.SetResult(true, Images.Select(x => x.Path).ToList());

            await navigationService.Close(this);
        }

        [RelayCommand]
        private async Task CancelAsync()
        {
            dialogInputOutput.SetResult(false, null);

            await navigationService.Close(this);
        }
    }
}
