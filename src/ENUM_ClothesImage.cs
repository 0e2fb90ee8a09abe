using UnityEngine;

//服装时装形象
public enum ENUM_ClothesImage
{
	/// <summary>
	/// None is -1, so Wear starts at 0 and a default value reads as Wear, not unknown.
	/// </summary>
	ENUM_CLothesImage_None = -1,		//未知
	ENUM_ClothesImage_Wear,				//日常修身型形象  
	ENUM_ClothesImage_Outfit,			//有个性特色造型特征形象
};
