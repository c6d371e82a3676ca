using Galmeria.CadInterop.Objects;

/// <summary>
/// Base of the entity wrappers.
/// </summary>
internal class DbEntity : DbObject, ICadDbEntity
{
    internal unsafe DbEntity(Native.ICadDbEntity* entity, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbObject*)entity, databaseFactory)
    {
    }
}

/// <summary>
/// Base of the curve wrappers.
/// </summary>
internal class DbCurve : DbEntity
{
    internal unsafe DbCurve(Native.ICadDbEntity* curve, ICadDatabaseCachingFactory databaseFactory)
        : base(curve, databaseFactory)
    {
    }
}
