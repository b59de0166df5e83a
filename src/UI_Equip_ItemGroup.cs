/*
 * Supplies the pages of an eight-page equipment carousel through IPageProvider and keeps the
 * carousel's arrow buttons in step with it. ProvidePage clones the prefab for an index, loads that
 * index's equipment row from the client table, and files the item in mRoot.EquipData under its
 * equipment type. RemovePage undoes this for one page, and RemoveItem does it for all pages.
 * mRoot.EquipType is read on every call and decides whether table IDs start at 1 or 11 and which
 * scroll rect the arrows drive, so it must be set before pages are requested. Arrow visibility is
 * remembered separately for the two equipment types and replayed by SetBtn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
public class UI_Equip_ItemGroup : MonoBehaviour, IPageProvider
{
    public Screen_equip_ui_handler mRoot;
	public GameObject prefab;
    public GameHubData.ObjectType mType;
	/// <summary>
	/// Live item components handed out by ProvidePage; RemoveItem destroys these.
	/// </summary>
	private List<UI_Equip_Item> mEquipGroup = new List<UI_Equip_Item>();
	/// <summary>
	/// Indexes that currently have a page. ProvidePage refuses any index already listed here, so
	/// each index is built at most once until it is removed.
	/// </summary>
	private List<int> mIndexGroup = new List<int>();
    public Button mLeft;
    public Button mRight;
    /// <summary>
    /// Remembered arrow visibility, one pair for each equipment type, so that after a type switch
    /// SetBtn restores that type's own state. All of them start shown.
    /// </summary>
    bool mSkate_Left = true;
    bool mSkate_Right = true;
    bool mSled_Left = true;
    bool mSled_Right = true;
     [Tooltip("The spacing between pages.")]
 public float spacing = 2000f;
    public float GetSpacing()
    {
        return spacing;
    }
    void OnEnable()
    {
        // Listeners are cleared first so that enabling the object again does not stack a second
        // handler on each arrow. For a type other than the two below, the arrows are left with no
        // handler.
        mLeft.onClick.RemoveAllListeners();
        mRight.onClick.RemoveAllListeners();
        if (mRoot.EquipType == ClientTable.Eequipment.SkateboardEquipment)
        {
            mLeft.onClick.AddListener(mRoot.mScrollRect_Robot.OnClickLeft);
            mRight.onClick.AddListener(mRoot.mScrollRect_Robot.OnClickRight);
        }

        if (mRoot.EquipType == ClientTable.Eequipment.Skates)
        {
            mLeft.onClick.AddListener(mRoot.mScrollRect.OnClickLeft);
            mRight.onClick.AddListener(mRoot.mScrollRect.OnClickRight);

        }
    }
	public int GetNumberOfPages()
    {
        return 8;
    }

    public void UpdateItemUI()
    {
 
    }
    /// <summary>
    /// Replays the arrow visibility that SetLeftBtn and SetRightBtn stored for the current
    /// equipment type.
    /// </summary>
    public void SetBtn()
    {
        if (mRoot.EquipType == ClientTable.Eequipment.Skates)
        {
            mRight.gameObject.SetActive(mSkate_Right);
            mLeft.gameObject.SetActive(mSkate_Left);
        }
        if (mRoot.EquipType == ClientTable.Eequipment.SkateboardEquipment)
        {
            mLeft.gameObject.SetActive(mSled_Left);
            mRight.gameObject.SetActive(mSled_Right);
        }
    }
    public void SetLeftBtn(bool isShow)
    {
        // The button is changed only if it exists, but the remembered flag is stored either way.
        if (mLeft)
        {
            mLeft.gameObject.SetActive(isShow);
        }
        if (mRoot.EquipType == ClientTable.Eequipment.Skates)
        {
            mSkate_Left = isShow;
        }
        if (mRoot.EquipType == ClientTable.Eequipment.SkateboardEquipment)
        {
            mSled_Left = isShow;
        }
    }
    public void SetRightBtn(bool isShow)
    {
        if (mRight)
        {
            mRight.gameObject.SetActive(isShow);
        }
        if (mRoot.EquipType == ClientTable.Eequipment.Skates)
        {
            mSkate_Right = isShow;
        }
        if (mRoot.EquipType == ClientTable.Eequipment.SkateboardEquipment)
        {
            mSled_Right = isShow;
        }
    }
    public RectTransform ProvidePage(int index)
		{
			// Returns no page when there is no prefab, when the index already has a live page, or
			// when the index lies past the last page. For example, index 8 gives 8 + 1 > 8.
			if(prefab == null)
			{
				return null;
			}
            if (mIndexGroup.Contains(index))
            {
                return null;
            }
            if (index + 1 > GetNumberOfPages())
            {
                return null;
            }
			GameObject clone = GameObject.Instantiate(prefab);
			clone.name = index.ToString();
			RectTransform rectTransform = clone.GetComponent<RectTransform>();
			// Anchors the page at the bottom centre of its parent.
			rectTransform.anchorMax = rectTransform.anchorMin = new Vector2(0.5f, 0f);
            TableEquiplnfo.EquipInfo itemInfo = null;
            // Table IDs are offset by type: index 2 reads ID 13 for SkateboardEquipment and ID 3
            // for any other type.
            if (mRoot.EquipType == ClientTable.Eequipment.SkateboardEquipment)
            {
                itemInfo = ClientTableDataManager.Instance.GetEquipInfo(index + 11);
            }
            else
            {
                itemInfo = ClientTableDataManager.Instance.GetEquipInfo(index + 1);
            }
			clone.GetComponent<UI_Equip_Item>().Init(mRoot,itemInfo);
            // A missing or null list for the type is replaced by a new list holding this item. An
            // existing list gets the item only if none of its entries has ID index + 1 or index +
            // 11, so each such ID is listed once per type.
            if (!mRoot.EquipData.ContainsKey(itemInfo.mEquipType))
			{
                mRoot.EquipData[itemInfo.mEquipType] = new List<UI_Equip_Item>();
				mRoot.EquipData[itemInfo.mEquipType].Add(clone.GetComponent<UI_Equip_Item>());
			}
            else if (mRoot.EquipData[itemInfo.mEquipType]!=null)
			{
                bool isAdd=true;
                for (int i = 0; i < mRoot.EquipData[itemInfo.mEquipType].Count; i++)
			    {
                    if (mRoot.EquipData[itemInfo.mEquipType][i].ID == (index + 1) || mRoot.EquipData[itemInfo.mEquipType][i].ID == (index + 11))
			        {
                        isAdd = false;
                    }
			    }
                if (isAdd)
                {
                    mRoot.EquipData[itemInfo.mEquipType].Add(clone.GetComponent<UI_Equip_Item>());
                }
			}
            else
            {
                mRoot.EquipData[itemInfo.mEquipType] = new List<UI_Equip_Item>();
                mRoot.EquipData[itemInfo.mEquipType].Add(clone.GetComponent<UI_Equip_Item>());
            }
            if (!mIndexGroup.Contains(index))
            {
                mIndexGroup.Add(index);
            }
            mEquipGroup.Add(clone.GetComponent<UI_Equip_Item>());
			return rectTransform;
		}
        public void UpdatePage(int index)
        {
            
        }

        /// <summary>
        /// Wraps any index into 0..7. For example, 19 becomes 19 - 2*8 = 3, -3 becomes -3 + (8 +
        /// 0*8) = 5, and -11 becomes -11 + (8 + 1*8) = 5. A negative multiple of 8 gives 0.
        /// </summary>
        public int ChangeIndex(int index)
        {
            if (index >= GetNumberOfPages())
            {
                index = index / GetNumberOfPages() > 0 ? index - index / GetNumberOfPages() * GetNumberOfPages() : index - GetNumberOfPages();
            }
            else if (index < 0)
            {
                if (index % GetNumberOfPages() == 0)
                {
                    index = 0;
                }
                else
                {
                    index = index + ((GetNumberOfPages() + -index / GetNumberOfPages() * GetNumberOfPages()));
                }
                
            }
            return index;
        }

        public void RemovePage(int index, RectTransform page)
        {
            // Destroy takes effect only after the current frame update, so the page's
            // UI_Equip_Item can still be fetched below to unregister it.
            Destroy(page.gameObject);
            // Recomputes the table row with the same offset as ProvidePage to find the EquipData
            // list the page was filed under.
            TableEquiplnfo.EquipInfo itemInfo = null;
            if (mRoot.EquipType == ClientTable.Eequipment.SkateboardEquipment)
            {
                itemInfo = ClientTableDataManager.Instance.GetEquipInfo(index + 11);
            }
            else
            {
                itemInfo = ClientTableDataManager.Instance.GetEquipInfo(index + 1);
            }
            if (mRoot.EquipData.ContainsKey(itemInfo.mEquipType) && mRoot.EquipData[itemInfo.mEquipType].Contains(page.GetComponent<UI_Equip_Item>()))
            {
                mRoot.EquipData[itemInfo.mEquipType].Remove(page.GetComponent<UI_Equip_Item>());
            }
            if (mIndexGroup != null && mIndexGroup.Contains(index))
            {
                mIndexGroup.Remove(index);
            }
            mEquipGroup.Remove(page.GetComponent<UI_Equip_Item>());
        }
		/// <summary>
		/// Destroys the live pages and clears both lists, so those pages can be provided again.
		/// </summary>
		public void RemoveItem()
		{
			if(mEquipGroup != null && mEquipGroup.Count > 0)
			{
				for(int i = 0; i < mEquipGroup.Count; i++)
				{
					Destroy(mEquipGroup[i].gameObject);
				} 
				mEquipGroup.Clear();
                // The index list is cleared only when there were live items to destroy.
                if (mIndexGroup != null)
                    mIndexGroup.Clear();
			}
		}



}
