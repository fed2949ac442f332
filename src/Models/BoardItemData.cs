namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// One notice of the notices page.
    /// </summary>
    public class BoardItemData
    {
        public string b_idx { get; set; }
        public string b_title { get; set; }
        public string b_regdate { get; set; }
        public string b_hits { get; set; }
        public string href { get; set; }
    }
}
