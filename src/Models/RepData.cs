namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// Result of a server call: the data, and whether it failed or was aborted.
    /// </summary>
    public class RepData
    {
        public object resultData { get; set; }
        public bool IsExcept { get; set; }
        public bool Abort { get; set; }
        public string Msg { get; set; }
    }
}
