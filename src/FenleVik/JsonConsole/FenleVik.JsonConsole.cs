/*
 * Keeps an in-memory, process-wide log of titled entries, plus a filtered view of it stored as
 * indices into that log. The Log overloads turn an object into JSON when needed and pass each
 * entry to AddItem. AddItem appends the entry and tests it against the current search string and
 * tag filter. It raises OnListChangeEvent only when the entry is visible, and it records and
 * announces first-seen tags through OnTagListChangeEvent. Changing the filters does not touch the
 * view by itself, so callers must call UpdateFilter afterwards to rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace FenleVik.JsonConsole
{
    public class JsonConsole
    {
        public const string DefaultTag = "Default";

        public static event OnListChange OnListChangeEvent;
        public static event OnListChange OnTagListChangeEvent;

        public delegate void OnListChange();

        /// <summary>
        /// Returns the backing list itself, so a caller that modifies it bypasses the filtered
        /// indices and the change events.
        /// </summary>
        public static List<LogData> ListItem => m_ListItem;

        /// <summary>
        /// Each value is a position in ListItem of an entry that passed the filter, either when the
        /// entry was added or at the last UpdateFilter call.
        /// </summary>
        public static List<int> ListItemIdx => m_ListItemFiltered;

        public static List<string> TagList => m_TagList;

        /// <summary>
        /// A null or empty search string counts as no text filter.
        /// </summary>
        public static bool HasFilter => !string.IsNullOrEmpty(m_StringFilter);

        public static string SearchString => m_StringFilter;

        static List<LogData> m_ListItem = new List<LogData>();
        static List<int> m_ListItemFiltered = new List<int>();

        static List<string> m_TagFilter = new List<string>();
        static string m_StringFilter = null;

        static List<string> m_TagList = new List<string>();


        /// <summary>
        /// Drops the filters and every OnListChangeEvent subscriber. Stored entries, the tag list,
        /// OnTagListChangeEvent handlers and the current filtered indices are left as they are, so
        /// UpdateFilter is needed before the view shows everything again.
        /// </summary>
        public static void Reset()
        {
            ClearFilter();
            OnListChangeEvent = null;
        }

        /// <summary>
        /// Because of Conditional, calls to these overloads, including the evaluation of their
        /// arguments, are removed from builds where UNITY_EDITOR is not defined.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public static void Log(string sTag, string sTitle, string sBody)
        {
            // Size is the body's length in UTF-16 chars, not bytes; for example, a body of "{}"
            // gives 2.
            AddItem(new LogData
            {
                Tag = sTag,
                Title = sTitle,
                Body = sBody,
                Time = DateTime.Now,
                Size = sBody.Length
            });
        }

        protected struct ExportLogData
        {
            public DateTime Time;
            public string Tag;
            public object Body;
            public long Size;
        }

        [Conditional("UNITY_EDITOR")]
        public static void Log(string sTag, string sTitle, object pSerializableObject)
        {
            // The object is serialized with Json.NET's default settings and then logged as a
            // string body.
            Log(sTag, sTitle, Newtonsoft.Json.JsonConvert.SerializeObject(pSerializableObject));
        }

        [Conditional("UNITY_EDITOR")]
        public static void Log(string sTitle, string sBody)
        {
            Log(DefaultTag, sTitle, sBody);
        }

        [Conditional("UNITY_EDITOR")]
        public static void Log(string sTitle, object pSerializableObject)
        {
            Log(DefaultTag, sTitle, pSerializableObject);
        }

        public static void SetStringFilter(string sStringFilter)
        {
            // Only stores the text; the filtered view keeps its old contents until UpdateFilter
            // runs.
            m_StringFilter = sStringFilter;
        }

        public static bool IsInTagFilter(string sTag)
        {
            return m_TagFilter.Contains(sTag);
        }

        public static void AddTagFilter(string sTag)
        {
            // The duplicate check keeps each tag in the filter at most once, so one
            // RemoveTagFilter call removes it completely.
            if (!m_TagFilter.Contains(sTag))
                m_TagFilter.Add(sTag);
        }

        public static void RemoveTagFilter(string sTag)
        {
            m_TagFilter.Remove(sTag);
        }

        public static void ClearFilter()
        {
            m_StringFilter = null;
            m_TagFilter.Clear();
        }

        public static void UpdateFilter()
        {
            // A fresh list is built and then swapped in, so a list obtained earlier from
            // ListItemIdx keeps the old indices. No change event is raised here.
            List<int> listItemFiltered = new List<int>();
            for (int i = 0; i < m_ListItem.Count; i++)
            {
                if (IsInFilter(m_ListItem[i]))
                {
                    listItemFiltered.Add(i);
                }
            }
            m_ListItemFiltered = listItemFiltered;
        }

        public static void Clear()
        {
            m_ListItem.Clear();
            m_ListItemFiltered.Clear();
            // The tag list is not cleared, so tags seen before stay available after clearing.
            OnListChangeEvent?.Invoke();
        }

        private static bool IsInFilter(LogData pLogData)
        {
            // Example with search "user" and tags {Response}: an entry titled "api/User" passes
            // whatever its tag, because the title match returns early. With that search set, any
            // title without the text fails, since bStringMatch stays false. With no search string,
            // an entry passes when the tag filter is empty or holds its tag.
            var bTagMatch = m_TagFilter.Count == 0;
            var bStringMatch = string.IsNullOrEmpty(m_StringFilter);
            if (!bStringMatch &&
                CultureInfo.InvariantCulture.CompareInfo.IndexOf(pLogData.Title, m_StringFilter, CompareOptions.IgnoreCase) >=
                0)
            {
                return true;
            }

            if (!bTagMatch)
            {
                for (var i = 0; i < m_TagFilter.Count; i++)
                {
                    if (m_TagFilter[i] == pLogData.Tag)
                    {
                        bTagMatch = true;
                    }
                }
            }

            return bTagMatch && bStringMatch;
        }

        private static void AddItem(LogData pLogData)
        {
            m_ListItem.Add(pLogData);

            if (IsInFilter(pLogData))
            {
                // Count - 1 is the index of the entry just appended, which keeps the filtered
                // indices in ascending order.
                m_ListItemFiltered.Add(m_ListItem.Count - 1);
                OnListChangeEvent?.Invoke();
            }

            // Runs for hidden entries too, so the tag list holds every tag seen and not only the
            // visible ones.
            UpdateTagList(pLogData.Tag);
        }

        private static void UpdateTagList(string sTag)
        {
            if (!m_TagList.Contains(sTag))
            {
                m_TagList.Add(sTag);
                OnTagListChangeEvent?.Invoke();
            }
        }

        public struct LogData
        {
            public DateTime Time;
            public string Tag;
            public string Title;
            public string Body;
            public long Size;
        }
    }
}
