/*
 * Keeps the program's login accounts in one static list, loaded once from an encrypted JSON file
 * in the data folder and written back by Save. The static constructor decrypts each stored
 * account, drops passwords whose remember window has passed, and gives each account a
 * LoginComponent. VerifyDefaultAccount keeps an active account in the list, adding a "(Default)"
 * account built from the app settings when none is active. Lookups return the first account when
 * multiple accounts are off, and otherwise the active account or the one matching an id.
 */
using Excel4Cytetia.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Excel4Cytetia.Logic
{
    public class CytetiaAccounts
    {
        /// <summary>
        /// JSON shape of the accounts file. All flags except EnableMultipleAccounts are stored as
        /// encrypted strings, so an empty field leaves the matching static at its default.
        /// </summary>
        private class AccountsConfig
        {
            public List<AccountCredentials> accounts;
            public bool EnableMultipleAccounts;
            public string RememberPassword;
            public string RememberPasswordFor;
            public string HighSecurity;
        }

        public static bool EnableMultipleAccounts;
        public static bool RememberPassword;
        public static string RememberPasswordFor;
        const string DefaultAccountId = "Default";
        public static bool HighSecurity;

        private static readonly string ConfigFile = Utils.DataPath + "accounts";
        public static List<AccountService> accounts = new List<AccountService>();

        static CytetiaAccounts()
        {
            // If the file is missing, unreadable or has no accounts list, no accounts are loaded
            // and HighSecurity is switched on.
            var config = ReadConfiguration();
            if (config != null && config.accounts != null)
            {
                EnableMultipleAccounts = config.EnableMultipleAccounts;
                if (!string.IsNullOrEmpty(config.RememberPassword))
                    RememberPassword = Boolean.Parse(Utils.Decrypt(config.RememberPassword));
                if (!string.IsNullOrEmpty(config.RememberPasswordFor))
                    RememberPasswordFor = Utils.Decrypt(config.RememberPasswordFor);
                if (!string.IsNullOrEmpty(config.HighSecurity))
                    HighSecurity = Boolean.Parse(Utils.Decrypt(config.HighSecurity));

                if (config.accounts != null)
                {
                    // decrypt
                    foreach (var acc in config.accounts)
                    {
                        var service = acc.JsonClone<AccountService>();
                        service.SecuritySetOn = Utils.Decrypt(service.SecuritySetOn);
                        service.OauthToken = Utils.Decrypt(service.OauthToken);
                        // Clearing an expired date also makes the password check below fail, so
                        // both the date and the password are dropped together.
                        if (!RememberThisPassword(service.SecuritySetOn))
                        {
                            service.SecuritySetOn = null;
                        }
                        service.Password = RememberThisPassword(service.SecuritySetOn)
                            ? Utils.Decrypt(service.Password)
                            : null;
                        service.account = new LoginComponent(service);
                        accounts.Add(service);
                    }
                }
            }
            else
            {
                HighSecurity = true;
            }

            VerifyDefaultAccount();

            if (!accounts.Any(ac => ac.Active))
            {
                accounts[0].Active = true;
            }
        }

        private static AccountsConfig ReadConfiguration()
        {
            try
            {
                if (File.Exists(ConfigFile))
                {
                    using (var reader = new StreamReader(ConfigFile))
                    {
                        return reader.ReadToEnd().FromJson<AccountsConfig>();
                    }
                }
            }
            catch (Exception exc)
            {
                Utils.ReportError(exc);
            }

            return null;
        }

        /// <summary>
        /// Returns true only when remembering is on and the date lies within RememberPasswordFor
        /// days before today. A non-numeric period counts as 7, and 0 means no limit. With period
        /// "7", a date 3 days ago gives true, 8 days ago gives false, and a future date gives
        /// negative days and false. A date that cannot be parsed gives false.
        /// </summary>
        private static bool RememberThisPassword(string securitySetOn)
        {
            if (!RememberPassword || string.IsNullOrEmpty(securitySetOn)) return false;

            try
            {
                int remember;
                if (!int.TryParse(RememberPasswordFor, out remember)) remember = 7;
                DateTime date = DateTime.Parse(securitySetOn);
                TimeSpan span = DateTime.Today - date.Date;
                var days = span.Days;
                return remember == 0 || (0 <= days && days <= remember);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// When no account is active, adds an active default from the saved settings. When an
        /// account other than the default is active, removes the default entry. If only the default
        /// is active, the list is left unchanged.
        /// </summary>
        public static void VerifyDefaultAccount()
        {
            if (!accounts.Any(ac => ac.Active))
            {
                var personalAccount = new AccountService
                {
                    Id = DefaultAccountId,
                    Name = "(Default)",
                    UserName = Settings.Default.Username,
                    Password = Utils.Decrypt(Settings.Default.Password),
                    Active = true
                };

                personalAccount.account = new LoginComponent(personalAccount);
                accounts.Add(personalAccount);
            }
            else if (accounts.Any(ac => ac.Active && ac.Id != DefaultAccountId))
            {
                accounts.RemoveAll(ac => ac.Id == DefaultAccountId);
            }
        }

        public static void ClearAll()
        {
            // Iterates a copy because the list is changed inside the loop. Save then adds the
            // default account again, since the list is empty.
            foreach (var acc in accounts.ToList())
            {
                if (acc.account.IsLoggedIn)
                    acc.account.Logout();
                accounts.Remove(acc);
            }

            Save();
        }

        /// <summary>
        /// A null id or single-account mode returns DefaultService. Otherwise the result is the
        /// first account with that id, or null if there is none.
        /// </summary>
        public static AccountService GetAccountOrDefault(string accountId)
        {
            return accountId != null && EnableMultipleAccounts
                ? accounts.FirstOrDefault(ac => ac.Id == accountId)
                : DefaultService;
        }

        public static bool IsAccountActive(string orgID)
        {
            // In single-account mode, any account with the id counts as active.
            return accounts.Any(ac => ac.Id == orgID && (ac.Active || !EnableMultipleAccounts));
        }

        public static void Save(AccountService updatedAccount = null)
        {
            VerifyDefaultAccount();
            // First we need to find any accounts that have the same ID as the one that was updated
            if (updatedAccount != null)
            {
                // Any other entry with the updated account's Id gets a fresh GUID, is unlinked
                // from its LoginComponent and is removed, leaving only the updated object under
                // that Id.
                foreach (var existingAccount in accounts.Where(ac => ac.Id == updatedAccount.Id && ac != updatedAccount).ToArray())
                {
                    existingAccount.Id = Guid.NewGuid().ToString(); // Make sure to update the ID to avoid accidental effects
                    existingAccount.account = null;
                    accounts.Remove(existingAccount);
                }
            }

            var config = new AccountsConfig {accounts = new List<AccountCredentials>()};

            config.EnableMultipleAccounts = EnableMultipleAccounts;
            config.RememberPassword = Utils.Encrypt(RememberPassword.ToString());
            config.HighSecurity = Utils.Encrypt(HighSecurity.ToString());

            // A null period is stored as "7", which matches the fallback in RememberThisPassword.
            RememberPasswordFor = RememberPasswordFor ?? "7";
            config.RememberPasswordFor = Utils.Encrypt(RememberPasswordFor);

            // encrypt
            foreach (var acc in accounts)
            {
                // Cloning keeps encryption off the live objects. The password and its date are
                // written only while the remember window holds, and otherwise as null, so the next
                // load restores neither.
                var account = acc.JsonClone<AccountCredentials>();
                if (!string.IsNullOrEmpty(account.Password))
                    account.Password = RememberThisPassword(acc.SecuritySetOn) ? Utils.Encrypt(account.Password) : null;
                if (!string.IsNullOrEmpty(account.SecuritySetOn))
                    account.SecuritySetOn = RememberThisPassword(acc.SecuritySetOn) ? Utils.Encrypt(account.SecuritySetOn) : null;
                if (!string.IsNullOrEmpty(account.OauthToken))
                    account.OauthToken = Utils.Encrypt(account.OauthToken);
                config.accounts.Add(account);
            }

            try
            {
                // A write failure is reported but not thrown, so the accounts in memory stay as
                // they are.
                var streamWriter = new StreamWriter(ConfigFile);
                streamWriter.Write(config.ToJson());
                streamWriter.Close();
                streamWriter.Dispose();
            }
            catch (Exception e)
            {
                Utils.ReportError(e);
            }
        }

        public static LoginComponent DefaultAccount
        {
            // Null when there is no default service.
            get { return DefaultService?.account; }
        }

        public static AccountService DefaultService
        {
            get
            {
                // In single-account mode this returns the first account whatever its Active flag,
                // or null for an empty list.
                if (!EnableMultipleAccounts)
                {
                    return accounts.FirstOrDefault();
                }
                // Runs first so that an active account exists before the search.
                VerifyDefaultAccount();
                return accounts.FirstOrDefault(ac => ac.Active);
            }
        }
    }
}
