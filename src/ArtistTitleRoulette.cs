/*
 * Turns drag gestures on a roulette into turn requests and animates its rotation. OnDrag ignores
 * deltas shorter than 9.5 and reports Retreat through onTurn when x plus y is positive, and
 * Forward otherwise. ExecuteTurn tweens the z rotation with iTween and marks quest 122
 * accomplished if the player holds it and it is not yet accomplished; SetAngle sets the angle at
 * once.
 */
using UnityEngine;

public class ArtistTitleRoulette : MonoBehaviour
{
    public delegate void OnTurnHandler(ArtistTitleSystem.ETurnDirect direct);

    public OnTurnHandler onTurn;

    private void OnDrag(Vector2 delta)
    {
        if (onTurn == null)
        {
            return;
        }

        if (delta.magnitude < 9.5f)
        {
            return;
        }

        if (delta.x + delta.y > 0)
        {
            onTurn(ArtistTitleSystem.ETurnDirect.Retreat);
        }
        else
        {
            onTurn(ArtistTitleSystem.ETurnDirect.Forward);
        }
    }

    public void ExecuteTurn(float angle, float process)
    {
        var go = base.gameObject;

        iTween.RotateTo(go, new Vector3(0, 0, angle), process);

        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(122) &&
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[122].emState !=
            ENUM_QuestState.ENUM_QuestState_Accomplish)
        {
            JsonSlot_Quest.SetQuest(122, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
        }
    }

    public void SetAngle(float angle)
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }
}
