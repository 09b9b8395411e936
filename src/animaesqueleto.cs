/*
 * A skeleton popping out of the ground, driven by the state in subiendo. It waits in state 2 until
 * Sube sets 1, rises until y reaches -1.21 and holds there for two seconds in state 0. It then
 * sinks in state -1 back to its start height, reports CalaveraMuerta to raycamcementerio and is
 * destroyed. Recibe can cut any state short into state -1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animaesqueleto : MonoBehaviour {
	Vector3 posini;
	int subiendo=2;
	float tparada;
	public AudioClip Sonido;
	public AudioClip Impacto;
	Vector3 Cam;
	public GameObject Explosion;
	
	void Start () {
		posini=transform.position;
		transform.Rotate(0, 180,180);
		audio.pitch=Random.Range(0.38f, 0.78f);
		audio.PlayOneShot(Sonido);
		Cam=Camera.mainCamera.transform.position;
		// Start places it at a random spot within 1.5 units sideways of the camera and between 2
		// and 6 units toward lower z.
		float xrandom=Random.Range(Cam.x-1.5f, Cam.x+1.5f);
		Vector3 vec=transform.position;vec.x=xrandom;transform.position=vec;
		float zrandom=Random.Range(Cam.z-2, Cam.z-6);
		vec=transform.position;vec.z=zrandom;transform.position=vec;
		StartCoroutine(Sube());
	}
	
	IEnumerator Sube(){
		yield return new WaitForSeconds(Random.Range(0.1f, 1.5f));
		subiendo=1;
	}
	
	void  Recibe(RaycastHit hit){
		// Hits are only accepted before sinking starts, so each skeleton reports CalaveraTocada at
		// most once.
		if(subiendo>-1){
			subiendo=-1;
			tparada=0;
			Camera.mainCamera.GetComponent("raycamcementerio").SendMessage("CalaveraTocada",1);
			GameObject explot=(GameObject) Instantiate(Explosion, hit.point + 
				hit.normal*0.0001f, Quaternion.LookRotation(new Vector3(0,1,0)));
			explot.transform.localScale=new Vector3(0.5f, 0.5f, 0.5f);
			explot.transform.parent=hit.transform;
			audio.PlayOneShot(Impacto);
		}
	}
	
	void Update () {
		
		if(subiendo==1){
			float altura=transform.position.y+Time.deltaTime*0.2f;
			Vector3 vec=transform.position;vec.y=altura;transform.position=vec;
			if(transform.position.y>=-1.21f)
			{
				subiendo=0;
				tparada=Time.time;
			}
		}
		if(subiendo==0){
			if((Time.time-tparada)> 2)
				subiendo=-1;
		}
		
		if(subiendo==-1){
			float altura=transform.position.y-Time.deltaTime*2.2f;
			Vector3 vec=transform.position;vec.y=altura;transform.position=vec;
			if(transform.position.y<=posini.y)
			{
				Camera.mainCamera.GetComponent("raycamcementerio").SendMessage("CalaveraMuerta");
				Destroy(gameObject, 0.5f);
				// Leaving state -1 keeps CalaveraMuerta from being sent again during the 0.5 s
				// before destruction.
				subiendo=1;
			}
		}
	}
}
