/*
 * On click, deactivates one set of objects and then activates another, so an object listed in both
 * ends up active.
 */
using UnityEngine;

public class DrawingBox_TradeClose : MonoBehaviour
{
    [SerializeField]
    private GameObject[] enableObject = null;

    [SerializeField]
    private GameObject[] disableObject = null;

    private void OnClick()
    {
        for (int j = 0; j < disableObject.Length; j++)
        {
            disableObject[j].SetActive(false);
        }

        for (int i = 0; i < enableObject.Length; i++)
        {
            enableObject[i].SetActive(true);
        }
    }
}
