namespace LoveDance.Client.Data.Handbook
{
    /// <summary>
    /// Told when a costume of a handbook list is clicked or the list is dragged.
    /// </summary>
    public interface IHandbookUI_LibraryHandler
    {
        void OnClickItem(CHandbookInfo handbookInfo);
        void OnDragItem();
    }
}
