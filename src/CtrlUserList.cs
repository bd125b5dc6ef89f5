/*
 * Shows users and roles in a tree whose items come from the shared UserDB cache, sorted ascending
 * by a UserComparer. On load it selects the logged-in user's node. A mouse-up on a node raises an
 * OpenAll event carrying the item and a flag from comparing the logged-in user's level or role
 * with the clicked one. Selection changes in the tree are passed on as this control's
 * SelectedEntitiesChanged, with the current user as parent entity. Most panel interface members
 * are empty, return fixed values or throw NotSupportedException, and Dispose removes the tree's
 * drop registration before disposing the rest.
 */
using Crownwood.DotNetMagic.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Client.DragDrop;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Entity.EntityPanel;
using PELDEBEX.Client.Framework.Entity.EntityPanel.Types;
using PELDEBEX.Client.Framework.Entity.UserList;
using PELDEBEX.Client.Framework.Entity.UserList.EventArgs;
using PELDEBEX.Client.Framework.Main.BusinessPanel;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Icon;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.Library.WindowsAPI;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Object;
using UserDB = PELDEBEX.Client.Access.Cache.Shared.UserDB;

namespace PELDEBEX.Client.Entity
{
    /// <summary>
    /// AllowMultipleInstances permits several copies; each instance builds its own tree, comparer
    /// and drop registration in its constructor.
    /// </summary>
    [Module("Entity.UserList.Modules.ctrlUserList", AllowMultipleInstances = true)]
    public sealed class CtrlUserList : 
        BaseUserControl, ITreeViewParent, IMultiPanel
    {
        private readonly IContainer components;

        /// <summary>
        /// Created in InitializeControls and null before it, so any code that hooks tree events
        /// must run after that call.
        /// </summary>
        private CtrlTreeView treeView;

        /// <summary>
        /// Set once in InitializeControls with ascending order and passed to UserDB.Clone each time
        /// _LoadItems builds the item tree.
        /// </summary>
        private UserComparer UserComparer { get; set; }
        
        /// <summary>
        /// Order matters: the tree must exist before InitializeEvents hooks its events, and
        /// RegisterHandlers lets other modules add drop types to it.
        /// </summary>
        public CtrlUserList()
        {
            InitializeComponent();
            InitializeControls();
            InitializeEvents();
            RegisterHandlers();
        }

        private void InitializeControls()
        {
            // Layout is suspended while the tree is built, and the finally block resumes it even
            // if a step throws; ResumeLayout(false) does not force an immediate layout pass.
            SuspendLayout();
            try
            {
                treeView = new CtrlTreeView
                {
                    AllowDrop = true,
                    AutoEdit = false,
                    BorderStyle = TreeBorderStyle.None,
                    Dock = DockStyle.Fill,
                    FocusNode = null,
                    HotBackColor = Color.Empty,
                    HotForeColor = Color.Empty,
                    Location = new Point(0, 0),
                    Name = "treeView",
                    SelectedNode = null,
                    SelectedNoFocusBackColor = SystemColors.Control,
                    Size = new Size(192, 240),
                    TabIndex = 0,
                };
                Controls.Add(treeView);
                // Gives the tree a reference back to this control, which implements
                // ITreeViewParent.
                treeView.ParentPanel = this;
                treeView.ImageList = ControlIconList.ImageList;
                UserComparer = new UserComparer() { SortOrder = SortOrder.Ascending };
                // Reading treeView.Handle creates the tree's window handle if it does not exist
                // yet, so the extended double-buffer style can be set here during construction.
                DoubleBuffer.setExStyles(treeView.Handle,
                    DoubleBuffer.LVS_EX.LVS_EX_DOUBLEBUFFER);
            }
            finally
            {
                ResumeLayout(false);
            }
        }
        
        private void InitializeEvents()
        {
            // UserControl_Load fills the tree and selects the current user. The last three
            // subscriptions attach this control to its own events, and their handler bodies are
            // empty.
            this.Load += new System.EventHandler(UserControl_Load);
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseUp);
            this.treeView.SelectedEntitiesChanged += new MultiEntityEventHandler(this.TreeView_SelectedEntitiesChanged);
            this.treeView.PanelReceiveFocus += new MultiEntityEventHandler(this.TreeView_PanelReceiveFocus);
            this.DoubleClickEntity += new MultiEntityEventHandler(this.CtrlUserList_DoubleClickEntity);
            this.ItemStateChanged += new ItemStateEventHandler(this.CtrlUserList_ItemStateChanged);
            this.JumpToEntity += new MultiEntityEventHandler(this.CtrlUserList_JumpToEntity);
        }

        public override void RegisterHandlers()
        {
            base.RegisterHandlers();
            // Registers AddSupportedDrop under the ModuleHandler.AddSupportedDrop key so other
            // modules can add drop types to this control's tree.
            AddSupportedAction(ModuleHandler.AddSupportedDrop, AddSupportedDrop, false);
        }

        /// <summary>
        /// Action callback for ModuleHandler.AddSupportedDrop. It expects e to be an
        /// AddSupportedDropEventArgs; any other type throws InvalidCastException. Always returns
        /// null.
        /// </summary>
        private System.EventArgs AddSupportedDrop(string key, object sender, System.EventArgs e)
        {
            AddSupportedDrop((AddSupportedDropEventArgs)e);
            return null;
        }

        public void AddSupportedDrop(AddSupportedDropEventArgs args)
        {
            // Each call adds one object type to this control's tree with the Drag action; Dispose
            // removes these registrations through RemoveSupportedDrop.
            Facade.AddSupportedDrop(treeView,
                args.ObjectType, DragDropAction.Drag,
                args.Priority, args.SingluarName,
                args.PluralName, args.DropEffect,
                args.DropAction);
        }

        public IItemTree _LoadItems(IEntityItem parentEntity,
            EntityRelationType parentRelation)
        {
            // Both parameters are ignored. The result always comes from the shared UserDB cache,
            // ordered by the ascending UserComparer.
            return UserDB.Clone(UserComparer);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drop registrations are removed while treeView is still referenced, before
                // base.Dispose tears down the child controls.
                Facade.RemoveSupportedDrop(treeView);
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtrlUser
            // 
            this.Name = "CtrlUser";
            this.Size = new System.Drawing.Size(192, 240);
            this.ResumeLayout(false);

        }

        #endregion


        #region UserControl_Load

        private void UserControl_Load(object sender, System.EventArgs e)
        {
            // The tree must be loaded first so a node for the current user exists when GetItem
            // looks it up by a new UserTreeItem wrapper.
            treeView.LoadItems();
            UserItem user = UserDB.CurrentUser();
            ItemTreeNode node = treeView.BindItemTree.GetItem(
                new UserTreeItem(user));
            treeView.SelectedNode = node;
        }
        #endregion

        #region CtrlUser_TreeView_MouseUp
        private void TreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // Finds the node under the mouse point; a release over empty space returns without
            // raising anything.
            Node node = Common.FindTreeNode(treeView, e.X, e.Y, false);
            if (node == null)
            {
                return;
            }
            // The cast assumes every node is a UserTreeItem; any other node type throws
            // InvalidCastException.
            var treeItem = (UserTreeItem)node;
            bool ifAllow;
            // User nodes compare the logged-in user's level with the clicked user's level. Every
            // other entity type is treated as a role node.
            if (treeItem.Entity.EntityType == EntityType.User)
            {
                ifAllow = UserDB.IfHigherUserLevel(Global.Global.LoginUserId,
                    treeItem.UserItem.Id);
                RaiseSupportedEvent(
                    EventAction.OpenAll, this,
                    new UserSelectedEventArgs(treeItem.UserItem, ifAllow));
            }
            else
            {
                // For roles, the logged-in user is first mapped to a role, and that role is
                // compared with the node's role.
                ifAllow = UserDB.IfHigherRoleLevel(
                    UserDB.RoleFromUserId(Global.Global.LoginUserId).RoleId,
                    treeItem.RoleItem.RoleId);
                // Both branches raise the same OpenAll action and differ only in the item passed
                // and in how ifAllow was computed.
                RaiseSupportedEvent(
                    EventAction.OpenAll, this,
                    new UserSelectedEventArgs(treeItem.RoleItem, ifAllow));
            }
        }
        #endregion

        #region Interface Methods
        #region IEntityPanel3 Members

        public IEntityItem ParentEntity { get; set; }

        public PanelLocation PanelLocation { get; set; }

        public EntityRelationType ParentRelation { get; set; }
        public PanelMenus PanelMenus
        {
            // Returns a new, empty PanelMenus on every read.
            get { return new PanelMenus(); }
        }
        public IList<ItemType> PanelContentItems
        {
            get {
                // Returns null when zero or more than one entity is selected. With exactly one,
                // the list holds History if history tracking is enabled and is empty otherwise.
                if (treeView.SelectedEntities.Length != 1)
                {
                    return null;
                }
                var panelItems = new List<ItemType>();
                if (Global.Global.IsEnabled(ClientFeatureType.HistoryTracking))
                {
                    panelItems.Add(ItemType.History);
                }
                return panelItems;
            }
        }

        /// <summary>
        /// This two-argument overload does nothing; the one-argument LoadItems only expands the
        /// tree.
        /// </summary>
        public void LoadItems(IEntityItem parentEntity, EntityRelationType parentRelation)
        {
        }

        #endregion

        #region ISupportedActions Members

        /// <summary>
        /// Calls made through ISinglePanel reach this explicit void version, which throws. The
        /// public ClickItem further down returns false instead.
        /// </summary>
        void ISinglePanel.ClickItem(object itemTag)
        {
            throw new NotSupportedException();
        }

        #endregion
        #region IMultiPanel Members

        /// <summary>
        /// Subscriptions made through IMultiPanel are forwarded to the base class FullyPainted
        /// event.
        /// </summary>
        event EventHandler IMultiPanel.FullyPainted
        {
            add { base.FullyPainted += value; }
            remove { base.FullyPainted -= value; }
        }

        public ISinglePanel RightPanel { get; set; }
        public ISinglePanel LeftPanel { get; set; }

        #endregion

        #region ISinglePanel Members

        public void SetButtons(bool ifRaiseEvent)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// These events start with an empty delegate, so they can be raised without a null check,
        /// unlike SelectedEntitiesChanged further down.
        /// </summary>
        public event MultiEntityEventHandler OpenEntities = delegate { };
        public event MultiEntityEventHandler DeleteEntities = delegate { };
        public event MultiEntityEventHandler PanelReceiveFocus = delegate { };

        public void SelectItems(IList<IEntityItem> entities, ItemType contentType, Item item)
        {
        }

        public bool IfVisible(ISinglePanel panel)
        {
            return false;
        }

        public bool ClickItem(object itemTag)
        {
            return false;
        }

        public event MultiEntityEventHandler DoubleClickEntity = delegate { };
        public void RaiseItemStateChanged()
        {
        }

        public void SwitchItems(IEntityItem entityItem)
        {
        }

        public event ItemStateEventHandler ItemStateChanged = delegate { };
        public void ReloadItems()
        {
        }

        #endregion
        #region ISinglePanel2 Members

        /// <summary>
        /// Always reports User, whatever mix of users and roles the tree holds.
        /// </summary>
        public EntityType PanelEntityType => EntityType.User;

        #endregion

        #region ISinglePanelraise events Members

        public event MultiEntityEventHandler JumpToEntity = delegate { };

        public void FocusPanel()
        {
        }

        public void SetWidth()
        {
        }

        public void RaiseSelectedEntitiesChanged()
        {
            treeView.RaiseSelectedEntitiesChanged(true);
        }

        public void LoadItems(IEntityItem parentEntity)
        {
            // The parentEntity argument is ignored; the call only expands every node that is
            // already loaded.
            treeView.ExpandAll();
        }
        #endregion

        #region IListPanel Members

        /// <summary>
        /// Always throws; selected items are reported through the SelectedEntitiesChanged event
        /// instead.
        /// </summary>
        public IList<IEntityItem> SelectedEntities
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Has no initial delegate, so it is null until someone subscribes; the forwarding handler
        /// uses ?.Invoke for that reason.
        /// </summary>
        public event MultiEntityEventHandler SelectedEntitiesChanged;

        public event MultiEntityEventHandler CheckedEntitiesChangedEvent;

        public bool IsShowDisabled
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public void EnableDisable(EntityType entityType, IList<Guid> ids,
            bool ifDisable)
        {
            throw new NotSupportedException();
        }


        public void DeleteItem(IEntityItem entity)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IEntityPanel3 Members

        public IDictionary<EntityType, IList<EntityRelationType>> ChildPanelRelations
        {
            get { return
                    new Dictionary<EntityType, IList<EntityRelationType>>(); }
        }

        public EntityType ChildPanelDefaultEntityType { get; set; }

        public EntityRelationType ChildPanelDefaultRelationType { get; set; }

        #endregion

        #region CtrlUser_OpenEntities
        private void CtrlUserList_DoubleClickEntity(object o, ISinglePanel panel,
            IList<IEntityItem> entities, IEntityItem parentEntity,
            ItemType contentItemType, Item contentItem)
        {
        }
        #endregion

        #region CtrlUser_ItemStateChanged

        private void CtrlUserList_ItemStateChanged(object sender, ISinglePanel panel,
            IDictionary<ItemButtonType, bool> buttonIfEnabled)
        {
        }
        #endregion

        #region CtrlUser_JumpToEntity

        private void CtrlUserList_JumpToEntity(object o, ISinglePanel panel,
            IList<IEntityItem> entities, IEntityItem parentEntity,
            ItemType contentItemType, Item contentItem)
        {
        }

        #endregion

        #region CtrlUser_TreeView_SelectedEntitiesChanged
        private void TreeView_SelectedEntitiesChanged(object o, ISinglePanel panel,
            IList<IEntityItem> entities, IEntityItem parentEntity,
            ItemType contentItemType, Item contentItem)
        {
            // Replaces the tree's sender, panel and parentEntity with this control and
            // UserDB.CurrentUser(). The entities, content type and item are passed through
            // unchanged.
            SelectedEntitiesChanged?.Invoke(this, this, entities, UserDB.CurrentUser(),
                contentItemType, contentItem);
        }

        private void TreeView_PanelReceiveFocus(object o, ISinglePanel panel,
            IList<IEntityItem> entities, IEntityItem parentEntity,
            ItemType contentItemType, Item contentItem)
        {
        }
        
        #endregion

        #region ITreeViewParent Members

        public DragDropPanelType DragDropPanelType => DragDropPanelType.Single;

        /// <summary>
        /// Returns null, so this panel supplies no drag data.
        /// </summary>
        public DataObject _DragItem(object sender,
            StartDragEventArgs e)
        {
            return null;
        }

        public IEntityItem[] _CheckItems(IEntityItem parentEntity,
            out bool ifCheck, out bool ifEnabled)
        {
            ifCheck = false;
            ifEnabled = true;
            // Reports no checked items: ifCheck is false and ifEnabled is true, with an empty
            // array.
            return Array.Empty<IEntityItem>();
        }

        public void _ClickItem(object itemTag)
        {
        }

        public void _SetButtons(bool ifRaiseEvent)
        {
        }

        #endregion

        #endregion
    }
}
