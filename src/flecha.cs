/*
 * An arrow that reacts to the first collider its 2-unit forward ray finds. It notifies Enemigo,
 * spider or Zombie targets by message and plays a sound. Then it stops its rigidbody, sticks to
 * the hit point as a child of the target and stays for 45 seconds. Enemigo hits destroy it at once
 * instead.
 */
using UnityEngine;

[System.Serializable]
public class flecha : MonoBehaviour {
	
	float speed=200;
	public float range=100;
	float dist;
	bool Tocaalgo;
	public AudioClip Quejido;
	public AudioClip Golpe;
	
	void Start(){
		Tocaalgo=false;
	}
	
	void  Update (){
		RaycastHit hit=new RaycastHit();
	    if(Physics.Raycast (transform.position, transform.forward, out hit, 2.0f) && !Tocaalgo){
			// Setting this first makes every later frame skip the ray handling, including the
			// range check below.
			Tocaalgo=true;
			if(hit.transform.gameObject.tag=="Enemigo"){
				hit.transform.gameObject.GetComponent("IAZombie").SendMessage("Recibe",hit.point);
				Tocaalgo=true;
				Destroy(gameObject,0.001f);
				return;
			}
			if(hit.transform.gameObject.name=="SpiderGris"){
				GameObject.Find("zombie").GetComponent("Animation_S").SendMessage("SpiderGris",30);
				hit.transform.gameObject.GetComponent("animaspider").SendMessage("Recibe");
			}
			if(hit.transform.gameObject.tag=="Zombie"){
				GameObject.Find("zombie").GetComponent("Animation_S").SendMessage("Recibe", hit);
				audio.pitch=Random.Range(0.4f, 0.8f);
				audio.PlayOneShot(Quejido);
			}
			else
				audio.PlayOneShot(Golpe);
			// The velocity is zeroed before parenting so the stuck arrow no longer flies off its
			// target.
			gameObject.rigidbody.velocity=new Vector3(0,0,0);
			transform.position=hit.point;
			transform.parent=hit.transform;
			Destroy(gameObject, 45);
		}
		// At speed 200 a range of 100 is passed after half a second; an arrow that hit nothing then
		// lasts 10 more seconds.
		dist+=Time.deltaTime*speed;
		if(dist>=range && !Tocaalgo)
	        Destroy(gameObject, 10);
	}
	
	void OnTriggerEnter(Collider other) {
		
	}
}
