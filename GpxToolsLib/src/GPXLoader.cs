/*
 * Reads a GPX 1.1 XML stream into a gpx object holding its waypoints and tracks, using LINQ to XML
 * queries in the GPX 1.1 namespace. Load and parse failures are each caught and shown in a message
 * box instead of being thrown. If loading fails the method returns null. The stream is closed and
 * disposed before returning, so the caller must not reuse it.
 */
using System.Xml.Linq;
using System.Linq;
using System;
using System.IO;
using System.Windows;
namespace GpxToolsLib
{
    /// <summary>
    /// Class to load a gpx File (GPS Exchange format)
    /// </summary>
    public class GPXLoader
    {
        /// <summary>
        /// Loads a gpx file into an object
        /// </summary>
        /// <param name="sFile">Silverlight Stream of gpx File : Reading via Stream:  Streamwithobject = this.GetResourceStream(new Uri("New_Liverpool.gpx",UriKind.Relative))</param>
        public gpx LoadGPXFile(Stream sFile)
        {
            // These stay null if loading throws, and the null check before parsing then skips the
            // whole conversion.
            XDocument xmlDoc = null;
            XNamespace gpxns = null;
            gpx gpx = null;

            try
            {

                xmlDoc = XDocument.Load(sFile);
                gpxns = XNamespace.Get("http://www.topografix.com/GPX/1/1");
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("gpx file load error:{0}", ex.Message), "Error", MessageBoxButton.OK);
            }
            try
            {
                if (xmlDoc != null && gpxns != null)
                {

                    gpx = new gpx();
                    // Missing root attributes fall back to "Home Brew" and "1.0" instead of
                    // failing.
                    gpx.creator = (xmlDoc.Root.Attribute("creator") != null) ? xmlDoc.Root.Attribute("creator").Value : "Home Brew";
                    gpx.version = (xmlDoc.Root.Attribute("version") != null) ? xmlDoc.Root.Attribute("version").Value : "1.0";

                    // Only elements in the GPX 1.1 namespace match, so a file in another namespace
                    // yields empty lists rather than an error.
                    gpx.wpt =
                        (from waypoint in xmlDoc.Descendants(gpxns + "wpt")
                         select new wpt()
                         {
                             // Coordinates are kept as strings. A missing lat or lon attribute
                             // throws here, and the parse handler below catches it. A missing time
                             // becomes DateTime.Now, the moment of loading.
                             lat = waypoint.Attribute("lat").Value,
                             lon = waypoint.Attribute("lon").Value,
                             ele = (waypoint.Element(gpxns + "ele") != null) ? waypoint.Element(gpxns + "ele").Value : null,
                             name = (waypoint.Element(gpxns + "name") != null) ? waypoint.Element(gpxns + "name").Value : null,
                             cmt = (waypoint.Element(gpxns + "cmt") != null) ? waypoint.Element(gpxns + "cmt").Value : null,
                             sym = (waypoint.Element(gpxns + "sym") != null) ? waypoint.Element(gpxns + "sym").Value : null,
                             time = (waypoint.Element(gpxns + "time") != null) ? DateTime.Parse(waypoint.Element(gpxns + "time").Value) : DateTime.Now
                         }).ToList();

                    // Converting track list
                    gpx.trk =
                        (from track in xmlDoc.Descendants(gpxns + "trk")
                         select new trk()
                         {
                             name = (track.Element(gpxns + "name") != null) ? track.Element(gpxns + "name").Value : null,
                             trkseg =
                                 (from trackpoint in track.Descendants(gpxns + "trkpt")
                                  select new trkpt()
                                     {
                                         lat = trackpoint.Attribute("lat").Value,
                                         lon = trackpoint.Attribute("lon").Value,
                                         ele = (trackpoint.Element(gpxns + "ele") != null) ? trackpoint.Element(gpxns + "ele").Value : null,
                                         time = (trackpoint.Element(gpxns + "time") != null) ? DateTime.Parse(trackpoint.Element(gpxns + "time").Value) : DateTime.Now
                                     }).ToList()
                             
                         }).ToList();
                }
            }
            catch (Exception ex)
            {
                // If parsing fails after the gpx object was created, that partly filled object is
                // still returned, not null.
                MessageBox.Show(string.Format("gpx file parsing error:{0}", ex.Message), "Error", MessageBoxButton.OK);
            }
            if (sFile != null)
            {
                // This runs even when loading failed, so the stream is released on every path.
                sFile.Close(); sFile.Dispose();
            }
            return gpx;

        }

    }
}
