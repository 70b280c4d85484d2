namespace DraneTro.Arch.View
{
    public interface IViewResolver
    {
        /// <summary>
        /// Resources path of the prefab that shows the model; null when the model has no view.
        /// </summary>
        string Resolve(IHasKey model);
    }
}
