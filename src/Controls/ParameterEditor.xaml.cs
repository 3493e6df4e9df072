/*
 * A WPF dialog for editing one Parameter, which is held as its DataContext and edited through name
 * and value text boxes. OK checks both fields through the host Editor and closes with a true
 * DialogResult only when neither is blank. Cancel just closes. The text boxes' buttons open the
 * Editor's expression builder, so Editor must be set before the dialog is used.
 */
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Data;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SharePoint;
using System.Windows;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    public partial class ParameterEditor : Window
    {
        public ParameterEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if DataContext holds a non-null object of another type.
        /// </summary>
        public Parameter Property { get => (Parameter)this.DataContext; set => this.DataContext = value; }
        public ActivityPropertyPane Editor { get; set; }
        public ActionPresentation Action { get; set; }

        public IMultiObjectBinder Binder { get; set; }

        /// <summary>
        /// A failed check marks the control only when it is a UserControl, after scrolling it into
        /// view; any other control gets false with no message.
        /// </summary>
        bool Validate(BelveNex.Plugins.UI.WPF.Controls.IValidatingControl control, bool validationPassed, string errorMessage)
        {
            if (validationPassed)
                return true;

            if (control is not System.Windows.Controls.UserControl userControl)
                return false;

            userControl.BringIntoView();
            userControl.UpdateLayout();
            control.FailValidation(errorMessage);

            return false;
        }

        public bool Validate()
        {
            // The name is checked before the value, so one click shows at most one error.
            if (!Editor.Validate(this.txtName, !string.IsNullOrWhiteSpace(this.txtName.Text), R.ErrorSharePointMissingParameterName))
                return false;

            if (!Editor.Validate(this.txtValue, !string.IsNullOrWhiteSpace(this.txtValue.Text), R.ErrorSharePointMissingParameterValue))
                return false;

            return true;
        }

        public void OK_Click(object sender, RoutedEventArgs e)
        {
            if (Validate())
            {
                // Only this path makes ShowDialog return true.
                this.DialogResult = true;
                this.Close();
            }
        }

        public void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is left unset, so ShowDialog returns false.
            this.Close();
        }

        private void TextBox_ButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The clicked control is passed on as sender, so the Editor receives the text box that
            // raised the click.
            this.Editor.LaunchExpressionBuilder(sender);
        }
    }
}
