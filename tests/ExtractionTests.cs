/*
 * Checks that adding a product address lists it once in both the page's URLList and the static
 * Module_Main.URLLIST, and empties the input.
 */
using Xunit;
using 스마트스토어_리뷰추출기.ViewModels;

namespace 스마트스토어_리뷰추출기.Tests
{
    public class ExtractionTests
    {
        [Fact]
        public void AddingAStoreProductAddressListsItOnce()
        {
            const string url = "https://smartstore.naver.com/shop/products/123";
            // URLLIST is static and outlives other tests, so it is cleared for Assert.Single.
            Module_Main.URLLIST.Clear();
            var page = new OnlineMainViewModel(null) { SearchURL = url };

            page.AddCommand.Execute(null);

            Assert.Equal(url, Assert.Single(page.URLList).URL);
            Assert.Equal(url, Assert.Single(Module_Main.URLLIST));
            Assert.Equal(string.Empty, page.SearchURL);
        }
    }
}
