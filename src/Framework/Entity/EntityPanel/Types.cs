/*
 * Enums and types that panels use to describe their content items, relations and buttons.
 */
namespace PELDEBEX.Client.Framework.Entity.EntityPanel.Types
{
    public enum ItemType
    {
        None,
        History
    }

    public class Item
    {
    }

    public enum ItemButtonType
    {
    }

    public enum EntityRelationType
    {
    }
}
