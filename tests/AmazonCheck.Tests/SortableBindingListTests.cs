using System.ComponentModel;
using System.Linq;
using Xunit;

namespace AmazonCheck.Tests
{
    public class SortableBindingListTests
    {
        static AmazonReview Review(string summary, decimal? rating)
        {
            AmazonReview review = new AmazonReview();
            review.Summary = summary;
            review.Rating = rating;
            return review;
        }

        static string[] Summaries(SortableBindingList<AmazonReview> list)
        {
            return list.Select(r => r.Summary).ToArray();
        }

        // The review and market grids sort by a column header both ways; a third click returns to the order the items came in.
        [Fact]
        public void SortsBothWaysAndRemoveSortRestoresArrivalOrder()
        {
            SortableBindingList<AmazonReview> list = new SortableBindingList<AmazonReview>();
            list.Add(Review("b", 3));
            list.Add(Review("a", 5));
            list.Add(Review("c", null));
            IBindingList bindingList = list;
            PropertyDescriptor rating = TypeDescriptor.GetProperties(typeof(AmazonReview))["Rating"];

            bindingList.ApplySort(rating, ListSortDirection.Ascending);
            Assert.Equal(new[] { "c", "b", "a" }, Summaries(list));
            Assert.True(bindingList.IsSorted);

            bindingList.ApplySort(rating, ListSortDirection.Descending);
            Assert.Equal(new[] { "a", "b", "c" }, Summaries(list));

            list.Add(Review("d", 4));
            list.RemoveAt(0);
            list.RemoveSort();
            Assert.Equal(new[] { "b", "c", "d" }, Summaries(list));
            Assert.False(bindingList.IsSorted);
        }
    }
}
