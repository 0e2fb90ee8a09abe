/*
 * Drives one magazine icon. SetMagaGUID fills in the name and cover from the close-up table,
 * showing "????" and a default cover until GetCloseUp for that GUID is above 0. A click loads the
 * saved photo and note, then switches from magazineList to magazineView. If a saved photo cannot
 * be loaded, the click instead hands the GUID to the close-up system and asks for a recapture.
 */
using UnityEngine;
using System.Collections;

public class CloseUpMagazineIcon : MonoBehaviour 
{
	public UILabel magazineName;
	public UISprite magazineSprite;
	
	public GameObject magazineList;
	public GameObject magazineView;
	
	public UITexture magaTexture;
	public UILabel magaDetail;

    public GameObject FBShareButton;

	/// <summary>
	/// Stays 0 until SetMagaGUID is called; clicks look up this GUID.
	/// </summary>
	int CloseUpGUID = 0;

	void OnClick () 
	{
        // Starts true so that an entry with no photo yet still opens the view; only a failed load
        // sets it to false.
        bool getTexture = true;

        S_CloseUp_Tmp data = GameDataDB.CloseUpDB.GetData(CloseUpGUID);
        if (data != null)
        {
            // Display-type entries show their note even before a photo exists; other types show
            // "????" until then.
            if (data.Type == ENUM_CloseUpType.ENUM_CloseUpType_Display)
            {
                if (SWDApplication.instance.gsScript.GetCloseUp(CloseUpGUID) > 0)
                {
                    getTexture = SWDApplication.instance.captureTool.GetMagazineTexture(CloseUpGUID, magaTexture);
                }
                magaDetail.text = GameDataDB.CloseUpDB.GetData(CloseUpGUID).Note;
            }
            else
            {
                if (SWDApplication.instance.gsScript.GetCloseUp(CloseUpGUID) > 0)
                {
                    getTexture = SWDApplication.instance.captureTool.GetMagazineTexture(CloseUpGUID, magaTexture);
                    magaDetail.text = GameDataDB.CloseUpDB.GetData(CloseUpGUID).Note;
                }
                else
                {
                    magaDetail.text = "????";
                }
            }


            if (getTexture)
            {
                StartCoroutine(SwitchPanel());
            }
            else
            {
                SWDApplication.instance.closeUpSystem.CloseUpGUID = CloseUpGUID;
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.ReCaptureCloseup);
            }
        }
	}

    IEnumerator SwitchPanel()
    {
        // Short delay before the panels swap. The photo and the share button are shown only once a
        // photo exists.
        yield return new WaitForSeconds(0.2f);

        magazineView.SetActive(true);
        magazineList.SetActive(false);

        if (SWDApplication.instance.gsScript.GetCloseUp(CloseUpGUID) <= 0)
        {
            magaTexture.gameObject.SetActive(false);
            FBShareButton.SetActive(false);
        }
        else
        {
            magaTexture.gameObject.SetActive(true);
            FBShareButton.SetActive(true);
        }
	}

	

	public void SetMagaGUID(int GUID)
	{
		CloseUpGUID = GUID;
		S_CloseUp_Tmp data = GameDataDB.CloseUpDB.GetData(CloseUpGUID);

		if (data != null)
		{
			if (SWDApplication.instance.gsScript.GetCloseUp(CloseUpGUID) > 0)
			{
				magazineName.text = data.Name;
				magazineSprite.spriteName = data.PicName + "_Icon";
			}
			else
			{
				magazineName.text = "????";
				magazineSprite.spriteName = "Cover00_Icon";
			}
		}
	}
}
