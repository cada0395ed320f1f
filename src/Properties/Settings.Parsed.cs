using System;
using System.Collections.Generic;

namespace Excel4Cytetia.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// CustomHttpHeaders holds one header per line as "Name: Value". Lines without a name
        /// before a ':' are skipped.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> CustomHttpHeadersParsed
        {
            get
            {
                List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                foreach (string line in (CustomHttpHeaders ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0 && line.Substring(0, colon).Trim().Length > 0)
                        headers.Add(new KeyValuePair<string, string>(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim()));
                }
                return headers;
            }
        }
    }
}
