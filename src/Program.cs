using System;
using System.IO;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Entity;

namespace PELDEBEX.Client
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(Open(args));
        }

        /// <summary>
        /// Signs in the user whose Id is the first argument (stand-in for the sign-in service),
        /// loads the user cache and builds the form that holds the user list.
        /// </summary>
        public static Form Open(string[] args)
        {
            Global.Global.LoginUserId = Guid.Parse(args[0]);
            UserDB.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserDB.xml"));
            var userList = new CtrlUserList { Dock = DockStyle.Fill };
            // The host opens the panel with its roles expanded once the tree has loaded.
            userList.Load += (sender, e) => userList.LoadItems(null);
            var form = new Form { Text = "Users" };
            form.Controls.Add(userList);
            return form;
        }
    }
}
