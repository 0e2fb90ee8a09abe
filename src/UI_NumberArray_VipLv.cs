/*
 * Number display that shows the player's VIP level from the role system.
 */
using UnityEngine;

public class UI_NumberArray_VipLv : UI_NumberArrayBase
{
    protected override int GetValue()
    {
        return SWDApplication.instance.roleSystem.GetVIPLevel();
    }
}
