/*
 * Wraps a native entity pointer as a subdivision mesh, adding nothing to DbEntity.
 */
using Galmeria.CadInterop.Objects.Primitives;

class DbSubDMesh : DbEntity, IDbSubDMeshInternal
{
    internal unsafe DbSubDMesh(Native.ICadDbEntity* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base(nativeObject, databaseFactory)
    {
    }

}
