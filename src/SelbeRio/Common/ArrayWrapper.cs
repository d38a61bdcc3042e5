/*
 * Serializable holder that keeps an array of T in the public field Items.
 */
using System;

using UnityEngine;

namespace SelbeRio.Common
{
    [Serializable]
    public class ArrayWrapper<T>
    {
        [SerializeField]
        public T[] Items;
    }
}
