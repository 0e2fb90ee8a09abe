/*
 * Builds the scrollable grid of clothes boxes for one clothes group from the clothes the player
 * owns. Each owned entry whose ClothesDB template maps to the group gets a prefab clone carrying
 * its icon, quality, power, data and index. Each clone's click is routed to
 * strengthenSystem.ChangeItem. The boxs list is the shared state read by GetClothesData and
 * SetFocus. CreateBoxs destroys the previous set first, and ClearBoxs leaves the list null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StrengthenUI_BoxManager : MonoBehaviour 
{
    /// <summary>
    /// 一列兩個
    /// </summary>
    private const int COLUMN_COUNT = 2;

    [SerializeField]
    private UIAtlas[] uiAts;
    [SerializeField]
    private GameObject prefabGO;
    [SerializeField]
    private UIScrollView uiScrVi;

    private List<StrengthenUI_ClotgesBox> boxs;

    public void CreateBoxs(ENUM_ClothesGroup group, bool resetPos = true)
    {
        ClearBoxs();

        if (prefabGO == null)
        {
            return;
        }

        boxs = new List<StrengthenUI_ClotgesBox>();
        int index = 0;
        // Boxes get their index in the iteration order of this Values collection.
        foreach (S_ClothesData data in SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.Values)
        {
            S_Clothes_Tmp dataTmp = GameDataDB.ClothesDB.GetData(data.iDBFID);
            if(dataTmp == null)
            {
                continue;
            }
            
            if(dataTmp.ClothesPositionToGroup() != group)
            {
                continue;
            }

            GameObject box = Instantiate(prefabGO) as GameObject;
            StrengthenUI_ClotgesBox boxData = box.GetComponent<StrengthenUI_ClotgesBox>();
            if (boxData == null)
            {
                // A prefab without the box component ends the build here; boxes already listed
                // stay in the list.
                return;
            }

            if (uiScrVi != null)
            {
                box.transform.parent = uiScrVi.transform;
            }
            else
            {
                box.transform.parent = transform;
            }
            box.transform.localScale = Vector3.one;

            //圖片設定
            UIAtlas uiAt = null;
            S_Clothes_Tmp sItemData = GameDataDB.ClothesDB.GetData(data.iDBFID);
            if (sItemData != null)
            {
                uiAt = ResourceManager.Instance.GetUI(sItemData.IconAtlas);
            }
            string sprName = string.Empty;
            BetterList<string> sprList = null;
            if (uiAt != null)
            {
                sprList = uiAt.GetListOfSprites();
            }
            // Picks the first sprite in the atlas whose name contains IconPath; if none matches,
            // sprName stays empty.
            if(sItemData != null && sprList != null)
            {
                for (int i = 0; i < sprList.size; i++)
                {
                    if(sprList[i].Contains(sItemData.IconPath))
                    {
                        sprName = sprList[i];
                        break;
                    }
                }
            }

            boxData.onClickBox += OnClickBox;
            boxData.SetItemSprite(uiAt, sprName);
            boxData.SetFocus(false);
            boxData.SetStages(data.GetQuality());
            boxData.SetPower(data.GetPower());
            boxData.sClothesData = data;
            boxData.index = index;

            // Worked example: index 3 gives localGrup 1 and localRaw 1, so the box sits at (-155 +
            // 150, 80 - 150, 0), which is (-5, -70, 0).
            int localGrup = index % COLUMN_COUNT;
            int localRaw = index / COLUMN_COUNT;

            Vector3 startPos = new Vector3(-155, 80, 0);

            box.transform.localPosition = startPos + new Vector3(150 * localRaw, -150 * localGrup, 0);
            box.SetActive(true);
            index++;

            boxs.Add(boxData);
        }

        if (resetPos)
        {
            // Started on the application's coroutine host, so the scroll reset runs even when this
            // manager is not the one running it.
            SWDApplication.instance.StartCoroutine(YieldResetPosition());
        }
    }

    IEnumerator YieldResetPosition()
    {
        // Waits four frames and then resets the scroll view's position.
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        if (uiScrVi != null)
        {
            uiScrVi.ResetPosition();
        }
    }
    public void ClearBoxs()
    {
        if(boxs == null)
        {
            return;
        }

        for (int i = 0; i < boxs.Count; i++)
        {
            if(boxs[i] != null)
            {
                Destroy(boxs[i].gameObject);
            }
        }
        // Null afterwards, so GetClothesData returns null and SetFocus returns -1 until boxes are
        // built again.
        boxs = null;
    }

    /// <summary>
    /// 取得其中一個衣物資料
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public StrengthenUI_ClotgesBox GetClothesData(int index)
    {
        // boxs is null before the first CreateBoxs and after ClearBoxs, so null is returned then.
        if(boxs == null || index < 0 || index > boxs.Count - 1)
        {
            return null;
        }

        if(boxs[index] == null)
        {
            return null;
        }

        return boxs[index];
    }

    /// <summary>
    /// 選到衣物
    /// </summary>
    /// <param name="clothesBox"></param>
    private void OnClickBox(StrengthenUI_ClotgesBox clothesBox)
    {
        // Passes the clicked box to the strengthen system.
        SWDApplication.instance.strengthenSystem.ChangeItem(clothesBox, false);
    }

    public int SetFocus(int index)
    {
        if(boxs == null)
        {
            return -1;
        }

        if(boxs.Count == 0)
        {
            return -1;
        }

        int curIndex = index;
        // Indices that are too large are clamped to the last box; for example, index 9 with 5
        // boxes focuses box 4. A negative index matches no box, so every box loses focus and the
        // negative value is returned.
        if(curIndex > boxs.Count - 1)
        {
            curIndex = boxs.Count - 1;
        }

        for (int i = 0; i < boxs.Count; i++)
        {
            if(boxs[i] == null)
            {
                continue;
            }

            if(i == curIndex)
            {
                boxs[i].SetFocus(true);
            }
            else
            {
                boxs[i].SetFocus(false);
            }
        }

        return curIndex;
    }
}
