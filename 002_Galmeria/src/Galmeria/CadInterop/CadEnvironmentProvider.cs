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

/// <summary>
/// Holds every host-facing service, factory and reactor for one plug-in session. Disposing it tears
/// them all down in one fixed order, so it must be disposed once, after the host no longer calls
/// into any of them.
/// </summary>
internal sealed class CadEnvironmentProviderHolder : IDisposable
{
    private MTextCreatorInternal m_mTextCreator;

    private Galmeria.CadInterop.CadEnvironmentInternalProvider m_environmentProvider;

    private Galmeria.CadInterop.CadObjectDescriptorKeeper m_cadObjectDescriptorKeeper;

    private Galmeria.CadInterop.Services.DbObjectDeserializationReactorManagerInternal m_deserializationReactorManager;

    private InputPointManagerFactory m_inputPointManagerFactory;

    private InputPointManagerCachingFactory m_inputPointManagerCachingFactory;

    private CadDatabaseFactory m_cadDatabaseFactory;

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

    private unsafe DbObjectLifetimeReactor* m_dbObjectLifetimeReactor;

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
            Guard.ThrowIf.Argument.IsNullPointer(environment, nameof(environment));

            m_environmentProvider = new CadEnvironmentInternalProvider();
            m_mTextCreator = new MTextCreatorInternal(environment->CadPrimitivesFactory, environment->MTextCookieFactory);
            m_cadObjectDescriptorKeeper = new CadObjectDescriptorKeeper();
            m_deserializationReactorManager = new DbObjectDeserializationReactorManagerInternal();
            m_inputPointManagerFactory = new InputPointManagerFactory(m_environmentProvider, logger);
            m_inputPointManagerCachingFactory = new InputPointManagerCachingFactory(m_inputPointManagerFactory);
            m_cadDatabaseFactory = new CadDatabaseFactory(m_environmentProvider, logger);
            m_cadDatabaseCachingFactory = new CadDatabaseCachingFactory(m_cadDatabaseFactory);
            m_selectionSetManagerFactory = new SelectionSetManagerFactory(m_environmentProvider, logger, m_cadDatabaseCachingFactory);
            m_cadDocumentFactory = new CadDocumentFactory(m_inputPointManagerCachingFactory, m_cadDatabaseCachingFactory, m_selectionSetManagerFactory);
            m_cadDocumentCachingFactory = new CadDocumentCachingFactory(m_cadDocumentFactory);
            m_inputPointManagerFactory.SetCadDocumentCachingFactory(m_cadDocumentCachingFactory);
            m_editorReactorInternal = new EditorReactorInternal();
            m_editorReactorRegistrator = new EditorReactorRegistratorInternal(environment->EditorReactor, m_editorReactorInternal);
            m_onIdleReactorInternal = new OnIdleReactorInternal();
            m_onIdleReactorRegistrator = new OnIdleReactorRegistratorInternal(environment->OnIdleReactor, m_onIdleReactorInternal);
            m_docManagerReactorControllerFactory = new DocManagerReactorControllerFactory(environment->DocManagerReactor);
            m_docManagerReactorInternal = new DocManagerReactorInternal();
            m_docManagerReactorRegistrator = new DocManagerReactorRegistratorInternal(environment->DocManagerReactor, m_docManagerReactorInternal);
            m_giGlyphFactory = new CustomOsnapMode.Internal.GiGlyphFactory(environment->GlyphFactory, m_environmentProvider, logger);
            m_customOsnapInfoFactory = new CustomOsnapMode.Internal.CustomOsnapInfoFactory(environment->CustomOsnapInfoFactory, m_environmentProvider, logger);
            m_customOsnapModeFactory = new CustomOsnapMode.Internal.CustomOsnapModeFactory(environment->CustomOsnapModeFactory);
            m_dbDictionaryEntryFactoryProvider = new DbDictionaryEntryFactoryProvider();
            m_blockTableRecordEntryFactoryProvider = new DbBlockTableRecordEntryFactoryProvider();
            m_symbolTableEntryFactoryProvider = new DbSymbolTableEntryFactoryProvider();
            m_blockTableEntryFactoryProvider = new DbBlockTableEntryFactoryProvider();
            m_db3DPolylineEntryFactoryProvider = new Db3DPolylineEntryFactoryProvider();
            m_dbPolyFaceMeshEntryFactoryProvider = new DbPolyFaceMeshEntryFactoryProvider();
            m_polygonMeshEntryFactoryProvider = new DbPolygonMeshEntryFactoryProvider();
            m_objectMapping = new ObjectMapping(m_cadDatabaseCachingFactory, m_symbolTableEntryFactoryProvider,
                m_blockTableEntryFactoryProvider, m_blockTableRecordEntryFactoryProvider, m_dbDictionaryEntryFactoryProvider,
                m_db3DPolylineEntryFactoryProvider, m_dbPolyFaceMeshEntryFactoryProvider);
            m_openCadObjectService = new OpenCadObjectServiceInternal(environment->OpenCadObjectService, m_objectMapping);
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
            m_cadDatabaseFactory.SetDatabaseReactorFactory(m_databaseReactorFactory);
            m_cadDbObjectInheritorRegister = new CadDbObjectInheritorRegisterInternal(environment->InheritorRegister, m_cadPrimitivesFactoryInternal, m_cadObjectDescriptorKeeper);
            m_contextMenuFactory = new ContextMenuFactoryInternal();
            m_inputManager = new InputManagerInternal(environment->InputManager);
            m_commandExecutor = new Galmeria.CadInterop.Commands.CadCommandExecutor();
            m_cadCommandManager = new CadCommandManagerInternal(environment->CadCommandManager, m_docManager, m_commandExecutor);
            m_editorUIContextMenuManager = new EditorUIContextMenuManagerInternal(environment->ContextMenuAttacher, environment->ContextMenuFactory, m_environmentProvider, logger);
            m_cadWindowManager = new CadWindowManagerInternal(environment->CadWindowManager);
            m_jigFactory = new JigFactoryInternal(environment->JigFactory, m_cadPrimitivesFactoryInternal);
            m_cadPaletteSetFactory = new CadPaletteSetFactoryInternal(environment->PaletteSetFactory);
            m_cadPaletteManager = new CadPaletteManagerInternal();
            m_customOsnapManager = new CustomOsnapManagerInternal(environment->CustomOsnapManager, m_giGlyphFactory, m_customOsnapInfoFactory, m_customOsnapModeFactory);
            m_customOsnapActivator = new CustomOsnapMode.Internal.CustomOsnapActivatorInternal(environment->CustomOsnapActivator);
            m_viewReactorInternal = new ViewReactorInternal();
            m_viewReactorManager = new ViewReactorManagerInternal(environment->ViewReactorManager, m_viewReactorInternal);
            m_currentDocumentSwitcher = new CurrentDocumentSwitcherInternal(m_docManager);
            m_dispatcherCadContextExecutor = new DispatcherCadContextExecutor(dispatcher);
            m_onIdleCadContextExecutor = new OnIdleCadContextExecutor(m_onIdleReactorRegistrator);
            m_dbObjectLifetimeReactor = (DbObjectLifetimeReactor*)NativeMemory.AllocZeroed(8u * 4u);
            Module1.AllocObjectMappingHandle((ObjectMappingHandle*)((long*)m_dbObjectLifetimeReactor + 1), m_objectMapping);
            m_cadDatabaseLifetimeReactor = (CadDatabaseLifetimeReactor*)NativeMemory.AllocZeroed(8u * 5u);
            Module1.AllocDatabaseCachingFactoryHandle((DatabaseCachingFactoryHandle*)((long*)m_cadDatabaseLifetimeReactor + 1), m_cadDatabaseCachingFactory);
            Module1.AllocDatabaseProviderHandle((DatabaseProviderHandle*)((long*)m_cadDatabaseLifetimeReactor + 2), m_cadDatabaseProvider);
            m_managedDbObjectReactorFactory = new ManagedDbObjectReactorFactory(m_environmentProvider, logger);
            m_cliDbObjectReactorFactory = new CliDbObjectReactorFactory(m_environmentProvider, m_managedDbObjectReactorFactory, m_objectMapping);
            m_dbObjectReactorRegister = new DbObjectReactorRegisterInternal(environment->ListenerRegister, m_cliDbObjectReactorFactory);
            m_cadCommandLineManagerInternal = new CadCommandLineManagerInternal(environment->DocManager, dispatcher);
            m_cadCommandLineManager = new Galmeria.CadInterop.Services.CadCommandLineManager(m_cadCommandLineManagerInternal);
            m_quitReactorControllerFactory = new QuitReactorControllerFactory(environment->QuitReactor);
            m_quitReactorInternal = new QuitReactorInternal();
            m_quitReactorRegistrator = new QuitReactorRegistratorInternal(environment->QuitReactor, m_quitReactorInternal);
            m_entityToMeshConverter = new EntityToMeshConverterInternal(m_environmentProvider, logger, environment->EntityToMeshConverter);
            m_protectionManager = new ProtectionManagerInternal(environment->ProtectionManager);
            m_environmentVariablesManager = new EnvironmentVariablesManagerInternal(environment->EnvironmentVariablesManager);
            m_mainWindowUpdater = new Galmeria.CadInterop.Services.WindowUpdater();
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
    /// Releases members roughly in reverse of their declaration order, so later services go before
    /// the earlier ones they were built on. A null field is skipped, so a partly built holder can
    /// still be torn down. A dispose that throws stops the sequence and leaves every later member
    /// alive.
    /// </summary>
    private unsafe void ReleaseResources()
    {
        DbObjectLifetimeReactor* dbObjectLifetimeReactor;
        CadDatabaseLifetimeReactor* cadDatabaseLifetimeReactor;
        CadWindowManagerInternal cadWindowManager;
        MTextCreatorInternal mTextCreator;
        Galmeria.CadInterop.CadEnvironmentInternalProvider environmentProvider;
        Galmeria.CadInterop.CadObjectDescriptorKeeper cadObjectDescriptorKeeper;
        Galmeria.CadInterop.Services.DbObjectDeserializationReactorManagerInternal deserializationReactorManager;
        InputPointManagerFactory inputPointManagerFactory;
        InputPointManagerCachingFactory inputPointManagerCachingFactory;
        CadDatabaseFactory cadDatabaseFactory;
        CadDatabaseCachingFactory cadDatabaseCachingFactory;
        SelectionSetManagerFactory selectionSetManagerFactory;
        CadDocumentFactory cadDocumentFactory;
        CadDocumentCachingFactory cadDocumentCachingFactory;
        Galmeria.CadInterop.Reactors.ApplicationReactors.EditorReactorInternal editorReactorInternal;
        EditorReactorRegistratorInternal editorReactorRegistrator;
        Galmeria.CadInterop.Context.DispatcherCadContextExecutor dispatcherCadContextExecutor;
        Galmeria.CadInterop.Context.OnIdleCadContextExecutor onIdleCadContextExecutor;
        Galmeria.CadInterop.Reactors.ApplicationReactors.OnIdleReactorInternal onIdleReactorInternal;
        OnIdleReactorRegistratorInternal onIdleReactorRegistrator;
        DocManagerReactorControllerFactory docManagerReactorControllerFactory;
        Galmeria.CadInterop.Reactors.ApplicationReactors.DocManagerReactorInternal docManagerReactorInternal;
        DocManagerReactorRegistratorInternal docManagerReactorRegistrator;
        CustomOsnapMode.Internal.GiGlyphFactory giGlyphFactory;
        CustomOsnapMode.Internal.CustomOsnapInfoFactory customOsnapInfoFactory;
        CustomOsnapMode.Internal.CustomOsnapModeFactory customOsnapModeFactory;
        Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries.DbDictionaryEntryFactoryProvider dbDictionaryEntryFactoryProvider;
        Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries.DbBlockTableRecordEntryFactoryProvider blockTableRecordEntryFactoryProvider;
        Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries.DbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider;
        Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries.DbBlockTableEntryFactoryProvider blockTableEntryFactoryProvider;
        Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries.Db3DPolylineEntryFactoryProvider db3DPolylineEntryFactoryProvider;
        Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries.DbPolyFaceMeshEntryFactoryProvider dbPolyFaceMeshEntryFactoryProvider;
        Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries.DbPolygonMeshEntryFactoryProvider polygonMeshEntryFactoryProvider;
        ObjectMapping objectMapping;
        OpenCadObjectServiceInternal openCadObjectService;
        DocManagerInternal docManager;
        Mc3DPartsManipulatorInternal mc3DPartsManipulator;
        Galmeria.CadInterop.Services.CadDatabaseProviderInternal cadDatabaseProvider;
        CliMcFlattenService cliMcFlattenService;
        CadPrimitivesFactoryInternal cadPrimitivesFactoryInternal;
        DatabaseReactorFactory databaseReactorFactory;
        CadDbObjectInheritorRegisterInternal cadDbObjectInheritorRegister;
        ContextMenuFactoryInternal contextMenuFactory;
        InputManagerInternal inputManager;
        Galmeria.CadInterop.Commands.CadCommandExecutor commandExecutor;
        CadCommandManagerInternal cadCommandManager;
        EditorUIContextMenuManagerInternal editorUIContextMenuManager;
        JigFactoryInternal jigFactory;
        CadPaletteSetFactoryInternal cadPaletteSetFactory;
        Galmeria.CadInterop.CadPalettes.CadPaletteManagerInternal cadPaletteManager;
        CustomOsnapManagerInternal customOsnapManager;
        CustomOsnapMode.Internal.CustomOsnapActivatorInternal customOsnapActivator;
        Galmeria.CadInterop.Reactors.ViewReactor.ViewReactorInternal viewReactorInternal;
        ViewReactorManagerInternal viewReactorManager;
        CurrentDocumentSwitcherInternal currentDocumentSwitcher;
        ManagedDbObjectReactorFactory managedDbObjectReactorFactory;
        CliDbObjectReactorFactory cliDbObjectReactorFactory;
        DbObjectReactorRegisterInternal dbObjectReactorRegister;
        CadCommandLineManagerInternal cadCommandLineManagerInternal;
        Galmeria.CadInterop.Services.CadCommandLineManager cadCommandLineManager;
        QuitReactorControllerFactory quitReactorControllerFactory;
        Galmeria.CadInterop.Reactors.ApplicationReactors.QuitReactorInternal quitReactorInternal;
        QuitReactorRegistratorInternal quitReactorRegistrator;
        EntityToMeshConverterInternal entityToMeshConverter;
        ProtectionManagerInternal protectionManager;
        // The environment variables and protection managers come first, before the command,
        // reactor and database services they sit above.
        EnvironmentVariablesManagerInternal environmentVariablesManager = m_environmentVariablesManager;
        if ((object?)environmentVariablesManager != null)
        {
            ((IDisposable)environmentVariablesManager).Dispose();
        }

        protectionManager = m_protectionManager;
        if ((object?)protectionManager != null)
        {
            ((IDisposable)protectionManager).Dispose();
        }

        entityToMeshConverter = m_entityToMeshConverter;
        if ((object?)entityToMeshConverter != null)
        {
            ((IDisposable)entityToMeshConverter).Dispose();
        }

        // Each reactor family goes registrator first, then the reactor, then its controller
        // factory, so the host stops calling the reactor before the reactor is destroyed.
        quitReactorRegistrator = m_quitReactorRegistrator;
        if ((object?)quitReactorRegistrator != null)
        {
            ((IDisposable)quitReactorRegistrator).Dispose();
        }

        quitReactorInternal = m_quitReactorInternal;
        if ((object?)quitReactorInternal != null)
        {
            ((IDisposable)quitReactorInternal).Dispose();
        }

        quitReactorControllerFactory = m_quitReactorControllerFactory;
        if ((object?)quitReactorControllerFactory != null)
        {
            ((IDisposable)quitReactorControllerFactory).Dispose();
        }

        // The public command line manager is disposed before the internal one, which it appears to
        // build on.
        cadCommandLineManager = m_cadCommandLineManager;
        if ((object?)cadCommandLineManager != null)
        {
            ((IDisposable)cadCommandLineManager).Dispose();
        }

        cadCommandLineManagerInternal = m_cadCommandLineManagerInternal;
        if ((object?)cadCommandLineManagerInternal != null)
        {
            ((IDisposable)cadCommandLineManagerInternal).Dispose();
        }

        // The reactor register is released before the two reactor factories it draws from.
        dbObjectReactorRegister = m_dbObjectReactorRegister;
        if ((object?)dbObjectReactorRegister != null)
        {
            ((IDisposable)dbObjectReactorRegister).Dispose();
        }

        cliDbObjectReactorFactory = m_cliDbObjectReactorFactory;
        if ((object?)cliDbObjectReactorFactory != null)
        {
            ((IDisposable)cliDbObjectReactorFactory).Dispose();
        }

        managedDbObjectReactorFactory = m_managedDbObjectReactorFactory;
        if ((object?)managedDbObjectReactorFactory != null)
        {
            ((IDisposable)managedDbObjectReactorFactory).Dispose();
        }

        // These two lifetime reactors are native objects, not managed ones. Each is first detached
        // through its Destroy call and only then freed. The second argument is the byte size
        // passed to the native delete, 40 bytes here (8 times 5) and 32 below (8 times 4). Neither
        // pointer is cleared afterwards, so a second pass would free them again.
        cadDatabaseLifetimeReactor = m_cadDatabaseLifetimeReactor;
        if (cadDatabaseLifetimeReactor != null)
        {
            Module1.DestroyCadDatabaseLifetimeReactor(cadDatabaseLifetimeReactor);
            Module1.delete((void*)cadDatabaseLifetimeReactor, 8uL * 5uL);
        }

        // The object lifetime reactor goes after the database lifetime reactor. Both go after the
        // managed reactor factories and before the document, view and database services they
        // watch.
        dbObjectLifetimeReactor = m_dbObjectLifetimeReactor;
        if (dbObjectLifetimeReactor != null)
        {
            Module1.DestroyDbObjectLifetimeReactor(dbObjectLifetimeReactor);
            Module1.delete((void*)dbObjectLifetimeReactor, 8uL * 4uL);
        }

        currentDocumentSwitcher = m_currentDocumentSwitcher;
        if ((object?)currentDocumentSwitcher != null)
        {
            ((IDisposable)currentDocumentSwitcher).Dispose();
        }

        viewReactorManager = m_viewReactorManager;
        if ((object?)viewReactorManager != null)
        {
            ((IDisposable)viewReactorManager).Dispose();
        }

        viewReactorInternal = m_viewReactorInternal;
        if ((object?)viewReactorInternal != null)
        {
            ((IDisposable)viewReactorInternal).Dispose();
        }

        customOsnapActivator = m_customOsnapActivator;
        if ((object?)customOsnapActivator != null)
        {
            ((IDisposable)customOsnapActivator).Dispose();
        }

        customOsnapManager = m_customOsnapManager;
        if ((object?)customOsnapManager != null)
        {
            ((IDisposable)customOsnapManager).Dispose();
        }

        // The palette manager is disposed before the palette set factory that creates the sets it
        // tracks.
        cadPaletteManager = m_cadPaletteManager;
        if ((object?)cadPaletteManager != null)
        {
            ((IDisposable)cadPaletteManager).Dispose();
        }

        cadPaletteSetFactory = m_cadPaletteSetFactory;
        if ((object?)cadPaletteSetFactory != null)
        {
            ((IDisposable)cadPaletteSetFactory).Dispose();
        }

        jigFactory = m_jigFactory;
        if ((object?)jigFactory != null)
        {
            ((IDisposable)jigFactory).Dispose();
        }

        editorUIContextMenuManager = m_editorUIContextMenuManager;
        if ((object?)editorUIContextMenuManager != null)
        {
            ((IDisposable)editorUIContextMenuManager).Dispose();
        }

        // The command manager is released before the executor that runs its commands.
        cadCommandManager = m_cadCommandManager;
        if ((object?)cadCommandManager != null)
        {
            ((IDisposable)cadCommandManager).Dispose();
        }

        commandExecutor = m_commandExecutor;
        if ((object?)commandExecutor != null)
        {
            ((IDisposable)commandExecutor).Dispose();
        }

        inputManager = m_inputManager;
        if ((object?)inputManager != null)
        {
            ((IDisposable)inputManager).Dispose();
        }

        contextMenuFactory = m_contextMenuFactory;
        if ((object?)contextMenuFactory != null)
        {
            ((IDisposable)contextMenuFactory).Dispose();
        }

        cadDbObjectInheritorRegister = m_cadDbObjectInheritorRegister;
        if ((object?)cadDbObjectInheritorRegister != null)
        {
            ((IDisposable)cadDbObjectInheritorRegister).Dispose();
        }

        databaseReactorFactory = m_databaseReactorFactory;
        if ((object?)databaseReactorFactory != null)
        {
            ((IDisposable)databaseReactorFactory).Dispose();
        }

        cadPrimitivesFactoryInternal = m_cadPrimitivesFactoryInternal;
        if ((object?)cadPrimitivesFactoryInternal != null)
        {
            ((IDisposable)cadPrimitivesFactoryInternal).Dispose();
        }

        cliMcFlattenService = m_cliMcFlattenService;
        if ((object?)cliMcFlattenService != null)
        {
            ((IDisposable)cliMcFlattenService).Dispose();
        }

        cadDatabaseProvider = m_cadDatabaseProvider;
        if ((object?)cadDatabaseProvider != null)
        {
            ((IDisposable)cadDatabaseProvider).Dispose();
        }

        mc3DPartsManipulator = m_mc3DPartsManipulator;
        if ((object?)mc3DPartsManipulator != null)
        {
            ((IDisposable)mc3DPartsManipulator).Dispose();
        }

        docManager = m_docManager;
        if ((object?)docManager != null)
        {
            ((IDisposable)docManager).Dispose();
        }

        openCadObjectService = m_openCadObjectService;
        if ((object?)openCadObjectService != null)
        {
            ((IDisposable)openCadObjectService).Dispose();
        }

        // The object mapping outlives every service above it that may still look objects up during
        // its own teardown.
        objectMapping = m_objectMapping;
        if ((object?)objectMapping != null)
        {
            ((IDisposable)objectMapping).Dispose();
        }

        // The entry factory providers are released in reverse of their declaration order, with the
        // dictionary provider last.
        polygonMeshEntryFactoryProvider = m_polygonMeshEntryFactoryProvider;
        if ((object?)polygonMeshEntryFactoryProvider != null)
        {
            ((IDisposable)polygonMeshEntryFactoryProvider).Dispose();
        }

        dbPolyFaceMeshEntryFactoryProvider = m_dbPolyFaceMeshEntryFactoryProvider;
        if ((object?)dbPolyFaceMeshEntryFactoryProvider != null)
        {
            ((IDisposable)dbPolyFaceMeshEntryFactoryProvider).Dispose();
        }

        db3DPolylineEntryFactoryProvider = m_db3DPolylineEntryFactoryProvider;
        if ((object?)db3DPolylineEntryFactoryProvider != null)
        {
            ((IDisposable)db3DPolylineEntryFactoryProvider).Dispose();
        }

        blockTableEntryFactoryProvider = m_blockTableEntryFactoryProvider;
        if ((object?)blockTableEntryFactoryProvider != null)
        {
            ((IDisposable)blockTableEntryFactoryProvider).Dispose();
        }

        symbolTableEntryFactoryProvider = m_symbolTableEntryFactoryProvider;
        if ((object?)symbolTableEntryFactoryProvider != null)
        {
            ((IDisposable)symbolTableEntryFactoryProvider).Dispose();
        }

        blockTableRecordEntryFactoryProvider = m_blockTableRecordEntryFactoryProvider;
        if ((object?)blockTableRecordEntryFactoryProvider != null)
        {
            ((IDisposable)blockTableRecordEntryFactoryProvider).Dispose();
        }

        dbDictionaryEntryFactoryProvider = m_dbDictionaryEntryFactoryProvider;
        if ((object?)dbDictionaryEntryFactoryProvider != null)
        {
            ((IDisposable)dbDictionaryEntryFactoryProvider).Dispose();
        }

        customOsnapModeFactory = m_customOsnapModeFactory;
        if ((object?)customOsnapModeFactory != null)
        {
            ((IDisposable)customOsnapModeFactory).Dispose();
        }

        customOsnapInfoFactory = m_customOsnapInfoFactory;
        if ((object?)customOsnapInfoFactory != null)
        {
            ((IDisposable)customOsnapInfoFactory).Dispose();
        }

        giGlyphFactory = m_giGlyphFactory;
        if ((object?)giGlyphFactory != null)
        {
            ((IDisposable)giGlyphFactory).Dispose();
        }

        docManagerReactorRegistrator = m_docManagerReactorRegistrator;
        if ((object?)docManagerReactorRegistrator != null)
        {
            ((IDisposable)docManagerReactorRegistrator).Dispose();
        }

        docManagerReactorInternal = m_docManagerReactorInternal;
        if ((object?)docManagerReactorInternal != null)
        {
            ((IDisposable)docManagerReactorInternal).Dispose();
        }

        docManagerReactorControllerFactory = m_docManagerReactorControllerFactory;
        if ((object?)docManagerReactorControllerFactory != null)
        {
            ((IDisposable)docManagerReactorControllerFactory).Dispose();
        }

        onIdleReactorRegistrator = m_onIdleReactorRegistrator;
        if ((object?)onIdleReactorRegistrator != null)
        {
            ((IDisposable)onIdleReactorRegistrator).Dispose();
        }

        onIdleReactorInternal = m_onIdleReactorInternal;
        if ((object?)onIdleReactorInternal != null)
        {
            ((IDisposable)onIdleReactorInternal).Dispose();
        }

        // The idle and dispatcher context executors are disposed before the editor reactor pair,
        // which is still live at that point.
        onIdleCadContextExecutor = m_onIdleCadContextExecutor;
        if ((object?)onIdleCadContextExecutor != null)
        {
            ((IDisposable)onIdleCadContextExecutor).Dispose();
        }

        dispatcherCadContextExecutor = m_dispatcherCadContextExecutor;
        if ((object?)dispatcherCadContextExecutor != null)
        {
            ((IDisposable)dispatcherCadContextExecutor).Dispose();
        }

        editorReactorRegistrator = m_editorReactorRegistrator;
        if ((object?)editorReactorRegistrator != null)
        {
            ((IDisposable)editorReactorRegistrator).Dispose();
        }

        editorReactorInternal = m_editorReactorInternal;
        if ((object?)editorReactorInternal != null)
        {
            ((IDisposable)editorReactorInternal).Dispose();
        }

        // Each caching factory is disposed before the plain factory it wraps.
        cadDocumentCachingFactory = m_cadDocumentCachingFactory;
        if ((object?)cadDocumentCachingFactory != null)
        {
            ((IDisposable)cadDocumentCachingFactory).Dispose();
        }

        cadDocumentFactory = m_cadDocumentFactory;
        if ((object?)cadDocumentFactory != null)
        {
            ((IDisposable)cadDocumentFactory).Dispose();
        }

        selectionSetManagerFactory = m_selectionSetManagerFactory;
        if ((object?)selectionSetManagerFactory != null)
        {
            ((IDisposable)selectionSetManagerFactory).Dispose();
        }

        cadDatabaseCachingFactory = m_cadDatabaseCachingFactory;
        if ((object?)cadDatabaseCachingFactory != null)
        {
            ((IDisposable)cadDatabaseCachingFactory).Dispose();
        }

        cadDatabaseFactory = m_cadDatabaseFactory;
        if ((object?)cadDatabaseFactory != null)
        {
            ((IDisposable)cadDatabaseFactory).Dispose();
        }

        inputPointManagerCachingFactory = m_inputPointManagerCachingFactory;
        if ((object?)inputPointManagerCachingFactory != null)
        {
            ((IDisposable)inputPointManagerCachingFactory).Dispose();
        }

        inputPointManagerFactory = m_inputPointManagerFactory;
        if ((object?)inputPointManagerFactory != null)
        {
            ((IDisposable)inputPointManagerFactory).Dispose();
        }

        // The deserialization manager, descriptor keeper and environment provider are among the
        // last to go. That is because nearly every service above may reach them while disposing.
        deserializationReactorManager = m_deserializationReactorManager;
        if ((object?)deserializationReactorManager != null)
        {
            ((IDisposable)deserializationReactorManager).Dispose();
        }

        cadObjectDescriptorKeeper = m_cadObjectDescriptorKeeper;
        if ((object?)cadObjectDescriptorKeeper != null)
        {
            ((IDisposable)cadObjectDescriptorKeeper).Dispose();
        }

        environmentProvider = m_environmentProvider;
        if ((object?)environmentProvider != null)
        {
            ((IDisposable)environmentProvider).Dispose();
        }

        mTextCreator = m_mTextCreator;
        if ((object?)mTextCreator != null)
        {
            ((IDisposable)mTextCreator).Dispose();
        }

        // The window manager is declared near the middle but released last of all, after
        // everything that may still touch host windows.
        cadWindowManager = m_cadWindowManager;
        if ((object?)cadWindowManager != null)
        {
            ((IDisposable)cadWindowManager).Dispose();
        }

        // Keeps this holder reachable until every field read above is finished, so a finalizer
        // cannot run partway through.
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Returns null once the holder has been built without an environment provider. The object it
    /// returns is still disposed with the holder, so callers must not use it after disposal.
    /// </summary>
    internal Galmeria.CadInterop.CadEnvironmentInternalProvider GetCadEnvironmentProvider()
    {
        return m_environmentProvider;
    }

    /// <summary>
    /// Only an explicit call releases anything. From a finalizer path, the managed members may
    /// already have been collected.
    /// </summary>
    private void Dispose(bool explicitCall)
    {
        if (explicitCall)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(explicitCall: true);
        GC.SuppressFinalize(this);
    }
}
