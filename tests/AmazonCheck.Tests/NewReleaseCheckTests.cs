using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace AmazonCheck.Tests
{
    // New-release check (SearchItemProperty.UpdateCheck) and when the tray timer runs it (ItemRoot.AutoUpdateCheck).
    public class NewReleaseCheckTests
    {
        // After a search by release date, the three newest books are gone from the list (as if they came out since):
        // the check finds them on its first page, stops at the first book already listed, and puts them at the top
        // of the list and into the new-release folder.
        [Fact]
        public void CheckPutsItemsNewerThanTheListAtTheTopAndIntoTheNewReleaseFolder()
        {
            ItemRoot root = new ItemRoot();
            RequestItem request = NovelsByReleaseDate(root);
            SearchItemProperty search = request.ItemProperty;
            ServiceRequests.Run(() => search.Update(), search);
            List<string> searched = search.AmazonItemList.Select(i => i.Asin).ToList();
            search.RemoveAt(0);
            search.RemoveAt(0);
            search.RemoveAt(0);
            List<string> announced = new List<string>();
            root.NewReleaseFolder.NewReleas += (sender, e) => announced.Add(e.Name + ":" + e.NewReleasItem.Title);

            List<string> messages = ServiceRequests.Run(() => request.UpdateCheck(root.NewReleaseFolder), search);

            Assert.Single(messages);
            Assert.Contains("3個の新作", messages[0]);
            Assert.Equal(searched, search.AmazonItemList.Select(i => i.Asin));
            Assert.Equal(searched.Take(3), root.NewReleaseFolder.View.AmazonItemList.Select(i => i.Asin));
            Assert.False(root.NewReleaseFolder.Looked);
            Assert.Equal(3, announced.Count);
            Assert.Contains("小説:" + search.AmazonItemList[0].Title, announced);

            // Ten new books take the check to a second page; the first page's message counts the ten fetched.
            for (int i = 0; i != 10; i++)
            {
                search.RemoveAt(0);
            }
            messages = ServiceRequests.Run(() => request.UpdateCheck(root.NewReleaseFolder), search);
            Assert.Equal(2, messages.Count);
            Assert.Contains("11件中10件目", messages[0]);
            Assert.Contains("10個の新作", messages[1]);
        }

        // The timer's rule: the request's flag, else the option's default; never when disabled; not before the
        // interval since the last search or check has passed.
        [Fact]
        public void AutoUpdateCheckFollowsFlagDefaultAndInterval()
        {
            ItemRoot root = new ItemRoot();
            RequestItem request = NovelsByReleaseDate(root);
            SearchItemProperty search = request.ItemProperty;
            TimeSpan hour = TimeSpan.FromHours(1);
            search.LastUpdate = DateTime.Now - TimeSpan.FromHours(2);

            Assert.False(root.AutoUpdateCheck(root.NewReleaseFolder, hour, false));
            request.UpdateCheckFlag = UpdateCheckFlag.Disable;
            Assert.False(root.AutoUpdateCheck(root.NewReleaseFolder, hour, true));
            request.UpdateCheckFlag = UpdateCheckFlag.Enable;
            Assert.False(root.AutoUpdateCheck(root.NewReleaseFolder, TimeSpan.FromHours(3), false));
            Assert.False(AmazonSearchManager.Instance.ContainsRequest(search));

            bool ran = false;
            ServiceRequests.Run(() => ran = root.AutoUpdateCheck(root.NewReleaseFolder, hour, false), search);
            Assert.True(ran);
            Assert.Equal(11, search.Count);
            Assert.True(DateTime.Now - search.LastUpdate < hour);

            request.UpdateCheckFlag = UpdateCheckFlag.None;
            search.LastUpdate = DateTime.Now - TimeSpan.FromHours(2);
            ServiceRequests.Run(() => ran = root.AutoUpdateCheck(root.NewReleaseFolder, hour, true), search);
            Assert.True(ran);
        }

        static RequestItem NovelsByReleaseDate(ItemRoot root)
        {
            SearchItemProperty search = new SearchItemProperty();
            search.BrowseTreeNode = BrowseTreeNode.Create("小説", "467254", "Books");
            search.RequestData["Sort"] = "daterank";
            RequestItem request = new RequestItem(search);
            request.Title = "小説";
            root.RequestRoot.TreeNode.Nodes.Add(request);
            return request;
        }
    }
}
