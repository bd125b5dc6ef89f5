/*
 * Checks drop registration through a module action: another control raises AddSupportedDrop with
 * registration data, and the tests expect the shown user list to register it on its tree, whose
 * Name is treeView. Drags are simulated by calling the tree's drag handlers with a DataObject.
 * Each action records its name, target, point and item in drops, so a test can see which
 * registration handled a drop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Entity.UserList;
using PELDEBEX.Library.FormLibrary;
using Xunit;

namespace PELDEBEX.Client.Tests
{
    public class DropTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so drops starts empty every time.
        /// </summary>
        private readonly List<string> drops = new List<string>();

        /// <summary>
        /// Never shown; it serves only to raise keys through the static registry it shares with the
        /// panel.
        /// </summary>
        private readonly BaseUserControl otherModule = new BaseUserControl();

        private void Register(Type objectType, int priority, DragDropEffects dropEffect, string name)
        {
            // The key reaches every handler registered at that moment, so each open panel gets the
            // registration.
            otherModule.RaiseSupportedEvent(ModuleHandler.AddSupportedDrop, otherModule,
                new AddSupportedDropEventArgs
                {
                    ObjectType = objectType,
                    Priority = priority,
                    DropEffect = dropEffect,
                    DropAction = (target, location, item) => drops.Add($"{name} {target.Name} {location} {item}"),
                });
        }

        /// <summary>
        /// Drags the object over the tree, then drops it at the tree's point (5, 7); returns the
        /// effect shown while dragging. The tree fills the form, so their points are the same.
        /// </summary>
        private static DragDropEffects DragAndDrop(ShownPanel shown, object item)
        {
            // DragEventArgs carries screen coordinates, which the drop handler converts back to
            // (5, 7) on the tree.
            Point screen = shown.Form.PointToScreen(new Point(5, 7));
            var e = new DragEventArgs(new DataObject(item), 0, screen.X, screen.Y,
                DragDropEffects.All, DragDropEffects.None);
            // Both handlers get the same args; the effect set while dragging over is what gets
            // returned.
            shown.Raise("OnDragOver", e);
            shown.Raise("OnDragDrop", e);
            return e.Effect;
        }

        [Fact]
        public void DropOfRegisteredTypeCallsItsAction()
        {
            using (var shown = new ShownPanel())
            {
                Register(typeof(Uri), 1, DragDropEffects.Link, "link");

                // The recorded item is the Uri's text, and the point is the tree's client point.
                Assert.Equal(DragDropEffects.Link, DragAndDrop(shown, new Uri("http://localhost/a")));
                Assert.Equal(new[] { "link treeView {X=5,Y=7} http://localhost/a" }, drops);
            }
        }

        [Fact]
        public void HigherPriorityWinsUnregisteredTypeAndDisposedPanelGetNothing()
        {
            using (var shown = new ShownPanel())
            using (var second = new ShownPanel())
            {
                Register(typeof(Uri), 1, DragDropEffects.Link, "low");
                Register(typeof(Uri), 2, DragDropEffects.Copy, "high");

                // Copy at priority 2 beats Link at 1. A string has no registration, so the next
                // drag shows None and records nothing.
                Assert.Equal(DragDropEffects.Copy, DragAndDrop(shown, new Uri("http://localhost/a")));
                Assert.Equal(DragDropEffects.None, DragAndDrop(shown, "text"));
                Assert.Equal(new[] { "high treeView {X=5,Y=7} http://localhost/a" }, drops);

                // After disposal, the string registration is expected to reach only the first
                // panel, and the second is expected to refuse both types.
                second.Panel.Dispose();
                Register(typeof(string), 1, DragDropEffects.Move, "after dispose");
                Assert.Equal(DragDropEffects.None, DragAndDrop(second, new Uri("http://localhost/b")));
                Assert.Equal(DragDropEffects.None, DragAndDrop(second, "text"));
                Assert.Equal(DragDropEffects.Move, DragAndDrop(shown, "text"));
                // Only the high-priority Uri drop and the string drop on the first panel were
                // recorded.
                Assert.Equal(2, drops.Count);
            }
        }
    }
}
