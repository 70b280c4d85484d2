namespace Assets.GetOverIt.Framework.Systems
{
    /// <summary>
    /// Marks a component that a MonoSystem keeps in its shared collection.
    /// </summary>
    public interface IMonoComponent
    {
    }
}
