/*
 * Base of the draw wrappers. It exposes sub-entity traits and context, both checked for disposal.
 * On disposal it releases the internal traits object and the context when they are disposable.
 */
#nullable disable

using System;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal class GiCommonDraw : Disposable, IGiCommonDraw
    {
        private IGiSubEntityTraits m_subEntityTraits;
        private IGiSubEntityTraitsInternal m_subEntityTraitsInternal;
        private IGiContext m_context;

        public virtual IGiSubEntityTraits SubEntityTraits()
        {
            this.ThrowIfDisposed();
            return m_subEntityTraits;
        }

        public virtual IGiContext Context()
        {
            this.ThrowIfDisposed();
            return m_context;
        }

        protected override void FreeManagedResources()
        {
            // The internal traits field is disposed, not the public one; a value that is not
            // IDisposable is skipped.
            if (m_subEntityTraitsInternal is IDisposable subEntityTraits) { subEntityTraits.Dispose(); }
            if (m_context is IDisposable context)  { context.Dispose(); }
        }
    }
}
