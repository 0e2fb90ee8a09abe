/*
 * An abstract base for game states: each has a name fixed at construction and a publicly settable
 * status, and subclasses supply the lifecycle callbacks.
 */
using UnityEngine;
using LitJson;

namespace GameFramework
{
    ///<summary>
    /// Defines the interface for all game states to implement.
    ///</summary>
    public abstract class GameState
    {
    	public enum Status
    	{
    		Actived,
    		Unactived
    	}
    	public GameState(string name) { this.name = name; }
    	public string name { get; private set; }
		/// <summary>
		/// Nothing here assigns status, so it stays Actived, the enum's zero value, until set.
		/// </summary>
		public Status status { get;  set; }
		
        public abstract void begin();
        public abstract void update();
        public abstract void onGUI();
        public abstract void end();
        public abstract void suspend();
        public abstract void resume();

    }
}
