/*
 * Filters review records (Store) to an inclusive date window and returns the option or product
 * names in that window, the distinct year, month or day keys of reviews that match a list of
 * names, and a ranking of dates by count. The date methods take such a name list as Tmp, for
 * example the one GetItems returns. MakeRanking pairs each date key with the count at the same
 * position in the last row of Data and sorts the pairs by that count. Type 2 matches product names
 * instead of option names, and in the date methods reads the shared Module_Main.StoreList instead
 * of TargetS.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using 스마트스토어_리뷰추출기.Models.StoreInfo;

namespace 스마트스토어_리뷰추출기.GraphModel
{
    public class GraphMethod : ObservableObject
    {
        /// <summary>
        /// Both bounds are inclusive: a review dated exactly S_D or E_D is kept. Names are ordered
        /// by character count, since Count() on a string counts its chars.
        /// </summary>
        public List<string> GetItems(int Type, string S_D, string E_D, List<Store> TargetS, string URL)
        {
            List<string> Tmp = new List<string>();
            if (Type == 0)//full
            {
                // Example: window names "Orange", "Red", "Green", "Blue" sort to Red, Blue, Green,
                // Orange, and the cap below keeps Red, Blue, Green.
                var temp = (from p in TargetS.Where(p => DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                            orderby p.OptionName.Count()
                            select p.OptionName);
                Tmp = temp.ToList();
                Tmp = Tmp.Distinct().ToList();
                // The guard keeps GetRange from asking for more items than exist; with fewer than
                // three names, all of them are returned.
                if (Tmp.Count >= 3)
                    Tmp = Tmp.GetRange(0, 3);
            }
            if (Type == 1)
            {
                // Type 1 also requires an exact URL match and keeps every name, with no cap of
                // three.
                var temp = (from p in TargetS.Where(p => p.URL == URL && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                            orderby p.OptionName.Count()
                            select p.OptionName);
                Tmp = temp.Distinct().ToList();
            }
            // Any Type other than 0, 1 or 2 returns an empty list.
            if (Type == 2)
            {
                // Type 2 collects product names, with no URL filter and no cap.
                var temp = (from p in TargetS.Where(p => DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                            orderby p.ProductName.Count()
                            select p.ProductName);
                Tmp = temp.Distinct().ToList();
            }
            return Tmp;
        }
        public IEnumerable<string> GetMonths(int Type, string S_D, string E_D,List<Store> TargetS, string URL, List<string> Tmp)
        {
            IEnumerable<string> temp = null;
            // Only the Type 2 branch reads this shared list.
            List<Store> TmpSt = Module_Main.StoreList;
            if (Type != 2)
            {
                // The query is deferred: dates are parsed and Tmp is read only when the caller
                // enumerates the result, so a bad date string throws there, and changes made to
                // Tmp before then change the result.
                temp = (from p in TargetS.Where(p => Tmp.Any(x => x == p.OptionName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                        orderby p.reviewDateMonth descending
                        select p.reviewDateMonth);                             
            }
            if (Type == 2)
            {
                temp = (from p in TmpSt.Where(p => Tmp.Any(x => x == p.ProductName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                        orderby p.reviewDateMonth descending
                        select p.reviewDateMonth);
            }
            // Many reviews in one month collapse to a single key.
            temp = temp.Distinct();
            return temp;
        }
        public IEnumerable<string> GetYears(int Type, string S_D, string E_D,List<Store> TargetS, string URL, List<string> Tmp)
        {
            IEnumerable<string> temp = null;
            List<Store> TmpSt = Module_Main.StoreList;
            if (Type != 2)
            {
                // Same filter as GetMonths, keyed on reviewDateYear.
                temp = (from p in TargetS.Where(p => Tmp.Any(x => x == p.OptionName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                        orderby p.reviewDateYear descending
                        select p.reviewDateYear);
            }
            if (Type == 2)
            {
                temp = (from p in TmpSt.Where(p => Tmp.Any(x => x == p.ProductName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                        orderby p.reviewDateYear descending
                        select p.reviewDateYear);
            }
            temp = temp.Distinct();
            return temp;
        }
        public IEnumerable<string> GetDays(int Type, string S_D, string E_D,List<Store> TargetS, string URL, List<string> Tmp)
        {
            IEnumerable<string> temp = null;
            List<Store> TmpSt = Module_Main.StoreList;
            if (Type != 2)
            {
                // Returns whole reviewDate strings, sorted descending as strings.
                temp = (from p in TargetS.Where(p => Tmp.Any(x => x == p.OptionName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                        orderby p.reviewDate descending
                        select p.reviewDate);
            }
            if (Type == 2)
            {
                temp = (from p in TmpSt.Where(p => Tmp.Any(x => x == p.ProductName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0)
                        orderby p.reviewDate descending
                        select p.reviewDate);
            }
            temp = temp.Distinct();
            return temp;
        }
        public System.Windows.Controls.GridView MakeRanking(ObservableCollection<Data> Data, string Type, IEnumerable<string> Dates)
        {
            Dictionary<string, int> tmp = new Dictionary<string, int>();
            int j = 0;
            // The i-th date takes the i-th entry of the last Data row's list, so the two must be
            // in the same order.
            foreach (string day in Dates)
            {
                // The first "총합" entry and everything after it get no count.
                if (day == "총합")
                    break;
                // Add throws on a repeated date. An unrecognised Type adds nothing, so the ranking
                // comes out empty.
                if (Type == "Year")
                    tmp.Add(day, Int32.Parse(Data[Data.Count() - 1].Year[j++]));
                if (Type == "Mon")
                    tmp.Add(day, Int32.Parse(Data[Data.Count() - 1].Mon[j++]));
                if (Type == "Day")
                    tmp.Add(day, Int32.Parse(Data[Data.Count() - 1].Day[j++]));
            }
            // Ascending then reversed gives the highest count first. Example: {2023:5, 2022:9}
            // becomes [(2022,9), (2023,5)].
            var Temp = tmp.OrderBy(x => x.Value).Reverse().ToList();
            MakeCustomListView mix = new MakeCustomListView();
            // The full Dates sequence, including any "총합" entry, is passed along with the ranked
            // pairs.
            return mix.MakeListView1(Type, Dates, Temp);
        }
    }
}
