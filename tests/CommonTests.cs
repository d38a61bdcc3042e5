/*
 * Exercises the static array helpers and the index error of MultiDimensionalArray with plain xUnit
 * facts that need no engine stepping.
 */
using System;
using System.Linq;
using SelbeRio.Common;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        [Fact]
        public void RandomizeKeepsElementsAndSameOrderKeepsPairs()
        {
            int[] numbers = Enumerable.Range(0, 10).ToArray();
            string[] names = numbers.Select(n => "n" + n).ToArray();
            ArrayUtils.randomize(ref numbers);
            // randomizeSameOrder is expected to reapply the permutation of the preceding randomize
            // call, so "n3" ends up wherever 3 did.
            ArrayUtils.randomizeSameOrder(ref names);

            Assert.Equal(Enumerable.Range(0, 10), numbers.OrderBy(n => n));
            Assert.Equal(numbers.Select(n => "n" + n), names);
            int[] three = new int[3];
            // After a shuffle of ten, a paired shuffle of three must throw exactly
            // System.Exception, because Assert.Throws does not accept subclasses.
            Assert.Throws<Exception>(() => ArrayUtils.randomizeSameOrder(ref three));
        }

        [Fact]
        public void CompareCommonAndDuplicates()
        {
            // Arrays holding the same values in different counts compare true.
            Assert.True(ArrayUtils.compareArrays(new[] { 1, 1, 2 }, new[] { 1, 2, 2 }));
            Assert.False(ArrayUtils.compareArrays(new[] { 1, 3 }, new[] { 1, 2 }));
            // Both 2s of the first array stay, in its order.
            Assert.Equal(new[] { 2, 2 }, ArrayUtils.getCommonElements(new[] { 2, 1, 2 }, new[] { 2, 3 }));
            Assert.True(ArrayUtils.hasDuplicates(new[] { "a", "b", "a" }));
            Assert.False(ArrayUtils.hasDuplicates(new[] { "a", "b" }));
        }

        [Fact]
        public void MultiDimensionalArrayNamesTheIndex()
        {
            MultiDimensionalArray<int> array = new MultiDimensionalArray<int>(3);
            IndexOutOfRangeException error = Assert.Throws<IndexOutOfRangeException>(() => array[7]);
            Assert.EndsWith("(7)", error.Message);
        }
    }
}
