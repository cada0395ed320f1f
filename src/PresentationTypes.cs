/*
 * Lists presentation kinds twice: as an XML-serializable enum, and as string constants that repeat
 * each enum name and add MultiPickList.
 */
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Members take the implicit values 0 through 11, and XmlSerializer writes their names, so
    /// reordering them changes their numbers but not the serialized text.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://cytetia.com/api/metadata")]
    public enum PresentationType
    {
        Text,
        Numeric,
        Date,
        Checkbox,
        TextArea,
        Currency,
        Duration,
        ReferenceToObject,
        PickList,
        Url,
        Percent,
        Other
    }

    public static class PresentationTypeConsts
    {
        public const string Text = "Text";
        public const string Numeric = "Numeric";
        public const string Date = "Date";
        public const string Checkbox = "Checkbox";
        public const string TextArea = "TextArea";
        public const string Currency = "Currency";
        public const string Duration = "Duration";
        public const string ReferenceToObject = "ReferenceToObject";
        public const string PickList = "PickList";
        public const string Url = "Url";
        public const string Percent = "Percent";
        public const string Other = "Other";
        /// <summary>
        /// This is the only constant with no PresentationType member, so Enum.Parse of this text
        /// into PresentationType throws.
        /// </summary>
        public const string MultiPickList = "MultiPickList";
    }
}
