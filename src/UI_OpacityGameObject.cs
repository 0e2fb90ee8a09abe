using UnityEngine;

/// <summary>
/// Fades its own sprite, and every child UISprite, from 0 to 1, or from 1 to 0 when reversed.
/// </summary>
public class UI_OpacityGameObject : MonoBehaviour {

	public float duration = 1f;		//動畫效果秒數

	public bool allChild = false;	//是否也包含子物件

	public bool activeOnEnable = false;	//打開時啟動

	public bool isReverse = false;	//是否反轉由1~0

		
	private UISprite m_sprite;		//自身sprite

	private UISprite[] allSprite;	//子物件sprite

	private float fullOpacity = 1f;	//起始的透明度

	private bool activeOpacity = false;	//啟動動態

	private float timeCount = 0f;	//計時器 - 用來控制時間間隔

	private float returnCount = 0f;	//回傳計時器

	private float calValue = 0f;	//計算出來的該動態產生的改變值

	private float emptyOpacity = 0f;	//空白的透明度

	void Start () 
	{
	}

	void OnEnable () 
	{	
		m_sprite = gameObject.GetComponent<UISprite> ();	//取得自身sprite

		if (this.activeOnEnable) {
			this.ActiveOpacityGameObject (isReverse);
		}
	}

	void Update () 
	{
		if (activeOpacity) {
			// The timer assumes 60 frames per second rather than using deltaTime, so the real fade
			// length scales with frame rate.
			timeCount += 1f / 60f;		//計時器
		
			// calValue is 1/(duration*60) and the timer advances by 1/60, so this fires every
			// frame only when duration is 1 or less. Longer durations step less often and take
			// longer than duration.
			if (timeCount >= calValue) {	//如果計時器累加超過調整的值
				
				if (isReverse) {			//(反轉)透明度下降
					// The color is reset to white on each step, so any tint on these sprites is
					// lost and only alpha is kept.
					if(m_sprite!=null) m_sprite.color = new Color (1f, 1f, 1f, m_sprite.color.a - calValue);		//自身的透明度下降
					for (int i = 0; i < allSprite.Length; i++) {
						allSprite [i].color = new Color (1f, 1f, 1f, allSprite [i].color.a - calValue);
					} 	
				} else {					//透明度上升

					if(m_sprite!=null) m_sprite.color = new Color (1f, 1f, 1f, m_sprite.color.a + calValue);		//自身的透明度上升
					for (int i = 0; i < allSprite.Length; i++) {
						allSprite [i].color = new Color (1f, 1f, 1f, allSprite [i].color.a + calValue);
					} 
				}
		
				timeCount = 0f;				//重置計時器
				returnCount += calValue;	//回傳值上升

				// The fade ends after the steps add up to 1. Alpha is not clamped, so float drift
				// can overshoot slightly.
				if (returnCount >= 1) {		//回傳值達到1時停止
					activeOpacity = false;	//關閉啟動
				}
			}
		}
	}

	public void ActiveOpacityGameObject(bool reverse)	//啟動透明度動態 - 為真代表反轉
	{
		// A call during a running fade is ignored, including one that asks for the opposite
		// direction.
		if (activeOpacity) return;
		
		m_sprite = gameObject.GetComponent<UISprite>();	//取得自身sprite
		// GetComponentsInChildren includes this object's own UISprite, so it is filtered out here
		// and stepped only through m_sprite.
		allSprite = System.Array.FindAll (gameObject.GetComponentsInChildren<UISprite> (), s => s != m_sprite);	//取得所有子物件sprite

		calValue = 1 / (duration * 60);		//透明度的調整值
		returnCount = 0f;	//回傳值歸0
		isReverse = reverse;

		if (reverse) {			//如果反轉
			if(m_sprite!=null) m_sprite.color = new Color (1f, 1f, 1f, fullOpacity);		//開始透明度為不透明
			for (int i = 0; i < allSprite.Length; i++) {
				allSprite [i].color = new Color (1f, 1f, 1f, fullOpacity);
			} 	
		} else {

			if(m_sprite!=null) m_sprite.color = new Color (1f, 1f, 1f, emptyOpacity);	//開始透明度為透明
			for (int i = 0; i < allSprite.Length; i++) {
				allSprite [i].color = new Color (1f, 1f, 1f, emptyOpacity);
			} 	
		}
		timeCount = 0f;
		activeOpacity = true;	//啟動透明度
	}
}
