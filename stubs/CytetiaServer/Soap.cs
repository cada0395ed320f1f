// Stand-in for the Cytetia web service: SOAP 1.1 document/literal, read and written with the add-in's own CytetiaSvc classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Excel4Cytetia.CytetiaSvc;

namespace CytetiaServer
{
    /// <summary>
    /// One operation of the proxy class Cytetia: its request and response wrappers, mapped from the proxy's own
    /// method exactly as SoapHttpClientProtocol maps them.
    /// </summary>
    class Operation
    {
        public string Name;
        public string[] Parameters;
        public bool HasResult;
        public XmlSerializer Request, Response;
    }

    static class Soap
    {
        public const string Ns = "http://cytetia.com/api";
        const string EnvNs = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly Dictionary<string, Operation> Operations = BuildOperations();
        static readonly XmlSerializer HeaderSerializer = new XmlSerializer(typeof(SessionHeader));
        static readonly Dictionary<string, XmlSerializer> HeaderReaders = new Dictionary<string, XmlSerializer>();

        static Dictionary<string, Operation> BuildOperations()
        {
            var importer = new XmlReflectionImporter(Ns);
            var ops = new Dictionary<string, Operation>();
            foreach (string name in new[] { "Login", "Logout", "GetServerDefinition", "Metadata", "Execute" })
            {
                MethodInfo m = typeof(Cytetia).GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
                var attr = (SoapDocumentMethodAttribute)m.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), true).FirstOrDefault();
                string requestName = attr != null && !string.IsNullOrEmpty(attr.RequestElementName) ? attr.RequestElementName : name;
                string requestNs = attr != null && attr.RequestNamespace != null ? attr.RequestNamespace : Ns;
                string responseName = attr != null && !string.IsNullOrEmpty(attr.ResponseElementName) ? attr.ResponseElementName : name + "Response";
                string responseNs = attr != null && attr.ResponseNamespace != null ? attr.ResponseNamespace : Ns;
                ParameterInfo[] ps = m.GetParameters();
                XmlReflectionMember[] inMembers = ps.Select(p => new XmlReflectionMember
                {
                    MemberName = p.Name,
                    MemberType = p.ParameterType,
                    XmlAttributes = new XmlAttributes(p)
                }).ToArray();
                XmlReflectionMember[] outMembers = m.ReturnType == typeof(void) ? new XmlReflectionMember[0] : new[]
                {
                    new XmlReflectionMember
                    {
                        MemberName = name + "Result",
                        MemberType = m.ReturnType,
                        XmlAttributes = new XmlAttributes(m.ReturnTypeCustomAttributes)
                    }
                };
                XmlMembersMapping request = importer.ImportMembersMapping(requestName, requestNs, inMembers, true);
                XmlMembersMapping response = importer.ImportMembersMapping(responseName, responseNs, outMembers, true);
                request.SetKey(name + ":Request");
                response.SetKey(name + ":Response");
                XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] { request, response });
                ops[requestName] = new Operation
                {
                    Name = name,
                    Parameters = ps.Select(p => p.Name).ToArray(),
                    HasResult = outMembers.Length > 0,
                    Request = serializers[0],
                    Response = serializers[1]
                };
            }
            return ops;
        }

        public static void Handle(Server server, HttpListenerContext ctx)
        {
            Operation op = null;
            bool oneWay = false;
            try
            {
                SessionHeader header = null;
                object[] args;
                using (XmlReader reader = XmlReader.Create(ctx.Request.InputStream))
                {
                    reader.MoveToContent();
                    if (reader.LocalName != "Envelope" || reader.NamespaceURI != EnvNs) throw new FaultException("Not a SOAP 1.1 envelope");
                    reader.ReadStartElement();
                    reader.MoveToContent();
                    if (reader.LocalName == "Header" && reader.NamespaceURI == EnvNs)
                    {
                        header = ReadHeaders(reader);
                        reader.MoveToContent();
                    }
                    reader.ReadStartElement("Body", EnvNs);
                    reader.MoveToContent();
                    if (!Operations.TryGetValue(reader.LocalName, out op) || reader.NamespaceURI != Ns)
                    {
                        throw new FaultException("Unknown operation " + reader.LocalName);
                    }
                    args = (object[])op.Request.Deserialize(reader);
                }
                // Logout is one-way for both clients: an empty 202, also when the session is unknown.
                oneWay = op.Name == "Logout";

                string requestUrl = ctx.Request.Url.GetLeftPart(UriPartial.Path);
                string siteUrl = ctx.Request.Url.GetLeftPart(UriPartial.Authority);
                SessionHeader outHeader;
                object result = Dispatch(server, op, args, header, requestUrl, siteUrl, out outHeader);
                if (oneWay)
                {
                    ctx.Response.StatusCode = 202;
                    return;
                }
                Write(ctx, 200, w =>
                {
                    if (outHeader != null)
                    {
                        w.WriteStartElement("soap", "Header", EnvNs);
                        HeaderSerializer.Serialize(w, outHeader);
                        w.WriteEndElement();
                    }
                    w.WriteStartElement("soap", "Body", EnvNs);
                    op.Response.Serialize(w, op.HasResult ? new[] { result } : new object[0]);
                    w.WriteEndElement();
                });
            }
            catch (Exception ex)
            {
                Exception inner = ex is InvalidOperationException && ex.InnerException != null ? ex.InnerException : ex;
                bool client = inner is FaultException || inner is XmlException || ex is InvalidOperationException;
                server.Log((op == null ? "?" : op.Name) + " fault: " + inner.Message);
                if (oneWay)
                {
                    ctx.Response.StatusCode = 202;
                    return;
                }
                Write(ctx, 500, w =>
                {
                    w.WriteStartElement("soap", "Body", EnvNs);
                    w.WriteStartElement("soap", "Fault", EnvNs);
                    w.WriteElementString("faultcode", client ? "soap:Client" : "soap:Server");
                    w.WriteElementString("faultstring", inner.Message);
                    // With a detail element the ASMX client throws a SoapException, without one a SoapHeaderException.
                    w.WriteElementString("detail", "");
                    w.WriteEndElement();
                    w.WriteEndElement();
                });
            }
        }

        static SessionHeader ReadHeaders(XmlReader reader)
        {
            SessionHeader header = null;
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return null;
            }
            reader.ReadStartElement();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == "Session" || reader.LocalName == "SessionHeader")
                {
                    XmlSerializer s;
                    string key = reader.LocalName + " " + reader.NamespaceURI;
                    lock (HeaderReaders)
                    {
                        if (!HeaderReaders.TryGetValue(key, out s))
                        {
                            s = new XmlSerializer(typeof(SessionHeader), new XmlRootAttribute(reader.LocalName) { Namespace = reader.NamespaceURI });
                            HeaderReaders[key] = s;
                        }
                    }
                    header = (SessionHeader)s.Deserialize(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
            reader.ReadEndElement();
            return header;
        }

        static void Write(HttpListenerContext ctx, int status, Action<XmlWriter> body)
        {
            var ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", EnvNs);
                w.WriteAttributeString("xmlns", "xsi", null, XmlSchema.InstanceNamespace);
                w.WriteAttributeString("xmlns", "xsd", null, XmlSchema.Namespace);
                body(w);
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            byte[] bytes = ms.ToArray();
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static object Arg(Operation op, object[] args, string name)
        {
            int i = Array.IndexOf(op.Parameters, name);
            return i >= 0 && i < args.Length ? args[i] : null;
        }

        static object Dispatch(Server server, Operation op, object[] args, SessionHeader header, string requestUrl, string siteUrl, out SessionHeader outHeader)
        {
            outHeader = null;
            DataStore data = server.Data;
            switch (op.Name)
            {
                case "Login":
                    {
                        Record user = server.Authenticate(Arg(op, args, "userName") as string, Arg(op, args, "password") as string);
                        outHeader = new SessionHeader { ID = server.NewSession(user) };
                        // A plain LoginResult: an ExtendedLoginResult would make the add-in offer a client upgrade.
                        return new LoginResult { Success = true, UserId = user.Id, OrganizationId = data.OrganizationOf(user).Id };
                    }
                case "GetServerDefinition":
                    outHeader = header;
                    return new GetServerDefinitionResult { Success = true, ServerLocation = requestUrl };
                case "Logout":
                    server.EndSession(header);
                    return null;
            }
            Session session = server.GetSession(header);
            var engine = new QueryEngine(data);
            if (op.Name == "Metadata")
            {
                return Execute(server, engine, (BaseMessage)Arg(op, args, "request"), session, siteUrl);
            }
            var messages = (BaseMessage[])Arg(op, args, "request") ?? new BaseMessage[0];
            return messages.Select(m => Execute(server, engine, m, session, siteUrl)).ToArray();
        }

        static Result Execute(Server server, QueryEngine engine, BaseMessage m, Session session, string siteUrl)
        {
            DataStore data = server.Data;
            Record org = data.OrganizationOf(session.User);
            if (m is ListEntitiesMessage)
            {
                return new ListEntitiesResult { Success = true, TypeNames = data.Entities.Select(e => e.TypeName).ToArray() };
            }
            if (m is DescribeEntitiesMessage)
            {
                string[] names = ((DescribeEntitiesMessage)m).TypeNames ?? data.Entities.Select(e => e.TypeName).ToArray();
                return new DescribeEntitiesResult
                {
                    Success = true,
                    EntityDescriptions = names.Select(n =>
                    {
                        EntityDef def = data.Entity(n);
                        if (def == null) throw new FaultException("Unknown entity type '" + n + "'");
                        return data.Describe(def);
                    }).ToArray()
                };
            }
            if (m is GetSessionInfoMessage)
            {
                return new GetSessionInfoResult { Success = true, UserId = session.User.Id, OrganizationId = org.Id };
            }
            if (m is GetCalendarInfoMessage)
            {
                var res = new GetCalendarInfoResult { Success = true };
                res.WeekStartsOn = (Day)Convert.ToInt32(org["WeekStartsOn"] ?? 0);
                return res;
            }
            if (m is RetrieveMessage)
            {
                var rm = (RetrieveMessage)m;
                Record rec = rm.Id == null ? null : data.Find(rm.Id.Value);
                if (rec == null || (rm.Id.TypeName != null && data.Entity(rm.Id.TypeName) != null && !data.IsA(rec.Type, data.Entity(rm.Id.TypeName))))
                {
                    throw new FaultException("No record " + (rm.Id == null ? "" : rm.Id.TypeName + " " + rm.Id.Value));
                }
                return new RetrieveResult { Success = true, Entity = engine.Project(rec, rm.Fields ?? new string[0], true) };
            }
            if (m is AppLoginMessage)
            {
                return new AppLoginResult { Success = true, Url = siteUrl + "/app/login?session=" + Uri.EscapeDataString(session.Id) };
            }
            if (m is CountQuery)
            {
                return new CountQueryResult { Success = true, Count = engine.Count(((CountQuery)m).Query) };
            }
            if (m is EntityQuery || m is RecursiveQuery)
            {
                return engine.Run((Query)m);
            }
            return new Result { Success = false, Error = new Error { Message = "The stand-in service does not support " + (m == null ? "an empty message" : m.GetType().Name) } };
        }
    }
}
