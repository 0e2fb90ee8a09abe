/*
 * Places the main buttons so that at most one sub-button group is open among them. Each
 * SwitchSubBttons method toggles its own group: it hides every group, then opens its own unless
 * that group was the open one. RePositionMainButtons then moves each main button to the y value
 * for the resulting state. Leaderboard_Manager opens groups one and three this way before clicking
 * a category.
 */
using UnityEngine;

public class Leaderboard_SubButtonSwitch : MonoBehaviour {

    /// <summary>
    /// Tells which sub-button group is open and which position array the main buttons use.
    /// </summary>
    enum ButtonOpenType
    {
        AllHide =0,
        ShowOne,
        ShowTwo,
        ShowThree,
    }

    public GameObject[] mainButtons;
    public GameObject[] subButtons;

    /// <summary>
    /// Y positions per state, indexed like mainButtons, so each array needs at least
    /// mainButtons.Length entries.
    /// </summary>
    public float[] posForAll;
    public float[] posForOne;
    public float[] posForTwo;
    public float[] posForThree;

    ButtonOpenType currentType;

	// Use this for initialization
	void Start () 
    {
        // On start no group is open, and the buttons take posForAll.
        HideAllSubButton();
        currentType = ButtonOpenType.AllHide;
        RePositionMainButtons();
	}

    void HideAllSubButton()
    {
        for (int i = 0; i < subButtons.Length; i++)
        {
            subButtons[i].SetActive(false);
        }
    }

    void RePositionMainButtons()
    {
        switch (currentType)
        {
            case ButtonOpenType.AllHide:
                // Only y changes; x and z stay as placed.
                for (int i = 0; i < mainButtons.Length; i++)
                {
                    mainButtons[i].transform.localPosition = new Vector3(mainButtons[i].transform.localPosition.x,
                                                                            posForAll[i],
                                                                            mainButtons[i].transform.localPosition.z);
                }
                break;

            case ButtonOpenType.ShowOne:
                for (int i = 0; i < mainButtons.Length; i++)
                {
                    mainButtons[i].transform.localPosition = new Vector3(mainButtons[i].transform.localPosition.x,
                                                                          posForOne[i],
                                                                          mainButtons[i].transform.localPosition.z);
                }
                break;

            case ButtonOpenType.ShowTwo:
                for (int i = 0; i < mainButtons.Length; i++)
                {
                    mainButtons[i].transform.localPosition = new Vector3(mainButtons[i].transform.localPosition.x,
                                                                          posForTwo[i],
                                                                          mainButtons[i].transform.localPosition.z);
                }
                break;

            case ButtonOpenType.ShowThree:
                for (int i = 0; i < mainButtons.Length; i++)
                {
                    mainButtons[i].transform.localPosition = new Vector3(mainButtons[i].transform.localPosition.x,
                                                                          posForThree[i],
                                                                          mainButtons[i].transform.localPosition.z);
                }
                break;
        }
    }

    public void SwitchSubBttonsOne()
    {
        HideAllSubButton();

        // Clicking the open group closes it, e.g. ShowOne followed by SwitchSubBttonsOne gives
        // AllHide and posForAll.
        if (currentType == ButtonOpenType.ShowOne)
        {
            currentType = ButtonOpenType.AllHide;
            RePositionMainButtons();   
            return;
        }

        // Opening this group while another is open works in one call, since all groups were just
        // hidden.
        subButtons[0].SetActive(true);
        currentType = ButtonOpenType.ShowOne;
        RePositionMainButtons();
    }

    public void SwitchSubBttonsTwo()
    {
        HideAllSubButton();

        if (currentType == ButtonOpenType.ShowTwo)
        {
            currentType = ButtonOpenType.AllHide;
            RePositionMainButtons();
            return;
        }

        subButtons[1].SetActive(true);
        currentType = ButtonOpenType.ShowTwo;
        RePositionMainButtons();
    }

    public void SwitchSubBttonsThree()
    {
        HideAllSubButton();

        if (currentType == ButtonOpenType.ShowThree)
        {
            currentType = ButtonOpenType.AllHide;
            RePositionMainButtons();
            return;
        }

        // The three switches use subButtons 0 to 2, so the array needs at least three entries.
        subButtons[2].SetActive(true);
        currentType = ButtonOpenType.ShowThree;
        RePositionMainButtons();
    }
}
