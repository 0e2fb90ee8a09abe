/// <summary>
/// 確認視窗的種類 (UI_SetupConfirmWindow.SetupCheckActionMessage)
/// </summary>
public enum CheckWindowType
{
    LIftBreach,                 //解除限制
    TerminateBreach,            //中止工作
    AcceptMagazinePhoto,
    UploadToFacebook,
    ApplicationQuit,
    UnlockCGStory,
    ExtendNotice_UseItem,
    ExtendNotice_UseDiamond,
    ClearNoticeCountPerHour,
    ResetArenaCoolDown,
    TakeNotice_Item,
    TakeNotice_Diamond,
    RefreshNoticeList,
    JoinStarAgency,
    LiftJoinStarAgency,
    InvestStarAgency,
    DateRejected,
    UnlockOutfitStorage,
    UnlockWearStorage,
    SaveOutfitStorage,
}
