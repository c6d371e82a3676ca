internal sealed partial class QuitReactorRegistratorInternal : Galmeria.Scaffolding.Disposable
{
    /// <summary>
    /// A raw pointer, so the garbage collector neither tracks nor moves what it addresses.
    /// </summary>
    private unsafe Native.IQuitReactor* m_nativeQuitReactor;
    /// <summary>
    /// A pointer to the CLI-side quit reactor, held beside the native one.
    /// </summary>
    private unsafe Galmeria.CadInterop.CLI.IQuitReactor* m_cliQuitReactor;
}
