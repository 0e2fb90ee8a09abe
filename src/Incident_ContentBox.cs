/*
 * Holds one friend slot in the content table: a head sprite, a tick marking an unlocked slot, and
 * a face.
 */
using UnityEngine;

public class Incident_ContentBox : MonoBehaviour
{
    [SerializeField]
    private UISprite uiSprHead;
    [SerializeField]
    private GameObject tickGO;
    public Incident_Face iFace;

    public void SetHead(string sprName)
    {
        if (uiSprHead != null)
            uiSprHead.spriteName = sprName;
    }

    public void SetTick(bool isUnlock)
    {
        if (tickGO != null)
            tickGO.SetActive(isUnlock);
    }
}
