// Stand-in for Unity's UnityEngine.Screen: a fixed portrait screen of 750x1334 pixels.
namespace UnityEngine
{
    public partial class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
    }
}
