using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Reactors.DatabaseReactors
{
    /// <summary>
    /// An add-in's reactor on a database.
    /// </summary>
    public interface IDatabaseReactor
    {
    }

    /// <summary>
    /// Keeps the add-in's reactors of one database; the database's native reactor holds it.
    /// </summary>
    internal sealed class DatabaseReactorInternal : Disposable
    {
        private readonly List<IDatabaseReactor> m_reactors = new List<IDatabaseReactor>();

        internal void AddDatabaseReactor(IDatabaseReactor databaseReactor)
        {
            ThrowIfDisposed();
            m_reactors.Add(databaseReactor);
        }

        internal void RemoveDatabaseReactor(IDatabaseReactor databaseReactor)
        {
            ThrowIfDisposed();
            m_reactors.Remove(databaseReactor);
        }
    }
}
