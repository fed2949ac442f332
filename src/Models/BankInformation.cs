namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// The account that payments go to, and the address of its QR image.
    /// </summary>
    public class BankInformation
    {
        public string account_holder { get; set; }
        public string account_number { get; set; }
        public string bank_name { get; set; }
        public string qr { get; set; }
    }
}
