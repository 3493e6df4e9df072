// Stand-in for the third-party themed data grid, which can't be had here: a plain WPF DataGrid.
namespace ActiproSoftware.Windows.Controls.DataGrid
{
    /// <summary>A data grid; the stand-in adds no theme.</summary>
    public class ThemedDataGrid : System.Windows.Controls.DataGrid { }
}
