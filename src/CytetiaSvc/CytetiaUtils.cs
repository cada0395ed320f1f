/*
 * Each call goes through the account's Service client, so a LoginComponent with a session is
 * needed; results are returned without any error checking.
 */
using Excel4Cytetia.Logic;

namespace Excel4Cytetia.CytetiaSvc
{
    /// <summary>
    /// Sends requests through the account's signed-in service session.
    /// </summary>
    public static class CytetiaUtils
    {
        public static Result[] Execute(BaseMessage[] reqs, LoginComponent account)
        {
            return account.Service.Execute(reqs);
        }

        public static Result Metadata(MetadataMessage req, LoginComponent account)
        {
            return account.Service.Metadata(req);
        }

        public static QueryResult Query(Query q, LoginComponent account)
        {
            // One query is sent, and its result is taken from index 0 and cast to QueryResult.
            return (QueryResult)account.Service.Execute(new BaseMessage[] { q })[0];
        }
    }
}
