using Galmeria.CadInterop;
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.Internal;
using Galmeria.CadInterop.Objects.CustomObjects.Internal;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Internal;
using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;
using Galmeria.CadInterop.Services;
using Galmeria.Common.Logging;
using StandInCad;

/// <summary>
/// The layer's services joined over the stand-in host as the holder joins them.
/// </summary>
internal sealed unsafe partial class Layer : IDisposable
{
    public readonly Cad Cad = new();
    public readonly TestLogger Logger = new();
    public readonly CadEnvironmentInternalProvider Environment = new();
    public readonly CadDatabaseCachingFactory DatabaseCachingFactory;
    public readonly CadDocumentCachingFactory DocumentCachingFactory;
    public readonly ObjectMapping ObjectMapping;
    public readonly DocManagerInternal DocManager;
    public readonly CurrentDocumentSwitcherInternal Switcher;
    public readonly OpenCadObjectServiceInternal OpenService;
    public readonly CadObjectDescriptorKeeper Descriptors = new();
    public readonly CadPrimitivesFactoryInternal PrimitivesFactory;
    public readonly CadDbObjectInheritorRegisterInternal InheritorRegister;

    public Layer()
    {
        var databaseFactory = new CadDatabaseFactory(Environment, Logger);
        DatabaseCachingFactory = new CadDatabaseCachingFactory(databaseFactory);
        var symbolTable = new DbSymbolTableEntryFactoryProvider();
        var blockTable = new DbBlockTableEntryFactoryProvider();
        var blockTableRecord = new DbBlockTableRecordEntryFactoryProvider();
        var dictionary = new DbDictionaryEntryFactoryProvider();
        var polyline = new Db3DPolylineEntryFactoryProvider();
        var polyFaceMesh = new DbPolyFaceMeshEntryFactoryProvider();
        ObjectMapping = new ObjectMapping(DatabaseCachingFactory, symbolTable, blockTable, blockTableRecord, dictionary, polyline, polyFaceMesh);
        databaseFactory.SetDatabaseReactorFactory(new DatabaseReactorFactory(DatabaseCachingFactory, ObjectMapping));
        DocumentCachingFactory = new CadDocumentCachingFactory(new CadDocumentFactory(CreateInputPointManagers(),
            DatabaseCachingFactory, new SelectionSetManagerFactory(Environment, Logger, DatabaseCachingFactory)));
        DocManager = new DocManagerInternal(Cad.DocManager, DocumentCachingFactory, DatabaseCachingFactory);
        Switcher = new CurrentDocumentSwitcherInternal(DocManager);
        OpenService = new OpenCadObjectServiceInternal(Cad.OpenService, ObjectMapping);
        PrimitivesFactory = new CadPrimitivesFactoryInternal(Cad.PrimitivesFactory, Descriptors, blockTableRecord, dictionary,
            DatabaseCachingFactory, new DbObjectDeserializationReactorManagerInternal(), symbolTable, blockTable, polyline,
            polyFaceMesh, new DbPolygonMeshEntryFactoryProvider(), new Galmeria.CadInterop.MTextCreatorInternal(Cad.PrimitivesFactory, Cad.MTextCookieFactory),
            OpenService, DocManager, new Galmeria.CadInterop.Mc3DPartsManipulatorInternal(Cad.PartsManipulator), new CadDatabaseProviderInternal(),
            new CliMcFlattenService(Cad.FlattenService));
        ObjectMapping.SetCadPrimitivesFactory(PrimitivesFactory);
        InheritorRegister = new CadDbObjectInheritorRegisterInternal(Cad.InheritorRegister, PrimitivesFactory, Descriptors);
        CreateReactorServices();
        CreateCommandServices();
        CreateUserInterfaceServices();
    }

    // Each area's services are joined in a file of its own.
    partial void CreateCommandServices();
    partial void CreateUserInterfaceServices();
    partial void CreateReactorServices();

    public CadDocument Document(Document document) => DocumentCachingFactory.Get(document.Native);

    public void Dispose()
    {
        DocumentCachingFactory.Dispose();
        DatabaseCachingFactory.Dispose();
        Cad.Dispose();
    }
}

internal sealed class TestLogger : ILogger
{
    public readonly List<(LogEventLevel Level, string Message)> Lines = new();

    public void Write(LogEventLevel level, string message) => Lines.Add((level, message));
}
