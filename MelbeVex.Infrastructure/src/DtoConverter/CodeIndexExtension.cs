/*
 * Translates short code strings to integer indexes and back. It uses one fixed list, built once on
 * first use, of the numbers 0 to 99, the letters A to Z and every two-character pair of digits and
 * capital letters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelbeVex.Infrastructure.DtoConverter
{
  public static class CodeIndexExtension
  {
    private static List<string> CodeIndexList { get; } = GetCodeIndexValues();

    private static List<string> GetCodeIndexValues()
    {
      // The hash set drops repeats, so "10" to "99", which are also produced as pairs, appear only
      // once. The list ends with 100 + 26 + 1206 = 1332 values.
      var allValuesHashset = new HashSet<string>();
      for (int i = 0; i <= 99; i++)
      {
        allValuesHashset.Add(i.ToString(CultureInfo.InvariantCulture));// 0, 1, ..., 98, 99
      }

      var firstList = Enumerable.Range(48, 10).Select(x => (char)x)// 0, 1, ..., 8, 9
        .ToList();
      var secondList = Enumerable.Range(65, 26).Select(x => (char)x)// A, B, ..., Y, Z
        .ToList();
      firstList.AddRange(secondList);
      foreach (var first in secondList)
      {
        allValuesHashset.Add(first.ToString(CultureInfo.InvariantCulture));
      }

      foreach (var first in firstList)
      {
        foreach (var second in firstList)
        {
          allValuesHashset.Add(first + second.ToString(CultureInfo.InvariantCulture));// 00, 01, ..., ZY, ZZ
        }
      }

      return allValuesHashset.ToList();
    }

    public static int MapToCodeIndex(this string value)
    {
      // This is a linear search. An unknown value gives 0, the same as the first entry, so the two
      // cannot be told apart.
      int returnValue = CodeIndexList.IndexOf(value);

      return returnValue > -1 ? returnValue : 0;
    }

    public static string MapToCodeIndexValue(this int index)
    {
      // Any index outside 0 to 1331 gives an empty string rather than throwing.
      if (index >= 0 && index < CodeIndexList.Count)
        return CodeIndexList[index];
      return string.Empty;
    }
  }
}
