/*
 * Gathers shared numeric constants for map geometry and unit conversion: latitude and longitude
 * limits, the earth's circumference and radius, and inch, meter and mile factors, all compile-time
 * values.
 */
using Microsoft.Maps.MapControl;
using System.Windows;

namespace TrailMap
{
    public static class Constants
    {
        public const double EarthMinLatitude = -85.05112878;
        public const double EarthMaxLatitude = 85.05112878;
        public const double EarthMinLongitude = -180;
        public const double EarthMaxLongitude = 180;

        /// <summary>
        /// Equals 2π times EarthRadius. Half of it, 20037508.342789244, appears again as
        /// HalfEarthCircumference and ProjectionOffset.
        /// </summary>
        public const double EarthCircumference = 40075016.68557849;
        public const double HalfEarthCircumference = 20037508.342789244;

        public const double EarthRadius = 6378137;
        public const double ProjectionOffset = 20037508.3427892440;


        public const double INCH_TO_METER = 0.0254;
        public const double METER_TO_INCH = 39.3700787;


        public const double METER_TO_MILE = 0.000621371192;
        public const double MILE_TO_METER = 1609.344;

    }

}
