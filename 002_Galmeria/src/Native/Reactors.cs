namespace Native
{
    /// <summary>
    /// Keeps, per object, the layer's reactor and the callback that the host calls with it when the
    /// object goes.
    /// </summary>
    internal unsafe struct IDbObjectReactorListenerRegister
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IDbObjectReactorListenerRegister*, ICadDbObject*, Galmeria.CadInterop.CLI.IDbObjectReactor*, nint, ErrorStatus> AddReactor;
        }
    }

    /// <summary>
    /// The host's reactor to being idle: the layer hands it a handle of its managed reactor.
    /// </summary>
    internal unsafe struct IOnIdleReactor
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Keeps the layer's reactor with the function the host calls with it when it is idle.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IOnIdleReactor*, nint, delegate* unmanaged[Cdecl]<nint, void>, ErrorStatus> AddReactor;
            public delegate* unmanaged[Cdecl]<IOnIdleReactor*, nint, ErrorStatus> RemoveReactor;
        }
    }

    internal unsafe struct IQuitReactor
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IQuitReactor*, Galmeria.CadInterop.CLI.IQuitReactor*, ErrorStatus> AddReactor;
            public delegate* unmanaged[Cdecl]<IQuitReactor*, Galmeria.CadInterop.CLI.IQuitReactor*, ErrorStatus> RemoveReactor;
        }
    }

    internal unsafe struct IViewReactorManager
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IViewReactorManager*, Galmeria.CadInterop.CLI.IViewReactor*, ErrorStatus> AddReactor;
            public delegate* unmanaged[Cdecl]<IViewReactorManager*, Galmeria.CadInterop.CLI.IViewReactor*, ErrorStatus> RemoveReactor;
        }
    }
}
