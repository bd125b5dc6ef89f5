// Stand-in for the DotNetMagic tree control, which is on no package registry: the members that
// the user list calls, on the Windows Forms TreeView.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public enum TreeBorderStyle
    {
        None
    }

    public class Node : TreeNode
    {
    }

    public class TreeControl : TreeView
    {
        public bool AutoEdit
        {
            get { return LabelEdit; }
            set { LabelEdit = value; }
        }

        public new TreeBorderStyle BorderStyle
        {
            get { return TreeBorderStyle.None; }
            set { base.BorderStyle = System.Windows.Forms.BorderStyle.None; }
        }

        /// <summary>
        /// A TreeView has one focused node, the selected one.
        /// </summary>
        public Node FocusNode
        {
            get { return SelectedNode; }
            set { SelectedNode = value; }
        }

        public new Node SelectedNode
        {
            get { return (Node)base.SelectedNode; }
            set { base.SelectedNode = value; }
        }

        // Kept for the callers; the TreeView draws with its own colours.
        public Color HotBackColor { get; set; }

        public Color HotForeColor { get; set; }

        public Color SelectedNoFocusBackColor { get; set; }
    }
}
