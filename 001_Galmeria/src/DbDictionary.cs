/*
 * Wraps a native dictionary object and creates keyed entries through a factory that is obtained
 * lazily. Close disposes that factory and clears it before closing the base object.
 */
using System;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

sealed class DbDictionary : DbObject, IDbDictionaryInternal
{
	internal unsafe DbDictionary(Native.ICadDbObject* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDbDictionaryEntryFactoryProvider dbDictionaryEntryFactoryProvider)
		: base(nativeObject, databaseFactory)
	{
		m_dbDictionaryEntryFactoryProvider = dbDictionaryEntryFactoryProvider;
	}

	private DbDictionaryEntryFactory m_dbDictionaryEntryFactory;

	private IDbDictionaryEntryFactoryProvider m_dbDictionaryEntryFactoryProvider;

	public CadDbEntryBase<T> NewEntry<T>(string key) where T : class, ICadDbObject
	{
		// The null key is rejected before the factory is created, so a bad call never triggers the
		// provider.
		global::Guard.ThrowIf.Argument.IsNull(key, "key");
		if (m_dbDictionaryEntryFactory == null)
		{
			m_dbDictionaryEntryFactory = m_dbDictionaryEntryFactoryProvider.Provide();
		}
		// The dictionary and the key are both passed on, so the factory decides how the entry is
		// stored.
		return m_dbDictionaryEntryFactory.Create<T>(this, key);
	}

	public sealed override void Close()
	{
		if (m_dbDictionaryEntryFactory != null)
		{
			m_dbDictionaryEntryFactory.Dispose();
			m_dbDictionaryEntryFactory = null;
		}
		base.Close();
	}
}
