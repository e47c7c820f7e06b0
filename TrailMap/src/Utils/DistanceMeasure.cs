/*
 * Defines the distance unit choice, with Miles as zero.
 */
namespace TrailMap.Utils
{
    public enum DistanceMeasure { Miles = 0, Kilometers }
}
