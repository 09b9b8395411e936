/*
 * Each frame, a projectile casts a 10-unit ray along its forward axis and reacts to the first
 * collider hit, by name or tag. It sends Recibe messages to the target's scripts, may leave a
 * decal and then destroys itself. When nothing is hit, it counts travelled distance and removes
 * itself at range. The ball never moves itself, so dist is only a timer scaled by speed.
 */
using UnityEngine;

[System.Serializable]
public class Ball : MonoBehaviour {
	
	public float speed=200;
	public float range=200;
	public GameObject ExploPtcl;
	float dist;
	public AudioClip Explo;
	public GameObject DecalHit;
	/// <summary>
	/// Set once a decal-leaving branch has run, so a ball whose Destroy is still pending cannot
	/// react again in a later frame.
	/// </summary>
	bool Tocaalgo;
	public AudioClip Quejido;
	
	void Start(){
		Tocaalgo=false;
	}
	
	void  Update (){
		RaycastHit hit=new RaycastHit();
	    if(Physics.Raycast (transform.position, transform.forward, out hit, 10.0f)){
			// This branch has no return, so the tag checks below still run for the same spider
			// hit.
			if(hit.transform.gameObject.name=="SpiderGris"){
				GameObject.Find("zombie").GetComponent("Animation_S").SendMessage("SpiderGris",10);
				hit.transform.gameObject.GetComponent("animaspider").SendMessage("Recibe");
			}
			if(hit.transform.gameObject.tag=="Zombie")
			{
				GameObject.Find("zombie").GetComponent("Animation_S").SendMessage("Recibe", hit);
				hit.transform.Translate(Vector3.forward*0.1f);
				Destroy(gameObject);
			}
			if(hit.transform.gameObject.tag=="Enemigo"){
				hit.transform.gameObject.GetComponent("IAZombie").SendMessage("Recibe",hit.point);
				Tocaalgo=true;
				Destroy(gameObject,0.001f);
				return;
			}
			if(hit.transform.gameObject.tag=="CabezaEsqueleto" && !Tocaalgo)
			{
				// The head collider sits six levels below the object holding the skeleton script,
				// and either script variant is checked there.
				if(hit.transform.parent.parent.parent.parent.parent.parent.gameObject.GetComponent("animaesqueleto"))
					hit.transform.parent.parent.parent.parent.parent.parent.gameObject.GetComponent("animaesqueleto").SendMessage("Recibe", hit);
				if(hit.transform.parent.parent.parent.parent.parent.parent.gameObject.GetComponent("animaesqueleto2"))
					hit.transform.parent.parent.parent.parent.parent.parent.gameObject.GetComponent("animaesqueleto2").SendMessage("Recibe", hit);
				Tocaalgo=true;
				// The small push along the normal keeps the decal just off the surface, and
				// parenting makes it follow a moving target.
				GameObject tmp_dot = (GameObject) Instantiate(DecalHit, hit.point + 
					hit.normal*0.0001f, Quaternion.LookRotation(hit.normal));
				tmp_dot.transform.Rotate(90, 0, 0);
				if(tmp_dot)
					tmp_dot.transform.parent = hit.transform;
				Destroy(tmp_dot, 1f);
				Destroy(gameObject);
				return;
			}
			if(hit.transform.gameObject.tag=="CuerpoEsqueleto" && !Tocaalgo)
			{
				hit.transform.parent.gameObject.GetComponent("animaesqueleto").SendMessage("Recibe", hit);
				Tocaalgo=true;
				GameObject tmp_dot = (GameObject) Instantiate(DecalHit, hit.point + 
					hit.normal*0.0001f, Quaternion.LookRotation(hit.normal));
				tmp_dot.transform.Rotate(90, 0, 0);
				if(tmp_dot)
					tmp_dot.transform.parent = hit.transform;
				Destroy(tmp_dot, 1f);
				Destroy(gameObject);
				return;
			}
			// Zombie hits are excluded here because their branch above does not set Tocaalgo or
			// return.
			if(hit.transform.gameObject.tag!="Zombie" && !Tocaalgo){
				Tocaalgo=true;
				GameObject tmp_dot = (GameObject) Instantiate(DecalHit, hit.point + 
					hit.normal*0.0001f, Quaternion.LookRotation(hit.normal));
				tmp_dot.transform.Rotate(90, 0, 0);
				try{
				// Decals on Floor stay unparented, and any exception from parenting is swallowed
				// so the ball is still destroyed.
				if(tmp_dot && hit.transform.gameObject.tag!="Floor")
					tmp_dot.transform.parent = hit.transform;
				}
				catch(System.Exception){
				}
				Destroy(tmp_dot, 5f);
				Destroy(gameObject);
			}
		}
		// With the defaults of speed 200 and range 200, a ball that hits nothing lasts about one
		// second.
		dist+=Time.deltaTime*speed;
		if(dist>=range)
	        Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider other) {
		
	}
}
