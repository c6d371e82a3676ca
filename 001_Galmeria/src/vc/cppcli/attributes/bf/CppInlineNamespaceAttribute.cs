/*
 * Declares a repeatable assembly-level attribute whose name argument is discarded.
 */
using System;

namespace vc.cppcli.attributes.bf
{
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute
    {
        public CppInlineNamespaceAttribute(string name) { }
    }
}
