using UnityEngine;

/// <summary>
/// Empty behaviour; the success screen has no logic of its own here.
/// </summary>
public class ActivityWheel_RewardSuccessUI : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
