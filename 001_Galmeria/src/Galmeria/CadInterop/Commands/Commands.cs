using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Commands
{
    public enum CadCommandType
    {
        Modal,
        Transparent,
        Session
    }

    /// <summary>
    /// A command an add-in registers with the host under its name.
    /// </summary>
    public interface ICadCommand
    {
        string Name { get; }

        CadCommandType Type { get; }
    }

    /// <summary>
    /// Runs in the document that is current when the user types it.
    /// </summary>
    public sealed class ModalCadCommand : ICadCommand
    {
        private readonly Action<CadDocumentCookie> m_execute;

        public ModalCadCommand(string name, Action<CadDocumentCookie> execute, CadCommandType type = CadCommandType.Modal)
        {
            Name = name;
            Type = type;
            m_execute = execute;
        }

        public string Name { get; }

        public CadCommandType Type { get; }

        internal void Execute(CadDocumentCookie cookie)
        {
            m_execute(cookie);
        }
    }

    /// <summary>
    /// Runs in the application, outside any document.
    /// </summary>
    public sealed class SessionCadCommand : ICadCommand
    {
        private readonly Action m_execute;

        public SessionCadCommand(string name, Action execute)
        {
            Name = name;
            m_execute = execute;
        }

        public string Name { get; }

        public CadCommandType Type => CadCommandType.Session;

        internal void Execute()
        {
            m_execute();
        }
    }

    /// <summary>
    /// What the command's host callback knows of it: its name.
    /// </summary>
    internal sealed class CadCommandDescription
    {
        internal CadCommandDescription(ICadCommand command)
        {
            Name = command.Name;
        }

        internal string Name { get; }
    }

    /// <summary>
    /// Runs a registered command when its host callback is called, by the command's name.
    /// </summary>
    internal sealed class CadCommandExecutor : Disposable
    {
        private readonly Dictionary<string, ICadCommand> m_commands = new Dictionary<string, ICadCommand>();

        internal void MapCadCommand(CadCommandDescription description, ICadCommand command)
        {
            ThrowIfDisposed();
            m_commands[description.Name] = command;
        }

        internal void ExecuteModalCadCommand(CadCommandDescription description, CadDocumentCookie cookie)
        {
            ThrowIfDisposed();
            ((ModalCadCommand)m_commands[description.Name]).Execute(cookie);
        }

        internal void ExecuteSessionCadCommand(CadCommandDescription description)
        {
            ThrowIfDisposed();
            ((SessionCadCommand)m_commands[description.Name]).Execute();
        }
    }

    internal static class TypesConverter
    {
        internal static Native.CommandType ToCommandType(CadCommandType type)
        {
            switch (type)
            {
                case CadCommandType.Modal:
                    return Native.CommandType.Modal;
                case CadCommandType.Transparent:
                    return Native.CommandType.Transparent;
                case CadCommandType.Session:
                    return Native.CommandType.Session;
            }
            throw new ArgumentOutOfRangeException(nameof(type));
        }
    }
}
