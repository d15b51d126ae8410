/*
 * Runs JsonPrinter's non-public Start coroutine to its end through reflection and checks what it
 * logged. Each index below m_LogAmount has only api-tagged entries or none, and every index with
 * none is matched by one Assert entry.
 */
using System;
using System.Collections;
using System.Reflection;
using Xunit;

namespace FenleVik.JsonConsole.Tests
{
    [Collection("JsonConsole")]
    public class JsonPrinterTests
    {
        [Fact]
        public void StartLogsEachIndexAsApiEntriesOrOneAssert()
        {
            JsonConsole.Clear();
            JsonConsole.Reset();
            // A zero wait, and a loop that ignores every yielded value, let the coroutine finish
            // at once.
            var pPrinter = new JsonPrinter { m_LogAmount = 50, m_Wait = 0 };
            var pStart = typeof(JsonPrinter).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic);
            var pCoroutine = (IEnumerator)pStart.Invoke(pPrinter, null);
            while (pCoroutine.MoveNext())
            {
            }

            string[] pTags = { "Request", "RequestError", "Response", "ResponseError" };
            int nAsserts = JsonConsole.ListItem.FindAll(p => p.Tag == "Assert").Count;
            int nMissing = 0;
            for (int i = 0; i < pPrinter.m_LogAmount; i++)
            {
                var pEntries = JsonConsole.ListItem.FindAll(p => p.Title == $"api/{i}");
                Assert.True(pEntries.TrueForAll(p => Array.IndexOf(pTags, p.Tag) >= 0));
                nMissing += pEntries.Count == 0 ? 1 : 0;
            }
            // pTags holds only the api tags, so the count of indices with no entry must equal the
            // Assert entries one for one.
            Assert.Equal(nMissing, nAsserts);
            Assert.True(JsonConsole.ListItem.TrueForAll(p => p.Tag != "Assert" || p.Title.StartsWith("Some Test Assert Failed #")));
            // The long body comes with a data size of 3, picked a third of the time.
            Assert.Contains(JsonConsole.ListItem, p => p.Size > 1000);
        }
    }
}
