// Stand-in for Klak.Wiring's OutletAttribute: marks an event field that wires start from.
using System;

namespace Klak.Wiring
{
    [AttributeUsage(AttributeTargets.Field)]
    public class OutletAttribute : Attribute
    {
    }
}
