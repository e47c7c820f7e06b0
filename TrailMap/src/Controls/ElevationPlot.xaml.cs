using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using GpxToolsLib;

namespace TrailMap.Controls
{
    public partial class ElevationPlot : UserControl
    {
        public ElevationPlot()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a line of Elevation over time for the given points; the series plotted before stay.
        /// </summary>
        public void PlotTrack(List<trkpt> trackPoints)
        {
            chart.Series.Add(new LineSeries()
            {
                Title = string.Format("Plot {0}", chart.Series.Count + 1),
                ItemsSource = trackPoints,
                IndependentValueBinding = new Binding("time"),
                DependentValueBinding = new Binding("Elevation")
            });
        }

        public void ClearPlot()
        {
            chart.Series.Clear();
        }
    }
}
