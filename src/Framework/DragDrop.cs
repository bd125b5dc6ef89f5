using System;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;

namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// Called on a drop with the target control, the drop point in its client area and the
    /// dropped object.
    /// </summary>
    public delegate void DropActionHandler(Control target, Point location, object item);

    /// <summary>
    /// A type that other modules can drop onto a panel, with what a drop of it does.
    /// </summary>
    public class AddSupportedDropEventArgs : System.EventArgs
    {
        public Type ObjectType { get; set; }

        public int Priority { get; set; }

        public string SingluarName { get; set; }

        public string PluralName { get; set; }

        public DragDropEffects DropEffect { get; set; }

        public DropActionHandler DropAction { get; set; }
    }

    public enum DragDropAction
    {
        Drag
    }

    public enum DragDropPanelType
    {
        Single
    }

    public class StartDragEventArgs : System.EventArgs
    {
        public StartDragEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }
}
