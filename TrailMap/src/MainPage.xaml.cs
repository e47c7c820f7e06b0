/*
 * Connects the map to the draw tool and to the track-drawing control. The constructor initializes
 * both with this page and subscribes to OutputTrackChanged. Each change rebuilds the track layer
 * from the control's output tracks, their pins and the current waypoints, and can refit the view
 * to everything drawn. A map click either adds a waypoint through the control or inserts a point
 * at the start or end of the track being edited. That is followed by a redraw that keeps the
 * current view.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Maps.MapControl;
using GpxToolsLib;
using TrailMap.Controls;

namespace TrailMap
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            drawTool.InitializeDrawTool(this);
            DrawTrackCtrl.InitializeDrawTrack(this);
            DrawTrackCtrl.OutputTrackChanged += DrawTrackCtrl_OutputTrackChanged;
        }

        /// <summary>
        /// Draws the output tracks, the pins of the track in edit and the output waypoints anew.
        /// </summary>
        private void DrawTrackCtrl_OutputTrackChanged(bool doNotChangeView)
        {
            // The redraw is a full rebuild, so the layer is emptied first; otherwise every change
            // would add the same polylines and pins again.
            trackLayer.Children.Clear();
            // Collects every drawn location so the view can be fitted to all of them at once.
            List<Location> drawn = new List<Location>();
            foreach (TrackPoints track in DrawTrackCtrl.OutputTrks)
            {
                trackLayer.Children.Add(track.PolyLine);
                drawn.AddRange(track.PolyLine.Locations);
                foreach (Pushpin pin in track.PushPins)
                {
                    trackLayer.Children.Add(pin);
                }
            }
            foreach (WaypointPin pin in DrawTrackCtrl.CurrentWayPoints)
            {
                trackLayer.Children.Add(pin);
                drawn.Add(pin.Location);
            }
            // Max and Min throw InvalidOperationException on an empty sequence, so the view is
            // only refitted when something was drawn.
            if (!doNotChangeView && drawn.Count > 0)
            {
                // The rectangle is built as north, west, south, east: points at (47.1, 8.2) and
                // (47.3, 8.4) give north 47.3, west 8.2, south 47.1, east 8.4.
                map.SetView(new LocationRect(drawn.Max(loc => loc.Latitude), drawn.Min(loc => loc.Longitude),
                    drawn.Min(loc => loc.Latitude), drawn.Max(loc => loc.Longitude)));
            }
        }

        /// <summary>
        /// With Hand selected the click does nothing, so the map pans as usual.
        /// </summary>
        private void map_MouseClick(object sender, MapMouseEventArgs e)
        {
            // Turns the clicked pixel position in the viewport into a latitude and longitude.
            Location loc = map.ViewportPointToLocation(e.ViewportPoint);
            DrawToolSelection selection = drawTool.CurrentSelection;
            TrackPoints onEdit = DrawTrackCtrl.CurrentEditTrack;
            // Waypoints are added whether or not a track is being edited; only track points need
            // onEdit.
            if (selection == DrawToolSelection.Waypoint)
            {
                DrawTrackCtrl.AddWayPoints(loc);
            }
            else if (selection != DrawToolSelection.Hand && onEdit != null)
            {
                // The invariant culture keeps the decimal point, so a latitude of 47.1 is stored
                // as "47.1" and not "47,1" under a culture such as de-DE.
                trkpt point = new trkpt() { lat = loc.Latitude.ToString(CultureInfo.InvariantCulture), lon = loc.Longitude.ToString(CultureInfo.InvariantCulture) };
                if (selection == DrawToolSelection.DrawTrackAtBegin)
                {
                    // Inserting at index 0 makes the clicked point the new first point of the
                    // track.
                    onEdit.Track.trkseg.Insert(0, point);
                }
                else
                {
                    onEdit.Track.trkseg.Add(point);
                }
                // Passes true so the redraw leaves the view alone and the map does not jump while
                // points are being drawn.
                DrawTrackCtrl_OutputTrackChanged(true);
            }
        }
    }
}
