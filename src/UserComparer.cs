using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace PELDEBEX.Client.Entity
{
    /// <summary>
    /// Orders UserTreeItem entries for a tree sort; SortOrder is read on every call, so change it
    /// before re-sorting.
    /// </summary>
    public class UserComparer : System.Collections.IComparer
    {
        public System.Windows.Forms.SortOrder SortOrder;
        public UserComparer()
        {
            SortOrder = System.Windows.Forms.SortOrder.Ascending;
        }

        public int Compare(object x, object y)
        {
            // An argument not being exactly a UserTreeItem sorts before a UserTreeItem without
            // consulting SortOrder, so such entries stay first in both directions; two of them tie.
            if (x.GetType() != typeof(PELDEBEX.Client.Framework.Business.UserTreeItem))
            {
                return y.GetType() != typeof(PELDEBEX.Client.Framework.Business.UserTreeItem) ? 0 : -1;
            };

            if (y.GetType() != typeof(PELDEBEX.Client.Framework.Business.UserTreeItem))
            {
                return 1;
            };

            Framework.Business.UserTreeItem user1 = (Framework.Business.UserTreeItem)x;
            Framework.Business.UserTreeItem user2 = (Framework.Business.UserTreeItem)y;

            int result = 0;

            // Pairs of two User entries compare RoleItem.Name, and Customer pairs compare UserItem
            // text; any other combination leaves result at 0.
            if (user1.EntityType == ServerCluster.Object.EntityType.User && user2.EntityType == ServerCluster.Object.EntityType.User)
            {
                result = user1.RoleItem.Name.CompareTo(user2.RoleItem.Name);
            }
            else if (user1.EntityType == ServerCluster.Object.EntityType.Customer && user2.EntityType == ServerCluster.Object.EntityType.Customer)
            {
                result = user1.UserItem.ToString().CompareTo(user2.UserItem.ToString());
            }
            else if (user1.EntityType == ServerCluster.Object.EntityType.Customer && user2.EntityType == ServerCluster.Object.EntityType.User)
            {
                result = -1;
            }
            else if (user1.EntityType == ServerCluster.Object.EntityType.User && user2.EntityType == ServerCluster.Object.EntityType.Customer)
            {
                result = 1;
            };
            // Only the computed result is negated, so Descending reverses names and puts User
            // entries ahead of Customer entries.
            if (SortOrder != System.Windows.Forms.SortOrder.Ascending) return -(result);


            return result;
        }
    }
}
