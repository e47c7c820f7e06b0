/*
 * Prints the waypoints and tracks of the GPX file named by the first argument. An XmlReader walks
 * the file, and every node that is not a wpt or trk element is stepped over. On a wpt or trk
 * element, the element is deserialized in place into a Waypoint or Track. Deserializing moves the
 * reader past that element, so those branches do not call Read themselves.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using TileDownLoader.Elevation;

namespace ElevationExample
{
    /// <summary>
    /// Reads each wpt and trk element of the GPX file named on the command line and prints it.
    /// </summary>
    class Program
    {
        /// <summary>
        /// args[0] is required; with no argument the indexer throws IndexOutOfRangeException.
        /// </summary>
        static void Main(string[] args)
        {
            using (XmlReader reader = XmlReader.Create(args[0]))
            {
                while (!reader.EOF)
                {
                    // Attribute and text nodes, end tags and any other element fall through to a
                    // plain Read.
                    if (reader.NodeType != XmlNodeType.Element || (reader.LocalName != "wpt" && reader.LocalName != "trk"))
                    {
                        reader.Read();
                    }
                    else if (reader.LocalName == "wpt")
                    {
                        // The element's own namespace (GPX 1.1, 1.0 or none) is the serializer's default.
                        Waypoint waypoint = (Waypoint)new XmlSerializer(typeof(Waypoint), reader.NamespaceURI).Deserialize(reader);
                        Console.WriteLine("waypoint {0} at {1}, {2}, ele {3}: {4}", waypoint.Name, waypoint.Latitude, waypoint.Longitude, waypoint.Elevation, waypoint.Description);
                    }
                    else
                    {
                        Track track = (Track)new XmlSerializer(typeof(Track), reader.NamespaceURI).Deserialize(reader);
                        Console.WriteLine("track {0}, {1} points", track.Name, track.trkseg.Count);
                        foreach (TrackPoint point in track.trkseg)
                        {
                            // The u format prints the UTC time in universal sortable form, ending
                            // in Z.
                            Console.WriteLine("  {0}, {1}, ele {2} at {3:u}", point.Latitude, point.Longitude, point.Elevation, point.Time.ToUniversalTime());
                        }
                    }
                }
            }
        }
    }
}
