/*
 * Workbook code reaches login and query refresh through COM here: each string method wraps one
 * call to the default account in CytetiaAccounts or to QueryComponent in a try/catch, so
 * exceptions come back as text instead of reaching the macro.
 */
using System;
using System.Runtime.InteropServices;
using Excel4Cytetia.Logic;
using Excel4Cytetia.Properties;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Excel4Cytetia
{
    /// <summary>
    /// The object ThisAddIn hands to workbook code. Every string result is empty on success and
    /// holds the error text otherwise.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AddInUtilities : IAddInUtilities
    {
        public bool LoggedIn()
        {
            LoginComponent account = CytetiaAccounts.DefaultAccount;
            // With no default account this returns false rather than throwing.
            return account != null && account.IsLoggedIn;
        }

        public string DefaultLogin(bool Silent)
        {
            try
            {
                // A missing default account throws here, and the catch returns it as error text.
                CytetiaAccounts.DefaultAccount.Login(false, !Silent);
                // The return value of Login is not read; success is judged afterwards by LoggedIn.
                return LoggedIn() ? "" : "Not logged in";
            }
            catch (Exception ex)
            {
                return Utils.GetErrorMessage(ex.Message);
            }
        }

        public string Login(string UserName, string Password)
        {
            try
            {
                LoginComponent.LoginResponse res = CytetiaAccounts.DefaultAccount.Login(UserName, Password, Settings.Default.UseProxy, Settings.Default.Proxy);
                // Only an Error result code returns the response message; any other code counts as
                // success.
                return res.ResultCode == LoginComponent.LoginResults.Error ? res.Message : "";
            }
            catch (Exception ex)
            {
                return Utils.GetErrorMessage(ex.Message);
            }
        }

        public string RefreshAll(bool ShowRuntimeParmeters)
        {
            try
            {
                QueryComponent.RefreshQueries(false, null, ShowRuntimeParmeters);
                return "";
            }
            catch (Exception ex)
            {
                return Utils.GetErrorMessage(ex.Message);
            }
        }

        public string RefreshCurrent()
        {
            // Null passes through the Worksheet cast below and reaches QueryComponent.RefreshQuery
            // as null.
            return RefreshSheet(null);
        }

        public string RefreshSheet(object Sheet)
        {
            try
            {
                // An object that is not a Worksheet throws InvalidCastException, which the catch
                // turns into text.
                QueryComponent.RefreshQuery((Worksheet)Sheet);
                return "";
            }
            catch (Exception ex)
            {
                return Utils.GetErrorMessage(ex.Message);
            }
        }
    }
}
