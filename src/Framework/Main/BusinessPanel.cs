/*
 * Panel interfaces; a multi-panel adds an event that tells when it has painted.
 */
using System;

namespace PELDEBEX.Client.Framework.Main.BusinessPanel
{
    public interface ISinglePanel
    {
        void ClickItem(object itemTag);
    }

    public interface IMultiPanel : ISinglePanel
    {
        event EventHandler FullyPainted;
    }
}
