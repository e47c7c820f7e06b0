/*
 * Gathers GPX tracks and waypoints into an input set and an output set, lets the user edit the
 * output on a map, plots elevation profiles, and saves the output as a GPX file. Loaded files fill
 * the input collections, and the move buttons shift selected items between input and output. Every
 * change to the output collections raises OutputTrackChanged, but only while the control is
 * visible. OutputTrks and CurrentWayPoints turn the output into map polylines and pins. Reading
 * OutputTrks also refreshes lastRender, which the edit and point-removal handlers search, so it
 * must be read before they run. InitializeDrawTrack must run before any plot button is used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Maps.MapControl;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GpxToolsLib;
using TrailMap.Utils;
using System.Linq;
using System.Globalization;

namespace TrailMap.Controls
{
    public partial class DrawTrack : UserControl
    {
        //*******************************************
        #region Support
        //*******************************************
        readonly Color normalColor = Color.FromArgb(255, 0xe5, 0x69, 0x10);
        /// <summary>
        /// Blue marks the track being edited and any pin under the mouse; the orange normalColor is
        /// used otherwise.
        /// </summary>
        readonly Color highlighColor = Colors.Blue;
        /// <summary>
        /// Creator and version of the most recently loaded GPX file, written into saved files;
        /// these defaults apply if nothing has been loaded.
        /// </summary>
        string lastLoadedCreator = "Home Brew";
        string lastLoadedVersion = "1.1";
        /// <summary>
        /// Host page, set by InitializeDrawTrack; every plot handler reaches its elePlot, so it
        /// must be set first.
        /// </summary>
        private MainPage m_mainpage = null;
        #endregion

        //*******************************************
        #region Event that gets raised when the outputTrks (or tracks to
        //         be pasted on the map) have been changed
        //*******************************************
        public delegate void OutputTrackChangedHandler(bool doNotChangeView);
        /// <summary>
        /// Edits, point removals and waypoint removals raise it with true; plain changes to the
        /// output collections raise it with false.
        /// </summary>
        public event OutputTrackChangedHandler OutputTrackChanged;
        #endregion


        /// <summary>
        /// The rendered track currently in edit mode, or null. Each read of OutputTrks replaces it
        /// with a fresh TrackPoints, so its pins match the latest rendering.
        /// </summary>
        private TrackPoints onEdit = null;

        /// <summary>
        /// Input collections hold loaded items waiting to be used; the output collections are the
        /// ones listed, rendered and saved.
        /// </summary>
        private ObservableCollection<trk> inputTrks = new ObservableCollection<trk>();
        private ObservableCollection<trk> outputTrks = new ObservableCollection<trk>();
        private ObservableCollection<wpt> inputWaypoints = new ObservableCollection<wpt>();
        private ObservableCollection<wpt> outputWaypoints = new ObservableCollection<wpt>();
        /// <summary>
        /// Result of the latest OutputTrks read, holding one entry per output track; it stays null
        /// until the first read.
        /// </summary>
        private List<TrackPoints> lastRender = null;

        public DrawTrack()
        {
            InitializeComponent();

            listOfOutputTracks.ItemsSource = outputTrks;
            listOfOutputWaypoints.ItemsSource = outputWaypoints;

            // Both output collections share one handler, so a change to either raises
            // OutputTrackChanged(false).
            outputTrks.CollectionChanged += outputTrks_CollectionChanged;
            outputWaypoints.CollectionChanged += outputTrks_CollectionChanged;
        }

       
        public void InitializeDrawTrack(MainPage mainPage)
        {
            this.m_mainpage = mainPage;
        }

        
        

        
        #region track and waypoint management members. Those waypoints pasted on the map are not the actugal underlying data.

        public TrackPoints CurrentEditTrack
        {
            get
            {
                return onEdit;
            }
            set
            {
                onEdit = value;
            }
        }

        /// <summary>
        /// Builds new pins on every read, each bound to its wpt through DataContext, so the click
        /// handlers reach and change the underlying waypoint itself.
        /// </summary>
        public List<WaypointPin> CurrentWayPoints
        {
            get
            {
                List<WaypointPin> ret = new List<WaypointPin>();
                
                foreach (wpt waypt in outputWaypoints)
                {
                    Location loc = new Location(double.Parse(waypt.lat, CultureInfo.InvariantCulture), double.Parse(waypt.lon, CultureInfo.InvariantCulture));
                    WaypointPin pin = new WaypointPin()
                    {
                        Width = 90,
                        Height = 36,
                        DataContext = waypt,
                        Location = loc

                    };
                    pin.MouseEnter += waypoint_MouseEnter;
                    pin.MouseLeave += waypoint_MouseLeave;
                    pin.MouseRightButtonDown += waypoint_MouseRightButtonDown;
                    pin.MouseLeftButtonDown += waypoint_MouseLeftButtonDown;
                    ret.Add(pin);
                }
                return ret;
            }
        }


        public void AddWayPoints(Location loc)
        {
            wpt newWaypoint = new wpt();
            // Numbering follows the current count, so with three output waypoints the new one is
            // named waypoint4.
            newWaypoint.name = string.Format("waypoint{0}", outputWaypoints.Count + 1);
            // Coordinates are kept as strings to match the wpt fields, written as GPX has them
            // (invariant culture). They are parsed back with double.Parse when pins are built.
            newWaypoint.lon = loc.Longitude.ToString(CultureInfo.InvariantCulture);
            newWaypoint.lat = loc.Latitude.ToString(CultureInfo.InvariantCulture);
            outputWaypoints.Add(newWaypoint);
        }

        /// <summary>
        /// Builds one polyline per output track, with points in trkseg order. Only the track in
        /// edit mode gets pushpins, one per point in the same order, which is what lets a pin's
        /// index find its point later. Reading this property replaces both lastRender and onEdit.
        /// </summary>
        public List<TrackPoints> OutputTrks
        {
            get
            {
                lastRender = new List<TrackPoints>();
                foreach (trk aTrk in outputTrks)
                {
                    MapPolyline pl = new MapPolyline();
                    // The track in edit mode is drawn blue and every other track orange; with
                    // nothing in edit mode, all are orange.
                    if (onEdit != null)
                    {
                        if (aTrk == onEdit.Track)
                        {
                            pl.Stroke = new SolidColorBrush(highlighColor);
                        }
                        else
                        {
                            pl.Stroke = new SolidColorBrush(normalColor);
                        }
                    }
                    else
                    {
                        pl.Stroke = new SolidColorBrush(normalColor);
                    }
                    pl.StrokeThickness = 5;

                    pl.Opacity = 0.75;



                    LocationCollection locs = new LocationCollection();
                    // Compares the underlying trk, because onEdit belongs to an earlier rendering
                    // and is not one of the objects built here.
                    bool isOnEdit = (onEdit != null && aTrk == onEdit.Track);
                    ObservableCollection<Pushpin> boundPins = new ObservableCollection<Pushpin>();
                    foreach (trkpt ppTrk in aTrk.trkseg)
                    {
                        // The point's Elevation is passed as the location's altitude; latitude and
                        // longitude are parsed with invariant culture to match how they are
                        // stored.
                        Location loc = new Location(double.Parse(ppTrk.lat, CultureInfo.InvariantCulture), double.Parse(ppTrk.lon, CultureInfo.InvariantCulture), ppTrk.Elevation);
                        locs.Add(loc);
                        if (isOnEdit)
                        {
                            Pushpin ppin = new Pushpin();
                            ppin.Location = loc;
                            ppin.MouseEnter += pushPin_MouseEnter;
                            ppin.MouseLeave += pushPin_MouseLeave;
                            ppin.MouseRightButtonDown += pushPin_MouseRightButtonDown;
                            ppin.MouseLeftButtonDown += pushPin_MouseLeftButtonDown;
                            boundPins.Add(ppin);
                        }
                    }

                    pl.Locations = locs;
                    TrackPoints r = new TrackPoints(pl, boundPins, aTrk);
                    if (isOnEdit)
                    {
                        // Swaps onEdit for the new rendering, so its PushPins are the pins now on
                        // the map.
                        onEdit = r;
                    }
                    lastRender.Add(r);

                }
                return lastRender;
            }
        }

        #endregion

        #region Edit function of the tracks
        /// <summary>
        /// Chooses the selected output track, or the first one if nothing is selected, and finds
        /// its rendering in lastRender. If there are no output tracks, onEdit keeps its previous
        /// value.
        /// </summary>
        private void EditMenuItem_Click(object sender, RoutedEventArgs e)
        {
            trk tempData = listOfOutputTracks.SelectedItem as trk;
            if (tempData == null && outputTrks.Count > 0)
            {
                tempData = outputTrks[0];
            }

            if (tempData != null)
            {
                onEdit = lastRender.Where(trackLocal => trackLocal.Track == tempData).First();
            }
            if (onEdit == null)
            {
                MessageBox.Show("please select any one track in the outputtrack list and click edit");
            }
            UpdateOutputTracksMenuItemVisiblity();
            // Passing true makes handlers redraw without moving the view, so the chosen track now
            // appears highlighted and carries its point pins.
            if (this.OutputTrackChanged != null && Visibility == Visibility.Visible)
            {
                OutputTrackChanged(true);
            }
        }

        /// <summary>
        /// Shows only the menu item that makes sense: Stop Edit while a track is in edit mode, Edit
        /// otherwise.
        /// </summary>
        private void UpdateOutputTracksMenuItemVisiblity()
        {
            if (onEdit != null)
            {
                trackPointEditMenuItem.Visibility = Visibility.Collapsed;
                trackPointStopEditMenuItem.Visibility = Visibility.Visible;
            }
            else
            {
                trackPointEditMenuItem.Visibility = Visibility.Visible;
                trackPointStopEditMenuItem.Visibility = Visibility.Collapsed;
            }
        }

        private void StopEditMenuItem_Click(object sender, RoutedEventArgs e)
        {
            StopEditTrack();
        }

        /// <summary>
        /// Clearing onEdit means the next OutputTrks read draws every track orange and without
        /// pins.
        /// </summary>
        private void StopEditTrack()
        {
            onEdit = null;
            UpdateOutputTracksMenuItemVisiblity();
            if (this.OutputTrackChanged != null && Visibility == Visibility.Visible)
            {
                OutputTrackChanged(true);
            }
        }
        #endregion

        #region Plot click handler
        /// <summary>
        /// Merges the points of all selected output tracks, or of the first output track when
        /// nothing is selected, and plots them if any exist.
        /// </summary>
        private void trackPlotThisMenuItem_Click(object sender, RoutedEventArgs e)
        {
            List<trkpt> trackToPlot = new List<trkpt>();
            if (listOfOutputTracks.SelectedItem != null)
            {
                foreach (object item in listOfOutputTracks.SelectedItems)
                {
                    trk selectedTrack = item as trk;
                    trackToPlot.AddRange(selectedTrack.trkseg);
                }
            }
            else
            {
                if (outputTrks.Count > 0)
                {
                    trk selectedTrack = outputTrks[0];
                    trackToPlot.AddRange(selectedTrack.trkseg);
                }
            }
            if (trackToPlot.Count > 0)
            {
                m_mainpage.elePlot.Visibility = Visibility.Visible;
                // Sorting by time turns points from several tracks into one time-ordered sequence
                // for the plot.
                var orderedtrkpts = from trkPt
                                in trackToPlot
                                orderby trkPt.time
                                select trkPt;
                m_mainpage.elePlot.PlotTrack(orderedtrkpts.ToList<trkpt>());
            }
        }

        #endregion

        #region Waypoint click handler on madcontrol
        /// <summary>
        /// The dialog gets the same wpt object, so its edits change the output waypoint directly.
        /// </summary>
        void waypoint_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WaypointPin pin = sender as WaypointPin;
            wpt bindedWayPoint = pin.DataContext as wpt;


            EditWaypoint ed = new EditWaypoint()
            {
                DataContext = bindedWayPoint
            };
            ed.Show();
        }

        /// <summary>
        /// Moves the clicked waypoint back to the input list. The Remove raises
        /// OutputTrackChanged(false) through CollectionChanged, and the explicit call then raises
        /// it again with true.
        /// </summary>
        void waypoint_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            WaypointPin pin = sender as WaypointPin;
            wpt bindedWayPoint = pin.DataContext as wpt;
            outputWaypoints.Remove(bindedWayPoint);
            inputWaypoints.Add(bindedWayPoint);

            if (this.OutputTrackChanged != null && Visibility == Visibility.Visible)
            {
                OutputTrackChanged(true);
            }
            // Marks the click as handled so it does not travel on to elements further up.
            e.Handled = true;
        }

        void waypoint_MouseLeave(object sender, MouseEventArgs e)
        {
            WaypointPin pin = sender as WaypointPin;
            if (pin != null)
            {
                pin.Background = new SolidColorBrush(normalColor);
            }
        }

        void waypoint_MouseEnter(object sender, MouseEventArgs e)
        {
            WaypointPin pin = sender as WaypointPin;
            if (pin != null)
            {
                pin.Background = new SolidColorBrush(highlighColor);
            }
        }
        #endregion

        #region Track Point on map click handler
        void pushPin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Pins exist only for the track in edit mode and were built one per trkseg point in order,
        /// so a pin's index is its point's index. For example, right-clicking the third pin removes
        /// trkseg[2]. Tracks with no pins are skipped.
        /// </summary>
        void pushPin_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            foreach (TrackPoints tps in lastRender)
            {
                if (tps.PushPins.Count > 0)
                {

                    int i = tps.PushPins.IndexOf(sender as Pushpin);
                    if (i != -1)
                    {
                        tps.Track.trkseg.RemoveAt(i);

                    }

                }

            }
            // The raised event leads to a re-render, which rebuilds the pins so their indexes
            // match the shortened trkseg again.
            if (this.OutputTrackChanged != null && Visibility == Visibility.Visible)
            {
                OutputTrackChanged(true);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Restores the orange background once the mouse leaves the point pin.
        /// </summary>
        void pushPin_MouseLeave(object sender, MouseEventArgs e)
        {
            Pushpin pin = sender as Pushpin;
            if (pin != null)
            {
                pin.Background = new SolidColorBrush(normalColor);
            }
        }

        void pushPin_MouseEnter(object sender, MouseEventArgs e)
        {
            Pushpin pin = sender as Pushpin;
            if (pin != null)
            {
                pin.Background = new SolidColorBrush(highlighColor);
            }
        }



        #endregion

        //*******************************************
        #region UI events handler
        //*******************************************
        void outputTrks_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Raised with false, since a change in which items are in the output may call for a
            // new view.
            if (this.OutputTrackChanged != null && Visibility == Visibility.Visible)
            {
                OutputTrackChanged(false);
            }
        }

        /// <summary>
        /// Moving to any tab other than the first ends edit mode, so pins do not stay active while
        /// that tab is hidden.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CurrentEditTrack != null && mainTab.SelectedIndex != 0)
            {
                StopEditTrack();
            }
        }

        #region
        private void bttnInputAdd_Click(object sender, RoutedEventArgs e)
        {
            // A null result from LoadGpx leaves the lists and the stored creator and version
            // unchanged.
            gpx tempData = GpxFiles.LoadGpx();
            if (tempData != null)
            {
                lastLoadedCreator = tempData.creator;
                lastLoadedVersion = tempData.version;
            }
            if (tempData != null && tempData.trk.Count > 0)
            {
                foreach (trk aTrk in tempData.trk)
                {
                    inputTrks.Add(aTrk);
                }
            }
            // The input list is bound here, after the first load, rather than in the constructor.
            listOfInputTracks.ItemsSource = inputTrks;
        }

        /// <summary>
        /// Removes only the single SelectedItem, even when several tracks are selected.
        /// </summary>
        private void bttnInputRemove_Click(object sender, RoutedEventArgs e)
        {
            if (listOfInputTracks.SelectedItem != null)
                inputTrks.Remove(listOfInputTracks.SelectedItem as trk);
        }

        /// <summary>
        /// Names come from the current count, so with two output tracks the new empty track is
        /// named Track2.
        /// </summary>
        private void bttnOutputNew_Click(object sender, RoutedEventArgs e)
        {
            string name = string.Format("Track{0}", outputTrks.Count);
            trk newTrack = new trk() { name = name };
            outputTrks.Add(newTrack);
        }

        private void bttnOutputRemove_Click(object sender, RoutedEventArgs e)
        {
            if (listOfOutputTracks.SelectedItem != null)
                outputTrks.Remove(listOfOutputTracks.SelectedItem as trk);
        }

        private void bttnInputWaypointsAdd_Click(object sender, RoutedEventArgs e)
        {
            gpx tempData = GpxFiles.LoadGpx();
            if (tempData != null)
            {
                lastLoadedCreator = tempData.creator;
                lastLoadedVersion = tempData.version;
            }
            if (tempData != null && tempData.wpt.Count > 0)
            {
                foreach (wpt aWay in tempData.wpt)
                {
                    inputWaypoints.Add(aWay);
                }
            }
            listOfInputWaypoints.ItemsSource = inputWaypoints;
        }

        /// <summary>
        /// Selected tracks are gathered into a separate list first, because removing them from
        /// inputTrks changes SelectedItems while it is being enumerated. Each Add to outputTrks
        /// raises OutputTrackChanged(false).
        /// </summary>
        private void bttnMoveTrackLeft_Click(object sender, RoutedEventArgs e)
        {
            List<trk> toBeRomovedTrks = new List<trk>();
            if (listOfInputTracks.SelectedItems != null)
            {
                foreach (object item in listOfInputTracks.SelectedItems)
                {
                    outputTrks.Add(item as trk);
                    toBeRomovedTrks.Add(item as trk);
                }
                foreach (trk aTrk in toBeRomovedTrks)
                {
                    inputTrks.Remove(aTrk);
                }
            }
        }

        /// <summary>
        /// Mirror of the move above. Each Remove from outputTrks raises OutputTrackChanged(false).
        /// </summary>
        private void bttnMoveTrackRight_Click(object sender, RoutedEventArgs e)
        {
            List<trk> toBeRomovedTrks = new List<trk>();
            if (listOfOutputTracks.SelectedItems != null)
            {
                foreach (object item in listOfOutputTracks.SelectedItems)
                {
                    inputTrks.Add(item as trk);
                    toBeRomovedTrks.Add(item as trk);
                }
                foreach (trk aTrk in toBeRomovedTrks)
                {
                    outputTrks.Remove(aTrk);
                }
            }
        }

        /// <summary>
        /// Same two-pass move for waypoints, from the input list into the output list.
        /// </summary>
        private void bttnMoveWaypointLeft_Click(object sender, RoutedEventArgs e)
        {
            List<wpt> toBeRomoved = new List<wpt>();
            if (listOfInputWaypoints.SelectedItems != null)
            {
                foreach (object item in listOfInputWaypoints.SelectedItems)
                {
                    outputWaypoints.Add(item as wpt);
                    toBeRomoved.Add(item as wpt);
                }
                foreach (wpt aWay in toBeRomoved)
                {
                    inputWaypoints.Remove(aWay);
                }
            }
        }

        /// <summary>
        /// Returns the selected output waypoints to the input list, again collecting them before
        /// removing.
        /// </summary>
        private void bttnMoveWaypointRight_Click(object sender, RoutedEventArgs e)
        {
            List<wpt> toBeRomoved = new List<wpt>();
            if (listOfOutputWaypoints.SelectedItems != null)
            {
                foreach (object item in listOfOutputWaypoints.SelectedItems)
                {
                    inputWaypoints.Add(item as wpt);
                    toBeRomoved.Add(item as wpt);
                }
                foreach (wpt aWay in toBeRomoved)
                {
                    outputWaypoints.Remove(aWay);
                }
            }
        }

        /// <summary>
        /// Loads both tracks and waypoints into the input lists. Waypoints are added only when the
        /// file holds at least one track.
        /// </summary>
        private void bttnLoadGpxFile_Click(object sender, RoutedEventArgs e)
        {
            gpx tempData = GpxFiles.LoadGpx();
            if (tempData != null)
            {
                lastLoadedCreator = tempData.creator;
                lastLoadedVersion = tempData.version;
            }
            if (tempData != null && tempData.trk.Count > 0)
            {
                foreach (trk aTrk in tempData.trk)
                {
                    inputTrks.Add(aTrk);
                }
                foreach (wpt aWay in tempData.wpt)
                {
                    inputWaypoints.Add(aWay);
                }
            }
            listOfInputWaypoints.ItemsSource = inputWaypoints;
            listOfInputTracks.ItemsSource = inputTrks;
        }

        /// <summary>
        /// Only output tracks and waypoints are saved, tagged with the creator and version of the
        /// last loaded file.
        /// </summary>
        private void bttnSaveGPXFile_Click(object sender, RoutedEventArgs e)
        {
            gpx gpxTosave = new gpx();
            gpxTosave.creator = lastLoadedCreator;
            gpxTosave.version = lastLoadedVersion;
            foreach (trk aTrk in outputTrks)
            {
                gpxTosave.trk.Add(aTrk);
            }
            foreach (wpt aWay in outputWaypoints)
            {
                gpxTosave.wpt.Add(aWay);
            }
            GpxFiles.SaveGpx(gpxTosave);
        }

        /// <summary>
        /// Plots every input track, not the output, merged and sorted by time. The plot is cleared
        /// first so earlier data does not remain.
        /// </summary>
        private void bttnPlotTrackElevation_Click(object sender, RoutedEventArgs e)
        {
            List<trkpt> trackToPlot = new List<trkpt>();
            foreach (trk aTrk in inputTrks)
            {
                trackToPlot.AddRange(aTrk.trkseg);
            }
            if (trackToPlot.Count > 0)
            {
                
                m_mainpage.elePlot.Visibility = Visibility.Visible;
                var orderedtrkpts = from trkPt
                                in trackToPlot
                                orderby trkPt.time
                                select trkPt;
                m_mainpage.elePlot.ClearPlot();
                m_mainpage.elePlot.PlotTrack(orderedtrkpts.ToList<trkpt>());
            }
            m_mainpage.elePlot.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// Waypoints are copied into trkpt objects carrying ele, time, lat and lon, so the same
        /// PlotTrack method can draw them in time order.
        /// </summary>
        private void bttnPlotWaypointElevation_Click(object sender, RoutedEventArgs e)
        {
            List<trkpt> trackToPlot = new List<trkpt>();
            foreach (wpt aWaypoint in inputWaypoints)
            {
                trkpt newT = new trkpt();
                newT.ele = aWaypoint.ele;
                newT.time = aWaypoint.time;
                newT.lat = aWaypoint.lat;
                newT.lon = aWaypoint.lon;
                trackToPlot.Add(newT);
                
            }
            if (trackToPlot.Count > 0)
            {
                m_mainpage.elePlot.Visibility = Visibility.Visible;
                var orderedtrkpts = from trkPt
                                in trackToPlot
                                orderby trkPt.time
                                select trkPt;
                m_mainpage.elePlot.ClearPlot();
                m_mainpage.elePlot.PlotTrack(orderedtrkpts.ToList<trkpt>());
            }
            m_mainpage.elePlot.Visibility = Visibility.Visible;
        }

        private void bttnGetWaypointElevation_Click(object sender, RoutedEventArgs e)
        {
            // Each loaded waypoint takes the ele of the loaded track point nearest to it by
            // latitude and longitude. Without track points the waypoints stay as they are.
            List<trkpt> trackPoints = inputTrks.SelectMany(aTrk => aTrk.trkseg).ToList();
            if (trackPoints.Count > 0)
            {
                foreach (wpt aWaypoint in inputWaypoints)
                {
                    double lat = double.Parse(aWaypoint.lat, CultureInfo.InvariantCulture);
                    double lon = double.Parse(aWaypoint.lon, CultureInfo.InvariantCulture);
                    // Ranks track points by the sum of squared latitude and longitude differences
                    // in degrees. For a waypoint at (10, 20), a point at (10.1, 20) scores 0.01
                    // and one at (10, 20.05) scores 0.0025, so the second is chosen. OrderBy is
                    // stable, so on a tie the earlier point in the list wins.
                    trkpt nearest = trackPoints.OrderBy(trkPt => Math.Pow(double.Parse(trkPt.lat, CultureInfo.InvariantCulture) - lat, 2) + Math.Pow(double.Parse(trkPt.lon, CultureInfo.InvariantCulture) - lon, 2)).First();
                    // The whole point list is sorted again for each waypoint, so the work grows
                    // with waypoints times track points.
                    aWaypoint.ele = nearest.ele;
                }
            }
        }
        #endregion
        #endregion
    }
}
