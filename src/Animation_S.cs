using UnityEngine;

[System.Serializable]
public class Animation_S : MonoBehaviour {
	Animation anim;
	
	void Start () {
		anim=(Animation)GetComponent("Animation");
	}
	
	void Recibe(RaycastHit hit){
		anim.Stop();
		anim.Play("hit",PlayMode.StopAll);
	}
	
	void Mequemo(){
		anim.Play("burn",PlayMode.StopAll);
	}
	
	void SpiderGris(int puntos){
		// The spider's points go to the running total that raycamcementerio.FinalEtapa keeps.
		PlayerPrefs.SetInt("puntos", PlayerPrefs.GetInt("puntos")+puntos);
		PlayerPrefs.Save();
	}
}
