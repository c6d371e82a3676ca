/*
 * The record keeps its host pointer typed as a block table record so it can call that record's own
 * functions, while the base class gets the same pointer as a plain object. Iterators over the
 * record's objects are made by the host, and each one from CreateIterator must go back through
 * DeleteIterator on the same record.
 */
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

/// <summary>
/// The record's native pointer and the iterator over its objects that the host makes.
/// </summary>
sealed partial class DbBlockTableRecord
{
	/// <summary>
	/// The same address the base constructor receives, kept under its fuller type.
	/// </summary>
	private unsafe Native.IDbBlockTableRecord* m_blockTableRecord;

	internal unsafe DbBlockTableRecord(Native.IDbBlockTableRecord* blockTableRecord, ICadDatabaseCachingFactory databaseFactory, IDbBlockTableRecordEntryFactoryProvider blockTableRecordEntryFactoryProvider)
		: base((Native.ICadDbObject*)blockTableRecord, databaseFactory)
	{
		m_blockTableRecord = blockTableRecord;
		m_blockTableRecordEntryFactoryProvider = blockTableRecordEntryFactoryProvider;
	}

	private unsafe Native.IDbObjectIterator* CreateIterator()
	{
		return m_blockTableRecord->vtbl->NewIterator(m_blockTableRecord);
	}

	private unsafe void DeleteIterator(Native.IDbObjectIterator* iterator)
	{
		m_blockTableRecord->vtbl->DeleteIterator(m_blockTableRecord, iterator);
	}
}
