// Stand-in for the ad service's script ("Menu" on the object "publicidadadmob"): it shows no ad and
// says that a full-screen ad was asked for.
using UnityEngine;

public class Menu : MonoBehaviour {
	public void MuestraCompleto() {
		Debug.Log("ad: a full-screen ad was asked for (stand-in, none shown)");
	}
}
