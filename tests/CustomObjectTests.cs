/*
 * Tests register the add-in's entity and object classes and check that the host can make them by
 * class name. They also check that the primitives factory returns wrappers together with their
 * native counterparts. Containers are built directly over host objects whose open count is set to
 * 1, with a Providers double that records each entry factory it hands out. A container reuses its
 * factory for repeated entries. Closing the container disposes that factory, and the next entry
 * request asks the provider for a new one.
 */
using Galmeria.CadInterop.CLI.Db;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;
using Xunit;

// J8 entries of containers, J9 the add-in's own classes.
public class CustomObjectTests
{
    [Fact]
    public void HostMakesRegisteredClassesThroughTheKeptCallback()
    {
        using var layer = new Layer();
        layer.Environment.CadDbObjectInheritorRegister.RegisterEntity<Wall>();
        layer.Environment.CadDbObjectInheritorRegister.RegisterObject<Note>();
        // The collection runs between registration and creation, and the host still reaches the
        // creation callback afterwards. This shows the layer keeps that callback alive itself.
        GC.Collect();

        var wall = layer.Cad.CreateInstance(typeof(Wall).FullName);
        var note = layer.Cad.CreateInstance(typeof(Note).FullName);

        // The host lists the registered classes in registration order.
        Assert.Equal(new[] { typeof(Wall).FullName, typeof(Note).FullName }, layer.Cad.RegisteredClasses);
        Assert.Equal(typeof(Wall).FullName, wall.ClassName);
        Assert.Equal(typeof(Note).FullName, note.ClassName);
    }

    [Fact]
    public unsafe void PrimitivesFactoryMakesObjectsWithTheirCounterparts()
    {
        using var layer = new Layer();
        var factory = layer.Environment.CadPrimitivesFactory;
        layer.Environment.CadDbObjectInheritorRegister.RegisterEntity<Wall>();
        layer.Environment.CadDbObjectInheritorRegister.RegisterObject<Note>();

        var byType = factory.CreateEntity(typeof(Wall));
        var wall = factory.CreateEntity<Wall>();
        var note = factory.CreateObject<Note>();

        Assert.IsType<Wall>(byType);
        // Two creations of the same class give two distinct native objects.
        Assert.NotEqual((nint)byType.ToCadDbObject(), (nint)wall.ToCadDbObject());
        // The note's native object, found in the host's table by pointer, carries the registered
        // class name.
        Assert.Equal(typeof(Note).FullName, layer.Cad.Objects.Values.Single(o => o.Native == note.ToCadDbObject()).ClassName);
        // Note is registered as an object, not an entity, so creating it as an entity throws
        // InvalidCastException. A type that was never registered throws KeyNotFoundException.
        Assert.Throws<InvalidCastException>(() => factory.CreateEntity(typeof(Note)));
        Assert.Throws<KeyNotFoundException>(() => factory.CreateObject<Unregistered>());

        ((IDisposable)factory).Dispose();
        // After disposal a null type still gives ArgumentNullException, so the argument check
        // comes before the disposed check. A valid type gives ObjectDisposedException.
        Assert.Throws<ArgumentNullException>(() => factory.CreateEntity(null));
        Assert.Throws<ObjectDisposedException>(() => factory.CreateEntity(typeof(Wall)));
    }

    [Fact]
    public unsafe void ContainersKeepOneEntryFactoryUntilClose()
    {
        using var layer = new Layer();
        var document = layer.Cad.AddDocument();
        var providers = new Providers();
        var f = new NoDatabases();
        // Adds a host object of the given class to the document and sets its open count to 1, so a
        // wrapper built directly over it behaves as opened.
        Native.ICadDbObject* Opened(string className)
        {
            var hostObject = layer.Cad.AddObject(document, className);
            hostObject.OpenCount = 1;
            return hostObject.Native;
        }
        // The one Providers instance serves as both provider arguments of the block table.
        var table = new DbBlockTable(Opened("DbBlockTable"), f, providers, providers);
        var dictionary = new DbDictionary(Opened("DbDictionary"), f, providers);
        var mesh = new DbPolyFaceMesh((Native.IDbPolyFaceMesh*)Opened("DbPolyFaceMesh"), f, providers);

        Assert.Same(table, table.NewBlockTableEntry<IDbBlockTableRecord>().Owner);
        table.NewBlockTableEntry<IDbBlockTableRecord>();
        table.NewSymbolTableEntry<IDbSymbolTableRecord>();
        dictionary.NewEntry<ICadDbObject>("a");
        mesh.NewVertexEntry<IDbPolyFaceMeshVertex>();
        mesh.NewFaceEntry<IDbFaceRecord>();
        // There are six entry requests but only five factories. The second block table entry
        // reused the first block table factory, and the symbol table, dictionary, vertex and face
        // requests each took one.
        Assert.Equal(5, providers.Given.Count);

        foreach (var container in new ICadDbObject[] { table, dictionary, mesh })
            container.Close();
        // Each factory handed out throws ObjectDisposedException once its container has closed.
        // The dictionary factory is called through its keyed Create.
        Assert.All(providers.Given, given => Assert.Throws<ObjectDisposedException>(() => given is DbDictionaryEntryFactory entries
            ? entries.Create<ICadDbObject>(table, "b")
            : ((CadDbEntryFactory)given).Create<ICadDbObject>(table)));
        table.NewBlockTableEntry<IDbBlockTableRecord>();
        // The first request after close asks the provider again, taking the count from 5 to 6.
        Assert.Equal(6, providers.Given.Count);

        Assert.Throws<ArgumentNullException>(() => dictionary.NewEntry<ICadDbObject>(null));
        // A null key is rejected before any factory is requested, so the count stays at 6.
        Assert.Equal(6, providers.Given.Count);
    }

    [Fact]
    public void BlockTableRecordKeepsItsFactoryWhileStillOpen()
    {
        using var layer = new Layer();
        var document = layer.Cad.AddDocument();
        var hostRecord = layer.Cad.AddObject(document, "DbBlockTableRecord");
        var record = layer.OpenService.Open<DbBlockTableRecord>(hostRecord.Id, OpenMode.ForRead, false);
        // The same id is opened a second time, so two closes are needed before the record and its
        // host object count as closed.
        layer.OpenService.Open(hostRecord.Id, OpenMode.ForRead, false);
        var first = record.NewEntry<ICadDbEntity>();

        record.Close();
        // After one close the record is still open, and a new entry is owned by it.
        Assert.Same(record, record.NewEntry<ICadDbEntity>().Owner);
        record.Close();

        Assert.False(record.IsOpen);
        // Both closes reached the host, bringing its open count from 2 back to 0.
        Assert.Equal(0, hostRecord.OpenCount);
    }

    public sealed class Wall : CadDbEntityBase
    {
    }

    public sealed class Note : CadDbObjectBase
    {
    }

    /// <summary>
    /// This class is never registered and is used to reach the KeyNotFoundException.
    /// </summary>
    public sealed class Unregistered : CadDbObjectBase
    {
    }

    /// <summary>
    /// Counts the factories the containers ask for.
    /// </summary>
    private sealed class Providers : IDbSymbolTableEntryFactoryProvider, IDbBlockTableEntryFactoryProvider,
        IDbBlockTableRecordEntryFactoryProvider, IDbDictionaryEntryFactoryProvider, IDbPolyFaceMeshEntryFactoryProvider
    {
        /// <summary>
        /// Every factory handed out, in request order, across all five provider interfaces.
        /// </summary>
        public readonly List<object> Given = new();

        private T Give<T>(T factory)
        {
            Given.Add(factory);
            return factory;
        }

        DbSymbolTableEntryFactory IDbSymbolTableEntryFactoryProvider.Provide() => Give(new DbSymbolTableEntryFactory());
        DbBlockTableEntryFactory IDbBlockTableEntryFactoryProvider.Provide() => Give(new DbBlockTableEntryFactory());
        DbBlockTableRecordEntryFactory IDbBlockTableRecordEntryFactoryProvider.Provide() => Give(new DbBlockTableRecordEntryFactory());
        DbDictionaryEntryFactory IDbDictionaryEntryFactoryProvider.Provide() => Give(new DbDictionaryEntryFactory());
        DbPolyFaceMeshVertexEntryFactory IDbPolyFaceMeshEntryFactoryProvider.ProvideVertexEntryFactory() => Give(new DbPolyFaceMeshVertexEntryFactory());
        DbPolyFaceMeshFaceEntryFactory IDbPolyFaceMeshEntryFactoryProvider.ProvideFaceEntryFactory() => Give(new DbPolyFaceMeshFaceEntryFactory());
    }
}
