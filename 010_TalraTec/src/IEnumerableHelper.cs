/*
 * Static helpers over any IEnumerable sequence: membership, emptiness, counting, lazy filtering
 * and mapping, and zero-based positional lookup, each walking the sequence with its own foreach or
 * enumerator.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TalraTec {
	public static class IEnumerableHelper {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Contains<Type>(IEnumerable<Type> enumerable, Type element) {
			foreach (Type t in enumerable) {
				if (EqualityComparer<Type>.Default.Equals(t, element))
					return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Empty<Type>(this IEnumerable<Type> enumerable) {
			// Only one MoveNext is made, so just the first element is produced, even for an
			// unbounded sequence.
			return !enumerable.GetEnumerator().MoveNext();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Count<Type>(IEnumerable<Type> enumerable) {
			int count = 0;
			foreach (Type t in enumerable)
				count++;
			return count;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<Type> Filter<Type>(IEnumerable<Type> enumerable, Predicate<Type> predicate) {
			// Lazy: the predicate runs only as the result is enumerated, and again on every fresh
			// enumeration.
			foreach (Type t in enumerable) {
				if (predicate(t))
					yield return t;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<Result> Transform<Type, Result>(IEnumerable<Type> enumerable, Converter<Type, Result> converter) {
			foreach (Type t in enumerable)
				yield return converter(t);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int IndexOf<Type>(this IEnumerable<Type> enumerable, Type element) {
			int index = 0;
			foreach (Type t in enumerable) {
				if (EqualityComparer<Type>.Default.Equals(t, element))
					return index;
				index++;
			}
			return -1;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Type AtIndex<Type>(this IEnumerable<Type> enumerable, int index) {
			foreach (Type t in enumerable) {
				// Post-decrement tests before lowering: for index 2 the checks see 2, 1, 0 and
				// return the third element; a negative index never reaches zero and ends in the
				// throw.
				if (index-- == 0)
					return t;
			}
			throw new IndexOutOfRangeException();
		}
	}
}
