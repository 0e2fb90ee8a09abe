/*
 * Drives the savvy panel. Each UI_EachSavvy child raises onClickAdd, and OnClickAdd checks whether
 * a raise is allowed, computes the diamond cost and asks for confirmation through
 * UI_RoleStatusSwitch. ExecuteSavvyAdd then sends the purchase. The two steps share choosedAdd and
 * costDiamond, so ExecuteSavvyAdd must follow an OnClickAdd that reached the confirmation box.
 */
using UnityEngine;

public class UI_SetRoleSavvy : MonoBehaviour {

	/// <summary>
	/// 被點選加成的能力類別
	/// </summary>
	public ENUM_SavvyType choosedAdd {get; private set;}

    /// <summary>
    /// 鑽石費用
    /// </summary>
    private int costDiamond;

    [SerializeField]
	private UI_EachSavvy[] uiEachSavvys;

	void Awake() {
		// Falls back to the child components only when no array was assigned. Awake runs once, so
		// each child's handler is subscribed once.
		if (uiEachSavvys == null) {
			uiEachSavvys = this.GetComponentsInChildren<UI_EachSavvy>();
		}
		if (uiEachSavvys != null) {
			for (int i = 0; i < uiEachSavvys.Length; ++i) {
				uiEachSavvys[i].onClickAdd += OnClickAdd;
			}
		}
        ResetSavvyUI();
	}

	void OnEnable() {
        ResetSavvyUI();
	}

    /// <summary>
    /// 重新設定所有見識UI
    /// </summary>
    public void ResetSavvyUI()
    {
        if (uiEachSavvys == null) {
            return;
        }
        for (int i = 0; i < uiEachSavvys.Length; ++i) {
            uiEachSavvys[i].SetPoint();
            uiEachSavvys[i].SetExp();
        }
    }

    /// <summary>
    /// 重新設定見識UI
    /// </summary>
    public void ResetSavvyUI(ENUM_SavvyType savvyType)
    {
        if (uiEachSavvys == null) {
            return;
        }
        for (int i = 0; i < uiEachSavvys.Length; ++i) {
            // Only the first entry with a matching type is refreshed.
            if (uiEachSavvys[i].savvyType == savvyType) {
                uiEachSavvys[i].SetExp();
                uiEachSavvys[i].SetPoint();
                break;
            }
        }
    }

    /// <summary>
    /// 見識增加按鈕
    /// </summary>
    void OnClickAdd(ENUM_SavvyType savvyType) {
        if(SWDApplication.instance == null)
        {
            return;
        }

        // Does nothing until the main-quest function check passes, and leaves choosedAdd
        // unchanged.
        if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_7, 0)) {
            return;
        }

        choosedAdd = savvyType;

        //檢查見識值是否滿了
        int maxSavvy = SentenceManager.GetDefineValueInt(2);
        int roleSavvy = SWDApplication.instance.roleSystem.GetSavvy(choosedAdd);

		// A savvy value at or above the limit from define value 2 shows the full-savvy window
		// before any table lookup.
		if (roleSavvy >= maxSavvy) {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_SavvyUpFail_Full);
            return;
        }

        //=找下一個等級的見識值
        S_SavvyLevel_Tmp tempSavvyLv = GameDataDB.SavvyLevelDB.GetData(roleSavvy);
        //==如果沒有(代表已經滿了)
        if (tempSavvyLv == null)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_SavvyUpFail_Full);
            return;
        }

        //=找下一個等級的見識值的狀態
        S_SavvyLevel_Tmp nextSavvyLv = GameDataDB.SavvyLevelDB.GetData(roleSavvy);
        if (nextSavvyLv == null)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_SavvyUpFail_Full);
            return;
        }

        //==如果等級不夠
        if (SWDApplication.instance.roleSystem.GetRole_Level() < nextSavvyLv.RoleLevel)
        {
			string t = string.Format(SentenceManager.GetSystemSentence(1045), nextSavvyLv.RoleLevel);//"等級不足){0}級，無法提升見識值!";
			SWDApplication.instance.ShowConfirmWindow(t);
            return;
        }
        //計算要花費的鑽石
        costDiamond = (nextSavvyLv.Exp - SWDApplication.instance.roleSystem.GetSavvyExp(choosedAdd) - 1) / SentenceManager.GetDefineValueInt(503) + 1;
		string savvyName = S_Savvy.GetSavvyWord(savvyType);

		string tempStr = string.Format(SentenceManager.GetSystemSentence(2001), costDiamond, savvyName);//"確定花費" + costDiamond + "鑽石，來提升" + savvyName + "嗎?";

		UI_RoleStatusSwitch.instance.CheckBoxSwitch(true, tempStr);
	}

	public void ExecuteSavvyAdd() {
        // Looks the row up again from the current savvy value, so a savvy that filled up after the
        // confirmation stops here.
        S_SavvyLevel_Tmp nextSavvyLv = GameDataDB.SavvyLevelDB.GetData(SWDApplication.instance.roleSystem.GetSavvy(choosedAdd));

        if (nextSavvyLv == null)
        {
            return;
        }

        // Sends the request only when CheckCostItem accepts the stored costDiamond.
        if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, costDiamond))
        {
            return;
        }

        JsonSlot_ClientLogin.BuySavvyExp(choosedAdd, costDiamond);
	}

}
