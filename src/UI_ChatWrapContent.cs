/*
 * Caches the UI_ChatRoom from ChatRoom in Awake. In Start it registers OnInitializeItem as the
 * item-initialization callback of the UIWrapContent390 on the same object.
 */
using UnityEngine;

public class UI_ChatWrapContent : MonoBehaviour {

	public GameObject ChatRoom;
	public GameObject ChatContentItem;

    public int MaxItemInstance = 5;

	private UI_ChatRoom m_chatRoom;

	public void LoadData()
	{
	}

    private void Awake()
    {
        m_chatRoom = ChatRoom.GetComponent<UI_ChatRoom>();
    }

    // Use this for initialization
	void Start ()
	{
        // Registration waits for Start, so the UIWrapContent390 must be on this object by then.
        UIWrapContent390 wrapContent = this.GetComponent<UIWrapContent390>();
        wrapContent.onInitializeItem = OnInitializeItem;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
    }


}
