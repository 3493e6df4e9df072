// Stand-in for the host automation product's SDK, which can't be had here.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    /// <summary>An editable combo box with an expression button. <see cref="Text"/> binds two-way by default.</summary>
    public class ComboBox : ValidatingControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ComboBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ComboBox));

        public ComboBox()
        {
            var box = new System.Windows.Controls.ComboBox { IsEditable = true };
            box.SetBinding(System.Windows.Controls.ComboBox.TextProperty,
                new Binding("Text") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            box.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = this });
            Content = WithButtons(box, ExpressionButton(() => ButtonClick));
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>Raised by the expression button.</summary>
        public event RoutedEventHandler ButtonClick;
    }
}
