/*
 * Keeps the CAD interop services, reactors, factories and native lifetime reactors as private
 * fields and releases them all when the holder is disposed. Dispose() goes through Dispose(true)
 * to UnmanagedDispose, which disposes each non-null managed field through IDisposable and tears
 * down the two native reactor pointers by hand. The teardown runs in the reverse of the order the
 * fields are declared, except for the two db-object reactor factories. GetCadEnvironmentProvider
 * and GetCadContextExecutor give other code access to two of the held services.
 */
using Microsoft.VisualBasic;
using System;
using Galmeria.CadInterop;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.ViewReactor;
using Galmeria.CadInterop.Services;


sealed partial class CadEnvironmentProviderHolder : IDisposable
{
    /// <summary>
    /// Each step is guarded by a null check, so fields that were never assigned are skipped and the
    /// rest are still released. Fields are not cleared afterwards, so every reference still points
    /// at a disposed instance.
    /// </summary>
    private unsafe void UnmanagedDispose()
    {
        if (m_environmentVariablesManager != null)
        {
            ((IDisposable)m_environmentVariablesManager).Dispose();
        }

        if (m_protectionManager != null)
        {
            ((IDisposable)m_protectionManager).Dispose();
        }

        if (m_entityToMeshConverter != null)
        {
            ((IDisposable)m_entityToMeshConverter).Dispose();
        }

        // The quit reactor registrator is released before the quit reactor and its controller
        // factory. The document manager and editor reactors further down use the same
        // registrator-before-reactor order.
        if (m_quitReactorRegistrator != null)
        {
            ((IDisposable)m_quitReactorRegistrator).Dispose();
        }

        if (m_quitReactorInternal != null)
        {
            ((IDisposable)m_quitReactorInternal).Dispose();
        }

        if (m_quitReactorControllerFactory != null)
        {
            ((IDisposable)m_quitReactorControllerFactory).Dispose();
        }

        if (m_cadCommandLineManager != null)
        {
            ((IDisposable)m_cadCommandLineManager).Dispose();
        }

        // The reactor register goes before both reactor factories. Here the CLI factory is
        // released before the managed one, which is the one place the sequence does not follow
        // reverse declaration order.
        if (m_dbObjectReactorRegister != null)
        {
            ((IDisposable)m_dbObjectReactorRegister).Dispose();
        }

        if (m_cliDbObjectReactorFactory != null)
        {
            ((IDisposable)m_cliDbObjectReactorFactory).Dispose();
        }

        if (m_managedDbObjectReactorFactory != null)
        {
            ((IDisposable)m_managedDbObjectReactorFactory).Dispose();
        }

        // The two lifetime reactors are raw native pointers, not IDisposable objects, so each one
        // is released in two explicit steps instead of a Dispose call.
        if (m_cadDatabaseLifetimeReactor != null)
        {
            // The native delete routine runs first and the memory release second. Swapping the two
            // would run the reactor's teardown on memory that has already been freed.
            DeleteCadDatabaseLifetimeReactor(m_cadDatabaseLifetimeReactor);
            DeleteMemory(m_cadDatabaseLifetimeReactor, 40UL);
        }

        if (m_dbObjectLifetimeReactor != null)
        {
            // This follows the same delete-then-free sequence as the database lifetime reactor
            // above, with its own byte size passed to DeleteMemory.
            DeleteDbObjectLifetimeReactor(m_dbObjectLifetimeReactor);
            DeleteMemory(m_dbObjectLifetimeReactor, 32UL);
        }

        if (m_cadDatabaseProvider != null)
        {
            ((IDisposable)m_cadDatabaseProvider).Dispose();
        }

        // The context executor is still alive while the native reactors and the database provider
        // are torn down, and it is released only after them.
        if (m_cadContextExecutor != null)
        {
            ((IDisposable)m_cadContextExecutor).Dispose();
        }

        if (m_currentDocumentSwitcher != null)
        {
            ((IDisposable)m_currentDocumentSwitcher).Dispose();
        }

        if (m_viewReactorManager != null)
        {
            ((IDisposable)m_viewReactorManager).Dispose();
        }

        if (m_viewReactorInternal != null)
        {
            ((IDisposable)m_viewReactorInternal).Dispose();
        }

        if (m_customOsnapActivator != null)
        {
            ((IDisposable)m_customOsnapActivator).Dispose();
        }

        if (m_customOsnapManager != null)
        {
            ((IDisposable)m_customOsnapManager).Dispose();
        }

        if (m_cadPaletteManager != null)
        {
            ((IDisposable)m_cadPaletteManager).Dispose();
        }

        if (m_cadPaletteSetFactory != null)
        {
            ((IDisposable)m_cadPaletteSetFactory).Dispose();
        }

        if (m_jigFactory != null)
        {
            ((IDisposable)m_jigFactory).Dispose();
        }

        if (m_cadWindowManager != null)
        {
            ((IDisposable)m_cadWindowManager).Dispose();
        }

        if (m_editorUIContextMenuManager != null)
        {
            ((IDisposable)m_editorUIContextMenuManager).Dispose();
        }

        // The command manager is released before the command executor, and both go before the
        // input manager and the context menu factory.
        if (m_cadCommandManager != null)
        {
            ((IDisposable)m_cadCommandManager).Dispose();
        }

        if (m_commandExecutor != null)
        {
            ((IDisposable)m_commandExecutor).Dispose();
        }

        if (m_inputManager != null)
        {
            ((IDisposable)m_inputManager).Dispose();
        }

        if (m_contextMenuFactory != null)
        {
            ((IDisposable)m_contextMenuFactory).Dispose();
        }

        if (m_cadDbObjectInheritorRegister != null)
        {
            ((IDisposable)m_cadDbObjectInheritorRegister).Dispose();
        }

        if (m_databaseReactorFactory != null)
        {
            ((IDisposable)m_databaseReactorFactory).Dispose();
        }

        if (m_cadPrimitivesFactoryInternal != null)
        {
            ((IDisposable)m_cadPrimitivesFactoryInternal).Dispose();
        }

        if (m_mc3DPartsManipulator != null)
        {
            ((IDisposable)m_mc3DPartsManipulator).Dispose();
        }

        if (m_docManager != null)
        {
            ((IDisposable)m_docManager).Dispose();
        }

        if (m_openCadObjectService != null)
        {
            ((IDisposable)m_openCadObjectService).Dispose();
        }

        if (m_objectMapping != null)
        {
            ((IDisposable)m_objectMapping).Dispose();
        }

        // The four entry factory providers are released one after another: block table, symbol
        // table, block table record, then dictionary.
        if (m_blockTableEntryFactoryProvider != null)
        {
            ((IDisposable)m_blockTableEntryFactoryProvider).Dispose();
        }

        if (m_symbolTableEntryFactoryProvider != null)
        {
            ((IDisposable)m_symbolTableEntryFactoryProvider).Dispose();
        }

        if (m_blockTableRecordEntryFactoryProvider != null)
        {
            ((IDisposable)m_blockTableRecordEntryFactoryProvider).Dispose();
        }

        if (m_dbDictionaryEntryFactoryProvider != null)
        {
            ((IDisposable)m_dbDictionaryEntryFactoryProvider).Dispose();
        }

        if (m_customOsnapModeFactory != null)
        {
            ((IDisposable)m_customOsnapModeFactory).Dispose();
        }

        if (m_customOsnapInfoFactory != null)
        {
            ((IDisposable)m_customOsnapInfoFactory).Dispose();
        }

        if (m_giGlyphFactory != null)
        {
            ((IDisposable)m_giGlyphFactory).Dispose();
        }

        if (m_docManagerReactorRegistrator != null)
        {
            ((IDisposable)m_docManagerReactorRegistrator).Dispose();
        }

        if (m_docManagerReactorInternal != null)
        {
            ((IDisposable)m_docManagerReactorInternal).Dispose();
        }

        if (m_docManagerReactorControllerFactory != null)
        {
            ((IDisposable)m_docManagerReactorControllerFactory).Dispose();
        }

        if (m_editorReactorRegistrator != null)
        {
            ((IDisposable)m_editorReactorRegistrator).Dispose();
        }

        if (m_editorReactorInternal != null)
        {
            ((IDisposable)m_editorReactorInternal).Dispose();
        }

        // Each caching factory is disposed before the plain factory it sits beside, for documents,
        // databases and input point managers alike.
        if (m_cadDocumentCachingFactory != null)
        {
            ((IDisposable)m_cadDocumentCachingFactory).Dispose();
        }

        if (m_cadDocumentFactory != null)
        {
            ((IDisposable)m_cadDocumentFactory).Dispose();
        }

        if (m_selectionSetManagerFactory != null)
        {
            ((IDisposable)m_selectionSetManagerFactory).Dispose();
        }

        if (m_cadDatabaseCachingFactory != null)
        {
            ((IDisposable)m_cadDatabaseCachingFactory).Dispose();
        }

        if (m_cadDatabaseFactory != null)
        {
            ((IDisposable)m_cadDatabaseFactory).Dispose();
        }

        if (m_inputPointManagerCachingFactory != null)
        {
            ((IDisposable)m_inputPointManagerCachingFactory).Dispose();
        }

        if (m_inputPointManagerFactory != null)
        {
            ((IDisposable)m_inputPointManagerFactory).Dispose();
        }

        if (m_deserializationReactorManager != null)
        {
            ((IDisposable)m_deserializationReactorManager).Dispose();
        }

        if (m_cadObjectDescriptorKeeper != null)
        {
            ((IDisposable)m_cadObjectDescriptorKeeper).Dispose();
        }

        // The environment provider is released after every other service, apart from the MText
        // creator.
        if (m_environmentProvider != null)
        {
            ((IDisposable)m_environmentProvider).Dispose();
        }

        if (m_mTextCreator != null)
        {
            ((IDisposable)m_mTextCreator).Dispose();
        }
        // This keeps the holder reachable until every release above has finished, so it cannot be
        // treated as garbage while the native pointers are still being freed.
        GC.KeepAlive(this);
    }

    
    /// <summary>
    /// Returns the stored reference with no checks. After Dispose it still returns the same,
    /// already disposed instance.
    /// </summary>
    internal CadEnvironmentInternalProvider GetCadEnvironmentProvider()
    {
        return m_environmentProvider;
    }

    /// <summary>
    /// Like the provider getter, this has no null or disposed check. Callers receive the field
    /// exactly as it stands.
    /// </summary>
    internal CadContextExecutor GetCadContextExecutor()
    {
        return m_cadContextExecutor;
    }

    /// <summary>
    /// Work happens only when disposing is true. A false call does nothing, so the native reactors
    /// are freed only through an explicit Dispose.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            UnmanagedDispose();
        }
    }

    /// <summary>
    /// Dispose(true) releases everything, then SuppressFinalize tells the runtime that no
    /// finalization is needed for this object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The fields are listed roughly in the order UnmanagedDispose releases them backwards. Any new
    /// service field needs a matching release step there.
    /// </summary>
    private MTextCreatorInternal m_mTextCreator;
    private CadEnvironmentInternalProvider m_environmentProvider;
    private CadObjectDescriptorKeeper m_cadObjectDescriptorKeeper;
    private DbObjectDeserializationReactorManagerInternal m_deserializationReactorManager;
    private InputPointManagerFactory m_inputPointManagerFactory;
    private InputPointManagerCachingFactory m_inputPointManagerCachingFactory;
    private CadDatabaseFactory m_cadDatabaseFactory;
    private CadDatabaseCachingFactory m_cadDatabaseCachingFactory;
    private SelectionSetManagerFactory m_selectionSetManagerFactory;
    private CadDocumentFactory m_cadDocumentFactory;
    private CadDocumentCachingFactory m_cadDocumentCachingFactory;
    private EditorReactorInternal m_editorReactorInternal;
    private EditorReactorRegistratorInternal m_editorReactorRegistrator;
    private DocManagerReactorControllerFactory m_docManagerReactorControllerFactory;
    private DocManagerReactorInternal m_docManagerReactorInternal;
    private DocManagerReactorRegistratorInternal m_docManagerReactorRegistrator;
    private GiGlyphFactory m_giGlyphFactory;
    private CustomOsnapInfoFactory m_customOsnapInfoFactory;
    private CustomOsnapModeFactory m_customOsnapModeFactory;
    private DbDictionaryEntryFactoryProvider m_dbDictionaryEntryFactoryProvider;
    private DbBlockTableRecordEntryFactoryProvider m_blockTableRecordEntryFactoryProvider;
    private DbSymbolTableEntryFactoryProvider m_symbolTableEntryFactoryProvider;
    private DbBlockTableEntryFactoryProvider m_blockTableEntryFactoryProvider;
    private ObjectMapping m_objectMapping;
    private OpenCadObjectServiceInternal m_openCadObjectService;
    private DocManagerInternal m_docManager;
    private Mc3DPartsManipulatorInternal m_mc3DPartsManipulator;
    private CadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;
    private DatabaseReactorFactory m_databaseReactorFactory;
    private CadDbObjectInheritorRegisterInternal m_cadDbObjectInheritorRegister;
    private ContextMenuFactoryInternal m_contextMenuFactory;
    private InputManagerInternal m_inputManager;
    private CadCommandExecutor m_commandExecutor;
    private CadCommandManagerInternal m_cadCommandManager;
    private EditorUIContextMenuManagerInternal m_editorUIContextMenuManager;
    private CadWindowManagerInternal m_cadWindowManager;
    private JigFactoryInternal m_jigFactory;
    private CadPaletteSetFactoryInternal m_cadPaletteSetFactory;
    private CadPaletteManagerInternal m_cadPaletteManager;
    private CustomOsnapManagerInternal m_customOsnapManager;
    private CustomOsnapActivatorInternal m_customOsnapActivator;
    private ViewReactorInternal m_viewReactorInternal;
    private ViewReactorManagerInternal m_viewReactorManager;
    private CurrentDocumentSwitcherInternal m_currentDocumentSwitcher;
    private CadContextExecutor m_cadContextExecutor;
    private CadDatabaseProviderInternal m_cadDatabaseProvider;
    /// <summary>
    /// This is a raw native pointer released by DeleteDbObjectLifetimeReactor and DeleteMemory, not
    /// by Dispose.
    /// </summary>
    private unsafe DbObjectLifetimeReactor* m_dbObjectLifetimeReactor;
    /// <summary>
    /// This native pointer is freed before m_dbObjectLifetimeReactor during teardown.
    /// </summary>
    private unsafe CadDatabaseLifetimeReactor* m_cadDatabaseLifetimeReactor;
    private CliDbObjectReactorFactory m_cliDbObjectReactorFactory;
    private ManagedDbObjectReactorFactory m_managedDbObjectReactorFactory;
    private DbObjectReactorRegisterInternal m_dbObjectReactorRegister;
    private CadCommandLineManagerInternal m_cadCommandLineManager;
    private QuitReactorControllerFactory m_quitReactorControllerFactory;
    private QuitReactorInternal m_quitReactorInternal;
    private QuitReactorRegistratorInternal m_quitReactorRegistrator;
    private EntityToMeshConverterInternal m_entityToMeshConverter;
    private ProtectionManagerInternal m_protectionManager;
    private EnvironmentVariablesManagerInternal m_environmentVariablesManager;
}
