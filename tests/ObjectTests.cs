/*
 * Exercises the layer's object services against a host that Layer starts afresh for each test. It
 * covers opening objects by id through IOpenCadObjectService, mapping host class names to wrapper
 * types, keeping one database wrapper per native database, and enumerating host iterators. Each
 * test creates documents and objects in the host, then compares the layer's view with the host's
 * own counters, such as OpenCount, Reactors and LiveIterators.
 */
using Galmeria.CadInterop.CLI.Db;
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.Exceptions;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Xunit;

// J6 opening objects, J7 databases, J8 iteration.
public class ObjectTests
{
    [Fact]
    public void OpenMapsToTheWrapperAndCountsTheOpen()
    {
        using var layer = new Layer();
        var document = layer.Cad.AddDocument();
        var text = layer.Cad.AddObject(document, "DbText");

        // Opening one id twice, once ForRead and once ForWrite, returns the same wrapper instance.
        // Each open adds one both to the wrapper's count and to the host object's count.
        var opened = layer.OpenService.Open(text.Id, OpenMode.ForRead, false);
        var again = layer.OpenService.Open<DbText>(text.Id, OpenMode.ForWrite, false);

        Assert.IsType<DbText>(opened);
        Assert.Same(opened, again);
        Assert.Equal(2, opened.OpenCount);
        Assert.Equal(2, text.OpenCount);
        // Each Close undoes one open. After the second Close both counts are zero, and a third
        // Close raises NotOpenForReadException instead of going negative.
        opened.Close();
        opened.Close();
        Assert.False(opened.IsOpen);
        Assert.Equal(0, text.OpenCount);
        Assert.Throws<NotOpenForReadException>(() => opened.Close());
    }

    [Fact]
    public void RefusedOpenThrowsWhileTryOpenAnswersFalse()
    {
        using var layer = new Layer();
        var document = layer.Cad.AddDocument();
        var text = layer.Cad.AddObject(document, "DbText");
        // Marking the host object erased makes any open without the erased flag fail.
        text.Erased = true;

        Assert.Throws<WasErasedException>(() => layer.OpenService.Open(text.Id, OpenMode.ForRead, false));
        Assert.Throws<Galmeria.CadInterop.Exceptions.KeyNotFoundException>(() => layer.OpenService.Open(new ObjectId(999), OpenMode.ForRead, false));
        // The TryOpen overload without the erased flag reports the same refusal as false with a
        // null result, instead of the WasErasedException that Open raises.
        Assert.False(layer.OpenService.TryOpen<ICadDbObject>(text.Id, OpenMode.ForRead, out var refused));
        Assert.Null(refused);

        // With the erased flag set, the open succeeds and counts one open.
        Assert.True(layer.OpenService.TryOpen<ICadDbObject>(text.Id, OpenMode.ForRead, true, out var erased));
        Assert.Equal(1, erased.OpenCount);
        // A requested type that does not match makes TryOpen answer false. The host count stays at
        // 1, so the failed typed attempt leaves no open behind. Open with the same type throws
        // InvalidCastException instead.
        Assert.False(layer.OpenService.TryOpen<DbPolyline>(text.Id, OpenMode.ForRead, true, out var wrongClass));
        Assert.Null(wrongClass);
        Assert.Equal(1, text.OpenCount);
        Assert.Throws<InvalidCastException>(() => layer.OpenService.Open<DbPolyline>(text.Id, OpenMode.ForRead, true));
    }

    [Fact]
    public void EachClassMapsToItsWrapper()
    {
        using var layer = new Layer();
        var document = layer.Cad.AddDocument();
        var wrappers = new[]
        {
            typeof(DbText), typeof(DbAttribute), typeof(DbPolyline), typeof(Db2DPolyline), typeof(Db3DPolyline),
            typeof(Db3DSolid), typeof(DbPolyFaceMesh), typeof(DbFace), typeof(DbSubDMesh), typeof(DbSurface),
            typeof(DbImage), typeof(DbRasterImage), typeof(DbWipeout), typeof(DbVertex), typeof(DbPolyFaceMeshVertex),
            typeof(DbPolygonMeshVertex), typeof(DbFaceRecord), typeof(DbSymbolTable), typeof(DbBlockTable),
            typeof(DbLayerTable), typeof(DbLineTypeTable), typeof(DbTextStyleTable), typeof(DbSymbolTableRecord),
            typeof(DbBlockTableRecord), typeof(DbAbstractViewTableRecord), typeof(DbViewportTableRecord),
            typeof(DbDictionary), typeof(DummyDbEntity), typeof(DummyDbObject),
        };

        foreach (var wrapper in wrappers)
        {
            // The host class name is the wrapper type's Name, so each pass checks that this class
            // name maps to exactly that wrapper.
            var hostObject = layer.Cad.AddObject(document, wrapper.Name);
            Assert.IsType(wrapper, layer.OpenService.Open(hostObject.Id, OpenMode.ForRead, false));
        }
        // A class name with no wrapper makes TryOpen answer false rather than throw.
        Assert.False(layer.OpenService.TryOpen<ICadDbObject>(layer.Cad.AddObject(document, "Unknown").Id, OpenMode.ForRead, out _));
    }

    [Fact]
    public void OneDatabasePerNativeDatabaseWithItsReactor()
    {
        using var layer = new Layer();
        var hostDocument = layer.Cad.AddDocument();
        var other = layer.Cad.AddDocument();
        // Asking twice for one document's Database gives the same instance, and another document
        // gets a different one.
        var database = layer.Document(hostDocument).Database;

        Assert.Same(database, layer.Document(hostDocument).Database);
        Assert.NotSame(database, layer.Document(other).Database);
        Assert.Equal(new CadDatabaseId(hostDocument.Database.Id), database.Id);
        // Wrapping the database leaves exactly one reactor registered with the host database
        // before any test reactor is added.
        Assert.Single(hostDocument.Database.Reactors);
        var reactor = new Reactor();
        database.AddDatabaseReactor(reactor);
        database.RemoveDatabaseReactor(reactor);
        Assert.Throws<ArgumentNullException>(() => database.AddDatabaseReactor(null));
    }

    [Fact]
    public void IteratorsListTheHostsItemsAndAreDeleted()
    {
        using var layer = new Layer();
        var document = layer.Cad.AddDocument();
        var record = layer.Cad.AddObject(document, "DbBlockTableRecord");
        var line = layer.Cad.AddObject(document, "DbText", record);
        var face = layer.Cad.AddObject(document, "DbFace", record);
        var opened = layer.OpenService.Open<DbBlockTableRecord>(record.Id, OpenMode.ForRead, false);

        // Enumerating the record yields the ids of the objects added under it, in the order they
        // were added.
        Assert.Equal(new[] { line.Id, face.Id }, opened.NewIterator());
        using (var enumerator = opened.NewIterator().GetEnumerator())
        {
            Assert.True(enumerator.MoveNext());
            Assert.True(enumerator.MoveNext());
            // Reset returns to the start, so the next MoveNext yields the first id again.
            enumerator.Reset();
            Assert.True(enumerator.MoveNext());
            Assert.Equal(line.Id, enumerator.Current);
        }
        // LiveIterators at zero after disposal shows that disposing an enumerator deletes its host
        // iterator, including the one used by Assert.Equal above.
        Assert.Equal(0, layer.Cad.LiveIterators);

        unsafe
        {
            // Builds DbIdMapping directly over a host mapping of two id pairs. NoDatabases is
            // enough because enumerating the pairs never asks for a database.
            using var mapping = new DbIdMapping(layer.Cad.AddIdMapping((1, 2), (3, 4)), new NoDatabases());
            Assert.Equal(new[] { new DbIdPair(new ObjectId(1), new ObjectId(2)), new DbIdPair(new ObjectId(3), new ObjectId(4)) }, mapping);
        }
        Assert.Equal(0, layer.Cad.LiveIterators);
    }

    private sealed class Reactor : IDatabaseReactor
    {
    }
}
