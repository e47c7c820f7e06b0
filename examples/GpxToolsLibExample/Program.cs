/*
 * Loads the file named by the first argument through GPXLoader and prints its creator and version.
 * It then prints each waypoint and each track with all its points.
 */
using System;
using System.IO;
using GpxToolsLib;

namespace GpxToolsLibExample
{
    /// <summary>
    /// Loads the .gpx file named on the command line and prints its waypoints and tracks.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            gpx gpxData = new GPXLoader().LoadGPXFile(File.OpenRead(args[0]));
            // The loader returns null for XML it cannot parse, and the program then exits with
            // code 1.
            if (gpxData == null)
            {
                return 1;
            }
            Console.WriteLine("creator {0}, version {1}", gpxData.creator, gpxData.version);
            foreach (wpt waypoint in gpxData.wpt)
            {
                Console.WriteLine("waypoint {0} at {1}, {2}, ele {3}: {4}", waypoint.name, waypoint.lat, waypoint.lon, waypoint.ele, waypoint.Description);
            }
            foreach (trk track in gpxData.trk)
            {
                Console.WriteLine("track {0}, {1} points", track.name, track.trkseg.Count);
                foreach (trkpt point in track.trkseg)
                {
                    // Elevation is numeric and reads 0 when a point has no ele, while a waypoint's
                    // ele is the raw string and stays null.
                    Console.WriteLine("  {0}, {1}, ele {2} at {3:u}", point.lat, point.lon, point.Elevation, point.time.ToUniversalTime());
                }
            }
            return 0;
        }
    }
}
