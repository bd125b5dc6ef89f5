using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Access.Cache.Shared
{
    /// <summary>
    /// The shared cache of roles and their users, read from the data file.
    /// </summary>
    public static class UserDB
    {
        private static readonly List<RoleItem> roles = new List<RoleItem>();

        private static readonly List<UserItem> users = new List<UserItem>();

        private static readonly Dictionary<Guid, RoleItem> userRoles = new Dictionary<Guid, RoleItem>();

        public static void Load(string path)
        {
            roles.Clear();
            users.Clear();
            userRoles.Clear();
            foreach (XElement roleElement in XDocument.Load(path).Root.Elements("Role"))
            {
                var role = new RoleItem
                {
                    RoleId = (Guid)roleElement.Attribute("Id"),
                    Name = (string)roleElement.Attribute("Name"),
                    Level = (int)roleElement.Attribute("Level"),
                };
                roles.Add(role);
                foreach (XElement userElement in roleElement.Elements("User"))
                {
                    var user = new UserItem
                    {
                        Id = (Guid)userElement.Attribute("Id"),
                        Name = (string)userElement.Attribute("Name"),
                        EntityType = (EntityType)Enum.Parse(typeof(EntityType),
                            (string)userElement.Attribute("Type")),
                    };
                    users.Add(user);
                    userRoles.Add(user.Id, role);
                }
            }
        }

        /// <summary>
        /// A new tree: one node per role in file order, each holding its users' nodes in the
        /// comparer's order; ties keep file order.
        /// </summary>
        public static IItemTree Clone(IComparer comparer)
        {
            var tree = new ItemTree();
            foreach (RoleItem role in roles)
            {
                var roleNode = new UserTreeItem(role);
                IEnumerable<UserTreeItem> userNodes = users
                    .Where(user => userRoles[user.Id] == role)
                    .Select(user => new UserTreeItem(user) { RoleItem = role })
                    .OrderBy(node => (object)node, Comparer<object>.Create(comparer.Compare));
                roleNode.Nodes.AddRange(userNodes.ToArray());
                tree.Nodes.Add(roleNode);
            }
            return tree;
        }

        public static UserItem CurrentUser()
        {
            return users.First(user => user.Id == Global.Global.LoginUserId);
        }

        public static RoleItem RoleFromUserId(Guid userId)
        {
            return userRoles[userId];
        }

        /// <summary>
        /// Whether the first role's Level is greater than the second's.
        /// </summary>
        public static bool IfHigherRoleLevel(Guid roleId1, Guid roleId2)
        {
            return roles.First(role => role.RoleId == roleId1).Level
                > roles.First(role => role.RoleId == roleId2).Level;
        }

        /// <summary>
        /// Whether the first user's role has a greater Level than the second user's.
        /// </summary>
        public static bool IfHigherUserLevel(Guid userId1, Guid userId2)
        {
            return RoleFromUserId(userId1).Level > RoleFromUserId(userId2).Level;
        }
    }
}
