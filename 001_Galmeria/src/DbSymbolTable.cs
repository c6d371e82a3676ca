/*
 * Holds a provider and builds a symbol table entry factory from it on the first
 * NewSymbolTableEntry call. Close disposes that factory and resets it, so later calls create a
 * fresh one. DbBlockTable builds on this and chains its own Close to this one.
 */
using System;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

class DbSymbolTable : DbObject, IDbSymbolTableInternal
{
	internal unsafe DbSymbolTable(Native.ICadDbObject* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider)
		: base(nativeObject, databaseFactory)
	{
		m_symbolTableEntryFactoryProvider = symbolTableEntryFactoryProvider;
	}

	private DbSymbolTableEntryFactory m_symbolTableEntryFactory;

	private IDbSymbolTableEntryFactoryProvider m_symbolTableEntryFactoryProvider;

	/// <summary>
	/// This is virtual so derived tables can replace how entries are created.
	/// </summary>
	public virtual CadDbEntryBase<T> NewSymbolTableEntry<T>() where T : class, IDbSymbolTableRecord
	{
		if (m_symbolTableEntryFactory == null)
		{
			m_symbolTableEntryFactory = m_symbolTableEntryFactoryProvider.Provide();
		}
		return m_symbolTableEntryFactory.Create<T>(this);
	}

	public override void Close()
	{
		if (m_symbolTableEntryFactory != null)
		{
			m_symbolTableEntryFactory.Dispose();
			m_symbolTableEntryFactory = null;
		}
		base.Close();
	}
}
