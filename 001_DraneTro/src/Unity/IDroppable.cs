namespace DraneTro.Unity {
    /// <summary>
    /// An object with an end of life (DroppableBase: Drop ends it once and raises dropping).
    /// </summary>
    public interface IDroppable {
    }
}
