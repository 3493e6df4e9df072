/*
 * A WPF control that lists the workflow parameters of the binder held in its DataContext and lets
 * the user add, edit or delete them. Adding and editing both open a modal ParameterEditor dialog.
 * The dialog is given the owning window, this binder and the nearest ActivityPropertyPane found up
 * the logical tree. The button, double-click and delete-command handlers all feed the same two
 * helpers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Data;
using BelveNex.Plugins.UI.WPF;

namespace BelveNex.Plugins.SharePoint.UI.Controls;

/// <summary>
/// Interaction logic for ParametersEditor.xaml
/// </summary>
public partial class ParametersEditor : UserControl
{
    public ParametersEditor()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The DataContext is cast directly, so a DataContext of any other type throws here.
    /// </summary>
    public IMultiObjectBinder Binder => (IMultiObjectBinder)this.DataContext;

    ActivityPropertyPane Editor
    {
        get
        {
            // look up parent logical tree until ActivityPropertyPane is found
            DependencyObject current = this.Parent;
            // The loop yields null when no ActivityPropertyPane ancestor exists, including when
            // Parent is null.
            while (current != null && current is not ActivityPropertyPane)
                current = LogicalTreeHelper.GetParent(current);

            return current as ActivityPropertyPane;
        }
    }

    void EditItem(Parameter param)
    {
        if (param != null)
        {
            // The dialog edits a copy, so cancelling leaves the original parameter untouched.
            Parameter p = new()
            {
                Name = param.Name,
                Type = param.Type,
                Value = param.Value
            };

            ParameterEditor editor = new()
            {
                Owner = Window.GetWindow(this),
                Editor = this.Editor,
                Binder = this.Binder,
                Property = p
            };

            if (editor.ShowDialog() == true && editor.Property != null)
            {
                // Replacing at the selected index keeps the edited parameter in the same list
                // position.
                int index = this.lstObjects.SelectedIndex;
                this.Binder.WorkflowParameters.RemoveAt(index);
                this.Binder.WorkflowParameters.Insert(index, editor.Property);
            }
        }
    }

    void Add_Click(object sender, RoutedEventArgs e)
    {
        // A new parameter starts with the type "String".
        Parameter p = new()
        {
            Type = "String"
        };

        ParameterEditor editor = new()
        {
            Owner = Window.GetWindow(this),
            Binder = this.Binder,
            Editor = this.Editor,
            Property = p
        };

        if (editor.ShowDialog() == true && editor.Property != null)
            this.Binder.WorkflowParameters.Add(editor.Property);
    }

    void Edit_Click(object sender, RoutedEventArgs e) => EditItem(this.lstObjects.SelectedItem as Parameter);

    void Delete_Click(object sender, RoutedEventArgs e) => DeleteSelectedItem();

    void DeleteSelectedItem()
    {
        if (lstObjects.SelectedItem is Parameter param)
        {
            // The index is read before removal so the selection can return to the same position
            // afterwards.
            int index = lstObjects.SelectedIndex;
            this.Binder.WorkflowParameters.Remove(param);

            if (lstObjects.Items.Count >= index)
                lstObjects.SelectedIndex = index;
        }
    }

    protected void ListView_DoubleClick(object sender, MouseButtonEventArgs e) => EditItem(this.lstObjects.SelectedItem as Parameter);

    void OnDeleteExecuted(object sender, ExecutedRoutedEventArgs e) => DeleteSelectedItem();
}
