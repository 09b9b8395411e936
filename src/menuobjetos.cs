/*
 * A weapon selection menu. Each button stores an index from 0 to 4 and calls ProcesaSeleccion,
 * which updates the icon, closes the menu toggle and sends the index to the camera's RayCast
 * script. OcultaArmas hides every weapon model while either menu toggle is on and shows the
 * selected one when both are off. CargaJuego shows the loading panel and loads the cementerio
 * scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class menuobjetos : MonoBehaviour {
	public GameObject Rifle;
	public GameObject AK47;
	public GameObject LanzaLLamas;
	public GameObject Arco;
	public Toggle MenuObj;
	public GameObject Panel;
	/// <summary>
	/// Indexed directly by ObjSeleccionado, so it needs at least five sprites.
	/// </summary>
	public Sprite[] Iconos;
	public Image IconoSup;
	int ObjSeleccionado;
	public AudioClip SonidoBtn;
	public Toggle MenuTienda;
	public GameObject BotonJuegos;
	public	GameObject PanelLoading;
	
	public void CargaJuego() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		StartCoroutine(CargaNivel());
	}
	
	private IEnumerator CargaNivel(){
	  PanelLoading.SetActive(true);
	  audio.PlayOneShot(SonidoBtn);
	  // The short wait lets the click sound start and the loading panel show before the scene
	  // load.
	  yield return new WaitForSeconds(0.2f);
	  Application.LoadLevel("cementerio");
	}
	
	// Use this for initialization
	void Start () {
		// Index 2 is selected by default and also goes through ProcesaSeleccion, so RayCast gets
		// it at start.
		IconoSup.sprite=Iconos[2];
		ObjSeleccionado=2;
		PanelLoading.SetActive(false);
		ProcesaSeleccion();
	}
	
	public void BotonLanzaLLamas(){
		ObjSeleccionado=1;
		ProcesaSeleccion();
	}
	
	public void BotonRayo(){
		ObjSeleccionado=0;
		ProcesaSeleccion();
	}
	
	public void BotonM4A1(){
		ObjSeleccionado=2;
		ProcesaSeleccion();
	}
	
	public void BotonAK47(){
		ObjSeleccionado=3;
		ProcesaSeleccion();
	}
	
	public void BotonArco(){
		ObjSeleccionado=4;
		ProcesaSeleccion();
	}
	
	public void ProcesaSeleccion(){
		audio.PlayOneShot(SonidoBtn);
		IconoSup.sprite=Iconos[ObjSeleccionado];
		MenuObj.isOn=false;
		GameObject.Find("Main Camera").GetComponent("RayCast").SendMessage("SetObjeto", ObjSeleccionado);
	}
	
	public void OcultaArmas(){
		audio.PlayOneShot(SonidoBtn);
		if(MenuObj.isOn || MenuTienda.isOn){
				Rifle.SetActive(false);AK47.SetActive(false);Arco.SetActive(false);LanzaLLamas.SetActive(false);
			
			  // The panel is shown only for the object menu, not the shop.
			  if(MenuObj.isOn)
				Panel.SetActive(true);
			}
		if(!MenuObj.isOn && !MenuTienda.isOn){
			// Index 0 has no model here, so choosing it leaves all four hidden.
			if(ObjSeleccionado==2)
				Rifle.SetActive(true);
			if(ObjSeleccionado==1)
				LanzaLLamas.SetActive(true);
			if(ObjSeleccionado==3)
				AK47.SetActive(true);
			if(ObjSeleccionado==4)
				Arco.SetActive(true);
				
			Panel.SetActive(false);
		}
	}
	
	public void MuestraArmas(){
		Rifle.SetActive(true);LanzaLLamas.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
