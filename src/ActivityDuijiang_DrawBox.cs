using UnityEngine;

/// <summary>
/// A single grid cell; it keeps its own index and passes clicks to the screen only while it is
/// unopened.
/// </summary>
public class ActivityDuijiang_DrawBox : MonoBehaviour
{
	/// <summary> 盒子狀態 </summary>
	
	public enum EState
	{
		/// <summary> 尚未兌獎 </summary>
		
		Yet,
		
		/// <summary> 已經兌獎或已開啟 </summary>
		
		Already,
	}
	
	/// <summary> 激發點擊觸發 </summary>
	
	public delegate void OnClickHandler(ActivityDuijiang_DrawBox box);
	
	public OnClickHandler onClick;

    /// <summary> 禮物盒BackGround背景圖 </summary>
	[SerializeField]
	private UISprite uiSprBoxBG;
    
    /// <summary> 狀態 </summary>
	
	public EState state
	{
		get;
		private set;
	}
	
	/// <summary> 盒子索引 </summary>
	
	public int index
	{
		get;
		set;
	}

	/// <summary> 設置狀態 </summary>
	
	public void SetState(EState state)
	{
		this.state = state;
		
		switch (state)
		{
		case EState.Yet:
			break;

		case EState.Already:

		    // One of two open images is picked at random, so reopening or reloading may show a
		    // different image.
		    int random = UnityEngine.Random.Range(0, 2);

		    if (uiSprBoxBG != null)
		    {
			    uiSprBoxBG.spriteName = (random == 0) ? "Box_open_1" : "Box_open_2";
		    }

			// The parent button's normal sprite is set as well, so the button does not put back
			// the closed image after a hover or press.
			UIButton button = uiSprBoxBG.transform.parent.GetComponent<UIButton>();
			button.normalSprite = (random == 0) ? "Box_open_1" : "Box_open_2";

			break;
		}
	}

	/// <summary> 點擊 </summary>
	
	private void OnClick()
	{
		// Clicks on an opened box are dropped here before they reach the screen.
		switch (state)
		{
		case EState.Yet:
			
			if (onClick != null)
			{
				onClick(this);
			}

            break;
			
		case EState.Already:
			
			break;
		}
	}
}
