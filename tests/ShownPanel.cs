/*
 * Fixture that builds the start form for Dave, shows it and pumps messages so the tree loads. It
 * finds nodes by their text and calls protected event handlers by reflection. Parallel tests are
 * off because UserDB, the login user and the action registry are static and shared.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELDEBEX.Client.Entity;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Business;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.Client.Tests
{
    /// <summary>
    /// The start's form, shown, with Dave Miller (Staff) signed in.
    /// </summary>
    internal sealed class ShownPanel : IDisposable
    {
        public static readonly Guid Dave = new Guid("05c868e2-ad60-4aa0-a162-29888071edb9");

        /// <summary>
        /// Field initialisers run before the constructor body, so the form exists and Dave is
        /// signed in before the casts below.
        /// </summary>
        public readonly Form Form = Program.Open(new[] { Dave.ToString() });

        public readonly CtrlUserList Panel;

        public readonly CtrlTreeView Tree;

        public ShownPanel()
        {
            Panel = (CtrlUserList)Form.Controls[0];
            Tree = (CtrlTreeView)Panel.Controls[0];
            Form.Show();
            // Processes pending messages, including the Load handler that fills the tree.
            Application.DoEvents();
        }

        public UserTreeItem Node(string text)
        {
            // Looks through the roles and their users. Single throws if no node, or more than one,
            // has the text.
            return Tree.Nodes.Cast<TreeNode>()
                .SelectMany(role => role.Nodes.Cast<TreeNode>().Prepend(role))
                .Cast<UserTreeItem>().Single(node => node.Text == text);
        }

        /// <summary>
        /// Calls the tree's handler of a mouse or drag event, as the window system would.
        /// </summary>
        public void Raise(string onEvent, EventArgs e)
        {
            // Finds the protected handler on Control by its exact name and calls it on the tree.
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Tree, new object[] { e });
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
