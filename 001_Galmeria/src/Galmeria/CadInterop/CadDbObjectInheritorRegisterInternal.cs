/*
 * Wraps a native inheritor-register pointer together with a primitives factory and a descriptor
 * keeper, and checks all three in the constructor. It also declares two Cdecl delegate types that
 * return native object and entity pointers, with one list field for each type. Delegates placed in
 * those lists stay reachable for as long as this instance does.
 */
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop
{
    internal sealed class CadDbObjectInheritorRegisterInternal :
        Disposable,
        ICadDbObjectInheritorRegister
    {
        /// <summary>
        /// Cdecl sets the calling convention native code uses when it calls a function pointer made
        /// from this delegate. The delegate takes no arguments and returns a pointer to a native
        /// database object.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Native.ICadDbObject* CreateCadDbObjectDelegate();

        /// <summary>
        /// Same shape as CreateCadDbObjectDelegate, but it returns a native entity pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Native.ICadDbEntity* CreateCadDbEntityDelegate();

        /// <summary>
        /// All fields are assigned before the guards, so the Dispose call in the finally block runs
        /// on a fully assigned object. The guard's exception still reaches the caller after Dispose
        /// has run.
        /// </summary>
        internal unsafe CadDbObjectInheritorRegisterInternal(Native.ICadDbObjectInheritorRegister* inheritorRegister, ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal, CadObjectDescriptorKeeper cadObjectDescriptorKeeper)
        {
            m_createCadDbObjectDelegates = new();
            m_createCadDbEntityDelegates = new();
            m_inheritorRegister = inheritorRegister;
            m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
            m_cadObjectDescriptorKeeper = cadObjectDescriptorKeeper;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(inheritorRegister, nameof(inheritorRegister));
                Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal, nameof(cadPrimitivesFactoryInternal));
                Guard.ThrowIf.Argument.IsNull(cadObjectDescriptorKeeper, nameof(cadObjectDescriptorKeeper));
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

        /// <summary>
        /// A delegate held here cannot be reclaimed by the garbage collector while this instance is
        /// alive, even if native code still holds a pointer to it.
        /// </summary>
        private List<CreateCadDbObjectDelegate> m_createCadDbObjectDelegates;
        private List<CreateCadDbEntityDelegate> m_createCadDbEntityDelegates;
        private unsafe Native.ICadDbObjectInheritorRegister* m_inheritorRegister;
        private ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;
        private CadObjectDescriptorKeeper m_cadObjectDescriptorKeeper;
    }
}
