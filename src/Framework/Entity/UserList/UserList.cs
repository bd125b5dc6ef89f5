namespace PELDEBEX.Client.Framework.Entity.UserList
{
    /// <summary>
    /// Keys of the actions that other modules raise on the user list.
    /// </summary>
    public static class ModuleHandler
    {
        public const string AddSupportedDrop = "Entity.UserList.SupportedKeys.AddSupportedDrop";
    }

    /// <summary>
    /// Keys of the events that the user list raises to other modules.
    /// </summary>
    public static class EventAction
    {
        public const string OpenAll = "Entity.UserList.EventKeys.OpenAll";
    }
}
