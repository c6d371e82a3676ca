/*
 * Wraps a native object as a symbol table record whose Close only forwards to DbObject.
 */
using Galmeria.CadInterop.Objects.Primitives;

class DbSymbolTableRecord : DbObject, IDbSymbolTableRecord
{
	internal unsafe DbSymbolTableRecord(Native.ICadDbObject* nativeObject, ICadDatabaseCachingFactory databaseFactory)
		: base(nativeObject, databaseFactory)
	{
	}

	/// <summary>
	/// Derived records such as DbBlockTableRecord override this to release their own resources.
	/// </summary>
	public override void Close()
	{
		base.Close();
	}
}
