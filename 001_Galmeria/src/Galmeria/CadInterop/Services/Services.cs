using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services
{
    public interface IDocManager
    {
        ICadDocument GetDocumentById(ObjectId id);

        IReadOnlyList<ICadDocument> GetDocuments();
    }

    internal interface IDocManagerInternal : IDocManager
    {
    }

    public interface IOpenCadObjectService
    {
        ICadDbObject Open(ObjectId id, OpenMode mode, bool openErasedOne);

        T Open<T>(ObjectId id, OpenMode mode, bool openErasedOne) where T : ICadDbObject;

        bool TryOpen<T>(ObjectId id, OpenMode mode, out T openedObject) where T : ICadDbObject;

        bool TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, out T openedObject) where T : ICadDbObject;
    }

    /// <summary>
    /// Disposing the cookie makes the previous document current again.
    /// </summary>
    public interface ICurrentDocumentCookie : IDisposable
    {
    }

    public interface ICurrentDocumentSwitcher
    {
        ICurrentDocumentCookie WorkWith(ICadDocument document);

        ICurrentDocumentCookie WorkWith(ObjectId id);
    }

    internal interface ICurrentDocumentSwitcherInternal : ICurrentDocumentSwitcher
    {
    }
}

namespace Galmeria.CadInterop.Services
{
    using Galmeria.Scaffolding;

    internal interface IDbObjectDeserializationNotifier
    {
    }

    internal interface ICadDatabaseProviderInternal
    {
    }

    public interface IMcFlattenService
    {
    }

    /// <summary>
    /// Tells about objects read into a database; the primitives factory is handed it.
    /// </summary>
    internal sealed class DbObjectDeserializationReactorManagerInternal : Disposable, IDbObjectDeserializationNotifier
    {
    }

    /// <summary>
    /// Gives the databases of the host; the primitives factory is handed it.
    /// </summary>
    internal sealed class CadDatabaseProviderInternal : Disposable, ICadDatabaseProviderInternal
    {
    }
}

namespace Galmeria.CadInterop.ParametricModeling
{
    public interface IMc3DPartsManipulator
    {
    }
}
