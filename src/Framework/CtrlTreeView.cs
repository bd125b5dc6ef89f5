/*
 * Tree control that gets its nodes, drag data and entity context from the panel in ParentPanel, so
 * ParentPanel must be set before loading, selecting, focusing or dragging. LoadItems replaces the
 * shown roots with those of the tree that the panel returns and keeps that tree in BindItemTree.
 * Selection changes and focus raise the panel events with the selected entity and the panel's
 * parent entity.
 */
using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Entity.EntityPanel;
using PELDEBEX.Client.Framework.Entity.EntityPanel.Types;

namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// A tree of entities that takes its items and drags from its ParentPanel.
    /// </summary>
    public class CtrlTreeView : TreeControl
    {
        public ITreeViewParent ParentPanel { get; set; }

        public IItemTree BindItemTree { get; private set; }

        /// <summary>
        /// The selected node's entity, or none.
        /// </summary>
        public IEntityItem[] SelectedEntities => SelectedNode is ItemTreeNode node
            ? new[] { node.Entity }
            : Array.Empty<IEntityItem>();

        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscriber doesn't
        /// throw.
        /// </summary>
        public event MultiEntityEventHandler SelectedEntitiesChanged = delegate { };
        public event MultiEntityEventHandler PanelReceiveFocus = delegate { };

        public void LoadItems()
        {
            BindItemTree = ParentPanel._LoadItems(ParentPanel.ParentEntity, ParentPanel.ParentRelation);
            // Clearing first keeps a reload from adding the roots twice.
            Nodes.Clear();
            foreach (ItemTreeNode node in BindItemTree.Nodes)
            {
                // The same node objects are added, so changes to the shown nodes show up in
                // BindItemTree too.
                Nodes.Add(node);
            }
        }

        /// <summary>
        /// ifRaiseEvent true raises SelectedEntitiesChanged now with the current selection.
        /// </summary>
        public void RaiseSelectedEntitiesChanged(bool ifRaiseEvent)
        {
            if (ifRaiseEvent)
            {
                RaiseEntityEvent(SelectedEntitiesChanged);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // Every selection change raises SelectedEntitiesChanged at once.
            RaiseSelectedEntitiesChanged(true);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            RaiseEntityEvent(PanelReceiveFocus);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            // The panel builds the drag data, and a null from it cancels the drag.
            DataObject data = ParentPanel._DragItem(this, new StartDragEventArgs((Node)e.Item));
            if (data != null)
            {
                DoDragDrop(data, DragDropEffects.All);
            }
        }

        private void RaiseEntityEvent(MultiEntityEventHandler handler)
        {
            // The selection goes out as zero or one entity, with ItemType None and no content
            // item.
            handler(this, ParentPanel, SelectedEntities, ParentPanel.ParentEntity, ItemType.None, null);
        }
    }
}
