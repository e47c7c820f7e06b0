using Microsoft.Maps.MapControl;

namespace TrailMap.Controls
{
    /// <summary>
    /// A pushpin that shows the name of the wpt in its DataContext.
    /// </summary>
    public partial class WaypointPin : Pushpin
    {
        public WaypointPin()
        {
            InitializeComponent();
        }
    }
}
