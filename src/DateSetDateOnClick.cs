/*
 * A single date button: it numbers its own label and, when clicked, copies that label into the
 * target field and hides the list.
 */
using UnityEngine;

public class DateSetDateOnClick : MonoBehaviour
{
    public UILabel dateTarget;
    public GameObject parent;

    public UILabel label;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	void OnClick()
    {
        dateTarget.text = label.text;

        if (parent != null)
        {
            parent.SetActive(false);
        }
    }

    public void InitialButton(int id)
    {
        label.text = id.ToString();
    }
}
