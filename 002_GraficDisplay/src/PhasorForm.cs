/*
 * Draws the phasors of graphs chosen in the main window. LoadPhasors must run first, since it
 * stores the MainForm that MoveTo and the close handler call. Each chosen graph becomes one-cycle
 * BvSamples on the diagram panel, and the track bar's range fits the shortest sequence. A bar move
 * sets the diagram's index, repaints it and passes the index to the main window; closing passes
 * -1.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GraficDisplay
{
    /// <summary>
    /// The phasor diagram of the chosen graphs. The track bar moves the one-cycle window along the
    /// samples, and the window's place is marked on the graphs of the main window.
    /// </summary>
    public class PhasorForm : Form
    {
        private PhasorDiagramPanel diagram;
        private TrackBar track;
        private MainForm mainForm;

        public PhasorForm()
        {
            InitializeComponent();
        }

        /// <param name="chosenGraphs">Positions of the graphs in the main window's display.</param>
        public void LoadPhasors(MainForm mf, int[] chosenGraphs)
        {
            mainForm = mf;
            ComtradeData cd = mf.Display.ComData;
            // Samples per cycle, taken from the first sampling rate only: 1000 samples per second
            // at 50 Hz gives 20, and 960 at 50 Hz rounds 19.2 to 19.
            int N = (int)Math.Round(cd.SamplingRates[0].SampleRate / cd.LineFrequency);
            int count = int.MaxValue;
            foreach (int i in chosenGraphs)
            {
                BvSamples samples = new BvSamples(mf.Display.GetDataSource(i), N);
                diagram.AddChart(samples);
                count = Math.Min(count, samples.PhaseXValues.Length);
            }
            // With no chosen graphs, count stays int.MaxValue and the maximum is 0; an empty
            // sequence gives count - 1 = -1, which is also raised to 0.
            track.Maximum = Math.Max(count == int.MaxValue ? 0 : count - 1, 0);
            MoveTo(0);
        }

        private void MoveTo(int i)
        {
            diagram.CurrentEX = i;
            diagram.Invalidate();
            mainForm.SetPhasorLoc(i);
        }

        private void track_Scroll(object sender, EventArgs e)
        {
            MoveTo(track.Value);
        }

        private void PhasorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            mainForm.SetPhasorLoc(-1);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PhasorForm));
            this.diagram = new PhasorDiagramPanel();
            this.track = new TrackBar();
            ((ISupportInitialize)(this.track)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.diagram, "diagram");
            this.diagram.Name = "diagram";
            resources.ApplyResources(this.track, "track");
            this.track.Name = "track";
            this.track.Scroll += new EventHandler(this.track_Scroll);
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.diagram);
            this.Controls.Add(this.track);
            this.Name = "PhasorForm";
            this.FormClosed += new FormClosedEventHandler(this.PhasorForm_FormClosed);
            ((ISupportInitialize)(this.track)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
