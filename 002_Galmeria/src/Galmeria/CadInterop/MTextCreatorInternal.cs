/*
 * Pairs the native primitives factory with the native MText cookie factory for creating multiline
 * text. Both pointers are required: a null one makes the constructor dispose the new object and
 * rethrow, so the caller never receives an instance missing either factory.
 */
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class MTextCreatorInternal : Disposable, IMTextCreator
    {
        private Native.ICadPrimitivesFactory* m_cadPrimitivesFactory;
        private Native.IDbMTextCookieFactory* m_dbMTextCookieFactory;


        internal MTextCreatorInternal(Native.ICadPrimitivesFactory* cadPrimitivesFactory,
            Native.IDbMTextCookieFactory* dbMTextCookieFactory)
        {
            m_cadPrimitivesFactory = cadPrimitivesFactory;
            m_dbMTextCookieFactory = dbMTextCookieFactory;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(cadPrimitivesFactory, nameof(cadPrimitivesFactory));
                Guard.ThrowIf.Argument.IsNullPointer(dbMTextCookieFactory, nameof(dbMTextCookieFactory));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
    }
}
