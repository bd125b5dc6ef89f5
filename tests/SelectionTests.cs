/*
 * Checks the selection events and the content items of the shown user list.
 */
using System.Collections.Generic;
using PELDEBEX.Client.Framework.Business;
using Xunit;

namespace PELDEBEX.Client.Tests
{
    public class SelectionTests
    {
        [Fact]
        public void SelectingNodeRaisesPanelEventWithItsEntityAndSignedInUser()
        {
            using (var shown = new ShownPanel())
            {
                var events = new List<(object Sender, object Panel, IEntityItem Entity, UserItem Parent)>();
                shown.Panel.SelectedEntitiesChanged += (sender, panel, entities, parentEntity, type, item) =>
                    events.Add((sender, panel, Assert.Single(entities), (UserItem)parentEntity));

                shown.Tree.SelectedNode = shown.Node("Guests");
                // Setting SelectedNode already raised one event through OnAfterSelect, and this
                // call raises a second.
                shown.Panel.RaiseSelectedEntitiesChanged();

                Assert.Equal(2, events.Count);
                Assert.All(events, e =>
                {
                    Assert.Same(shown.Panel, e.Sender);
                    Assert.Same(shown.Panel, e.Panel);
                    // The entity is the role of the Guests node, and the parent entity is the
                    // signed-in user.
                    Assert.Same(shown.Node("Guests").RoleItem, e.Entity);
                    Assert.Equal(ShownPanel.Dave, e.Parent.Id);
                });
            }
        }

        [Fact]
        public void PanelContentItemsNeedOneSelectedAndHoldNoHistoryWithoutLicence()
        {
            using (var shown = new ShownPanel())
            {
                shown.Tree.SelectedNode = null;
                // With no node selected there are no content items; with a user selected the list
                // is empty, since LicenseServer grants no history feature.
                Assert.Null(shown.Panel.PanelContentItems);

                shown.Tree.SelectedNode = shown.Node("Bob Guest");
                Assert.Empty(shown.Panel.PanelContentItems);
            }
        }
    }
}
