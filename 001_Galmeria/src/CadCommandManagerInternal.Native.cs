using System.Runtime.InteropServices;
using Galmeria.CadInterop.Commands;

/// <summary>
/// The call that registers a command with the host's command manager.
/// </summary>
internal sealed partial class CadCommandManagerInternal
{
    private unsafe void AddCadCommandInternal(ICadCommand command, Native.CommandType commandType, CommandDelegate commandDelegate)
    {
        fixed (char* name = command.Name)
        {
            Throw.IfFail(m_cadCommandManager->vtbl->AddCommand(m_cadCommandManager, name, commandType, Marshal.GetFunctionPointerForDelegate(commandDelegate)));
        }
    }
}
