/*
 * Checks that Waypoint, Track and Route from TileDownLoader.Elevation read from GPX-style XML and
 * write back with XmlSerializer. Each entity is round-tripped through the Write and Read helpers.
 */
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using TileDownLoader.Elevation;
using Xunit;

namespace TrailMap.Tests
{
    public class ElevationEntitiesTests
    {
        /// <summary>
        /// Serializes with the type's own default namespace into a string, so the XML can be
        /// asserted on or read back.
        /// </summary>
        static string Write<T>(T item)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, item);
            return writer.ToString();
        }

        static T Read<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        [Fact]
        public void WaypointIsAGpxWptElement()
        {
            var wpt = Read<Waypoint>("<wpt lat='47.1' lon='8.2'><ele>410</ele><name>Hut</name><cmt>comment</cmt><desc>details</desc><sym>Flag</sym></wpt>");

            Assert.Equal(new[] { "47.1", "8.2", "410", "Hut", "Flag" }, new[] { wpt.Latitude, wpt.Longitude, wpt.Elevation, wpt.Name, wpt.Symbol });
            Assert.Equal("details", wpt.Description);
            // Description returns desc, but once Details holds only whitespace it returns the cmt
            // text instead.
            wpt.Details = " ";
            Assert.Equal("comment", wpt.Description);

            string xml = Write(wpt);
            Assert.Contains("<wpt ", xml);
            Assert.Contains("lat=\"47.1\"", xml);
            Assert.Equal("Hut", Read<Waypoint>(xml).Name);
        }

        [Fact]
        public void TrackAndRouteAreGpxElements()
        {
            // The second point's ele is the non-numeric text "n/a", so the Elevation conversion is
            // tested on bad input.
            var trk = Read<Track>("<trk><name>Ridge</name><trkseg><trkpt lat='1' lon='2'><ele>612.5</ele></trkpt><trkpt lat='3' lon='4'><ele>n/a</ele></trkpt></trkseg></trk>");
            Assert.Equal("Ridge", trk.Name);
            Assert.Equal(2, trk.trkseg.Count);
            Assert.Equal("3", trk.trkseg[1].Latitude);
            Assert.Equal(612.5, trk.trkseg[0].Elevation);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // In de-DE the decimal separator is a comma; Elevation still returning 612.5 shows the
            // parse does not follow the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(612.5, trk.trkseg[0].Elevation);
            }
            finally
            {
                // Restored in finally so a failed assert cannot leave de-DE set for later tests on
                // this thread.
                CultureInfo.CurrentCulture = culture;
            }
            // Unparsable elevation text gives 0 rather than an exception.
            Assert.Equal(0, trk.trkseg[1].Elevation);
            // Points are written as trkpt children with lat and lon as attributes.
            Assert.Contains("<trkpt lat=\"1\" lon=\"2\">", Write(trk));

            var rte = new Route { Name = "Way", Comment = "c" };
            rte.rtept.Add(new Waypoint { Latitude = "5", Longitude = "6" });
            // A Route survives the round trip with its name and its rtept waypoints.
            var back = Read<Route>(Write(rte));
            Assert.Equal("Way", back.Name);
            Assert.Equal("6", Assert.Single(back.rtept).Longitude);
        }
    }
}
