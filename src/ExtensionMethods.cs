using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Newtonsoft.Json;

namespace Excel4Cytetia
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// The same settings are used both ways. TypeNameHandling.Auto writes "$type" wherever the
        /// value's type differs from the declared one, so Condition trees and object values (such
        /// as an EntityId in ConstantExpression.Value) come back as the classes they were.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj, JsonSettings);
        }

        public static T FromJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json, JsonSettings);
        }

        /// <summary>
        /// A copy made through JSON, read back as another type (for example AccountCredentials
        /// into AccountService).
        /// </summary>
        public static TOut JsonClone<TOut>(this object obj)
        {
            return obj.ToJson().FromJson<TOut>();
        }

        public static T JsonClone<T>(this T obj)
        {
            return obj.ToJson().FromJson<T>();
        }

        /// <summary>
        /// Display text of a name: underscores become spaces, and a space goes before a capital
        /// that follows a lower-case letter. "GreaterThanOrEqual" gives "Greater Than Or Equal",
        /// "Two_CY_Ago" gives "Two CY Ago"; text that is already spaced stays as it is.
        /// </summary>
        public static string Spacify(this string s)
        {
            if (s == null)
                return null;
            StringBuilder sb = new StringBuilder(s.Length + 8);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i] == '_' ? ' ' : s[i];
                if (char.IsUpper(c) && i > 0 && char.IsLower(s[i - 1]))
                    sb.Append(' ');
                sb.Append(c);
            }
            return sb.ToString();
        }

        public static string[] Spacify(this object[] items)
        {
            return items.Select(i => i.ToString().Spacify()).ToArray();
        }

        /// <summary>
        /// The member whose display text (Spacify) matches the text, so "Less Than", "Less_Than"
        /// and "LessThan" all give Operator.LessThan, and "Is Null" gives Is_Null.
        /// </summary>
        public static T ToEnum<T>(this string s) where T : struct
        {
            string spaced = s.Spacify();
            string name = Enum.GetNames(typeof(T)).FirstOrDefault(n => string.Equals(n.Spacify(), spaced, StringComparison.OrdinalIgnoreCase));
            return (T)Enum.Parse(typeof(T), name ?? s, true);
        }

        /// <summary>
        /// The spaced display text turned back into an Operator name: "Less Than" gives "LessThan".
        /// </summary>
        public static string ToUnderScore(this string s)
        {
            return s.Replace(" ", "");
        }

        /// <summary>
        /// True for the operator's spaced text ("Is Not Null") and for its underscored name
        /// ("Is_Not_Null").
        /// </summary>
        public static bool Equal(this ExtraOperators op, string text)
        {
            return text != null && string.Equals(op.ToString().Spacify(), text.Spacify(), StringComparison.OrdinalIgnoreCase);
        }

        public static string TrimTo(this string s, int maxLen)
        {
            return s != null && s.Length > maxLen ? s.Substring(0, maxLen) : s;
        }

        /// <summary>
        /// Longer text is cut and ends with "...", the whole staying within maxLen characters.
        /// </summary>
        public static string TrimToLength(this string s, int maxLen)
        {
            return s != null && s.Length > maxLen ? s.Substring(0, maxLen - 3) + "..." : s;
        }

        /// <summary>
        /// Dates on the wire are UTC. A date picked in the organization's time (OrgUTCOffset, in
        /// minutes) or, without it, in this machine's time is converted to UTC.
        /// </summary>
        public static DateTime ToQueryTime(this DateTime date, bool useOrgTimezone, LoginComponent account)
        {
            if (useOrgTimezone && account != null)
                return DateTime.SpecifyKind(date.AddMinutes(-account.OrgUTCOffset), DateTimeKind.Utc);
            return date.ToUniversalTime();
        }

        /// <summary>
        /// The cell values of one result field, following a dotted path through referenced
        /// records. Duration gives length and unit, Money amount and currency; every other type
        /// gives one value.
        /// </summary>
        public static List<object> GetFieldValue(this Entity entity, string[] path, FieldType? type, int? decimalPlaces, bool convertDuration, DurationUnit targetUnit, bool ignoreTimePart, bool useOrgTimezone, LoginComponent account)
        {
            object value = entity;
            foreach (string name in path)
            {
                Entity ent = value as Entity;
                EntityId id = value as EntityId;
                FieldValue fv = ent == null || ent.Values == null ? null : ent.Values.FirstOrDefault(v => v.FieldName == name);
                // "Project.Id" and "Project.TypeName" are asked as plain "Project", which comes back as an EntityId.
                value = id != null ? (name == "Id" ? id.Value : name == "TypeName" ? id.TypeName : null) : fv == null ? null : fv.Value;
            }

            if (type == FieldType.Duration || value is Duration)
            {
                Duration d = value as Duration;
                if (d == null)
                    return new List<object> { null, null };
                if (!convertDuration)
                    return new List<object> { d.Value, d.Unit.ToString() };
                return new List<object> { d.Value * HoursPer(d.Unit) / HoursPer(targetUnit), targetUnit.ToString() };
            }
            if (type == FieldType.Money || value is Money)
            {
                Money m = value as Money;
                return m == null ? new List<object> { null, null } : new List<object> { m.Value, m.Currency };
            }

            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                if (type == FieldType.Date)
                {
                    // A calendar date has no time zone.
                    dt = (dt.Kind == DateTimeKind.Local ? dt.ToUniversalTime() : dt).Date;
                }
                else
                {
                    DateTime utc = dt.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dt, DateTimeKind.Utc) : dt.ToUniversalTime();
                    dt = useOrgTimezone && account != null
                        ? DateTime.SpecifyKind(utc.AddMinutes(account.OrgUTCOffset), DateTimeKind.Unspecified)
                        : utc.ToLocalTime();
                    if (ignoreTimePart)
                        dt = dt.Date;
                }
                value = dt;
            }
            else if (value is double && decimalPlaces.HasValue)
            {
                value = Math.Round((double)value, decimalPlaces.Value);
            }
            else if (value is decimal && decimalPlaces.HasValue)
            {
                value = Math.Round((decimal)value, decimalPlaces.Value);
            }
            else if (value is EntityId)
            {
                value = ((EntityId)value).Value;
            }
            else if (value is string[])
            {
                value = string.Join("; ", (string[])value);
            }

            return new List<object> { value };
        }

        /// <summary>
        /// Working time: a day is 8 hours, a week 5 days, a month 20 days.
        /// </summary>
        public static double HoursPer(DurationUnit unit)
        {
            switch (unit)
            {
                case DurationUnit.Minutes:
                    return 1d / 60;
                case DurationUnit.Days:
                    return 8;
                case DurationUnit.Weeks:
                    return 40;
                case DurationUnit.Months:
                    return 160;
                default:
                    return 1;
            }
        }
    }
}
