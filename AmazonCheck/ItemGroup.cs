/*
 * Groups child tree nodes and fans each operation out to them. Update, CancelUpdate and
 * UpdateCheck are forwarded to every child in node order, with each child node cast to ItemBase. A
 * group can be deleted, moved, sorted and given children.
 */
using System;
using System.Windows.Forms;

namespace AmazonCheck
{
    public class ItemGroup : ItemBase
    {
        public ItemGroup()
        {
        }

        public override string ImageKey
        {
            get
            {
                return "Group";
            }
        }


        public override void Update()
        {
            foreach (TreeNode o in this.TreeNode.Nodes)
            {
                ((ItemBase)o).Update();
            }
        }
        public override void CancelUpdate()
        {
            foreach (TreeNode o in this.TreeNode.Nodes)
            {
                ((ItemBase)o).CancelUpdate();
            }
        }

        public override void UpdateCheck(NewReleaseFolder newReleaseFolder)
        {
            foreach (TreeNode o in this.TreeNode.Nodes)
            {
                ((ItemBase)o).UpdateCheck(newReleaseFolder);
            }
        }

        /// <summary>
        /// Stops at the first child that reports a check was started, so later children wait for a
        /// later call; with children A and B, if A returns true, B is not asked this time.
        /// </summary>
        public override bool AutoUpdateCheck(NewReleaseFolder newReleaseFolder, TimeSpan span, bool defCheck)
        {
            foreach (TreeNode o in this.TreeNode.Nodes)
            {
                if (((ItemBase)o).AutoUpdateCheck(newReleaseFolder, span, defCheck))
                {
                    return true;
                }
            }
            return false;
        }
        public override bool CanDelete
        {
            get { return true; }
        }
        public override bool CanMove
        {
            get { return true; }
        }
        public override bool CanSort
        {
            get { return true; }
        }
        public override bool CanInsertChild
        {
            get { return true; }
        }
    }
}
