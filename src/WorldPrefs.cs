/*
 * Collects shared enums, one delegate and three small interfaces used across the program. System
 * is imported only for the Type parameter in IConverter's non-generic deserializeObject.
 */
using System;

public enum ENUM_WorldPrefsString
{
    /// <summary>
    /// This is the sole member, so its value is 0.
    /// </summary>
    AccountID,
}

public enum ERoomBG
{
    Deep,
    Closet,
    Trophy,
    Bed,
}

public enum Enum_AvatarBodyPart
{
    Enum_AvatarBodyPart_Back,
    Enum_AvatarBodyPart_Bag,
    Enum_AvatarBodyPart_Blush,
    Enum_AvatarBodyPart_Earring,
    Enum_AvatarBodyPart_Neck,
    Enum_AvatarBodyPart_Eyes,
    Enum_AvatarBodyPart_Glass,
    Enum_AvatarBodyPart_Mouth,
    Enum_AvatarBodyPart_HairAdorn,
    Enum_AvatarBodyPart_HairBack,
    Enum_AvatarBodyPart_HairFront,
    Enum_AvatarBodyPart_Head,
    Enum_AvatarBodyPart_Spine,
    Enum_AvatarBodyPart_LeftForeArm,
    Enum_AvatarBodyPart_RightForeArm,
    Enum_AvatarBodyPart_LeftUpperArm,
    Enum_AvatarBodyPart_RightUpperArm,
    Enum_AvatarBodyPart_LeftHand,
    Enum_AvatarBodyPart_RightHand,
    Enum_AvatarBodyPart_Pelvis,
    Enum_AvatarBodyPart_LeftThigh,
    Enum_AvatarBodyPart_RightThigh,
    Enum_AvatarBodyPart_LeftCalf,
    Enum_AvatarBodyPart_RightCalf,
    Enum_AvatarBodyPart_LeftFoot,
    Enum_AvatarBodyPart_RightFoot,
    Enum_AvatarBodyPart_LeftBubble,
    Enum_AvatarBodyPart_RightBubble,
}

public enum ExpansionButtonType
{
    EB_SysSet,
    EB_Room,
    EB_Pet,
    EB_Suit,
    EB_Backpack,
    EB_Strengthen,
    EB_Craft,
    /// <summary>
    /// EB_Max takes the implicit value 7, the count of buttons listed before it.
    /// </summary>
    EB_Max
}

public enum FieldTarget
{
    Score,
    Jelly,
    Block,
    Color,
    SugarDrop
}

public interface IConverter
{
    string serializeObject(object data);
    /// <summary>
    /// The generic overload fixes the target type at compile time, while the overload below takes
    /// it as a runtime Type.
    /// </summary>
    T deserializeObject<T>(string value);
    object deserializeObject(string value, Type type);
}

public interface IUIOpera
{
    float UIMoveIn();
    float UIMoveOut();
}

public interface I_BaseDBF
{
    //取得Table中的GUID数据
    int GetGUID();

    /// <summary>
    /// The record to fill is passed in and the method returns void, so an implementation writes the
    /// parsed JSON into that object.
    /// </summary>
    void ParseJson(string JsonString, I_BaseDBF Record);
}

public enum LanguageType
{
    TranditionalChinese,
    SimplifiedChinese,
    English
}

public enum Limitation
{
    Moves,
    Time,
}

public enum LoveDateConfirmType
{
    InviteFail,
    TargetInvite,
    Map,
    SelectGift,
    AcceptGift,
    SetupFinish
}

public delegate void OnSelectElement(IScrollViewElement iElement);

public enum ENUM_YSDKLoginType
{
    /// <summary>
    /// None is 0, the default for an unset field of this type.
    /// </summary>
    ENUM_YSDKLoginType_None,
    ENUM_YSDKLoginType_QQ,
    ENUM_YSDKLoginType_WX
}
