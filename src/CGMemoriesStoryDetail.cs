/*
 * Holds references for a story detail view and swaps its image, loading the atlas for the image
 * name before setting the sprite name.
 */
using UnityEngine;

public class CGMemoriesStoryDetail : MonoBehaviour {

    public UISprite storyImage;
    public GameObject storyGroup;
    public GameObject sessionPanel;
    public GameObject parentPanel;

    void Start () 
    {
	
	}

    public void SetStoryImage(string imgName)
    {
        storyImage.atlas = ResourceManager.Instance.GetSceneMap(imgName);
        storyImage.spriteName = imgName;
    }
}
