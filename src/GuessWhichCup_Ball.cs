/*
 * Shows one ball: Initial sets the sprite name on the tweened child's UISprite and activates the
 * ball, and JumpBall replays every tweener on that child.
 */
using UnityEngine;

public class GuessWhichCup_Ball : MonoBehaviour
{
    [SerializeField]
    private GameObject m_TweenObj;

    public void Initial(string iSpriteName)
    {
        UISprite _Sprite = m_TweenObj.GetComponent<UISprite>();
        _Sprite.spriteName = iSpriteName;
        this.gameObject.SetActive(true);
    }

    public void JumpBall()
    {
        if (m_TweenObj == null)
            return;

        // Each tweener is rewound before it plays forward, so a repeated jump starts from the
        // first frame.
        UITweener[] _Tweens = m_TweenObj.GetComponents<UITweener>();
        if (_Tweens != null)
        {
            for (int i = 0; i < _Tweens.Length; i++)
            {
                _Tweens[i].ResetToBeginning();
                _Tweens[i].PlayForward();
                _Tweens[i].enabled = true;
            }

            UISprite _Sprite = m_TweenObj.GetComponent<UISprite>();

            Debug.LogWarning("_Sprite : " + _Sprite.spriteName);
        }
    }
}
