// Stand-in for Unity's UnityEngine.RectOffset: left/right/top/bottom offsets (layout padding).
using System;

namespace UnityEngine
{
    [Serializable]
    public partial class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }
}
