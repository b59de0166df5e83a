using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Paged list: shows one page at a time from the IPageProvider on the same object, and the left and
/// right arrows step to the page beside it. The page that is left is handed back to the provider.
/// </summary>
public class UI_ScrollRect : MonoBehaviour
{
    private IPageProvider mPageProvider;

    /// <summary>
    /// Pages that are live under this object, keyed by page index.
    /// </summary>
    private Dictionary<int, RectTransform> mPages = new Dictionary<int, RectTransform>();

    private int mCurrentPage = 0;

    void Start()
    {
        mPageProvider = GetComponent<IPageProvider>();
        ShowPage(0);
    }

    /// <summary>
    /// Stops at the first page.
    /// </summary>
    public void OnClickLeft()
    {
        if (mCurrentPage > 0)
        {
            ShowPage(mCurrentPage - 1);
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }

    /// <summary>
    /// Stops at the last page the provider has.
    /// </summary>
    public void OnClickRight()
    {
        if (mCurrentPage < mPageProvider.GetNumberOfPages() - 1)
        {
            ShowPage(mCurrentPage + 1);
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }

    private void ShowPage(int index)
    {
        List<int> livePages = new List<int>(mPages.Keys);
        for (int i = 0; i < livePages.Count; i++)
        {
            if (livePages[i] != index)
            {
                mPageProvider.RemovePage(livePages[i], mPages[livePages[i]]);
                mPages.Remove(livePages[i]);
            }
        }

        mCurrentPage = index;
        if (!mPages.ContainsKey(index))
        {
            // A provider with no page for this index hands back null, and the list stays empty.
            RectTransform page = mPageProvider.ProvidePage(index);
            if (page != null)
            {
                page.SetParent(transform);
                page.localPosition = Vector3.zero;
                mPages.Add(index, page);
            }
        }
    }
}
