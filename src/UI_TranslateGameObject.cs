/*
 * Slides an object between startPosition and endPosition with an NGUI TweenPosition, optionally
 * when it is enabled. ActiveTranslate limits the end x to half the reference panel width, replaces
 * any existing tween and plays it once with a delay and a duration of at least 0.4 s.
 * PlaySequenceWithAlignX alternates forward and back moves using sequenceCount, and
 * CloseWithAlighX plays the back move only when the last move was forward.
 */
using UnityEngine;

public class UI_TranslateGameObject : MonoBehaviour {
    public float delay = 0.2f;

    public Vector2 startPosition;
    public Vector2 endPosition;
    public float duration;

    public bool activeOnEnable;
    public bool reverse;

    public bool isReverse;
    
    public UIPanel referencePanel;
    
    private float move_x;
    private float move_y;
    
    /// <summary>
    /// Parity counter: even means the next sequence move goes forward, odd means it goes back.
    /// </summary>
    private int sequenceCount;
    
    private TweenPosition m_TWPos;

    void OnEnable()
    {
        if (activeOnEnable)
        {
            ActiveTranslate(reverse);
        }
    }

    public void ActiveTranslate(bool enableReverse)
    {
        if (referencePanel != null)
        {
            // Only end x is limited. For example, with a panel 800 wide, x = 500 becomes 400 and x
            // = -500 becomes -400.
            if (endPosition.x > 0f)
            {
                if (endPosition.x > referencePanel.width / 2f)
                {
                    endPosition = new Vector2(referencePanel.width / 2f, endPosition.y);
                }
            }
            else if (endPosition.x < 0f)
            {
                if (endPosition.x < -(referencePanel.width / 2f))
                {
                    endPosition = new Vector2(-(referencePanel.width / 2f), endPosition.y);
                }
            }
        }


        // Any existing tween is destroyed and a fresh one is added, so each call starts with new
        // settings.
        m_TWPos = gameObject.GetComponent<TweenPosition>();
        if(m_TWPos != null)
        {
            DestroyObject(m_TWPos);
        }
        m_TWPos = gameObject.AddComponent<TweenPosition>();

        if(m_TWPos != null)
        {
            if (enableReverse)
            {
                m_TWPos.from = endPosition;
                m_TWPos.to = startPosition;
            }
            else
            {
                m_TWPos.from = startPosition;
                m_TWPos.to = endPosition;
            }
            // Durations below 0.4 are raised to 0.4, and the field itself keeps the new value.
            if(duration<0.4f)
            {
               duration = 0.4f;
            }
            m_TWPos.duration = duration;
            m_TWPos.style = UITweener.Style.Once;
            m_TWPos.delay=delay;
            m_TWPos.ResetToBeginning();
            m_TWPos.PlayForward();
        }
    }

    public void PlaySequenceWithAlignX(){
       
        // Both x values are set to the current x, so only y animates.
        startPosition = new Vector2(gameObject.transform.localPosition.x, startPosition.y);
        endPosition = new Vector2(gameObject.transform.localPosition.x, endPosition.y);
        
        // The moves alternate: count 0 plays forward, 1 plays back, 2 plays forward again.
        if(sequenceCount % 2 == 0){
            
            ActiveTranslate(false);
            
        }else{
            
            ActiveTranslate(true);
        }

        sequenceCount+=1;
    }

    public void CloseWithAlighX(){

        startPosition = new Vector2(gameObject.transform.localPosition.x, startPosition.y);
        endPosition = new Vector2(gameObject.transform.localPosition.x, endPosition.y);

        // An odd count means the object was last moved forward. Incrementing it here keeps the
        // next PlaySequenceWithAlignX call moving forward.
        if(sequenceCount % 2 != 0){
            sequenceCount+=1;
            ActiveTranslate(true);
        }
    }
}
