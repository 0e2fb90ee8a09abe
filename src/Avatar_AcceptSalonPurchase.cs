/*
 * Confirms a salon purchase. A click checks both costs, disables the collider and sends the salon
 * request, and Update then polls the shared wear result until the request finishes. On success it
 * saves the new salon data as the default, zooms back and triggers the return button. On failure
 * it only re-enables the button.
 */
using UnityEngine;

public class Avatar_AcceptSalonPurchase : MonoBehaviour
{
    public UI_ReturnButtonEvent returnButton;
    private BoxCollider m_collider;

    private void Start()
    {
        m_collider = GetComponent<BoxCollider>();
    }

    private void OnEnable()
    {
        SWDApplication.instance.avatarSystem.ClearSalonPurchasePrice();
    }

    private void Update()
    {
        // Intermediate states are ignored and polled again on the next frame. Any other result is
        // handled once and then reset to None.
        if (JsonSlot_Clothes.wearClothesSuccess != ENUM_WearClothesResult.ENUM_WearClothesResult_None &&
            JsonSlot_Clothes.wearClothesSuccess != ENUM_WearClothesResult.ENUM_WearClothesResult_WaitingLoad &&
            JsonSlot_Clothes.wearClothesSuccess != ENUM_WearClothesResult.ENUM_WearClothesResult_WearButNotStorage &&
            JsonSlot_Clothes.wearClothesSuccess != ENUM_WearClothesResult.ENUM_WearClothesResult_FinishWearButNotStorage)
        {
            if (JsonSlot_Clothes.wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_Success)
            {
                m_collider.enabled = true;
                SWDApplication.instance.avatarSystem.SaveDefaultSalonData();
                //先去縮放回原來的大小
                Avatar_WearZoom _wearzoom = returnButton.gameObject.GetComponent<Avatar_WearZoom>();
                if (_wearzoom != null)
                {
                    _wearzoom.ActiveOnClick();
                }
                returnButton.ActiveOnClick();
            }
            else if (JsonSlot_Clothes.wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_Fail)
            {
                m_collider.enabled = true;
            }

            // Consuming the result here keeps a finished request from being handled again on later
            // frames.
            JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
        }
    }

    private void OnClick()
    {
        int iRealPrice = SWDApplication.instance.avatarSystem.GetSalonPurchaseTotalDiamond();
        int iBasePrice = SWDApplication.instance.avatarSystem.GetSalonPurchaseTotalPrice();

        // Both cost checks must pass, and the second runs only if the first one did.
        bool b_DiamondCheck = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, iRealPrice);
        if (b_DiamondCheck)
        {
            b_DiamondCheck = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, iBasePrice);
        }

        if (!b_DiamondCheck)
        {
            return;
        }

        // The collider stays disabled until Update sees a Success or Fail result, so repeated
        // clicks cannot send a second request.
        m_collider.enabled = false;
        JsonSlot_Clothes.Salon();
    }
}
