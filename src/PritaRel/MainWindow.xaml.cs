using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.Json;

namespace PritaRel;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Bound as the combo box's ItemsSource, so replacing this instance would leave the box
        /// showing the old list.
        /// </summary>
        public ObservableCollection<Account> Accounts { get; set; }

        public MainWindow()
        {
            InitializeComponent();
            Accounts = new ObservableCollection<Account>();
            // Bound before loading so accounts added by LoadAccounts appear through collection
            // change notifications.
            AccountComboBox.ItemsSource = Accounts;
            LoadAccounts();
        }

    
       

    private void LoadAccounts()
    {
        string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json");
        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
            // A file holding only null yields null, which is skipped; malformed JSON throws out of
            // the constructor.
            var accounts = JsonSerializer.Deserialize<List<Account>>(json);
            if (accounts != null)
            {
                foreach (var account in accounts)
                {
                    Accounts.Add(account);
                }
            }
        }
    }


    private void AddAccount_Click(object sender, RoutedEventArgs e)
    {
        var addAccountWindow = new AddAccountWindow();
        if (addAccountWindow.ShowDialog() == true)
        {
            var newAccount = new Account
            {
                AccountName = addAccountWindow.AccountName,
                Username = addAccountWindow.Username,
                Password = addAccountWindow.Password
            };

            Accounts.Add(newAccount);
            // Rewrites the whole file after every change.
            SaveAccounts();
        }
    }

    private void DeleteAccount_Click(object sender, RoutedEventArgs e)
    {
        if (AccountComboBox.SelectedItem is Account selectedAccount)
        {
            // Account does not override Equals, so this removes the selected instance itself.
            Accounts.Remove(selectedAccount);
            SaveAccounts();
        }
    }


    // Method to run Ashita CLI and pass the command
    private void RunAshitaCli()
    {
        // dynamically go up 2 folders from {path}"\\CylaDex"
        // Get the current application directory
        var currentDirectory = AppDomain.CurrentDomain.BaseDirectory;

        // Go only one folder up
        var parentDirectory = Directory.GetParent(currentDirectory)?.Parent;

        // BaseDirectory ends with a separator, so GetParent returns the launcher folder itself and
        // Parent goes one up, e.g. C:\Games\Launcher\ gives C:\Games.
        string path = parentDirectory!.FullName;


        try
        {
            // Define the new ProcessStartInfo
            var startInfo = new ProcessStartInfo
            {
                FileName = Path.Combine(path, @"Ashita4\ashita-cli.exe"),  // Path to Ashita CLI executable
                Arguments = "sellenex.ini",  // Arguments to pass to Ashita CLI
                WorkingDirectory = path + "\\Ashita4",  
                UseShellExecute = true,  // Must be true to run as administrator
                Verb = "runas"  // Triggers the UAC prompt to run as administrator
            };

            // Start the new process
            Process.Start(startInfo);
        }
        catch (Exception ex)
        {
            // Handle exceptions, such as the user cancelling the UAC prompt
            MessageBox.Show("Error running Ashita CLI as admin: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }



    // Launch from select button at the bottom of the main window ashita cli for login
    private void btnLogin_Click(object sender, RoutedEventArgs e)
    {
        if (AccountComboBox.SelectedItem is Account selectedAccount)
        {
            // Account selected, proceed to login
            string accountUsername = selectedAccount.Username!;
            // The null-forgiving operator does not check; the IsNullOrEmpty test below catches
            // null values.
            string accountPassword = selectedAccount.Password!;

            if (string.IsNullOrEmpty(accountUsername) || string.IsNullOrEmpty(accountPassword))
            {
                MessageBox.Show("The selected account does not have valid username and password.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The ini is rewritten before launch so the CLI reads the new credentials; a false
            // return skips the launch.
            if (UpdateSellenexIni(accountUsername, accountPassword))
            {
                RunAshitaCli();
            }
        }
        else
        {
            MessageBox.Show("Please select an account to log in.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

    }

    // Create login for main window
    private void btnCreateLogin_Click(object sender, RoutedEventArgs e)
    {
        // dynamically go up 2 folders from {path}"\\CylaDex"
        // Get the current application directory
        var currentDirectory = AppDomain.CurrentDomain.BaseDirectory;

        // Go only one folder up
        var parentDirectory = Directory.GetParent(currentDirectory)?.Parent;

        // Uses the same two-level layout as RunAshitaCli.
        string path = Path.Combine(parentDirectory!.FullName, @"Ashita4\bootloader\pol.exe");

        try
        {
            // Define the new ProcessStartInfo
            var startInfo = new ProcessStartInfo
            {
                FileName = path,  // Path to the bootloader executable
                Arguments = "--server login.gameserver.example",  // Arguments to pass to the bootloader
                UseShellExecute = true
            };

            // Start the new process
            Process.Start(startInfo);
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error running Ashita CLI: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Returns true even when no command line is found, writing the file back unchanged.
    /// </summary>
    private bool UpdateSellenexIni(string username, string password)
    {
        try
        {
            // Dynamically get path to sellenex.ini
            var currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var parentDirectory = Directory.GetParent(currentDirectory)?.Parent;
            string sellenexIniPath = Path.Combine(parentDirectory!.FullName, @"Ashita4\config\boot\sellenex.ini");

            // Ensure sellenex.ini exists
            if (!File.Exists(sellenexIniPath))
            {
                MessageBox.Show($"The file {sellenexIniPath} does not exist.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Read sellenex.ini
            string[] lines = File.ReadAllLines(sellenexIniPath);

            // Update the line with username and password
            for (int i = 0; i < lines.Length; i++)
            {
                // Only the first line starting exactly with "command =" is replaced; the match is
                // case-sensitive and fails on leading spaces.
                if (lines[i].StartsWith("command ="))
                {
                    lines[i] = $"command = --server login.gameserver.example --user {username} --password {password}";
                    break;
                }
            }

            // Save the modified file
            File.WriteAllLines(sellenexIniPath, lines);
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show($"Error updating sellenex.ini: {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }
    }

    private void SaveAccounts()
    {
        string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json");
        // A List matches the List<Account> type that LoadAccounts deserializes.
        string json = JsonSerializer.Serialize(Accounts.ToList());
        // Write errors are not caught here and reach the calling click handler.
        File.WriteAllText(filePath, json);
    }

    private async void OpenSecondProgramButton_Click(object sender, RoutedEventArgs e)
    {
        var parentDirectory = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory);
        // With BaseDirectory's trailing separator, this resolves to the launcher's own folder.
        var programPath = $"{parentDirectory}\\AshitaSettings.exe";
        try
        {
            
            // Blocks a second launch while the settings program is open.
            IsEnabled = false;  // Disable the launcher

            var settingsProcess = new Process
            {
                StartInfo =
                {
                    FileName = programPath,  
                    UseShellExecute = true,  // Keeps it open as a new window
                    Verb = "runas"  // Triggers UAC prompt for administrative access
                }
            };

            settingsProcess.Start();
            await settingsProcess.WaitForExitAsync();  // Wait for the settings window to close

            IsEnabled = true;  // Re-enable the launcher after the settings window is closed

        }
        catch (Exception ex)
        {
             // Re-enabled on failure too, including a declined UAC prompt, or the window would
             // stay disabled.
             IsEnabled = true;
             MessageBox.Show($"Error: {ex.Message}");
        }
    }
}
