/*
 * Chooses MINIMUM or MAXIMUM as the kind of spanning tree a Kruskal computation builds.
 */
namespace Delaunay
{
    public enum KruskalType
    {
        MINIMUM,
        MAXIMUM
    }
}
