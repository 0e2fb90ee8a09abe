/*
 * Facade for the strengthen screen. Awake registers it as strengthenSystem.uiManager, and the
 * system then calls it to drive child managers for the quality bars, clothes boxes, stat values,
 * group tabs and the confirmation dialog. Most forwards skip silently when the child reference is
 * unassigned. Button handlers work in the other direction, calling OnStrengthenUISwitch,
 * ExecuteStrengthen or the dialog. UISwitch plays the open or close fade and forwards the switch
 * only when the requested state differs from strengthenSystem.isOpen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StrengthenUIManager : MonoBehaviour 
{
	[SerializeField]
	private StrengthenUI_BarManager breUIManager;
	[SerializeField]
	private StrengthenUI_BoxManager boxUIManager;
	[SerializeField]
	private StrengthenUI_ValueManager valUIManager;

	[SerializeField]
	private UILabel uiLabItemName;
	[SerializeField]
	private UILabel uiLabSpendMoney;
	[SerializeField]
	private UILabel uiLabSpendStuff;
	[SerializeField]
	private StrengthenUI_ClotgesBox currBox;
	[SerializeField]
	private UIFade uiFadeOpen;
	[SerializeField]
	private UIFade uiFadeClose;
	[SerializeField]
	private StrengthenUI_Ask askUI;
	[SerializeField]
	private UISprite uiSprMaterial;

	[SerializeField]
	private StrengthenUI_TypeManager m_TypeManager;
	
	void Awake()
	{
		// The strengthen system reaches this UI through this field; Test registers again if the
		// field has been cleared.
		SWDApplication.instance.strengthenSystem.uiManager = this;
	}

	public void FocusTypeButton( ENUM_ClothesGroup group )
	{
		if( m_TypeManager != null )
		{
			m_TypeManager.FocusTypeButton( group );
		}
	}

    public void SetCurrParcent(ENUM_QualityType quality, int parcent)
    {
        if (breUIManager != null)
        {
            breUIManager.SetCurrPercent(quality, parcent);
        }
    }
    /// <summary>
    /// This parameterless overload empties every bar instead of setting a percent.
    /// </summary>
    public void SetCurrParcent()
    {
        if (breUIManager != null)
        {
            breUIManager.ClearBar();
        }
    }

    public void CreateBoxs(ENUM_ClothesGroup group, bool resetPos = true)
    {
        if (boxUIManager != null)
        {
            boxUIManager.CreateBoxs(group, resetPos);
        }
    }

	public void OnClickStrengthenButton()
	{
		// The coroutine is started on SWDApplication.instance, so the delayed open still runs if
		// this object is deactivated during the wait.
		SWDApplication.instance.StartCoroutine( Test() );
	}
	
	IEnumerator Test()
	{
		// Waits 0.1 s, restores the registration if it is null, and then opens with group 6 and no
		// chosen item (-1).
		yield return new WaitForSeconds(0.1f);
		if(SWDApplication.instance.strengthenSystem.uiManager == null)
		{
			SWDApplication.instance.strengthenSystem.uiManager = this;
		}
		SWDApplication.instance.strengthenSystem.OnStrengthenUISwitch(true, ENUM_ClothesGroup.ENUM_ClothesGroup_6, -1);
	}

	public void OnClickReturn()
	{
		// Clears the material sprite's atlas before the screen is closed.
		uiSprMaterial.atlas = null;
		SWDApplication.instance.strengthenSystem.OnStrengthenUISwitch(false, ENUM_ClothesGroup.ENUM_ClothesGroup_6, -1);
	}

	public void OnClickAddStuff()
	{

	}

	public void OnClickExecute()
	{
        SWDApplication.instance.strengthenSystem.ExecuteStrengthen();
	}

    /// <summary>
    /// 取得衣物UI資料
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public StrengthenUI_ClotgesBox GetClothesData(int index)
    {
        // Returns null for an index out of range, or when no boxes exist, as decided by the box
        // manager.
        return boxUIManager.GetClothesData(index);
    }
    
    /// <summary>
    /// 設定改良的物品名稱 
    /// </summary>
    /// <param name="sprName"></param>
    public void SetItemName(string sprName)
    {
        if(uiLabItemName != null)
        {
            uiLabItemName.text = sprName;
        }
    }

    /// <summary>
    /// 設定改良數值
    /// </summary>
    /// <param name="data"></param>
    /// <param name="isCapped"></param>
    /// <param name="isEffect"></param>
    public void SetValues(S_ClothesData data, bool isCapped = false, bool isEffect = false)
    {
        valUIManager.SetValues(data, isCapped, isEffect);
    }

    /// <summary>
    /// 設置當前裝備在條上的Icon
    /// </summary>
    /// <param name="uiA"></param>
    /// <param name="sprName"></param>
    /// <param name="quality"></param>
    /// <param name="power"></param>
    /// <param name="sw"></param>
    public void SetCurrBox(UIAtlas uiA, string sprName, ENUM_QualityType quality, int power, bool sw = true)
    {
        if (currBox == null)
        {
            return;
        }

        // With sw false, the icon is still set but the quality badge and power are hidden.
        currBox.SetItemSprite(uiA, sprName);
        currBox.SetStages(quality, sw);
        currBox.SetPower(power, sw);
    }

    /// <summary>
    /// 設定當前花費金錢
    /// </summary>
    /// <param name="money"></param>
    public void SetSpendMoney(int money)
    {
        if(uiLabSpendMoney != null)
        {
            uiLabSpendMoney.text = money.ToString();
        }
    }

    /// <summary>
    /// 設定當前花費道具
    /// </summary>
    /// <param name="sStuff"></param>
    /// <param name="currStuff"></param>
    public void SetSpendStuff(int sStuff, int currStuff)
    {
        if (uiLabSpendStuff != null)
        {
			// Shown as owned over required; for example, SetSpendStuff(5, 3) displays "3/5".
			uiLabSpendStuff.text = currStuff + "/" + sStuff;
        }
    }

    /// <summary>
    /// 設定Focus字句
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int SetFocus(int index)
    {
        // Returns the index actually focused, which the box manager clamps to the last box, or -1
        // when there are no boxes.
        return boxUIManager.SetFocus(index);
    }
    
    /// <summary>
    /// 改良UI開關
    /// </summary>
    /// <param name="sw"></param>
    /// <param name="group"></param>
    /// <param name="choosed"></param>
    public void UISwitch(bool sw, ENUM_ClothesGroup group = ENUM_ClothesGroup.ENUM_ClothesGroup_0, int choosed = -1)
    {
        // A named constant used as the true case of the switch on a bool.
        const bool OPEN_STATE = true;

        // A request that matches the current state is ignored, so the fade does not replay.
        if (SWDApplication.instance.strengthenSystem.isOpen == sw)
        {
            return;
        }

        switch (sw)
        {
            case false:
                if (uiFadeClose != null)
                {
                    uiFadeClose.PlayForward();
                }
                break;
            case OPEN_STATE:
                if (uiFadeOpen != null)
                {
                    uiFadeOpen.PlayForward();
                }
                break;
        }

        // The system call happens after the fade has started, on both the open and close paths.
        SWDApplication.instance.strengthenSystem.OnStrengthenUISwitch(sw, group, choosed);
    }

    public void OpenAskUI(StrengthenUI_Ask.OnSelectedHandler onSelect, StrengthenUI_Ask.NeedType type)
    {
        // onSelect is called after the dialog fades out, with true for the mall button and false
        // for cancel.
        askUI.OpenAskBox(onSelect, type);
    }

    public void SetMaterial(string sprName, UIAtlas uiAt = null)
    {
        if(uiSprMaterial != null)
        {
            // A null atlas keeps the current atlas while the sprite name still changes; the
            // dialog's material icon is updated the same way.
            if(uiAt != null)
            {
                uiSprMaterial.atlas = uiAt;
            }
            uiSprMaterial.spriteName = sprName;
        }
        
        if(askUI != null)
        {
            askUI.SetMaterial(sprName, uiAt);
        }
    }
}
