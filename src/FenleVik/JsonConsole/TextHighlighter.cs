/*
 * Marks and unmarks a search hit inside a string with the fixed <##> and </##> tags, changing the
 * caller's string in place through ref.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace FenleVik.JsonConsole
{
    public static class TextHighlighter
    {
        private const string TagPre = "<##>";
        private const string TagPost = "</##>";

        public static bool ClearHighlight(ref string sText)
        {
            // The string is rewritten only when a complete tag pair is found. Then every tag
            // occurrence is removed, and the return value reports whether that happened.
            var pMatch = Regex.Match(sText, "<##>(.*?)</##>", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            if (pMatch.Success)
            {
                sText = sText.Replace(TagPre, "").Replace(TagPost, "");
            }

            return pMatch.Success;
        }

        /// <summary>在 sText 中第一处（忽略大小写）与 sContains 匹配的文字两侧加上高亮标记</summary>
        public static bool SetHighlight(string sContains, ref string sText)
        {
            var startIndex = CultureInfo.InvariantCulture.CompareInfo.IndexOf(sText, sContains, CompareOptions.IgnoreCase);

            if (startIndex >= 0)
            {
                // Example: "api/User" with "user" gives index 4 and "api/<##>User</##>", which
                // keeps the text's own casing.
                var frontPart = sText.Substring(0, startIndex);
                var focusWords = sText.Substring(startIndex, sContains.Length);
                var backPart = sText.Substring(startIndex + sContains.Length);

                sText = frontPart + TagPre + focusWords + TagPost + backPart;
                return true;
            }

            return false;
        }
    }
}
