/*
 * Shows the player's profile each time the panel is enabled: name, age, height, weight, birthday
 * and title labels, an experience label and bar, and sprites for sex and constellation. All of it
 * is read from RoleSystem, and any serialized widget left unassigned is skipped.
 */
using UnityEngine;

public class UI_SetRoleInfo : MonoBehaviour
{
	[SerializeField]
	UILabel artName;
	[SerializeField]
	UILabel artAge;
	[SerializeField]
	UILabel artHeight;
	[SerializeField]
	UILabel artWeight;
	[SerializeField]
	UILabel artBirthdayMonth;
	[SerializeField]
	UILabel artBirthdayDay;
	[SerializeField]
	UILabel artTitle;
	[SerializeField]
	UISprite artSex;
	[SerializeField]
	UISprite artConstellation;
	
	[SerializeField]
	UI_SetupProgressBar progressBar;

    /// <summary>
    /// Re-read from SWDApplication on every refresh. When it is null, nothing is updated.
    /// </summary>
    RoleSystem roleSystem = null;
	
	[SerializeField]
	UISlider m_UISldExpBar;

	[SerializeField]
	UILabel m_UILabExp;
	
	void OnEnable()
	{
        SetRoleValue();
	}

	void SetExpBar(float p)
	{
		if(m_UISldExpBar != null)
		{
			m_UISldExpBar.value = p;
		}
	}
	
	void SetExp(string str)
	{
		if(m_UILabExp != null)
		{
			m_UILabExp.text = str;
		}
	}
	
	void SetRoleValue()
	{
        roleSystem = SWDApplication.instance.roleSystem;
        if (roleSystem == null) {
            return;
        }
        if (artName != null)
        {
            artName.text = roleSystem.GetRoleName();
        }
        if (artAge != null)
        {
            artAge.text = roleSystem.GetRoleAge().ToString();
        }
        if (artHeight != null)
        {
            artHeight.text = roleSystem.GetRoleHeight().ToString();
        }
        if (artWeight != null)
        {
            artWeight.text = roleSystem.GetRoleWeight().ToString();
        }
        if (artBirthdayMonth != null)
        {
            artBirthdayMonth.text = roleSystem.GetRoleBirthMonth().ToString();
        }
        if (artBirthdayDay != null)
        {
            artBirthdayDay.text = roleSystem.GetRoleBirthDay().ToString();
        }
		if(artTitle != null)
        {
            artTitle.text = roleSystem.GetRoleTitle().ToString();
		}

        // When function switch 31 is 0, the label shows total arts experience against the current
        // level's Exp value. For example, 160/250 sets the bar to 0.64.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_31) == 0)
		{
			SetExp(roleSystem.GetRole_ArtsExp()+"/"+GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()).Exp);
			SetExpBar((float)roleSystem.GetRole_ArtsExp()/(float)GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()).Exp);
		}
		else
		{
            // At or above the level held in function switch 13, the label shows system sentence
            // 150 and the bar is emptied.
            if (roleSystem.GetRole_Level() >= GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_13))
			{
				SetExp(SentenceManager.GetSystemSentence(150));
				SetExpBar(0);
			}else{
                // Otherwise progress is measured within the current level, treating each level's
                // Exp as a running total. With level 2 at 100, level 3 at 250 and 160 experience
                // at level 3, the label reads 60/150 and the bar 0.4.
                SetExp((roleSystem.GetRole_ArtsExp() - GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()-1).Exp)
                    + "/" + (GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()).Exp - GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level() - 1).Exp));

                // Both differences are cast to float so the ratio is computed in floating point.
                SetExpBar((float)(roleSystem.GetRole_ArtsExp() - GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()-1).Exp)
				/ (float)(GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()).Exp - GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()-1).Exp));
			}
		}
		
		// Sex types other than man and woman leave the sprite as it was.
		switch(roleSystem.GetRoleSexType())
		{
			case ENUM_SexType.ENUM_SexType_Man:
				if(artSex != null)
                    artSex.spriteName = "Title_Boy";
				break;
			case ENUM_SexType.ENUM_SexType_Woman:
				if(artSex != null)
                    artSex.spriteName = "Title_Girl";
				break;
			default:
				break;
		}
		
		// Sprite numbers follow zodiac order, from Aries as 1 to Pisces as 12, regardless of the
		// order of the cases. An unlisted value keeps the previous sprite.
		switch(roleSystem.GetRoleConstellation())
		{
		    case ENUM_ConstellationType.ENUM_ConstellationType_Aquarius:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_11";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Aries:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_1";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Cancer:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_4";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Capricorn:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_10";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Gemini:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_3";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Leo:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_5";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Libra:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_7";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Pisces:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_12";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Sagittarius:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_9";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Scorpio:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_8";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Taurus:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_2";
				break;
			case ENUM_ConstellationType.ENUM_ConstellationType_Virgo:
				if(artConstellation != null)
                    artConstellation.spriteName = "Title_Constellation_6";
				break;
			default:
				break;
		}
	}

}
