/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using LitJson;

public class UserGuide_Manager : MonoBehaviour {
}
