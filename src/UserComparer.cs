/*
 * Orders tree items for a sorted view: user entries rank by their role name, and customer entries
 * by the text of their user item. In ascending order, customers come before users. The whole
 * result flips when SortOrder is anything other than Ascending, which the constructor sets as the
 * default.
 */
using System.Collections;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Entity
{
    public class UserComparer : IComparer
    {
        /// <summary>
        /// This is read on every Compare call, so any value besides Ascending (None included)
        /// reverses the order.
        /// </summary>
        public SortOrder SortOrder;
        public UserComparer()
        {
            SortOrder = SortOrder.Ascending;
        }

        public int Compare(object x, object y)
        {
            // An argument not being exactly a UserTreeItem sorts before a UserTreeItem without
            // consulting SortOrder, so such entries stay first in both directions; two of them tie.
            if (x.GetType() != typeof(UserTreeItem))
            {
                return y.GetType() != typeof(UserTreeItem) ? 0 : -1;
            }

            if (y.GetType() != typeof(UserTreeItem))
            {
                return 1;
            }

            UserTreeItem user1 = (UserTreeItem)x;
            UserTreeItem user2 = (UserTreeItem)y;

            int result = 0;

            // A pair where either EntityType is neither User nor Customer leaves result at 0, so
            // those items tie.
            if (user1.EntityType == EntityType.User && user2.EntityType == EntityType.User)
            {
                result = user1.RoleItem.Name.CompareTo(user2.RoleItem.Name);
            }
            else if (user1.EntityType == EntityType.Customer && user2.EntityType == EntityType.Customer)
            {
                result = user1.UserItem.ToString().CompareTo(user2.UserItem.ToString());
            }
            else if (user1.EntityType == EntityType.Customer && user2.EntityType == EntityType.User)
            {
                result = -1;
            }
            else if (user1.EntityType == EntityType.User && user2.EntityType == EntityType.Customer)
            {
                result = 1;
            }
            // Only typed pairs are negated here. For example, Customer against User gives -1,
            // which becomes 1 when descending. The early returns above are never reversed.
            if (SortOrder != SortOrder.Ascending) return -result;

            return result;
        }
    }
}
