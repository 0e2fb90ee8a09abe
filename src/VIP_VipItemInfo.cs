/*
 * One VIP rule row; the info panel sets its label text through SetVipInfoContent.
 */
using UnityEngine;

public class VIP_VipItemInfo : MonoBehaviour {

    public UILabel ruleDescription;

    // Use this for initialization
    void Start () {

    }

    public void SetVipInfoContent(string content)
    {
        ruleDescription.text = content;
    }
}
