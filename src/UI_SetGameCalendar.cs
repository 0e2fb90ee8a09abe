/*
 * A component that does nothing; its Start method is empty.
 */
using UnityEngine;

public class UI_SetGameCalendar : MonoBehaviour {
	void Start () 
    {
	}
}
