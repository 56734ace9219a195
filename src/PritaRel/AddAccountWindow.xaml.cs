/*
 * A dialog that collects an account name, username and password. The Add button copies the
 * controls into the public properties and closes with true only when no field is empty, while
 * Cancel closes with false.
 */
using System.Windows.Controls;
using System.Windows;

namespace PritaRel
{
    /// <summary>
    /// Interaction logic for AddAccountWindow.xaml
    /// </summary>
    public partial class AddAccountWindow : Window
    {
        public string? AccountName { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }

        public AddAccountWindow()
        {
            InitializeComponent();
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            AccountName = AccountNameTextBox.Text;
            Username = UsernameTextBox.Text;
            Password = PasswordBox.Password;

            // Any blank field keeps the dialog open, although the properties already hold the
            // partial input.
            if (string.IsNullOrEmpty(AccountName) || string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
            {
                MessageBox.Show("Please fill in all fields.");
                return;
            }

            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }

}
