// Stand-in for the Unity engine: placeholder until the stand-in is written.
namespace UnityEngine { }
