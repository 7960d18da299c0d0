/*
 * A two-part value for use as a dictionary key, comparing each part with its type's default
 * comparer; the non-generic Create infers both type arguments.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Two values used together as a dictionary key: equal when both parts are equal.
/// </summary>
public struct Pair<A, B> : IEquatable<Pair<A, B>>
{
	public A first;
	public B second;

	public Pair(A first, B second)
	{
		this.first = first;
		this.second = second;
	}

	public bool Equals(Pair<A, B> other)
	{
		return EqualityComparer<A>.Default.Equals(first, other.first)
			&& EqualityComparer<B>.Default.Equals(second, other.second);
	}

	public override bool Equals(object obj)
	{
		return obj is Pair<A, B> && Equals((Pair<A, B>)obj);
	}

	public override int GetHashCode()
	{
		// Hashes combine as h1 * 31 + h2, so swapped parts usually differ: hashes 2 and 5 give 67,
		// but 5 and 2 give 157.
		return EqualityComparer<A>.Default.GetHashCode(first) * 31 + EqualityComparer<B>.Default.GetHashCode(second);
	}
}

public static class Pair
{
	public static Pair<A, B> Create<A, B>(A first, B second)
	{
		return new Pair<A, B>(first, second);
	}
}
