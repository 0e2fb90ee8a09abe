/// <summary>
/// Plain field holder with no behaviour; callers set and read every public field.
/// </summary>
public class ActivityAnno {
	public ENUM_ActivityType activityType;
	public int guid;
	public UIAtlas uiAt;
	public string sprName;
	public string note;
	public string note_2;
	public int beginData;
	public int endData;
	public string acURL;
}
