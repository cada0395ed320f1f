/*
 * Alters every outgoing web request: it turns off Expect: 100-continue, adds a requester header,
 * and adds each custom header parsed from the settings.
 */
using System;
using System.Net;

namespace Excel4Cytetia.Logic
{
    public class MyCynetraService: Excel4Cytetia.CytetiaSvc.Cytetia
    {
        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest req = base.GetWebRequest(uri);
            ((HttpWebRequest)req).ServicePoint.Expect100Continue = false;
            req.Headers.Add("CynetraApiRequester", "ExcelAddIn");
            foreach (var item in Excel4Cytetia.Properties.Settings.Default.CustomHttpHeadersParsed)
            {
                req.Headers.Add(item.Key, item.Value);
            }
            return req;
        }
    }
}
