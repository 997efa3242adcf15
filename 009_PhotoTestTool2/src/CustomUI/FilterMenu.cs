/*
 * User control with checkboxes for filtering by orientation and by subsize, plus a subsize list
 * that starts disabled. Localized texts replace the designer texts after InitializeComponent.
 */
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    public partial class FilterMenu : UserControl
    {
        public bool IsDroppedDown { get; private set; }

        public FilterMenu()
        {
            InitializeComponent();
            LocalizeComponent();

            // IsDroppedDown follows the subsize list's open state: it is set on DropDown and
            // cleared on DropDownClosed.
            this.SubsizesComboBox.DropDown += (a, e) => this.IsDroppedDown = true;
            this.SubsizesComboBox.DropDownClosed += (a, e) => this.IsDroppedDown = false;

            SubsizesComboBox.Enabled = false;
        }

        private void LocalizeComponent()
        {
            filterByOrientation.Text = Properties.StringResources.CustomUIFilterByOrientation;
            filterBySubsize.Text = Properties.StringResources.MainFormFilterBySubsize;
        }

        protected override bool ShowFocusCues
        {
            get
            {
                return true;
            }
        }
    }
}
