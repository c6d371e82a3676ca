/*
 * Builds the entry objects that container wrappers make for their records and children. Each
 * container kind has a provider interface and class, and the provider's Provide returns a fresh
 * factory on every call. Each factory's Create wraps the owner in a new CadDbEntryBase<T>.
 * Providers and factories are Disposable and refuse work once disposed, so a factory must be used
 * while it is live. The dictionary factory derives from Disposable directly and its Create takes a
 * key as well as the owner. The poly-face mesh provider hands out two factories, one for vertices
 * and one for faces.
 */
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Objects.Primitives.Entries
{
    /// <summary>
    /// An entry that a container makes for a new record or child, bound to the container.
    /// </summary>
    public class CadDbEntryBase<T> where T : class
    {
        /// <summary>
        /// The constructor is internal, so entries come only from the layer's factories. T shapes
        /// the type alone, and the entry holds nothing but its owner.
        /// </summary>
        internal CadDbEntryBase(ICadDbObject owner)
        {
            Owner = owner;
        }

        public ICadDbObject Owner { get; }
    }

    /// <summary>
    /// Makes the entries of one open container; the container releases it at Close.
    /// </summary>
    internal abstract class CadDbEntryFactory : Disposable
    {
        /// <summary>
        /// Each call returns a new entry, so two entries made for one owner are distinct objects.
        /// </summary>
        public CadDbEntryBase<T> Create<T>(ICadDbObject owner) where T : class
        {
            ThrowIfDisposed();
            return new CadDbEntryBase<T>(owner);
        }
    }

    /// <summary>
    /// Gives each container that asks a factory of its own.
    /// </summary>
    internal abstract class CadDbEntryFactoryProvider<TFactory> : Disposable where TFactory : new()
    {
        /// <summary>
        /// The new() constraint lets this build the factory with no arguments. Nothing is cached,
        /// so each container that asks gets its own instance to dispose.
        /// </summary>
        public TFactory Provide()
        {
            ThrowIfDisposed();
            return new TFactory();
        }
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries
{
    internal interface IDbSymbolTableEntryFactoryProvider
    {
        DbSymbolTableEntryFactory Provide();
    }

    /// <summary>
    /// Fixes TFactory to the symbol table factory; the inherited Provide satisfies the interface.
    /// </summary>
    internal sealed class DbSymbolTableEntryFactoryProvider : CadDbEntryFactoryProvider<DbSymbolTableEntryFactory>, IDbSymbolTableEntryFactoryProvider
    {
    }

    internal sealed class DbSymbolTableEntryFactory : CadDbEntryFactory
    {
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries
{
    internal interface IDbBlockTableEntryFactoryProvider
    {
        DbBlockTableEntryFactory Provide();
    }

    internal sealed class DbBlockTableEntryFactoryProvider : CadDbEntryFactoryProvider<DbBlockTableEntryFactory>, IDbBlockTableEntryFactoryProvider
    {
    }

    internal sealed class DbBlockTableEntryFactory : CadDbEntryFactory
    {
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries
{
    internal interface IDbBlockTableRecordEntryFactoryProvider
    {
        DbBlockTableRecordEntryFactory Provide();
    }

    internal sealed class DbBlockTableRecordEntryFactoryProvider : CadDbEntryFactoryProvider<DbBlockTableRecordEntryFactory>, IDbBlockTableRecordEntryFactoryProvider
    {
    }

    internal sealed class DbBlockTableRecordEntryFactory : CadDbEntryFactory
    {
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries
{
    internal interface IDb3DPolylineEntryFactoryProvider
    {
        Db3DPolylineEntryFactory Provide();
    }

    internal sealed class Db3DPolylineEntryFactoryProvider : CadDbEntryFactoryProvider<Db3DPolylineEntryFactory>, IDb3DPolylineEntryFactoryProvider
    {
    }

    internal sealed class Db3DPolylineEntryFactory : CadDbEntryFactory
    {
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries
{
    internal interface IDbDictionaryEntryFactoryProvider
    {
        DbDictionaryEntryFactory Provide();
    }

    internal sealed class DbDictionaryEntryFactoryProvider : CadDbEntryFactoryProvider<DbDictionaryEntryFactory>, IDbDictionaryEntryFactoryProvider
    {
    }

    /// <summary>
    /// Not a CadDbEntryFactory, so it cannot be passed where one is expected. Its Create differs
    /// from the others by also taking a key.
    /// </summary>
    internal sealed class DbDictionaryEntryFactory : Disposable
    {
        public CadDbEntryBase<T> Create<T>(ICadDbObject owner, string key) where T : class
        {
            ThrowIfDisposed();
            return new CadDbEntryBase<T>(owner);
        }
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries
{
    internal interface IDbPolyFaceMeshEntryFactoryProvider
    {
        DbPolyFaceMeshVertexEntryFactory ProvideVertexEntryFactory();

        DbPolyFaceMeshFaceEntryFactory ProvideFaceEntryFactory();
    }

    /// <summary>
    /// Derives from Disposable directly rather than from the generic provider, since it has two
    /// provide methods. Each of them checks for disposal and returns a new factory.
    /// </summary>
    internal sealed class DbPolyFaceMeshEntryFactoryProvider : Disposable, IDbPolyFaceMeshEntryFactoryProvider
    {
        public DbPolyFaceMeshVertexEntryFactory ProvideVertexEntryFactory()
        {
            ThrowIfDisposed();
            return new DbPolyFaceMeshVertexEntryFactory();
        }

        public DbPolyFaceMeshFaceEntryFactory ProvideFaceEntryFactory()
        {
            ThrowIfDisposed();
            return new DbPolyFaceMeshFaceEntryFactory();
        }
    }

    internal sealed class DbPolyFaceMeshVertexEntryFactory : CadDbEntryFactory
    {
    }

    internal sealed class DbPolyFaceMeshFaceEntryFactory : CadDbEntryFactory
    {
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries
{
    /// <summary>
    /// No container of the layer asks this provider for a factory.
    /// </summary>
    internal interface IDbPolygonMeshEntryFactoryProvider
    {
    }

    internal sealed class DbPolygonMeshEntryFactoryProvider : Disposable, IDbPolygonMeshEntryFactoryProvider
    {
    }
}
