/*
 * Keeps a list of drop registrations for each control and hooks the control's drag events when its
 * first registration arrives. While a drag enters or moves over the control, FindDrop keeps the
 * registrations whose type the dragged data holds and picks the one with the highest Priority, and
 * the control shows that registration's effect. On a drop, the same choice calls its action with
 * the drop point in the control's client area and the dragged object. RemoveSupportedDrop deletes
 * the control's whole list and unhooks the handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.DragDrop;

namespace PELDEBEX.Client.DragDrop
{
    /// <summary>
    /// The drop types registered on each control: a drag over the control shows the effect of the
    /// matching registration of highest priority, and a drop calls its action.
    /// </summary>
    public static class Facade
    {
        private static readonly Dictionary<Control, List<AddSupportedDropEventArgs>> supportedDrops =
            new Dictionary<Control, List<AddSupportedDropEventArgs>>();

        public static void AddSupportedDrop(Control control, Type objectType, DragDropAction action,
            int priority, string singularName, string pluralName, DragDropEffects dropEffect,
            DropActionHandler dropAction)
        {
            // Handlers are attached only with a control's first registration, so later
            // registrations don't subscribe again and each drag event runs the handler once.
            if (!supportedDrops.TryGetValue(control, out var drops))
            {
                drops = new List<AddSupportedDropEventArgs>();
                supportedDrops.Add(control, drops);
                // DragEnter shares the DragOver handler, so the effect is set as soon as the drag
                // enters the control.
                control.DragEnter += Control_DragOver;
                control.DragOver += Control_DragOver;
                control.DragDrop += Control_DragDrop;
            }
            drops.Add(new AddSupportedDropEventArgs
            {
                ObjectType = objectType,
                Priority = priority,
                SingluarName = singularName,
                PluralName = pluralName,
                DropEffect = dropEffect,
                DropAction = dropAction,
            });
        }

        public static void RemoveSupportedDrop(Control control)
        {
            // Remove returns false for a control that was never registered, and then there are no
            // handlers to unhook.
            if (supportedDrops.Remove(control))
            {
                control.DragEnter -= Control_DragOver;
                control.DragOver -= Control_DragOver;
                control.DragDrop -= Control_DragDrop;
            }
        }

        private static AddSupportedDropEventArgs FindDrop(object control, IDataObject data)
        {
            // Indexing throws for a control with no entry, but handlers exist only while the entry
            // does. OrderByDescending is stable, so among equal priorities the earliest
            // registration wins. Example: registrations for Uri at priority 1 and 2 both match a
            // dragged Uri, and the one at 2 is returned.
            return supportedDrops[(Control)control]
                .Where(drop => data.GetDataPresent(drop.ObjectType))
                .OrderByDescending(drop => drop.Priority)
                .FirstOrDefault();
        }

        private static void Control_DragOver(object sender, DragEventArgs e)
        {
            // With no matching registration the effect is None, which refuses the drop.
            e.Effect = FindDrop(sender, e.Data)?.DropEffect ?? DragDropEffects.None;
        }

        private static void Control_DragDrop(object sender, DragEventArgs e)
        {
            var control = (Control)sender;
            AddSupportedDropEventArgs drop = FindDrop(control, e.Data);
            // e.X and e.Y are screen coordinates and are converted to the control's client area.
            // With no match, nothing is called.
            drop?.DropAction(control, control.PointToClient(new Point(e.X, e.Y)),
                e.Data.GetData(drop.ObjectType));
        }
    }
}
