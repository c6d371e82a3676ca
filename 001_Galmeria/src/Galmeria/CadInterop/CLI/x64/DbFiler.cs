/*
 * Holds a non-null native filer pointer; a null pointer makes the constructor dispose the partly
 * built instance and throw.
 */
#nullable disable

using System;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed class DbFiler : Disposable, IDbFiler
    {
        private unsafe Native.IDbFiler* m_filer;

        internal unsafe DbFiler(Native.IDbFiler* filer)
        {
            Boolean success = false;

            try
            {
                // The field is set only after the check passes, so a failed construction leaves it
                // unset.
                Guard.ThrowIf.Argument.IsNullPointer(filer, nameof(filer));
                m_filer = filer;
                success = true;
            }
            finally
            {
                if (!success)
                {
                    this.Dispose();
                }
            }
        }
    }
}
