/*
 * Checks the static JsonConsole store through its public calls: logging with or without a tag, or
 * from an object; the tag list and its change events; filtering by search text and tags into
 * ListItemIdx; and what Reset and Clear each keep. All tests share one static store, so each test
 * starts from an emptied, reset state.
 */
using Newtonsoft.Json;
using Xunit;

namespace FenleVik.JsonConsole.Tests
{
    /// <summary>
    /// xUnit does not run tests in one collection in parallel, and JsonPrinterTests joins this
    /// collection because both classes write to the same static JsonConsole.
    /// </summary>
    [Collection("JsonConsole")]
    public class JsonConsoleTests
    {
        record Order(int Id, string Name);

        /// <summary>
        /// Clear drops entries left by an earlier test, and Reset drops its filters and list
        /// listeners. Tag listeners survive Reset, so tests remove theirs with -=.
        /// </summary>
        public JsonConsoleTests()
        {
            JsonConsole.Clear();
            JsonConsole.Reset();
        }

        [Fact]
        public void LogAppendsEntryRecordsTagOnceAndRaisesEvents()
        {
            int nListChanges = 0;
            int nTagChanges = 0;
            // Kept in a variable so it can be unsubscribed once the tag case is checked.
            JsonConsole.OnListChange pOnTag = () => nTagChanges++;
            JsonConsole.OnListChangeEvent += () => nListChanges++;
            JsonConsole.OnTagListChangeEvent += pOnTag;
            JsonConsole.Log("LogTag", "api/1", "{\"a\":1}");
            JsonConsole.Log("LogTag", "api/2", "{}");
            JsonConsole.OnTagListChangeEvent -= pOnTag;
            JsonConsole.Log("api/3", "{}");

            var pItem = JsonConsole.ListItem[0];
            // Size 7 is the length of the seven-character body {"a":1}.
            Assert.Equal(("LogTag", "api/1", "{\"a\":1}", 7L), (pItem.Tag, pItem.Title, pItem.Body, pItem.Size));
            Assert.Equal(JsonConsole.DefaultTag, JsonConsole.ListItem[2].Tag);
            Assert.Single(JsonConsole.TagList, "LogTag");
            // Only the first LogTag entry adds a tag. The second repeats it, and the untagged
            // entry is logged after the handler is removed.
            Assert.Equal(1, nTagChanges);
            // With no filter set, every Log raises the list event, three in all.
            Assert.Equal(3, nListChanges);
        }

        [Fact]
        public void LogObjectStoresItsJson()
        {
            JsonConsole.Log("Response", "api/order", new Order(7, "tea"));
            JsonConsole.Log("api/order", new Order(8, "rice"));

            // Record equality means the stored Body must round-trip through Newtonsoft.Json into
            // an equal Order.
            Assert.Equal(new Order(7, "tea"), JsonConvert.DeserializeObject<Order>(JsonConsole.ListItem[0].Body));
            Assert.Equal(new Order(8, "rice"), JsonConvert.DeserializeObject<Order>(JsonConsole.ListItem[1].Body));
            Assert.Equal(("Response", JsonConsole.DefaultTag), (JsonConsole.ListItem[0].Tag, JsonConsole.ListItem[1].Tag));
        }

        [Fact]
        public void FilterBySearchTextAndTags()
        {
            JsonConsole.Log("Request", "Api/Order", "{}");
            JsonConsole.Log("Response", "api/user", "{}");
            JsonConsole.Log("Assert", "Failed #1", "{}");

            // The title search ignores case, so API/ORDER finds Api/Order only.
            JsonConsole.SetStringFilter("API/ORDER");
            JsonConsole.UpdateFilter();
            Assert.True(JsonConsole.HasFilter);
            Assert.Equal(new[] { 0 }, JsonConsole.ListItemIdx);

            // An empty search text turns the filter off and shows every index.
            JsonConsole.SetStringFilter("");
            JsonConsole.UpdateFilter();
            Assert.False(JsonConsole.HasFilter);
            Assert.Equal(new[] { 0, 1, 2 }, JsonConsole.ListItemIdx);

            JsonConsole.AddTagFilter("Response");
            JsonConsole.AddTagFilter("Assert");
            JsonConsole.UpdateFilter();
            Assert.Equal(new[] { 1, 2 }, JsonConsole.ListItemIdx);

            // With a search text, a title hit passes and a miss is hidden, whatever the tags.
            JsonConsole.SetStringFilter("order");
            JsonConsole.UpdateFilter();
            Assert.Equal(new[] { 0 }, JsonConsole.ListItemIdx);

            int nListChanges = 0;
            JsonConsole.OnListChangeEvent += () => nListChanges++;
            // Response passes the tag filter but api/none misses the search, so entry 3 stays
            // hidden and no event fires. Entry 4 is then added to ListItemIdx without an
            // UpdateFilter call.
            JsonConsole.Log("Response", "api/none", "{}");
            Assert.Equal(0, nListChanges);
            JsonConsole.Log("Response", "api/order/2", "{}");
            Assert.Equal(1, nListChanges);
            Assert.Equal(new[] { 0, 4 }, JsonConsole.ListItemIdx);
        }

        [Fact]
        public void ResetDropsFilterAndListListenersAndClearKeepsTags()
        {
            JsonConsole.Log("ClearTag", "api/1", "{}");
            JsonConsole.SetStringFilter("nothing");
            JsonConsole.AddTagFilter("ClearTag");
            int nListChanges = 0;
            int nTagChanges = 0;
            JsonConsole.OnListChange pOnTag = () => nTagChanges++;
            JsonConsole.OnListChangeEvent += () => nListChanges++;
            JsonConsole.OnTagListChangeEvent += pOnTag;

            // Reset keeps both entries and the tag listener, but drops the search, the tag filter
            // and the earlier list listener.
            JsonConsole.Reset();
            JsonConsole.Log("ResetTag", "api/2", "{}");
            JsonConsole.OnTagListChangeEvent -= pOnTag;
            Assert.False(JsonConsole.HasFilter);
            Assert.False(JsonConsole.IsInTagFilter("ClearTag"));
            Assert.Equal(2, JsonConsole.ListItem.Count);
            Assert.Equal((0, 1), (nListChanges, nTagChanges));

            JsonConsole.OnListChangeEvent += () => nListChanges++;
            // Clear empties entries and indices and fires the list event once for the new
            // listener, while tags already seen stay in TagList.
            JsonConsole.Clear();
            Assert.Empty(JsonConsole.ListItem);
            Assert.Empty(JsonConsole.ListItemIdx);
            Assert.Contains("ClearTag", JsonConsole.TagList);
            Assert.Equal(1, nListChanges);
        }
    }
}
