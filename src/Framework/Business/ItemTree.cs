using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Framework.Business
{
    /// <summary>
    /// A tree node that stands for an entity; two nodes are equal when they stand for the same
    /// entity.
    /// </summary>
    public class ItemTreeNode : Node
    {
        public ItemTreeNode(IEntityItem entity)
        {
            Entity = entity;
        }

        public IEntityItem Entity { get; }

        public override bool Equals(object obj)
        {
            return obj is ItemTreeNode node && Equals(Entity, node.Entity);
        }

        public override int GetHashCode()
        {
            return Entity.GetHashCode();
        }
    }

    /// <summary>
    /// The node of a role, or of a user, which carries the user's role too.
    /// </summary>
    public class UserTreeItem : ItemTreeNode
    {
        public UserTreeItem(UserItem userItem) : base(userItem)
        {
            UserItem = userItem;
            Text = userItem.Name;
        }

        public UserTreeItem(RoleItem roleItem) : base(roleItem)
        {
            RoleItem = roleItem;
            Text = roleItem.Name;
        }

        public UserItem UserItem { get; }

        public RoleItem RoleItem { get; set; }

        public EntityType EntityType => Entity.EntityType;
    }

    public interface IItemTree
    {
        IList<ItemTreeNode> Nodes { get; }

        ItemTreeNode GetItem(ItemTreeNode item);
    }

    public class ItemTree : IItemTree
    {
        public IList<ItemTreeNode> Nodes { get; } = new List<ItemTreeNode>();

        /// <summary>
        /// The node of this tree equal to the one given, searching children too, else null.
        /// </summary>
        public ItemTreeNode GetItem(ItemTreeNode item)
        {
            return Find(Nodes, item);
        }

        private static ItemTreeNode Find(IEnumerable nodes, ItemTreeNode item)
        {
            foreach (TreeNode node in nodes)
            {
                ItemTreeNode found = item.Equals(node) ? (ItemTreeNode)node : Find(node.Nodes, item);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
