/// <summary>
/// 滑動縮放的四種視角, 值即 avatarSystem.avatarScrollMode (0 到 3)
/// </summary>
public enum ScrollMode
{
    Low,        //全身
    Lenient,
    High,       //近照
    Shoes,      //鞋子
}
