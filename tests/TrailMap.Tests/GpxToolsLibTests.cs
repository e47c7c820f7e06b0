/*
 * Exercises GPXLoader.LoadGPXFile on GPX 1.1 text held in memory streams. The tests cover a full
 * parse of waypoints and track points, defaults for a missing creator and version, and the result
 * on broken input. They also reload a gpx written by XmlSerializer. Some of the tests also check
 * that the loader closes the stream it was given.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using GpxToolsLib;
using Xunit;

namespace TrailMap.Tests
{
    public class GpxToolsLibTests
    {
        /// <summary>
        /// Default namespace of GPX 1.1 documents, used both in the test XML and when serializing.
        /// </summary>
        const string GpxNs = "http://www.topografix.com/GPX/1/1";

        /// <summary>
        /// Wraps UTF-8 bytes in a stream positioned at 0, as the loader reads from a stream.
        /// </summary>
        static MemoryStream Text(string xml)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(xml));
        }

        [Fact]
        public void LoadsWaypointsAndTrackPoints()
        {
            // The three track points cover ele with time, ele alone, and neither, so both the
            // parsed and the missing elevation cases are exercised.
            var stream = Text(@"<gpx xmlns='" + GpxNs + @"' creator='Logger' version='1.1'>
  <wpt lat='47.1' lon='8.2'><ele>410.5</ele><name>Start</name><cmt>parking</cmt><sym>Flag</sym><time>2024-05-01T10:00:00Z</time></wpt>
  <wpt lat='47.3' lon='8.4'><name>Summit</name></wpt>
  <trk><name>Ridge</name><trkseg>
    <trkpt lat='47.10' lon='8.20'><ele>410</ele><time>2024-05-01T10:00:00Z</time></trkpt>
    <trkpt lat='47.20' lon='8.30'><ele>612.5</ele></trkpt>
    <trkpt lat='47.30' lon='8.40'></trkpt>
  </trkseg></trk>
</gpx>");

            gpx g = new GPXLoader().LoadGPXFile(stream);

            Assert.Equal("Logger", g.creator);
            Assert.Equal("1.1", g.version);
            Assert.Equal(2, g.wpt.Count);
            Assert.Equal(new[] { "47.1", "8.2", "410.5", "Start", "parking", "Flag" },
                new[] { g.wpt[0].lat, g.wpt[0].lon, g.wpt[0].ele, g.wpt[0].name, g.wpt[0].cmt, g.wpt[0].sym });
            // Compared after ToUniversalTime, so the check holds whatever DateTimeKind the loaded
            // time carries.
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc), g.wpt[0].time.ToUniversalTime());
            Assert.Equal("Summit", g.wpt[1].name);
            // A missing ele stays null as the raw string; only the numeric Elevation of track
            // points turns a missing value into 0.
            Assert.Null(g.wpt[1].ele);
            trk t = Assert.Single(g.trk);
            Assert.Equal("Ridge", t.name);
            Assert.Equal(3, t.trkseg.Count);
            Assert.Equal(new[] { "47.20", "8.30" }, new[] { t.trkseg[1].lat, t.trkseg[1].lon });
            Assert.Equal(new[] { 410, 612.5, 0 }, new[] { t.trkseg[0].Elevation, t.trkseg[1].Elevation, t.trkseg[2].Elevation });
            // CanRead is false once a MemoryStream is disposed, so this shows the loader closed
            // it.
            Assert.False(stream.CanRead);
        }

        [Fact]
        public void MissingCreatorAndVersionGetDefaults()
        {
            gpx g = new GPXLoader().LoadGPXFile(Text("<gpx xmlns='" + GpxNs + "'/>"));

            // Without creator and version attributes the loader fills in "Home Brew" and "1.0".
            Assert.Equal("Home Brew", g.creator);
            Assert.Equal("1.0", g.version);
            // The collections are empty, not null, so callers can iterate them without a check.
            Assert.Empty(g.wpt);
            Assert.Empty(g.trk);
        }

        [Fact]
        public void BadInputGivesNullOrAnEmptyGpxAndClosesTheStream()
        {
            // Truncated XML cannot be parsed at all, and the loader then returns null.
            var unreadable = Text("<gpx><wpt");
            Assert.Null(new GPXLoader().LoadGPXFile(unreadable));
            Assert.False(unreadable.CanRead);

            // A waypoint without lat fails the parse: the partly filled gpx comes back without
            // any waypoint or track.
            var noLat = Text("<gpx xmlns='" + GpxNs + "' creator='c'><wpt lon='8'/><trk><name>t</name></trk></gpx>");
            gpx partial = new GPXLoader().LoadGPXFile(noLat);
            // Attributes read before the failing waypoint keep their values in the returned gpx.
            Assert.Equal("c", partial.creator);
            Assert.Empty(partial.wpt);
            Assert.Empty(partial.trk);
            Assert.False(noLat.CanRead);
        }

        [Fact]
        public void SavedGpxLoadsBackWhole()
        {
            var time = new DateTime(2024, 6, 2, 8, 30, 0, DateTimeKind.Utc);
            var saved = new gpx { creator = "TrailMap", version = "1.1" };
            saved.wpt.Add(new wpt { lat = "46.5", lon = "7.9", ele = "1200", name = "Hut", Description = "open in summer", time = time });
            saved.wpt.Add(new wpt { lat = "46.6", lon = "7.8", name = "Lake", time = time });
            var track = new trk { name = "Loop" };
            track.trkseg.Add(new trkpt { lat = "46.50", lon = "7.90", ele = "1200.5", time = time });
            track.trkseg.Add(new trkpt { lat = "46.55", lon = "7.85", ele = "1310", time = time.AddMinutes(20) });
            saved.trk.Add(track);

            // As GpxFiles.SaveGpx writes it.
            var file = new MemoryStream();
            // Serializing with the GPX 1.1 namespace as default puts every element in that
            // namespace, which is what the loader expects.
            new XmlSerializer(typeof(gpx), GpxNs).Serialize(file, saved);
            gpx g = new GPXLoader().LoadGPXFile(new MemoryStream(file.ToArray()));

            Assert.Equal("TrailMap", g.creator);
            Assert.Equal(2, g.wpt.Count);
            Assert.Equal(new[] { "46.5", "7.9", "1200", "Hut", "open in summer" },
                new[] { g.wpt[0].lat, g.wpt[0].lon, g.wpt[0].ele, g.wpt[0].name, g.wpt[0].Description });
            // The exact time round-trips through the written text and back.
            Assert.Equal(time, g.wpt[0].time.ToUniversalTime());
            Assert.Equal("Lake", g.wpt[1].name);
            trk t = Assert.Single(g.trk);
            Assert.Equal("Loop", t.name);
            Assert.Equal(2, t.trkseg.Count);
            Assert.Equal(new[] { "46.55", "7.85", "1310" }, new[] { t.trkseg[1].lat, t.trkseg[1].lon, t.trkseg[1].ele });
            Assert.Equal(time.AddMinutes(20), t.trkseg[1].time.ToUniversalTime());
        }
    }
}
