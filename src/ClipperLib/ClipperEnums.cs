/*
 * Enumerations for a polygon clipping library. They cover the boolean operation to perform, the
 * fill rule that decides which regions count as inside, and the end and join styles used when
 * offsetting paths. PolyType marks each input path as subject or clip. Direction and EdgeSide are
 * internal and used only within the library.
 */
namespace ClipperLib
{
    public enum ClipType
    {
        ctIntersection,
        ctUnion,
        ctDifference,
        ctXor
    }

    internal enum Direction
    {
        dRightToLeft,
        dLeftToRight
    }

    internal enum EdgeSide
    {
        esLeft,
        esRight
    }

    public enum EndType
    {
        etClosedPolygon,
        etClosedLine,
        etOpenButt,
        etOpenSquare,
        etOpenRound
    }

    public enum EndType_
    {
        etClosed,
        etButt,
        etSquare,
        etRound
    }

    public enum JoinType
    {
        jtSquare,
        jtRound,
        jtMiter
    }

    /// <summary>
    /// Fill rules decide insideness from winding counts: even-odd parity, any nonzero count, only
    /// positive counts, or only negative counts.
    /// </summary>
    public enum PolyFillType
    {
        pftEvenOdd,
        pftNonZero,
        pftPositive,
        pftNegative
    }

    public enum PolyType
    {
        ptSubject,
        ptClip
    }
}
