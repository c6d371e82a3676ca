using Galmeria.CadInterop.Objects;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ObjectReactors
{
    /// <summary>
    /// An add-in's reactor on one database object.
    /// </summary>
    public interface IDbObjectReactor
    {
    }

    /// <summary>
    /// Attaches reactors to database objects and detaches them.
    /// </summary>
    public interface IDbObjectReactorRegister
    {
        void AddReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor);

        void RemoveReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor);
    }

    /// <summary>
    /// Keeps the add-in's reactors of one object; the object's native reactor holds it.
    /// </summary>
    internal sealed class DbObjectReactorInternal : Disposable
    {
        private readonly CadEnvironmentInternalProvider m_environmentProvider;
        private readonly ILogger m_logger;
        private readonly List<IDbObjectReactor> m_reactors = new List<IDbObjectReactor>();

        internal DbObjectReactorInternal(CadEnvironmentInternalProvider environmentProvider, ILogger logger)
        {
            m_environmentProvider = environmentProvider;
            m_logger = logger;
        }

        internal void AddDbObjectReactor(IDbObjectReactor reactor)
        {
            ThrowIfDisposed();
            m_reactors.Add(reactor);
        }

        internal void RemoveDbObjectReactor(IDbObjectReactor reactor)
        {
            ThrowIfDisposed();
            m_reactors.Remove(reactor);
        }
    }
}
