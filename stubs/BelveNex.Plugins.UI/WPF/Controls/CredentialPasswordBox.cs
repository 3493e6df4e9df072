// Stand-in for the host automation product's SDK, which can't be had here.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    /// <summary>
    /// A password box that can instead name one of the host's stored credentials: choosing a name
    /// sets <see cref="Password"/> to "AMCredential:" and the name.
    /// </summary>
    public class CredentialPasswordBox : ValidatingControl
    {
        private readonly PasswordBox box = new PasswordBox();
        private readonly System.Windows.Controls.ComboBox credentials = new System.Windows.Controls.ComboBox { MinWidth = 22, Visibility = Visibility.Collapsed };

        public CredentialPasswordBox()
        {
            credentials.SelectionChanged += (sender, e) =>
            {
                if (credentials.SelectedItem != null) Password = "AMCredential:" + credentials.SelectedItem;
            };
            Content = WithButtons(box, credentials);
        }

        public string Password
        {
            get { return box.Password; }
            set { box.Password = value; }
        }

        /// <summary>The names of the stored credentials offered beside the box.</summary>
        public IEnumerable<string> CredentialVariablesExternal
        {
            get { return credentials.ItemsSource as IEnumerable<string>; }
            set
            {
                credentials.ItemsSource = value?.ToList();
                credentials.Visibility = value != null && value.Any() ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
