/*
 * Holds field type names as string constants, each value spelled exactly like its constant name,
 * so code can match type name strings without repeating literals.
 */
namespace Excel4Cytetia
{
    public static class FieldTypeConsts
    {
        public const string Boolean = "Boolean";
        public const string String = "String";
        public const string Integer = "Integer";
        public const string Long = "Long";
        public const string Double = "Double";
        public const string DateTime = "DateTime";
        public const string Date = "Date";
        public const string Entity = "Entity";
        public const string Duration = "Duration";
        public const string Money = "Money";
        /// <summary>
        /// The same text also appears among the presentation type constants.
        /// </summary>
        public const string MultiPickList = "MultiPickList";
        public const string Binary = "Binary";
    }
}
