/*
 * Shows an editable list of column constructs in a data grid. A delete command removes the row
 * behind the first selected cell, and button clicks from the row text boxes are passed to the
 * owning property pane's expression builder.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    /// <summary>
    /// Interaction logic for FieldDataGrid.xaml
    /// </summary>
    public partial class FieldDataGrid : UserControl
    {

        /// <summary>
        /// Must be set before any row text box button is clicked, because TextBox_ButtonClick calls
        /// it with no null check.
        /// </summary>
        public ActivityPropertyPane ParentPropertyPane { get; set; }

        /// <summary>
        /// The grid's live item source: the rows it shows, edits and deletes. The editor hands over
        /// its binder's list.
        /// </summary>
        public ObservableCollection<ColumnConstruct> FieldList
        {
            // Returns null whenever ItemsSource holds anything other than an ObservableCollection
            // of ColumnConstruct.
            get { return dataGrid.ItemsSource as ObservableCollection<ColumnConstruct>; }
            set { dataGrid.ItemsSource = value; }
        }
        public FieldDataGrid()
        {
            InitializeComponent();
            // Starts with an empty list, so the delete command has a collection to remove from
            // before a real list is handed over.
            FieldList = new ObservableCollection<ColumnConstruct>();
        }

        private void OnDeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the first selected cell counts, so one delete removes one row even when cells
            // from several rows are selected.
            if (dataGrid.SelectedCells.Count != 0)
            {
                DataGridCellInfo selectedCell = dataGrid.SelectedCells[0];
                FieldList.Remove(selectedCell.Item as ColumnConstruct);
            }
        }

        private void TextBox_ButtonClick(object sender, RoutedEventArgs e)
        {
            ParentPropertyPane.LaunchExpressionBuilder(sender);
        }
    }
}
