using System.Collections.Generic;
using System.Linq;

namespace PhotoTestTool2
{
    public static class LangUtils
    {
        public static void Swap<T>(IList<T> list, int i, int j)
        {
            (list[i], list[j]) = (list[j], list[i]);
        }

        /// <summary>
        /// True when both lists hold the same items in the same order.
        /// </summary>
        public static bool IsStructureEqual<T>(IList<T> a, IList<T> b)
        {
            return a.SequenceEqual(b);
        }
    }
}
