/*
 * Wraps a native text pointer as an entity, keeping the typed pointer; the class is left unsealed,
 * so it can be derived from.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.CLI.Db;

/// <summary>
/// Represents a single line of text.
/// </summary>
internal unsafe class DbText : DbEntity, IDbTextInternal
{
    internal unsafe DbText(Native.IDbText* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_text = nativeObject;
    }

    private Native.IDbText* m_text;
}
