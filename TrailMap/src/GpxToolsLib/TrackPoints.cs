/*
 * Bundles a GPX track with the map polyline and pushpins that draw it, and exposes all three
 * through read-only properties.
 */
using System.Collections.ObjectModel;
using Microsoft.Maps.MapControl;
using TrailMap.Controls;

namespace GpxToolsLib
{
    public class TrackPoints
    {
        private trk track;
        private MapPolyline polyLine;
        /// <summary>
        /// The parameterless constructor keeps this empty collection and leaves track and polyLine
        /// null. The three-argument constructor replaces it with the caller's collection by
        /// reference.
        /// </summary>
        private ObservableCollection<Pushpin> pushPins = new ObservableCollection<Pushpin>();

        // Constructor.
        public TrackPoints()
        {
        }

        public TrackPoints( MapPolyline polyLine, ObservableCollection<Pushpin> pushPins,  trk track )
        {
            this.polyLine = polyLine;
            this.pushPins = pushPins;
            this.track = track;
        }


        public trk Track { get { return track; } }
        public MapPolyline PolyLine { get { return polyLine; } }
        public ObservableCollection<Pushpin> PushPins { get { return pushPins; } }
    }
}
