/*
 * Flaps the wings by swinging their local z scale between downSize and upSize each frame.
 */
using UnityEngine;

[System.Serializable]
public class FlyWings : MonoBehaviour {
	 public Transform wings;
	 public float freq=12;
	 private float upSize=1;
	 private float downSize=-.5f;

	 // Update is called once per frame
	 void Update () {
		 var scaleRange = upSize-downSize;
		 // For example, a PingPong of 0.5 gives 0.5*1.5-0.5 = 0.25.
		 var scaleZ = Mathf.PingPong(Time.time*freq,1)*scaleRange+downSize;
		 var vec= wings.localScale;
		 vec.z=scaleZ;
		 wings.localScale=vec;
	 }
}
