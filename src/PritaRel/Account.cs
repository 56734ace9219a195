/*
 * A plain account record with a display name, username and password, all nullable and settable.
 */
using System.Windows;

namespace PritaRel
{
    public class Account
    {

        // Constructor
        public Account()
        {
        }

        public string? AccountName { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }

    }
}
