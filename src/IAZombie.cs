using UnityEngine;

[System.Serializable]
public class IAZombie : MonoBehaviour {
	public AudioClip Impacto;
	bool Tocado;
	
	void Recibe(Vector3 punto){
		// Only the first hit counts, as with the spider.
		if(!Tocado){
			Tocado=true;
			audio.PlayOneShot(Impacto);
			Destroy(gameObject, 0.5f);
		}
	}
}
