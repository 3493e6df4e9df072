using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using System.Collections.Generic;
using BelveNex.Utilities.UI.WPF.Extensions;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    /// <summary>
    /// Interaction logic for MetatagDataGrid.xaml
    /// </summary>
    public partial class MetatagDataGrid : UserControl
    {
        public ActivityPropertyPane ParentPropertyPane { get; set; }
        public ObservableCollection<MetatagConstruct> MetatagList
        {
            get
            {
                return _MetatagList;
            }
            set
            {
                if (_MetatagList != value) dataGrid.ItemsSource = _MetatagList = value;
            }
        }

        private ObservableCollection<MetatagConstruct> _MetatagList = new ObservableCollection<MetatagConstruct>();

        public MetatagDataGrid()
        {
            InitializeComponent();
            // The grid shows this instance until the editor hands over its binder's list.
            dataGrid.ItemsSource = MetatagList;
        }

        public void Reset()
        {
            if (MetatagList.Count > 0)
            {
                MetatagList.Clear();
            }
        }

        /// <summary>
        /// Method to Delete the content control by user.
        /// </summary>
        /// <param name="sender">Button Triggering the removal.</param>
        /// <param name="e">Arguments for the event.</param>
        void OnDeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Delete the selected row on the DataGrid, if a row was selected
            if (dataGrid.SelectedCells.Count > 0)
            {
                DataGridCellInfo selectedCell = dataGrid.SelectedCells[0];
                // Only the row of the first selected cell is removed; a non-MetatagConstruct item
                // such as the new-row placeholder gives null and nothing is removed.
                MetatagList.Remove(selectedCell.Item as MetatagConstruct);
            }
        }

        private void TextBox_ButtonClick(object sender, RoutedEventArgs e)
        {
            // ParentPropertyPane must be set before a cell button is clicked, or this throws.
            ParentPropertyPane.LaunchExpressionBuilder(sender);
        }
    }
}
