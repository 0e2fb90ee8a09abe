/*
 * Number display that shows the player's role level from the role system.
 */
using UnityEngine;

public class UI_NumberArray_RoleLv : UI_NumberArrayBase
{
    protected override int GetValue()
    {
        return SWDApplication.instance.roleSystem.GetRole_Level();
    }
}
