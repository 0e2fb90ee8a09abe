/*
 * Shows a loading image: the fixed OpenLoading atlas at Start, then a random image each time the
 * object is enabled. The random choice starts only after InitialRandomImageList has built a list
 * of names from a range of sentence-table IDs. Each name serves both as the atlas key for
 * ResourceManager and as the sprite name inside that atlas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UI_RandomLoadingImage : MonoBehaviour 
{	
	public int imageIDFrom;
	public int imageIDTo;
	public UISprite image;

	List<string> imageList = new List<string>();

	string openImage = "OpenLoading";

	bool initialDone = false;

	void Start () 
	{
		UIAtlas uiAtlas = ResourceManager.Instance.GetUI(openImage);
		if (uiAtlas != null)
		{
			image.atlas = uiAtlas;
			image.spriteName = openImage;
			SWDApplication.UniDebug ("LoadingImage[" + openImage + "]");
		}
		else
		{
			SWDApplication.UniDebug ("UI Not Found [" + openImage + "]");
		}
	}

	void OnEnable()
	{
		if (initialDone)
			RandomLoadingImage ();
	}

	public void InitialRandomImageList()
	{
	    // Both ends of the ID range are included and missing IDs are skipped. Each call appends to
	    // the list without clearing it.
	    for(int i = imageIDFrom; i <= imageIDTo; i++)
        {
			S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData(i);
            if(data != null)
            {
                imageList.Add(data.Sentence);
            }
        }
		initialDone = true;
	}

    void RandomLoadingImage()
    {
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Count - 1. On
        // an empty list it is 0 and goes unused.
        int randIndex = UnityEngine.Random.Range(0, imageList.Count);
        if (imageList.Count == 0)
        {
            SWDApplication.UniDebug("ImageList Null");
        }
        else
        {
			UIAtlas uiAtlas = ResourceManager.Instance.GetUI(imageList[randIndex]);
			if (uiAtlas != null)
			{
				image.atlas = uiAtlas;
				image.spriteName = imageList [randIndex];
				SWDApplication.UniDebug ("LoadingImage[" + imageList [randIndex] + "]");
			}
			else
			{
				// When the chosen atlas is missing, the first entry is tried instead.
				uiAtlas = ResourceManager.Instance.GetUI(imageList[0]);
				if (uiAtlas != null)
				{
					image.atlas = uiAtlas;
					image.spriteName = imageList [0];
					SWDApplication.UniDebug ("UI Not Found [" + imageList [randIndex] + "] Use Default Image");
				}
				else
				{
					SWDApplication.UniDebug ("UI Not Found [" + imageList [randIndex] + "]");
				}
			}
        }
    }
}
