using UnityEngine;

[System.Serializable]
public class animaspider : MonoBehaviour {
	public AudioClip Impacto;
	bool Tocada;
	
	void Recibe(){
		// Only the first hit counts, as with the skeletons.
		if(!Tocada){
			Tocada=true;
			audio.PlayOneShot(Impacto);
			Destroy(gameObject, 0.5f);
		}
	}
}
