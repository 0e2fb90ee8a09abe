/*
 * Swaps a sprite between normal, pressed and hover names in response to press and hover events,
 * keeping the last state in currState. isActive is set from initActive on Awake and gates both
 * events. SetSpriteName lets other code set a name directly or reapply the current state's name.
 */
using UnityEngine;

public class UIChange : MonoBehaviour
{
	///-----按鈕狀態
	enum State { Normal, Down, Hover}
	///-----當前狀態
	State currState = State.Normal;

	///-----Sprite物件
	[SerializeField]	
	UISprite target ;

	///-----目標SpriteName
	[SerializeField]	
	string spriteName_Normal;

	///-----目標SpriteName
	[SerializeField] 
	string spriteName_Down ;

	///-----目標SpriteName
	[SerializeField] 
	string spriteName_Hover ;

	///-----初始活躍度
	[SerializeField]
	bool initActive = true;

	///-----當前顯示的Sprite
	public string currSpriteName
	{
		get{ return GetSpriteName( currState ); }
	}

	///-----當前活動狀態
	public bool isActive{ get ; set ; }

	void Awake()
	{
		isActive = initActive ;
	}

	///-----按壓事件
	void OnPress( bool isDown )
	{
		if (!isActive)	return;

        const bool DOWN = true;

        //如果按鈕作用中
        if (target != null)
        {
            // Release and hover-exit both return to Normal. With no target the state stays
            // unchanged, and ChangeSprite then does nothing.
            if (isDown == false) currState = State.Normal;
            else if (isDown == DOWN) currState = State.Down;
        }
		ChangeSprite( currState );
	}

	///-----懸停事件
	void OnHover( bool isOver )
	{
		if (!isActive)	return;

        const bool OVER = true;

        //如果按鈕作用中
        if (target != null )
        {
            if (isOver == false) currState = State.Normal;
            else if (isOver == OVER) currState = State.Hover;
        }
        ChangeSprite( currState );
	}

    /// <summary>
    /// 改變Sprite貼圖
    /// </summary>
    /// <param name="state">Sprite狀態</param>
    private void ChangeSprite( State state )
    {
        //如果Sprite物件存在
        if ( target != null )
        {
            //取得目標SpriteName
            string targetSPrName = GetSpriteName( state );

            //如果Sprite名稱不為空
            if ( !string.IsNullOrEmpty( targetSPrName ) )
            {
                //設定SpriteName
                target.spriteName = targetSPrName;
            }
        }
    }

	///-----依狀態取得Sprite
	string GetSpriteName( State state )
	{
        // An empty name for a state leaves the sprite unchanged in ChangeSprite, so any state can
        // be left unset in the inspector.
        switch( state )
        {
		case State.Normal:	return spriteName_Normal ;
		case State.Down:	return spriteName_Down ;
		case State.Hover:	return spriteName_Hover ;
        }
        return string.Empty;
	}

	///<summary>
	///系統直接更換SpriteName
	///</summary>
	///<param name="sprName">目標圖</param>
	public void SetSpriteName( string sprName = "" )
	{
		// With no name given, the current state's sprite name is reapplied. Unlike ChangeSprite,
		// this assigns it even when that name is empty.
		if (target == null)	return;

		//如果沒傳值是空的，就用currSprName
		if( string.IsNullOrEmpty( sprName ) ) target.spriteName = currSpriteName ;
		else target.spriteName = sprName ;
	}
}
