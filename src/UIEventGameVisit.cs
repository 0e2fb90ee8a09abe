/*
 * VisitBase is the abstract base for visit-event handlers. Each subclass exposes its serialized
 * visit type, supplies enter and repeat dialog lines, and toggles its own objects. Enter dialog is
 * read from consecutive sentence IDs until the first missing one: Visit_AppearPlayer and
 * Visit_Friend start at 18001, the other three subclasses at 18041. Every subclass returns null
 * for repeat dialog. Visit_Leaderboard keeps the target role and friend-full flag from entry for
 * its invite button.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class VisitBase : MonoBehaviour {
	[SerializeField]
	private ENUM_VisitType	m_VisitType;
	
	/// <summary>
	/// Set only in the inspector; exposed read-only.
	/// </summary>
	public ENUM_VisitType visitType {get {return m_VisitType;}}

	public abstract string[] GetEnterDialogContent (S_VisitData visitData);
	public abstract string[] GetRepeatDialogContent (S_VisitData visitData);
	public abstract void GOSwitch(bool sw);
}

public class Visit_AppearPlayer : VisitBase {
	public override string[] GetEnterDialogContent (S_VisitData visitData) {

		int startIndex = 18001;
		List<string> stringArrayTmp = new List<string>();

		// If 18001–18003 exist and 18004 is missing, three lines are returned. If the start ID
		// itself is missing, the result is an empty array.
		while(true) {
			S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData (startIndex);

			if (data == null) {
				break;
			}

			stringArrayTmp.Add(data.Sentence);
			startIndex++;
		}

		return stringArrayTmp.ToArray();
	}
	
	public override string[] GetRepeatDialogContent (S_VisitData visitData) {

		// Returns null rather than an empty array, so callers must check.
		return null;
	}
	
	public override void GOSwitch(bool sw) { }
}

public class Visit_Friend : VisitBase {
	[SerializeField]
	private GameObject		m_ButtonGO;
	[SerializeField]
	private GameObject		m_FriendList;

	public override string[] GetEnterDialogContent (S_VisitData visitData) {

		int startIndex = 18001;
		List<string> stringArrayTmp = new List<string>();
		
		while(true) {
			S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData (startIndex);
			
			if (data == null) {
				break;
			}
			
			stringArrayTmp.Add(data.Sentence);
			startIndex++;
		}
		
		return stringArrayTmp.ToArray();

	}
	
	public override string[] GetRepeatDialogContent (S_VisitData visitData) {
		return null;
	}
	
	public override void GOSwitch(bool sw) { }

	public void OnClickFriendList () {
		// Fades the friend-list panel in or out through UIFade.
		UIFade.FadeInFadeOut(m_FriendList);
	}
}

public class Visit_CompetitionRealTime : VisitBase {
	public override string[] GetEnterDialogContent (S_VisitData visitData) {
		int startIndex = 18041;
		List<string> stringArrayTmp = new List<string>();
		
		while(true) {
			S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData (startIndex);
			
			if (data == null) {
				break;
			}
			
			stringArrayTmp.Add(data.Sentence);
			startIndex++;
		}
		
		return stringArrayTmp.ToArray();
	}
	
	public override string[] GetRepeatDialogContent (S_VisitData visitData) {
		return null;
	}
	
	public override void GOSwitch(bool sw) { }
}

public class Visit_Leaderboard : VisitBase {
	[SerializeField]
	private GameObject		m_ButtonGO;
	private int				m_TargetID;
	private bool			m_FriendFull;

	public override string[] GetEnterDialogContent (S_VisitData visitData) {
		// Stored for OnClickInvite, which sends whatever the last entry stored, or 0 and false
		// before any entry.
		m_TargetID = visitData.iTargetRoleID;
		m_FriendFull = visitData.bFriendFull;
		
		int startIndex = 18041;
		List<string> stringArrayTmp = new List<string>();
		
		while(true) {
			S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData (startIndex);
			
			if (data == null) {
				break;
			}
			
			stringArrayTmp.Add(data.Sentence);
			startIndex++;
		}
		
		return stringArrayTmp.ToArray();
	}
	
	public override string[] GetRepeatDialogContent (S_VisitData visitData) {
		return null;
	}

	public override void GOSwitch(bool sw) {
		// The only GOSwitch here that acts: it shows or hides the invite button when one is
		// assigned.
		if (m_ButtonGO != null)
			m_ButtonGO.SetActive(sw);
	}

	public void OnClickInvite () {
		JsonSlot_Social.ApplyForSocial(m_TargetID, m_FriendFull);
	}
}

public class Visit_HistoryRealTime : VisitBase {
	public override string[] GetEnterDialogContent (S_VisitData visitData) {
		int startIndex = 18041;
		List<string> stringArrayTmp = new List<string>();
		
		while(true) {
			S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData (startIndex);
			
			if (data == null) {
				break;
			}
			
			stringArrayTmp.Add(data.Sentence);
			startIndex++;
		}
		
		return stringArrayTmp.ToArray();
	}
	
	public override string[] GetRepeatDialogContent (S_VisitData visitData) {
		return null;
	}
	
	public override void GOSwitch(bool sw) { }
}
