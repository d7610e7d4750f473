/*
 * Lists every value of an enum type T, as a List or as a lazy sequence, via Enum.GetValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UWP_Refactor
{
    public static class EnumHelper
    {
        public static List<T> ToList<T>()
        {
            // For a T that is not an enum, Enum.GetValues throws ArgumentException.
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }

        public static IEnumerable<T> ToEnumerable<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
