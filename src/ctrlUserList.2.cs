/*
 * Shows users and groups from the shared user cache in a tree view that fills this control. The
 * constructors build the tree, subscribe to its events and register a drop-registration action, in
 * that order. On Load the tree is filled and the current user's node is selected. A mouse-up on a
 * node raises a "UserSelected" event that says whether the logged-in user or their group ranks
 * higher than the clicked entry. Tree selection changes are re-raised with this control as the
 * panel. Most panel and menu interface members return fixed defaults or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Controls;

using PELDEBEX.Library.Exceptions;
using PELDEBEX.Library.WindowsAPI;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.Client.Library.InfoCache.Localization;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Entity.EntityPanel.Types;
using PELDEBEX.Client.Framework.Entity.UserList.EventArgs;
using PELDEBEX.Client.Framework.Main.BusinessPanel;

using PELDEBEX.Client.Access;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Access.Proxy;
using Shared = PELDEBEX.Client.Access.Cache.Shared;

using PELDEBEX.Client.DragDrop;

using PELDEBEX.Client.Global;

using PELDEBEX.Client.Icon;

using PELDEBEX.Library.FormLibrary;

using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.SplitContainer;
using PELDEBEX.Client.Framework.Menu;


namespace PELDEBEX.Client.Entity
{
    [ModuleAttribute("Entity.UserList.Modules.ctrlUserList", AllowMultipleInstances = true)]
    public class ctrlUserList : BaseUserControl, ITreeViewParent
    {
        /// <summary>
        /// Sort order for the tree's items; created ascending in initControls and passed to the
        /// cache clone in _LoadItems.
        /// </summary>
        private UserComparer m_comparer;
        /// <summary>
        /// Set only by the constructor that takes a parent; it stays null with the parameterless
        /// constructor.
        /// </summary>
        private ITabPanel m_parentPanel;
        private ctrlTreeView m_tvwList;
        private System.ComponentModel.IContainer components = null;
        private IClientImpl m_server = ServerProvider.Server;

        public UserComparer Comparer { get { return m_comparer; } }

        #region Constructors(1) Destructors(1) Methods(4) **********

        public ctrlUserList()
        {
            InitializeComponent();

            // Must run before initEvents and RegisterHandlers, because both use m_tvwList, which
            // is null until initControls creates it.
            initControls();

            initEvents();

            // Runs last so that drop registrations arriving through the action find the tree
            // already built.
            RegisterHandlers();
        }

        public ctrlUserList(ITabPanel parent)
        {
            InitializeComponent();

            m_parentPanel = parent;

            initControls();

            initEvents();

            RegisterHandlers();
        }

        private void initControls()
        {
            // Layout is suspended while the tree is configured and added; the finally block
            // resumes it even if setup throws, and passing false skips an immediate layout pass.
            SuspendLayout();

            try
            {
                m_tvwList = new ctrlTreeView();

                m_tvwList.AllowDrop = true;
                m_tvwList.AutoEdit = false;
                m_tvwList.BorderStyle = TreeBorderStyle.None;
                m_tvwList.Dock = DockStyle.Fill;
                m_tvwList.FocusNode = null;
                m_tvwList.HotBackColor = System.Drawing.Color.Empty;
                m_tvwList.HotForeColor = System.Drawing.Color.Empty;
                m_tvwList.Location = new Point(0, 0);
                m_tvwList.Name = "m_tvwList";
                m_tvwList.SelectedNode = null;
                m_tvwList.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
                m_tvwList.Size = new Size(192, 240);
                m_tvwList.TabIndex = 0;

                this.Controls.Add(m_tvwList);

                // Gives the tree a reference back to this control, which implements
                // ITreeViewParent.
                m_tvwList.ParentPanel = this;

                m_tvwList.ImageList = PELDEBEX.Client.Icon.ControlIconList.ImageList;

                m_comparer = new UserComparer();
                m_comparer.SortOrder = SortOrder.Ascending;

                // Reading Handle forces the tree's native window to be created so the
                // double-buffer extended style can be applied to it at once.
                DoubleBuffer.setExStyles(m_tvwList.Handle, DoubleBuffer.LVS_EX.LVS_EX_DOUBLEBUFFER);
            }
            finally
            {
                ResumeLayout(false);
            }
        }

        public void initEvents()
        {
            // The tree is filled in the Load handler, not in the constructor.
            this.Load += new EventHandler(ctrlUserList_Load);

            m_tvwList.MouseUp += new MouseEventHandler(m_tvwList_MouseUp);

            m_tvwList.SelectedEntitiesChanged += new MultiEntityEventHandler(m_tvwList_SelectedEntitiesChanged);

            m_tvwList.PanelReceiveFocus += new MultiEntityEventHandler(m_tvwList_PanelReceiveFocus);

            // These events start with empty delegates and their handlers here are empty, so
            // raising them never fails on null.
            DoubleClickEntity += new MultiEntityEventHandler(ctrlUserList_DoubleClickEntity);

            ItemStateChanged += new ItemStateEventHandler(ctrlUserList_ItemStateChanged);

            JumpToEntity += new MultiEntityEventHandler(ctrlUserList_JumpToEntity);
        }

        public override void RegisterHandlers()
        {
            base.RegisterHandlers();

            // Maps the action key to onAddSupportedDrop, so a drop type can be registered with
            // this panel by key.
            AddSupportedAction("Entity.UserList.SupportedKeys.AddSupportedDrop", onAddSupportedDrop);
        }

        private EventArgs onAddSupportedDrop(string key, object sender, EventArgs e)
        {
            // The cast assumes callers pass AddSupportedDropEventArgs; any other EventArgs type
            // throws InvalidCastException.
            AddSupportedDropEventArgs args = (AddSupportedDropEventArgs)e;

            addSupportedDrop(args);
            // The action produces no result, so null is returned.
            return null;
        }

        public void addSupportedDrop(AddSupportedDropEventArgs args)
        {
            // Registers the drop type for m_tvwList with the Facade; Dispose removes these
            // registrations.
            Facade.addSupportedDrop(m_tvwList, args.ObjectType, args.Priority, args.SingluarName, args.PluralName, args.DropEffect, args.DropAction);
        }

        /// <summary>
        /// Ignores both arguments and returns a clone of the shared user cache made with
        /// m_comparer, so the items come back in the comparer's ascending order.
        /// </summary>
        public IItemTree _LoadItems(IEntityItem parentEntity, EntityRelationType parentRelation)
        {
            return Shared.UserDB.Clone(m_comparer);
        }

        #endregion Methods

        #region IDisposable Members **********

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drop registrations for the tree are removed before the control is torn down,
                // pairing with addSupportedDrop.
                Facade.removeSupportedDrop(m_tvwList);

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code **********

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlUserList
            // 
            this.Name = "ctrlUserList";
            this.Size = new System.Drawing.Size(192, 240);
            this.ResumeLayout(false);

        }

        void ctrlUserList_Load(object sender, EventArgs e)
        {
            // The null parent and None relation match what ParentEntity and ParentRelation report.
            m_tvwList.loadItems(null, EntityRelationType.None);

            UserItem user = Shared.UserDB.CurrentUser();
            // Wraps the current user in a UserTreeItem only to look up the node bound to that user
            // in the loaded tree.
            ItemTreeNode item = m_tvwList.BindItemTree.GetItem(new UserTreeItem(user));

            m_tvwList.SelectedNode = item;
        }

        void m_tvwList_MouseUp(object sender, MouseEventArgs e)
        {
            // Finds the node under the mouse position; a click on empty space raises nothing.
            Node node = Common.findTreeNode(m_tvwList, e.X, e.Y, false);

            if (node == null)
                return;

            // The cast assumes every node in this tree is a UserTreeItem, whether it holds a user
            // or a group.
            UserTreeItem userNode = (UserTreeItem)node;

            EntityBase entity = userNode.Entity;

            if (entity.EntityType == EntityType.User)
            {
                // For a user entry, compares the logged-in user's level with the clicked user's
                // level.
                bool ifHigherUserLevel = Shared.UserDB.IfHigherUserLevel(PELDEBEX.Client.Global.Global.LoginUserId, userNode.UserItem.Id);

                RaiseSupportedEvent("Entity.UserList.EventKeys.UserSelected", this, new UserSelectedEventArgs(userNode.UserItem, ifHigherUserLevel));
            }
            else
            {
                // For any other entry the node is treated as a group: the logged-in user's group
                // is looked up and compared with the clicked group.
                bool ifHigherUserLevel = Shared.UserDB.IfHigherGroupLevel(Shared.UserDB.GroupFromUserId(PELDEBEX.Client.Global.Global.LoginUserId).GroupId
                    , userNode.GroupItem.GroupId);

                // Both branches raise the same event key; only the item (user or group) and the
                // rank flag differ.
                RaiseSupportedEvent("Entity.UserList.EventKeys.UserSelected", this, new UserSelectedEventArgs(userNode.GroupItem, ifHigherUserLevel));
            }
        }

        #endregion

        #region ITreeViewParent Members

        public IEntityItem ParentEntity
        {
            get { return null; }
        }

        /// <summary>
        /// Auto-property; nothing in this control reads or sets it.
        /// </summary>
        public PanelLocation PanelLocation { get; set; }
        public EntityRelationType ParentRelation
        {
            get { return EntityRelationType.None; }
        }

        #endregion

        #region ISinglePanel Members

        public PanelMenus PanelMenus
        {
            get
            {
                // A new, empty menu set is built on every read.
                return new PanelMenus();
            }
        }

        public IList<ItemType> PanelContentItems
        {
            get
            {
                // Content items exist only when exactly one entity is selected; with none or
                // several, null is returned.
                if (m_tvwList.SelectedEntities.Length != 1)
                    return null;

                IList<ItemType> itemTypes = new List<ItemType>();

                // If the content browser feature is off, an empty list is returned rather than
                // null.
                if (PELDEBEX.Client.Global.Global.IsEnabled(ClientFeatureType.ContentBrowser))
                    itemTypes.Add(ItemType.Other);

                return itemTypes;
            }
        }

        public IDictionary<EntityType, IList<EntityRelationType>> ChildPanelRelations
        {
            // A new, empty dictionary on every read, so this panel declares no child panels.
            get { return new Dictionary<EntityType, IList<EntityRelationType>>(); }
        }

        public EntityType ChildPanelDefaultEntityType
        {
            get { return EntityType.None; }
        }

        public EntityRelationType ChildPanelDefaultRelationType
        {
            get { return EntityRelationType.None; }
        }

        public void LoadItems(IEntityItem parentEntity, EntityRelationType parentRelation)
        {
        }

        #endregion

        #region MultiEntityEvents Members

        /// <summary>
        /// open multi-entity
        /// </summary>
        public event MultiEntityEventHandler OpenEntities = delegate { };

        /// <summary>
        /// delete multi-entity handler
        /// </summary>
        public event MultiEntityEventHandler DeleteEntities = delegate { };

        /// <summary>
        /// panel gets focus event
        /// </summary>
        public event MultiEntityEventHandler PanelReceiveFocus = delegate { };

        /// <summary>
        /// selecte entities
        /// </summary>
        public void SelectItems(IEntityItem[] entities)
        {
        }

        #endregion

        #region MenuAction Members

        public bool IfVisible(ISinglePanel panel)
        {
            return false;
        }

        public bool ClickItem(object itemTag)
        {
            return false;
        }

        #endregion

        #region ISinglePanel Events

        public event MultiEntityEventHandler DoubleClickEntity = delegate { };

        #endregion

        #region ISinglePanel Members

        public void RaiseItemStateChanged()
        {
        }

        public void SwitchItems(IEntityItem entityItem)
        {
        }

        #endregion

        #region ISinglePanel Events

        public event ItemStateEventHandler ItemStateChanged = delegate { };

        #endregion

        #region ISinglePanel Members

        public void ReloadItems()
        {
        }

        public EntityType PanelEntityType
        {
            get { return EntityType.User; }
        }

        #endregion

        #region MultiEntityEvents Members

        public event MultiEntityEventHandler JumpToEntity = delegate { };

        #endregion

        #region ISinglePanel Members

        public void FocusPanel()
        {
        }

        public void SetWidth()
        {
        }

        public void RaiseSelectedEntitiesChanged()
        {
            // Forwards to the tree with true, letting the tree raise its selection event, which
            // m_tvwList_SelectedEntitiesChanged then re-raises.
            m_tvwList.raiseSelectedEntitiesChanged(true);
        }

        /// <summary>
        /// Despite its name, this overload only expands every node already loaded; the two-argument
        /// LoadItems does nothing.
        /// </summary>
        public void LoadItems(IEntityItem parentEntity)
        {
            m_tvwList.ExpandAll();
        }

        #endregion

        #region MultiEntityEvents Members

        /// <summary>
        /// Unlike the other events, this one has no empty default delegate, so it is null until
        /// someone subscribes and must be checked before raising.
        /// </summary>
        public event MultiEntityEventHandler SelectedEntitiesChanged;

        #endregion

        #region ISinglePanel Events

        private void ctrlUserList_DoubleClickEntity(object sender, ISinglePanel panel, IEntityItem[] entities, IEntityItem parentEntity)
        {
        }

        #endregion

        #region ISinglePanel Events

        private void ctrlUserList_ItemStateChanged(object sender, ISinglePanel panel, IDictionary<ItemButtonType, bool> itemStates)
        {
        }

        #endregion

        #region ISinglePanel Events

        private void ctrlUserList_JumpToEntity(object sender, ISinglePanel panel, IEntityItem[] entities, IEntityItem parentEntity)
        {
        }

        #endregion

        void m_tvwList_SelectedEntitiesChanged(object sender, ISinglePanel panel, IEntityItem[] entities, IEntityItem parentEntity)
        {
            // Re-raises with this control as both sender and panel, and replaces the tree's parent
            // entity with the current user.
            if (SelectedEntitiesChanged != null)
                SelectedEntitiesChanged(this, this, entities, Shared.UserDB.CurrentUser());
        }

        void m_tvwList_PanelReceiveFocus(object sender, ISinglePanel panel, IEntityItem[] entities, IEntityItem parentEntity)
        {
        }

        #region ISinglePanel Members

        public ISinglePanel RightPanel
        {
            get { return null; }
        }

        public ISinglePanel LeftPanel
        {
            get { return null; }
        }

        #endregion

        #region IMultiPanel Members

        public System.Windows.Forms.DataObject _DragItem(object sender, StartDragEventArgs e)
        {
            return null;
        }

        public IEntityItem[] _CheckItems(IEntityItem parentEntity, out bool ifCheck, out bool ifEnabled)
        {
            // Reports nothing checked and the action enabled, and returns an empty array.
            ifCheck = false;
            ifEnabled = true;

            return new IEntityItem[0];
        }

        public void _ClickItem(object itemTag)
        {
        }

        public void _SetButtons(bool ifRaiseEvent)
        {
        }

        #endregion

        /// <summary>
        /// Explicit interface event whose add and remove attach to the base class's FullyPainted,
        /// so subscribers through IMultiPanel receive the base control's notifications.
        /// </summary>
        event EventHandler IMultiPanel.FullyPainted
        {
            add
            {
                base.FullyPainted += value;
            }
            remove
            {
                base.FullyPainted -= value;
            }
        }
    }
}
