// Stand-in for URandom.ShuffleBagCollection<T>: a shuffle bag. Each item goes in as many times as its
// weight; Next draws at random without putting back, and once the bag is empty it is refilled.
// Draws use UnityEngine.Random, so a seeded Random repeats them.
using System.Collections.Generic;

namespace URandom
{
	public class ShuffleBagCollection<T>
	{
		readonly List<T> items = new List<T>();
		int left;	// items[0..left) are still in the bag

		public void Add(T item) { Add(item, 1); }

		public void Add(T item, int weight)
		{
			for (int i = 0; i < weight; i++)
			{
				// A new item goes straight into the bag; the drawn ones stay after it.
				items.Add(item);
				int last = items.Count - 1;
				items[last] = items[left];
				items[left] = item;
				left++;
			}
		}

		/// <summary>A random item not drawn since the last refill; default(T) when nothing was added.</summary>
		public T Next()
		{
			if (items.Count == 0) return default(T);
			if (left == 0) left = items.Count;
			int pick = UnityEngine.Random.Range(0, left);
			T item = items[pick];
			left--;
			items[pick] = items[left];
			items[left] = item;
			return item;
		}
	}
}
