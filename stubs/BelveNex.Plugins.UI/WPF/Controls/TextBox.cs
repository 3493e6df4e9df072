// Stand-in for the host automation product's SDK, which can't be had here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    /// <summary>Handles a click on the browse button beside a <see cref="TextBox"/>.</summary>
    public delegate void FileBrowserButtonClickedEventHandler(object sender, FileBrowserButtonClickedEventArgs args);

    /// <summary>A click on the browse button; a handler sets <see cref="Handled"/> once it has dealt with it.</summary>
    public class FileBrowserButtonClickedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    /// <summary>
    /// A text box with an expression button and, once something handles <see cref="FileBrowserButtonClicked"/>,
    /// a browse button. <see cref="Text"/> binds two-way by default.
    /// </summary>
    public class TextBox : ValidatingControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly Button browseButton;
        private readonly Button expressionButton;
        private FileBrowserButtonClickedEventHandler fileBrowserButtonClicked;

        public TextBox()
        {
            var box = new System.Windows.Controls.TextBox();
            box.SetBinding(System.Windows.Controls.TextBox.TextProperty,
                new Binding("Text") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            browseButton = new Button { Content = "...", MinWidth = 22, Visibility = Visibility.Collapsed };
            browseButton.Click += (sender, e) => fileBrowserButtonClicked?.Invoke(this, new FileBrowserButtonClickedEventArgs());
            expressionButton = ExpressionButton(() => ButtonClick);
            Content = WithButtons(box, expressionButton, browseButton);
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>Whether the expression button shows.</summary>
        public bool IsExpressionBuilderEnabled
        {
            get { return expressionButton.Visibility == Visibility.Visible; }
            set { expressionButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>Raised by the expression button.</summary>
        public event RoutedEventHandler ButtonClick;

        /// <summary>Raised by the browse button, which shows while this has a handler.</summary>
        public event FileBrowserButtonClickedEventHandler FileBrowserButtonClicked
        {
            add { fileBrowserButtonClicked += value; browseButton.Visibility = Visibility.Visible; }
            remove
            {
                fileBrowserButtonClicked -= value;
                if (fileBrowserButtonClicked == null) browseButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}
