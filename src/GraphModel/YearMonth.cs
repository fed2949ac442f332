using System.Collections.Generic;
using System.Linq;
using 스마트스토어_리뷰추출기.Models.StoreInfo;

namespace 스마트스토어_리뷰추출기.GraphModel
{
    /// <summary>
    /// Review counts of one item in one period. With checkOption (product mode, n 2) the reviews of
    /// the checked products are counted by product name, otherwise target's by option name.
    /// </summary>
    public static class YearMonth
    {
        public static int Month(List<Store> target, int n, string period, string item)
        {
            return target.Count(p => p.reviewDateMonth == period && p.OptionName == item);
        }

        public static int Month(List<Store> target, int n, string period, string item, List<Store> checkOption)
        {
            return checkOption.Count(p => p.reviewDateMonth == period && p.ProductName == item);
        }

        public static int Day(List<Store> target, int n, string period, string item)
        {
            return target.Count(p => p.reviewDate == period && p.OptionName == item);
        }

        public static int Day(List<Store> target, int n, string period, string item, List<Store> checkOption)
        {
            return checkOption.Count(p => p.reviewDate == period && p.ProductName == item);
        }

        public static int Year(List<Store> target, int n, string period, string item)
        {
            return target.Count(p => p.reviewDateYear == period && p.OptionName == item);
        }

        public static int Year(List<Store> target, int n, string period, string item, List<Store> checkOption)
        {
            return checkOption.Count(p => p.reviewDateYear == period && p.ProductName == item);
        }
    }
}
