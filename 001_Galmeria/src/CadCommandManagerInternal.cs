/*
 * Registers managed CAD commands with a native command manager. Each AddCadCommand overload wraps
 * its modal or session command in a description and maps it in the shared executor. It then builds
 * a delegate whose target is a helper's Invoke, and hands the command, its converted type and that
 * delegate to AddCadCommandInternal. One delegate per command is cached, so adding a command again
 * reuses the first delegate, while the executor mapping is redone each time.
 */
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal sealed partial class CadCommandManagerInternal : Disposable, ICadCommandManager
{
    /// <summary>
    /// Cdecl marshaling lets an instance be handed to native code as a plain function pointer that
    /// takes no arguments and returns nothing.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void CommandDelegate();

    /// <summary>
    /// Holds one delegate per command, keeping a managed reference to it for as long as this
    /// manager holds the dictionary.
    /// </summary>
    private Dictionary<ICadCommand, CommandDelegate> m_commandDelegates;

    private CadCommandExecutor m_cadCommandExecutor;

    private unsafe Native.ICadCommandManager* m_cadCommandManager;

    private DocManagerInternal m_docManager;

    internal unsafe CadCommandManagerInternal(
        Native.ICadCommandManager* cadCommandManager,
        DocManagerInternal docManager,
        CadCommandExecutor executor)
    {
        // Fields are set before the guards run, so the failure-path Dispose below sees whatever
        // was passed in.
        m_commandDelegates = new Dictionary<ICadCommand, CommandDelegate>();
        m_cadCommandExecutor = executor;

        m_cadCommandManager = cadCommandManager;
        m_docManager = docManager;

        var isSuccess = false;

        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(cadCommandManager, nameof(cadCommandManager));
            Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
            Guard.ThrowIf.Argument.IsNull(executor, "commandExecutor");
            isSuccess = true;
        }
        finally
        {
            if (!isSuccess)
            {
                Dispose();
            }
        }
    }

    public void AddCadCommand(
        ModalCadCommand command)
    {
        CommandDelegate commandDelegate = null;

        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        var commandDescription = new CadCommandDescription(command);

        m_cadCommandExecutor.MapCadCommand(commandDescription, command);

        // On a repeat add, the cached delegate is reused, along with the helper and description it
        // captured the first time, instead of building a new one.
        if (!m_commandDelegates.TryGetValue(command, out commandDelegate))
        {
            commandDelegate =
                new CommandDelegate(
                    new ModalCadCommandManagerHelper(
                        commandDescription,
                        m_docManager,
                        m_cadCommandExecutor).Invoke);

            m_commandDelegates.Add(command, commandDelegate);
        }

        var commandType = TypesConverter.ToCommandType(command.Type);

        AddCadCommandInternal(command, commandType, commandDelegate);
    }

    public void AddCadCommand(
        SessionCadCommand command)
    {
        CommandDelegate commandDelegate = null;

        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        var commandDescription = new CadCommandDescription(command);

        m_cadCommandExecutor.MapCadCommand(commandDescription, command);

        if (!m_commandDelegates.TryGetValue(command, out commandDelegate))
        {
            // Unlike the modal helper, the session helper is given no document manager.
            commandDelegate =
                new CommandDelegate(
                    new SessionCadCommandManagerHelper(
                    commandDescription, 
                    m_cadCommandExecutor).Invoke);

            m_commandDelegates.Add(command, commandDelegate);
        }

        var commandType = TypesConverter.ToCommandType(command.Type);

        AddCadCommandInternal(command, commandType, commandDelegate);
    }
}
