using UnityEngine;

public class Activity_RewardListBox : MonoBehaviour
{
	/// <summary> 道具icon </summary>
	
	[SerializeField]
	private UISprite uiSprItem;
	
	[SerializeField]
	private UILabel uiLabItemName;

    /// <summary> 打勾組件 </summary>
	
	[SerializeField]
	private GameObject[] tickGOs;
	
	[SerializeField]
	private UILabel m_UILabItemCount;

    /// <summary> 設置道具icon </summary>
	/// <param name="sprName"> 圖集內的圖片名稱符號 </param>
	/// <param name="uiAt"> 使用的圖集 </param>
	/// <param name="size"> 道具icon大小 </param>
	
	public void SetItemICON(string sprName, UIAtlas uiAt = null, int size = 56)
	{
		// Without a sprite nothing changes; a null atlas keeps the current one while the name and
		// size still apply.
		if (uiSprItem != null)
		{
            if (uiAt != null)
            {
                uiSprItem.atlas = uiAt;
            }

			uiSprItem.spriteName = sprName;
			
			// Width and height are set to the same value, so icons are always square, 56 by
			// default.
			uiSprItem.width = size;
			uiSprItem.height = size;
		}
	}
	
	/// <summary> 設置道具名稱 </summary>
	/// <param name="name"> 道具名稱 </param>
	
	public void SetItemName(string name)
	{
		if (uiLabItemName != null)
		{
			uiLabItemName.text = name;
		}
	}

    /// <summary> 設置打勾組件 </summary>
	/// <param name="got"> 顯示 </param>
	public void SetTick(bool got)
	{
		if (tickGOs == null)
		{
			return;
		}

		// Every tick object gets the same state; empty slots are skipped.
		for (int i = 0; i < tickGOs.Length; i++)
		{
			if (tickGOs[i] != null)
			{
				tickGOs[i].SetActive(got);
			}
		}
	}
	
	public void SetItemCount(int count)
	{
        if (m_UILabItemCount != null)
		{
            m_UILabItemCount.text = count.ToString();
		}
	}
}
