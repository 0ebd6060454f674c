/*
 * Loop helpers that pass each element its index, and for lists also the count.
 */
using System;
using System.Collections.Generic;

public static class Utils
{
  // action(element, index, total)
  public static void ForEach<T>(IList<T> list, Action<T, int, int> action)
  {
    for (int i = 0; i < list.Count; i++)
    {
      // Count is read on every pass, so if the action changes the list, both the loop bound and
      // the total passed change.
      action(list[i], i, list.Count);
    }
  }

  // action(element, index)
  public static void Foreach<T>(this T[] array, Action<T, int> action)
  {
    for (int i = 0; i < array.Length; i++)
    {
      action(array[i], i);
    }
  }
}
