namespace DraneTro.Arch.View
{
    public interface IView<TModel> : IView
    {
        TModel model { get; set; }

        /// <summary>
        /// The view takes its model from this value and takes a new model whenever the atoms read
        /// to build it change.
        /// </summary>
        Mem<TModel> source { set; }
    }
}
