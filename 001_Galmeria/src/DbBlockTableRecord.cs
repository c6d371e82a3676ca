/*
 * Gives a block table record a lazily created factory for entity entries and a way to enumerate
 * its contents. NewEntry asks the provider for a factory only on first use and passes this record
 * to it. Close runs the base close first and then checks IsOpen.
 */
using System;
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

sealed partial class DbBlockTableRecord : DbSymbolTableRecord, IDbBlockTableRecordInternal
{
	private DbBlockTableRecordEntryFactory m_blockTableRecordEntryFactory;

	private IDbBlockTableRecordEntryFactoryProvider m_blockTableRecordEntryFactoryProvider;

	public CadDbEntryBase<T> NewEntry<T>() where T : class, ICadDbEntity
	{
		if (m_blockTableRecordEntryFactory == null)
		{
			m_blockTableRecordEntryFactory = m_blockTableRecordEntryFactoryProvider.Provide();
		}
		return m_blockTableRecordEntryFactory.Create<T>(this);
	}

	public sealed override void Close()
	{
		base.Close();
		// The factory is disposed only once the record reports it is closed. If it is still open
		// after the base close, the factory is kept for further NewEntry calls.
		if (!IsOpen)
		{
			if (m_blockTableRecordEntryFactory != null)
			{
				m_blockTableRecordEntryFactory.Dispose();
				m_blockTableRecordEntryFactory = null;
			}
		}
	}

	public unsafe IDbObjectEnumerable NewIterator()
	{
		// Each call returns a new enumerable built around create and delete delegates bound to
		// this record.
		return new DbObjectEnumerable(new CreateDbObjectIteratorDelegate(CreateIterator), new DeleteDbObjectIteratorDelegate(DeleteIterator));
	}
}
