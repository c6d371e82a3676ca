/*
 * Wraps a native text pointer as an attribute, taking all its behaviour unchanged from DbText.
 */
using Galmeria.CadInterop.CLI.Db;
using Galmeria.CadInterop.Objects.Primitives;

sealed class DbAttribute : DbText, IDbAttributeInternal
{
    internal unsafe DbAttribute(Native.IDbText* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base(nativeObject, databaseFactory)
    {
    }

}
