/*
 * Assembles and owns the managed service layer over the host's native environment block. The
 * constructor reads native interface pointers from that block and builds the wrappers in
 * dependency order. It closes the few cycles through setters once both ends exist, and allocates
 * two native lifetime reactors that carry handles to managed objects. Last, it publishes the
 * aggregate CadEnvironment through the environment provider, which callers reach via
 * GetCadEnvironmentProvider. Teardown runs only through Dispose, which releases the services
 * largely in reverse of construction. Each release step checks its field for null, so the same
 * path also clears a holder whose constructor stopped part way.
 */
using System;
using System.Runtime.InteropServices;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.CadPalettes.Internal;
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.CustomOsnapMode.Internal;
using Galmeria.CadInterop.EditorContextMenu.Internal;
using Galmeria.CadInterop.InputPointManagers.Internal;
using Galmeria.CadInterop.Internal;
using Galmeria.CadInterop.Objects.CustomObjects.Internal;
using Galmeria.CadInterop.Objects.Primitives.Internal;
using Galmeria.CadInterop.Exceptions;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;
using Galmeria.CadInterop.Reactors;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.ViewReactor;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Services.Internal;
using Galmeria.Common.Logging;

namespace Galmeria.CadInterop;

internal sealed class CadEnvironmentProviderHolder : IDisposable
{
    private MTextCreatorInternal m_mTextCreator;

    /// <summary>
    /// Created first and handed to many factories as a provider object; its CadEnvironment property
    /// is assigned only at the very end of the constructor.
    /// </summary>
    private Galmeria.CadInterop.CadEnvironmentInternalProvider m_environmentProvider;

    private Galmeria.CadInterop.CadObjectDescriptorKeeper m_cadObjectDescriptorKeeper;

    private Galmeria.CadInterop.Services.DbObjectDeserializationReactorManagerInternal m_deserializationReactorManager;

    private InputPointManagerFactory m_inputPointManagerFactory;

    /// <summary>
    /// Wraps m_inputPointManagerFactory; in the constructor the caching wrappers, not the plain
    /// factories, are what other services receive.
    /// </summary>
    private InputPointManagerCachingFactory m_inputPointManagerCachingFactory;

    private CadDatabaseFactory m_cadDatabaseFactory;

    /// <summary>
    /// Wraps m_cadDatabaseFactory and is the instance shared by the document, selection-set,
    /// mapping, primitives and reactor services; the plain factory is only given to this wrapper
    /// and to its setter.
    /// </summary>
    private CadDatabaseCachingFactory m_cadDatabaseCachingFactory;

    private SelectionSetManagerFactory m_selectionSetManagerFactory;

    private CadDocumentFactory m_cadDocumentFactory;

    private CadDocumentCachingFactory m_cadDocumentCachingFactory;

    private Galmeria.CadInterop.Reactors.ApplicationReactors.EditorReactorInternal m_editorReactorInternal;

    private EditorReactorRegistratorInternal m_editorReactorRegistrator;

    private Galmeria.CadInterop.Reactors.ApplicationReactors.OnIdleReactorInternal m_onIdleReactorInternal;

    private OnIdleReactorRegistratorInternal m_onIdleReactorRegistrator;

    private DocManagerReactorControllerFactory m_docManagerReactorControllerFactory;

    private Galmeria.CadInterop.Reactors.ApplicationReactors.DocManagerReactorInternal m_docManagerReactorInternal;

    private DocManagerReactorRegistratorInternal m_docManagerReactorRegistrator;

    private CustomOsnapMode.Internal.GiGlyphFactory m_giGlyphFactory;

    private CustomOsnapMode.Internal.CustomOsnapInfoFactory m_customOsnapInfoFactory;

    private CustomOsnapMode.Internal.CustomOsnapModeFactory m_customOsnapModeFactory;

    private Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries.DbDictionaryEntryFactoryProvider
        m_dbDictionaryEntryFactoryProvider;

    private Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries.DbBlockTableRecordEntryFactoryProvider
        m_blockTableRecordEntryFactoryProvider;

    private Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries.DbSymbolTableEntryFactoryProvider
        m_symbolTableEntryFactoryProvider;

    private Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries.DbBlockTableEntryFactoryProvider
        m_blockTableEntryFactoryProvider;

    private Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries.Db3DPolylineEntryFactoryProvider
        m_db3DPolylineEntryFactoryProvider;

    private Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries.DbPolyFaceMeshEntryFactoryProvider
        m_dbPolyFaceMeshEntryFactoryProvider;

    private Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries.DbPolygonMeshEntryFactoryProvider
        m_polygonMeshEntryFactoryProvider;

    private ObjectMapping m_objectMapping;

    private OpenCadObjectServiceInternal m_openCadObjectService;

    private DocManagerInternal m_docManager;

    private Mc3DPartsManipulatorInternal m_mc3DPartsManipulator;

    private Galmeria.CadInterop.Services.CadDatabaseProviderInternal m_cadDatabaseProvider;

    private CliMcFlattenService m_cliMcFlattenService;

    private CadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;

    private DatabaseReactorFactory m_databaseReactorFactory;

    private CadDbObjectInheritorRegisterInternal m_cadDbObjectInheritorRegister;

    private ContextMenuFactoryInternal m_contextMenuFactory;

    private InputManagerInternal m_inputManager;

    private Galmeria.CadInterop.Commands.CadCommandExecutor m_commandExecutor;

    private CadCommandManagerInternal m_cadCommandManager;

    private EditorUIContextMenuManagerInternal m_editorUIContextMenuManager;

    private CadWindowManagerInternal m_cadWindowManager;

    private JigFactoryInternal m_jigFactory;

    private CadPaletteSetFactoryInternal m_cadPaletteSetFactory;

    private Galmeria.CadInterop.CadPalettes.CadPaletteManagerInternal m_cadPaletteManager;

    private CustomOsnapManagerInternal m_customOsnapManager;

    private CustomOsnapMode.Internal.CustomOsnapActivatorInternal m_customOsnapActivator;

    private Galmeria.CadInterop.Reactors.ViewReactor.ViewReactorInternal m_viewReactorInternal;

    private ViewReactorManagerInternal m_viewReactorManager;

    private CurrentDocumentSwitcherInternal m_currentDocumentSwitcher;

    private Galmeria.CadInterop.Context.DispatcherCadContextExecutor m_dispatcherCadContextExecutor;

    private Galmeria.CadInterop.Context.OnIdleCadContextExecutor m_onIdleCadContextExecutor;

    /// <summary>
    /// Native block from NativeMemory.AllocZeroed, owned by this holder and freed in
    /// ReleaseResources; its second pointer-sized slot holds the object-mapping handle.
    /// </summary>
    private unsafe DbObjectLifetimeReactor* m_dbObjectLifetimeReactor;

    /// <summary>
    /// Same scheme with two handles: the database caching factory in the second slot and the
    /// database provider in the third.
    /// </summary>
    private unsafe CadDatabaseLifetimeReactor* m_cadDatabaseLifetimeReactor;

    private CliDbObjectReactorFactory m_cliDbObjectReactorFactory;

    private ManagedDbObjectReactorFactory m_managedDbObjectReactorFactory;

    private DbObjectReactorRegisterInternal m_dbObjectReactorRegister;

    private CadCommandLineManagerInternal m_cadCommandLineManagerInternal;

    private Galmeria.CadInterop.Services.CadCommandLineManager m_cadCommandLineManager;

    private QuitReactorControllerFactory m_quitReactorControllerFactory;

    private Galmeria.CadInterop.Reactors.ApplicationReactors.QuitReactorInternal m_quitReactorInternal;

    private QuitReactorRegistratorInternal m_quitReactorRegistrator;

    private EntityToMeshConverterInternal m_entityToMeshConverter;

    private ProtectionManagerInternal m_protectionManager;

    private EnvironmentVariablesManagerInternal m_environmentVariablesManager;

    private Galmeria.CadInterop.Services.WindowUpdater m_mainWindowUpdater;

    /// <summary>
    /// Builds every service over the host's environment, each handed the collaborators it asks
    /// for, then makes the links set after construction. A failure disposes what was built.
    /// </summary>
    internal unsafe CadEnvironmentProviderHolder(Native.NativeCadEnvironment* environment, ILogger logger, IGalmeriaDispatcher dispatcher)
    {
        try
        {
            // Checked inside the try, so a null pointer also goes through Dispose; at that point
            // every field is still null and each release step is skipped.
            Guard.ThrowIf.Argument.IsNullPointer(environment, nameof(environment));

            m_environmentProvider = new CadEnvironmentInternalProvider();
            // Built from the same native primitives factory pointer that
            // m_cadPrimitivesFactoryInternal receives further down, and later passed into that
            // factory as well.
            m_mTextCreator = new MTextCreatorInternal(environment->CadPrimitivesFactory, environment->MTextCookieFactory);
            m_cadObjectDescriptorKeeper = new CadObjectDescriptorKeeper();
            m_deserializationReactorManager = new DbObjectDeserializationReactorManagerInternal();
            m_inputPointManagerFactory = new InputPointManagerFactory(m_environmentProvider, logger);
            // The caching wrapper is built straight after its plain factory so that later
            // constructors can take the wrapper.
            m_inputPointManagerCachingFactory = new InputPointManagerCachingFactory(m_inputPointManagerFactory);
            m_cadDatabaseFactory = new CadDatabaseFactory(m_environmentProvider, logger);
            m_cadDatabaseCachingFactory = new CadDatabaseCachingFactory(m_cadDatabaseFactory);
            m_selectionSetManagerFactory = new SelectionSetManagerFactory(m_environmentProvider, logger, m_cadDatabaseCachingFactory);
            m_cadDocumentFactory = new CadDocumentFactory(m_inputPointManagerCachingFactory, m_cadDatabaseCachingFactory, m_selectionSetManagerFactory);
            m_cadDocumentCachingFactory = new CadDocumentCachingFactory(m_cadDocumentFactory);
            // Closes a cycle: the document factory needs the input point caching factory, while
            // the input point factory needs the document caching factory, so that link can only be
            // set once both exist.
            m_inputPointManagerFactory.SetCadDocumentCachingFactory(m_cadDocumentCachingFactory);
            m_editorReactorInternal = new EditorReactorInternal();
            m_editorReactorRegistrator = new EditorReactorRegistratorInternal(environment->EditorReactor, m_editorReactorInternal);
            m_onIdleReactorInternal = new OnIdleReactorInternal();
            // This registrator is reused below as the base of m_onIdleCadContextExecutor and is
            // also published in CadEnvironment.
            m_onIdleReactorRegistrator = new OnIdleReactorRegistratorInternal(environment->OnIdleReactor, m_onIdleReactorInternal);
            m_docManagerReactorControllerFactory = new DocManagerReactorControllerFactory(environment->DocManagerReactor);
            m_docManagerReactorInternal = new DocManagerReactorInternal();
            m_docManagerReactorRegistrator = new DocManagerReactorRegistratorInternal(environment->DocManagerReactor, m_docManagerReactorInternal);
            m_giGlyphFactory = new CustomOsnapMode.Internal.GiGlyphFactory(environment->GlyphFactory, m_environmentProvider, logger);
            m_customOsnapInfoFactory = new CustomOsnapMode.Internal.CustomOsnapInfoFactory(environment->CustomOsnapInfoFactory, m_environmentProvider, logger);
            m_customOsnapModeFactory = new CustomOsnapMode.Internal.CustomOsnapModeFactory(environment->CustomOsnapModeFactory);
            // The seven entry factory providers take no arguments; the primitives factory built
            // below receives all seven of them.
            m_dbDictionaryEntryFactoryProvider = new DbDictionaryEntryFactoryProvider();
            m_blockTableRecordEntryFactoryProvider = new DbBlockTableRecordEntryFactoryProvider();
            m_symbolTableEntryFactoryProvider = new DbSymbolTableEntryFactoryProvider();
            m_blockTableEntryFactoryProvider = new DbBlockTableEntryFactoryProvider();
            m_db3DPolylineEntryFactoryProvider = new Db3DPolylineEntryFactoryProvider();
            m_dbPolyFaceMeshEntryFactoryProvider = new DbPolyFaceMeshEntryFactoryProvider();
            m_polygonMeshEntryFactoryProvider = new DbPolygonMeshEntryFactoryProvider();
            // Built before the primitives factory it needs; SetCadPrimitivesFactory supplies that
            // link afterwards, because the primitives factory is itself built from
            // m_openCadObjectService, which already holds this mapping.
            m_objectMapping = new ObjectMapping(m_cadDatabaseCachingFactory, m_symbolTableEntryFactoryProvider,
                m_blockTableEntryFactoryProvider, m_blockTableRecordEntryFactoryProvider, m_dbDictionaryEntryFactoryProvider,
                m_db3DPolylineEntryFactoryProvider, m_dbPolyFaceMeshEntryFactoryProvider);
            m_openCadObjectService = new OpenCadObjectServiceInternal(environment->OpenCadObjectService, m_objectMapping);
            // Shares the same document and database caching factory instances that the rest of the
            // services hold.
            m_docManager = new DocManagerInternal(environment->DocManager, m_cadDocumentCachingFactory, m_cadDatabaseCachingFactory);
            m_mc3DPartsManipulator = new Mc3DPartsManipulatorInternal(environment->PartsManipulator);
            m_cadDatabaseProvider = new CadDatabaseProviderInternal();
            m_cliMcFlattenService = new CliMcFlattenService(environment->FlattenService);
            m_cadPrimitivesFactoryInternal = new CadPrimitivesFactoryInternal(environment->CadPrimitivesFactory,
                m_cadObjectDescriptorKeeper, m_blockTableRecordEntryFactoryProvider, m_dbDictionaryEntryFactoryProvider,
                m_cadDatabaseCachingFactory, m_deserializationReactorManager, m_symbolTableEntryFactoryProvider,
                m_blockTableEntryFactoryProvider, m_db3DPolylineEntryFactoryProvider, m_dbPolyFaceMeshEntryFactoryProvider,
                m_polygonMeshEntryFactoryProvider, m_mTextCreator, m_openCadObjectService, m_docManager,
                m_mc3DPartsManipulator, m_cadDatabaseProvider, m_cliMcFlattenService);
            m_objectMapping.SetCadPrimitivesFactory(m_cadPrimitivesFactoryInternal);
            m_databaseReactorFactory = new DatabaseReactorFactory(m_cadDatabaseCachingFactory, m_objectMapping);
            // Second late link: the plain database factory receives the reactor factory, which
            // needs the database caching factory and the mapping and so can only be built at this
            // point.
            m_cadDatabaseFactory.SetDatabaseReactorFactory(m_databaseReactorFactory);
            m_cadDbObjectInheritorRegister = new CadDbObjectInheritorRegisterInternal(environment->InheritorRegister, m_cadPrimitivesFactoryInternal, m_cadObjectDescriptorKeeper);
            m_contextMenuFactory = new ContextMenuFactoryInternal();
            m_inputManager = new InputManagerInternal(environment->InputManager);
            m_commandExecutor = new Galmeria.CadInterop.Commands.CadCommandExecutor();
            // The command manager is built over the managed document manager and the command
            // executor; the executor itself is not published in CadEnvironment.
            m_cadCommandManager = new CadCommandManagerInternal(environment->CadCommandManager, m_docManager, m_commandExecutor);
            m_editorUIContextMenuManager = new EditorUIContextMenuManagerInternal(environment->ContextMenuAttacher, environment->ContextMenuFactory, m_environmentProvider, logger);
            m_cadWindowManager = new CadWindowManagerInternal(environment->CadWindowManager);
            m_jigFactory = new JigFactoryInternal(environment->JigFactory, m_cadPrimitivesFactoryInternal);
            m_cadPaletteSetFactory = new CadPaletteSetFactoryInternal(environment->PaletteSetFactory);
            m_cadPaletteManager = new CadPaletteManagerInternal();
            // The three osnap factories built earlier feed the osnap manager; the activator is
            // built separately over its own native pointer and is not published.
            m_customOsnapManager = new CustomOsnapManagerInternal(environment->CustomOsnapManager, m_giGlyphFactory, m_customOsnapInfoFactory, m_customOsnapModeFactory);
            m_customOsnapActivator = new CustomOsnapMode.Internal.CustomOsnapActivatorInternal(environment->CustomOsnapActivator);
            m_viewReactorInternal = new ViewReactorInternal();
            m_viewReactorManager = new ViewReactorManagerInternal(environment->ViewReactorManager, m_viewReactorInternal);
            m_currentDocumentSwitcher = new CurrentDocumentSwitcherInternal(m_docManager);
            // Two executors are built, the dispatcher one over the host dispatcher and the on-idle
            // one over the idle registrator; only the dispatcher one is published, through
            // GetCadContextExecutor.
            m_dispatcherCadContextExecutor = new DispatcherCadContextExecutor(dispatcher);
            m_onIdleCadContextExecutor = new OnIdleCadContextExecutor(m_onIdleReactorRegistrator);
            // The zeroed allocation leaves every byte of the reactor zero except what is written
            // next; (long*)ptr + 1 is byte offset 8, where the mapping handle is stored.
            m_dbObjectLifetimeReactor = (DbObjectLifetimeReactor*)NativeMemory.AllocZeroed((nuint)sizeof(DbObjectLifetimeReactor));
            Module1.AllocObjectMappingHandle((ObjectMappingHandle*)((long*)m_dbObjectLifetimeReactor + 1), m_objectMapping);
            // Here byte offsets 8 and 16, from (long*)ptr + 1 and + 2, receive the database
            // caching factory handle and the database provider handle.
            m_cadDatabaseLifetimeReactor = (CadDatabaseLifetimeReactor*)NativeMemory.AllocZeroed((nuint)sizeof(CadDatabaseLifetimeReactor));
            Module1.AllocDatabaseCachingFactoryHandle((DatabaseCachingFactoryHandle*)((long*)m_cadDatabaseLifetimeReactor + 1), m_cadDatabaseCachingFactory);
            Module1.AllocDatabaseProviderHandle((DatabaseProviderHandle*)((long*)m_cadDatabaseLifetimeReactor + 2), m_cadDatabaseProvider);
            // The managed reactor factory is built before the CLI factory that takes it, and the
            // register is given only the CLI one.
            m_managedDbObjectReactorFactory = new ManagedDbObjectReactorFactory(m_environmentProvider, logger);
            m_cliDbObjectReactorFactory = new CliDbObjectReactorFactory(m_environmentProvider, m_managedDbObjectReactorFactory, m_objectMapping);
            m_dbObjectReactorRegister = new DbObjectReactorRegisterInternal(environment->ListenerRegister, m_cliDbObjectReactorFactory);
            // Takes the raw native document manager and the dispatcher, not the managed
            // m_docManager.
            m_cadCommandLineManagerInternal = new CadCommandLineManagerInternal(environment->DocManager, dispatcher);
            m_cadCommandLineManager = new Galmeria.CadInterop.Services.CadCommandLineManager(m_cadCommandLineManagerInternal);
            m_quitReactorControllerFactory = new QuitReactorControllerFactory(environment->QuitReactor);
            m_quitReactorInternal = new QuitReactorInternal();
            m_quitReactorRegistrator = new QuitReactorRegistratorInternal(environment->QuitReactor, m_quitReactorInternal);
            m_entityToMeshConverter = new EntityToMeshConverterInternal(m_environmentProvider, logger, environment->EntityToMeshConverter);
            m_protectionManager = new ProtectionManagerInternal(environment->ProtectionManager);
            m_environmentVariablesManager = new EnvironmentVariablesManagerInternal(environment->EnvironmentVariablesManager);
            m_mainWindowUpdater = new Galmeria.CadInterop.Services.WindowUpdater();
            // Published last, so the aggregate only ever holds fully built services; if any step
            // above throws, no CadEnvironment is assigned.
            m_environmentProvider.CadEnvironment = new CadEnvironment
            {
                DocManager = m_docManager,
                CurrentDocumentSwitcher = m_currentDocumentSwitcher,
                OpenCadObjectService = m_openCadObjectService,
                CadPrimitivesFactory = m_cadPrimitivesFactoryInternal,
                CadDbObjectInheritorRegister = m_cadDbObjectInheritorRegister,
                DbObjectReactorRegister = m_dbObjectReactorRegister,
                OnIdleReactorRegistrator = m_onIdleReactorRegistrator,
                CadCommandManager = m_cadCommandManager,
                CadCommandLineManager = m_cadCommandLineManager,
                CadContextExecutor = GetCadContextExecutor(),
                CadWindowManager = m_cadWindowManager,
                CadPaletteSetFactory = m_cadPaletteSetFactory,
                EditorUIContextMenuManager = m_editorUIContextMenuManager,
                ContextMenuFactory = m_contextMenuFactory,
                CustomOsnapManager = m_customOsnapManager,
                InputManager = m_inputManager,
                JigFactory = m_jigFactory,
                MTextCreator = m_mTextCreator,
                EntityToMeshConverter = m_entityToMeshConverter,
                EnvironmentVariablesManager = m_environmentVariablesManager,
                ProtectionManager = m_protectionManager,
                Mc3DPartsManipulator = m_mc3DPartsManipulator,
                McFlattenService = m_cliMcFlattenService,
            };
        }
        catch
        {
            // Releases whatever fields are already assigned, then rethrows the original exception
            // with its stack. If Dispose itself throws, that exception replaces the original one.
            Dispose();
            throw;
        }
    }

    /// <summary>
    /// The executor whose queue Module1 starts and stops pumping: the one the host's dispatcher
    /// pumps. The on-idle one sits in the idle reactor slot that the add-in is given, so an
    /// add-in's own idle reactor would take its place.
    /// </summary>
    internal Galmeria.CadInterop.Context.CadContextExecutor GetCadContextExecutor()
    {
        return m_dispatcherCadContextExecutor;
    }

    /// <summary>
    /// Releases in an order that is largely the reverse of construction, so a service generally
    /// goes before the collaborators it was built from. Each step skips a null field, which covers
    /// a holder left part-built by a failed constructor.
    /// </summary>
    private unsafe void ReleaseResources()
    {
        if (m_environmentVariablesManager != null)
        {
            m_environmentVariablesManager.Dispose();
        }

        if (m_protectionManager != null)
        {
            m_protectionManager.Dispose();
        }

        if (m_entityToMeshConverter != null)
        {
            m_entityToMeshConverter.Dispose();
        }

        if (m_quitReactorRegistrator != null)
        {
            m_quitReactorRegistrator.Dispose();
        }

        if (m_quitReactorInternal != null)
        {
            m_quitReactorInternal.Dispose();
        }

        if (m_quitReactorControllerFactory != null)
        {
            m_quitReactorControllerFactory.Dispose();
        }

        // The public command-line manager is released before the internal one it wraps.
        if (m_cadCommandLineManager != null)
        {
            m_cadCommandLineManager.Dispose();
        }

        if (m_cadCommandLineManagerInternal != null)
        {
            m_cadCommandLineManagerInternal.Dispose();
        }

        // The reactor register goes before the CLI factory it was given, and that factory before
        // the managed factory it was built over.
        if (m_dbObjectReactorRegister != null)
        {
            m_dbObjectReactorRegister.Dispose();
        }

        if (m_cliDbObjectReactorFactory != null)
        {
            m_cliDbObjectReactorFactory.Dispose();
        }

        if (m_managedDbObjectReactorFactory != null)
        {
            m_managedDbObjectReactorFactory.Dispose();
        }

        // These two lifetime reactors are native objects, not managed ones. Each is first detached
        // through its Destroy call and only then freed. The second argument is the byte size
        // passed to the native delete. Neither pointer is cleared afterwards, so a second pass
        // would free them again.
        if (m_cadDatabaseLifetimeReactor != null)
        {
            Module1.DestroyCadDatabaseLifetimeReactor(m_cadDatabaseLifetimeReactor);
            Module1.delete(m_cadDatabaseLifetimeReactor, (ulong)sizeof(CadDatabaseLifetimeReactor));
        }

        if (m_dbObjectLifetimeReactor != null)
        {
            Module1.DestroyDbObjectLifetimeReactor(m_dbObjectLifetimeReactor);
            Module1.delete(m_dbObjectLifetimeReactor, (ulong)sizeof(DbObjectLifetimeReactor));
        }

        // The document switcher goes here, well before m_docManager, which it was built over.
        if (m_currentDocumentSwitcher != null)
        {
            m_currentDocumentSwitcher.Dispose();
        }

        if (m_viewReactorManager != null)
        {
            m_viewReactorManager.Dispose();
        }

        if (m_viewReactorInternal != null)
        {
            m_viewReactorInternal.Dispose();
        }

        if (m_customOsnapActivator != null)
        {
            m_customOsnapActivator.Dispose();
        }

        if (m_customOsnapManager != null)
        {
            m_customOsnapManager.Dispose();
        }

        if (m_cadPaletteManager != null)
        {
            m_cadPaletteManager.Dispose();
        }

        if (m_cadPaletteSetFactory != null)
        {
            m_cadPaletteSetFactory.Dispose();
        }

        if (m_jigFactory != null)
        {
            m_jigFactory.Dispose();
        }

        if (m_editorUIContextMenuManager != null)
        {
            m_editorUIContextMenuManager.Dispose();
        }

        // The command manager goes before the executor and the document manager it was built with.
        if (m_cadCommandManager != null)
        {
            m_cadCommandManager.Dispose();
        }

        if (m_commandExecutor != null)
        {
            m_commandExecutor.Dispose();
        }

        if (m_inputManager != null)
        {
            m_inputManager.Dispose();
        }

        if (m_contextMenuFactory != null)
        {
            m_contextMenuFactory.Dispose();
        }

        if (m_cadDbObjectInheritorRegister != null)
        {
            m_cadDbObjectInheritorRegister.Dispose();
        }

        // The database reactor factory and the primitives factory go before ObjectMapping and the
        // entry providers they reference.
        if (m_databaseReactorFactory != null)
        {
            m_databaseReactorFactory.Dispose();
        }

        if (m_cadPrimitivesFactoryInternal != null)
        {
            m_cadPrimitivesFactoryInternal.Dispose();
        }

        if (m_cliMcFlattenService != null)
        {
            m_cliMcFlattenService.Dispose();
        }

        if (m_cadDatabaseProvider != null)
        {
            m_cadDatabaseProvider.Dispose();
        }

        if (m_mc3DPartsManipulator != null)
        {
            m_mc3DPartsManipulator.Dispose();
        }

        if (m_docManager != null)
        {
            m_docManager.Dispose();
        }

        if (m_openCadObjectService != null)
        {
            m_openCadObjectService.Dispose();
        }

        // ObjectMapping is released only after the open-object service, the primitives factory,
        // the reactor factories and the object lifetime reactor that hold it.
        if (m_objectMapping != null)
        {
            m_objectMapping.Dispose();
        }

        if (m_polygonMeshEntryFactoryProvider != null)
        {
            m_polygonMeshEntryFactoryProvider.Dispose();
        }

        if (m_dbPolyFaceMeshEntryFactoryProvider != null)
        {
            m_dbPolyFaceMeshEntryFactoryProvider.Dispose();
        }

        if (m_db3DPolylineEntryFactoryProvider != null)
        {
            m_db3DPolylineEntryFactoryProvider.Dispose();
        }

        if (m_blockTableEntryFactoryProvider != null)
        {
            m_blockTableEntryFactoryProvider.Dispose();
        }

        if (m_symbolTableEntryFactoryProvider != null)
        {
            m_symbolTableEntryFactoryProvider.Dispose();
        }

        if (m_blockTableRecordEntryFactoryProvider != null)
        {
            m_blockTableRecordEntryFactoryProvider.Dispose();
        }

        if (m_dbDictionaryEntryFactoryProvider != null)
        {
            m_dbDictionaryEntryFactoryProvider.Dispose();
        }

        if (m_customOsnapModeFactory != null)
        {
            m_customOsnapModeFactory.Dispose();
        }

        if (m_customOsnapInfoFactory != null)
        {
            m_customOsnapInfoFactory.Dispose();
        }

        if (m_giGlyphFactory != null)
        {
            m_giGlyphFactory.Dispose();
        }

        if (m_docManagerReactorRegistrator != null)
        {
            m_docManagerReactorRegistrator.Dispose();
        }

        if (m_docManagerReactorInternal != null)
        {
            m_docManagerReactorInternal.Dispose();
        }

        if (m_docManagerReactorControllerFactory != null)
        {
            m_docManagerReactorControllerFactory.Dispose();
        }

        // As with the quit and doc manager reactors, the registrator goes before the reactor
        // object it registered.
        if (m_onIdleReactorRegistrator != null)
        {
            m_onIdleReactorRegistrator.Dispose();
        }

        if (m_onIdleReactorInternal != null)
        {
            m_onIdleReactorInternal.Dispose();
        }

        // Both context executors are released here, after the idle registrator that the on-idle
        // one was built over.
        if (m_onIdleCadContextExecutor != null)
        {
            m_onIdleCadContextExecutor.Dispose();
        }

        if (m_dispatcherCadContextExecutor != null)
        {
            m_dispatcherCadContextExecutor.Dispose();
        }

        if (m_editorReactorRegistrator != null)
        {
            m_editorReactorRegistrator.Dispose();
        }

        if (m_editorReactorInternal != null)
        {
            m_editorReactorInternal.Dispose();
        }

        // Each caching factory goes before the plain factory it wraps. The database ones go after
        // the document and selection-set factories built from them.
        if (m_cadDocumentCachingFactory != null)
        {
            m_cadDocumentCachingFactory.Dispose();
        }

        if (m_cadDocumentFactory != null)
        {
            m_cadDocumentFactory.Dispose();
        }

        if (m_selectionSetManagerFactory != null)
        {
            m_selectionSetManagerFactory.Dispose();
        }

        if (m_cadDatabaseCachingFactory != null)
        {
            m_cadDatabaseCachingFactory.Dispose();
        }

        if (m_cadDatabaseFactory != null)
        {
            m_cadDatabaseFactory.Dispose();
        }

        if (m_inputPointManagerCachingFactory != null)
        {
            m_inputPointManagerCachingFactory.Dispose();
        }

        if (m_inputPointManagerFactory != null)
        {
            m_inputPointManagerFactory.Dispose();
        }

        if (m_deserializationReactorManager != null)
        {
            m_deserializationReactorManager.Dispose();
        }

        if (m_cadObjectDescriptorKeeper != null)
        {
            m_cadObjectDescriptorKeeper.Dispose();
        }

        // The environment provider, which holds the published CadEnvironment, goes after the
        // services it exposes, apart from m_mTextCreator and m_cadWindowManager, which follow it.
        if (m_environmentProvider != null)
        {
            m_environmentProvider.Dispose();
        }

        if (m_mTextCreator != null)
        {
            m_mTextCreator.Dispose();
        }

        if (m_cadWindowManager != null)
        {
            m_cadWindowManager.Dispose();
        }

        // Keeps this holder reachable until every release above has run, so it cannot be collected
        // part way through.
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Returns the provider whose CadEnvironment the constructor fills in; after Dispose it is the
    /// same object, already released.
    /// </summary>
    internal Galmeria.CadInterop.CadEnvironmentInternalProvider GetCadEnvironmentProvider()
    {
        return m_environmentProvider;
    }

    /// <summary>
    /// With false nothing is released; the fields are touched only on an explicit call.
    /// </summary>
    private void Dispose(bool explicitCall)
    {
        if (explicitCall)
        {
            ReleaseResources();
        }
    }

    /// <summary>
    /// Runs the release, then tells the GC that no finalizer call is needed.
    /// </summary>
    public void Dispose()
    {
        Dispose(explicitCall: true);
        GC.SuppressFinalize(this);
    }
}
