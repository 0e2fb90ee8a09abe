/*
 * Forwards a click to one of three tempDataSystem calls on SWDApplication.instance, chosen by the
 * function field.
 */
using UnityEngine;
using System.IO.Compression;

public class ZALRANEXOnClickEvent : MonoBehaviour
{
    public enum ZALRANEXFunction
    {
        SSGFBLogin,
        ZALRANEXService,
        ZALRANEXPayment
    }

    /// <summary>
    /// Set per object; as a public field it can be chosen in the Unity Inspector.
    /// </summary>
    public ZALRANEXFunction function;
    public GameObject callbackObject;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        // A value outside the three named members matches no case, so nothing is called.
        switch (function)
        {
            case ZALRANEXFunction.SSGFBLogin:
                SWDApplication.instance.tempDataSystem.callFBLogin();
                break;
            case ZALRANEXFunction.ZALRANEXService:
                SWDApplication.instance.tempDataSystem.callService();
                break;
            case ZALRANEXFunction.ZALRANEXPayment:
                SWDApplication.instance.tempDataSystem.callPayment();
                break;
        }
    }

}
