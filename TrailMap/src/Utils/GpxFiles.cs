/*
 * Opens and saves GPX files through file dialogs. LoadGpx parses the chosen file with GPXLoader
 * and appends the result to a static collection. SaveGpx serializes a gpx object into the chosen
 * file as XML.
 */
using System.Windows.Controls;
using System.Windows.Browser;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace TrailMap.Utils
{
    public class GpxFiles
    {
        /// <summary>
        /// Static, so it is shared by every caller for the life of the app. Each successful LoadGpx
        /// appends exactly one entry.
        /// </summary>
        private static ObservableCollection<GpxToolsLib.gpx> loadedGpxfiles = new ObservableCollection<GpxToolsLib.gpx>();

        public static GpxToolsLib.gpx LoadGpx()
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "GPX Files|*.gpx";
            d.Multiselect = false;

            // ShowDialog returns a nullable bool. Comparing it to true treats a cancel, whether
            // false or null, as no file, so the method returns null.
            if (d.ShowDialog() == true)
            {
                var loader = new GpxToolsLib.GPXLoader();
                var g1 = loader.LoadGPXFile(d.File.OpenRead());
                loadedGpxfiles.Add(g1);
                return g1;
            }
            return null;
        }

        public static void SaveGpx( GpxToolsLib.gpx gpxData )
        {
            SaveFileDialog d = new SaveFileDialog();
            d.Filter = "GPX Files|*.gpx";
            if( d.ShowDialog() == true )                
            {                    
                using (System.IO.Stream fileStream = d.OpenFile())
                {
                    // The second argument makes the GPX 1.1 namespace the default XML namespace
                    // for the serialized elements.
                    var xs = new XmlSerializer(typeof(GpxToolsLib.gpx), "http://www.topografix.com/GPX/1/1");
                    xs.Serialize(fileStream, gpxData);                                                              
                    fileStream.Close();                                                                                    
                }
            }            
        }



    }
}
