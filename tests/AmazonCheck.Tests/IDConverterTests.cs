using Xunit;

namespace AmazonCheck.Tests
{
    public class IDConverterTests
    {
        // ItemLookupPanel shows the ISBN-10 of a book, and an ISBN request looks the book up by it.
        [Theory]
        [InlineData("9784003101018", "4003101014")]
        [InlineData("9784101010038", "410101003X")]
        public void ISBN13toISBN10ComputesTheCheckDigit(string isbn13, string isbn10)
        {
            Assert.Equal(isbn10, IDConverter.ISBN13toISBN10(isbn13));
        }
    }
}
