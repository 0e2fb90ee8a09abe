/*
 * Subclasses call Recycle to return their game object to ObjectPool under objName.
 */
using UnityEngine;

public abstract class ObjPoolRecycle : MonoBehaviour {
	protected string objName;

	public void SetObjectName(string objName){
		this.objName = objName;
	}
	protected void Recycle(){
		ObjectPool.PutObject(gameObject,objName);
	}
}
