/*
 * Kinds of entity. A user's Type attribute is parsed by these names, and roles are always Role.
 */
namespace PELDEBEX.ServerCluster.Object
{
    public enum EntityType
    {
        User,
        Customer,
        Role
    }
}
