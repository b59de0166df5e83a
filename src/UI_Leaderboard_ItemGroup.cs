/*
 * Serves leaderboard pages through IPageProvider. ProvidePage instantiates the prefab for an
 * index, names it after the index and anchors it near the top centre, while two lists record the
 * created objects and the indexes already provided. RemovePage destroys one page and frees its
 * index so it can be provided again. RemoveItem destroys every recorded object and clears both
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Leaderboard_ItemGroup : MonoBehaviour, IPageProvider
{
    public GameObject prefab;

    public GameHubData.ObjectType mType;

    List<GameObject> mLeadGroup = new List<GameObject>();
    List<int> mIndexGroup = new List<int>();

    int mCurrentIndex = 0;

    [Tooltip("The spacing between pages.")]
    public float spacing = 2000;

    public float GetSpacing()
    {
        return spacing;
    }

    void Start()
    {
    }

    public int GetNumberOfPages()
    {
        Debug.LogError("==");
        return 0;
    }

    public void UpdateItemUI()
    {
    }

    public RectTransform ProvidePage(int index)
    {
        if (prefab == null) return null;
        // An index that has already been provided yields null, so each index has at most one live
        // page until RemovePage or RemoveItem frees it.
        if (mIndexGroup.Contains(index)) return null;

        // A page is built only for an index below the count that GetNumberOfPages returns.
        if (index + 1 > GetNumberOfPages())
        {
            return null;
        }

        GameObject _obj = Object.Instantiate(prefab);
        RectTransform page = _obj.GetComponent<RectTransform>();
        _obj.name = index.ToString();
        // Anchor min and max are the same point, halfway across and 85% up the parent, so the page
        // keeps its own size and is placed relative to that point.
        Vector2 pos = new Vector2(0.5f, 0.85f);
        page.anchorMax = pos;
        page.anchorMin = pos;
        if (!mLeadGroup.Contains(_obj.gameObject))
        {
            mLeadGroup.Add(_obj.gameObject);
        }
        if (!mIndexGroup.Contains(index))
        {
            mIndexGroup.Add(index);
        }
        return page;
    }

    public void UpdatePage(int index)
    {

    }

    public void RemovePage(int index, RectTransform page)
    {

        Destroy(page.gameObject);
        if (mIndexGroup != null)
        {
            if (mIndexGroup.Contains(index))
            {
                mIndexGroup.Remove(index);
            }
        }
    }

    public void RemoveItem()
    {
        if (mLeadGroup != null)
        {
            if (mLeadGroup.Count > 0)
            {
                for (int i = 0; i < mLeadGroup.Count; i++)
                {
                    Destroy(mLeadGroup[i].gameObject);
                }

                // Both lists are cleared only when at least one object was recorded.
                mLeadGroup.Clear();

                if (mIndexGroup != null)
                {
                    mIndexGroup.Clear();
                }
            }
        }
    }
}
