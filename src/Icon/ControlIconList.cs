using System.Windows.Forms;

namespace PELDEBEX.Client.Icon
{
    public static class ControlIconList
    {
        /// <summary>
        /// The icons of the controls; this client ships none.
        /// </summary>
        public static readonly ImageList ImageList = new ImageList();
    }
}
