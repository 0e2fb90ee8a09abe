/*
 * Builds one selectable button per entry of the role-head table by cloning a template button and
 * stacking the clones vertically. It then clicks a random clone so that a default idle is chosen
 * at start. The custom button is moved to the slot just after the last clone. OnEnable separately
 * sets the avatar's scale and position each time the object is enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Login_SetDefalutIdleList : MonoBehaviour
{
    public GameObject buttonObject;
    public GameObject customButton;
    public static int SelectIdleID = 0;

    private List<GameObject> buttonList = new List<GameObject>();
    public Vector2 offset;

    void Start()
    {
        SetupIdleList();
    }

    void OnEnable()
    {
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(3, 3, 1));
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-0.4f, -4.4f, 1));
    }

    public void SetupIdleList()
    {
        SortedDictionary<string, S_CreateRoleHead_Tmp> data = GameDataDB.CreateRoleHeadDB.GetDataDictionary();

        int index = 0;
        foreach (KeyValuePair<string, S_CreateRoleHead_Tmp> it in data)
        {
            GameObject buttonItem = Instantiate(buttonObject) as GameObject;

            buttonItem.transform.parent = buttonObject.transform.parent;
            buttonItem.transform.localScale = new Vector3(1, 1, 1);
            // Each clone is placed offset.y * index from the template, so with offset.y = -60 the
            // third entry (index 2) lands 120 units below it.
            buttonItem.transform.localPosition = new Vector3(buttonObject.transform.localPosition.x, buttonObject.transform.localPosition.y + offset.y * index, buttonObject.transform.localPosition.z);

            Login_SelectDefaultIdle actionItem = buttonItem.GetComponent<Login_SelectDefaultIdle>();

            if (actionItem != null)
            {
                actionItem.SetIdleID(it.Value.GetGUID());
            }
            buttonItem.SetActive(true);
            buttonList.Add(buttonItem);
            ++index;
        }

        // Range with int arguments excludes the upper bound, so the pick is a valid index into
        // buttonList when it holds entries.
        int random = UnityEngine.Random.Range(0, buttonList.Count);
        buttonList[random].GetComponent<Login_SelectDefaultIdle>().ActiveClick();

        // index now equals the number of clones, so with three entries and offset.y = -60 the
        // custom button lands 180 units below the template, one slot past the last clone.
        customButton.transform.localPosition = new Vector3(buttonObject.transform.localPosition.x, buttonObject.transform.localPosition.y + offset.y * index, buttonObject.transform.localPosition.z);
    }
}
