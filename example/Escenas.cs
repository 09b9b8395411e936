// The two scenes that the scripts load by name, built in code with the wiring of each public field
// that the scene files would hold; art and sound are blank placeholders with a name.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load on an emptied scene; what it makes joins Engine.scene and
/// starts on the next frame, except what goes through Engine.Prefab, which leaves the scene and
/// serves only as a template for Instantiate.
/// </summary>
public static class Escenas {
	public static void Registra(){
		// Must run before Engine.Load with either name; running it again, as each test does, just
		// overwrites both entries.
		Engine.levels["encasa"]=Encasa;
		Engine.levels["cementerio"]=Cementerio;
	}
	
	// A position local to the parent, or in the world without one.
	static GameObject Objeto(string nombre, float x, float y, float z, GameObject padre=null, bool activo=true){
		var g=new GameObject(nombre);
		if(padre)
			g.transform.parent=padre.transform;
		// Set after parenting so the numbers count from the parent: the parent setter keeps the
		// world position, so a position set before it would become an offset that keeps the world
		// place.
		g.transform.localPosition=new Vector3(x, y, z);
		// An inactive object stays in Engine.scene, but GameObject.Find skips it and its scripts
		// get no Start or Update until it and its parents are active.
		g.SetActive(activo);
		return g;
	}
	
	static GameObject Colisor(GameObject g, float radio, string tag="Untagged"){
		g.AddComponent<SphereCollider>().radius=radio;
		g.tag=tag;
		return g;
	}
	
	static AudioClip Clip(string nombre){
		// A clip carries only its name, which PlayOneShot prints after "sound "; the tests match
		// on that text.
		return new AudioClip{name=nombre};
	}
	
	static GameObject Sonoro(string nombre, float x, float y, float z, GameObject padre=null, bool activo=true){
		var g=Objeto(nombre, x, y, z, padre, activo);
		g.AddComponent<AudioSource>();
		return g;
	}
	
	// A short particle system that removes itself once it stops: a muzzle flash or an explosion.
	static GameObject Efecto(string nombre, float duracion){
		var g=Objeto(nombre, 0, 0, 0);
		var p=g.AddComponent<ParticleSystem>();
		// With loop off, isStopped turns true once more than duracion seconds have passed since
		// the clone's Awake.
		p.loop=false;
		p.duration=duracion;
		g.AddComponent<AutoDestroy>();
		return Engine.Prefab(g);
	}
	
	static GameObject Bala(){
		var g=Objeto("Bala", 0, 0, 0);
		g.AddComponent<Rigidbody>();
		// Every bullet clone shares this one DecalHit template, which leaves the scene on its own
		// because it is a field, not a child.
		g.AddComponent<Ball>().DecalHit=Engine.Prefab(Objeto("DecalHit", 0, 0, 0));
		return Engine.Prefab(g);
	}
	
	// The model's forward faces away from its target (rifleasalto.OrientaArma), so the spawnPoint
	// in front of it is turned round to shoot toward the target.
	static rifleasalto Arma(string nombre, float x, float y, float z, GameObject padre, bool activo, GameObject bala, GameObject fuego){
		var g=Sonoro(nombre, x, y, z, padre, activo);
		g.transform.localRotation=Quaternion.Euler(0, 180, 0);
		var r=g.AddComponent<rifleasalto>();
		r.SonidoDisp=Clip("Disparo");
		r.SonidoDispSil=Clip("DisparoSilenciado");
		r.Bala=bala;
		r.Fuego=fuego;
		// Local z -0.3 in the half-turned model lies 0.3 ahead in the parent's frame, and the two
		// half-turns make a full turn, so the spawn point faces the same way as the parent, or the
		// world when there is none.
		r.spawnPoint=Objeto("spawnPoint", 0, 0, -0.3f, g).transform;
		r.spawnPoint.localRotation=Quaternion.Euler(0, 180, 0);
		return r;
	}
	
	// A skeleton below the ground, with its head collider six parents below the root, where Ball
	// looks for it. Start turns the root upside down, so what hangs below it ends up above.
	static GameObject Esqueleto(string nombre, float y, float cabeza){
		var g=Sonoro(nombre, 0, y, 0);
		var hueso=g;
		for(int i=0; i<5; i++)
			hueso=Objeto("Hueso", 0, 0, 0, hueso);
		Colisor(Objeto("Cabeza", 0, -cabeza, 0, hueso), 0.25f, "CabezaEsqueleto");
		return g;
	}
	
	static void Publicidad(){
		Objeto("publicidadadmob", 0, 0, 0).AddComponent<Menu>();
	}
	
	public static void Cementerio(){
		var camara=Sonoro("Main Camera", 0, 0.3f, -17);
		camara.tag="MainCamera";
		camara.transform.rotation=Quaternion.Euler(0, 180, 0);
		camara.AddComponent<Camera>();
		var r=camara.AddComponent<raycamcementerio>();
		var explosion=Efecto("Explosion", 0.5f);
		var calavera=Esqueleto("Calavera", -2.5f, 1.5f);
		Colisor(Objeto("Cuerpo", 0, -0.7f, 0, calavera), 0.4f, "CuerpoEsqueleto");
		var a=calavera.AddComponent<animaesqueleto>();
		a.Sonido=Clip("Gemido");
		a.Impacto=Clip("Impacto");
		a.Explosion=explosion;
		// Made a prefab only once its children exist, since Prefab removes just the children
		// present when it runs; a head or body added later would stay in the scene and catch rays.
		r.Calavera=Engine.Prefab(calavera);
		var calavera2=Esqueleto("Calavera2", -1.3f, 0.3f);
		calavera2.AddComponent<Animation>();
		var a2=calavera2.AddComponent<animaesqueleto2>();
		a2.Sonido=Clip("Rugido");
		a2.Impacto=Clip("Impacto");
		a2.Explosion=explosion;
		r.Calavera2=Engine.Prefab(calavera2);
		var canvas=Objeto("Canvasnormal", 0, 0, 0);
		r.Canvasnormal=canvas;
		r.Puntos=Objeto("Puntos", 0, 0, 0, canvas).AddComponent<Text>();
		r.CartelIni=Objeto("CartelIni", 0, 0, 0, canvas);
		r.PanelInfo=Objeto("PanelInfo", 0, 0, 0, canvas);
		r.TotalSkulls=Objeto("TotalSkulls", 0, 0, 0, r.PanelInfo).AddComponent<Text>();
		r.TotalKills=Objeto("TotalKills", 0, 0, 0, r.PanelInfo).AddComponent<Text>();
		r.PantallaRoja=Objeto("PantallaRoja", 0, 0, 0, canvas, false);
		r.Loading=Objeto("Loading", 0, 0, 0);
		r.Beep=Clip("Beep");
		r.Queja=Clip("Queja");
		// Through the camera's half-turn, local (0.2, -0.2, 0.5) puts the rifle at world (-0.2,
		// 0.1, -17.5): to the camera's right, below it and ahead of a camera looking toward -z.
		r.Fusil=Arma("M4A1", 0.2f, -0.2f, 0.5f, camara, true, Bala(), Efecto("Fuego", 0.1f)).gameObject;
		// A sphere so large that near the camera its top is almost flat, at y -1.
		Colisor(Objeto("Suelo", 0, -1001, -18), 1000, "Floor");
		var murcielago=Objeto("Murcielago", 1, 2, -24);
		murcielago.AddComponent<FlyWings>().wings=Objeto("Alas", 0, 0, 0, murcielago).transform;
		Publicidad();
	}
	
	public static void Encasa(){
		var camara=Objeto("Main Camera", 0, 1.6f, 0);
		camara.tag="MainCamera";
		camara.AddComponent<Camera>();
		// RayCast finds each weapon by name, so the names given to Arma and to the flamethrower
		// must match its list.
		camara.AddComponent<RayCast>();
		Publicidad();
		Sonoro("Musica", 0, 0, 0).AddComponent<musicajuego>();
		var bala=Bala();
		var fuego=Efecto("Fuego", 0.1f);
		// The rifle and the AK-47 share one bullet and one flash template; only the M4A1 starts
		// active, matching RayCast's default weapon 2.
		var rifle=Arma("M4A1", 0.3f, 1.3f, 0.6f, null, true, bala, fuego);
		var ak47=Arma("Ak-47", 0.3f, 1.3f, 0.6f, null, false, bala, fuego);
		var flecha=Sonoro("Flecha", 0, 0, 0);
		flecha.AddComponent<Rigidbody>();
		var f=flecha.AddComponent<flecha>();
		f.Quejido=Clip("Quejido");
		f.Golpe=Clip("Golpe");
		var arco=Arma("Arco", 0.3f, 1.3f, 0.6f, null, false, Engine.Prefab(flecha), null);
		arco.SoloFlecha=Engine.Prefab(Objeto("SoloFlecha", 0, 0, 0));
		var lanza=Sonoro("LanzaLLamas", 0.3f, 1.3f, 0.6f, null, false);
		var llamas=Objeto("LLamas", 0, 0, 0, lanza);
		var p=llamas.AddComponent<ParticleSystem>();
		p.enableEmission=false;
		// A reach of 6 makes the engine cast a 6-unit ray along the flames' forward, the same as
		// the flamethrower's, on each frame they emit; with emission off at the start nothing is
		// hit until it is turned on.
		p.reach=6;
		llamas.AddComponent<fuegolanza>();
		lanza.AddComponent<lanzallamas>().LLamas=p;
		var canvas=Sonoro("Canvas", 0, 0, 0);
		var m=canvas.AddComponent<menuobjetos>();
		m.Rifle=rifle.gameObject;
		m.AK47=ak47.gameObject;
		m.LanzaLLamas=lanza;
		m.Arco=arco.gameObject;
		m.MenuObj=Objeto("MenuObj", 0, 0, 0, canvas).AddComponent<Toggle>();
		m.MenuTienda=Objeto("MenuTienda", 0, 0, 0, canvas).AddComponent<Toggle>();
		// Changing either toggle, on or off, hides the weapons; the toggle calls its listeners
		// only on a real change, so setting the value it already has does nothing.
		m.MenuObj.onValueChanged.AddListener(v => m.OcultaArmas());
		m.MenuTienda.onValueChanged.AddListener(v => m.OcultaArmas());
		m.Panel=Objeto("Panel", 0, 0, 0, canvas, false);
		string[] iconos={"Rayo", "LanzaLLamas", "M4A1", "AK47", "Arco"};
		m.Iconos=new Sprite[iconos.Length];
		for(int i=0; i<iconos.Length; i++)
			m.Iconos[i]=new Sprite{name=iconos[i]};
		m.IconoSup=Objeto("IconoSup", 0, 0, 0, canvas).AddComponent<Image>();
		m.SonidoBtn=Clip("Boton");
		m.BotonJuegos=Objeto("BotonJuegos", 0, 0, 0, canvas);
		m.PanelLoading=Objeto("PanelLoading", 0, 0, 0, canvas);
		var zombie=Colisor(Objeto("zombie", -1, 1.2f, 5), 0.5f, "Zombie");
		zombie.AddComponent<Animation>();
		zombie.AddComponent<Animation_S>();
		Colisor(Sonoro("SpiderGris", 1, 0.6f, 4), 0.3f).AddComponent<animaspider>().Impacto=Clip("Chillido");
		Colisor(Sonoro("Enemigo", -2.5f, 1.2f, 6), 0.5f, "Enemigo").AddComponent<IAZombie>().Impacto=Clip("Impacto");
		Colisor(Objeto("Pared", 2.5f, 1.5f, 7), 1);
		// Ground for the house: radius 1000 centred at y -1000 puts its top at y 0.
		Colisor(Objeto("Suelo", 0, -1000, 0), 1000, "Floor");
	}
}
