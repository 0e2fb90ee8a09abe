/*
 * Chooses and shows a status message after a notice game. Result first hides every status object,
 * then picks label text from the notice system's pressure warning, its repeated-failure check and
 * the game evaluation. It writes the same text to the optional second label and sets both labels'
 * visibility. Finally it shows the progress label on success or the bonus object on failure.
 */
using UnityEngine;
using System.Collections;

public class Work_PressureDetect : MonoBehaviour
{
	public UILabel pressureWarning;
	public UILabel noticeProgress;

	public GameObject bonusGO;

	[SerializeField]
	UILabel m_PressureWarning_Other;

	public static bool serverResult = false;

	void Start ()
	{
	
	}

	/// <summary>
	/// Hiding everything on disable means the panel stays blank until Result runs again.
	/// </summary>
	void OnDisable()
	{
		pressureWarning.gameObject.SetActive(false);

		if ( m_PressureWarning_Other != null )
		{
			m_PressureWarning_Other.gameObject.SetActive( false );
		}

		noticeProgress.gameObject.SetActive(false);

		bonusGO.SetActive( false );
	}
	
	void OnEnable()
	{
	}

	public void Result()
	{
		pressureWarning.gameObject.SetActive(false);

		if ( m_PressureWarning_Other != null )
		{
			m_PressureWarning_Other.gameObject.SetActive( false );
		}

		noticeProgress.gameObject.SetActive(false);

		bonusGO.SetActive( false );

		// True only when failures are too many and the evaluation is ENUM_GameEvaluation_0; later
		// reused as the visibility flag.
		bool iFailureTooManyTimes = false;
		if (SWDApplication.instance.noticeSystem.FailureTooManyTimes() == true && SWDApplication.instance.noticeSystem.gameEvaluation == ENUM_GameEvaluation.ENUM_GameEvaluation_0)
		{
			iFailureTooManyTimes = true;
		}
		
		if (pressureWarning != null)
		{
			// Text precedence: a pressure warning with a selected notice and evaluation 0 gives
			// 10150, replaced by 10156 if failures are also too many; failures alone give 10155;
			// anything else gives 10149.
			if (SWDApplication.instance.noticeSystem.GetPressureWarning() == true && SWDApplication.instance.tempDataSystem.selectedNoticeGUID > 0 && SWDApplication.instance.noticeSystem.gameEvaluation == ENUM_GameEvaluation.ENUM_GameEvaluation_0)
			{
				pressureWarning.text = SentenceManager.GetSystemSentence(10150);
				
				if(iFailureTooManyTimes == true)
				{
					pressureWarning.text = SentenceManager.GetSystemSentence(10156);
				}
			}
			else if(iFailureTooManyTimes == true)
			{
				pressureWarning.text = SentenceManager.GetSystemSentence(10155);
			}
			else
			{
				pressureWarning.text = SentenceManager.GetSystemSentence(10149);
			}
		}


		if ( m_PressureWarning_Other != null )
		{
			if( SWDApplication.instance.noticeSystem.GetPressureWarning() == true && 
			    SWDApplication.instance.tempDataSystem.selectedNoticeGUID > 0 && 
			    SWDApplication.instance.noticeSystem.gameEvaluation == ENUM_GameEvaluation.ENUM_GameEvaluation_0 )
			{
				m_PressureWarning_Other.text = SentenceManager.GetSystemSentence(10150);
				
				if(iFailureTooManyTimes == true)
				{
					m_PressureWarning_Other.text = SentenceManager.GetSystemSentence(10156);
				}

			}
			else if( iFailureTooManyTimes == true)
			{
				m_PressureWarning_Other.text = SentenceManager.GetSystemSentence(10155);
			}
			else
			{
				m_PressureWarning_Other.text = SentenceManager.GetSystemSentence(10149);
			}
		}

		// From here the flag means too many failures or a pressure warning, so a warning with no
		// selected notice still shows the label, carrying the 10149 text.
		if(iFailureTooManyTimes == false)
		{
			iFailureTooManyTimes = SWDApplication.instance.noticeSystem.GetPressureWarning();
		}

		if (pressureWarning != null)
		{
			pressureWarning.gameObject.SetActive(iFailureTooManyTimes);
		}

		if ( m_PressureWarning_Other != null )
		{
			m_PressureWarning_Other.gameObject.SetActive( iFailureTooManyTimes );
		}

		// Exactly one of progress and bonus ends up visible, keyed on the static success flag.
		noticeProgress.gameObject.SetActive( JsonSlot_Notice.noticeGameSuccess );

		bonusGO.SetActive( !JsonSlot_Notice.noticeGameSuccess );
	}

	/// <summary>
	/// Waits 1.5 seconds, then shows the warning and hides progress if a pressure warning exists;
	/// otherwise it hides the warning and shows progress only on success.
	/// </summary>
	IEnumerator DetectPressure()
	{
		yield return new WaitForSeconds(1.5f);
		if (SWDApplication.instance.noticeSystem.GetPressureWarning() == true)
		{
			pressureWarning.gameObject.SetActive(true);
			noticeProgress.gameObject.SetActive(false);
		}
		else
		{
			pressureWarning.gameObject.SetActive(false);
			if (JsonSlot_Notice.noticeGameSuccess)
			{
				noticeProgress.gameObject.SetActive(true);
			}
		}
	}

}
