namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// The signed-in member's period, as the login check returns it.
    /// </summary>
    public class MyInfo
    {
        public string expire_datetime { get; set; }
        public string start_datetime { get; set; }
        public string MEMCODE { get; set; }
        public string UNIQCODE { get; set; }
        public string period { get; set; }
    }
}
