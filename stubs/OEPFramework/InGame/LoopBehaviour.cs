// Stand-in for OEPFramework's LoopBehaviour: the droppable base of the game's scenes (Drop, OnDrop, dropped, dropping from DroppableBase).
using DraneTro.Unity;

namespace OEPFramework
{
    public abstract class LoopBehaviour : DroppableBase
    {
    }
}
