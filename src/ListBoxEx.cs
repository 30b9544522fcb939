using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MECG
{
    /// <summary>
    /// A list box that draws its own items (DrawMode.OwnerDrawFixed), each in the colour set for
    /// its index, or in the normal text colour.
    /// </summary>
    public class ListBoxEx : ListBox
    {
        private Dictionary<int, Color> itemColors = new Dictionary<int, Color>();

        public void SetItemColor(int index, Color color)
        {
            itemColors[index] = color;
            Invalidate();
        }

        public void RemoveItemColor(int index)
        {
            itemColors.Remove(index);
            Invalidate();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            e.DrawBackground();
            Color color;
            if (!itemColors.TryGetValue(e.Index, out color))
                color = e.ForeColor;
            TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, e.Bounds, color,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
