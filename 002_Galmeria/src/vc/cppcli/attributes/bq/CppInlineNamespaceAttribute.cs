/*
 * Repeatable assembly-level attribute taking a name that its empty constructor does not keep.
 */
using System;

namespace vc.cppcli.attributes.bq {
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
class CppInlineNamespaceAttribute : Attribute
{
    public CppInlineNamespaceAttribute(string name)
    {
    }
}
}
