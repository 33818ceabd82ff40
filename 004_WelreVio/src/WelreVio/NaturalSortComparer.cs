using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace WelreVio
{
  public class NaturalSortComparer : IComparer<string>, IDisposable
  {
    /// <summary>
    /// Set to false if in desc order.
    /// </summary>
    private readonly bool isAscending;

    //Cache up to last sorting to increase performance.
    private Dictionary<string, string[]> table = new Dictionary<string, string[]>();

    public NaturalSortComparer(bool inAscendingOrder = true)
    {
      isAscending = inAscendingOrder;
    }

    public int Compare(string x, string y)
    {
      if (x == y)
      {
        return 0;
      }
      if (x == null) //but not y
      {
        x = string.Empty;
      }
      if (y == null) //but not x
      {
        y = string.Empty;
      }

      x = x.ToUpper();
      y = y.ToUpper();

      if (!table.TryGetValue(x, out string[] x1))
      {
        x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
        table.Add(x, x1);
      }
      if (!table.TryGetValue(y, out string[] y1))
      {
        y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
        table.Add(y, y1);
      }

      for (int i = 0; i < x1.Length && i < y1.Length; i++)
      {
        if (x1[i] != y1[i])
        {
          var cmp = PartCompare(x1[i], y1[i]);

          if (!isAscending)
          {
            return -cmp;
          }

          return cmp;
        }
      }

      int result;
      if (y1.Length > x1.Length)
      {
        result = 1;
      }
      else if (x1.Length > y1.Length)
      {
        result = -1;
      }
      else
      {
        result = 0;
      }

      if (!isAscending)
      {
        return -result;
      }

      return result;
    }

    private static int PartCompare(string left, string right)
    {
      if (!int.TryParse(left, out int x))
      {
        return string.CompareOrdinal(left, right);
      }
      if (!int.TryParse(right, out int y))
      {
        return string.CompareOrdinal(left, right);
      }
      return x.CompareTo(y);
    }

    public void Dispose()
    {
      table.Clear();
      table = null;
    }

  }
}
