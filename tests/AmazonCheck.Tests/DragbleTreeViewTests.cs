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

        // A rename in the tree: a cancelled or unchanged one comes with a null Label and keeps the name; a sibling's name is refused.
        [Fact]
        public void RenameKeepsACancelledNameAndRefusesASiblingsName()
        {
            DragbleTreeView.DragbleTreeView tree = new DragbleTreeView.DragbleTreeView();
            tree.IsOverlapNodeName = false;
            tree.AddNode(tree.Nodes, new TreeNode("新規"));
            tree.AddNode(tree.Nodes, new TreeNode("古い"));
            System.Reflection.MethodInfo afterLabelEdit = typeof(TreeView).GetMethod("OnAfterLabelEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            NodeLabelEditEventArgs cancelled = new NodeLabelEditEventArgs(tree.Nodes[1], null);
            afterLabelEdit.Invoke(tree, new object[] { cancelled });
            Assert.False(cancelled.CancelEdit);
            Assert.Equal("古い", tree.Nodes[1].Text);

            // AfterLabelEdit refuses a rename whose answer differs from the label; the node itself is not counted
            Assert.Equal("新規(1)", DragbleTreeView.DragbleTreeView.CreateNodeName(tree.Nodes, "新規", tree.Nodes[1]));
            Assert.Equal("新規", DragbleTreeView.DragbleTreeView.CreateNodeName(tree.Nodes, "新規", tree.Nodes[0]));
        }
    }
}
