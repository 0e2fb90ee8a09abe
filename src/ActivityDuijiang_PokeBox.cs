using UnityEngine;

/// <summary>
/// Grid cell for the poke screen; unlike the draw box, it forwards every click, opened or not.
/// </summary>
public class ActivityDuijiang_PokeBox : MonoBehaviour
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
	
	public delegate void OnClickHandler(ActivityDuijiang_PokeBox box);
	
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

		    // One of two open images is chosen at random each time this is called.
		    int random = UnityEngine.Random.Range(0, 2);

		    if (uiSprBoxBG != null)
		    {
			    uiSprBoxBG.spriteName = (random == 0) ? "Box_open_1" : "Box_open_2";
		    }

			// The button's normal sprite is changed too, otherwise hover and press would bring
			// back the closed image.
			UIButton button = uiSprBoxBG.transform.parent.GetComponent<UIButton>();
			button.normalSprite = (random == 0) ? "Box_open_1" : "Box_open_2";

			break;
		}
	}

	/// <summary> 點擊 </summary>
	
	private void OnClick()
	{
		// No state check here; the screen gets clicks on opened boxes too.
		if (onClick != null)
		{
			onClick(this);
		}
	}
}
