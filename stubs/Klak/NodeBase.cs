// Stand-in for Klak.Wiring's NodeBase: the component base of wiring nodes; outlets are events wired in the editor.
using UnityEngine;

namespace Klak.Wiring
{
    public abstract class NodeBase : MonoBehaviour
    {
    }
}
