using System;
using System.Collections.Generic;
using ElreTec.Shared.Structures;


namespace ElreTec.Controller
{

    /// <summary>
    ///  Orders numeric strings by value, before non-numeric strings
    /// </summary>
    public class SemiNumericComparer : IComparer<string>
    {

        public int Compare(string s1, string s2)
        {
            if (IsNumeric(s1) && IsNumeric(s2))
            {
                if (Convert.ToInt32(s1) > Convert.ToInt32(s2)) return 1;

                if (Convert.ToInt32(s1) < Convert.ToInt32(s2)) return -1;

                if (Convert.ToInt32(s1) == Convert.ToInt32(s2)) return 0;
            }

            if (IsNumeric(s1) && !IsNumeric(s2)) return -1;

            if (!IsNumeric(s1) && IsNumeric(s2)) return 1;

            return string.Compare(s1, s2, true);
        }

        public static bool IsNumeric(object value)
        {
            if (value == null) return false;

            int outNum;
            return int.TryParse(value.ToString(), out outNum);
        }

    }

    /// <summary>
    /// Comparer that can do below:
    /// List<NightConfig> a = new List<NightConfig>();
    /// List<NightConfig> b = new List<NightConfig>();
    /// Debug.WriteLine(a.SequenceEqual(b, new NightConfigComparer()));
    /// </summary>
    public class NightConfigComparer : IEqualityComparer<NightConfig>
    {
        public bool Equals(NightConfig s1, NightConfig s2)
        {
            if (s1.Start != s2.Start) return false;
            if (s1.End != s2.End) return false;
            if (s1.TopEnabled != s2.TopEnabled) return false;
            if (s1.BottomEnabled != s2.BottomEnabled) return false;
            return true;
        }

        public int GetHashCode(NightConfig codeh) { return 0; }
    }

    /// <summary>
    /// Comparer that can do below:
    /// List<string> a = new List<string>();
    /// List<string> b = new List<string>();
    /// Debug.WriteLine(compare(a, b, new StringListComparer()));
    /// </summary>
    public class StringListComparer : IEqualityComparer<List<string>>
    {
        public bool Equals(List<string> s1, List<string> s2)
        {
            if (s1.Count != s2.Count) return false;
            for (int i = 0; i < s1.Count; i++)
            {
                if (s1[i] != s2[i]) return false;
            }

            return true;
        }

        public int GetHashCode(List<string> lst)
        {
            int sum = 0;
            foreach (string s in lst)
            {
                sum += s.GetHashCode();
            }
            return sum;
        }
    }
}
