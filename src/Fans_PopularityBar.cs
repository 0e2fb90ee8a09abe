/*
 * Renders two numbers as digit sprites, floats the bar upward, then fades and destroys it.
 * SetMessage writes add into uiSprAdd without alignment and total into uiSprTotal shifted left.
 * Play then runs ExecutePlay on the application object, which moves the bar 200 units up over
 * about 1.33 seconds, waits out the fade and destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

public class Fans_PopularityBar : MonoBehaviour
{


	[SerializeField] UISprite[]			uiSprAdd;
	[SerializeField] UISprite[]			uiSprTotal;

	// 淡出
	[SerializeField] UIPingPong			uiFadeOut;

	private Transform					myTrans;

	#region Public Method

	/// <summary>
	/// 設定訊息
	/// </summary>
	/// <param name="add"></param>
	/// <param name="total"></param>
	public void SetMessage (int add, int total)
	{
		SetNumbers(uiSprAdd, add, EAlign.None);
		SetNumbers(uiSprTotal, total, EAlign.Left);
	}

	/// <summary>
	/// 設定數字
	/// </summary>
	/// <param name="uiSprs"></param>
	/// <param name="number"></param>
	private void SetNumbers (UISprite[] uiSprs, int number, EAlign align = EAlign.None)
	{
		int padingIndex = 0;

		if (null != uiSprs) {

			if (uiSprs.Length >= 2) {

				string sTmp = number.ToString();

				// 屏蔽掉空白的
				padingIndex = uiSprs.Length - sTmp.Length;

                // 數字顛倒過來
                System.Collections.Generic.List<char> chars_tmp = new System.Collections.Generic.List<char>(sTmp.ToCharArray());
                // Reversed so that index 0 holds the units digit: 57 becomes "75", so uiSprs[0]
                // shows 7 and uiSprs[1] shows 5, while slots 2 and 3 are hidden.
                chars_tmp.Reverse();
                sTmp = new string(chars_tmp.ToArray());

				for (int i = uiSprs.Length - 1; i >= 0; i--) {

					if (i >= sTmp.Length) {
						uiSprs[i].gameObject.SetActive(false);
						continue;
					}


					SetNumber(uiSprs[i], sTmp[i]);
				}

			}

			switch (align) {
				default:
				case (EAlign.None):
					break;
				case (EAlign.Left):
					for (int i = 0; i < uiSprs.Length; i++) {
						// Moves every sprite, hidden ones included, 24 units per unused slot; with
						// more digits than sprites padingIndex is negative and the sprites move
						// right instead.
						uiSprs[i].transform.localPosition -= new Vector3(24 * padingIndex, 0, 0);
					}
					break;
				case (EAlign.Right):
					for (int i = 0; i < uiSprs.Length; i++) {
						uiSprs[i].transform.localPosition += new Vector3(24 * padingIndex, 0, 0);
					}
					break;
			}
		}

	}
	
	private void SetNumber (UISprite uiSpr, char number)
	{
		if (null != uiSpr) {
			// The sprite name is the prefix plus the digit character: '7' gives Work_Number_G7.
			uiSpr.spriteName = "Work_Number_G" + (number);
		}
	}

	enum EAlign
	{
		None,
		Left,
		Right,
	}

	#endregion

	#region Method
	/// <summary>
	/// 開始播放
	/// </summary>
	public void Play ()
	{
		myTrans = transform;
		if (null == myTrans) {
			return;
		}

		// Hosted on the application object, so the coroutine does not depend on this component's
		// active state.
		SWDApplication.instance.StartCoroutine(ExecutePlay());
	}

	private IEnumerator ExecutePlay ()
	{
		myTrans.localPosition = new Vector3 (100, -245, 0);
		gameObject.SetActive(true);

		Vector3 initPos = myTrans.localPosition;
		Vector3 destPos = initPos + new Vector3 (0, 200, 0);

		float t = 0f;
		
		while (t < 1f) {
			
			// t grows by 0.75 per second, so the rise to destPos takes about 1.33 s.
			t += Time.deltaTime * 0.75f;
			
			Vector3 pos = Vector3.Lerp(initPos, destPos, t);

			myTrans.localPosition = pos;

			yield return 0;
		}

		// 延展消失動畫
		if (null != uiFadeOut) {
			// The value UIMoveIn returns is used as the wait in seconds before the bar is
			// destroyed.
			yield return new WaitForSeconds(uiFadeOut.UIMoveIn());
		}

		Destroy (gameObject);
	}


	#endregion

}
