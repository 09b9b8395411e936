/*
 * A variant of animaesqueleto with animations and an attack. It rises faster to y -0.0278, plays
 * its waiting animation and holds for five seconds before sinking. While it is held and the main
 * camera is within 3.5 units, it plays its attack every two seconds. Recibe reports CalaveraTocada
 * with 2 instead of 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animaesqueleto2 : MonoBehaviour {
	Vector3 posini;
	int subiendo=2;
	float tparada;
	public AudioClip Sonido;
	public AudioClip Impacto;
	Vector3 Cam;
	public GameObject Explosion;
	Animation anim;
	/// <summary>
	/// It counts from spawn and is reset only by Ataca, so the first attack can fire as soon as the
	/// skeleton stops rising.
	/// </summary>
	float timer;
	
	void Start () {
		anim=(Animation)GetComponent("Animation");
		posini=transform.position;
		transform.Rotate(0, 180,180);
		audio.pitch=Random.Range(0.38f, 0.78f);
		audio.PlayOneShot(Sonido);
		Cam=Camera.mainCamera.transform.position;
		float xrandom=Random.Range(Cam.x-1.2f, Cam.x+1.2f);
		Vector3 vec=transform.position;vec.x=xrandom;transform.position=vec;
		float zrandom=Random.Range(Cam.z-2, Cam.z-7);
		vec=transform.position;vec.z=zrandom;transform.position=vec;
		StartCoroutine(Sube());
	}
	
	IEnumerator Sube(){
		yield return new WaitForSeconds(Random.Range(0.1f, 1.5f));
		subiendo=1;
	}
	
	void Ataca(){
		timer=0;
		anim.Stop();
		anim.Play("attack",PlayMode.StopAll);
	}
	
	void  Recibe(RaycastHit hit){
		if(subiendo>-1){
			subiendo=-1;
			tparada=0;
			Camera.mainCamera.GetComponent("raycamcementerio").SendMessage("CalaveraTocada",2);
			GameObject explot=(GameObject) Instantiate(Explosion, hit.point + 
				hit.normal*0.0001f, Quaternion.LookRotation(new Vector3(0,1,0)));
			explot.transform.localScale=new Vector3(0.5f, 0.5f, 0.5f);
			explot.transform.parent=hit.transform;
			audio.PlayOneShot(Impacto);
		}
	}
	
	void Update () {
		float dist=(Camera.mainCamera.transform.position-transform.position).magnitude;
		timer+=Time.deltaTime;
		// Example: if the camera is at distance 3.0, the attack animation plays but no damage is
		// sent, because ReciboDolor needs a distance under 2.8.
		if(timer>=2.0f && dist<3.5f && subiendo==0){
			Ataca();
			if(dist<2.8f)
				Camera.mainCamera.GetComponent("raycamcementerio").SendMessage("ReciboDolor");
		}
		
		if(subiendo==1){
			float altura=transform.position.y+Time.deltaTime*0.3f;
			Vector3 vec=transform.position;vec.y=altura;transform.position=vec;
			if(transform.position.y>=-0.02776456f)
			{
				subiendo=0;
				tparada=Time.time;
				anim.Stop();
				anim.Play("waitingforbattle",PlayMode.StopAll);
			}
		}
		// The state 0 to -1 change falls straight into the sinking branch in the same frame.
		if(subiendo==0){
			if((Time.time-tparada)> 5)
				subiendo=-1;
		}
		
		if(subiendo==-1){
			float altura=transform.position.y-Time.deltaTime*3.2f;
			Vector3 vec=transform.position;vec.y=altura;transform.position=vec;
			if(transform.position.y<=posini.y)
			{
				Camera.mainCamera.GetComponent("raycamcementerio").SendMessage("CalaveraMuerta");
				Destroy(gameObject, 0.5f);
				// Leaving state -1 ensures CalaveraMuerta is sent only once before the delayed
				// destroy.
				subiendo=1;
			}
		}
	}
}
