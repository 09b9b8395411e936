using UnityEngine;

[System.Serializable]
public class musicajuego : MonoBehaviour {
	
	/// <summary>
	/// Unmutes the audio source only when the saved Musica preference is 1, otherwise mutes it.
	/// </summary>
	public void Start(){
		if(PlayerPrefs.GetInt("Musica")==1)
			audio.mute=false;
		else
			audio.mute=true;
	}
	
	public void Update() {
        
    }
}
