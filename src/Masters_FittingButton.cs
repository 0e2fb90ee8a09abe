/*
 * Tab-style button carrying a fitting-room mode and page set in the inspector; it swaps between
 * normal and focus visuals and reports itself to onClick when pressed.
 */
using UnityEngine;

public class Masters_FittingButton : MonoBehaviour
{
    public Masters_FittingRoom.EMode mode
    {
        get
        {
            return mMode;
        }
    }

    [SerializeField]
    Masters_FittingRoom.EMode mMode;

    public Masters_FittingRoom.EPage page
    {
        get
        {
            return mPage;
        }
    }

    [SerializeField]
    Masters_FittingRoom.EPage mPage;

    [SerializeField]
    GameObject normalGO;

    [SerializeField]
    GameObject focusGO;

    public delegate void OnClickHandler(Masters_FittingButton button);

    public OnClickHandler onClick;

    public void SetButtonStatus(bool isFocus)
    {
        // When both visuals are assigned, exactly one of them is active.
        if (normalGO != null)
        {
            normalGO.SetActive(!isFocus);
        }

        if (focusGO != null)
        {
            focusGO.SetActive(isFocus);
        }
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}
