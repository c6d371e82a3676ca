/*
 * Describes the host's document manager, document iterator, document, database and input point
 * manager as structs. The first field of each struct points to a table of Cdecl function pointers,
 * called as p->vtbl->F(p, ...). Calls go by field offset, so each Vtbl's field order must match
 * the host's table. Results come back either through pointer-to-pointer arguments with an
 * ErrorStatus, or as direct returns.
 */
namespace Native
{
    internal unsafe struct IDocManager
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Writes the current document through the second argument; check the returned status
            /// before reading it.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDocManager*, ICadDocument**, ErrorStatus> CurDocument;
            /// <summary>
            /// Looks a document up by an ObjectId passed by value, eight bytes, and writes it
            /// through the last argument.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDocManager*, ObjectId, ICadDocument**, ErrorStatus> GetDocument;
            public delegate* unmanaged[Cdecl]<IDocManager*, IDocumentIterator*> NewDocumentIterator;
            public delegate* unmanaged[Cdecl]<IDocManager*, IDocumentIterator*, void> DeleteDocumentIterator;
            /// <summary>
            /// Executes the string as typed on the command line: activate, wrap up inactive document,
            /// echo the string; answers whether the host took it.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDocManager*, char*, byte, byte, byte, byte> SendStringToExecute;
        }
    }

    internal unsafe struct IDocumentIterator
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IDocumentIterator*, void> Start;
            public delegate* unmanaged[Cdecl]<IDocumentIterator*, byte> Done;
            public delegate* unmanaged[Cdecl]<IDocumentIterator*, void> Step;
            public delegate* unmanaged[Cdecl]<IDocumentIterator*, ICadDocument*> Document;
        }
    }

    internal unsafe struct ICadDocument
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<ICadDocument*, ICadDatabase*> Database;
            public delegate* unmanaged[Cdecl]<ICadDocument*, IInputPointManager*> InputPointManager;
            public delegate* unmanaged[Cdecl]<ICadDocument*, byte, ErrorStatus> MakeCurrent;
        }
    }

    internal unsafe struct ICadDatabase
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Returns the database's id directly as a long, with no status.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadDatabase*, long> Id;
            /// <summary>
            /// Add and remove take the same CLI-side reactor pointer type.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadDatabase*, CLI.IDatabaseReactor*, ErrorStatus> AddReactor;
            public delegate* unmanaged[Cdecl]<ICadDatabase*, CLI.IDatabaseReactor*, ErrorStatus> RemoveReactor;
        }
    }

    /// <summary>
    /// Keeps a document's input context reactors, input point monitors and input point filter.
    /// </summary>
    internal unsafe struct IInputPointManager
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Each reactor and monitor kind has its own add and remove pair, while the single
            /// filter is set rather than added.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IInputPointManager*, InputContextReactor*, ErrorStatus> AddInputContextReactor;
            public delegate* unmanaged[Cdecl]<IInputPointManager*, InputContextReactor*, ErrorStatus> RemoveInputContextReactor;
            public delegate* unmanaged[Cdecl]<IInputPointManager*, InputPointMonitor*, ErrorStatus> AddInputPointMonitor;
            public delegate* unmanaged[Cdecl]<IInputPointManager*, InputPointMonitor*, ErrorStatus> RemoveInputPointMonitor;
            public delegate* unmanaged[Cdecl]<IInputPointManager*, InputPointFilter*, ErrorStatus> SetInputPointFilter;
            public delegate* unmanaged[Cdecl]<IInputPointManager*, InputPointFilter*, ErrorStatus> RemoveInputPointFilter;
        }
    }
}
