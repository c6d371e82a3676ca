using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Field;

namespace Galmeria.CadInterop.CLI.Db;

/// <summary>
/// Represents a single line of text.
/// </summary>
internal unsafe class DbText : DbEntity, IDbTextInternal
{
    /// <summary>
    /// Pointer to the native text entity that this wrapper operates on.
    /// </summary>
    private Native.IDbText* m_text;
}
