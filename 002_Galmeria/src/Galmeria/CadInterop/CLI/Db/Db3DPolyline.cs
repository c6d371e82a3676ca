/*
 * Wraps a native 3D polyline as a curve entity and hands out vertex entries through an entry
 * factory built lazily from the injected provider. Close disposes that factory and clears the
 * field before closing the base class.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

namespace Galmeria.CadInterop.CLI.Db;

/// <summary>
///     Represents a three-dimensional polyline.
/// </summary>
internal sealed unsafe class Db3DPolyline : DbCurve, IDb3DPolylineInternal
{
    internal unsafe Db3DPolyline(Native.IDb3DPolyline* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDb3DPolylineEntryFactoryProvider polylineEntryFactoryProvider)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_polyline = nativeObject;
        m_polylineEntryFactoryProvider = polylineEntryFactoryProvider;
    }

    private Native.IDb3DPolyline* m_polyline;

    private Db3DPolylineEntryFactory? m_polylineEntryFactory;

    private IDb3DPolylineEntryFactoryProvider m_polylineEntryFactoryProvider;

    /// <inheritdoc />
    public CadDbEntryBase<T> NewEntry<T>()
        where T : class, IDb3DPolylineVertex
    {
        // The provider is asked only when no factory is held, so after Close a later call obtains
        // one from the provider again.
        m_polylineEntryFactory ??= m_polylineEntryFactoryProvider.Provide();

        return m_polylineEntryFactory.Create<T>(this);
    }

    public override sealed void Close()
    {
        // Null-conditional because NewEntry may never have run.
        m_polylineEntryFactory?.Dispose();
        m_polylineEntryFactory = null;

        base.Close();
    }
}
