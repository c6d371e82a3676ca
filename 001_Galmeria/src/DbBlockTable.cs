/*
 * Adds a second, lazily built factory for block table entries on top of the symbol table's own
 * entry factory. The provider given at construction is asked for a factory only on the first
 * NewBlockTableEntry call, and that factory is reused after that. Close disposes it before the
 * base close runs.
 */
using System;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

sealed class DbBlockTable : DbSymbolTable, IDbBlockTableInternal
{
	internal unsafe DbBlockTable(Native.ICadDbObject* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider, IDbBlockTableEntryFactoryProvider blockTableEntryFactoryProvider)
		: base(nativeObject, databaseFactory, symbolTableEntryFactoryProvider)
	{
		m_blockTableEntryFactoryProvider = blockTableEntryFactoryProvider;
	}

	/// <summary>
	/// Stays null until the first NewBlockTableEntry call and returns to null on Close.
	/// </summary>
	private DbBlockTableEntryFactory m_blockTableEntryFactory;

	private IDbBlockTableEntryFactoryProvider m_blockTableEntryFactoryProvider;

	public CadDbEntryBase<T> NewBlockTableEntry<T>() where T : class, IDbBlockTableRecord
	{
		if (m_blockTableEntryFactory == null)
		{
			m_blockTableEntryFactory = m_blockTableEntryFactoryProvider.Provide();
		}
		return m_blockTableEntryFactory.Create<T>(this);
	}

	public sealed override void Close()
	{
		if (m_blockTableEntryFactory != null)
		{
			m_blockTableEntryFactory.Dispose();
			// Clearing the field means a NewBlockTableEntry call after Close asks the provider for
			// a new factory.
			m_blockTableEntryFactory = null;
		}
		// The base close then disposes the inherited symbol table entry factory.
		base.Close();
	}
}
