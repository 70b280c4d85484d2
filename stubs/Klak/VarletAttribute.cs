// Stand-in for Klak.Wiring's VarletAttribute: marks a field shown as an editable value on the node.
using System;

namespace Klak.Wiring
{
    [AttributeUsage(AttributeTargets.Field)]
    public class VarletAttribute : Attribute
    {
    }
}
