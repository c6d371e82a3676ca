/*
 * Disposable wrapper over a native MText cookie pointer and the native cookie factory pointer
 * passed with it. Both pointers are stored first and then checked for null. If either check
 * throws, the finally block disposes the object before the exception leaves the constructor.
 */
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class MTextInternal : Disposable, IMTextInternal
    {
        private Native.IDbMTextCookie* m_mTextCookie;
        private Native.IDbMTextCookieFactory* m_dbMTextCookieFactory;

        internal MTextInternal(Native.IDbMTextCookie* mTextCookie, Native.IDbMTextCookieFactory* dbMTextCookieFactory)
        {
            m_mTextCookie = mTextCookie;
            m_dbMTextCookieFactory = dbMTextCookieFactory;
            bool constructorSucceeded = false;
            try
            {
                // The cookie is checked before the factory, so when both are null the error names
                // mTextCookie.
                Guard.ThrowIf.Argument.IsNullPointer(mTextCookie, nameof(mTextCookie));
                Guard.ThrowIf.Argument.IsNullPointer(dbMTextCookieFactory, nameof(dbMTextCookieFactory));
                constructorSucceeded = true;
            }
            finally
            {
                if(constructorSucceeded == false)
                {
                    Dispose();
                }
            }
        }

    }
}
