/*
 * Tests UserComparer on tree items. Customers sort ahead of users, customers are ordered by name,
 * and a role item sorts ahead of any user item. Setting SortOrder to Descending flips the item
 * comparisons but leaves the role-before-user result as it is.
 */
using System.Windows.Forms;
using PELDEBEX.Client.Entity;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.ServerCluster.Object;
using Xunit;

namespace PELDEBEX.Client.Tests
{
    public class UserComparerTests
    {
        [Fact]
        public void OrdersCustomersFirstByNameAndReversesOnDescending()
        {
            var role = new RoleItem { Name = "Staff" };
            var user = new UserTreeItem(new UserItem { Name = "Dave", EntityType = EntityType.User }) { RoleItem = role };
            var acme = new UserTreeItem(new UserItem { Name = "Acme", EntityType = EntityType.Customer }) { RoleItem = role };
            var zeta = new UserTreeItem(new UserItem { Name = "Zeta", EntityType = EntityType.Customer }) { RoleItem = role };
            var comparer = new UserComparer();

            Assert.True(comparer.Compare(acme, user) < 0);
            Assert.True(comparer.Compare(user, zeta) > 0);
            Assert.True(comparer.Compare(acme, zeta) < 0);
            // Two users with different names compare equal, so here only customers are ordered by
            // name.
            Assert.Equal(0, comparer.Compare(user, new UserTreeItem(new UserItem { Name = "Carol", EntityType = EntityType.User }) { RoleItem = role }));
            // A role compared with a user gives exactly -1 or 1, depending only on which argument
            // is the role.
            Assert.Equal(-1, comparer.Compare(role, user));
            Assert.Equal(1, comparer.Compare(user, role));
            Assert.Equal(0, comparer.Compare(role, role));

            comparer.SortOrder = SortOrder.Descending;
            Assert.True(comparer.Compare(acme, user) > 0);
            Assert.True(comparer.Compare(acme, zeta) > 0);
            // Even when descending, a role still yields -1 against a user.
            Assert.Equal(-1, comparer.Compare(role, user));
        }
    }
}
