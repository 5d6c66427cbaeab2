using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// AmazonSearchManager.Instance is one per process: a test class that sets its SynchronizingObject (as TaskForm does)
// while another one's requests are under way sends those requests' callbacks to the wrong thread, where they may
// wait forever and stop the manager's queue for every later test. So test classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AmazonCheck.Tests
{
    // The program's jobs that talk to the Amazon E-Commerce Service, through its own classes (SearchItemProperty,
    // RemoteCartManager, AmazonSearchManager's request queue), with the stand-in service of stubs/AmazonECS behind.
    // Results come back as in the program, through AmazonSearchManager.SynchronizingObject to the thread that asked
    // (here the test thread, which stands for the UI thread).
    public class AmazonServiceJobTests
    {
        // Search: a category (和書 > 文学・評論 > 小説) sorted by release date; its 11 books take two pages of 10.
        [Fact]
        public void SearchFillsTheListAcrossTwoPages()
        {
            SearchItemProperty search = new SearchItemProperty();
            search.BrowseTreeNode = BrowseTreeNode.Create("小説", "467254", "Books");
            search.RequestData["Sort"] = "daterank";

            List<string> messages = RunRequests(search, () => search.Update());

            Assert.Equal(2, messages.Count);
            Assert.Equal(11, search.Count);
            Assert.Equal(11, search.AmazonItemList.Select(i => i.Asin).Distinct().Count());
            Assert.Equal("蜘蛛の糸・杜子春", search.AmazonItemList[0].Title);
            Assert.Equal("吾輩は猫である", search.AmazonItemList[10].Title);
            List<string> dates = search.AmazonItemList.Select(i => i.PublicationDate).ToList();
            Assert.Equal(dates.OrderByDescending(d => d, StringComparer.Ordinal), dates);
            Assert.Contains("11個", messages[1]);
            Assert.True(search.CanUpdateCheck);
        }

        // Search with no match: the list is emptied and the request counts as searched (LastUpdate).
        [Fact]
        public void SearchWithoutMatchEmptiesTheList()
        {
            SearchItemProperty search = new SearchItemProperty();
            search.BrowseTreeNode = BrowseTreeNode.Create("和書", "465392", "Books");
            search.RequestData["Author"] = "夏目漱石";
            RunRequests(search, () => search.Update());
            Assert.Equal(3, search.Count);

            search.RequestData["Keywords"] = "存在しない書名";
            DateTime before = DateTime.Now;
            List<string> messages = RunRequests(search, () => search.Update());

            Assert.Single(messages);
            Assert.False(string.IsNullOrEmpty(messages[0]));
            Assert.Equal(0, search.Count);
            Assert.True(search.LastUpdate >= before);
        }

        // ISBN category: a 13-digit ISBN (with hyphens) is turned into the 10-digit one and its book looked up;
        // a 979 one has no 10-digit form and finds no other book.
        [Fact]
        public void Isbn13RequestFindsItsBook()
        {
            SearchItemProperty search = IsbnSearch("978-4-87311-305-0");

            Assert.Equal(1, search.Count);
            AmazonItemBase book = search.AmazonItemList[0];
            Assert.Equal("4873113059", book.Asin);
            Assert.Equal("はじめてのC#プログラミング", book.Title);
            Assert.Equal("山本太郎", book.Creater);
            Assert.Equal(2940, book.Price);
            Assert.Equal("Amazon.co.jp", book.SellerName);
            Assert.False(string.IsNullOrEmpty(book.OfferListingId));
            Assert.StartsWith("ISBN : はじめてのC#", search.CreateRequestName("新規リクエスト"));
            Assert.Equal(0, IsbnSearch("979-4-10-101001-3").Count);
        }

        // Cart: the first item creates the remote cart, a second one is added to it, the first again raises its quantity.
        [Fact]
        public void ItemsAddedToTheCartCreateThenAddToIt()
        {
            AmazonItemBase first = IsbnSearch("9784873113050").AmazonItemList[0];
            AmazonItemBase second = IsbnSearch("9784101010021").AmazonItemList[0];
            RemoteCartManager cart = new RemoteCartManager();

            RunRequests(cart, () => cart.Add(first.Id));
            Assert.True(cart.IsSync);
            Assert.False(string.IsNullOrEmpty(cart.CartId));
            Assert.False(string.IsNullOrEmpty(cart.HMAC));
            string cartId = cart.CartId;
            Assert.Equal(new[] { "4873113059" }, cart.AmazonItemList.Select(i => i.Asin));
            Assert.Equal("￥ 2,940", cart.Price);

            List<string> messages = RunRequests(cart, () => cart.Add(second.Id));
            Assert.Equal(cartId, cart.CartId);
            Assert.Equal(new[] { "4873113059", "4101010021" }, cart.AmazonItemList.Select(i => i.Asin));
            Assert.Equal("こころ", cart.AmazonItemList[1].Title);
            Assert.Equal("Amazon.co.jp", cart.AmazonItemList[1].SellerName);
            Assert.Equal(480, cart.AmazonItemList[1].SellingPrice);
            Assert.Equal("￥ 3,420", cart.Price);
            Assert.Contains("こころ", messages.Last());
            Assert.Contains(cartId, cart.PurchaseURL);

            RunRequests(cart, () => cart.Add(first.Id));
            Assert.Equal(cartId, cart.CartId);
            Assert.Equal(2, cart.AmazonItemList.Count(i => i.Asin == "4873113059"));
            Assert.Equal("￥ 6,360", cart.Price);

            // Removing an item that is not in the cart, while a request is under way, drops only that removal.
            AmazonItemBase third = IsbnSearch("9784334001032").AmazonItemList[0];
            RunRequests(cart, () => { cart.Add(second.Id); cart.Remove(third.Id); cart.Add(third.Id); });
            Assert.Equal(2, cart.AmazonItemList.Count(i => i.Asin == "4101010021"));
            Assert.Single(cart.AmazonItemList, i => i.Asin == "4334001033");
        }

        // A request without a completion handler only runs, and ends without a message.
        [Fact]
        public void RequestWithoutHandlerEndsQuietly()
        {
            object key = new object();
            List<string> messages = RunRequests(key, () => AmazonSearchManager.Instance.ItemLookupRequest("4101010013", new string[] { "Small" }, null, null, key));
            Assert.Equal(new string[] { null }, messages);
        }

        // An item without a small image of its own takes the first small image of its image sets as thumbnail.
        [Fact]
        public void ThumbnailIsTheFirstSmallImageOfTheImageSets()
        {
            Amazon.Item item = new Amazon.Item { ASIN = "THUMBNAIL1", ItemAttributes = new Amazon.ItemAttributes { Title = "t" } };
            item.ImageSets = new[] { "first", "second" }.Select(url => new Amazon.ItemImageSets
                { ImageSet = new[] { new Amazon.ImageSet { SmallImage = new Amazon.Image { URL = url } } } }).ToArray();
            Assert.Equal("first", ItemRoot.AddAmazonItem(item).Thumbnail);
        }

        static SearchItemProperty IsbnSearch(string isbn)
        {
            SearchItemProperty search = new SearchItemProperty();
            search.BrowseTreeNode = BrowseTreeNode.Create("ISBN", "", "ISBN");
            search.RequestData["ISBN"] = isbn;
            RunRequests(search, () => search.Update());
            return search;
        }

        static List<string> RunRequests(object key, Action start)
        {
            return ServiceRequests.Run(start, key);
        }
    }
}
