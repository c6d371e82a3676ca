/*
 * Wraps a native 2D polyline pointer as a curve entity, upcasting it to the entity pointer the
 * base class takes while keeping the typed pointer.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;

namespace Galmeria.CadInterop.CLI.Db;

/// <summary>
///     Represents a two-dimensional polyline.
/// </summary>
internal sealed unsafe class Db2DPolyline : DbCurve, IDb2DPolylineInternal
{
    internal unsafe Db2DPolyline(Native.IDb2DPolyline* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_polyline = nativeObject;
    }

    /// <summary>
    /// Points at the same native object the base receives.
    /// </summary>
    private Native.IDb2DPolyline* m_polyline;
}
