/*
 * Shows or hides its own GameObject as a wheel mask.
 */
using UnityEngine;

public class ActivityWheelMaskOpen : MonoBehaviour
{
    public void OpenMask()
    {
        gameObject.SetActive(true);
    }

    public void CloseMask()
    {
        gameObject.SetActive(false);
    }
}
