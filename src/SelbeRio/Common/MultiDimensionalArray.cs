/*
 * Serializable wrapper around a single T[] with Length, an indexer and non-generic enumeration.
 * The getter rethrows an out-of-range index with the index appended to the message, while the
 * setter passes errors through unchanged. Enumeration reads through the indexer from 0 to Length -
 * 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRio.Common
{
    [System.Serializable]
    public class MultiDimensionalArray<T> : IEnumerable
    {
        public T[] elements;

        public MultiDimensionalArray(int size)
        {
            elements = new T[size];
        }

        public int Length
        {
            get { return elements.Length; }
        }

        public T this[int index]
        {
            get
            {
                try
                {
                    return elements[index];
                }
                catch (IndexOutOfRangeException e)
                {
                    throw new IndexOutOfRangeException(e.Message + "(" + index + ")");
                }
            }
            set
            {
                elements[index] = value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Length; i++)
                yield return this[i];
        }
    }
}
