/*
 * When a collider tagged Player enters or leaves this trigger, this waits the configured delay and
 * then activates or deactivates every object in m_GameObjects. Enter and exit each have their own
 * action and delay, and both handlers run as coroutines, so an exit can start while an enter delay
 * is still pending.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Rigidbody))]
public class M_Trigger_Enable : MonoBehaviour {

	//-- GameObjects
	public GameObject[] m_GameObjects ; 

	//-- Actions
	public enum Enum_Active { None , Enable , Disable } ; 
	public Enum_Active m_EnterAction ; 
	public float m_EnterActionTime ; 
	public Enum_Active m_ExitAction ; 
	public float m_ExitActionTime ; 

	//----------------------------
	void Awake () {
		//-- RigidBody
		rigidbody.useGravity = false ; 
		// Making the body kinematic with no gravity keeps the trigger in place while it still
		// receives trigger events.
		rigidbody.isKinematic = true ; 
	} 

	//----------------------------
	IEnumerator OnTriggerEnter ( Collider other  ) {
		if ( 	other.tag != "Player" ) yield break ; 
		if ( 	m_EnterAction == Enum_Active.None ) yield break ; 

		yield return new WaitForSeconds ( m_EnterActionTime ) ; 

		foreach ( GameObject go in m_GameObjects ) {

			if ( m_EnterAction == Enum_Active.Enable  ) {
				go.SetActive(true) ; 
			} 
		
			else if ( m_EnterAction == Enum_Active.Disable ) {
				go.SetActive(false) ; 
			}

		}

	}


	IEnumerator OnTriggerExit ( Collider other ) {
		if ( 	other.tag != "Player" ) yield break ; 
		if ( 	m_ExitAction == Enum_Active.None ) yield break ; 

		yield return new WaitForSeconds ( m_ExitActionTime ) ; 

		foreach ( GameObject go in m_GameObjects ) {

			if ( m_ExitAction == Enum_Active.Enable  ) {
				go.SetActive(true) ; 
			} 
		
			else if ( m_ExitAction == Enum_Active.Disable ) {
				go.SetActive(false) ; 
			}

		}
	}

}
