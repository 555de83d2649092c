/*
 * Lazily casts each element of a non-generic Array to T as the sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace TalviTo.Common.Image.Core.Extensions
{
    public static class ArrayExtensions
    {
        public static IEnumerable<T> ToEnumerable<T>(this Array target)
        {
            foreach (var item in target)
                yield return (T)item;
        }
    }
}
