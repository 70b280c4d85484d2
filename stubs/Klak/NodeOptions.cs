// Stand-in for Klak.Wiring's NodeOptions: title and colour of a node in the wiring editor.
using System;

namespace Klak.Wiring
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NodeOptions : Attribute
    {
        public enum Color
        {
            Blue,
            Cyan,
            Green,
            Orange
        }

        public string title;
        public Color color;
    }
}
