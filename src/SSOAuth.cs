/*
 * Runs an OAuth sign-in for one organization inside an embedded browser dialog. On load it builds
 * a provider from OrgID's app URL and navigates to the authorization link, with the echo page as
 * the callback. When the callback page finishes loading, it reads oauth_token and oauth_verifier
 * from the page text and passes them to AccessTokenGet. It then copies the token, secret and
 * session key into the public properties and sets the dialog result to OK. OrgID must be set
 * before the form loads, because the load handler uses it.
 */
using System;
using System.Windows.Forms;
using System.Linq;

namespace Excel4Cytetia
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class SSOAuth : Form
    {
        /// <summary>
        /// Set only in SSOAuth_Load, and DocumentCompleted relies on it being set by then.
        /// </summary>
        private Excel4Cytetia.oAuth.CytetiaProvider oAuth;

        public ulong OrgID { get; set; }

        public SSOAuth()
        {
            this.InitializeComponent();
            // Lets page script reach this form's public members through window.external; the
            // ComVisible attribute on the class is what permits this assignment.
            extendedWebBrowser1.ObjectForScripting = this;
        }

        //User/Secret for using API as the user
        public string Token { get; set; }

        public string Secret { get; set; }

        public string APIKey { get; set; }

        const string CallbackPage = "/Pages/Account/Echo.aspx";

        const string SAMLNotSupportedPage = "/Pages/Integrations/SAML/login_error.aspx";

        private void SSOAuth_Load(object sender, EventArgs e)
        {
            string baseUrl = Excel4Cytetia.oAuth.CytetiaProvider.GetAppUrlForOrganizationId(OrgID);
            ExtendedBrowser.ExtendedWebBrowser.ClearSession();
            oAuth = Excel4Cytetia.oAuth.CytetiaProvider.Get(null, baseUrl, OrgID);
            // Both handlers below find this callback by matching the end of the URL path, ignoring
            // case.
            string url = this.oAuth.GetAuthorizationLink(new Uri(baseUrl), string.Empty, baseUrl + CallbackPage);
            extendedWebBrowser1.Navigate(url);
        }

        private void extendedWebBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
        }

        private void extendedWebBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.AbsolutePath.ToLowerInvariant().EndsWith(CallbackPage.ToLowerInvariant()))
            {
                // Hides the browser so the echo page's raw text is never shown; DoEvents lets the
                // hide take effect before that page renders.
                extendedWebBrowser1.Visible = false;
                Application.DoEvents();
            }
        }

        private void extendedWebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            string urlAbsolutePath = e.Url.AbsolutePath.ToLowerInvariant();
            if (urlAbsolutePath.EndsWith(CallbackPage.ToLowerInvariant()))
            {
                HtmlElementCollection documentBodyAll = extendedWebBrowser1.Document.Body.All;
                string token = string.Empty;
                string verifier = string.Empty;

                foreach (HtmlElement item in documentBodyAll)
                {
                    if (item.InnerText != null)
                    {
                        // Each line is read as name=value; "oauth_token=abc" yields "abc". An element
                        // without the lines keeps what an earlier one gave.
                        string[] values = item.InnerText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                        token = values
                            .Where(value => value.Split('=')[0].ToLowerInvariant() == "oauth_token")
                            .Select(value => value.Split('=')[1])
                            .FirstOrDefault() ?? token;

                        verifier = values
                            .Where(value => value.Split('=')[0].ToLowerInvariant() == "oauth_verifier")
                            .Select(value => value.Split('=')[1])
                            .FirstOrDefault() ?? verifier;
                    }
                }

                // If either value is missing, nothing is stored and the dialog stays open with no
                // result set.
                if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(verifier))
                {
                    oAuth.AccessTokenGet(token, verifier);

                    Token = oAuth.Token;
                    Secret = oAuth.TokenSecret;
                    // A dialog opened with ShowDialog closes only after this handler returns, so
                    // APIKey below is still set before the caller reads it.
                    DialogResult = DialogResult.OK;

                    APIKey = oAuth.GetSessionKey();
                }
            }
            else if (urlAbsolutePath.EndsWith(SAMLNotSupportedPage.ToLowerInvariant()))                    
            {
                MessageBox.Show("Federated authentication is not supported for organization ID " + OrgID.ToString() + ". Please recheck the organization ID.",
                "Login with Federated Authentication", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Closing without setting DialogResult gives a ShowDialog caller Cancel.
                this.Close();
            }
        }
    }
}
