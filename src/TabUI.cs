/*
 * Turns child Toggles into a tab bar whose onValueChanged event reports the index of the tab
 * switched on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TabUI : MonoBehaviour
{
	public Graphic bgImage;

	List<Toggle> tabs = new List<Toggle>();

	/// <summary>
	/// Starting with an empty handler lets OnTabChanged invoke the event when nothing has
	/// subscribed.
	/// </summary>
	public event System.Action<int> onValueChanged = index => {};

    public int NumTabs
    {
        get { return tabs.Count; }
    }

	void Awake()
	{
        for (int i = 0; i < transform.childCount; i++)
        {
            Toggle c = transform.GetChild(i).GetComponent<Toggle>();
            if (c != null)
            {
				// The index is taken before Add, so it matches the toggle's position in tabs even
				// when non-Toggle children are skipped.
				int index = tabs.Count;
				c.onValueChanged.AddListener(b => { if (b) OnTabChanged(index); });
                tabs.Add(c);
            }
        }
	}

	void Start()
    {
    }

    void OnTabChanged(int index)
    {
        onValueChanged(index);
    }

    public void SetValue(int index)
    {
		// An index outside the range switches every tab off.
		for (int i = 0; i < tabs.Count; i++)
			tabs[i].isOn = (i == index);
    }

    public Toggle GetTab(int index)
    {
		return tabs[index];
    }

    public Graphic GetTabGraphic(int index)
    {
		return tabs[index].graphic;
    }

	public void SetBgColor(Color c)
	{
		this.bgImage.color = c;
	}
}
