/*
 * Keeps a native primitives factory and a native MText cookie factory for the MText creation
 * interface. Both pointers are required. A null in either disposes the new instance and the
 * constructor rethrows, so a constructed creator always holds two non-null pointers.
 */
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.Primitives;

#nullable disable

namespace Galmeria.CadInterop.Internal;

internal unsafe sealed class MTextCreatorInternal : Scaffolding.Disposable, IMTextCreator
{
    internal MTextCreatorInternal(Native.ICadPrimitivesFactory* cadPrimitivesFactory, Native.IDbMTextCookieFactory* dbMTextCookieFactory)
    {
        this.m_cadPrimitivesFactory = cadPrimitivesFactory;
        this.m_dbMTextCookieFactory = dbMTextCookieFactory;
        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(cadPrimitivesFactory, nameof(cadPrimitivesFactory));
            Guard.ThrowIf.Argument.IsNullPointer(dbMTextCookieFactory, nameof(dbMTextCookieFactory));
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    private Native.ICadPrimitivesFactory* m_cadPrimitivesFactory;

    private Native.IDbMTextCookieFactory* m_dbMTextCookieFactory;
}
