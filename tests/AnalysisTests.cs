/*
 * Checks GraphMethod's lists of items and periods, and YearMonth's counts, on small review lists
 * built by Review, which fills the three date fields the way the extraction stores them. The first
 * argument picks the run: 0 (whole product) and 1 (option run) give option names, 2 (product
 * comparison) gives product names. Module_Main keeps static lists that test classes share, which
 * is why the assembly runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using 스마트스토어_리뷰추출기.GraphModel;
using 스마트스토어_리뷰추출기.Models.StoreInfo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 스마트스토어_리뷰추출기.Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Two addresses in different stores, so the tests can show that reviews of the other
        /// address are left out.
        /// </summary>
        private const string UrlA = "https://smartstore.naver.com/a/products/1";
        private const string UrlB = "https://smartstore.naver.com/b/products/2";

        // A review as the extraction stores it: dates as yyyy.MM.dd, yyyy.MM and yyyy.
        internal static Store Review(string url, string product, string option, string date)
        {
            // Parsed from ISO text; the dots in the formats are literal, so 2024-01-31 gives
            // 2024.01.31, 2024.01 and 2024.
            var day = DateTime.Parse(date);
            return new Store { URL = url, ProductName = product, OptionName = option, reviewDate = day.ToString("yyyy.MM.dd"), reviewDateMonth = day.ToString("yyyy.MM"), reviewDateYear = day.ToString("yyyy") };
        }

        private readonly GraphMethod graph = new GraphMethod();

        /// <summary>
        /// Expected B, CC and DDD: E and F fall outside 2024-01-01..2024-01-31, B counts once
        /// despite two reviews, and AAAA, dated on the start day itself, is left out.
        /// </summary>
        [Fact]
        public void WholeProductKeepsTheFirstThreeDistinctOptionsInsideBothRangeEnds()
        {
            var reviews = new List<Store>
            {
                Review(UrlA, "P", "AAAA", "2024-01-01"),
                Review(UrlA, "P", "B", "2024-01-31"),
                Review(UrlA, "P", "B", "2024-01-10"),
                Review(UrlA, "P", "CC", "2024-01-15"),
                Review(UrlA, "P", "DDD", "2024-01-20"),
                Review(UrlA, "P", "E", "2023-12-31"),
                Review(UrlA, "P", "F", "2024-02-01"),
            };

            Assert.Equal(new[] { "B", "CC", "DDD" }, graph.GetItems(0, "2024-01-01", "2024-01-31", reviews, UrlA));
        }

        [Fact]
        public void OptionRunListsOnlyTheDrawnAddress()
        {
            var reviews = new List<Store> { Review(UrlA, "P", "red", "2024-01-05"), Review(UrlB, "Q", "blue", "2024-01-05") };

            Assert.Equal(new[] { "red" }, graph.GetItems(1, "2024-01-01", "2024-01-31", reviews, UrlA));
        }

        /// <summary>
        /// StoreList is static, so it is cleared and refilled with both products; only the one
        /// passed in as checked may come back, and the empty URL means no single address is drawn.
        /// </summary>
        [Fact]
        public void ProductComparisonListsOnlyTheCheckedProducts()
        {
            var checkedProduct = Review(UrlA, "P", "red", "2024-01-05");
            Module_Main.StoreList.Clear();
            Module_Main.StoreList.AddRange(new[] { checkedProduct, Review(UrlB, "Q", "blue", "2024-01-05") });

            Assert.Equal(new[] { "P" }, graph.GetItems(2, "2024-01-01", "2024-01-31", new List<Store> { checkedProduct }, ""));
        }

        /// <summary>
        /// With items = {red} the blue review is dropped, the two 2024-02-07 reviews give one
        /// entry, and 2023-12-31 and 2025-01-01 fall outside the range; the year call's wider start
        /// takes 2023 in.
        /// </summary>
        [Fact]
        public void PeriodsAreDistinctNewestFirstAndInsideTheRange()
        {
            var reviews = new List<Store>
            {
                Review(UrlA, "P", "red", "2023-12-31"),
                Review(UrlA, "P", "red", "2024-01-05"),
                Review(UrlA, "P", "red", "2024-02-07"),
                Review(UrlA, "P", "red", "2024-02-07"),
                Review(UrlA, "P", "blue", "2024-02-08"),
                Review(UrlA, "P", "red", "2025-01-01"),
            };
            var items = new List<string> { "red" };

            Assert.Equal(new[] { "2024.02", "2024.01" }, graph.GetMonths(1, "2024-01-01", "2024-12-31", reviews, UrlA, items));
            Assert.Equal(new[] { "2024.02.07", "2024.01.05" }, graph.GetDays(1, "2024-01-01", "2024-12-31", reviews, UrlA, items));
            Assert.Equal(new[] { "2024", "2023" }, graph.GetYears(1, "2023-01-01", "2024-12-31", reviews, UrlA, items));
        }

        /// <summary>
        /// Month finds two red reviews in 2024.01, and Day finds one on 2024.01.06, because blue is
        /// not counted. Year gives 0 in run 1, as no option is named P, while run 2 counts product
        /// Q in checkOption, not in target.
        /// </summary>
        [Fact]
        public void PeriodCountsMatchOptionsOrCheckedProducts()
        {
            var target = new List<Store> { Review(UrlA, "P", "red", "2024-01-05"), Review(UrlA, "P", "red", "2024-01-06"), Review(UrlA, "P", "blue", "2024-01-06") };
            var checkOption = new List<Store> { Review(UrlB, "Q", "x", "2024-01-06") };

            Assert.Equal(2, YearMonth.Month(target, 1, "2024.01", "red"));
            Assert.Equal(1, YearMonth.Day(target, 1, "2024.01.06", "red"));
            Assert.Equal(0, YearMonth.Year(target, 1, "2024", "P"));
            Assert.Equal(1, YearMonth.Year(target, 2, "2024", "Q", checkOption));
        }
    }
}
