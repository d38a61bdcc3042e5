/*
 * Static helpers for arrays and lists. The randomize methods shuffle in place and record each swap
 * target in the shared static lastOrder. The SameOrder methods replay those swaps on another
 * collection of equal length, so paired collections stay matched index by index. Call order
 * matters: a SameOrder call must follow a randomize of the same length, and any later randomize
 * overwrites lastOrder. The remaining helpers compare, intersect, join, check for duplicates and
 * concatenate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SelbeRio.Common
{
    public class ArrayUtils
    {
        /// <summary>
        /// Static and shared across every element type and caller. It is null until the first
        /// randomize or randomizeList, then holds one index per position.
        /// </summary>
        public static int[] lastOrder;

        /// <summary>
        /// Shuffles in place by swapping each position i with a random index in [i, Length). An
        /// empty array leaves lastOrder empty.
        /// </summary>
        public static void randomize<T>(ref T[] arrToRandomize)
        {
            lastOrder = new int[arrToRandomize.Length];
            for (int i = 0; i < arrToRandomize.Length; i++)
            {
                T value = arrToRandomize[i];
                // The int overload of Range excludes the max, so the index stays inside the array.
                // For example, Length 4 and i 1 give 1..3.
                int randomIndex = UnityEngine.Random.Range(i, arrToRandomize.Length);
                lastOrder[i] = randomIndex;
                arrToRandomize[i] = arrToRandomize[randomIndex];
                arrToRandomize[randomIndex] = value;
            }
        }

        /// <summary>
        /// Uses the same swap scheme as randomize and also overwrites lastOrder, so its order can
        /// be replayed on either an array or a list.
        /// </summary>
        public static void randomizeList<T>(ref List<T> listToRandomize)
        {
            lastOrder = new int[listToRandomize.Count];
            for (int i = 0; i < listToRandomize.Count; i++)
            {
                T value = listToRandomize[i];
                int randomIndex = UnityEngine.Random.Range(i, listToRandomize.Count);
                lastOrder[i] = randomIndex;
                listToRandomize[i] = listToRandomize[randomIndex];
                listToRandomize[randomIndex] = value;
            }
        }

        /// <summary>
        /// Replays the recorded swaps so an array paired element by element with the last shuffled
        /// one stays aligned. For example, lastOrder {2,1,2} swaps 0 with 2, then 1 with 1, then 2
        /// with 2.
        /// </summary>
        public static void randomizeSameOrder<T>(ref T[] arrToRandomize)
        {
            // Because lastOrder is shared, an order recorded by randomizeList can also be replayed
            // here on an array.
            if (lastOrder == null)
            {
                throw new System.Exception("You need to use randomize first to use randomizeSameOrder!");
            }
            // The length must match exactly. A longer collection would keep its tail unshuffled,
            // and a shorter one could be indexed past its end by a recorded swap.
            if (lastOrder.Length != arrToRandomize.Length)
            {
                throw new System.Exception("The given array needs to be same length as previously randomized array!");
            }

            for (int i = 0; i < arrToRandomize.Length; i++)
            {
                T value = arrToRandomize[i];
                int randomIndex = lastOrder[i];
                lastOrder[i] = randomIndex;
                arrToRandomize[i] = arrToRandomize[randomIndex];
                arrToRandomize[randomIndex] = value;
            }
        }

        /// <summary>
        /// List counterpart of randomizeSameOrder that replays the same recorded swaps.
        /// </summary>
        public static void randomizeListSameOrder<T>(ref List<T> listToRandomize)
        {
            if (lastOrder == null)
            {
                throw new System.Exception("You need to use randomize first to use randomizeListSameOrder!");
            }
            if (lastOrder.Length != listToRandomize.Count)
            {
                throw new System.Exception("The given list needs to be same length as previously randomized list!");
            }

            for (int i = 0; i < listToRandomize.Count; i++)
            {
                T value = listToRandomize[i];
                int randomIndex = lastOrder[i];
                lastOrder[i] = randomIndex;
                listToRandomize[i] = listToRandomize[randomIndex];
                listToRandomize[randomIndex] = value;
            }
        }

        public static void printArray<T>(T[] arrToPrint)
        {
            Debug.Log(ArrayToString(arrToPrint));
        }

        public static void printList<T>(List<T> arrToPrint)
        {
            Debug.Log(ArrayToString(arrToPrint.ToArray()));
        }

        /// <summary>
        /// Ignores order and counts. It checks only equal length and that each element of array1
        /// occurs somewhere in array2, so {1,1,2} and {1,2,2} compare equal.
        /// </summary>
        public static bool compareArrays<T>(T[] array1, T[] array2)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                int index = System.Array.IndexOf(array2, array1[i]);
                if (index == -1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares position by position with EqualityComparer&lt;T&gt;.Default, so two empty
        /// arrays are equal.
        /// </summary>
        public static bool compareOrderedArrays<T>(T[] array1, T[] array2)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (!EqualityComparer<T>.Default.Equals(array1[i], array2[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps array1's order and its repeats: {1,1,3} against {1,2} gives {1,1}.
        /// </summary>
        public static List<T> getCommonElements<T>(T[] array1, T[] array2)
        {
            List<T> common = new List<T>();
            for (int i = 0; i < array1.Length; i++)
            {
                int index = System.Array.IndexOf(array2, array1[i]);
                if (index != -1)
                {
                    common.Add(array1[i]);
                }
            }
            return common;
        }

        public static string ArrayToString<T>(T[] array)
        {
            return ArrayToString(array, ",");
        }

        /// <summary>
        /// Calls ToString on each element, so a null element throws. {1,2,3} with "," gives
        /// "1,2,3", and an empty array gives an empty string.
        /// </summary>
        public static string ArrayToString<T>(T[] array, string separator)
        {
            string[] strs = new string[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                strs[i] = array[i].ToString();
            }
            return string.Join(separator, strs);
        }

        /// <summary>
        /// Checks each pair once, so the time grows with the square of the length. An empty or
        /// single-element array returns false.
        /// </summary>
        public static bool hasDuplicates<T>(T[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                for (int j = i + 1; j < array.Length; j++)
                {
                    if ((i != j) && (EqualityComparer<T>.Default.Equals(array[i], array[j])))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The result holds array1's elements first, then array2's.
        /// </summary>
        public static T[] Concat<T>(T[] array1, T[] array2)
        {
            List<T> list = new List<T>();
            list.AddRange(array1);
            list.AddRange(array2);
            return list.ToArray();
        }
    }
}
