/*
 * Shows an integer as up to four digit sprites, each named pngHeadString plus the digit, one per
 * assigned place; places left unassigned are skipped.
 */
using UnityEngine;

public class PngNumber : MonoBehaviour {
	
	void Start () {	
	}


	public string pngHeadString;

	public UISprite thousand;
	public UISprite hundred;
	public UISprite ten;
	public UISprite one;
	public int rank;
	
	public void SetNumberAtlas(string atlasName)
	{
	}
	
	public void SetPngNumber(int iValue)
	{
		rank = iValue;
		
		// Digits come from division and modulo. For example, 1234 gives 1, 2, 3 and 4, while 12345
		// gives a thousands value of 12.
		int th_ = iValue / 1000;
		int h_ = (iValue % 1000) / 100;
		int t_ = (iValue % 100) / 10;
		int o_ =  iValue % 10;
		
		if (thousand != null)
			thousand.spriteName = pngHeadString + th_.ToString () ;
		if (hundred != null)
			hundred.spriteName = pngHeadString + h_.ToString () ;
		if (ten != null)
			ten.spriteName = pngHeadString + t_.ToString ();
		if (one != null)
		{
			string tempString = string.Empty;
			// A value of 1, 2 or 3 uses the no1, no2 or no3 sprite instead of the plain digit; 0,
			// 4 to 9 and any value of 10 or more use the digit.
			if (iValue < 10)
			{
				if (o_ == 1)
					tempString = pngHeadString + "no1";
				else if (o_ == 2)
					tempString = pngHeadString + "no2";
				else if (o_ == 3)
					tempString = pngHeadString + "no3";
				else
					tempString = pngHeadString + o_.ToString();
			}
			else
			{
				tempString = pngHeadString + o_.ToString();
			}
			one.spriteName = tempString;
		}
	}
}
