using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GraficDisplay
{
	/// <summary>
	/// Checked list whose item i is drawn in colors[i]; items past the list's end keep the fore
	/// colour.
	/// </summary>
	public class MyCheckedListBox : CheckedListBox
	{
		public List<Color> colors = new List<Color>();

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Color color = e.Index >= 0 && e.Index < colors.Count ? colors[e.Index] : e.ForeColor;
			base.OnDrawItem(new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State, color, e.BackColor));
		}
	}
}
