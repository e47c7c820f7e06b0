/*
 * Pairs a collection of GPX waypoints with a collection of WaypointPin markers and exposes both
 * through read-only properties.
 */
using System.Windows.Controls;
using System.Windows.Browser;
using System.Collections.ObjectModel;
using GpxToolsLib;
using Microsoft.Maps.MapControl;
using TrailMap.Controls;

namespace TrailMap.Utils
{
    public class Waypoints
    {
        private ObservableCollection<wpt> waypoints;
        /// <summary>
        /// Pins start empty under both constructors. The waypoint data stays null unless the second
        /// constructor passes a collection, which is kept by reference.
        /// </summary>
        private ObservableCollection<WaypointPin> waypointPins = new ObservableCollection<WaypointPin>();

        // Constructor.
        public Waypoints()
        {
        }

        public Waypoints(ObservableCollection<wpt> waypoints )
        {
            this.waypoints = waypoints;
        }



        public ObservableCollection<wpt> WaypointsData { get { return waypoints;  } }
        public ObservableCollection<WaypointPin> WaypointPins{ get { return waypointPins; } }
    }
}
