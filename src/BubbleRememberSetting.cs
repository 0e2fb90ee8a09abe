/*
 * Holds the memory game's prefabs, sounds, atlas and level table, and supplies random content.
 * GetLevelData picks a level with the index clamped into the array. GetSpriteNameGroup draws
 * distinct picture names in pairs, and the GetCard methods clone the card prefabs.
 * RandomGetEffect_P and RandomGetEffect_N pick an effect type by weight from the PositiveSwitch
 * and NegativeSwitch arrays, which are assigned through their setters.
 */
using System.Collections.Generic;
using UnityEngine;

//! 泡泡記憶設定腳本
public class BubbleRememberSetting : MonoBehaviour
{
	[SerializeField] BubbleRememberCard m_CardNull_P;		//!< NULL翻牌 - Posive

	[SerializeField] BubbleRememberCard m_CardNull_N;		//!< NULL翻牌 - Negative
	
	[SerializeField] BubbleRememberCard cardTemplet;		//!< 翻牌實例

	/// <summary>
	/// Atlas the card pictures come from. When unset, a default atlas is loaded on first use.
	/// </summary>
	[SerializeField] UIAtlas uiAtBase;						//!< 圖集
	
	[SerializeField] float tipTime = .5f;					//!< 提示時間

	[SerializeField] GameObject successEffectGO;			//!< 過關時的效果
	[SerializeField] AudioClip successClip;					//!< 過關時的音效
	[SerializeField] AudioClip failureClip;					//!< 失敗 - 音效

	[SerializeField] BubbleRememberLevel[] m_Levels;		//!< 關卡設定資料
	[SerializeField] float floating = 100f;					//!< 底分浮動

	//----  ----  ----  ----  ----  ----

	public GameObject SuccessEffectGO { get { return successEffectGO; } }

	public AudioClip SuccessClip { get { return successClip; } }

	public AudioClip FailureClip { get { return failureClip; } }

	public float TipTime { get { return tipTime; } }

	/// <summary>
	/// Weight table for RandomGetEffect_P; entry i maps to effect type i + 1.
	/// </summary>
	public GameEffectBallSwitch[] PositiveSwitch { get; set; }
	
	/// <summary>
	/// Weight table for RandomGetEffect_N; entry i maps to effect type i + 5.
	/// </summary>
	public GameEffectBallSwitch[] NegativeSwitch { get; set; }

	public float Floating {
		get
		{
			return floating;
		}
	}

	//*@brief 取得關卡設定
	public BubbleRememberLevel GetLevelData(EGameStageLevel level)
	{
		if (m_Levels==null || m_Levels.Length==0)
		{
			return null;
		}
		int index = (int)(level);
		// Out-of-range levels use the nearest entry: with 3 levels, index 5 gives entry 2 and
		// index -1 gives entry 0.
		index = Mathf.Clamp(index, 0, m_Levels.Length-1);	//!< 避免超出陣列
		return m_Levels[index];
	}

	//*@brief 取得圖片名字群組
	public List<string> GetSpriteNameGroup(int count, UIAtlas uiAt = null)
	{
		List<string> list = new List<string>();
		// Each pass picks a name not yet in the list and adds it twice, so count 2 gives A, A, B,
		// B. Once the atlas runs out of names, empty strings are added.
		for (int i = 0; i < count; i++)
		{
			var name = GetSpriteNameRandom(list.ToArray());
			list.Add(name);
			list.Add(name);
		}
		return list;
	}

	//*@brief 隨機取得圖片名字
	string GetSpriteNameRandom(string[] exclude = null)
	{
		// 沒有設置圖集，則載入預設圖集
		if (uiAtBase == null)
		{
			// The loaded default is kept in uiAtBase, so later calls reuse it.
			uiAtBase = ResourceManager.Instance.GetUI("Game_AvatarIcon");
		}
		
		if (uiAtBase == null)
		{
			return string.Empty;
		}

		BetterList<string> boss_ListSprites = null;

		if (uiAtBase != null)
		{
			boss_ListSprites = uiAtBase.GetListOfSprites();
		}

		List<string> spritesDB = new List<string>();
		List<string> spritesDB_Exclude = new List<string>();

		if (exclude != null)
		{
			spritesDB_Exclude = new List<string>(exclude);
		}

		if (boss_ListSprites != null)
		{
			for (int i = 0; i < boss_ListSprites.size; i++)
			{
				if (spritesDB_Exclude.Contains(boss_ListSprites[i]))
				{
					continue;
				}
				spritesDB.Add(boss_ListSprites[i]);
			}		
		}

		if (spritesDB.Count > 0)
		{
			return spritesDB[UnityEngine.Random.Range(0, spritesDB.Count)];
		}
		return string.Empty;
	}

	//*@brief 取得NULL牌 - Positive
	public BubbleRememberCard GetCardNull_P()
	{
		if (m_CardNull_P == null)
		{
			return null;
		}
		// Returns a new clone on each call, and the caller owns the created GameObject. The result
		// is null if the prefab has no BubbleRememberCard.
		GameObject go = Instantiate(m_CardNull_P.gameObject) as GameObject;
		return go.GetComponent<BubbleRememberCard>();
	}

	//*@brief 取得NULL牌 - Negative
	public BubbleRememberCard GetCardNull_N()
	{
		if (m_CardNull_N == null)
		{
			return null;
		}
		GameObject go = Instantiate(m_CardNull_N.gameObject) as GameObject;
		return go.GetComponent<BubbleRememberCard>();
	}

	//*@brief 取得範本 - 翻牌卡
	public BubbleRememberCard GetCardTemplet(string sprName)
	{
		if (cardTemplet == null)
		{
			return null;
		}
		// Clones the template and sets its picture when the clone has a BubbleRememberCard.
		GameObject go = Instantiate(cardTemplet.gameObject) as GameObject;
		BubbleRememberCard rememberCard = go.GetComponent<BubbleRememberCard>();
		if (rememberCard != null)
		{
			rememberCard.SetPicture(sprName);
		}
		return rememberCard;
	}

	//! 隨機取得結果 - Posive
	public EGameEffectType RandomGetEffect_P()
	{
		List<GameEffectBallSwitch> positiveSwitch = new List<GameEffectBallSwitch>();

		if (PositiveSwitch != null)
		{
			for (int i = 0; i < PositiveSwitch.Length; i++)
			{
				if (PositiveSwitch[i] == null)
				{
					continue;
				}
				// Entries with negative weight are left out; zero-weight entries stay in the list
				// but can never be drawn.
				if (PositiveSwitch[i].weights >= 0)
				{
					// Writes the effect type, taken from the entry's array position, back into the
					// shared switch object.
					PositiveSwitch[i].effectType = (EGameEffectType)(i + 1);		// +1 不是指"None"的類別
					positiveSwitch.Add(PositiveSwitch[i]);
				}
			}
		}
		EGameEffectType result = EGameEffectType.NULL;
		int weights = 0;
		for (int i = 0; i < positiveSwitch.Count; i++)
		{
			weights += positiveSwitch[i].weights;
		}

		// Weighted draw: weights 2, 0, 3 sum to 5. A roll of 3 passes the first entry (3 - 2 = 1),
		// skips the zero entry and lands on the third. With a total of 0, no entry matches and
		// NULL is returned.
		int random = UnityEngine.Random.Range(0, weights);
		for (int i = 0; i < positiveSwitch.Count; i++)
		{
			if (random < positiveSwitch[i].weights)
			{
				result = positiveSwitch[i].effectType;
				break;
			}
			random -= positiveSwitch[i].weights;
		}
		return result;
	}

	//! 隨機取得結果 - Negative
	public EGameEffectType RandomGetEffect_N()
	{
		List<GameEffectBallSwitch> negativeSwitch = new List<GameEffectBallSwitch>();
		if (NegativeSwitch != null)
		{
			for (int i = 0; i < NegativeSwitch.Length; i++)
			{
				if (NegativeSwitch[i] == null)
				{
					continue;
				}
				if (NegativeSwitch[i].weights >= 0)
				{
					// Same weighted draw as RandomGetEffect_P, except array entry 0 maps to effect
					// type 5.
					NegativeSwitch[i].effectType = (EGameEffectType)(i + 5);
					negativeSwitch.Add(NegativeSwitch[i]);
				}
			}
		}
		EGameEffectType result = EGameEffectType.NULL;
		int weights = 0;
		for (int i = 0; i < negativeSwitch.Count; i++)
		{
			weights += negativeSwitch[i].weights;
		}

		int random = UnityEngine.Random.Range(0, weights);
		for (int i = 0; i < negativeSwitch.Count; i++)
		{
			if (random < negativeSwitch[i].weights)
			{
				result = negativeSwitch[i].effectType;
				break;
			}
			random -= negativeSwitch[i].weights;
		}
		return result;
	}
}
