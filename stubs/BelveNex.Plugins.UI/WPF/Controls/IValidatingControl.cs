// Stand-in for the host automation product's SDK, which can't be had here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    /// <summary>A control that can show why its value was refused.</summary>
    public interface IValidatingControl
    {
        /// <summary>Shows the message on the control.</summary>
        void FailValidation(string errorMessage);

        /// <summary>Takes away a message shown before.</summary>
        void ClearValidation();
    }

    /// <summary>The host's input controls: a box with buttons beside it, marked red with a tooltip when refused.</summary>
    public abstract class ValidatingControl : UserControl, IValidatingControl
    {
        public void FailValidation(string errorMessage)
        {
            BorderBrush = Brushes.Red;
            BorderThickness = new Thickness(1);
            ToolTip = errorMessage;
        }

        public void ClearValidation()
        {
            ClearValue(BorderBrushProperty);
            ClearValue(BorderThicknessProperty);
            ClearValue(ToolTipProperty);
        }

        /// <summary>Lays out the box with its buttons at its right.</summary>
        protected static DockPanel WithButtons(UIElement box, params UIElement[] buttons)
        {
            var panel = new DockPanel();
            foreach (UIElement button in buttons)
            {
                DockPanel.SetDock(button, Dock.Right);
                panel.Children.Add(button);
            }
            panel.Children.Add(box);
            return panel;
        }

        /// <summary>
        /// A button that raises the control's ButtonClick; with no handler there, it opens the
        /// expression builder of the pane holding the control.
        /// </summary>
        protected Button ExpressionButton(Func<RoutedEventHandler> buttonClick)
        {
            var button = new Button { Content = "fx", MinWidth = 22 };
            button.Click += (sender, e) =>
            {
                RoutedEventHandler handler = buttonClick();
                if (handler != null) { handler(this, e); return; }
                DependencyObject parent = this;
                while (parent != null && !(parent is ActivityPropertyPane)) parent = VisualTreeHelper.GetParent(parent);
                (parent as ActivityPropertyPane)?.LaunchExpressionBuilder(this);
            };
            return button;
        }
    }
}
