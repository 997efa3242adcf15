/*
 * FilterMenu variant that adds an orientations list and moves the subsize controls down.
 */
namespace PhotoTestTool2.CustomUI
{
    public partial class FilterMenuMulti : FilterMenu
    {
        public FilterMenuMulti()
        {
            InitializeComponent();
        }
    }
}
