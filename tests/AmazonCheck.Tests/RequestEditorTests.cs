using System.Collections.Generic;
using System.Windows.Forms;
using AmazonCheck.Amazon;
using Xunit;

namespace AmazonCheck.Tests
{
    public class RequestEditorTests
    {
        // 保存済みのリクエストを読み込み、項目とジャンルを変えると、ModifiedProperty が両方を検索条件に運ぶ。
        // (ジャンルは子ジャンルの取得が走らない確定済みのものを使う)
        [Fact]
        public void ModifiedPropertyCarriesEditedFieldAndCategory()
        {
            // RequestItem.LoadXmlInstance と同じく BrowseNode と SearchIndex からジャンルを得る
            SearchItemProperty saved = new SearchItemProperty();
            saved.BrowseTreeNode = BrowseTreeNode.Create("", "MusicTracks");
            saved.RequestData.Add("Keywords", "Yesterday");
            saved.RequestData.Add("Sort", "titlerank");

            using (Form form = new Form())
            {
                RequestEditor editor = new RequestEditor();
                editor.Dock = DockStyle.Fill;
                form.Controls.Add(editor);
                form.Show();

                editor.SourceProperty = saved;
                Assert.False(editor.Modified);
                int modifiedChanged = 0;
                editor.ModifiedChanged += (sender, e) => modifiedChanged++;
                Assert.Equal("Yesterday", editor.FirstControl.Text);

                editor.FirstControl.Text = "Let It Be";
                TreeView tree = (TreeView)editor.Controls.Find("browseTreeView1", true)[0];
                tree.SelectedNode = BrowseTreeNode.RootNode.TreeNode;

                Assert.True(editor.Modified);
                Assert.Equal(1, modifiedChanged);
                // すべての商品にはキーワードだけがある: キーワードは残り、ソートは消える
                Assert.Equal("Let It Be", editor.FirstControl.Text);
                ItemSearchRequest request = editor.ModifiedProperty.NormalizeItemSearchRequest;
                Assert.Equal("Blended", request.SearchIndex);
                Assert.Equal("Let It Be", request.Keywords);
                Assert.Null(request.Sort);
                Assert.Equal("titlerank", saved.RequestData["Sort"]);
            }
        }

        // Enter で検索すると MainForm は編集中の条件を SourceProperty に戻す: 入力中の項目はそのまま残る
        [Fact]
        public void SearchingTheEditedConditionKeepsTheField()
        {
            using (Form form = new Form())
            {
                RequestEditor editor = new RequestEditor();
                form.Controls.Add(editor);
                form.Show();
                editor.SourceProperty = new SearchItemProperty();
                Control field = editor.FirstControl;
                field.Text = "Abbey Road";

                editor.SourceProperty = editor.ModifiedProperty;

                Assert.False(editor.Modified);
                Assert.Same(field, editor.FirstControl);
                Assert.False(field.IsDisposed);
                Assert.Equal("Abbey Road", field.Text);
            }
        }

        // 項目は BindingProxy で条件に結び付く: 値を入れると Value の変更を知らせる
        [Fact]
        public void BindingProxyAnnouncesASetValueAsValue()
        {
            Dictionary<string, string> requestData = new Dictionary<string, string>();
            List<string> changed = new List<string>();
            using (RequestEditor editor = new RequestEditor())
            {
                BindingProxy proxy = new BindingProxy(requestData, "Keywords", editor);
                proxy.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
                proxy.Value = "Abbey Road";
            }
            Assert.Equal("Abbey Road", requestData["Keywords"]);
            Assert.Equal(new[] { "Value" }, changed);
        }
    }
}
