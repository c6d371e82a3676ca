/*
 * Tests check the document manager's listing and lookups over host documents, the refusal of a
 * closed document's services, and temporary switching of the current document. They also check
 * argument and disposal guards. Assert.Same on layer.Document shows that the manager and the layer
 * hand back the same wrapper for a given host document.
 */
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.Exceptions;
using Galmeria.CadInterop.Objects.Primitives;
using Xunit;

// J2 documents, J3 working with another document, and the Disposable/Guard rules they rest on.
public class DocumentTests
{
    [Fact]
    public void DocManagerListsAndFindsTheHostsDocuments()
    {
        using var layer = new Layer();
        var first = layer.Cad.AddDocument();
        var second = layer.Cad.AddDocument();
        var line = layer.Cad.AddObject(second, "DbText");

        var documents = layer.DocManager.GetDocuments();

        Assert.Equal(new ICadDocument[] { layer.Document(first), layer.Document(second) }, documents);
        // Listing the documents releases every host iterator it opened.
        Assert.Equal(0, layer.Cad.LiveIterators);
        Assert.Same(layer.Document(first), layer.DocManager.CurrentDocument());
        Assert.Same(layer.Document(second), layer.DocManager.GetDocumentById(line.Id));
        // An id that no document owns gives null rather than throwing.
        Assert.Null(layer.DocManager.GetDocumentById(new ObjectId(999)));
        layer.Cad.Current = null;
        Assert.Null(layer.DocManager.CurrentDocument());
    }

    [Fact]
    public void ClosedDocumentRefusesItsServices()
    {
        using var layer = new Layer();
        var hostDocument = layer.Cad.AddDocument();
        var document = layer.Document(hostDocument);
        Assert.NotNull(document.SelectionSetManager);
        Assert.Same(document.Database, document.Database);

        layer.Cad.Close(hostDocument);
        // The host closes the document first and the wrapper is told afterwards. From then on its
        // services throw, and the manager no longer lists it.
        document.WasClosed();

        Assert.Throws<DocumentWasClosedException>(() => document.SelectionSetManager);
        Assert.Throws<DocumentWasClosedException>(() => document.Database);
        Assert.Empty(layer.DocManager.GetDocuments());
    }

    [Fact]
    public void WorkWithSwitchesAndRestores()
    {
        using var layer = new Layer();
        var switcher = layer.Environment.CurrentDocumentSwitcher;
        var first = layer.Cad.AddDocument();
        var second = layer.Cad.AddDocument();
        var text = layer.Cad.AddObject(second, "DbText");

        using (switcher.WorkWith(layer.Document(second)))
            Assert.Same(second, layer.Cad.Current);
        Assert.Same(first, layer.Cad.Current);

        using (switcher.WorkWith(text.Id))
            Assert.Same(second, layer.Cad.Current);
        Assert.Same(first, layer.Cad.Current);

        var cookie = switcher.WorkWith(layer.Document(first));
        layer.Cad.Current = second;
        // The current document was changed while the cookie was held, so disposing the cookie
        // leaves the new current document in place instead of restoring the first one.
        cookie.Dispose();
        Assert.Same(second, layer.Cad.Current);

        // Unlike GetDocumentById, which returns null, switching to an id with no owner throws.
        Assert.Throws<InvalidOperationException>(() => switcher.WorkWith(new ObjectId(999)));
    }

    [Fact]
    public void GuardedConstructionAndDisposal()
    {
        using var layer = new Layer();
        var nullMapping = Assert.Throws<ArgumentNullException>(() =>
        {
            unsafe { new DbIdMapping(null, new NoDatabases()); }
        });
        Assert.Equal("idMapping", nullMapping.ParamName);

        layer.DocManager.Dispose();
        // A second Dispose does not throw, but any later call throws ObjectDisposedException.
        layer.DocManager.Dispose();
        Assert.Throws<ObjectDisposedException>(() => layer.DocManager.GetDocuments());
    }
}
