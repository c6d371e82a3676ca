/*
 * Wraps a native polyline pointer as a curve entity, upcasting it to the entity pointer the base
 * class takes and keeping the typed pointer.
 */
using Galmeria.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.CadInterop.CLI.Db;

/// <summary>
///     Represents a polyline.
/// </summary>
internal sealed unsafe class DbPolyline : DbCurve, IDbPolylineInternal
{
    internal unsafe DbPolyline(Native.IDbPolyline* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_polyline = nativeObject;
    }

    private Native.IDbPolyline* m_polyline;
}
