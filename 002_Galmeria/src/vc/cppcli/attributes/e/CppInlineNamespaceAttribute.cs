/*
 * Same repeatable assembly attribute in another namespace; its constructor keeps nothing.
 */
using System;

namespace vc.cppcli.attributes.e {
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
class CppInlineNamespaceAttribute : Attribute
{
    public CppInlineNamespaceAttribute(string name)
    {
    }
}
}
