namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// The settings kept between runs (Module_Main.ReadEnvironmentInfo and SaveEnvironmentInfo).
    /// </summary>
    public class EnvironmentInfo
    {
        public bool AutoLogin { get; set; } = false;
        public string LoginID { get; set; } = string.Empty;
        public string LoginPassword { get; set; } = string.Empty;
    }
}
