using UnityEngine;

[System.Serializable]
public class fuegolanza : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Runs when a particle hits a collider, which needs collision messages on the particle system.
	/// </summary>
	void  OnParticleCollision (GameObject other) {
		Debug.Log(other.tag);
			if(other.tag=="Zombie")
				GameObject.Find("zombie").GetComponent("Animation_S").SendMessage("Mequemo");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
