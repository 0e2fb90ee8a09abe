/*
 * Shows one short message with sender name, head sprite and content. The reply area is hidden on
 * every enable and revealed one second later. Return hides this panel and enables the list table,
 * whose OnEnable rebuilds the list.
 */
using System.Collections;
using UnityEngine;

public class Incident_ShortMessageTable : MonoBehaviour
{
    public UILabel senderLabel;
    public UILabel messageContent;

    public UISprite senderSprite; 

    public GameObject replyContent;

    private void Start()
    {
    }

    private void OnEnable()
    {
        replyContent.SetActive(false);
        StartCoroutine(ShowReplyWithDelay());
    }

    private void Update()
    {
    }

    private IEnumerator ShowReplyWithDelay()
    {
        // This uses scaled time, so a time scale of 0 keeps the reply hidden. Disabling the panel
        // before the second passes stops the coroutine, and the next enable starts it again.
        yield return new WaitForSeconds(1.0f);

        replyContent.SetActive(true);
    }

    public void SetupShoreMessageTable( string sender, string headSprite, string content )
    {
        senderLabel.text = sender;
        senderSprite.spriteName = headSprite;
        messageContent.text = content;
    }

    public void OnClickReturn()
    {
        gameObject.SetActive(false);
        SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject.SetActive(true);
    }
}
