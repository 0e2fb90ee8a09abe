/*
 * Drives the love-date confirmation popup and the result text panel. SetConfirmContent and
 * SetOkContent both record a LoveDateConfirmType and show the panel, with yes/no buttons or a
 * single OK button. CheckConfirm and CheckCancel, wired to those buttons, hide the panel and act
 * on the recorded type, either sending date requests through JsonSlot_Date or moving to the next
 * UI step. DetectGifts runs when the text panel is dismissed: it shows the gift result once after
 * a one-second delay, and otherwise ends the date and loads the leisure map if the date has
 * finished.
 */
using UnityEngine;
using System.Collections;

public class LoveDate_ConfirmWindow : MonoBehaviour 
{
    public GameObject confirmPanel;
    public GameObject stringPanel;

    public UILabel stringLabel;
    public UILabel confirmContent;
    public GameObject okButton;
    public GameObject checkButtons;
    
    /// <summary>
    /// Set to true once the gift result has been shown. Nothing here resets it, so the gift branch
    /// of DetectGifts runs at most once per component.
    /// </summary>
    private bool receiveGift = false;
    /// <summary>
    /// Holds the last type passed to SetConfirmContent or SetOkContent; CheckConfirm and
    /// CheckCancel branch on it.
    /// </summary>
    LoveDateConfirmType confirmType = LoveDateConfirmType.TargetInvite;

    public void SetConfirmContent(LoveDateConfirmType type, string content)
    {
        checkButtons.SetActive(true);
        okButton.SetActive(false);

        confirmType = type;
        confirmContent.text = content;
        confirmPanel.SetActive(true);
    }

    public void SetOkContent(LoveDateConfirmType type, string content)
    {
        checkButtons.SetActive(false);
        okButton.SetActive(true);

        confirmType = type;
        confirmContent.text = content;
        confirmPanel.SetActive(true);
    }

    public void ShowLoveDateResult()
    {
        // The sentence template receives two arguments: the hero's ArtsName, looked up from the
        // date data, and the date favor value.
        stringLabel.text = string.Format(SentenceManager.GetSystemSentence(20014),
            GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID).ArtsName,
            SWDApplication.instance.loveDateSystem.dateFavor);
        stringPanel.SetActive(true);
    }

    public void CheckConfirm()
    {
        confirmPanel.SetActive(false);

        switch (confirmType)
        {
            case LoveDateConfirmType.InviteFail:
                SWDApplication.instance.loveDateSystem.RemoveLoveDateUI();
                break;
            // TargetInvite and Map both send the same invitation, built from the currently
            // selected target and map.
            case LoveDateConfirmType.TargetInvite:

				JsonSlot_Date.Invitation(
					SWDApplication.instance.loveDateSystem.selectTargetGUID,
					SWDApplication.instance.loveDateSystem.selectMapGUID);
				
                break;
            case LoveDateConfirmType.Map:
				JsonSlot_Date.Invitation(
					SWDApplication.instance.loveDateSystem.selectTargetGUID,
					SWDApplication.instance.loveDateSystem.selectMapGUID);
                break;
            case LoveDateConfirmType.SelectGift:
                SWDApplication.instance.loveDateSystem.m_Manager.OpenGiftSelectUI();
                break;
            case LoveDateConfirmType.AcceptGift:
					JsonSlot_Date.Present(SWDApplication.instance.loveDateSystem.selectGiftGUID);
                break;
            // Finishing setup reopens this window as a SelectGift prompt when any gift is
            // available. With no gifts it sends Present(-1), the same call a cancelled gift
            // selection makes, and closes the date UI.
            case LoveDateConfirmType.SetupFinish:

                if (SWDApplication.instance.loveDateSystem.m_Manager.giftList.HaveGift())
                {
                    SWDApplication.instance.loveDateSystem.ShowConfirmWindows(LoveDateConfirmType.SelectGift, SentenceManager.GetSystemSentence(20011));
                }                
                else
                {
					JsonSlot_Date.Present(-1);
                    SWDApplication.instance.loveDateSystem.RemoveLoveDateUI();
                }

                break;
        }
    }
    public void CheckCancel()
    {
        confirmPanel.SetActive(false);

        switch (confirmType)
        {
            // Cancelling an invitation, a map choice or setup only hides the panel.
            case LoveDateConfirmType.TargetInvite:
                break;
            case LoveDateConfirmType.Map:              
                break;
            case LoveDateConfirmType.SelectGift:
					JsonSlot_Date.Present(-1);
                SWDApplication.instance.loveDateSystem.RemoveLoveDateUI();
                break;

            case LoveDateConfirmType.AcceptGift:
                // Declining a proposed gift resets the selection through SelectGift(0) and sends
                // nothing.
                SWDApplication.instance.loveDateSystem.SelectGift(0);
                break;            
            case LoveDateConfirmType.SetupFinish:
                break;
        }
    }

    public void DetectGifts()
    {
        // The first call after a present is recorded hides the text and starts the delayed gift
        // message. A later call, with receiveGift set, falls through to the end-of-date branch.
        if (SWDApplication.instance.loveDateSystem.m_DateData.iPresentItem > 0 && !receiveGift)
        {
            stringPanel.SetActive(false);
            StartCoroutine(ShowGiftResult());
        }
        else
        {
            if (SWDApplication.instance.loveDateSystem.isEndDating)
            {
                // Ending the date hides the dialogue, clears the dating flags and loads the
                // leisure map with a delay.
                SWDApplication.instance.dialogueSystem.m_dialogue.SetActive(false);

                SWDApplication.instance.loveDateSystem.isLoveDating = false;
                SWDApplication.instance.loveDateSystem.isDateProcessing = false;
                SWDApplication.instance.loveDateSystem.isEndDating = false;
                SWDApplication.instance.loveDateSystem.isLoveDating = false;

                SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
            }

            stringPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second, then replaces the text with the gift sentence filled with the hero name
    /// and presentFavor, and marks the gift as shown.
    /// </summary>
    IEnumerator ShowGiftResult()
    {
        yield return new WaitForSeconds(1.0f);
        stringLabel.text = string.Format(SentenceManager.GetSystemSentence(20019),
            GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID).ArtsName,
            SWDApplication.instance.loveDateSystem.presentFavor);
        stringPanel.SetActive(true);

        receiveGift = true;
    }

}
