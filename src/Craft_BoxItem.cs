/*
 * Recipe box whose focus passes its GUID to the callback; with a null callback it does nothing.
 */
using UnityEngine;
using System;

/// <summary>
/// 合成選項(單一)
/// </summary>
public class Craft_BoxItem : Craft_Box{
    public override void FocuceSwitch( bool iIsFocuce , Action<object> iCallback)
    {
        if (iCallback != null)
        {
            iCallback(m_Content.GUID);
        }
    }
}
