/*
 * Queues broadcast messages and plays them one at a time on the BroadcastManager marquee, first
 * in, first out.
 */
using UnityEngine;
using System.Collections.Generic;

public class OfflineMessagetSystem {
	
	public BroadcastManager m_Broadcast;
	
	public List<S_SystemMessages> broadcastContentList = new List<S_SystemMessages>();
	
	public void InitialBroadcastManager( BroadcastManager broadcastManager){
		m_Broadcast = broadcastManager;
	}
	
	public void AddBroarcastContent( S_SystemMessages content){
		broadcastContentList.Add( content);
		
		// Starts playback only while idle; otherwise the message waits until BroadcastPlayMarquee
		// runs again.
		if( !m_Broadcast.isPlaying){
			BroadcastPlayMarquee();
		}
	}
	
	public void BroadcastPlayMarquee(){
		
		// An empty queue stops the marquee.
		if( broadcastContentList.Count == 0){
			m_Broadcast.StopMarquee();
			return;
		}
		
		
		S_SystemMessages temp = new S_SystemMessages();
		temp.strContents = broadcastContentList[0].strContents;
		temp.iTime = broadcastContentList[0].iTime;
		
		broadcastContentList.RemoveAt(0);
		
		m_Broadcast.PlayMarquee( temp);
	}
	
}
