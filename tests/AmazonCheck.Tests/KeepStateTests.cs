using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace AmazonCheck.Tests
{
    // Keep state: the request tree and the options saved as the program saves them (MainForm's save button, TaskForm
    // when it closes) and loaded back as TaskForm loads them at start.
    public class KeepStateTests
    {
        // A searched request with its conditions and update-check flag, a goods folder with an ignored item, a sub-cart
        // and the main cart's remote ids, in a group: all come back, and the main cart gets its items back through CartGet.
        [Fact]
        public void RequestTreeComesBackAfterSaveAndLoad()
        {
            ItemRoot root = new ItemRoot();
            SearchItemProperty search = new SearchItemProperty();
            search.BrowseTreeNode = BrowseTreeNode.Create("和書", "465392", "Books");
            search.RequestData["Author"] = "夏目漱石";
            search.RequestData["Sort"] = "daterank";
            RequestItem request = new RequestItem(search);
            request.Title = "漱石";
            request.UpdateCheckFlag = UpdateCheckFlag.Enable;
            GoodsFolder folder = new GoodsFolder();
            folder.Title = "気になる";
            Cart subCart = new Cart();
            ItemGroup group = new ItemGroup();
            group.Title = "文学";
            root.RequestRoot.TreeNode.Nodes.Add(group);
            group.TreeNode.Nodes.AddRange(new TreeNode[] { request, folder, subCart });

            ServiceRequests.Run(() => search.Update(), search);
            folder.View.Add(search.AmazonItemList[2].Id);
            folder.View.Add(search.AmazonItemList[0].Id);
            folder.View.AmazonItemList[1].Ignore = true;
            RemoteCartManager mainCart = root.Cart.RemoteCartManager;
            ServiceRequests.Run(() => { mainCart.Add(search.AmazonItemList[1].Id); mainCart.Add(search.AmazonItemList[1].Id); }, mainCart);
            Assert.False(string.IsNullOrEmpty(root.Cart.HMAC));

            string path = Path.Combine(Path.GetTempPath(), "AmazonCheckTests_Request.xml");
            root.Save(path);
            try
            {
                // another program may be reading the file
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Assert.Equal(Describe(root), LoadInRestartedProgram(path));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        // Option.xml keeps a changed option and the window layout.
        [Fact]
        public void OptionsComeBackAfterSaveAndLoad()
        {
            AmazonCheckOption option = new AmazonCheckOption();
            option.MaxSearchReviewCount = 25;
            option.DoubleClickMarketAction = DoubleClickAction.Copy;
            option.DefaultUpdateEnable = false;
            option.Size = new Size(1024, 700);
            option.ItemLookupView2Visible = false;
            option.LeftSplitterDistance = 321;
            string path = Path.Combine(Path.GetTempPath(), "AmazonCheckTests_Option.xml");
            option.Save(path);
            AmazonCheckOption loaded;
            try
            {
                loaded = AmazonCheckOption.Load(path);
            }
            finally
            {
                File.Delete(path);
            }

            Assert.Equal(25, loaded.MaxSearchReviewCount);
            Assert.Equal(DoubleClickAction.Copy, loaded.DoubleClickMarketAction);
            Assert.False(loaded.DefaultUpdateEnable);
            Assert.Equal(new Size(1024, 700), loaded.Size);
            Assert.False(loaded.ItemLookupView2Visible);
            Assert.Equal(321, loaded.LeftSplitterDistance);
        }

        // The program loads Request.xml once, at start, into a process-wide item table (ItemRoot) that this test
        // process has already filled: load it where the program starts afresh.
        static string LoadInRestartedProgram(string path)
        {
            AppDomain program = AppDomain.CreateDomain("restarted", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                program.SetData("path", path);
                program.DoCallBack(LoadRequestFile);
                return (string)program.GetData("tree");
            }
            finally
            {
                AppDomain.Unload(program);
            }
        }

        static void LoadRequestFile()
        {
            AppDomain program = AppDomain.CurrentDomain;
            ItemRoot root = ItemBase.Load((string)program.GetData("path"));
            RemoteCartManager mainCart = root.Cart.RemoteCartManager;
            ServiceRequests.Run(() => mainCart.Sync(false), mainCart);
            program.SetData("tree", Describe(root));
        }

        static string Describe(ItemBase node)
        {
            StringBuilder text = new StringBuilder(node.GetType().Name + " " + node.Title);
            RequestItem request = node as RequestItem;
            if (request != null)
            {
                SearchItemProperty search = request.ItemProperty;
                text.AppendFormat(" {0} {1}/{2} {3} searched={4}", request.UpdateCheckFlag, search.BrowseTreeNode.SearchIndex,
                    search.BrowseTreeNode.BrowseNodeID, string.Join(",", search.RequestData.OrderBy(kv => kv.Key)),
                    request.CanUpdateCheck);
            }
            Cart cart = node as Cart;
            if (cart != null)
            {
                text.AppendFormat(" {0} {1} {2} {3} {4}", cart.IsMainCart, cart.CartId, cart.HMAC, cart.PurchaseURL, cart.Price);
            }
            if (node.View != null)
            {
                text.Append(" [" + string.Join(",", node.View.AmazonItemList.Select(i => (i.Ignore ? "!" : "") + i.Title)) + "]");
            }
            foreach (TreeNode child in node.TreeNode.Nodes)
            {
                text.Append(" (" + Describe((ItemBase)child) + ")");
            }
            return text.ToString();
        }
    }
}
