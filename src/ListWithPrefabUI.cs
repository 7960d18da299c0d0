using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A vertical list of rows cloned from itemPrefab under this object, each one the prefab's height
/// below the previous one. Rows are kept when the list shrinks and reused when it grows again.
/// </summary>
public class ListWithPrefabUI : MonoBehaviour
{
	public RectTransform itemPrefab;

	List<RectTransform> items = new List<RectTransform>();
	int listSize;

	public int ListSize
	{
		get { return listSize; }
	}

	public void SetListSize(int size)
	{
		float height = itemPrefab.rect.height;
		while (items.Count < size)
		{
			RectTransform item = Instantiate<RectTransform>(itemPrefab);
			item.name = itemPrefab.name + items.Count;
			item.SetParent(transform, false);
			// The first row sits where the prefab is placed; the others follow below it.
			item.localPosition = itemPrefab.localPosition + Vector3.down * height * items.Count;
			items.Add(item);
		}
		for (int i = 0; i < items.Count; i++)
		{
			items[i].gameObject.SetActive(i < size);
		}
		listSize = size;
	}

	public RectTransform GetItemAt(int index)
	{
		return items[index];
	}
}
