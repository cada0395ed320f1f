/*
 * Defines the add-in operations exposed to COM through ComVisible, so COM clients can check login
 * state, log in and trigger refreshes; every method but LoggedIn returns a string.
 */
using Excel4Cytetia.CytetiaSvc;
using System.Runtime.InteropServices;

namespace Excel4Cytetia
{
    [ComVisible(true)]
    public interface IAddInUtilities
    {
        bool LoggedIn();
        string DefaultLogin(bool Silent);
        string Login(string UserName, string Password);
        string RefreshAll(bool ShowRuntimeParmeters);
        string RefreshCurrent();
        string RefreshSheet(object Sheet);
    }
}
