/*
 * Shows the player's state for one savvy type. SetPoint writes the savvy value to a label and
 * rebuilds up to 18 point markers cloned from a template. SetExp fills a progress bar and shows
 * the level ceiling. When function switch 31 is nonzero and the savvy differs from its starting
 * value in NPC ability row 1, the bar counts experience from the previous level's threshold.
 * OnClickAdd raises onClickAdd with this component's savvy type.
 */
using UnityEngine;

public class UI_EachSavvy : MonoBehaviour
{
    /// <summary>
    /// SHOW_MAX_POINT caps the marker count, and ROW_COUNT is the number of markers per row. With
    /// both at 18, every marker fits in one row.
    /// </summary>
    private const int SHOW_MAX_POINT = 18;
    private const int ROW_COUNT = 18;

    public ENUM_SavvyType savvyType;
    [SerializeField]
    private UILabel uiLabPoint;
    [SerializeField]
    private UI_SetupProgressBar uiExp;
    [SerializeField]
    private GameObject uiSprPointGO;
    private GameObject[] pointGOs;
    [SerializeField]
    private Transform parenrTrans;
    [SerializeField]
    private UILabel m_UILabCeiling;

    public delegate void OnClickEventHandler(ENUM_SavvyType savvyType);
    public event OnClickEventHandler onClickAdd;

    public void SetPoint()
    {
        int iSavvy = GetSavvy(savvyType);
        if (uiLabPoint != null)
        {
            uiLabPoint.text = iSavvy.ToString();
        }
        // Markers from the previous call are destroyed first, so repeated calls do not stack them.
        if (pointGOs != null)
        {
            for (int i = 0; i < pointGOs.Length; ++i)
            {
                if (pointGOs[i] != null)
                {
                    Destroy(pointGOs[i]);
                }
            }
        }
        if (uiSprPointGO == null)
        {
            return;
        }

        // A savvy of 25 puts "25" on the label but builds only 18 markers.
        iSavvy = Mathf.Min(iSavvy, SHOW_MAX_POINT);
        pointGOs = new GameObject[iSavvy];
        Vector3 pos = uiSprPointGO.transform.localPosition;
        for (int i = 0; i < pointGOs.Length; ++i)
        {
            // Markers step 16 units right per column and 16.5 units down per row from the
            // template's position. Index 5 sits at +80 x in row 0.
            int row = i / ROW_COUNT;
            int line = i % ROW_COUNT;

            // The template is cloned and the clone is activated, so the template itself can stay
            // inactive.
            pointGOs[i] = Instantiate(uiSprPointGO) as GameObject;
            pointGOs[i].transform.parent = parenrTrans;
            pointGOs[i].SetActive(true);
            pointGOs[i].transform.localPosition = pos + new Vector3(16 * line, -16.5f * row, 0f);
            // Scale is reset because assigning a parent keeps the world transform, which would
            // carry over the parent's scale.
            pointGOs[i].transform.localScale = Vector3.one;
        }       
    }
    
    /// <summary>
    /// Types other than the five listed return 0, so SetPoint then shows 0 and builds no markers.
    /// </summary>
    private int GetSavvy(ENUM_SavvyType type)
    {
        switch (type)
        {
            case ENUM_SavvyType.ENUM_SavvyType_Acting: // 演技
                return SWDApplication.instance.roleSystem.GetSavvy(ENUM_SavvyType.ENUM_SavvyType_Acting);
            case ENUM_SavvyType.ENUM_SavvyType_Song: // 歌唱
                return SWDApplication.instance.roleSystem.GetSavvy(ENUM_SavvyType.ENUM_SavvyType_Song);
            case ENUM_SavvyType.ENUM_SavvyType_Model: // 模特
                return SWDApplication.instance.roleSystem.GetSavvy(ENUM_SavvyType.ENUM_SavvyType_Model);
            case ENUM_SavvyType.ENUM_SavvyType_Host: // 主持
                return SWDApplication.instance.roleSystem.GetSavvy(ENUM_SavvyType.ENUM_SavvyType_Host);
            case ENUM_SavvyType.ENUM_SavvyType_Dance: // 舞蹈
                return SWDApplication.instance.roleSystem.GetSavvy(ENUM_SavvyType.ENUM_SavvyType_Dance);
            default:
                return 0;
        }
    }

    public void SetExp()
    {
        // This is the threshold of the previous savvy level, used as the lower bound when switch
        // 31 is on.
        int iLastValue = S_SavvyLevel_Tmp.GetSavvyExp(SWDApplication.instance.roleSystem.GetSavvy(savvyType) - 1);
        int iExp = 0;
        // With switch 31 on and a savvy that is not at its starting value, both numbers become
        // relative. For example, a previous threshold of 100, current exp of 130 and level exp of
        // 200 give a bar of 30/100.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_31) == 0)
        {
            iExp = SWDApplication.instance.roleSystem.GetSavvyExp(savvyType);
        }
        else
        {
            if (IsInitially(savvyType))
            {
                iExp = SWDApplication.instance.roleSystem.GetSavvyExp(savvyType);
            }
            else
            {
                iExp = SWDApplication.instance.roleSystem.GetSavvyExp(savvyType) - iLastValue;
            }
        }
        
        // If there is no level row for the current savvy, the bar and the ceiling label are left
        // unchanged.
        S_SavvyLevel_Tmp data = GameDataDB.SavvyLevelDB.GetData(SWDApplication.instance.roleSystem.GetSavvy(savvyType));
        if (data == null)
        {
            return;
        }

        int iMaxValue = 0;
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_31) == 0)
        {
            iMaxValue = data.Exp;
        }
        else
        {
            if (IsInitially(savvyType))
            {
                iMaxValue = data.Exp;
            }
            else
            {
                iMaxValue = data.Exp - iLastValue;
            }
        }

        if (uiExp != null)
        {
            uiExp.SetProgressValue(iExp, iMaxValue);
        }

        if (m_UILabCeiling != null)
        {
            m_UILabCeiling.text = data.MaxAbility.ToString();
        }
    }

    private bool IsInitially(ENUM_SavvyType type)
    {
        // Row 1 of the NPC ability table supplies the starting savvy values. A missing row counts
        // as not initial.
        S_NpcAbility_Tmp data = GameDataDB.NpcAbilityDB.GetData(1);
        if (data == null)
        {
            return false;
        }

        switch (type)
        {
            case ENUM_SavvyType.ENUM_SavvyType_Acting: // 演技
                return (data.Savvy_Acting == GetSavvy(type));
            case ENUM_SavvyType.ENUM_SavvyType_Song: // 歌唱
                return (data.Savvy_Song == GetSavvy(type));
            case ENUM_SavvyType.ENUM_SavvyType_Model: // 模特
                return (data.Savvy_Model == GetSavvy(type));
            case ENUM_SavvyType.ENUM_SavvyType_Host: // 主持
                return (data.Savvy_Host == GetSavvy(type));
            case ENUM_SavvyType.ENUM_SavvyType_Dance: // 舞蹈
                return (data.Savvy_Dance == GetSavvy(type));
            default:
                return false;
        }
    }

    public void OnClickAdd()
    {
        // The event is raised only when a handler is subscribed.
        if (onClickAdd != null)
        {
            onClickAdd(savvyType);
        }
    }
}
