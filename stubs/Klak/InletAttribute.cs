// Stand-in for Klak.Wiring's InletAttribute: marks a method or property that wires can call.
using System;

namespace Klak.Wiring
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class InletAttribute : Attribute
    {
    }
}
