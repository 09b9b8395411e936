/*
 * A flamethrower: Dispara turns on flame emission and sound and stores the time, and Update turns
 * both off two seconds later.
 */
using UnityEngine;

[System.Serializable]
public class lanzallamas : MonoBehaviour {
	public ParticleSystem LLamas;
	float Tiempo;
	
	public void OrientaArma(Vector3 dest){
		transform.LookAt(dest);	    
	}
	
	public void Dispara(){
		LLamas.enableEmission=true;
		Tiempo=Time.time;
		audio.mute=false;
	}
	
	void Start () {
		audio.mute=true;
	}
	
	// Update is called once per frame
	void Update () {
		// A Tiempo of 0 means idle.
		if(Tiempo>0 && (Time.time-Tiempo)>2){
			if(LLamas.enableEmission){
				LLamas.enableEmission=false;
				Tiempo=0;
				audio.mute=true;
			}
		}
	}
}
