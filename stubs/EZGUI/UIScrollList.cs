// Stand-in for EZ GUI's UIScrollList: a list of items placed at the list's own place, so they move with it;
// selecting one sends methodToInvoke like a button.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;

	List<UIListItemContainer> m_Items = new List<UIListItemContainer>();

	public UIListItemContainer SelectedItem { get; private set; }

	public int Count
	{
		get { return m_Items.Count; }
	}

	public UIListItemContainer GetItem(int index)
	{
		return m_Items[index];
	}

	public void AddItem(UIListItemContainer item)
	{
		item.transform.parent = transform;
		item.transform.localPosition = Vector3.zero;
		item.gameObject.SetActive(true);
		m_Items.Add(item);
	}

	public void ClearList(bool destroy)
	{
		foreach (UIListItemContainer item in m_Items)
			Destroy(item.gameObject);
		m_Items.Clear();
		SelectedItem = null;
	}

	// Nothing is drawn here, so every item is in view whatever the scroll position.
	public void ScrollListTo(float pos)
	{
	}

	// Stand-in-only: the host's selection of item index.
	public void Select(int index)
	{
		SelectedItem = m_Items[index];
		UIManager.Use(this, scriptWithMethodToInvoke, methodToInvoke);
	}
}
