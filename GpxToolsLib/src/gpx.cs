/*
 * Models a GPX document as classes that XmlSerializer can read and write: a gpx root holds
 * waypoints and tracks, each track holds a flat list of track points, and a separate rte type
 * holds waypoints. Every class repeats one pattern: a private backing field, a property whose
 * setter stores the value and raises PropertyChanged only when it differs from the current one,
 * and its own OnPropertyChanged. Coordinates and elevation stay as strings, so text read from a
 * file is written back unchanged. Only trkpt turns elevation into a number, and only when asked.
 * Lists start empty, so callers can add items without creating the lists first.
 */
namespace GpxToolsLib {
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.Globalization;

	/// <summary>
	/// Root of the model: waypoints and tracks become repeated child elements, and version and
	/// creator become attributes.
	/// </summary>
	[XmlType("gpx")]
	public class gpx : System.ComponentModel.INotifyPropertyChanged {
		
		private List<wpt> wptField;

		private List<trk> trkField;

		private string versionField;

		private string creatorField;

		/// <summary>
		/// A new gpx writes version "1.1" and creator "Home Brew" unless they are changed, and both
		/// lists are empty rather than null. The fields are assigned directly, so construction
		/// raises no PropertyChanged.
		/// </summary>
		public gpx() {
            this.trkField = new List<trk>();
            this.wptField = new List<wpt>();
			this.versionField = "1.1";
			this.creatorField = "Home Brew";
		}
		
		/// <summary>
		/// XmlElement on a list makes each item a direct child element named wpt, with no wrapping
		/// element, so waypoints sit beside the trk elements under the root.
		/// </summary>
		[XmlElement("wpt")]
		public List<wpt> wpt {
			get {
				return this.wptField;
			}
			// Every reference-typed setter in the file follows this rule. When the field already
			// holds a value, Equals decides, and for a List that is reference equality. Assigning
			// the same list instance raises nothing, while a new list with identical items raises
			// wpt. When the field is null, the value is always stored and the event raised, even
			// if the new value is also null.
			set {
				if ((this.wptField != null)) {
					if ((this.wptField.Equals(value) != true)) {
						this.wptField = value;
						this.OnPropertyChanged("wpt");
					}
				}
				else {
					this.wptField = value;
					this.OnPropertyChanged("wpt");
				}
			}
		}
		
		[XmlElement("trk")]
		public List<trk> trk {
			get {
				return this.trkField;
			}
			set {
				if ((this.trkField != null)) {
					if ((this.trkField.Equals(value) != true)) {
						this.trkField = value;
						this.OnPropertyChanged("trk");
					}
				}
				else {
					this.trkField = value;
					this.OnPropertyChanged("trk");
				}
			}
		}
		
		/// <summary>
		/// Strings compare by value, so setting version to "1.1" on a new gpx raises no event.
		/// Setting it to null stores null and raises. Every later null assignment raises again,
		/// because the null branch skips the comparison.
		/// </summary>
		[XmlAttribute()]
		public string version {
			get {
				return this.versionField;
			}
			set {
				if ((this.versionField != null)) {
					if ((this.versionField.Equals(value) != true)) {
						this.versionField = value;
						this.OnPropertyChanged("version");
					}
				}
				else {
					this.versionField = value;
					this.OnPropertyChanged("version");
				}
			}
		}
		
		[XmlAttribute()]
		public string creator {
			get {
				return this.creatorField;
			}
			set {
				if ((this.creatorField != null)) {
					if ((this.creatorField.Equals(value) != true)) {
						this.creatorField = value;
						this.OnPropertyChanged("creator");
					}
				}
				else {
					this.creatorField = value;
					this.OnPropertyChanged("creator");
				}
			}
		}

		/// <summary>
		/// Each class has its own event, so a subscriber to a gpx hears only when its own
		/// properties are replaced, not changes made inside its waypoints or tracks.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The delegate is copied to a local first, so a handler removed on another thread between
		/// the null check and the call cannot cause a null dereference. The method is public and
		/// virtual, so callers or subclasses can raise or intercept a notification for any name.
		/// </summary>
		public virtual void OnPropertyChanged(string info) {
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
			}
		}
	}

	/// <summary>
	/// A single point with name, cmt, desc, sym, ele and time elements and lat/lon attributes. It
	/// is used both directly under gpx and inside rte.
	/// </summary>
	[XmlType("wpt")]
	public class wpt : System.ComponentModel.INotifyPropertyChanged {

		private string eleField = null;

		/// <summary>
		/// DateTime is a value type, so time starts at default(DateTime) and is always serialized,
		/// unlike the string fields, which the serializer omits while they are null.
		/// </summary>
		private System.DateTime timeField;

		private string nameField = null;

		private string cmtField = null;

		private string descField = null;

		private string symField = null;

		private string latField = null;

		private string lonField = null;

		public wpt() {
		}

        /// <summary>
        /// Hidden from XML; it merges the two free-text fields into one value.
        /// </summary>
        [XmlIgnoreAttribute]
        public string Description {
            get {
                string description = null;
                // Prefers desc unless it is null, empty or whitespace, then falls back to cmt
                // under the same test. With desc "  " and cmt "Spring" the result is "Spring", and
                // with both blank it is null rather than an empty string.
                if (!string.IsNullOrWhiteSpace(this.descField)) {
                    description = descField;
                }
                else if (!string.IsNullOrWhiteSpace(this.cmtField)) {
                    description = cmtField;
                }
                return description;
            }
            // Writes the same value into both backing fields directly, bypassing the cmt and desc
            // setters, so neither raises PropertyChanged. Afterwards both elements serialize with
            // identical text.
            set {
                this.cmtField = value;
                this.descField = value;
            }
        }

		public string ele {
			get {
				return this.eleField;
			}
			set {
				if ((this.eleField != null)) {
					if ((this.eleField.Equals(value) != true)) {
						this.eleField = value;
						this.OnPropertyChanged("ele");
					}
				}
				else {
					this.eleField = value;
					this.OnPropertyChanged("ele");
				}
            }
        }
		
		public System.DateTime time {
			get {
				return this.timeField;
			}
			set {
				// No null branch is needed because DateTime cannot be null. DateTime.Equals
				// compares ticks only, so assigning the same instant with a different Kind raises
				// nothing and keeps the old Kind.
				if ((this.timeField.Equals(value) != true)) {
					this.timeField = value;
					this.OnPropertyChanged("time");
				}
			}
        }
		
		public string name {
			get {
				return this.nameField;
			}
			set {
				if ((this.nameField != null)) {
					if ((this.nameField.Equals(value) != true)) {
						this.nameField = value;
						this.OnPropertyChanged("name");
					}
				}
				else {
					this.nameField = value;
					this.OnPropertyChanged("name");
				}
			}
		}
		
		public string cmt {
			get {
				return this.cmtField;
			}
			set {
				if ((this.cmtField != null)) {
					if ((this.cmtField.Equals(value) != true)) {
						this.cmtField = value;
						this.OnPropertyChanged("cmt");
					}
				}
				else {
					this.cmtField = value;
					this.OnPropertyChanged("cmt");
				}
			}
		}
		
		public string desc {
			get {
				return this.descField;
			}
			set {
				if ((this.descField != null)) {
					if ((this.descField.Equals(value) != true)) {
						this.descField = value;
						this.OnPropertyChanged("desc");
					}
				}
				else {
					this.descField = value;
					this.OnPropertyChanged("desc");
				}
			}
		}
		
		public string sym {
			get {
				return this.symField;
			}
			set {
				if ((this.symField != null)) {
					if ((this.symField.Equals(value) != true)) {
						this.symField = value;
						this.OnPropertyChanged("sym");
					}
				}
				else {
					this.symField = value;
					this.OnPropertyChanged("sym");
				}
			}
		}
		
		/// <summary>
		/// lat and lon stay as text and are never parsed or range-checked, so whatever string is
		/// set becomes the attribute value.
		/// </summary>
		[XmlAttribute()]
		public string lat {
			get {
				return this.latField;
			}
			set {
				if ((this.latField != null)) {
					if ((this.latField.Equals(value) != true)) {
						this.latField = value;
						this.OnPropertyChanged("lat");
					}
				}
				else {
					this.latField = value;
					this.OnPropertyChanged("lat");
				}
			}
		}
		
		[XmlAttribute()]
		public string lon {
			get {
				return this.lonField;
			}
			set {
				if ((this.lonField != null)) {
					if ((this.lonField.Equals(value) != true)) {
						this.lonField = value;
						this.OnPropertyChanged("lon");
					}
				}
				else {
					this.lonField = value;
					this.OnPropertyChanged("lon");
				}
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public virtual void OnPropertyChanged(string info) {
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
			}
		}
	}

	/// <summary>
	/// The XmlType name makes each item in trk.trkseg serialize as a trkpt element.
	/// </summary>
	[XmlType("trkpt")]
	public class trkpt : System.ComponentModel.INotifyPropertyChanged {

		private string eleField = null;
		private System.DateTime timeField;
		private string latField = null;
		private string lonField = null;

		public trkpt() {
		}

		/// <summary>
		/// Ignored by the serializer and read-only, so the text in ele remains the only stored
		/// form.
		/// </summary>
		[XmlIgnoreAttribute]
		public double Elevation {
			get {
				double result;
				// Parses with the invariant culture and NumberStyles.Float, so "123.4" gives 123.4
				// whatever the machine's locale. Null, empty, "123,4" or any other unparsable text
				// yields 0, which cannot be told apart from a real elevation of 0.
				if (!double.TryParse(eleField, NumberStyles.Float, CultureInfo.InvariantCulture, out result)) {
					result = 0;
				}
				return result;
			}
		}

		public string ele {
			get {
				return this.eleField;
			}
			set {
				if ((this.eleField != null)) {
					if ((this.eleField.Equals(value) != true)) {
						this.eleField = value;
						this.OnPropertyChanged("ele");
					}
				}
				else {
					this.eleField = value;
					this.OnPropertyChanged("ele");
				}
			}
		}

		/// <summary>
		/// Same value-type rule as wpt.time: an event is raised only when the ticks differ.
		/// </summary>
		public System.DateTime time {
			get {
				return this.timeField;
			}
			set {
				if ((this.timeField.Equals(value) != true)) {
					this.timeField = value;
					this.OnPropertyChanged("time");
				}
			}
		}

		[XmlAttribute()]
		public string lat {
			get {
				return this.latField;
			}
			set {
				if ((this.latField != null)) {
					if ((this.latField.Equals(value) != true)) {
						this.latField = value;
						this.OnPropertyChanged("lat");
					}
				}
				else {
					this.latField = value;
					this.OnPropertyChanged("lat");
				}
			}
		}

		[XmlAttribute()]
		public string lon {
			get {
				return this.lonField;
			}
			set {
				if ((this.lonField != null)) {
					if ((this.lonField.Equals(value) != true)) {
						this.lonField = value;
						this.OnPropertyChanged("lon");
					}
				}
				else {
					this.lonField = value;
					this.OnPropertyChanged("lon");
				}
			}
		}
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public virtual void OnPropertyChanged(string info) {
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
			}
		}
	}

	/// <summary>
	/// A named track whose points are held in one list, so the model carries a single segment per
	/// track.
	/// </summary>
	[XmlType("trk")]
	public class trk : System.ComponentModel.INotifyPropertyChanged {
		
		private string nameField = null;
		
		/// <summary>
		/// Created in the constructor, so points can be appended straight away.
		/// </summary>
		private List<trkpt> trksegField;

		public trk() {
            this.trksegField = new List<trkpt>();
		}
		
		public string name {
			get {
				return this.nameField;
			}
			set {
				if ((this.nameField != null)) {
					if ((this.nameField.Equals(value) != true)) {
						this.nameField = value;
						this.OnPropertyChanged("name");
					}
				}
				else {
					this.nameField = value;
					this.OnPropertyChanged("name");
				}
			}
		}
		
		/// <summary>
		/// With no XmlElement attribute, the list becomes a single trkseg wrapper element around
		/// the points. Reassigning it follows the same reference-equality rule as gpx.wpt.
		/// </summary>
		public List<trkpt> trkseg {
			get {
				return this.trksegField;
			}
			set {
				if ((this.trksegField != null)) {
					if ((this.trksegField.Equals(value) != true)) {
						this.trksegField = value;
						this.OnPropertyChanged("trkseg");
					}
				}
				else {
					this.trksegField = value;
					this.OnPropertyChanged("trkseg");
				}
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public virtual void OnPropertyChanged(string info) {
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
			}
		}
	}

	/// <summary>
	/// A route with name, cmt and desc elements plus its points. The C# class name differs from its
	/// XML type name.
	/// </summary>
	[XmlType("rte")]
	public class Route : System.ComponentModel.INotifyPropertyChanged {
		
		private string nameField = null;
		
		private string cmtField = null;
		
		private string descField = null;
		
		/// <summary>
		/// Route points are wpt objects, so each carries the full set of waypoint fields, including
		/// Description.
		/// </summary>
		private List<wpt> rteptField;

		public Route() {
            this.rteptField = new List<wpt>();
		}

		public string name {
			get {
				return this.nameField;
			}
			set {
				if ((this.nameField != null)) {
					if ((this.nameField.Equals(value) != true)) {
						this.nameField = value;
						this.OnPropertyChanged("name");
					}
				}
				else {
					this.nameField = value;
					this.OnPropertyChanged("name");
				}
			}
		}
		
		public string cmt {
			get {
				return this.cmtField;
			}
			set {
				if ((this.cmtField != null)) {
					if ((this.cmtField.Equals(value) != true)) {
						this.cmtField = value;
						this.OnPropertyChanged("cmt");
					}
				}
				else {
					this.cmtField = value;
					this.OnPropertyChanged("cmt");
				}
			}
		}
		
		public string desc {
			get {
				return this.descField;
			}
			set {
				if ((this.descField != null)) {
					if ((this.descField.Equals(value) != true)) {
						this.descField = value;
						this.OnPropertyChanged("desc");
					}
				}
				else {
					this.descField = value;
					this.OnPropertyChanged("desc");
				}
			}
		}
		
		/// <summary>
		/// As with trk.trkseg, the list serializes as one rtept wrapper element. Each item takes
		/// wpt's XmlType name, so the points appear as wpt elements inside rtept.
		/// </summary>
		public List<wpt> rtept {
			get {
				return this.rteptField;
			}
			set {
				if ((this.rteptField != null)) {
					if ((this.rteptField.Equals(value) != true)) {
						this.rteptField = value;
						this.OnPropertyChanged("rtept");
					}
				}
				else {
					this.rteptField = value;
					this.OnPropertyChanged("rtept");
				}
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Same delegate-copy pattern as gpx.OnPropertyChanged. Only the route's own properties
		/// reach this event, not edits to individual points.
		/// </summary>
		public virtual void OnPropertyChanged(string info) {
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
			}
		}
	}
}
