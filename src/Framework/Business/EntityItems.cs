using System;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Framework.Business
{
    public interface IEntityItem
    {
        EntityType EntityType { get; }
    }

    /// <summary>
    /// A user or a customer.
    /// </summary>
    public class UserItem : IEntityItem
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public EntityType EntityType { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A role; a higher Level ranks above a lower one.
    /// </summary>
    public class RoleItem : IEntityItem
    {
        public Guid RoleId { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }

        public EntityType EntityType => EntityType.Role;
    }
}
