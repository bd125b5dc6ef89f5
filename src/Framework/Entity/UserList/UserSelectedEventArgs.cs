using PELDEBEX.Client.Framework.Business;

namespace PELDEBEX.Client.Framework.Entity.UserList.EventArgs
{
    /// <summary>
    /// A clicked user or role; IfAllow tells whether the signed-in user ranks above it.
    /// </summary>
    public class UserSelectedEventArgs : System.EventArgs
    {
        public UserSelectedEventArgs(UserItem userItem, bool ifAllow)
        {
            UserItem = userItem;
            IfAllow = ifAllow;
        }

        public UserSelectedEventArgs(RoleItem roleItem, bool ifAllow)
        {
            RoleItem = roleItem;
            IfAllow = ifAllow;
        }

        public UserItem UserItem { get; }

        public RoleItem RoleItem { get; }

        public bool IfAllow { get; }
    }
}
