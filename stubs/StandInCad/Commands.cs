// Stand-in for the native CAD host: its command manager, which keeps each command's callback by
// name and runs it when the user types the name, and its command line, which records the strings
// it is asked to execute.
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace StandInCad;

internal sealed unsafe partial class Cad
{
    public readonly Dictionary<string, (Native.CommandType Type, nint Callback)> Commands = new();
    public readonly List<string> ExecutedStrings = new();

    public Native.ICadCommandManager* CommandManager { get; private set; }

    partial void CreateCommandHost()
    {
        CommandManager = Keep(HostObject.Create<Native.ICadCommandManager, Native.ICadCommandManager.Vtbl>(new() { AddCommand = &AddCommand }, this));
    }

    /// <summary>
    /// The user types a command: the host calls the command's callback. What the callback throws
    /// reaches the caller.
    /// </summary>
    public void RunCommand(string name)
    {
        try
        {
            Marshal.GetDelegateForFunctionPointer(Commands[name].Callback, typeof(Action)).DynamicInvoke();
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddCommand(Native.ICadCommandManager* self, char* name, Native.CommandType type, nint callback)
    {
        State<Cad>(self).Commands[new string(name)] = (type, callback);
        return Native.ErrorStatus.eOk;
    }

    /// <summary>
    /// Takes the string when a document is current to execute it in.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static byte SendStringToExecute(Native.IDocManager* self, char* command, byte activate, byte wrapUpInactiveDoc, byte echoString)
    {
        var cad = State<Cad>(self);
        if (cad.Current is null)
            return 0;
        cad.ExecutedStrings.Add(new string(command));
        return 1;
    }
}
