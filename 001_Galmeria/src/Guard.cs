/// <summary>
/// Argument, variable and field checks: a null argument throws ArgumentNullException, a null
/// variable or field InvalidOperationException; each names what was checked.
/// </summary>
internal static class Guard
{
    internal static class ThrowIf
    {
        internal static class Argument
        {
            /// <summary>
            /// 'is null' does not call any overloaded == operator on the value's type. A boxed
            /// value type is never null, so it always passes.
            /// </summary>
            internal static void IsNull(object value, string name)
            {
                if (value is null)
                    throw new ArgumentNullException(name);
            }

            /// <summary>
            /// Pointer form for native arguments. An address of zero throws the same
            /// ArgumentNullException as a null reference.
            /// </summary>
            internal static unsafe void IsNullPointer(void* value, string name)
            {
                if (value == null)
                    throw new ArgumentNullException(name);
            }
        }

        internal static class Variable
        {
            internal static void IsNull(object value, string name)
            {
                if (value is null)
                    throw new InvalidOperationException($"Variable '{name}' is null");
            }

            /// <summary>
            /// Only IntPtr.Zero fails. Any other value passes, including one that no longer refers
            /// to anything live.
            /// </summary>
            internal static void IsIntPtrZero(IntPtr value, string name)
            {
                if (value == IntPtr.Zero)
                    throw new InvalidOperationException($"Variable '{name}' is zero");
            }
        }

        /// <summary>
        /// Same checks as Variable, but the InvalidOperationException message says 'Field' so the
        /// log shows which kind of member was null.
        /// </summary>
        internal static class Field
        {
            internal static void IsNull(object value, string name)
            {
                if (value is null)
                    throw new InvalidOperationException($"Field '{name}' is null");
            }

            internal static unsafe void IsNullPointer(void* value, string name)
            {
                if (value == null)
                    throw new InvalidOperationException($"Field '{name}' is null");
            }
        }
    }
}
