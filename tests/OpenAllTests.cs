/*
 * Checks that a left mouse-up over a node raises OpenAll with the clicked user or role and a
 * permission flag, and that UserDB's level comparisons need a strictly greater level. Dave is
 * signed in with the Staff role.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Framework.Entity.UserList;
using PELDEBEX.Client.Framework.Entity.UserList.EventArgs;
using PELDEBEX.Library.FormLibrary;
using Xunit;

namespace PELDEBEX.Client.Tests
{
    public class OpenAllTests
    {
        [Fact]
        public void MouseUpOverUserOrRoleRaisesOpenAllWithPermissionFlag()
        {
            using (var shown = new ShownPanel())
            using (var otherModule = new BaseUserControl())
            {
                var received = new List<UserSelectedEventArgs>();
                // Passing false keeps any handlers the panel has under the key.
                otherModule.AddSupportedAction(EventAction.OpenAll, (key, sender, e) =>
                {
                    received.Add((UserSelectedEventArgs)e);
                    return null;
                }, false);
                // Clicks are simulated by calling OnMouseUp with tree client coordinates.
                Action<Point> mouseUp = point => shown.Raise("OnMouseUp",
                    new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));

                // Two pixels inside a node's bounds lands on that node.
                mouseUp(Point.Add(shown.Node("Alice Admin").Bounds.Location, new Size(2, 2)));
                mouseUp(Point.Add(shown.Node("Guests").Bounds.Location, new Size(2, 2)));
                // A point near the bottom left, below the nodes, hits nothing, so no third event
                // is expected.
                mouseUp(new Point(2, shown.Tree.ClientSize.Height - 2));

                Assert.Equal(2, received.Count);
                Assert.Same(shown.Node("Alice Admin").UserItem, received[0].UserItem);
                // Alice's role doesn't rank below Staff, so no permission; Guests does, so it is
                // allowed.
                Assert.False(received[0].IfAllow);
                Assert.Same(shown.Node("Guests").RoleItem, received[1].RoleItem);
                Assert.True(received[1].IfAllow);
            }
        }

        [Fact]
        public void LevelRulesNeedAGreaterLevel()
        {
            // Open loads the data file into the static UserDB and signs Dave in; the form is
            // disposed afterwards.
            using (Program.Open(new[] { ShownPanel.Dave.ToString() }))
            {
                Guid alice = new Guid("3ebca28f-bdb0-4e63-b810-461e69066b11");
                Guid carol = new Guid("3661bed5-3d9a-4c58-be22-6480fe71d7ed");
                Guid bob = new Guid("30898b98-8899-4152-b30c-0e2254c16442");
                Assert.True(UserDB.IfHigherUserLevel(ShownPanel.Dave, bob));
                // Carol's role isn't below Dave's, so false; an equal level never counts as
                // higher.
                Assert.False(UserDB.IfHigherUserLevel(ShownPanel.Dave, carol));
                Assert.False(UserDB.IfHigherUserLevel(ShownPanel.Dave, alice));

                Guid staff = UserDB.RoleFromUserId(ShownPanel.Dave).RoleId;
                Assert.True(UserDB.IfHigherRoleLevel(staff, UserDB.RoleFromUserId(bob).RoleId));
                Assert.False(UserDB.IfHigherRoleLevel(staff, staff));
                Assert.False(UserDB.IfHigherRoleLevel(staff, UserDB.RoleFromUserId(alice).RoleId));
            }
        }
    }
}
