using System.Drawing;
using Crownwood.DotNetMagic.Controls;

namespace PELDEBEX.Library.FormLibrary
{
    public static class Common
    {
        /// <summary>
        /// The node at the point, or null. ifScreenPoint tells that x and y are screen
        /// coordinates rather than the tree's client coordinates.
        /// </summary>
        public static Node FindTreeNode(TreeControl tree, int x, int y, bool ifScreenPoint)
        {
            Point point = ifScreenPoint ? tree.PointToClient(new Point(x, y)) : new Point(x, y);
            return (Node)tree.GetNodeAt(point);
        }
    }
}
