/*
 * Static extension helpers for strings, lists, observable collections and Xamarin.Forms bindings;
 * each method stands alone and none keeps state between calls.
 */
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace ValvaBex
{
  public static class Extensions
  {
    /// <summary>
    /// Scans every character once; for example, counting ',' in "a,b,c" returns 2.
    /// </summary>
    public static int Count(
      this string s,
      char c)
    {
      int count = 0;
      foreach (char ch in s)
      {
        if (ch == c)
          ++count;
      }
      return count;
    }

    /// <summary>
    /// Clears first and then enumerates newstuff, so a lazy sequence built over c itself yields
    /// nothing; observers see the clear and then one add per item.
    /// </summary>
    public static void RefreshWith<T>(this ObservableCollection<T> c,IEnumerable<T> newstuff)
    {
      c.Clear();
      foreach (var item in newstuff)
      {
        c.Add(item);
      }
    }

    public static void ForEach<T>(
      this IEnumerable<T> enumerable,
      Action<T> action)
    {
      foreach (T obj in enumerable)
        action(obj);
    }

    /// <summary>
    /// Hands the two delegates to a BoilerPlateConverter, which becomes the converter of an
    /// ordinary path binding.
    /// </summary>
    public static void SetBinding<TSource, TTarget>(
      this BindableObject targetObject,
      BindableProperty targetPoperty,
      string path,
      Func<TSource, TTarget> convert,
      Func<TTarget, TSource> convertBack = null,
      BindingMode mode = BindingMode.Default)
    {
      targetObject.SetBinding(targetPoperty, path, mode, new BoilerPlateConverter<TSource, TTarget>(convert, convertBack));
    }

    public static bool IsNullOrEmpty(this string str)
    {
      return string.IsNullOrEmpty(str);
    }

    public static bool IsNullOrWhiteSpace(this string str)
    {
      return string.IsNullOrWhiteSpace(str);
    }

    public static bool IsNullOrEmptyOrWhiteSpace(this string str)
    {
      // Whitespace, empty and null strings return true here; any other string reaches str == ""
      // and gets false.
      if (!string.IsNullOrWhiteSpace(str))
        return str == "";
      return true;
    }

    public static bool EqualsIgnoreCase(
      this string str,
      string str2)
    {
      // str must not be null because ToLower is called on it, while a null str2 simply compares
      // unequal.
      return str.ToLower() == str2?.ToLower();
    }

    /// <summary>
    /// Removes the first equal item and appends, so the item moves to the end: [a, b, c] plus a
    /// gives [b, c, a].
    /// </summary>
    public static void AddUnique<T>(this IList<T> list, T item)
    {
      if (list.Contains(item))
        list.Remove(item);
      list.Add(item);
    }
  }
}
