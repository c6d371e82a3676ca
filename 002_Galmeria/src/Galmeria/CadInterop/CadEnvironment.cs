/*
 * Groups the layer's services for an add-in behind getters that check for disposal first. The
 * holder fills one instance through the internal init accessors. The copy constructor builds
 * another instance by reading each public getter of the source, so the copy shares the same
 * service objects and throws if the source is already disposed. The class adds no freeing step of
 * its own; here, disposal only makes Get throw. InitParameters and UninitParameters carry an
 * environment to an add-in's entry points, and InitParameters also carries the context executor,
 * command line manager, main window handle and locale code page.
 */
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Meshes;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Services;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// The services the layer gives an add-in. The holder builds one over its services; the add-in
    /// gets a wrapper of it that refuses its members once disposed, while the services stay the
    /// holder's.
    /// </summary>
    public sealed class CadEnvironment : Disposable
    {
        /// <summary>
        /// These fields hold the services, set once by the init accessors or copied by the second
        /// constructor. A service that was never set stays null, and Get returns that null without
        /// complaint.
        /// </summary>
        private IDocManager m_docManager;
        private ICurrentDocumentSwitcher m_currentDocumentSwitcher;
        private IOpenCadObjectService m_openCadObjectService;
        private ICadPrimitivesFactoryInternal m_cadPrimitivesFactory;
        private ICadDbObjectInheritorRegister m_cadDbObjectInheritorRegister;
        private IDbObjectReactorRegister m_dbObjectReactorRegister;
        private IOnIdleReactorRegistrator m_onIdleReactorRegistrator;
        private ICadCommandManager m_cadCommandManager;
        private CadCommandLineManager m_cadCommandLineManager;
        private CadContextExecutor m_cadContextExecutor;
        private ICadWindowManager m_cadWindowManager;
        private ICadPaletteSetFactory m_cadPaletteSetFactory;
        private IEditorUIContextMenuManager m_editorUIContextMenuManager;
        private IContextMenuFactory m_contextMenuFactory;
        private ICustomOsnapManager m_customOsnapManager;
        private IInputManager m_inputManager;
        private IJigFactory m_jigFactory;
        private IMTextCreator m_mTextCreator;
        private IEntityToMeshConverter m_entityToMeshConverter;
        private IEnvironmentVariablesManager m_environmentVariablesManager;
        private IProtectionManager m_protectionManager;
        private IMc3DPartsManipulator m_mc3DPartsManipulator;
        private IMcFlattenService m_mcFlattenService;

        /// <summary>
        /// Leaves every field null until object-initializer syntax inside the assembly sets the
        /// services through the internal init accessors.
        /// </summary>
        internal CadEnvironment()
        {
        }

        /// <summary>
        /// Builds a second view over the same services as environment. Every field is copied from
        /// the source's public getter, so the objects are shared, not duplicated. Disposing this
        /// copy leaves the source's getters working.
        /// </summary>
        internal CadEnvironment(CadEnvironment environment, ILogger logger, bool needsOwning)
        {
            // Both checks run before any copying, so a null argument throws and every field is
            // left null.
            Guard.ThrowIf.Argument.IsNull(environment, nameof(environment));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            // Each read goes through the source's Get. If environment is already disposed, this
            // first read throws and none of the services are copied.
            m_docManager = environment.DocManager;
            m_currentDocumentSwitcher = environment.CurrentDocumentSwitcher;
            m_openCadObjectService = environment.OpenCadObjectService;
            m_cadPrimitivesFactory = environment.CadPrimitivesFactory;
            m_cadDbObjectInheritorRegister = environment.CadDbObjectInheritorRegister;
            m_dbObjectReactorRegister = environment.DbObjectReactorRegister;
            m_onIdleReactorRegistrator = environment.OnIdleReactorRegistrator;
            m_cadCommandManager = environment.CadCommandManager;
            m_cadCommandLineManager = environment.CadCommandLineManager;
            m_cadContextExecutor = environment.CadContextExecutor;
            m_cadWindowManager = environment.CadWindowManager;
            m_cadPaletteSetFactory = environment.CadPaletteSetFactory;
            m_editorUIContextMenuManager = environment.EditorUIContextMenuManager;
            m_contextMenuFactory = environment.ContextMenuFactory;
            m_customOsnapManager = environment.CustomOsnapManager;
            m_inputManager = environment.InputManager;
            m_jigFactory = environment.JigFactory;
            m_mTextCreator = environment.MTextCreator;
            m_entityToMeshConverter = environment.EntityToMeshConverter;
            m_environmentVariablesManager = environment.EnvironmentVariablesManager;
            m_protectionManager = environment.ProtectionManager;
            m_mc3DPartsManipulator = environment.Mc3DPartsManipulator;
            m_mcFlattenService = environment.McFlattenService;
        }

        /// <summary>
        /// Every property follows this pattern: the getter goes through Get and the init accessor
        /// is internal, so an add-in can read a service but never replace it.
        /// </summary>
        public IDocManager DocManager { get => Get(m_docManager); internal init => m_docManager = value; }

        public ICurrentDocumentSwitcher CurrentDocumentSwitcher { get => Get(m_currentDocumentSwitcher); internal init => m_currentDocumentSwitcher = value; }

        public IOpenCadObjectService OpenCadObjectService { get => Get(m_openCadObjectService); internal init => m_openCadObjectService = value; }

        public ICadPrimitivesFactoryInternal CadPrimitivesFactory { get => Get(m_cadPrimitivesFactory); internal init => m_cadPrimitivesFactory = value; }

        public ICadDbObjectInheritorRegister CadDbObjectInheritorRegister { get => Get(m_cadDbObjectInheritorRegister); internal init => m_cadDbObjectInheritorRegister = value; }

        public IDbObjectReactorRegister DbObjectReactorRegister { get => Get(m_dbObjectReactorRegister); internal init => m_dbObjectReactorRegister = value; }

        public IOnIdleReactorRegistrator OnIdleReactorRegistrator { get => Get(m_onIdleReactorRegistrator); internal init => m_onIdleReactorRegistrator = value; }

        public ICadCommandManager CadCommandManager { get => Get(m_cadCommandManager); internal init => m_cadCommandManager = value; }

        public CadCommandLineManager CadCommandLineManager { get => Get(m_cadCommandLineManager); internal init => m_cadCommandLineManager = value; }

        public CadContextExecutor CadContextExecutor { get => Get(m_cadContextExecutor); internal init => m_cadContextExecutor = value; }

        public ICadWindowManager CadWindowManager { get => Get(m_cadWindowManager); internal init => m_cadWindowManager = value; }

        public ICadPaletteSetFactory CadPaletteSetFactory { get => Get(m_cadPaletteSetFactory); internal init => m_cadPaletteSetFactory = value; }

        public IEditorUIContextMenuManager EditorUIContextMenuManager { get => Get(m_editorUIContextMenuManager); internal init => m_editorUIContextMenuManager = value; }

        public IContextMenuFactory ContextMenuFactory { get => Get(m_contextMenuFactory); internal init => m_contextMenuFactory = value; }

        public ICustomOsnapManager CustomOsnapManager { get => Get(m_customOsnapManager); internal init => m_customOsnapManager = value; }

        public IInputManager InputManager { get => Get(m_inputManager); internal init => m_inputManager = value; }

        public IJigFactory JigFactory { get => Get(m_jigFactory); internal init => m_jigFactory = value; }

        public IMTextCreator MTextCreator { get => Get(m_mTextCreator); internal init => m_mTextCreator = value; }

        public IEntityToMeshConverter EntityToMeshConverter { get => Get(m_entityToMeshConverter); internal init => m_entityToMeshConverter = value; }

        public IEnvironmentVariablesManager EnvironmentVariablesManager { get => Get(m_environmentVariablesManager); internal init => m_environmentVariablesManager = value; }

        public IProtectionManager ProtectionManager { get => Get(m_protectionManager); internal init => m_protectionManager = value; }

        public IMc3DPartsManipulator Mc3DPartsManipulator { get => Get(m_mc3DPartsManipulator); internal init => m_mc3DPartsManipulator = value; }

        public IMcFlattenService McFlattenService { get => Get(m_mcFlattenService); internal init => m_mcFlattenService = value; }

        /// <summary>
        /// This is the one guard shared by all 23 getters. It checks disposal first, then returns
        /// the field as it is, null included. For example, after Dispose, reading DocManager throws
        /// before m_docManager is touched.
        /// </summary>
        private T Get<T>(T service)
        {
            ThrowIfDisposed();
            return service;
        }
    }

    /// <summary>
    /// What an add-in's Init gets.
    /// </summary>
    public sealed class InitParameters
    {
        /// <summary>
        /// The executor and command line manager are passed separately rather than read from
        /// environment, so nothing here makes them match its CadContextExecutor and
        /// CadCommandLineManager. None of these properties check disposal, and none of the
        /// arguments are checked for null.
        /// </summary>
        internal InitParameters(CadEnvironment environment, CadContextExecutor cadContextExecutor, CadCommandLineManager cadCommandLineManager, nint cadMainWindowHandle, int localeCodePage)
        {
            Environment = environment;
            CadContextExecutor = cadContextExecutor;
            CadCommandLineManager = cadCommandLineManager;
            CadMainWindowHandle = cadMainWindowHandle;
            LocaleCodePage = localeCodePage;
        }

        public CadEnvironment Environment { get; }

        public CadContextExecutor CadContextExecutor { get; }

        public CadCommandLineManager CadCommandLineManager { get; }

        /// <summary>
        /// This is the host main window's native handle, kept at pointer width as nint and stored
        /// exactly as passed.
        /// </summary>
        public nint CadMainWindowHandle { get; }

        /// <summary>
        /// Code page number of the host's locale, stored as passed with no range check.
        /// </summary>
        public int LocaleCodePage { get; }
    }

    /// <summary>
    /// What an add-in's Uninit gets.
    /// </summary>
    public sealed class UninitParameters
    {
        /// <summary>
        /// Uninit receives only the environment; it is stored without a null check.
        /// </summary>
        internal UninitParameters(CadEnvironment environment)
        {
            Environment = environment;
        }

        public CadEnvironment Environment { get; }
    }
}
