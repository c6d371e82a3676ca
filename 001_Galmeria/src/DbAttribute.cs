using Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Adds no members of its own; its behaviour comes from DbText.
/// </summary>
sealed class DbAttribute : DbText, IDbAttributeInternal
{
}
