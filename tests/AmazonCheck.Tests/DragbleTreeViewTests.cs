using System.Windows.Forms;
using Xunit;

namespace AmazonCheck.Tests
{
    public class DragbleTreeViewTests
    {
        // MainForm's request tree does not allow two siblings of one name: an added request gets "(n)".
        [Fact]
        public void InsertNodeNumbersSameNamedSiblings()
        {
            DragbleTreeView.DragbleTreeView tree = new DragbleTreeView.DragbleTreeView();
            tree.IsOverlapNodeName = false;
            tree.AddNode(tree.Nodes, new TreeNode("新規"));
            tree.InsertNode(tree.Nodes, 0, new TreeNode("新規"));
            tree.AddNode(tree.Nodes, new TreeNode("新規"));

            Assert.Equal("新規(1)", tree.Nodes[0].Text);
            Assert.Equal("新規", tree.Nodes[1].Text);
            Assert.Equal("新規(2)", tree.Nodes[2].Text);

            tree.AddNode(tree.Nodes, new TreeNode("{新規}"));
            tree.AddNode(tree.Nodes, new TreeNode("{新規}"));
            Assert.Equal("{新規}(1)", tree.Nodes[4].Text);
        }
    }
}
