/*
 * Registers add-in object and entity classes with the host, so the host can create their instances
 * through callbacks. RegisterObject and RegisterEntity each bind a helper's creation method to a
 * Cdecl delegate, keep that delegate in a list, turn it into a native function pointer and pass it
 * with the class to Register. Register calls the native register with the class's full name and
 * stores the descriptor the host returns in the CadObjectDescriptorKeeper under the managed type.
 * The constructor requires the native register, the primitives factory and the descriptor keeper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Objects.CustomObjects.Internal
{
    internal sealed class CadDbObjectInheritorRegisterInternal : Disposable
            , ICadDbObjectInheritorRegister
    {
        #region Delegate types

        /// <summary>
        /// Делегат для создани объектов описывающих инстанцированный тип <see cref="CadDbObjectBase"/>.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Native.ICadDbObject* CreateCadDbObjectDelegate();

        /// <summary>
        /// Делегат для создани объектов описывающих инстанцированный тип <see cref="CadDbEntityBase"/>.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Native.ICadDbEntity* CreateCadDbEntityDelegate();

        #endregion

        #region Private fields

        /// <summary>
        /// The host holds only function pointers made from these delegates, so the lists keep every
        /// delegate reachable; once a delegate is garbage-collected, its function pointer no longer
        /// leads to valid code.
        /// </summary>
        private List<CreateCadDbObjectDelegate> m_createCadDbObjectDelegates = new List<CreateCadDbObjectDelegate>();
        private List<CreateCadDbEntityDelegate> m_createCadDbEntityDelegates = new List<CreateCadDbEntityDelegate>();

        private unsafe Native.ICadDbObjectInheritorRegister* m_inheritorRegister;

        /// <summary>
        /// Passed to the constructor of every registration helper.
        /// </summary>
        private Primitives.ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;

        private CadObjectDescriptorKeeper m_cadObjectDescriptorKeeper;

        #endregion

        #region Constructor

        internal unsafe CadDbObjectInheritorRegisterInternal(Native.ICadDbObjectInheritorRegister* inheritorRegister,
                                                             ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
                                                             CadObjectDescriptorKeeper cadObjectDescriptorKeeper)
        {
            m_inheritorRegister = inheritorRegister;
            m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
            m_cadObjectDescriptorKeeper = cadObjectDescriptorKeeper;

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(inheritorRegister, nameof(inheritorRegister));
                Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal, nameof(cadPrimitivesFactoryInternal));
                Guard.ThrowIf.Argument.IsNull(cadObjectDescriptorKeeper, nameof(cadObjectDescriptorKeeper));
                isInitialized = true;
            }
            finally
            {
                if (!isInitialized)
                {
                    Dispose(true);
                }
            }
        }

        #endregion

        #region ICadDbObjectInheritorRegister

        /// <summary>
        /// Registers an add-in's object class with the host, which makes its objects through the
        /// kept creation delegate.
        /// </summary>
        public unsafe void RegisterObject<T>() where T : CadDbObjectBase
        {
            ThrowIfDisposed();

            // A new helper bound to T is made for each registration; the delegate references it as
            // its target, so the helper lives as long as the delegate stays in the list.
            var createDelegate = new CreateCadDbObjectDelegate(new global::CadDbObjectRegisterHelper<T>(m_cadPrimitivesFactoryInternal).CreateCadDbObject);
            m_createCadDbObjectDelegates.Add(createDelegate);
            // The delegate is stored before its pointer is handed over, so it is already rooted
            // when the host receives the pointer.
            Register(typeof(T), Marshal.GetFunctionPointerForDelegate(createDelegate));
        }

        public unsafe void RegisterEntity<T>() where T : CadDbEntityBase
        {
            ThrowIfDisposed();

            var createDelegate = new CreateCadDbEntityDelegate(new global::CadDbEntityRegisterHelper<T>(m_cadPrimitivesFactoryInternal).CreateCadDbEntity);
            m_createCadDbEntityDelegates.Add(createDelegate);
            // Same path as RegisterObject; only the delegate type, and so the native return type,
            // differs.
            Register(typeof(T), Marshal.GetFunctionPointerForDelegate(createDelegate));
        }

        /// <summary>
        /// The class is registered under its full name; the host's descriptor of it is kept.
        /// </summary>
        private unsafe void Register(Type type, nint createCallback)
        {
            Native.CadObjectDescriptor descriptor;
            // fixed pins the full-name string and yields a pointer to its UTF-16 characters,
            // followed by a terminating null; the pointer is valid only inside this block, so the
            // native call must happen within it.
            fixed (char* className = type.FullName)
            {
                Throw.IfFail(m_inheritorRegister->vtbl->Register(m_inheritorRegister, className, createCallback, &descriptor));
            }
            // Reached only after a successful native call, because a failing result has already
            // thrown; the keeper gets the descriptor under the managed Type.
            m_cadObjectDescriptorKeeper.Keep(type, descriptor);
        }

        #endregion
    }
}
