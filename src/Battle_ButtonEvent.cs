/*
 * Lets a button open a battle screen. On a click, the shared battle system either adds the PVP
 * battle UI or requests the arena UI, depending on eventType.
 */
using UnityEngine;

public class Battle_ButtonEvent : MonoBehaviour {
    
    public enum ENUM_BattleButtonEvent
    {
        None,
        OpenArenaUI,
        OpenBattleUI
    }
    #region Public properties

    public ENUM_BattleButtonEvent eventType = ENUM_BattleButtonEvent.None;
    public GameObject eventObject;
    #endregion
    #region Monobehaviour messages

    // Use this for initialization
	void Start () 
    {
	
	}

    /// <summary>
    /// The default, None, does nothing.
    /// </summary>
    void OnClick()
    {
        switch (eventType)
        { 
            case ENUM_BattleButtonEvent.OpenBattleUI:
                SWDApplication.instance.battleSystem.AddPVPBattleUI();
                break;
            case ENUM_BattleButtonEvent.OpenArenaUI:
                SWDApplication.instance.battleSystem.RequestBattleOpenUI();
                break;
        }
    }
    #endregion
}
