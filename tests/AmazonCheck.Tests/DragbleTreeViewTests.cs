using Xunit;

namespace AmazonCheck.Tests
{
    public class DragbleTreeViewTests
    {
        [Fact]
        public void Placeholder()
        {
            Assert.NotNull(new DragbleTreeView.DragbleTreeView());
        }
    }
}
