namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// A page the main window can show in its content area.
    /// </summary>
    public interface IPageViewModel
    {
        string Name { get; }
    }
}
