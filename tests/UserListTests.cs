/*
 * Checks the tree of a shown panel: top-level nodes are roles in the asserted order, a role lists
 * customers before users, and the signed-in user's node is selected.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PELDEBEX.Client.Tests
{
    public class UserListTests
    {
        [Fact]
        public void ShowsEachRoleWithOrderedMembersAndSelectsSignedInUser()
        {
            // The using block disposes the panel once the checks finish.
            using (var shown = new ShownPanel())
            {
                Assert.Equal(new[] { "Administrators", "Staff", "Guests" },
                    shown.Tree.Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal(new[] { "Acme Supplies", "Zeta Traders", "Dave Miller", "Carol Smith" },
                    shown.Node("Staff").Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Same(shown.Node("Dave Miller"), shown.Tree.SelectedNode);
            }
        }
    }
}
