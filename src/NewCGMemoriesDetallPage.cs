/*
 * Shows the picture of the selected CG memory: Initial fetches the selected entry from the
 * memories system and loads its picture if it has a name, and ResetData clears the selection.
 */
using UnityEngine;

public class NewCGMemoriesDetallPage : NewCGMemoriesPage
{
    public UISprite storyImage;
    public GameObject storyGroup;

    private S_CGMemories_Tmp m_CGMemoriesTmp;

    public override void Initial()
    {
        m_CGMemoriesTmp = SWDApplication.instance.cgmemoriesSystem.GetCGMemoriesTmp();

        if(m_CGMemoriesTmp == null)
        {
            return;
        }

        if(string.IsNullOrEmpty(m_CGMemoriesTmp.PicName))
        {
            return;
        }

        SetStoryImage(m_CGMemoriesTmp.PicName);
    }

    public void SetStoryImage(string imgName)
    {
        // The picture name picks both the scene map atlas and the sprite inside it, so each
        // picture lives in an atlas of its own name.
        storyImage.atlas = ResourceManager.Instance.GetSceneMap( imgName );
        storyImage.spriteName = imgName;
    }

    public override void ResetData()
    {
        SWDApplication.instance.cgmemoriesSystem.ResetCGMemoriesTmp();
    }
}
