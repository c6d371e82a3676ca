using System.Runtime.InteropServices;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    //  The purpose of this class is to hold on to the contents of "SendStringToExecuteAsync" call since it will live long
    //  enough. Constructing a new object of this type will copy the passed in arguments to private members of the object
    //  so that they are available on a different thread during processing the document lock change.
    internal sealed unsafe class SendStringToExecuteDelegateHelper
    {
        private Native.IDocManager* m_nativeDocManager;
        private string m_string;
        private bool m_activate;
        private bool m_wrapUpInactiveDoc;
        private bool m_echoString;
        private bool m_result;

        public SendStringToExecuteDelegateHelper(Native.IDocManager* nativeDocManager, string @string, [MarshalAs(UnmanagedType.U1)] bool activate, [MarshalAs(UnmanagedType.U1)] bool wrapUpInactiveDoc, [MarshalAs(UnmanagedType.U1)] bool echoString) : base()
        {
            m_nativeDocManager = nativeDocManager;
            m_string = @string;
            m_activate = activate;
            m_wrapUpInactiveDoc = wrapUpInactiveDoc;
            m_echoString = echoString;
            // The fields are assigned before these checks run, so a failed check throws from a
            // half-filled object that should not be used.
            Guard.ThrowIf.Argument.IsNullPointer(nativeDocManager, nameof(nativeDocManager));
            Guard.ThrowIf.Argument.IsNull(@string, nameof(@string));
        }

        /// <summary>
        /// Marshalled as a one-byte bool so native callers read it as a C++ bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetResult()
        {
            // Nothing in this class sets m_result, so it stays false unless other code in the
            // class assigns it.
            return m_result;
        }
    }
}
