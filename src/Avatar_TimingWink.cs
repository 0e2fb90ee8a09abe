/*
 * Blinks the avatar's eyes by swapping the eye material's texture between a name derived from the
 * current texture and the current one, at random intervals. Freeze stops blinking and reopens the
 * eyes.
 */
using UnityEngine;

public class Avatar_TimingWink : MonoBehaviour {
	public GameObject avatarEyes;
	public float frequencyMin = 3.0f;
	public float frequencyMax = 8.0f;
	public float winkDuring = 0.2f;
	
	float frequencyRand;
	
	float frequencyCount;
	float duringCount;
	
	Material eyeMaterial;
	string eyeTexture;
	
	string defalutEyeTextureName = string.Empty;
	
	bool activeWink;
	
	bool freeze;
	
	void Start ()
	{
		eyeMaterial = avatarEyes.gameObject.renderer.material;
		
		StartWink ();
	}
	
	public void Freeze(bool sw)
	{
		freeze = sw;
		
		if( sw )
		{
			eyeTexture = GetNormalEyeTexture();
			
			setWinkTexture(eyeTexture);
		}
	}
	
	void Update () {
	
		if( freeze )
		{
			return;
		}
		
		if( activeWink==true )
		{
			// Adds 1/60 per frame rather than the real frame time, so at 30 fps a 0.2 wink lasts
			// about 0.4 seconds.
			duringCount += 1f / 60f;
			if( duringCount >= winkDuring )
			{
				//OpenEye
				eyeTexture = GetNormalEyeTexture();
				
				setWinkTexture(eyeTexture);
				
				duringCount = 0.0f;
				
				StartWink();
			}
		}
		
		if( activeWink==false )
		{
			frequencyCount += 1f / 60f;
			if( frequencyCount >= frequencyRand )
			{
				//Wink
				eyeTexture = GetWinkTexture();
				
				setWinkTexture(eyeTexture);
				
				frequencyCount = 0.0f;
				activeWink = true;
			}
		}
	}
	
	void StartWink()
	{
		// Picks the next wait in seconds between frequencyMin and frequencyMax and returns to the
		// open-eye phase.
		frequencyRand = Random.Range(frequencyMin, frequencyMax);
			
		activeWink = false;
	}
	
	string GetWinkTexture()
	{
		// Saves the current texture name as the open-eye name before switching, so the eyes can be
		// restored. The name needs at least four characters. Before the first wink, this open-eye
		// name has not yet been read from the material.
		defalutEyeTextureName = eyeMaterial.mainTexture.name;
		
		string eyeName = defalutEyeTextureName.Substring(0,4)+"_C_girl-Eyes";
		
		return eyeName;
	}
	
	string GetNormalEyeTexture()
	{
		return defalutEyeTextureName;
	}
	
	void setWinkTexture(string textureName)
	{
		Texture2D texture = ResourceManager.Instance.GetAvatarTexture(textureName);
		if( texture != null )
		{
			eyeMaterial.SetTexture("_MainTex", texture);
		}
	}
}
