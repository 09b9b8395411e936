using UnityEngine;

[System.Serializable]
public class RayCast : MonoBehaviour {
	/// <summary>
	/// The weapon chosen in menuobjetos: 0 ray, 1 flamethrower, 2 M4A1 rifle (default), 3 AK47, 4 bow.
	/// Each is found by the name of its model, as raycamcementerio finds its weapons.
	/// </summary>
	int ObjetoActual=2;
	string[] Armas={"", "LanzaLLamas", "M4A1", "Ak-47", "Arco"};
	bool Pulsado;
	RaycastHit hit;
	
	public void SetObjeto(int objeto){
		ObjetoActual=objeto;
	}
	
	void Update () {
		// The ray has no weapon model and fires nothing.
		if(ObjetoActual==0)
			return;
		// A weapon hidden by an open menu is not found, so it neither aims nor fires.
		GameObject arma=GameObject.Find(Armas[ObjetoActual]);
		if(!arma)
			return;
		string script=ObjetoActual==1 ? "lanzallamas" : "rifleasalto";
		if(Input.GetMouseButtonDown(0)){
			// Presses in the bottom fifth of the screen are ignored, as in raycamcementerio.
			if(Input.mousePosition.y < Screen.height/5)
				return;
			Pulsado=true;
			// The bow loads its arrow on the press.
			if(ObjetoActual==4)
				arma.GetComponent(script).SendMessage("CargaFlecha");
		}
		if(Pulsado && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10))
			arma.GetComponent(script).SendMessage("OrientaArma", hit.point);
		if(Input.GetMouseButtonUp(0) && Pulsado){
			Pulsado=false;
			if(ObjetoActual==1)
				arma.GetComponent(script).SendMessage("Dispara");
			else
				arma.GetComponent(script).SendMessage("Dispara", hit.point);
		}
	}
}
