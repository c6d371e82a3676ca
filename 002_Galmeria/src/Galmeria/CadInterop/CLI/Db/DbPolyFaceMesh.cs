/*
 * Wraps a native polyface mesh as an entity and creates vertex and face entries through two
 * separate factories, each built lazily from the one provider the first time its kind of entry is
 * requested. Close disposes the face factory, then the vertex factory, nulling each, and only then
 * closes the base, so later requests ask the provider again.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

namespace Galmeria.CadInterop.CLI.Db;

/// <summary>
/// Represents a polyface mesh entity.
/// </summary>
internal sealed unsafe class DbPolyFaceMesh : DbEntity, IDbPolyFaceMeshInternal
{
    internal unsafe DbPolyFaceMesh(Native.IDbPolyFaceMesh* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDbPolyFaceMeshEntryFactoryProvider polyFaceMeshEntryFactoryProvider)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_polyFaceMesh = nativeObject;
        m_polyFaceMeshEntryFactoryProvider = polyFaceMeshEntryFactoryProvider;
    }

    private Native.IDbPolyFaceMesh* m_polyFaceMesh;

    private DbPolyFaceMeshVertexEntryFactory? m_vertexEntryFactory;

    private DbPolyFaceMeshFaceEntryFactory? m_faceEntryFactory;

    private IDbPolyFaceMeshEntryFactoryProvider m_polyFaceMeshEntryFactoryProvider;

    /// <inheritdoc />
    public CadDbEntryBase<T> NewVertexEntry<T>()
        where T : class, IDbPolyFaceMeshVertex
    {
        // Only the factory for the requested kind is built; asking only for faces never creates a
        // vertex factory.
        m_vertexEntryFactory ??= m_polyFaceMeshEntryFactoryProvider.ProvideVertexEntryFactory();

        return m_vertexEntryFactory.Create<T>(this);
    }

    /// <inheritdoc />
    public CadDbEntryBase<T> NewFaceEntry<T>()
        where T : class, IDbFaceRecord
    {
        m_faceEntryFactory ??= m_polyFaceMeshEntryFactoryProvider.ProvideFaceEntryFactory();

        return m_faceEntryFactory.Create<T>(this);
    }

    public override sealed void Close()
    {
        // Either factory may never have been created, hence the null-conditional.
        m_faceEntryFactory?.Dispose();
        m_faceEntryFactory = null;

        m_vertexEntryFactory?.Dispose();
        m_vertexEntryFactory = null;

        base.Close();
    }
}
