/*
 * Declares the map provider and map mode enums and IMapProvider, which yields a tile Uri for each
 * x, y and zoom level.
 */
using System;
using Microsoft.Maps.MapControl;

namespace TrailMap
{
    public enum MapProvider { Bing = 0, Google, Yahoo }
    public enum MapType { Normal = 0, Satellite, Hybrid, Terrain }
    public enum WmsMapModes { WMS }

    public interface IMapProvider
    {
        string FileExtn { get; }
        Uri GetUri(int x, int y, int zoomLevel);
        MapType MapMode { get; set; }
        TileSource HybridBase { get; }
    }
}
