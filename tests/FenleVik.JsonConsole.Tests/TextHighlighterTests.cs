/*
 * Checks that SetHighlight wraps the first case-insensitive hit in <##> and </##> and returns
 * true, that a miss returns false and leaves the text, and that ClearHighlight undoes only a
 * complete pair.
 */
using Xunit;

namespace FenleVik.JsonConsole.Tests
{
    public class TextHighlighterTests
    {
        [Fact]
        public void SetMarksFirstHitAndClearNeedsCompletePair()
        {
            string sText = "aBcabc";
            Assert.True(TextHighlighter.SetHighlight("bc", ref sText));
            Assert.Equal("a<##>Bc</##>abc", sText);
            Assert.True(TextHighlighter.ClearHighlight(ref sText));
            Assert.Equal("aBcabc", sText);

            Assert.False(TextHighlighter.SetHighlight("x", ref sText));
            Assert.Equal("aBcabc", sText);

            string sLone = "a<##>bc";
            Assert.False(TextHighlighter.ClearHighlight(ref sLone));
            Assert.Equal("a<##>bc", sLone);
        }
    }
}
