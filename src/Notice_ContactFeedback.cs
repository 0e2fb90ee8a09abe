/*
 * Shows a line of dialogue in a popup frame after a notice contact attempt, then animates it. The
 * frame fades and scales in over 0.4 seconds, and when the scale tween ends, FadeOut fades it back
 * out. Success picks a random line; failure picks a fixed or a random rest line depending on quest
 * 108.
 */
using UnityEngine;

public class Notice_ContactFeedback : MonoBehaviour 
{
    public UILabel dialogue;

    public GameObject m_Frame;    

    public void ContactFeedback( bool success )
    {
        if( success)
        {
            //接治成功
            int index = UnityEngine.Random.Range(23001, 23006);

            S_Sentence_Tmp tmp = GameDataDB.SentenceDB.GetData(index);
            if (tmp != null)
                dialogue.text = tmp.Sentence;
            else
                dialogue.text = SentenceManager.GetSystemSentence( 36356 );
        }
        else
        {
            //休息
            //檢查金主
            S_Sentence_Tmp tmp2 = null;            
            // Any entry for quest 108 counts, whatever its state.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(108))
            {
                //完成金主引導任務，出現系統白對話
                tmp2 = GameDataDB.SentenceDB.GetData(23106);
                if( tmp2 != null)
                    dialogue.text = tmp2.Sentence;
                else
                    dialogue.text = SentenceManager.GetSystemSentence(36357);
            }
            else
            {
                // Picks 23101 to 23105; 23106 is reached only through the branch above.
                int index = UnityEngine.Random.Range(23101, 23106);

                tmp2 = GameDataDB.SentenceDB.GetData(index);
                if (tmp2 != null)
                    dialogue.text = tmp2.Sentence;
                else
                    dialogue.text = SentenceManager.GetSystemSentence(36358);
            }
        }
        m_Frame.SetActive(true);

        TweenColor tweenColor = m_Frame.GetComponent<TweenColor>();
        if (tweenColor != null)
        {
            DestroyObject(tweenColor);
        }

        tweenColor = m_Frame.AddComponent<TweenColor>();
        tweenColor.from = new Color(1, 1, 1, 0);
        tweenColor.to = new Color(1, 1, 1, 1);
        tweenColor.duration = 0.4f;

        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();

        TweenScale scaleTween = m_Frame.GetComponent<TweenScale>();
        // Adding a new tween component each call means the FadeOut callback from an earlier call
        // does not stay attached to the tween now playing.
        if (scaleTween != null)
        {
            DestroyObject(scaleTween);
        }

        scaleTween = m_Frame.AddComponent<TweenScale>();
        scaleTween.from = new Vector3(0.1f, 0.1f, 0.1f);
        scaleTween.to = new Vector3(1, 1, 1);
        scaleTween.AddOnFinished(FadeOut);
        scaleTween.duration = 0.4f;

        scaleTween.ResetToBeginning();
        scaleTween.PlayForward();
    }

    private void FadeOut()
    {
        TweenColor tweenColor = m_Frame.GetComponent<TweenColor>();
        if (tweenColor != null)
        {
            DestroyObject(tweenColor);
        }

        tweenColor = m_Frame.AddComponent<TweenColor>();
        tweenColor.from = new Color(1, 1, 1, 1);
        tweenColor.to = new Color(1, 1, 1, 0);
        tweenColor.duration = 1.0f;
        // The frame stays fully visible for one second, then fades out over one second.
        tweenColor.delay = 1.0f;

        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();
    }
}
