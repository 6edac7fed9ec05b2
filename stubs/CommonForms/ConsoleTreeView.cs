// Stand-in for the console framework's ConsoleTreeView: the navigator tree; choosing the node at a
// registered path (node Names joined by '|') calls that path's delegate.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class ConsoleTreeView : TreeView
    {
        public delegate void TreeViewDelegate();

        private readonly Dictionary<string, TreeViewDelegate> callbacks = new Dictionary<string, TreeViewDelegate>();

        public void SetCallback(string path, TreeViewDelegate callback)
        {
            callbacks[path] = callback;
        }

        /// <summary>The node's path: the Names (or Texts, where a Name is empty) from the root, joined by '|'.</summary>
        public static string PathOf(TreeNode node)
        {
            string path = string.IsNullOrEmpty(node.Name) ? node.Text : node.Name;
            for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
                path = (string.IsNullOrEmpty(parent.Name) ? parent.Text : parent.Name) + "|" + path;
            return path;
        }

        /// <summary>Calls the delegate of the node's path; false when none is registered.</summary>
        public bool InvokeCallback(TreeNode node)
        {
            TreeViewDelegate callback;
            if (node == null || !callbacks.TryGetValue(PathOf(node), out callback))
                return false;
            callback();
            return true;
        }

        // A mouse click calls the node's delegate (also when it is selected already); a selection
        // made otherwise (keys, code) calls it from AfterSelect.
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button == MouseButtons.Left && e.Node.Bounds.Contains(e.Location))
                InvokeCallback(e.Node);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (e.Action != TreeViewAction.ByMouse)
                InvokeCallback(e.Node);
        }
    }
}
