// Stand-in for the Cytetia web service: the data file, the entity descriptions and the query engine behind it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Excel4Cytetia.CytetiaSvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CytetiaServer
{
    /// <summary>
    /// Derives straight from Exception and keeps only the message, unlike the WCF FaultException,
    /// which derives from CommunicationException and carries a fault reason and a fault code that
    /// reach the client as a SOAP fault.
    /// </summary>
    public class FaultException : Exception
    {
        public FaultException(string message) : base(message) { }
    }

    public class FieldDef
    {
        public string Name, Type, Label;
        public string[] Refs = new string[0];
        public int DecimalPlaces;
    }

    public class EntityDef
    {
        public string TypeName, Label, Kind, ParentEntity;
        public List<FieldDef> Fields = new List<FieldDef>();
        public PossibleLinkDescription[] PossibleLinks;

        public FieldDef Field(string name)
        {
            return Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class Record
    {
        public string Id;
        public EntityDef Type;
        public Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string field]
        {
            get { object v; return Values.TryGetValue(field, out v) ? v : null; }
        }

        public string Name { get { return this["Name"] as string ?? Id; } }
    }

    /// <summary>
    /// The data file (JSON): Passwords (user name -> password), Entities (descriptions) and Records per type.
    /// </summary>
    public class DataStore
    {
        public readonly List<EntityDef> Entities = new List<EntityDef>();
        public readonly List<Record> Records = new List<Record>();
        public readonly Dictionary<string, Record> ById = new Dictionary<string, Record>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> Passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> UserOrganizations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Record Organization { get { return Records.First(r => r.Type.TypeName == "Organization"); } }
        public int OrgOffsetMinutes
        {
            get
            {
                Record tz = Organization["Timezone"] == null ? null : Find((string)Organization["Timezone"]);
                return tz == null ? 0 : Convert.ToInt32(tz["Offset"]);
            }
        }

        /// <summary>The user's organization: the one UserOrganizations names, else the first.</summary>
        public Record OrganizationOf(Record user)
        {
            string id;
            return UserOrganizations.TryGetValue((string)user["UserName"] ?? "", out id) ? Find(id) : Organization;
        }

        /// <summary>Users that may sign in, in data file order (the first is the organization's first user).</summary>
        public IEnumerable<Record> LoginUsers
        {
            get { return Records.Where(r => r.Type.TypeName == "User" && r["UserName"] != null && Passwords.ContainsKey((string)r["UserName"])); }
        }

        public EntityDef Entity(string typeName)
        {
            return Entities.FirstOrDefault(e => string.Equals(e.TypeName, typeName, StringComparison.OrdinalIgnoreCase));
        }

        public Record Find(string id)
        {
            Record r;
            return id != null && ById.TryGetValue(id, out r) ? r : null;
        }

        /// <summary>The type itself and every type below it (ParentEntity chain).</summary>
        public bool IsA(EntityDef type, EntityDef baseType)
        {
            for (EntityDef t = type; t != null; t = t.ParentEntity == null ? null : Entity(t.ParentEntity))
            {
                if (t == baseType) return true;
            }
            return false;
        }

        public IEnumerable<Record> RecordsOf(EntityDef type)
        {
            return Records.Where(r => IsA(r.Type, type));
        }

        public static DataStore Load(string path)
        {
            var store = new DataStore();
            JObject root;
            using (var reader = new JsonTextReader(new StreamReader(path)) { DateParseHandling = DateParseHandling.None })
            {
                root = JObject.Load(reader);
            }
            foreach (var p in (JObject)root["Passwords"])
            {
                store.Passwords[p.Key] = (string)p.Value;
            }
            foreach (var p in (JObject)root["UserOrganizations"] ?? new JObject())
            {
                store.UserOrganizations[p.Key] = (string)p.Value;
            }
            foreach (JObject e in root["Entities"])
            {
                var def = new EntityDef
                {
                    TypeName = (string)e["TypeName"],
                    Label = (string)e["Label"] ?? (string)e["TypeName"],
                    Kind = (string)e["Kind"] ?? "Regular",
                    ParentEntity = (string)e["ParentEntity"],
                    PossibleLinks = e["PossibleLinks"] == null ? null : e["PossibleLinks"].ToObject<PossibleLinkDescription[]>()
                };
                foreach (string spec in e["Fields"])
                {
                    // "Name:Type[:Referenced,Entities | decimal places]"
                    string[] parts = spec.Split(':');
                    var fd = new FieldDef { Name = parts[0], Type = parts[1], Label = Spaced(parts[0]) };
                    if (parts.Length > 2)
                    {
                        if (fd.Type == "Entity") fd.Refs = parts[2].Split(',');
                        else fd.DecimalPlaces = int.Parse(parts[2], CultureInfo.InvariantCulture);
                    }
                    if (fd.Type == "Entity" && fd.Refs.Length == 0 && def.PossibleLinks != null)
                    {
                        fd.Refs = def.PossibleLinks.Where(l => l.FromField == fd.Name || l.ToField == fd.Name)
                            .Select(l => l.FromField == fd.Name ? l.FromEntity : l.ToEntity).Distinct().ToArray();
                    }
                    def.Fields.Add(fd);
                }
                store.Entities.Add(def);
            }
            foreach (var group in (JObject)root["Records"])
            {
                EntityDef def = store.Entity(group.Key);
                if (def == null) throw new InvalidDataException("Records of an undescribed entity: " + group.Key);
                foreach (JObject jr in group.Value)
                {
                    var rec = new Record { Id = (string)jr["Id"], Type = def };
                    foreach (var prop in jr)
                    {
                        if (prop.Key == "Id") continue;
                        FieldDef fd = def.Field(prop.Key);
                        if (fd == null) throw new InvalidDataException(def.TypeName + " has no field " + prop.Key);
                        rec.Values[fd.Name] = Parse(prop.Value, fd);
                    }
                    store.Records.Add(rec);
                    store.ById.Add(rec.Id, rec);
                }
            }
            return store;
        }

        static object Parse(JToken v, FieldDef fd)
        {
            if (v.Type == JTokenType.Null) return null;
            CultureInfo ic = CultureInfo.InvariantCulture;
            switch (fd.Type)
            {
                case "Boolean": return (bool)v;
                case "Integer": return (int)v;
                case "Long": return (long)v;
                case "Double": return (double)v;
                case "Date": return DateTime.ParseExact((string)v, "yyyy-MM-dd", ic);
                case "DateTime": return DateTime.Parse((string)v, ic, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                case "Duration":
                    {
                        string[] p = ((string)v).Split(' ');
                        return new Duration { Value = double.Parse(p[0], ic), Unit = (DurationUnit)Enum.Parse(typeof(DurationUnit), p[1]) };
                    }
                case "Money":
                    {
                        string[] p = ((string)v).Split(' ');
                        return new Money { Value = decimal.Parse(p[0], ic), Currency = p[1] };
                    }
                case "MultiPickList": return v.ToObject<string[]>();
                case "Binary": return Convert.FromBase64String((string)v);
                default: return (string)v; // String, Entity (the referenced record's Id)
            }
        }

        public static string Spaced(string name)
        {
            return Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
        }

        public EntityDescription Describe(EntityDef def)
        {
            EntityDescription ed;
            if (def.Kind == "Pickup")
            {
                ed = new PickupEntityDescription
                {
                    Pickups = Records.Where(r => r.Type == def).Select(r => new PickupDescription
                    {
                        Value = r.Id,
                        DisplayValue = r.Name,
                        Description = r["Description"] as string,
                        Color = r["Color"] as string
                    }).ToArray()
                };
            }
            else if (def.Kind == "Link")
            {
                ed = new LinkEntityDescription { PossibleLinks = def.PossibleLinks ?? new PossibleLinkDescription[0] };
            }
            else
            {
                ed = new EntityDescription();
            }
            ed.TypeName = def.TypeName;
            ed.Label = def.Label;
            ed.LabelPlural = def.Label + "s";
            ed.ParentEntity = def.ParentEntity;
            ed.DisplayField = "Name";
            ed.Fields = def.Fields.Select(f => Describe(def, f)).ToArray();
            return ed;
        }

        FieldDescription Describe(EntityDef def, FieldDef f)
        {
            FieldDescription fd;
            string presentation;
            if (f.Type == "Entity")
            {
                // A link entity's ends carry no referenced entities: the add-in takes them from PossibleLinks.
                fd = new EntityFieldDescription { ReferencedEntities = def.Kind == "Link" ? new string[0] : f.Refs };
                presentation = f.Refs.All(r => Entity(r) != null && Entity(r).Kind == "Pickup") ? "PickList" : "ReferenceToObject";
            }
            else
            {
                // A MultiPickList field is described as a reference field (the add-in casts it so), without referenced entities.
                fd = f.Type == "MultiPickList" ? new EntityFieldDescription { ReferencedEntities = new string[0] } : new FieldDescription();
                switch (f.Type)
                {
                    case "String": presentation = "Text"; break;
                    case "Boolean": presentation = "Checkbox"; break;
                    case "Date": case "DateTime": presentation = "Date"; break;
                    case "Money": presentation = "Currency"; break;
                    case "Duration": presentation = "Duration"; break;
                    case "MultiPickList": presentation = "MultiPickList"; break;
                    case "Binary": presentation = "Other"; break;
                    default: presentation = "Numeric"; break;
                }
            }
            fd.Name = f.Name;
            fd.Type = f.Type;
            fd.Label = f.Label;
            fd.PresentationType = presentation;
            fd.DecimalPlaces = f.DecimalPlaces;
            fd.Nullable = f.Name != "Name";
            fd.Updateable = true;
            fd.Visible = true;
            if (f.Type == "String")
            {
                fd.MaxLength = 255;
                fd.MaxLengthSpecified = true;
            }
            return fd;
        }
    }

    /// <summary>
    /// Runs EntityQuery, RecursiveQuery and CountQuery over the records: fields with dotted sub-field paths, the
    /// pseudo-fields Id, TypeName and ViewInCytetia, Where trees, Orders and Paging.
    /// </summary>
    public class QueryEngine
    {
        public const int DefaultLimit = 100;
        static readonly string[] PseudoFields = { "Id", "TypeName", "ViewInCytetia" };
        readonly DataStore data;
        // The keys of each In sub-query, computed once per request rather than once per record.
        readonly Dictionary<object, HashSet<string>> inKeys = new Dictionary<object, HashSet<string>>();

        public QueryEngine(DataStore data)
        {
            this.data = data;
        }

        EntityDef TypeOf(string typeName)
        {
            EntityDef def = data.Entity(typeName);
            if (def == null) throw new FaultException("Unknown entity type '" + typeName + "'");
            return def;
        }

        #region Queries

        public QueryResult Run(Query query)
        {
            List<Record> all = Match(query);
            Paging paging = query is EntityQuery ? ((EntityQuery)query).Paging : ((RecursiveQuery)query).Paging;
            string[] fields = query is EntityQuery ? ((EntityQuery)query).Fields : ((RecursiveQuery)query).Fields;
            int limit = paging != null && paging.LimitSpecified && paging.Limit > 0 ? paging.Limit : DefaultLimit;
            int from = paging != null && paging.From > 0 ? paging.From : 0;
            List<Record> page = all.Skip(from).Take(limit).ToList();
            return new QueryResult
            {
                Success = true,
                Entities = page.Select(r => Project(r, fields ?? new string[0], true)).ToArray(),
                Paging = new Paging
                {
                    Limit = limit,
                    LimitSpecified = true,
                    From = from + page.Count,
                    FromSpecified = true,
                    HasMore = from + page.Count < all.Count
                }
            };
        }

        public int Count(Query query)
        {
            return Match(query).Count;
        }

        /// <summary>All matches of a query in result order, without paging.</summary>
        public List<Record> Match(Query query)
        {
            var eq = query as EntityQuery;
            if (eq != null)
            {
                EntityDef def = TypeOf(eq.TypeName);
                List<Record> list = data.RecordsOf(def).Where(r => Eval(eq.Where, r, def)).ToList();
                if (eq.Orders != null && eq.Orders.Length > 0)
                {
                    foreach (OrderBy o in eq.Orders) CheckField(def, o.FieldName);
                    var indexed = list.Select((r, i) => new { r, i }).ToList();
                    indexed.Sort((a, b) =>
                    {
                        foreach (OrderBy o in eq.Orders)
                        {
                            int c = CompareForSort(Resolve(a.r, o.FieldName), Resolve(b.r, o.FieldName));
                            if (c != 0) return o.OrderSpecified && o.Order == Order.Descending ? -c : c;
                        }
                        return a.i.CompareTo(b.i);
                    });
                    list = indexed.Select(x => x.r).ToList();
                }
                return list;
            }
            var rq = query as RecursiveQuery;
            if (rq != null)
            {
                EntityDef def = TypeOf(rq.TypeName);
                var candidates = data.RecordsOf(def).ToList();
                var result = new List<Record>();
                var seen = new HashSet<string>();
                // Depth first below the root item, through the Parent field.
                Action<string> walk = null;
                walk = parentId =>
                {
                    foreach (Record child in candidates.Where(c => string.Equals(c["Parent"] as string, parentId, StringComparison.OrdinalIgnoreCase)))
                    {
                        if (!seen.Add(child.Id)) continue;
                        result.Add(child);
                        walk(child.Id);
                    }
                };
                if (rq.RootItemId != null && rq.RootItemId.Value != null) walk(rq.RootItemId.Value);
                return result.Where(r => Eval(rq.Where, r, def)).ToList();
            }
            throw new FaultException("Unsupported query type " + (query == null ? "null" : query.GetType().Name));
        }

        #endregion

        #region Projection

        /// <summary>
        /// The asked fields in the asked order (a reference asked with sub-fields becomes an Entity holding them),
        /// then the pseudo-fields Id, TypeName (and ViewInCytetia on top level) unless asked already. Fields the
        /// record's type does not have are left out.
        /// </summary>
        public Entity Project(Record r, string[] fields, bool topLevel)
        {
            var values = new List<FieldValue>();
            var done = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string f in fields.Where(f => !string.IsNullOrEmpty(f)))
            {
                string head = f.Split('.')[0];
                if (!done.Add(head)) continue;
                string[] subs = fields.Where(x => x.StartsWith(head + ".", StringComparison.OrdinalIgnoreCase)).Select(x => x.Substring(head.Length + 1)).ToArray();
                if (PseudoFields.Contains(head, StringComparer.OrdinalIgnoreCase))
                {
                    values.Add(new FieldValue { FieldName = head, Value = Pseudo(r, head) });
                    continue;
                }
                FieldDef fd = r.Type.Field(head);
                if (fd == null) continue;
                object raw = r[fd.Name];
                if (subs.Length > 0 && fd.Type == "Entity")
                {
                    Record target = data.Find(raw as string);
                    values.Add(new FieldValue { FieldName = head, Value = target == null ? null : Project(target, subs, false) });
                }
                else
                {
                    values.Add(new FieldValue { FieldName = head, Value = Wire(raw, fd) });
                }
            }
            foreach (string p in topLevel ? PseudoFields : PseudoFields.Take(2).ToArray())
            {
                if (done.Add(p)) values.Add(new FieldValue { FieldName = p, Value = Pseudo(r, p) });
            }
            return new Entity { Values = values.ToArray() };
        }

        static string Pseudo(Record r, string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "id": return r.Id;
                case "typename": return r.Type.TypeName;
                default: return "View;/entity/" + r.Type.TypeName + "/" + r.Id;
            }
        }

        object Wire(object raw, FieldDef fd)
        {
            if (raw == null) return null;
            switch (fd.Type)
            {
                case "Entity":
                    {
                        Record target = data.Find((string)raw);
                        return new EntityId { TypeName = target != null ? target.Type.TypeName : fd.Refs.FirstOrDefault(), Value = (string)raw };
                    }
                case "DateTime": return DateTime.SpecifyKind((DateTime)raw, DateTimeKind.Utc);
                case "Date": return DateTime.SpecifyKind((DateTime)raw, DateTimeKind.Unspecified);
                default: return raw;
            }
        }

        #endregion

        #region Field paths

        /// <summary>Checks a (dotted) field path against the descriptions; an unknown field is a bad query.</summary>
        FieldDef CheckField(EntityDef def, string path)
        {
            if (string.IsNullOrEmpty(path)) throw new FaultException("Missing field name in query on '" + def.TypeName + "'");
            List<EntityDef> types = new List<EntityDef> { def };
            string[] parts = path.Split('.');
            FieldDef fd = null;
            for (int i = 0; i < parts.Length; i++)
            {
                if (PseudoFields.Contains(parts[i], StringComparer.OrdinalIgnoreCase) && i == parts.Length - 1) return null;
                // A base type's query may use the fields of the types below it.
                fd = types.SelectMany(t => data.Entities.Where(e => data.IsA(e, t))).Select(t => t.Field(parts[i])).FirstOrDefault(f => f != null);
                if (fd == null || (i < parts.Length - 1 && fd.Type != "Entity"))
                {
                    throw new FaultException("Field '" + path + "' does not exist on entity '" + def.TypeName + "'");
                }
                types = fd.Refs.Select(x => data.Entity(x)).Where(x => x != null).ToList();
            }
            return fd;
        }

        /// <summary>The value at a (dotted) path, typed by its field; null when the path breaks off.</summary>
        public Value Resolve(Record r, string path)
        {
            string[] parts = path.Split('.');
            for (int i = 0; r != null; i++)
            {
                string name = parts[i];
                if (PseudoFields.Contains(name, StringComparer.OrdinalIgnoreCase))
                {
                    return new Value(Pseudo(r, name), "String", null);
                }
                FieldDef fd = r.Type.Field(name);
                if (fd == null) return new Value(null, null, null);
                object raw = r[fd.Name];
                if (i == parts.Length - 1) return new Value(raw, fd.Type, raw is string && fd.Type == "Entity" ? data.Find((string)raw) : null);
                r = data.Find(raw as string);
            }
            return new Value(null, null, null);
        }

        public class Value
        {
            public readonly object Raw;
            public readonly string Type;
            public readonly Record Target; // the referenced record of an Entity value

            public Value(object raw, string type, Record target)
            {
                Raw = raw;
                Type = type;
                Target = target;
            }

            public bool IsEmpty
            {
                get { return Raw == null || (Raw is string && (string)Raw == "") || (Raw is string[] && ((string[])Raw).Length == 0); }
            }
        }

        #endregion

        #region Where

        public bool Eval(Condition c, Record r, EntityDef def)
        {
            if (c == null) return true;
            if (c is And) return (((And)c).Conditions ?? new Condition[0]).All(x => Eval(x, r, def));
            if (c is Or)
            {
                Condition[] cs = ((Or)c).Conditions ?? new Condition[0];
                return cs.Length == 0 || cs.Any(x => Eval(x, r, def));
            }
            var cmp = c as Compare;
            if (cmp == null) throw new FaultException("Unsupported condition " + c.GetType().Name);
            var left = cmp.LeftExpression as FieldExpression;
            if (left == null) throw new FaultException("The left side of a condition must be a field");
            CheckField(def, left.FieldName);
            Value v = Resolve(r, left.FieldName);
            string op = cmp.Operator.ToString();

            if (op == "In")
            {
                HashSet<string> keys = InKeys(cmp.RightExpression);
                return Atoms(v).Any(a => keys.Contains(a));
            }
            var constant = cmp.RightExpression as ConstantExpression;
            if (constant == null) throw new FaultException("Operator " + op + " needs a constant value");
            object right = constant.Value;
            if (right == null || (right is string && (string)right == "" && op != "Contains" && op != "DoesNotContain"))
            {
                if (op == "Equal") return v.IsEmpty;
                if (op == "NotEqual") return !v.IsEmpty;
                if (right == null) throw new FaultException("Operator " + op + " cannot compare with null");
            }
            switch (op)
            {
                case "NotEqual":
                    return !Atoms(v).Any(a => CompareValue(v, a, right) == 0);
                case "DoesNotContain":
                    return !Atoms(v).Any(a => Text(v, a).IndexOf(RightText(right), StringComparison.OrdinalIgnoreCase) >= 0);
                case "Contains":
                    return Atoms(v).Any(a => Text(v, a).IndexOf(RightText(right), StringComparison.OrdinalIgnoreCase) >= 0);
                case "BeginsWith":
                    return Atoms(v).Any(a => Text(v, a).StartsWith(RightText(right), StringComparison.OrdinalIgnoreCase));
                case "EndsWith":
                    return Atoms(v).Any(a => Text(v, a).EndsWith(RightText(right), StringComparison.OrdinalIgnoreCase));
                case "Like":
                    {
                        string pattern = "^" + Regex.Escape(RightText(right)).Replace("%", ".*").Replace("_", ".").Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                        return Atoms(v).Any(a => Regex.IsMatch(Text(v, a), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline));
                    }
            }
            return Atoms(v).Any(a =>
            {
                int comparison = CompareValue(v, a, right);
                switch (op)
                {
                    case "Equal": return comparison == 0;
                    case "LessThan": return comparison < 0;
                    case "GreaterThan": return comparison > 0;
                    case "LessThanOrEqual": return comparison <= 0;
                    case "GreaterThanOrEqual": return comparison >= 0;
                    default: throw new FaultException("Unsupported operator " + op);
                }
            });
        }

        /// <summary>The single values of a field value: the items of a MultiPickList, the Id of a reference, else the value.</summary>
        static IEnumerable<object> Atoms(Value v)
        {
            if (v.Raw == null) return new object[0];
            if (v.Raw is string[]) return (string[])v.Raw;
            return new[] { v.Raw };
        }

        /// <summary>Text form for the string operators; a reference is matched by its record's name.</summary>
        static string Text(Value v, object atom)
        {
            if (v.Type == "Entity") return v.Target != null ? v.Target.Name : (string)atom;
            return Key(atom);
        }

        static string RightText(object right)
        {
            return right is EntityId ? ((EntityId)right).Value : Key(right);
        }

        static string Key(object o)
        {
            if (o == null) return "";
            if (o is EntityId) return ((EntityId)o).Value;
            if (o is byte[]) return Convert.ToBase64String((byte[])o);
            if (o is DateTime) return ((DateTime)o).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (o is Money) return ((Money)o).Value.ToString(CultureInfo.InvariantCulture);
            if (o is Duration) return ((Duration)o).Value.ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        /// <summary>The keys an In matches: the sub-query's first field (or Id) of each match, or a ';' separated constant.</summary>
        HashSet<string> InKeys(object rightExpression)
        {
            HashSet<string> keys;
            if (rightExpression != null && inKeys.TryGetValue(rightExpression, out keys)) return keys;
            keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (rightExpression != null) inKeys[rightExpression] = keys;
            var qe = rightExpression as QueryExpression;
            if (qe != null)
            {
                string[] fields = qe.Query is EntityQuery ? ((EntityQuery)qe.Query).Fields : qe.Query is RecursiveQuery ? ((RecursiveQuery)qe.Query).Fields : null;
                string keyField = fields != null && fields.Length > 0 ? fields[0] : "Id";
                foreach (Record m in Match(qe.Query))
                {
                    foreach (object a in Atoms(Resolve(m, keyField))) keys.Add(Key(a));
                }
                return keys;
            }
            var ce = rightExpression as ConstantExpression;
            if (ce == null) throw new FaultException("Operator In needs a sub-query or a list of values");
            IEnumerable<object> items = ce.Value is string[] ? (string[])ce.Value : ce.Value is object[] ? (object[])ce.Value : new[] { ce.Value };
            foreach (object o in items)
            {
                foreach (string k in Key(o).Split(';')) keys.Add(k.Trim());
            }
            return keys;
        }

        /// <summary>Compares one atom of a field value with a constant, by the field's type.</summary>
        int CompareValue(Value v, object atom, object right)
        {
            CultureInfo ic = CultureInfo.InvariantCulture;
            try
            {
                switch (v.Type)
                {
                    case "Integer":
                    case "Long":
                    case "Double":
                        return Convert.ToDecimal(atom, ic).CompareTo(Convert.ToDecimal(right, ic));
                    case "Money":
                        return ((Money)atom).Value.CompareTo(right is Money ? ((Money)right).Value : Convert.ToDecimal(right, ic));
                    case "Duration":
                        return Units.Minutes((Duration)atom).CompareTo(right is Duration ? Units.Minutes((Duration)right) : Units.FromWire(Convert.ToDouble(right, ic)));
                    case "Boolean":
                        return ((bool)atom).CompareTo(Convert.ToBoolean(right, ic));
                    case "Date":
                    case "DateTime":
                        return CompareDate(v.Type, (DateTime)atom, right);
                    case "Entity":
                        if (right is EntityId || string.Equals((string)atom, Key(right), StringComparison.OrdinalIgnoreCase))
                        {
                            return string.Compare((string)atom, Key(right), StringComparison.OrdinalIgnoreCase);
                        }
                        return string.Compare(Text(v, atom), Key(right), StringComparison.OrdinalIgnoreCase);
                    default:
                        return string.Compare(Key(atom), Key(right), StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                throw new FaultException("Invalid value '" + Key(right) + "' for a field of type " + v.Type);
            }
        }

        /// <summary>
        /// A date-only text ("yyyy-MM-dd") compares calendar days (a DateTime field's day in the organization's time
        /// zone); a DateTime constant compares instants (a Date field's day starts at midnight organization time).
        /// </summary>
        int CompareDate(string type, DateTime atom, object right)
        {
            int offset = data.OrgOffsetMinutes;
            if (right is string && ((string)right).Length == 10)
            {
                DateTime day = DateTime.ParseExact((string)right, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                DateTime leftDay = type == "Date" ? atom.Date : atom.AddMinutes(offset).Date;
                return leftDay.CompareTo(day);
            }
            DateTime instant = right is DateTime ? (DateTime)right
                : DateTime.Parse(Convert.ToString(right, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            DateTime rightUtc = instant.Kind == DateTimeKind.Local ? instant.ToUniversalTime() : instant;
            DateTime leftUtc = type == "Date" ? atom.AddMinutes(-offset) : atom;
            return leftUtc.CompareTo(rightUtc);
        }

        int CompareForSort(Value a, Value b)
        {
            if (a.IsEmpty || b.IsEmpty) return (a.IsEmpty ? 0 : 1) - (b.IsEmpty ? 0 : 1);
            object x = a.Raw, y = b.Raw;
            if (a.Type == "Entity") { x = a.Target != null ? a.Target.Name : x; y = b.Target != null ? b.Target.Name : y; }
            if (x is Money) { x = ((Money)x).Value; y = ((Money)y).Value; }
            if (x is Duration) { x = Units.Minutes((Duration)x); y = Units.Minutes((Duration)y); }
            if (x is string[]) { x = string.Join(";", (string[])x); y = string.Join(";", (string[])y); }
            if (x is string || x is byte[]) return string.Compare(Key(x), Key(y), StringComparison.OrdinalIgnoreCase);
            if (x is IComparable && x.GetType() == y.GetType()) return ((IComparable)x).CompareTo(y);
            return string.Compare(Key(x), Key(y), StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }

    /// <summary>Duration units: a day is 8 hours, a week 5 days, a month 20 days (working time).</summary>
    public static class Units
    {
        /// <summary>The unit in which the add-in's Duration conditions send their number.</summary>
        public static DurationUnit WireUnit = DurationUnit.Hours;

        public static double MinutesPer(DurationUnit unit)
        {
            switch (unit)
            {
                case DurationUnit.Minutes: return 1;
                case DurationUnit.Hours: return 60;
                case DurationUnit.Days: return 8 * 60;
                case DurationUnit.Weeks: return 5 * 8 * 60;
                default: return 20 * 8 * 60;
            }
        }

        public static double Minutes(Duration d)
        {
            return d.Value * MinutesPer(d.Unit);
        }

        public static double FromWire(double value)
        {
            return value * MinutesPer(WireUnit);
        }
    }
}
