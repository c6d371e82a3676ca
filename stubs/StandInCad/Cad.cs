// Stand-in for the native CAD host: a small in-memory model of documents, their databases and
// objects that answers the layer's calls through the host interfaces it hands out. A test or the
// example plays the CAD user through its public members.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace StandInCad;

internal sealed unsafe partial class Cad : IDisposable
{
    private readonly List<nint> m_hostObjects = new();
    private long m_lastHandle;

    public readonly List<Document> Documents = new();
    public readonly Dictionary<long, CadObject> Objects = new();
    public Document Current;

    /// <summary>
    /// Iterators handed out and not yet deleted.
    /// </summary>
    public int LiveIterators;

    public Native.IDocManager* DocManager { get; }
    public Native.IOpenCadObjectService* OpenService { get; }

    public Cad()
    {
        DocManager = Keep(HostObject.Create<Native.IDocManager, Native.IDocManager.Vtbl>(new()
        {
            CurDocument = &CurDocument,
            GetDocument = &GetDocument,
            NewDocumentIterator = &NewDocumentIterator,
            DeleteDocumentIterator = &DeleteDocumentIterator,
            SendStringToExecute = &SendStringToExecute,
        }, this));
        OpenService = Keep(HostObject.Create<Native.IOpenCadObjectService, Native.IOpenCadObjectService.Vtbl>(new() { Open = &Open }, this));
        CreateCustomObjectHost();
        CreateCommandHost();
        CreateUserInterfaceHost();
        CreateReactorHost();
    }

    // Each area of the host makes its interfaces in a file of its own.
    partial void CreateCommandHost();
    partial void CreateUserInterfaceHost();
    partial void CreateReactorHost();

    public Document AddDocument()
    {
        var database = new Database { Id = Documents.Count + 1 };
        database.Native = Keep(HostObject.Create<Native.ICadDatabase, Native.ICadDatabase.Vtbl>(new()
        {
            Id = &DatabaseId,
            AddReactor = &AddDatabaseReactor,
            RemoveReactor = &RemoveDatabaseReactor,
        }, database));
        var document = new Document { Cad = this, Database = database };
        document.Native = Keep(HostObject.Create<Native.ICadDocument, Native.ICadDocument.Vtbl>(new()
        {
            Database = &DocumentDatabase,
            InputPointManager = &DocumentInputPointManager,
            MakeCurrent = &MakeCurrent,
        }, document));
        document.InputPointManager = NewInputPointManager();
        Documents.Add(document);
        Current ??= document;
        return document;
    }

    /// <summary>
    /// The user closes a drawing.
    /// </summary>
    public void Close(Document document)
    {
        Documents.Remove(document);
        document.Closed = true;
        if (Current == document)
            Current = null;
    }

    /// <summary>
    /// Adds an object of the class to the document; with an owner, the owner lists it.
    /// </summary>
    public CadObject AddObject(Document document, string className, CadObject owner = null)
    {
        var cadObject = new CadObject { Cad = this, Handle = ++m_lastHandle, ClassName = className, Document = document };
        cadObject.ClassNameText = (char*)Marshal.StringToHGlobalUni(className);
        cadObject.Native = Keep(HostObject.Create<Native.ICadDbObject, Native.IDbBlockTableRecord.Vtbl>(new()
        {
            Base = new Native.ICadDbObject.Vtbl { ClassName = &ClassName, Close = &CloseObject },
            NewIterator = &NewObjectIterator,
            DeleteIterator = &DeleteObjectIterator,
        }, cadObject));
        Objects.Add(cadObject.Handle, cadObject);
        owner?.Children.Add(cadObject.Handle);
        return cadObject;
    }

    public Native.IDbIdMapping* AddIdMapping(params (long Key, long Value)[] pairs)
    {
        return Keep(HostObject.Create<Native.IDbIdMapping, Native.IDbIdMapping.Vtbl>(new()
        {
            NewIterator = &NewIdMappingIterator,
            DeleteIterator = &DeleteIdMappingIterator,
        }, new IdMapping { Cad = this, Pairs = pairs.ToList() }));
    }

    public void Dispose()
    {
        foreach (var cadObject in Objects.Values)
            Marshal.FreeHGlobal((nint)cadObject.ClassNameText);
        foreach (var hostObject in m_hostObjects)
            HostObject.Free((void*)hostObject);
        m_hostObjects.Clear();
        NativeMemory.Free(m_environment);
        m_environment = null;
    }

    private T* Keep<T>(T* hostObject) where T : unmanaged
    {
        m_hostObjects.Add((nint)hostObject);
        return hostObject;
    }

    private static T State<T>(void* host) => HostObject.State<T>(host);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CurDocument(Native.IDocManager* self, Native.ICadDocument** document)
    {
        *document = State<Cad>(self).Current is { } current ? current.Native : null;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus GetDocument(Native.IDocManager* self, Native.ObjectId id, Native.ICadDocument** document)
    {
        var cad = State<Cad>(self);
        *document = cad.Objects.TryGetValue(id.Handle, out var cadObject) && cadObject.Document is { Closed: false } owner ? owner.Native : null;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.IDocumentIterator* NewDocumentIterator(Native.IDocManager* self)
    {
        var cad = State<Cad>(self);
        return (Native.IDocumentIterator*)cad.NewIterator(cad.Documents.Select(d => ((long)d.Native, 0L)), (delegate* unmanaged[Cdecl]<void*, Native.ICadDocument*>)&DocumentIteratorDocument);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void DeleteDocumentIterator(Native.IDocManager* self, Native.IDocumentIterator* iterator) => State<Cad>(self).DeleteIterator(iterator);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ICadDocument* DocumentIteratorDocument(void* iterator) => (Native.ICadDocument*)State<Iterator>(iterator).Item.Key;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus Open(Native.IOpenCadObjectService* self, Native.ObjectId id, int mode, byte openErased, Native.ICadDbObject** opened)
    {
        *opened = null;
        if (!State<Cad>(self).Objects.TryGetValue(id.Handle, out var cadObject))
            return Native.ErrorStatus.eKeyNotFound;
        if (cadObject.Erased && openErased == 0)
            return Native.ErrorStatus.eWasErased;
        cadObject.OpenCount++;
        *opened = cadObject.Native;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static long DatabaseId(Native.ICadDatabase* self) => State<Database>(self).Id;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddDatabaseReactor(Native.ICadDatabase* self, CLI.IDatabaseReactor* reactor)
    {
        State<Database>(self).Reactors.Add((nint)reactor);
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus RemoveDatabaseReactor(Native.ICadDatabase* self, CLI.IDatabaseReactor* reactor)
    {
        return State<Database>(self).Reactors.Remove((nint)reactor) ? Native.ErrorStatus.eOk : Native.ErrorStatus.eKeyNotFound;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ICadDatabase* DocumentDatabase(Native.ICadDocument* self) => State<Document>(self).Database.Native;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.IInputPointManager* DocumentInputPointManager(Native.ICadDocument* self) => State<Document>(self).InputPointManager;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus MakeCurrent(Native.ICadDocument* self, byte activate)
    {
        var document = State<Document>(self);
        if (document.Closed)
            return Native.ErrorStatus.eNoDocument;
        document.Cad.Current = document;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static char* ClassName(Native.ICadDbObject* self) => State<CadObject>(self).ClassNameText;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CloseObject(Native.ICadDbObject* self)
    {
        var cadObject = State<CadObject>(self);
        if (cadObject.OpenCount == 0)
            return Native.ErrorStatus.eNotOpenForRead;
        cadObject.OpenCount--;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.IDbObjectIterator* NewObjectIterator(Native.IDbBlockTableRecord* self)
    {
        var cadObject = State<CadObject>(self);
        return (Native.IDbObjectIterator*)cadObject.Cad.NewIterator(cadObject.Children.Select(h => (h, 0L)), (delegate* unmanaged[Cdecl]<void*, Native.ObjectId>)&ObjectIteratorId);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void DeleteObjectIterator(Native.IDbBlockTableRecord* self, Native.IDbObjectIterator* iterator) => State<CadObject>(self).Cad.DeleteIterator(iterator);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ObjectId ObjectIteratorId(void* iterator) => new Native.ObjectId { Handle = State<Iterator>(iterator).Item.Key };

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.IDbIdMappingIterator* NewIdMappingIterator(Native.IDbIdMapping* self)
    {
        var mapping = State<IdMapping>(self);
        return (Native.IDbIdMappingIterator*)mapping.Cad.NewIterator(mapping.Pairs, (delegate* unmanaged[Cdecl]<void*, Native.ObjectId*, Native.ObjectId*, void>)&IdMappingIteratorPair);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void DeleteIdMappingIterator(Native.IDbIdMapping* self, Native.IDbIdMappingIterator* iterator) => State<IdMapping>(self).Cad.DeleteIterator(iterator);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void IdMappingIteratorPair(void* iterator, Native.ObjectId* key, Native.ObjectId* value)
    {
        var item = State<Iterator>(iterator).Item;
        key->Handle = item.Key;
        value->Handle = item.Value;
    }

    /// <summary>
    /// The three iterators share one table layout: start, done, step, then the item's getter.
    /// </summary>
    private void* NewIterator(IEnumerable<(long, long)> items, void* item)
    {
        LiveIterators++;
        return HostObject.Create<Iterator.Host, Iterator.Vtbl>(new()
        {
            Start = &IteratorStart,
            Done = &IteratorDone,
            Step = &IteratorStep,
            Item = item,
        }, new Iterator { Items = items.ToList() });
    }

    private void DeleteIterator(void* iterator)
    {
        LiveIterators--;
        HostObject.Free(iterator);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void IteratorStart(void* iterator) => State<Iterator>(iterator).Index = 0;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static byte IteratorDone(void* iterator) => State<Iterator>(iterator) is var i && i.Index >= i.Items.Count ? (byte)1 : (byte)0;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void IteratorStep(void* iterator) => State<Iterator>(iterator).Index++;

    private sealed class Iterator
    {
        public List<(long Key, long Value)> Items;
        public int Index;
        public (long Key, long Value) Item => Items[Index];

        public struct Host { }

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<void*, void> Start;
            public delegate* unmanaged[Cdecl]<void*, byte> Done;
            public delegate* unmanaged[Cdecl]<void*, void> Step;
            public void* Item;
        }
    }

    private sealed class IdMapping
    {
        public Cad Cad;
        public List<(long, long)> Pairs;
    }
}

internal sealed unsafe class Document
{
    public Cad Cad;
    public Database Database;
    public bool Closed;
    public Native.ICadDocument* Native;
    public Native.IInputPointManager* InputPointManager;
}

internal sealed unsafe class Database
{
    public long Id;
    public readonly List<nint> Reactors = new();
    public Native.ICadDatabase* Native;
}

internal sealed unsafe class CadObject
{
    public Cad Cad;
    public long Handle;
    public string ClassName;
    public bool Erased;
    public int OpenCount;
    public Document Document;
    public readonly List<long> Children = new();
    public char* ClassNameText;
    public Native.ICadDbObject* Native;

    public Galmeria.CadInterop.Objects.Primitives.ObjectId Id => new(Handle);
}
