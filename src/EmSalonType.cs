/// <summary>
/// 沙龍部位, 值即 sSalonData / sSalonID 的索引 (0 髮型, 1 眼, 2 嘴, 3 腮紅, 4 臉)
/// </summary>
public enum EmSalonType
{
    HairStyle = 0,
    Eyes = 1,
    Mouth = 2,
    Blush = 3,
    Head = 4,
}
