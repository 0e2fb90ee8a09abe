/*
 * Confirmation window showing an amount to spend. OpenUI instantiates the prefab, keeps the newest
 * window in the static instance, stores the callback and formats system sentence 1513 with the
 * amount. OK passes true and NO passes false, and both then destroy the window. If the prefab is
 * missing, the callback receives true at once, so the caller carries on as if confirmed.
 */
using UnityEngine;

public class UI_WorkEnforceExcuteWindow : MonoBehaviour {
    [SerializeField]
    UILabel m_UILabSpentText;

    static UI_WorkEnforceExcuteWindow instance;

	Callback<bool> m_Callback;

	public static void OpenUI(int spend , Callback<bool> callback)
	{
        var prefab = ResourceManager.Instance.GetGameObjectPrefab("EnforceExcuteWindow");
		
		if(prefab == null){
			callback.Invoke(true);
			return;
		}
		
		GameObject newObject = Instantiate(prefab) as GameObject;
        
        instance = newObject.GetComponent<UI_WorkEnforceExcuteWindow>();

        instance.m_Callback = callback;
        
        instance.SetSpendText(string.Format(SentenceManager.GetSystemSentence(1513),spend));
    }
    public void OnClickOK()
    {
        if(m_Callback!=null)
        {
            m_Callback.Invoke(true);
        }
        GameObject.Destroy(gameObject);
    }
    public void OnClickNO()
    {
        if (m_Callback != null)
        {
            m_Callback.Invoke(false);
        }
        GameObject.Destroy(gameObject);
    }
    void SetSpendText(string str)
    {
        if (m_UILabSpentText != null)
        {
            m_UILabSpentText.text = str;
        }
    }
}
