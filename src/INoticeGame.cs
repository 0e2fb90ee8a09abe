/*
 * Base for launchers that open a notice mini-game with a finish callback; each one sets type, and
 * Unload does nothing by default.
 */
using UnityEngine;

public abstract class INoticeGame {
	public ENUM_SavvyType type { get; protected set; }
	
	public abstract void OpenGame(int workGuid, GameStageSystem.OnStageFinished onFinished);
	
	public virtual void Unload() {
		
	}
}
