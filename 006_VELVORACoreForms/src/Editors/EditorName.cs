/*
 * Derives table and resolve names from field names: the part before the last '#' is kept, a
 * leading non-letter such as the underscore in "_ID" is skipped, an optional prefix is prepended,
 * and underscores are removed. For example, CreateTableNameFrom("_AB_C#2", "T", null) takes
 * "AB_C", prefixes it to "TAB_C" and returns "TABC". GetTableNameFromResolveName cuts at the last
 * '#', so "A#B#C" gives "A#B". CreateTableNameFrom uses the name returned by getTableName when it
 * is non-empty.
 */
using System;

namespace VELVORA.Core.Forms.Editors
{
    public class EditorName
    {
        #region Public Methods

        public static string GetTableNameFromResolveName(string resolveName)
        {
            var indexOfHash = resolveName.LastIndexOf("#");
            if (indexOfHash == -1)
            {
                return resolveName;
            }
            return resolveName.Substring(0, indexOfHash);
        }

        /// <summary>
        /// index is taken as the end position, so the length is index - startIndex;
        /// zero or a negative index takes the rest of the string.
        /// </summary>
        public static string GetNameFrom(string fieldName, int startIndex, int index = -1)
        {
            if (index <= 0)
            {
                return fieldName.Substring(startIndex);
            }
            return fieldName.Substring(startIndex, index - startIndex);
        }

        /// <summary>
        /// Uses the whole field after any leading non-letter: "_AB_C" with prefix "T" gives "TABC".
        /// </summary>
        public static string CreateResolveNameFrom(string fieldName, string tablePrefix)
        {
            var startIndex = GetStartIndex(fieldName);

            var name = GetNameFrom(fieldName, startIndex);
            name = tablePrefix + name;
            name = name.Replace("_", "");

            return name;
        }

        public static string CreateTableNameFrom(string fieldName, string tablePrefix, Func<string, string> getTableName)
        {
            string name;
            var hashIndex = fieldName.LastIndexOf("#");
            if (hashIndex != -1)
            {
                var startIndex = GetStartIndex(fieldName);

                name = GetNameFrom(fieldName, startIndex, hashIndex);
                name = tablePrefix + name;
            }
            else
            {
                name = fieldName;
            }
            name = name.Replace("_", "");

            if (getTableName != null)
            {
                var findTableName = getTableName(name);

                if (!string.IsNullOrEmpty(findTableName))
                {
                    name = findTableName;
                }
            }

            return name;
        }

        /// <summary>
        /// Requires a non-empty fieldName, since the first character is read directly.
        /// </summary>
        private static int GetStartIndex(string fieldName)
        {
            return char.IsLetter(fieldName[0])
                       ? 0
                       : 1; // e.g. "_ID"
        }

        #endregion Public Methods
    }
}
