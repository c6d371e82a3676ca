/*
 * Wraps a native entity pointer as a face, adding nothing to DbEntity.
 */
using Galmeria.CadInterop.Objects.Primitives;

sealed class DbFace : DbEntity, IDbFaceInternal
{
    internal unsafe DbFace(Native.ICadDbEntity* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base(nativeObject, databaseFactory)
    {
    }

}
