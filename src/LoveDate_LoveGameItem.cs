/*
 * Represents one answer card in the love-date card game. A click, ignored while the game is
 * locked, hides the card back and passes the card to loveGame.AnserQuestion, which replies through
 * AnserSuccess or AnserFail. On success the card's draw depth rises, the card front slides to the
 * question spot, the success picture shows and the card fades out; 1.5 seconds later the next
 * question is asked and the card is destroyed. On failure the card waits 1.5 seconds, asks again
 * and shows its back.
 */
using UnityEngine;
using System.Collections;

public class LoveDate_LoveGameItem : MonoBehaviour 
{
    public UISprite cardBack;
    public UISprite cardFront;
    public UISprite cardItem;
    public Vector3 questionPosition;
    public GameObject anserSuccessPic;
    public UILabel performance;

    public int itemNumber { get; private set;}

    public void SetGameItem(int num)
    { 
        itemNumber = num;
        // The sprite name is built from the number, so the atlas needs a sprite for every card
        // number used.
        cardItem.spriteName = "LoveDateCard_" + num;
    }

    void OnClick()
    {
        if (SWDApplication.instance.loveDateSystem.m_Manager.loveGame.isLock)
            return;

        ShowOrHideCardBack(false);
        SWDApplication.instance.loveDateSystem.m_Manager.loveGame.AnserQuestion(this);
    }

    public void ShowOrHideCardBack(bool enable)
    {
        cardBack.enabled = enable;
    }

    public void AnserSuccess(string strPerformance)
    {
        SWDApplication.instance.soundSetting.PlayEffectSound("171_Right", 1.0f);
        // Raising the depth of all three sprites by 3 draws this card above the others while it
        // moves.
        cardBack.depth = (cardBack.depth + 3);
        cardFront.depth = (cardFront.depth + 3);
        cardItem.depth = (cardItem.depth + 3);
        PerformanceString(strPerformance);
        TweenPosition position = cardFront.gameObject.AddComponent<TweenPosition>();
        position.from = cardFront.gameObject.transform.localPosition;
        // Subtracting this item's local position turns questionPosition into a point in the card's
        // own space: with questionPosition (0, 200) and the item at (150, -50), the front moves to
        // (-150, 250).
        position.to = new Vector3(questionPosition.x - this.gameObject.transform.localPosition.x, questionPosition.y - this.gameObject.transform.localPosition.y, 0);
        position.duration = 0.33f;
        // OpcityItem runs when the 0.33-second slide ends, which chains the fade and then the next
        // question.
        position.AddOnFinished(OpcityItem);
        position.PlayForward();
    }
    
    void OpcityItem()
    {
        anserSuccessPic.gameObject.transform.localPosition = new Vector3(questionPosition.x - this.gameObject.transform.localPosition.x, questionPosition.y - this.gameObject.transform.localPosition.y, 0);
        anserSuccessPic.SetActive(true);
        SWDApplication.instance.soundSetting.PlayEffectSound("173_FavorAbilityUp", 1.0f);
        TweenColor color = cardFront.gameObject.AddComponent<TweenColor>();
        color.from = new Color(1, 1, 1, 1);
        // Only alpha changes, from 1 to 0 over 0.33 seconds.
        color.to = new Color(1, 1, 1, 0.0f);
        color.duration = 0.33f;

        color.AddOnFinished(EndOpcityItem);

        color.PlayForward();
    }

    void EndOpcityItem()
    {        
        StartCoroutine(NextAsk(true));
    }

    /// <summary>
    /// destroyItem true removes a correctly answered card, and false restores its back for another
    /// try. In both cases the next question is asked first.
    /// </summary>
    IEnumerator NextAsk(bool destroyItem)
    {
        yield return new WaitForSeconds(1.5f);
        SWDApplication.instance.loveDateSystem.m_Manager.loveGame.AskQuestion();
        if (destroyItem)
        {
            Destroy(this.gameObject);
        }
        else
        {
            ShowOrHideCardBack(true);
        }
    }

    public void AnserFail(string strPerformance)
    {
        SWDApplication.instance.soundSetting.PlayEffectSound("172_Wrong", 1.0f);
        PerformanceString(strPerformance);
        StartCoroutine(NextAsk(false));
    }

    void PerformanceString(string strPerformance)
    {
        // Both tweens restart from the beginning so that each answer replays the pop-up. The
        // performance label needs TweenScale and TweenColor components.
        performance.gameObject.GetComponent<TweenScale>().ResetToBeginning();
        performance.gameObject.GetComponent<TweenScale>().PlayForward();
        performance.gameObject.GetComponent<TweenColor>().ResetToBeginning();
        performance.gameObject.GetComponent<TweenColor>().PlayForward();
        performance.text = strPerformance;
        performance.gameObject.SetActive(true);
    }
}
