namespace Excel4Cytetia.Logic
{
    /// <summary>
    /// POCO Container to hold Each Account.
    /// </summary>
    public class CytetiaAccount
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }

    public class AccountCredentials: CytetiaAccount
    {
        public string UserName { get; set; }
        public string Password { get; set; }

        public string SecuritySetOn { get; set; }        

        public string UserDisplayName { get; set; }

        public bool Active { get; set; }
        public string OauthToken { get; set; }

        public bool UseFederatedAuth { get; set; }

        public ulong OrganizationNumber { get; set; }
    }

    /// <summary>
    /// Container to hold an individual account.
    /// </summary>
    public class AccountService : AccountCredentials
    {
        /// <summary>
        /// Excluded from JSON, so Duplicate returns a copy whose account is null.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public LoginComponent account;
        /// <summary>
        /// Create a clone of the object
        /// </summary>
        public AccountService Duplicate()
        {
            string json = ExtensionMethods.ToJson(this);
            return ExtensionMethods.FromJson<AccountService>(json);
        }

    }

}
