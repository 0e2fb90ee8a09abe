/*
 * Points a set of UIPlayTween components at a given target. Once Update sees the assignment, it
 * activates the main wardrobe and hides its view tool background. The class also hands the screen
 * over from the wardrobe to the strengthen expansion UI.
 */
using UnityEngine;

public class WardrobeSetTweenTarget : MonoBehaviour
{

    public UIPlayTween[] playTweens;
    public GameObject mainWardrobe;

    private GameObject tweenTarget;
    private bool assignSuccess = false;
    private bool wardrobeIsOpen = false;

    public void AssignTargetToTweens(GameObject target)
    {
        tweenTarget = target;
        for (int i = 0; i < playTweens.Length; i++)
        {
            playTweens[i].tweenTarget = tweenTarget;
        }
        SWDApplication.instance.wardrobeSystem.DelayChangeWears(WearMode.Normal, ENUM_ClothesImage.ENUM_ClothesImage_Wear);
    }

    void Update()
    {
        // Runs until the wardrobe opens once. Each pass overwrites assignSuccess, so the last
        // entry in playTweens decides.
        if(!wardrobeIsOpen){
            for (int i = 0; i < playTweens.Length; i++)
            {
                if (playTweens[i].tweenTarget == tweenTarget)
                {
                    assignSuccess = true;
                }
                else
                {
                    assignSuccess = false;
                }
            }

            if (assignSuccess)
            {
                mainWardrobe.SetActive(true);
                wardrobeIsOpen = true;
                // The background is found by GameObject name among the UISprite children and
                // stored in wardrobeSystem.viewToolBackground before it is hidden.
                var dressUpChildren = tweenTarget.GetComponentsInChildren<UISprite>();
                foreach(var child in dressUpChildren){
                    if(child.gameObject.name.Equals("WardrobeViewToolBG")){
                        SWDApplication.instance.wardrobeSystem.viewToolBackground =  child.gameObject;
                        SWDApplication.instance.wardrobeSystem.viewToolBackground.SetActive(false);
                    }
                }
            }
        }
    }

    public void OpenStrengthenUIByWardrobe()
    {
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        // Needs at least two entries in playTweens.
        playTweens[1].enabled = true;
        SWDApplication.instance.wardrobeSystem.RemoveWardrobeUI(0f);
        SWDApplication.instance.userGuideSystem.OpenExpansionUI(ExpansionButtonType.EB_Strengthen);
    }

    public void CloseStrengthenUIByWardrobe()
    {

    }
}
