using UnityEngine;
using System.Collections.Generic;

// TKey: 字首的Enumerator類別
// TValue: 這樣才能回相同字首的Enumerator類別
public abstract class FSMState<TKey, TValue> {

	protected Dictionary<TKey, TValue> map = new Dictionary<TKey, TValue>();
	protected TValue stateID;

	/// <summary>
	/// 執行跳轉
	/// </summary>
	/// <param name="obj">傳入管理的物件</param>
	public abstract void Reason(object obj);
	public abstract void Act(object obj);

	protected FSMState() {
	}

	public TValue ID {
		get {
			return stateID;
		}
	}

	/// <summary>
	/// 設定轉移轉換
	/// </summary>
	/// <param name="trans">字首事件</param>
	/// <param name="id">轉移後的新ID</param>
	public void AddTransition(TKey trans, TValue id) {
		// Comparisons go through ToString because generic parameters cannot be compared with ==
		// directly; a key whose name matches the zero member is rejected.
		if (trans.ToString() == System.Enum.ToObject(typeof(TKey), 0).ToString()) {
			Debug.LogWarning("ERROR:狀態機執行錯誤，不允許新增一筆空狀態!");
			return ;
		}
		if (id.ToString() == System.Enum.ToObject(typeof(TValue), 0).ToString()) {
			Debug.LogWarning("ERROR:狀態機執行錯誤，不允許新增一筆無效ID!");
			return ;
		}
		// Duplicate keys are logged and dropped, so the first mapping for a transition stays in
		// place.
		if (map.ContainsKey(trans)) {
			Debug.LogWarning("ERROR:狀態機執行錯誤，不允許新增重複ID!" + trans.ToString());
			return ;
		}

		map.Add(trans, id);
	}

	/// <summary>
	/// 移除一筆轉移轉換
	/// </summary>
	/// <param name="trans"></param>
	public void DeleteTransition(TKey trans) {
		// Check for NullTransition
		if (trans.ToString() == System.Enum.ToObject(typeof(TKey), 0).ToString()) {
			Debug.LogWarning("FSMState ERROR: NullTransition is not allowed");
			return;
		}
		
		// Check if the Transition is inside the list of transitions
		if (map.ContainsKey(trans) == true) {
			map.Remove(trans);
			return;
		}
		
		Debug.LogWarning("FSMState ERROR: Transition " + trans.ToString() + " passed to " + stateID.ToString() + " was not on the state's transition list");  
	}

	/// <summary>
	/// 用字首的Enumerator取回轉移後的新State Enumerator
	/// </summary>
	/// <param name="trans">字首的Enumerator</param>
	/// <returns>轉移後的新State Enumerator</returns>
	public TValue GetOutputState(TKey trans) {
		// Check if the map has this transition
		if (map.ContainsKey(trans)) {
			return map[trans];
		}
		
		// Returns state with id=0 which is the null state
		return (TValue)System.Enum.ToObject(typeof(TValue), 0);
	}

	public virtual void DoBeforeEntering() {
	}

	public virtual void DoBeforeLeaving() {
	}
}

public class FSMSystem<TKey, TValue> {
                                                 
	private List<FSMState<TKey, TValue>> m_AllStates;

	private TValue m_CurrentStateID;

	private FSMState<TKey, TValue> m_CurrentState;

	public FSMSystem() {
		m_AllStates = new List<FSMState<TKey, TValue>>();
	}

	public TValue CurrentStateID {
		get {
			return m_CurrentStateID;
		}
	}

	public FSMState<TKey, TValue> CurrentState {
		get {
			return m_CurrentState;
		}
	}

	/// <summary>
	/// 加入該物件個State
	/// </summary>
	/// <param name="s"></param>
	public void AddState(FSMState<TKey, TValue> s) {
		// A null state only logs a warning; execution continues and fails when s.ID is read.
		if (s == null) {
			Debug.LogWarning("FSM ERROR: Null reference is not allowed");
		}
		
		// First State inserted is also the Initial state,
		//   the state the machine is in when the simulation begins
		if (m_AllStates.Count == 0) {
			m_AllStates.Add(s);
			m_CurrentState = s;
			m_CurrentStateID = s.ID;
			return;
		}
		
		// Add the state to the List if it's not inside it
		foreach (FSMState<TKey, TValue> state in m_AllStates) {
			if (state.ID.ToString() == s.ID.ToString()) {
				Debug.LogWarning("FSM ERROR: Impossible to add state " + s.ID.ToString() + " because state has already been added");
				return;
			}
		}

		m_AllStates.Add(s);
	}

	public void DeleteState(TValue id) {
		// Check for NullState before deleting
		if (id.ToString() == System.Enum.ToObject(typeof(TValue), 0).ToString()) {
			Debug.LogWarning("FSM ERROR: NullStateID is not allowed for a real state");
			return;
		}
		
		// Search the List and delete the state if it's inside it
		foreach (FSMState<TKey, TValue> state in m_AllStates) {
			if (state.ID.ToString() == id.ToString()) {
				// Removal inside foreach is safe only because the method returns right away.
				m_AllStates.Remove(state);
				return;
			}
		}

		Debug.LogWarning("FSM ERROR: Impossible to delete state " + id.ToString() + ". It was not on the list of states");  
	}

	/// <summary>
	/// 執行切換
	/// </summary>
	/// <param name="trans">切換指令</param>
	public void PerformTransition(TKey trans) {
		// Check for NullTransition before changing the current state
		if (trans.ToString() == System.Enum.ToObject(typeof(TKey), 0).ToString()) {
			Debug.LogWarning("FSM ERROR: NullTransition is not allowed for a real transition");
			return;
		}
		
		// Check if the currentState has the transition passed as argument
		TValue resultStateID = m_CurrentState.GetOutputState(trans);

		if (resultStateID.ToString() == System.Enum.ToObject(typeof(TValue), 0).ToString()) {
			Debug.LogWarning("FSM ERROR: State " + m_CurrentStateID.ToString() + " does not have a target state for transition " + trans.ToString());
			return;
		}
		
		// Update the currentStateID and currentState		
		m_CurrentStateID = resultStateID;

		foreach (FSMState<TKey, TValue> state in m_AllStates) {
			if (state.ID.ToString() == m_CurrentStateID.ToString()) {
				// Do the post processing state before switching to the new state
				m_CurrentState.DoBeforeLeaving();
				
				m_CurrentState = state;
				
				// Reset the state to its desired condition before it can reason or act
				m_CurrentState.DoBeforeEntering();
				
				break;
			}
		}
	} //PerformTransition()
}
