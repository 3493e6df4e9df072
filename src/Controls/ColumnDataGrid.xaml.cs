using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using System.Collections.Generic;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Utilities.UI.WPF.Extensions;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    /// <summary>
    /// Interaction logic for ColumnDataGrid.xaml
    /// </summary>
    public partial class ColumnDataGrid : UserControl
    {
        public ColumnDataGrid()
        {
            InitializeComponent();
            DataList = new ObservableCollection<CellDataConstruct>();
        }

        public ActivityPropertyPane ParentPropertyPane { get; set; }

        public void Reset()
        {
            if (DataList.Count > 0)
            {
                // Removing item by item keeps the bound grid in step with each removal; the count
                // is taken first because the list shrinks as it goes.
                var count = DataList.Count;
                for (int i = 0; i < count; i++)
                {
                    DataList.RemoveAt(0);
                }

            }
        }

        /// <summary>
        /// The rows the grid shows, edits, resets and deletes; the editor hands over its binder's list.
        /// </summary>
        public ObservableCollection<CellDataConstruct> DataList
        {
            get { return dataGrid.ItemsSource as ObservableCollection<CellDataConstruct>; }
            set { dataGrid.ItemsSource = value; }
        }

        /// <summary>
        /// Populates the column list.
        /// </summary>
        /// <param name="fields"></param>
        public void LoadColumns(List<FieldConstruct> fields)
        {
            // The list is the shared resource used by every row's combo box, so refilling it
            // updates the choices in all rows. If the resource is not found, nothing is loaded.
            var collection = TryFindResource("columnCollection") as StringCollection;
            if (collection != null)
            {
                collection.Clear();
                foreach (var field in fields)
                {
                    collection.Add(field.InternalName);
                }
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
                // Only the row of the first selected cell is removed; the new-item placeholder is
                // not a CellDataConstruct, so the cast gives null and Remove does nothing.
                DataList.Remove(selectedCell.Item as CellDataConstruct);
            }
        }

        private void TextBox_ButtonClick(object sender, RoutedEventArgs e)
        {
            // ParentPropertyPane must be set by the host before any cell button is clicked, or
            // this throws.
            ParentPropertyPane.LaunchExpressionBuilder(sender);
        }


    }
}
