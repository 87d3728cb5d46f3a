using System;

public static class ArrayBoundUtility {
	/// <summary>
	/// Index of the first element of the sorted array whose key is not less than value; the array's
	/// length when there is none.
	/// </summary>
	public static int LowerBound<T>(T[] array, int value, Func<T, int> key) {
		int first = 0;
		int last = array.Length;
		while (first < last) {
			int mid = (first + last) / 2;
			if (key(array[mid]) < value) {
				first = mid + 1;
			} else {
				last = mid;
			}
		}
		return first;
	}
}
