/*
 * Destroys its own game object once the particle system fetched from it in Awake has stopped.
 */
using UnityEngine;

[System.Serializable]
public class AutoDestroy : MonoBehaviour {
	
	public ParticleSystem tmpPtclObj;
	
	void  Awake (){
		tmpPtclObj = (ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem));
	}
	
	void  Update (){
		if(tmpPtclObj.isStopped)
			Destroy(gameObject);
	}
}
