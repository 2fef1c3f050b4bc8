using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GraficDisplay
{
    /// <summary>
    /// Asks for one waveform and one or more harmonic orders.
    /// </summary>
    public class HarmonicsChooserForm : DoubleChooserForm
    {
        public HarmonicsChooserForm(string[] names, string[] orders, string title, string prompt1, string prompt2)
            : base(names, orders, title, prompt1, prompt2)
        {
            SecondList.SelectionMode = SelectionMode.MultiExtended;
        }

        /// <summary>The positions chosen in the list of orders.</summary>
        public new List<int> ChosenIndex2
        {
            get { return SecondList.SelectedIndices.Cast<int>().ToList(); }
        }
    }
}
