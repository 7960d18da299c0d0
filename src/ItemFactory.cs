/*
 * Pools item objects per ItemType. CreateItem reuses the most recently freed instance of that
 * type, or instantiates a new one from itemPrefabs. OnDisappeared deactivates an item and returns
 * it to its type's free list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemFactory : MonoBehaviour {
	public GameObject[] itemPrefabs;

	Dictionary<ItemType, List<ItemControl>> freeObjects = new Dictionary<ItemType, List<ItemControl>>();

	List<ItemControl> GetFreeList(ItemType itemType) {
		List<ItemControl> freeList = null;
		freeObjects.TryGetValue (itemType, out freeList);

		if (freeList == null) {
			freeList = new List<ItemControl>();
			freeObjects [itemType] = freeList;
		}

		return freeList;
	}

	public ItemControl CreateItem(Vector3 pos, ItemType itemType) {
		// The prefab index is the enum value minus one, so the value just after None maps to
		// itemPrefabs[0]. The range check below rejects None, ExtraIds and anything beyond.
		int idx = (int) itemType - 1;

		if (itemType <= ItemType.None || itemType >= ItemType.ExtraIds) {
			return null;
		}

		var freeList = GetFreeList (itemType);
		ItemControl ret = null;
		if (freeList.Count == 0) {
			GameObject go = itemPrefabs[idx];
			GameObject obj = (GameObject)(Instantiate(go));
			ret = obj.GetComponent<ItemControl> ();
			ret.transform.parent = transform;
			ret.Factory = this;
		} else {
			ret = freeList [freeList.Count - 1];
			freeList.RemoveAt(freeList.Count - 1);
		}

		ret.gameObject.SetActive (true);
		ret.transform.localPosition = pos;
		return ret;
	}

	public void OnDisappeared(ItemControl ic) {
		ic.gameObject.SetActive (false);
		GetFreeList (ic.itemType).Add (ic);
	}
}
