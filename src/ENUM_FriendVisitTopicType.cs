/*
 * Two visit topics, 0 and 1; ENUM_TopicType_Max is 2, their count.
 */
using UnityEngine;


/// <summary>
/// 话题类型
/// </summary>
public enum ENUM_FriendVisitTopicType
{
	ENUM_VisitTopicType_0,
	ENUM_VisitTopicType_1,
	ENUM_TopicType_Max,
};
