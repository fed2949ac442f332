using System;
using System.Collections.Generic;
using System.Linq;

namespace 스마트스토어_리뷰추출기.Utils
{
    public static class StringExtension
    {
        /// <summary>
        /// Splits on the whole separator, not on each of its characters.
        /// </summary>
        public static string[] strSplit(this string text, string separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// A list copy, so the source can be cleared and refilled from it.
        /// </summary>
        public static List<T> Clone<T>(this IEnumerable<T> source)
        {
            return source.ToList();
        }
    }
}
