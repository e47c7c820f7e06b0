/*
 * Models GPX waypoints, track points, tracks and routes as classes that XmlSerializer maps to and
 * from the wpt, trkpt, trk and rte elements, with coordinates and elevation held as raw strings.
 * Most setters follow one pattern: they store the value and raise PropertyChanged with the
 * property's name when the old value was null or differs by Equals, so data-bound views see edits.
 * A Track owns a list of TrackPoint objects and a Route owns a list of Waypoint objects, each
 * created empty in the constructor. TrackPoint adds a read-only numeric elevation parsed from its
 * text. Waypoint adds an unserialized Description that merges its details and comment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace TileDownLoader.Elevation
{
    //http://www.topografix.com/GPX/1/1
    //http://www.filefacts.com/gpx-file-extension

    /// <summary>
    /// A waypoint.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("wpt")]
    public class Waypoint : INotifyPropertyChanged
    {

        /// <summary>
        /// Elevation is kept as the unparsed text of the ele element, and Waypoint does no numeric
        /// conversion, so any string, including an empty one, is stored as given.
        /// </summary>
        private string eleField;

        /// <summary>
        /// Holds default(DateTime), which is DateTime.MinValue, until Time is set. Being a value
        /// type it is never null, so XmlSerializer writes a time element even for points that never
        /// had one.
        /// </summary>
        private System.DateTime timeField;

        private string nameField;

        private string cmtField;

        private string descField;

        private string symField;

        private string latField;

        private string lonField;

        /// <summary>
        /// Description of the point: the details if set, otherwise the comment.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string Description
        {
            get
            {
                // Starts as null, which is what is returned when both desc and cmt are null, empty
                // or only whitespace.
                string desc = null;
                // Details take priority, and whitespace-only text counts as absent. So desc "  "
                // with cmt "Spring" yields "Spring", while desc "Peak" yields "Peak" whatever the
                // comment holds.
                if (!string.IsNullOrWhiteSpace(this.descField))
                {
                    desc = this.descField;
                }
                else if (!string.IsNullOrWhiteSpace(this.cmtField))
                {
                    desc = this.cmtField;
                }
                return desc;
            }
            set
            {
                // Writes both backing fields directly rather than through Comment and Details, so
                // no PropertyChanged event is raised for either. Because this property is
                // XmlIgnore'd, the value reaches XML only as identical cmt and desc elements.
                this.cmtField = value;
                this.descField = value;
            }
        }

        /// <summary>
        /// Elevation (in meters) of the point.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ele")]
        public string Elevation
        {
            get
            {
                return this.eleField;
            }
            set
            {
                // A null field accepts any value, even null again, and always raises the event.
                // Otherwise string.Equals compares ordinally, so a change in case such as "m" to
                // "M" counts as a change, and assigning null to a set value also stores null and
                // raises.
                if ((this.eleField != null))
                {
                    if ((this.eleField.Equals(value) != true))
                    {
                        this.eleField = value;
                        this.OnPropertyChanged("Elevation");
                    }
                }
                else
                {
                    this.eleField = value;
                    this.OnPropertyChanged("Elevation");
                }
            }
        }
        
        /// <summary>
        /// Timestamp of the waypoint. Its setter has no null branch because DateTime is a value
        /// type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("time")]
        public System.DateTime Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                // DateTime.Equals compares ticks only, so a value with the same ticks but a
                // different Kind (UTC versus Local) is neither stored nor reported.
                if ((this.timeField.Equals(value) != true))
                {
                    this.timeField = value;
                    this.OnPropertyChanged("Time");
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.nameField != null))
                {
                    if ((this.nameField.Equals(value) != true))
                    {
                        this.nameField = value;
                        this.OnPropertyChanged("Name");
                    }
                }
                else
                {
                    this.nameField = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Comment
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cmt")]
        public string Comment
        {
            get
            {
                return this.cmtField;
            }
            set
            {
                if ((this.cmtField != null))
                {
                    if ((this.cmtField.Equals(value) != true))
                    {
                        this.cmtField = value;
                        this.OnPropertyChanged("Comment");
                    }
                }
                else
                {
                    this.cmtField = value;
                    this.OnPropertyChanged("Comment");
                }
            }
        }
        
        /// <summary>
        /// A text description of the element. Holds additional information about the element intended for the user, not the GPS.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("desc")]
        public string Details
        {
            get
            {
                return this.descField;
            }
            set
            {
                if ((this.descField != null))
                {
                    if ((this.descField.Equals(value) != true))
                    {
                        this.descField = value;
                        this.OnPropertyChanged("Details");
                    }
                }
                else
                {
                    this.descField = value;
                    this.OnPropertyChanged("Details");
                }
            }
        }
        
        /// <summary>
        /// Text of GPS symbol name. For interchange with other programs, use the exact spelling of the symbol as displayed on the GPS. If the GPS abbreviates words, spell them out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sym")]
        public string Symbol
        {
            get
            {
                return this.symField;
            }
            set
            {
                if ((this.symField != null))
                {
                    if ((this.symField.Equals(value) != true))
                    {
                        this.symField = value;
                        this.OnPropertyChanged("Symbol");
                    }
                }
                else
                {
                    this.symField = value;
                    this.OnPropertyChanged("Symbol");
                }
            }
        }

        /// <summary>
        /// Latitude of the point. This is always in decimal degrees, and always in WGS84 datum.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("lat")]
        public string Latitude
        {
            get
            {
                return this.latField;
            }
            set
            {
                if ((this.latField != null))
                {
                    // Coordinates stay as text, so nothing here checks the decimal-degree range. A
                    // value like "91" or "abc" is stored and serialized as given.
                    if ((this.latField.Equals(value) != true))
                    {
                        this.latField = value;
                        this.OnPropertyChanged("Latitude");
                    }
                }
                else
                {
                    this.latField = value;
                    this.OnPropertyChanged("Latitude");
                }
            }
        }
        
        /// <summary>
        /// Longitude of the point. This is always in decimal degrees, and always in WGS84 datum.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("lon")]
        public string Longitude
        {
            get
            {
                return this.lonField;
            }
            set
            {
                if ((this.lonField != null))
                {
                    if ((this.lonField.Equals(value) != true))
                    {
                        this.lonField = value;
                        this.OnPropertyChanged("Longitude");
                    }
                }
                else
                {
                    this.lonField = value;
                    this.OnPropertyChanged("Longitude");
                }
            }
        }

        /// <summary>
        /// Raised by the setters with the exact property name as the argument, which binding
        /// frameworks match against the property they display.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so a subclass can intercept every notification, or a caller can
        /// raise one by hand, for example after setting Description, which raises none itself.
        /// </summary>
        public virtual void OnPropertyChanged(string info)
        {
            // Copying the delegate to a local first means a handler removed by another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
    }
    
    /// <summary>
    /// A Track Point holds the coordinates, elevation, timestamp, and metadata for a single point in a track.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("trkpt")]
    public class TrackPoint : INotifyPropertyChanged
    {
        
        private string eleField;
        
        private System.DateTime timeField;
        
        private string latField;
        
        private string lonField;
        
        /// <summary>
        /// An explicit public parameterless constructor is what XmlSerializer needs to create
        /// instances while reading.
        /// </summary>
        public TrackPoint()
        {
        }

        /// <summary>
        /// Numeric view of ElevationText for calculations. Being get-only and XmlIgnore'd, it is
        /// never written to XML, and edits to ElevationText raise only "ElevationText", not
        /// "Elevation".
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public double Elevation
        {
            get
            {
                double elevation;
                // Parses with the invariant culture and NumberStyles.Float, which allows
                // surrounding whitespace, a sign, a decimal point and an exponent but no thousands
                // separator. For example, "1234.5" gives 1234.5, "1.2e3" gives 1200, and "1,234.5"
                // fails.
                if(!double.TryParse(this.eleField, NumberStyles.Float, CultureInfo.InvariantCulture, out elevation))
                {
                    // Null, empty or unparseable text becomes 0, so a point without elevation is
                    // indistinguishable from one at sea level.
                    elevation = 0;
                }
                return elevation;
            }
        }

        /// <summary>
        /// Elevation (in meters) of the point.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ele")]
        public string ElevationText
        {
            get
            {
                return this.eleField;
            }
            set
            {
                if ((this.eleField != null))
                {
                    if ((this.eleField.Equals(value) != true))
                    {
                        this.eleField = value;
                        this.OnPropertyChanged("ElevationText");
                    }
                }
                else
                {
                    this.eleField = value;
                    this.OnPropertyChanged("ElevationText");
                }
            }
        }
        
        /// <summary>
        /// Creation/modification timestamp for element. Date and time in are in Univeral Coordinated Time (UTC), not local time! Conforms to ISO 8601 specification for date/time representation. Fractional seconds are allowed for millisecond timing in tracklogs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("time")]
        public System.DateTime Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                if ((this.timeField.Equals(value) != true))
                {
                    this.timeField = value;
                    this.OnPropertyChanged("Time");
                }
            }
        }
        
        /// <summary>
        /// Latitude of point.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("lat")]
        public string Latitude
        {
            get
            {
                return this.latField;
            }
            set
            {
                if ((this.latField != null))
                {
                    if ((this.latField.Equals(value) != true))
                    {
                        this.latField = value;
                        this.OnPropertyChanged("Latitude");
                    }
                }
                else
                {
                    this.latField = value;
                    this.OnPropertyChanged("Latitude");
                }
            }
        }
        
        /// <summary>
        /// Longitude of point.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("lon")]
        public string Longitude
        {
            get
            {
                return this.lonField;
            }
            set
            {
                if ((this.lonField != null))
                {
                    if ((this.lonField.Equals(value) != true))
                    {
                        this.lonField = value;
                        this.OnPropertyChanged("Longitude");
                    }
                }
                else
                {
                    this.lonField = value;
                    this.OnPropertyChanged("Longitude");
                }
            }
        }

        /// <summary>
        /// Each class declares its own event and raiser rather than sharing a base class. A
        /// listener must therefore subscribe per object, to a Track and to each of its TrackPoints
        /// separately.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
    }
    
    /// <summary>
    /// A tracklog.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("trk")]
    public class Track : INotifyPropertyChanged
    {
        
        private string nameField;
        
        /// <summary>
        /// A Track here holds one flat list of points in the order they were added. The trkseg
        /// property carries no XmlElement attribute, so its own name is used as the XML element
        /// name.
        /// </summary>
        private List<TrackPoint> trksegField;
        
        public Track()
        {
            // Created in the constructor so trkseg is not null on a new Track and points can be
            // added at once.
            this.trksegField = new List<TrackPoint>();
        }

        /// <summary>
        /// Name of track.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.nameField != null))
                {
                    if ((this.nameField.Equals(value) != true))
                    {
                        this.nameField = value;
                        this.OnPropertyChanged("Name");
                    }
                }
                else
                {
                    this.nameField = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// A Track Segment holds a list of Track Points which are logically connected in order. To represent a single GPS track where GPS reception was lost, or the GPS receiver was turned off, start a new Track Segment for each continuous span of track data.
        /// </summary>
        public List<TrackPoint> trkseg
        {
            get
            {
                return this.trksegField;
            }
            set
            {
                if ((this.trksegField != null))
                {
                    // List<T> does not override Equals, so this is a reference test. Assigning
                    // another list with the same points still raises, reassigning the same
                    // instance does not, and adding or removing points through the getter raises
                    // nothing.
                    if ((this.trksegField.Equals(value) != true))
                    {
                        this.trksegField = value;
                        this.OnPropertyChanged("trkseg");
                    }
                }
                else
                {
                    this.trksegField = value;
                    this.OnPropertyChanged("trkseg");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
    }

    /// <summary>
    /// A route.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("rte")]
    public class Route : INotifyPropertyChanged
    {

        private string nameField;

        private string cmtField;

        private string descField;

        /// <summary>
        /// Route points reuse the Waypoint type, so each one carries the same name, comment, symbol
        /// and string coordinates as a standalone waypoint.
        /// </summary>
        private List<Waypoint> rteptField;

        public Route()
        {
            // As with Track, the list exists from construction so rtept can be filled without a
            // null check.
            this.rteptField = new List<Waypoint>();
        }

        /// <summary>
        /// Name of route.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.nameField != null))
                {
                    if ((this.nameField.Equals(value) != true))
                    {
                        this.nameField = value;
                        this.OnPropertyChanged("Name");
                    }
                }
                else
                {
                    this.nameField = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// GPS name of route.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cmt")]
        public string Comment
        {
            get
            {
                return this.cmtField;
            }
            set
            {
                if ((this.cmtField != null))
                {
                    if ((this.cmtField.Equals(value) != true))
                    {
                        this.cmtField = value;
                        this.OnPropertyChanged("Comment");
                    }
                }
                else
                {
                    this.cmtField = value;
                    this.OnPropertyChanged("Comment");
                }
            }
        }
        
        /// <summary>
        /// User description of route.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("desc")]
        public string Details
        {
            get
            {
                return this.descField;
            }
            set
            {
                if ((this.descField != null))
                {
                    if ((this.descField.Equals(value) != true))
                    {
                        this.descField = value;
                        this.OnPropertyChanged("Details");
                    }
                }
                else
                {
                    this.descField = value;
                    this.OnPropertyChanged("Details");
                }
            }
        }
        
        /// <summary>
        /// A list of route points.
        /// </summary>
        public List<Waypoint> rtept
        {
            get
            {
                return this.rteptField;
            }
            set
            {
                // Reference comparison as in Track.trkseg. Replacing the list raises "rtept", but
                // changes to individual waypoints are reported only by those waypoints' own
                // events.
                if ((this.rteptField != null))
                {
                    if ((this.rteptField.Equals(value) != true))
                    {
                        this.rteptField = value;
                        this.OnPropertyChanged("rtept");
                    }
                }
                else
                {
                    this.rteptField = value;
                    this.OnPropertyChanged("rtept");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
