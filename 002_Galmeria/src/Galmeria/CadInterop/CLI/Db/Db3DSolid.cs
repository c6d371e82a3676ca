/*
 * Wraps a native 3D solid pointer as a plain entity rather than a curve, upcasting it for the base
 * class and keeping the typed pointer.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.CLI.Db;

/// <summary>
///     Represents a 3D solid.
/// </summary>
internal sealed unsafe class Db3DSolid : DbEntity, IDb3DSolidInternal
{
    internal unsafe Db3DSolid(Native.IDb3DSolid* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_solid = nativeObject;
    }

    private Native.IDb3DSolid* m_solid;
}
