using CommunityToolkit.Mvvm.ComponentModel;

namespace TemplateDebugger.Core.ViewModel
{
    /// <summary>One photo in the multi-photo list: its path and its position, the template's image index.</summary>
    public partial class MultiPhotoItemViewModel(int imageIndex, string path) : ObservableObject
    {
        [ObservableProperty]
        public partial int ImageIndex { get; set; } = imageIndex;

        public string Path { get; } = path;
    }
}
