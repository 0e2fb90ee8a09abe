/*
 * Shows the startup splash, then loads the login scene. In image-only mode a coroutine cycles the
 * logo objects. Otherwise a full-screen movie plays, and Update counts time until delayTime
 * passes. At that point movie-only mode loads login directly and movie-and-image mode runs the
 * logo coroutine. UseCNLogin picks "Star_LoginCN" or "Star_Login".
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (AudioSource))]
public class MoviePlay : MonoBehaviour
{
	private float _movieTimer;
	public float delayTime = 5.0f;
	public string movieName = "LOGO_480p_B.mp4";
	public GameObject loadingImage;
	public bool useTwoLogo;
	public GameObject logoOne;
	public GameObject logoTwo;
	public GameObject logoBackground;
	public float showLogoDelay;
	public float logoOneDelay;
	public float logoTwoDelay;
	
	public PlayType playType;
	
	public enum PlayType
	{
		PlayType_MovieOnly,
		PlayType_ImageOnly,
		PlayType_MovieAndImage,
	}
	
	/// <summary>
	/// Set once the delay has passed, so the scene load or the coroutine starts only once and not
	/// every frame after that.
	/// </summary>
	bool isLaunch = false;
	
	private void Start()
	{
		if (playType == PlayType.PlayType_ImageOnly)
		{
			StartCoroutine(EnterLoginScene());
		}
		else
		{
			// Removes the fallback splash object before the movie plays.
			GameObject androidSplashImage = GameObject.Find("AndroidFixSplashImage");
			if (androidSplashImage != null)
				Destroy(androidSplashImage);
					
			_movieTimer = 0;
			Handheld.PlayFullScreenMovie(movieName, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
		}
	}
	
	private void Update()
	{
		if (playType == PlayType.PlayType_ImageOnly) 
		{
			return;
		}
		_movieTimer += Time.deltaTime;
		// Example: with delayTime 5, the frame that first pushes the summed deltaTime past 5
		// seconds triggers the launch.
		if (_movieTimer > delayTime && !isLaunch)
		{
			isLaunch = true;
			if (playType == PlayType.PlayType_MovieOnly)
			{
				loadingImage.SetActive(true);
				logoBackground.SetActive(false);
				if (SWDApplication.instance.UseCNLogin)
				{
					SWDApplication.instance.LoadLevelWithDelay("Star_LoginCN");
				}
				else
				{
					SWDApplication.instance.LoadLevelWithDelay("Star_Login");
				}
			}
			else if (playType == PlayType.PlayType_MovieAndImage)
			{
				StartCoroutine(EnterLoginScene());
			}
		}
	}
		
	
	IEnumerator  EnterLoginScene()
	{
		// With two logos the wait is logoOneDelay plus logoTwoDelay plus 0.5 s before loading (for
		// example 2 + 2 + 0.5 = 4.5 s). With one logo only logoTwo is shown, and the wait is
		// logoTwoDelay plus 0.5 s.
		if(useTwoLogo)
		{
			logoOne.SetActive(true);
			yield return new WaitForSeconds(logoOneDelay);
			
			logoOne.SetActive(false);
			logoTwo.SetActive(true);
			yield return new WaitForSeconds(logoTwoDelay);
		}
		else
		{
			logoOne.SetActive(false);
			logoTwo.SetActive(true);
			yield return new WaitForSeconds(logoTwoDelay);
		}
		
		loadingImage.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		
		// In image-only mode Start never removes the splash object, so it is removed here.
		GameObject splashImage = GameObject.Find("AndroidFixSplashImage");
		if (splashImage != null)
		{
			splashImage.SetActive(false);
			Destroy(splashImage);
		}
				
		logoOne.SetActive(false);
		logoTwo.SetActive(false);
		logoBackground.SetActive(false);
		
		if (SWDApplication.instance.UseCNLogin)
		{
			SWDApplication.instance.LoadLevelWithDelay("Star_LoginCN");
		}
		else
		{
			SWDApplication.instance.LoadLevelWithDelay("Star_Login");
		}
	}
}
