using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Masters review manager.
/// [新]溫故知新系統
/// </summary>
public class Masters_ReviewManager : MastersPage
{
	
	#region Const
	/// <summary>
	/// Cap on counted correct guesses; reaching it marks the gift as earned. The bar elsewhere
	/// divides by a literal 10f, so both must change together.
	/// </summary>
	private const int MAX_TIMES = 10;
	#endregion
	
	#region SerializeField
	/// <summary>
	/// Gets vote game objects.
	/// 投票遊戲物件群
	/// </summary>
	/// <value>The vote GOs.</value>
	[SerializeField]
	private GameObject voteGOs;
	
	/// <summary>
	/// Gets choice box.
	/// 選擇窗口
	/// </summary>
	/// <value>The choice box.</value>
	[SerializeField]
	private GameObject choiceBox;
	
	/// <summary>
	/// Gets manager fixed game object.
	/// 管理器固定遊戲物件群
	/// </summary>
	/// <value>The manager F GO.</value>
	[SerializeField]
	private GameObject managerFGO;
	
	/// <summary>
	/// Gets score.
	/// 分數群
	/// </summary>
	/// <value>The score.</value>
	[SerializeField]
	private GameObject scoreGO;
	
	/// <summary>
	/// Gets label active name.
	/// 選手名稱
	/// </summary>
	/// <value>The name of the ui lab active.</value>
	[SerializeField]
	private UILabel uiLabActiveName;
	
	/// <summary>
	/// Gets times bar.
	/// 次數長條圖
	/// </summary>
	/// <value>The ui spr times bar.</value>
	[SerializeField]
	private UISprite uiSprTimesBar;
	
	/// <summary>
	/// Gets label times.
	/// 次數標籤
	/// </summary>
	/// <value>The ui lab times.</value>
	[SerializeField]
	private UILabel uiLabTimes;
	
	/// <summary>
	/// Gets gift icon.
	/// 禮物圖示
	/// </summary>
	/// <value>The ui spr get IC on.</value>
	[SerializeField]
	private UISprite uiSprGetICON;
	
	/// <summary>
	/// Gets label score L.
	/// 左方投票率
	/// </summary>
	/// <value>The ui lab score L.</value>
	[SerializeField]
	private UILabel uiLabScoreL;
	
	/// <summary>
	/// Gets label score R.
	/// 右方投票率
	/// </summary>
	/// <value>The ui lab score R.</value>
	[SerializeField]
	private UILabel uiLabScoreR;

	/// <summary>
	/// Gets review boxs.
	/// 獎勵箱
	/// </summary>
	/// <value>The review boxs.</value>
	[SerializeField]
	private Masters_ReviewBox[] reviewBoxs;
	
	/// <summary>
	/// Gets part selector.
	/// 替身右邊取票控制器
	/// </summary>
	/// <value>The part selector.</value>
	[SerializeField]
	private Avatar_PartSelector partSelector;
	
	/// <summary>
	/// Gets effect prefab.
	/// 特效
	/// </summary>
	/// <value>The effect prefab.</value>
	[SerializeField]
	private GameObject effectPrefab;
	
	/// <summary>
	/// The m_ effect GO.
	/// 效果預設物件
	/// </summary>
	private GameObject m_EffectGO;
	#endregion
	
	#region private param
	/// <summary>
	/// The correct count.
	/// 累計投對次數
	/// </summary>
	private int currTimes = 0;
	
	/// <summary>
	/// The left ballot.
	/// 左邊投票資料
	/// </summary>
	private S_MastersBallot ballot_L;
	
	/// <summary>
	/// The right ballot.
	/// 右邊投票資料
	/// </summary>
	private S_MastersBallot ballot_R;
	
	/// <summary>
	/// The ballot datas ready.
	/// 投票資料完成
	/// </summary>
	private bool ballotDatasReady = false;
	#endregion
	
	/// <summary>
	/// The vote prob.
	/// 左邊獲得選票率
	/// </summary>
	private float voteProb_L = 0f;
	
	/// <summary>
	/// The got gift.
	/// 已領取獎勵
	/// </summary>
	private bool gotGift = false;
	
	/// <summary>
	/// The canReturn.
	/// 是否能點擊返回
	/// </summary>
	private bool canReturn = true;
	
	/// <summary>
	/// The particle camera.
	/// 粒子攝影機
	/// </summary>
	private Camera particalCamera;
	
	/// <summary>
	/// The depth.
	/// 攝影機原始深度
	/// </summary>
	private float particalCameraDepth;
	
	private bool isVoteLeft = false;
	
	public override void MastersAwake()
	{
		base.MastersAwake();
		if (particalCamera == null)
			particalCamera = GameObject.Find("ParticleCamera").camera;
		if (particalCamera != null)
			particalCameraDepth = particalCamera.depth;
	}
	
	public override void MastersStart()
	{
		if (reviewBoxs != null)
		{
			int i = 0;
			while (i < reviewBoxs.Length)
			{
				if (reviewBoxs[i] != null)
				{
					reviewBoxs[i].onClick = OnClickBox;
				}
				i++;
			}
		}
		
		ballot_L = null;
		ballot_R = null;
		
		ballotDatasReady = false;

		PostGetEntrants();
		if (SWDApplication.instance.mastersSystem.MastersTmp != null)
			SetActiveName(SWDApplication.instance.mastersSystem.MastersTmp.Name );
	}
	
	public override void OnEnterPage (object obj)
	{
		base.OnEnterPage (obj);

		// Raises the particle camera while this page is shown. Every exit path puts back the depth
		// saved in MastersAwake.
		particalCamera.depth = 5f;
		MapSystem.instance.mapTableSystem.StatusUISwitch(false);
		
		currTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCorrectCount;
		
		// The server counter may exceed the cap or be negative. Clamping keeps the label and bar
		// within 0..MAX_TIMES.
		currTimes = Mathf.Clamp(currTimes, 0, MAX_TIMES);
		
		if (currTimes >= MAX_TIMES)
		{
			// => 顯示
			SetTimes();
			SetGetIcon(true);
			gotGift = true;
		}
		else
		{
			// => 顯示
			float prob = currTimes/10f;
			SetTimes(currTimes);
			SetTimesBar(prob);
			SetGetIcon(false);
		}
		
		if (obj != null)
		{
			// A passed object is used as the left avatar. With null, both sides are dressed from
			// the ballots once they arrive.
			SetAvatarGOL(obj as GameObject);
			if (partSelector != null)
				partSelector.enabled = true;
		}
		else
			SWDApplication.instance.StartCoroutine(SetRoleClothes());
		
		SetAvatarPositionForPage();
	}
	
	public override void QuitFinished()
	{
		base.QuitFinished();
		
		// Puts back the depth saved in MastersAwake, undoing the raise in OnEnterPage.
		particalCamera.depth = particalCameraDepth;

		// 清除替身同一件衣服會有同個人物存在顯示問題
		// 登出 => 刪除所有替身
		if (partSelector != null)
			Destroy(partSelector.avatarGirl);
		// Clears the shared main avatar and restores the player's own wear, hair pieces and hair
		// color, so the contestant's clothes do not carry over.
		SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
		SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);

		// Reset默認衣服貼圖高光
		List<int> wears = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
		for (int i = 0 ; i < wears.Count ; i++)
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(wears[i], false);

		//Reset髮型圖塊
		List<int> salons = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
		for (int i = 0 ; i < salons.Count ; i++)
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(salons[i], false);

		SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
		SWDApplication.instance.avatarSystem.ResetDefaultPosition();
	}
	
	public override GameObject[] GetFadeInGOs ()
	{
		return new GameObject[] {
			voteGOs,
			managerFGO,
		};
	}
	
	public override GameObject[] GetFadeOutGOs ()
	{
		return new GameObject[] {
			voteGOs,
			managerFGO,
			
			choiceBox,
			scoreGO,
		};
	}
	#region UI callback
	public void OnClickReturn()
	{
		if(canReturn)
			SWDApplication.instance.mastersSystem.PrevPage();
	}
	
	#endregion
	#region Avatar
	/// <summary>
	/// Sets the avatar GOL.
	/// 設置活動替身物件
	/// </summary>
	/// <param name="avatarGO">Avatar Game Object</param>
	private void SetAvatarGOL(GameObject avatarGO)
	{
		if (partSelector != null)
		{
			partSelector.avatarGirl = avatarGO;
			// 重置替身拿物件
			partSelector.GetAvatarPart();
		}
	}
	
	/// <summary>
	/// Sets the avatar position for page.
	/// 設定替身頁面位置
	/// </summary>
	private void SetAvatarPositionForPage()
	{
		//主副替身
		SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.75f,-0.95f,1f));
		SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(0.9f,0.9f,1f));
		if (partSelector != null)
		{
			partSelector.SetAvatarPosition(new Vector3(-0.75f,-0.95f,1f));
			// The negative x scale mirrors the left avatar so that both figures face each other.
			partSelector.SetAvatarScale(new Vector3(-0.9f,0.9f,1f));
		}
	}
	
	/// <summary>
	/// Sets the role clothes.
	/// 設置角色上衣
	/// </summary>
	/// <returns>The role clothes.</returns>
	private IEnumerator SetRoleClothes()
	{
		// Polls once per frame until ReceiveGetEntrants has stored both the left and the right
		// ballot.
		while(!ballotDatasReady)
			yield return 0;
		
		if (partSelector != null)
		{
			if (ballot_L != null)
			{
				partSelector.RemoveAllWear();
				//Wear
				if (ballot_L.sWearID != null)
				{
					//預設為半身裝用
					SWDApplication.instance.avatarSystem.SetTmpPart( ENUM_WearPosition.ENUM_WearPosition_8 , 0 );
					// Positions 8, 9 and 14 are reset to 0 first, so a part left from the previous
					// contestant does not stay when the new ballot has none there.
					SWDApplication.instance.avatarSystem.SetTmpPart( ENUM_WearPosition.ENUM_WearPosition_9 , 0 );
					SWDApplication.instance.avatarSystem.SetTmpPart( ENUM_WearPosition.ENUM_WearPosition_14 , 0 );
					for (int i = 0 ; i < ballot_L.sWearID.Length ; i++)
					{
						S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(ballot_L.sWearID[i]);
						if (clothesTmp == null)
							continue ;
						
						if (clothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
							SWDApplication.instance.avatarSystem.SetTmpPart(clothesTmp.WearPosition,clothesTmp.GUID);
						
						if (clothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
							SWDApplication.instance.avatarSystem.SetTmpPart(clothesTmp.WearPosition,clothesTmp.GUID);
						
						if (clothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
							SWDApplication.instance.avatarSystem.SetTmpPart(clothesTmp.WearPosition,clothesTmp.GUID);
					}
					
					// Textures are applied only after the temporary parts are set from the whole
					// list.
					for (int i = 0 ; i < ballot_L.sWearID.Length ; i++)
						partSelector.SetPartTexture(ballot_L.sWearID[i],true);
				}
				//Salon
				if (ballot_L.sSalonID != null)
				{
					for (int i = 0; i < ballot_L.sSalonID.Length; i++) 
						partSelector.SetPartTexture (ballot_L.sSalonID [i], true);
				}
				//Hair Color
				partSelector.SetHairColor( ballot_L.iHairColor );
			}
			else
			{
				SWDApplication.UniWarningDebug("Warning:左邊投票資料空值!");
				// Missing data puts back the camera depth before leaving, the same as QuitFinished
				// does.
				particalCamera.depth = particalCameraDepth;
				SWDApplication.instance.mastersSystem.PrevPage();
			}
		}
		else
		{
			SWDApplication.UniErrorDebug("ERROR:左邊替身控制實例空值!");
		}

		// ===========================================
		// ==================== 右邊
		// ===========================================
		if (ballot_R != null)
		{
			SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
			//Wear
			if (ballot_R.sWearID != null)
			{
				//預設為半身裝用
				SWDApplication.instance.avatarSystem.SetTmpPart( ENUM_WearPosition.ENUM_WearPosition_8 , 0 );
				SWDApplication.instance.avatarSystem.SetTmpPart( ENUM_WearPosition.ENUM_WearPosition_9 , 0 );
				SWDApplication.instance.avatarSystem.SetTmpPart( ENUM_WearPosition.ENUM_WearPosition_14 , 0 );
				for (int i = 0 ; i < ballot_R.sWearID.Length ; i++)
				{
					S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(ballot_R.sWearID[i]);
					if (clothesTmp == null)
						continue ;
					
					if (clothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
						SWDApplication.instance.avatarSystem.SetTmpPart(clothesTmp.WearPosition,clothesTmp.GUID);
					
					if (clothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
						SWDApplication.instance.avatarSystem.SetTmpPart(clothesTmp.WearPosition,clothesTmp.GUID);
					
					if (clothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
						SWDApplication.instance.avatarSystem.SetTmpPart(clothesTmp.WearPosition,clothesTmp.GUID);
				}
				for (int i = 0 ; i < ballot_R.sWearID.Length ; i++)
					SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ballot_R.sWearID[i],true);
			}
			//Salon
			if (ballot_R.sSalonID != null)
			{
				for (int i = 0; i < ballot_R.sSalonID.Length; i++) 
				{
					SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ballot_R.sSalonID[i],true);
				}
			}
			//Hair Color
			SWDApplication.instance.avatarSystem.PartSelector.SetHairColor( ballot_R.iHairColor );
		}
		else
		{
			SWDApplication.UniWarningDebug("Warning:右邊投票資料空值!");
			particalCamera.depth = particalCameraDepth;
			SWDApplication.instance.mastersSystem.PrevPage();
		}
		SWDApplication.ReleaseUnusedMemory();
	}
	#endregion
	
	#region Set UI
	/// <summary>
	/// Sets the name of the active.
	/// 設置活動名稱
	/// </summary>
	/// <param name="aName">A name.</param>
	public void SetActiveName(string aName)
	{
		if (uiLabActiveName != null)
			uiLabActiveName.text = aName;
	}
	
	/// <summary>
	/// Sets the times bar.
	/// 設置次數長條圖
	/// </summary>
	/// <param name="prob">Prob.</param>
	public void SetTimesBar(float prob)
	{
		prob = Mathf.Clamp(prob,0f,1f);
		if (uiSprTimesBar != null)
			uiSprTimesBar.fillAmount = prob;
	}
	
	/// <summary>
	/// Sets the times.
	/// 設置次數標籤
	/// </summary>
	/// <param name="times">Times.</param>
	public void SetTimes(int times)
	{
		if (uiLabTimes != null)
			uiLabTimes.text = times + " / " + MAX_TIMES;
	}
	
	public void SetTimes()
	{
		if (uiLabTimes != null)
			uiLabTimes.text = SentenceManager.GetSystemSentence(7005);
	}
	
	/// <summary>
	/// Sets the get icon.
	/// 設置禮物
	/// </summary>
	/// <param name="got">If set to <c>true</c> got.</param>
	public void SetGetIcon(bool got)
	{
		if (uiSprGetICON != null)
			uiSprGetICON.spriteName = (got) ? "GiftPic_Done" : "GiftPic";
	}
	
	/// <summary>
	/// Sets the score.
	/// 設置分數
	/// </summary>
	/// <param name="scoreL">Score L.</param>
	/// <param name="scoreR">Score R.</param>
	public void SetScore(int scoreL, int scoreR)
	{
		if (uiLabScoreL != null)
			uiLabScoreL.text = scoreL.ToString() + "%";
		
		if (uiLabScoreR != null)
			uiLabScoreR.text = scoreR.ToString() + "%";
	}
	
	public void SetBoxContent()
	{
		SWDApplication.UniWarningDebug("看能得到什麼訊息再決定。");
	}
	#endregion
	
	#region UI Callback
	private void OnClickBox(int id)
	{
		
		PostGiftDecide(id);
	}
	
	public void OnClickVoteL()
	{
		PostVoteDecide(true);
	}
	
	public void OnClickVoteR()
	{
		PostVoteDecide(false);
	}
	#endregion
	
	#region Net
	private int GetPower(S_Clothes_Tmp clothesTmp)
	{
		if (clothesTmp == null)
			return 0;
		
		// Only wear positions 0..18 are looked up in the upgrade table. Anything else gives power
		// 0.
		if ((int)clothesTmp.WearPosition < 0 || (int)clothesTmp.WearPosition > 18)
			return 0;
		
		S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData((int)clothesTmp.WearPosition);
		if (upgradeTmp == null)
			return 0;
		
		return upgradeTmp.GetQualityValue(ENUM_QualityType.ENUM_QualityType_0);
	}
	
	/// <summary>
	/// Posts the get entrants.
	/// 發送取得參賽者2筆資料請求
	/// </summary>
	private void PostGetEntrants()
	{
		JsonSlot_Masters.Vote(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(),
		                      ENUM_MastersVoteType.ENUM_MastersVoteType_Ballot, ENUM_MastersBallotGrid.ENUM_MastersBallotGrid_Left, 0);
	}
	
	/// <summary>
	/// Receives the get entrants.
	/// 收到左右投票資料
	/// </summary>
	/// <param name="ballot">Ballot.</param>
	public void ReceiveGetEntrants(S_MastersBallot ballot)
	{
		if (ballot == null)
			return;
		
		// Index 0 fills the left ballot and 1 fills the right. Any other index is ignored.
		switch(ballot.iIndex)
		{
		case 0: ballot_L = ballot; break;
		case 1: ballot_R = ballot; break;
		default:
			break;
		}
		
		if (ballot_L != null && ballot_R != null)
			ballotDatasReady = true;
	}
	
	/// <summary>
	/// Posts the vote decide.
	/// 發送選擇請求
	/// </summary>
	/// <param name="isLeft">If set to <c>true</c> is left.</param>
	private void PostVoteDecide(bool isLeft)
	{
		// With either ballot missing, no vote is sent. The pair is requested again instead.
		if (ballot_L == null || ballot_R == null)
		{
			PostGetEntrants();
			return;
		}
		
		isVoteLeft = isLeft;

		ENUM_MastersBallotGrid grid = (isLeft) ? ENUM_MastersBallotGrid.ENUM_MastersBallotGrid_Left : ENUM_MastersBallotGrid.ENUM_MastersBallotGrid_Right;
		int roleDBFID = (isLeft) ? ballot_L.iRoleID : ballot_R.iRoleID;
		
		
		
		// The player's own vote is added to the side they picked before the server replies.
		// Example: L=30, R=69, vote left gives lv=31 and a total of 100, so 31%.
		int lv = ballot_L.iVotes + ((isLeft)?1:0);
		
		// The +1 in the denominator counts the player's vote, so the total is never zero even when
		// both sides have no votes.
		voteProb_L = (float)lv/(float)(ballot_L.iVotes + ballot_R.iVotes + 1);
		
		voteProb_L *= 100;
		
		// Both ballots are cleared after the share is computed, so SetRoleClothes waits for a
		// fresh pair instead of dressing the avatars in the old contestants.
		ballot_L = null;
		ballot_R = null;

		ballotDatasReady = false;
		
		JsonSlot_Masters.Vote(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(),
		                      ENUM_MastersVoteType.ENUM_MastersVoteType_Vote, grid, roleDBFID);

		SWDApplication.ReleaseUnusedMemory();
	}
	
	/// <summary>
	/// Receives the vote decide.
	/// 收到選擇回覆
	/// </summary>
	public void ReceiveVoteDecide(bool isGift)
	{
		bool correct = false;
		int tmpTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCorrectCount;


		int scoreL = 0;
		int scoreR = 0;
		
		// A guess counts as correct only when the server's counter rose above the cached value.
		// Otherwise the counter is just refreshed.
		if (tmpTimes > currTimes)
			correct = true;
		currTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCorrectCount;

		scoreL = Mathf.RoundToInt(voteProb_L);
		scoreL = Mathf.Clamp(scoreL,0,100);
		// The right share is the complement, so the two labels always sum to 100. Example: 31
		// gives 69.
		scoreR = 100 - scoreL;
		
		if (!gotGift) 
		{
			float prob = currTimes/10f;
			SetTimes(currTimes);
			SetTimesBar(prob);
		}

		SetScore(scoreL, scoreR);
		
		if (voteGOs != null)
			voteGOs.SetActive(false);
		if (scoreGO != null)
			scoreGO.SetActive(true);
		
		if (correct)
			PlayEffect();
		
		// Returning is blocked from here until ChangeNewEntrants finishes and sets it true again.
		canReturn = false;
		SWDApplication.instance.StartCoroutine(YieldCheckGift(isGift));
	}
	
	/// <summary>
	/// Plaies the effect.
	/// 特效撥放
	/// </summary>
	private void PlayEffect()
	{
		// Spawns the effect on whichever avatar the player voted for, as recorded in
		// PostVoteDecide.
		Vector3 avatarPos = (isVoteLeft) ? partSelector.GetAvatarPostion() : SWDApplication.instance.avatarSystem.GetAvatarPostion();
		if (effectPrefab != null)
			m_EffectGO = Instantiate(effectPrefab, avatarPos, Quaternion.identity) as GameObject;
	}
	
	/// <summary>
	/// Yields the check gift.
	/// 延遲取得獎勵
	/// </summary>
	/// <returns>The check gift.</returns>
	private IEnumerator YieldCheckGift(bool isGift)
	{
		// Leaves the vote result on screen for two seconds before moving on.
		yield return new WaitForSeconds(2f);
		
		// Without a gift, new contestants slide in directly. With one, the boxes are closed and
		// the choice window fades in.
		if (!isGift) 
		{
			SWDApplication.instance.StartCoroutine(ChangeNewEntrants());
		}
		else if (isGift)
		{
			CloseRewardBoxs();
			UIFade.FadeInFadeOut(choiceBox, null, null);
		}
		
		// The correct-guess effect lasts only as long as this delay.
		if (m_EffectGO != null)
			Destroy(m_EffectGO);
		
	}

	/// <summary>
	/// Closes the reward boxs.
	/// 關閉獎勵盒
	/// </summary>
	private void CloseRewardBoxs()
	{
		int i = 0;
		while(i < reviewBoxs.Length)
		{
			if (reviewBoxs[i] != null)
				reviewBoxs[i].SetBoxClose();
			i++;
		}
	}
	
	/// <summary>
	/// Posts the gift decide.
	/// 發送領取獎勵請求
	/// </summary>
	/// <param name="guid">Guid.</param>
	private void PostGiftDecide(int guid)
	{
		JsonSlot_Masters.VoteReward(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(),
			(ENUM_MastersVoteRewardGrid)guid);
	}
	
	/// <summary>
	/// Receives the gift decide.
	/// 收到領取獎勵回覆
	/// </summary>
	/// <param name="choosed">Choosed.</param>
	/// <param name="sRewardGUIDs">S reward GU ID.</param>
	public void ReceiveGiftDecide(int choosed, int[] sRewardGUIDs)
	{
		// The counter is read again after the reward is given, and the gift state is set once it
		// reaches the cap.
		currTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCorrectCount;
		currTimes = Mathf.Clamp(currTimes, 0, MAX_TIMES);
		
		if (currTimes >= MAX_TIMES)
		{
			// => 顯示
			SetTimes();
			SetGetIcon(true);
			gotGift = true;
			SetTimesBar(1f);
		}
		
		
		// 接收到4件物品，要先分辨哪些是替身用品，其餘的是祕密道具
		// 1. 開獎勵箱
		// 2. 改圖
		
		if (sRewardGUIDs != null && reviewBoxs != null)
		{
			// Reward i is shown in box i. The box at index choosed is the opened one and the
			// others only reveal their contents.
			for (int i = 0 ; i < sRewardGUIDs.Length ; i++)
			{
				if (reviewBoxs[i] == null)
					continue;
				
				S_Reward_Tmp rewardTmp = GameDataDB.RewardDB.GetData(sRewardGUIDs[i]);
				if (rewardTmp == null)
					continue;
				
				bool open = (choosed == i);
				
				
				//-- 找道具
				if (rewardTmp.ClothesGUID != 0)
				{
					S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(rewardTmp.ClothesGUID);
					int power = 0;
					if (clothesTmp != null)
					{
						UIAtlas atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
						string iconKey = string.Empty;
						
						if (atlas != null)
						{
							BetterList<string> spriteList = atlas.GetListOfSprites();
							
							int c = 0;
							// Takes the first sprite whose name contains the icon path. If none
							// matches, the key stays empty.
							while(c < spriteList.size)
							{
								if (spriteList[c].Contains(clothesTmp.IconPath))
								{
									iconKey = spriteList[c];
									break;
								}
								c++;
							}

						}
						
						power = GetPower(clothesTmp);

						reviewBoxs[i].SetBoxOpen(open, power, iconKey, atlas);
					}
				}
				
				else if (rewardTmp.ItemGUID != 0)
				{
					S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(rewardTmp.ItemGUID);
					if (itemTmp != null)
					{
						UIAtlas atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
						
						reviewBoxs[i].SetBoxOpen(open, itemTmp.IconSprite, atlas, rewardTmp.ItemCount);
					}
				}
				
				else if (rewardTmp.Diamond > 0) 
					reviewBoxs[i].SetBoxOpen(open, rewardTmp.Diamond, "Icon_Gem");
				
				else if (rewardTmp.AP > 0) 
					reviewBoxs[i].SetBoxOpen(open, rewardTmp.AP, "Icon_Energy");
				
				else if (rewardTmp.Exp > 0) 
					reviewBoxs[i].SetBoxOpen(open, rewardTmp.Exp, "Icon_Exp");
				
				else if (rewardTmp.Money > 0) 
					reviewBoxs[i].SetBoxOpen(open, rewardTmp.Money, "Icon_Money");
			}
		}
		
		// The choice window fades out after a delay, then new contestants are loaded.
		SWDApplication.instance.StartCoroutine(YieldReset());
	}
	
	/// <summary>
	/// Yields the reset.
	/// </summary>
	/// <returns>The reset.</returns>
	private IEnumerator YieldReset()
	{
		yield return new WaitForSeconds(2f);

		UIFade.FadeOutFadeIn(choiceBox, null, OnGiftWindowFadeOut);
	}

	/// <summary>
	/// Raises the gift window fade out event.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void OnGiftWindowFadeOut(object obj)
	{
		SWDApplication.instance.StartCoroutine(ChangeNewEntrants());
	}
	
	/// <summary>
	/// Changes the new entrants.
	/// 替換新參賽者
	/// </summary>
	/// <returns>The new entrants.</returns>
	private IEnumerator ChangeNewEntrants()
	{
		// ==========================================
		// =============== 隱藏投票選鈕
		// ==========================================
		if (voteGOs != null)
			voteGOs.SetActive(false);
		if (scoreGO != null)
			scoreGO.SetActive(false);
		
		Vector3 initPosL = partSelector.GetAvatarPostion();
		// Both avatars slide two units outward, left to the left and right to the right, before
		// their clothes change.
		Vector3 destPosL = initPosL - new Vector3(2f,0f,0f);
		Vector3 initPosR = SWDApplication.instance.avatarSystem.PartSelector.GetAvatarPostion();
		Vector3 destPosR = initPosR + new Vector3(2f,0f,0f);
		
		float timer = 0f;
		while(timer < 1f)
		{
			// At three times per second, each slide lasts about a third of a second. Lerp clamps
			// the last step to the end point.
			timer += Time.deltaTime * 3f;
			Vector3 currPosL = Vector3.Lerp(initPosL, destPosL, timer);
			partSelector.SetAvatarPosition(currPosL);
			
			Vector3 currPosR = Vector3.Lerp(initPosR, destPosR, timer);
			SWDApplication.instance.avatarSystem.PartSelector.SetAvatarPosition(currPosR);
			yield return 0;
		}
		
		// Waits here until both new ballots have arrived and been applied, then slides the avatars
		// back.
		yield return SWDApplication.instance.StartCoroutine(SetRoleClothes());
		
		timer = 0f;
		while(timer < 1f)
		{
			timer += Time.deltaTime * 3f;
			Vector3 currPosL = Vector3.Lerp(destPosL, initPosL, timer);
			partSelector.SetAvatarPosition(currPosL);
			
			Vector3 currPosR = Vector3.Lerp(destPosR, initPosR, timer);
			SWDApplication.instance.avatarSystem.PartSelector.SetAvatarPosition(currPosR);
			yield return 0;
		}
		
		// === 顯示投票選鈕
		if (voteGOs != null)
			voteGOs.SetActive(true);
		
		// Returning is allowed again only once the new pair is in place.
		canReturn = true;
	}
	#endregion
	
}
