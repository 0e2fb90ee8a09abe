/*
 * Holds Inspector-assigned references for drawing a room. For each surface or furniture slot it
 * keeps the on-screen sprite, the atlas to draw from and the sprite name within that atlas. An
 * array of furniture sprites sits alongside these slots.
 */
using UnityEngine;

public class PlayerPrefs_room : MonoBehaviour {
	//地板  
	public	 UISprite main_Floor;
	public	 UIAtlas FloorAtlas;
	public	 string FloorSpriteName;
// 左墙
    public	 UISprite main_Wall_L;
	public	 UIAtlas Wall_L_Atlas;
	public	 string Wall_L_SpriteName;
    /// <summary>
    /// The right wall slot uses the same sprite, atlas and sprite-name triple as the left wall.
    /// </summary>
    public	 UISprite main_Wall_R;
	public	 UIAtlas Wall_R_Atlas;
	public	 string Wall_R_SpriteName;
//墙壁装饰
	public	 UISprite main_Mural;
	public	 UIAtlas MuralAtlas;
	public	 string MuralSpriteName;
//第一块地毯
	public	 UISprite main_Carpet_one;
	public	 UIAtlas Carpet_oneAtlas;
	public	 string Carpet_oneSpriteName;
//墙角装饰
	public	 UISprite main_CornerDecoration;
	public	 UIAtlas CornerDecorationAtlas;
	public	 string CornerDecorationSpriteName;
//衣柜
	public	 UISprite main_Wardrobe;
	public	 UIAtlas WardrobeAtlas;
	public	 string WardrobeSpriteName;
//床
	public	 UISprite main_Bed;
	public	 UIAtlas BedAtlas;
	public	 string BedSpriteName;
//梳妆台
	public	 UISprite main_Dresser;
	public	 UIAtlas DresserAtlas;
	public	 string DresserSpriteName;
//沙发
	public	 UISprite main_Sofa;
	public	 UIAtlas SofaAtlas;
	public	 string SofaSpriteName;
//床头椅
	public	 UISprite main_BedChair;
	public	 UIAtlas BedChairAtlas;
	public	 string BedChairSpriteName;
//电视柜
	public	 UISprite main_TVCabinet;
	public	 UIAtlas TVCabinetAtlas;
	public	 string TVCabinetSpriteName;
//勋章柜
	public	 UISprite main_MedalsCloset;
	public	 UIAtlas MedalsClosetAtlas;
	public	 string MedalsClosetSpriteName;
//家庭影院
	public	 UISprite main_HomeTheater;
	public	 UIAtlas HomeTheaterAtlas;
	public	 string HomeTheaterpriteName;

	/// <summary>
	/// The field is public, so Unity serializes it; the length of 13 is only the default, and a
	/// size set in the Inspector replaces it.
	/// </summary>
	public	 UISprite[] SpriteFurnitureList = new UISprite[13];

    void OnClick()
    {
    }
}
