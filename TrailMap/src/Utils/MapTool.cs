using Microsoft.Maps.MapControl;
using System.Windows;
using System.Net.Browser;

namespace TrailMap.Utils
{
    /// <summary>
    /// View is 0, so it is the default tool.
    /// </summary>
    public enum MapTool { View = 0, CaptureTiles,  DrawTrail }
}
