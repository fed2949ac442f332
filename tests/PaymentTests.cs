/*
 * Checks that PaymentViewModel.Init takes the bank account and the membership period from the
 * static Module_Main fields, keeping the very same objects, as Assert.Same shows.
 */
using Xunit;
using 스마트스토어_리뷰추출기.Models;
using 스마트스토어_리뷰추출기.ViewModels;

namespace 스마트스토어_리뷰추출기.Tests
{
    public class PaymentTests
    {
        [Fact]
        public void ThePaymentPageShowsTheAccountAndThePeriod()
        {
            var bank = new BankInformation { bank_name = "테스트은행", qr = "http://127.0.0.1/qr.png" };
            var info = new MyInfo { period = "30", start_datetime = "2026-12-01", expire_datetime = "2026-12-31" };
            // Set before the page is built and Init reads them.
            Module_Main.bankInformation = bank;
            Module_Main.MyInfo = info;
            var page = new PaymentViewModel(null);

            page.Init();

            Assert.Same(bank, page.Bank);
            Assert.Same(info, page.Info);
        }
    }
}
