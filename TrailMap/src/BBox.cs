/*
 * Holds an integer rectangle as four public mutable fields: an origin x and y plus a width and
 * height, all set by the constructor.
 */
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Ink;
using System.Xml.Serialization;
using GpxToolsLib;
using Microsoft.Maps.MapControl;

namespace TrailMap
{
    public class BBox
    {        
        public int x;
        public int y;
        public int width;
        public int height;

        /// <summary>
        /// Values are stored as passed, so a negative width or height is kept.
        /// </summary>
        public BBox( int x, int y, int width, int height )
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

    }
}
