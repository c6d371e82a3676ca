using System;

using Galmeria.Common.Logging;


namespace Galmeria.CadInterop
{
    internal sealed class MainApplicationEntryPoint
    {
        //  These are visible to galmeria.cad.engine.dll and are set ONLY during the InvokeCliMain call. The CliApplicationExecutionContext
        //  creates an appropriate AppDomain with a spot for a ManagedApplication and also sets these types on the MainApplicationEntryPoint
        //  prior to instantiation of the actual app's type.
        public static Type type = null;
        /// <summary>
        /// Like type, set only during InvokeCliMain; it stays null at any other time.
        /// </summary>
        public static object instance = null;

        //  This property is created and injected from C# which has access to our logger to enable logging from native code.
        public static ILogger logger = null;

        /// <summary>
        /// Stays null until set from outside; nothing here sets it.
        /// </summary>
        public static IGalmeriaDispatcher dispatcher = null;

        //  This property is to hold a nativeLogger pointer.
        public static unsafe NativeLogger* nativeLogger = null;

        //  This is used to deliver the environment provider into context within this assembly to the sealed instance that will later provide environments
        public static CadEnvironmentProviderHolder environmentProviderHolder = null;

        //  This is the code page of the current locale  visible to C# code in the CAD interop layers
        public static int localeCodePage = 0;
    }
}
