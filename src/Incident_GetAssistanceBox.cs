/*
 * Shows one reward icon with an optional count.
 */
using UnityEngine;

public class Incident_GetAssistanceBox : MonoBehaviour
{
    [SerializeField]
    private UISprite uiSprIcon;
    [SerializeField]
    private UILabel uiLabCount;
    [SerializeField]
    private GameObject uiGO;

    public void UISwitch(bool sw)
    {
        if (uiGO != null)
            uiGO.SetActive(sw);
    }

    public void SetICON(string sprName = "", int count = 0)
    {
        // An empty sprite name hides the whole box, and a count of 0 hides only the count label;
        // otherwise, e.g., a count of 3 shows as +3.
        if (string.IsNullOrEmpty(sprName))
        {
            UISwitch(false);
            return;
        }
        UISwitch(true);
        if (uiSprIcon != null)
            uiSprIcon.spriteName = sprName;
        if (uiLabCount == null)
            return;
        if (count == 0)
        {
            uiLabCount.gameObject.SetActive(false);
            return;
        }
        uiLabCount.gameObject.SetActive(true);
        uiLabCount.text = "+" + count;
    }
}
