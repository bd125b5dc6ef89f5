/*
 * Declares what a CtrlTreeView needs from its panel, along with the delegate types of panel
 * events. _LoadItems returns the tree to show for the given parent entity and relation. _DragItem
 * returns the data for a dragged node, or null for no drag.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Entity.EntityPanel.Types;
using PELDEBEX.Client.Framework.Main.BusinessPanel;

namespace PELDEBEX.Client.Framework.Entity.EntityPanel
{
    /// <summary>
    /// The panel that a CtrlTreeView calls back for its items and drags.
    /// </summary>
    public interface ITreeViewParent : ISinglePanel
    {
        IEntityItem ParentEntity { get; }

        EntityRelationType ParentRelation { get; }

        IItemTree _LoadItems(IEntityItem parentEntity, EntityRelationType parentRelation);

        DataObject _DragItem(object sender, StartDragEventArgs e);
    }

    /// <summary>
    /// Carries the selected entities, the panel's parent entity, and the type and value of the
    /// content item in view.
    /// </summary>
    public delegate void MultiEntityEventHandler(object sender, ISinglePanel panel,
        IList<IEntityItem> entities, IEntityItem parentEntity,
        ItemType contentItemType, Item contentItem);

    public delegate void ItemStateEventHandler(object sender, ISinglePanel panel,
        IDictionary<ItemButtonType, bool> buttonIfEnabled);

    public class PanelMenus
    {
    }

    public enum PanelLocation
    {
    }
}
