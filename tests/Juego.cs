/*
 * Plays both scenes on the engine of stubs/ and checks what a player would see. Each test loads a
 * level, steps frames and clicks by turning world points into screen pixels. It then asserts on
 * the printed sound, animation, ad and level lines, on which objects GameObject.Find still sees,
 * on UI texts and on PlayerPrefs. Engine and PlayerPrefs are static, and PlayerPrefs is written to
 * a file, so point checks compare with the value read at the start of the test rather than with a
 * fixed number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scenes are the start's own (Escenas); frames and input go through the stand-in.
public class Juego {
	readonly StringWriter salida = new StringWriter();

	public Juego() {
		Console.SetOut(salida);
		Escenas.Registra();
	}

	// What is printed while the action runs.
	string Oye(Action accion) {
		// The writer only grows, so its length before the action marks where the action's output
		// starts.
		var antes = salida.ToString().Length;
		accion();
		return salida.ToString().Substring(antes);
	}

	/// <summary>
	/// Throws if the object is inactive or gone, since Find skips those.
	/// </summary>
	static string Texto(string nombre) => GameObject.Find(nombre).GetComponent<Text>().text;
	static List<GameObject> Llamados(string nombre) => Engine.scene.FindAll(g => g.name == nombre);
	static List<GameObject> Calaveras() => Engine.scene.FindAll(g => g.name.StartsWith("Calavera"));
	/// <summary>
	/// Six steps up matches Esqueleto's five bones and root, so this picks the head of that one
	/// skeleton among all in the scene.
	/// </summary>
	static GameObject Cabeza(GameObject calavera) => Engine.scene.Find(g => g.tag == "CabezaEsqueleto" &&
		g.transform.parent.parent.parent.parent.parent.parent == calavera.transform);

	static void Carga(string nivel) {
		Engine.Load(nivel);
		Engine.Frame();
	}

	static void Click(Vector3 punto) {
		Input.mousePosition = punto;
		Engine.Frame(press: true);
		Engine.Frame(release: true);
	}

	static void Click(GameObject g) => Click(Camera.main.WorldToScreenPoint(g.transform.position));

	/// <summary>
	/// At most segundos times 30 frames, 600 for the default 20; the condition is checked once more
	/// after the loop, so the result says whether it finally held.
	/// </summary>
	static bool Hasta(Func<bool> condicion, float segundos = 20) {
		for (int i = 0; i < segundos * 30 && !condicion(); i++)
			Engine.Frame();
		return condicion();
	}

	// The stage after its first spawns, emptied so that the test's own skeletons stand alone: the
	// spawner's slots stay taken, so it spawns no more.
	static raycamcementerio Vacia() {
		Engine.Load("cementerio");
		Engine.Run(3.5f);
		// Destroy with no delay takes effect on the next frame, which raises Time.time before the
		// check, so the one Frame below removes them.
		Calaveras().ForEach(c => UnityEngine.Object.Destroy(c));
		Engine.Frame();
		return Camera.main.gameObject.GetComponent<raycamcementerio>();
	}

	// A skeleton from the stage's prefab, moved once its Start has placed it.
	static GameObject Pon(GameObject prefab, float x, float distancia) {
		// The Frame runs the clone's Start, which sets its place; only x and z are then
		// overwritten, keeping the height it was given.
		var g = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Engine.Frame();
		var camara = Camera.main.transform.position;
		// A positive distance is toward -z because the graveyard camera was built turned to look
		// that way.
		g.transform.position = new Vector3(camara.x + x, g.transform.position.y, camara.z - distancia);
		return g;
	}

	static void Elige(string boton) {
		// The button's method goes by SendMessage to the Canvas, where menuobjetos answers it.
		GameObject.Find("MenuObj").GetComponent<Toggle>().isOn = true;
		GameObject.Find("Canvas").SendMessage(boton);
		Engine.Frame();
	}

	[Fact]
	public void FlyWingsBarreLaEscalaDeLasAlas() {
		// Built in whatever scene is loaded; it needs no level, only the frames.
		var murcielago = new GameObject("Murcielago");
		var alas = new GameObject("Alas");
		alas.transform.parent = murcielago.transform;
		murcielago.AddComponent<FlyWings>().wings = alas.transform;
		var escalas = new List<float>();
		for (int i = 0; i < 30; i++) {
			Engine.Frame();
			escalas.Add(alas.transform.localScale.z);
		}
		Assert.All(escalas, z => Assert.InRange(z, -0.5f, 1f));
		Assert.Contains(-0.5f, escalas);
		Assert.Contains(escalas, z => z > 0.5f);
	}

	[Fact]
	public void LaEtapaArrancaYSacaCalaverasHastaElTope() {
		Engine.Load("cementerio");
		// 2.9 s is 87 frames: the opening sign is still up and nothing has spawned; the next 90
		// frames never show more than three.
		Engine.Run(2.9f);
		Assert.NotNull(GameObject.Find("CartelIni"));
		Assert.Empty(Calaveras());
		for (int i = 0; i < 90; i++) {
			Engine.Frame();
			Assert.InRange(Calaveras().Count, 0, 3);
		}
		Assert.Null(GameObject.Find("CartelIni"));
		Assert.Equal(3, Calaveras().Count);
		Assert.InRange(Camera.main.transform.position.z, -17.6f, -17.58f);
	}

	[Fact]
	public void UnaCalaveraSinTocarSubeSeQuedaSeHundeYLiberaSuSitio() {
		Engine.Load("cementerio");
		Engine.Run(3.1f);
		var calavera = Calaveras()[0];
		var inicio = calavera.transform.position.y;
		var alturas = new List<float>();
		Assert.True(Hasta(() => {
			alturas.Add(calavera.transform.position.y);
			return !calavera;
		}));
		// The name tells the prefab: clones are named Calavera(Clone) or Calavera2(Clone), and
		// both start with Calavera.
		Assert.True(alturas.Max() >= (calavera.name == "Calavera(Clone)" ? -1.21f : -0.028f));
		// At least 59 frames, about two seconds, spent at the top height.
		Assert.True(alturas.Count(y => y == alturas.Max()) >= 59);
		Assert.True(alturas.SkipWhile(y => y < alturas.Max()).Min() <= inicio);
		// Runs the frames left until 16.5 s after the load; Run rounds seconds times 30 to whole
		// frames.
		Engine.Run(16.5f - Time.timeSinceLevelLoad);
		Assert.Equal(3, Calaveras().Count);
	}

	[Fact]
	public void UnClicEnLaCabezaDisparaYSumaLosPuntosDeLaCalavera() {
		var r = Vacia();
		var calavera = Pon(r.Calavera, -0.8f, 5);
		var calavera2 = Pon(r.Calavera2, 0.8f, 5);
		Engine.Run(8.2f);
		Assert.Contains("sound DisparoSilenciado", Oye(() => Click(Cabeza(calavera2))));
		Engine.Run(0.2f);
		Assert.Equal("2", Texto("Puntos"));
		Click(Cabeza(calavera));
		Engine.Run(0.2f);
		Assert.Equal("3", Texto("Puntos"));
		Assert.DoesNotContain("Disparo", Oye(() => {
			// Y 50 is below 96, the bottom fifth of a 480-pixel screen, so this press is ignored.
			Click(new Vector3(400, 50, 0));
			Engine.Run(0.2f);
		}));
		// Held where the ray meets nothing within 10 units, a weapon keeps its aim.
		var lanza = new GameObject("LanzaLLamas");
		lanza.AddComponent<AudioSource>();
		lanza.AddComponent<lanzallamas>();
		lanza.transform.position = Camera.main.transform.position;
		// Y 470 is above that ignored strip, so the press is taken.
		Input.mousePosition = new Vector3(400, 470, 0);
		Engine.Frame(press: true);
		Engine.Frame();
		Assert.Equal(Quaternion.identity, lanza.transform.rotation);
	}

	[Fact]
	public void UnaCalavera2CercaHaceDanoSinBajarDeCero() {
		var r = Vacia();
		Pon(r.Calavera2, 0, 3.1f);
		Camera.main.SendMessage("CalaveraTocada", 3);
		Assert.True(Hasta(() => GameObject.Find("PantallaRoja")));
		Engine.Frame();
		Assert.Equal("1", Texto("Puntos"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("PantallaRoja"));
		Assert.True(Hasta(() => GameObject.Find("PantallaRoja")));
		Engine.Frame();
		Assert.Equal("0", Texto("Puntos"));
	}

	[Fact]
	public void AlFinalDeLaEtapaSeMuestranLosTotalesYSeGuardanUnaVez() {
		var antes = PlayerPrefs.GetInt("puntos");
		Carga("cementerio");
		Camera.main.SendMessage("CalaveraTocada", 19);
		var vistas = new HashSet<GameObject>();
		Assert.True(Hasta(() => {
			vistas.UnionWith(Calaveras());
			return GameObject.Find("PanelInfo");
		}, 30));
		Assert.Null(GameObject.Find("M4A1"));
		Assert.Equal(vistas.Count.ToString(), Texto("TotalSkulls"));
		// Expected kills come from the shown points and the skulls seen: 8 points with 5 skulls
		// would give 19.
		var puntos = int.Parse(Texto("Puntos")) * 3 - vistas.Count;
		Assert.Equal(puntos.ToString(), Texto("TotalKills"));
		Assert.Equal(antes + puntos, PlayerPrefs.GetInt("puntos"));
		Engine.Run(1);
		// A further second leaves the stored total alone, so it is added only once.
		Assert.Equal(antes + puntos, PlayerPrefs.GetInt("puntos"));
	}

	[Fact]
	public void ReiniciarVuelveAEmpezarLaEtapa() {
		Vacia();
		Camera.main.SendMessage("CalaveraTocada", 5);
		Engine.Run(23);
		Camera.main.SendMessage("ReiniciaNivel");
		Engine.Frame();
		Assert.Equal("0", Texto("Puntos"));
		Assert.NotNull(GameObject.Find("CartelIni"));
		Assert.Null(GameObject.Find("PanelInfo"));
		// The camera is back at the z of -17 it was built with.
		Assert.InRange(Camera.main.transform.position.z, -17.01f, -17f);
		Engine.Run(1.9f);
		Assert.Null(GameObject.Find("M4A1"));
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("M4A1"));
		Assert.Equal(4, Calaveras().Count);
	}

	[Fact]
	public void EscapeVuelveACasaConAnuncio() {
		Carga("cementerio");
		Engine.Frame(escape: true);
		Assert.NotNull(GameObject.Find("Loading"));
		Assert.Null(GameObject.Find("Canvasnormal"));
		var dicho = Oye(() => Engine.Run(0.3f));
		Assert.Contains("ad:", dicho);
		Assert.Contains("level encasa", dicho);
		Assert.NotNull(GameObject.Find("Canvas"));
	}

	[Fact]
	public void ElMenuEligeUnArmaYConMenuAbiertoNoHayNinguna() {
		Carga("encasa");
		string[] botones = { "BotonRayo", "BotonLanzaLLamas", "BotonM4A1", "BotonAK47", "BotonArco" };
		string[] iconos = { "Rayo", "LanzaLLamas", "M4A1", "AK47", "Arco" };
		string[] armas = { "LanzaLLamas", "M4A1", "Ak-47", "Arco" };
		IEnumerable<string> Vistas() => armas.Where(a => GameObject.Find(a));
		var menu = GameObject.Find("MenuObj").GetComponent<Toggle>();
		for (int i = 0; i < botones.Length; i++) {
			menu.isOn = true;
			Assert.Empty(Vistas());
			Assert.NotNull(GameObject.Find("Panel"));
			GameObject.Find("Canvas").SendMessage(botones[i]);
			Assert.False(menu.isOn);
			Assert.Null(GameObject.Find("Panel"));
			Assert.Equal(iconos[i], GameObject.Find("IconoSup").GetComponent<Image>().sprite.name);
			// Worked: i 0 is Take(0), nothing shown; i 2 is Skip(1).Take(1), just M4A1; Skip with
			// -1 acts as Skip(0).
			Assert.Equal(armas.Skip(i - 1).Take(i == 0 ? 0 : 1), Vistas());
		}
		// Opening the shop also hides every weapon and leaves the object panel shut.
		GameObject.Find("MenuTienda").GetComponent<Toggle>().isOn = true;
		Assert.Empty(Vistas());
		Assert.Null(GameObject.Find("Panel"));
	}

	[Fact]
	public void JugarCargaElCementerioTrasElAnuncio() {
		Carga("encasa");
		var dicho = Oye(() => {
			GameObject.Find("Canvas").SendMessage("CargaJuego");
			Engine.Frame();
		});
		Assert.Contains("ad:", dicho);
		Assert.NotNull(GameObject.Find("PanelLoading"));
		// The ad is asked for by the end of that frame, while the level loads only within the next
		// 0.2 s.
		Assert.DoesNotContain("level", dicho);
		Assert.Contains("level cementerio", Oye(() => Engine.Run(0.2f)));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(0, true)]
	public void LaMusicaSuenaSoloSiSeGuardoMusica1(int musica, bool muda) {
		// Set without Save: the value sits in the in-memory table, which the level's scripts read
		// in the same run.
		PlayerPrefs.SetInt("Musica", musica);
		Carga("encasa");
		Assert.Equal(muda, GameObject.Find("Musica").GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void ElRifleEnCasaDaACadaBlanco() {
		Carga("encasa");
		// A shot at the top of the screen leaves one bullet clone, gone within a second.
		Click(new Vector3(400, 470, 0));
		Engine.Frame();
		Assert.Single(Llamados("Bala(Clone)"));
		Engine.Run(1);
		Assert.Empty(Llamados("Bala(Clone)"));
		Assert.DoesNotContain("Disparo", Oye(() => Click(new Vector3(400, 50, 0))));
		var zombie = GameObject.Find("zombie");
		Assert.Contains("animation hit on zombie", Oye(() => {
			Click(zombie);
			Engine.Run(0.1f);
		}));
		Assert.InRange(zombie.transform.position.z, 5.09f, 5.11f);
		var antes = PlayerPrefs.GetInt("puntos");
		Click(GameObject.Find("SpiderGris"));
		Engine.Run(0.6f);
		Assert.Equal(antes + 10, PlayerPrefs.GetInt("puntos"));
		Assert.Null(GameObject.Find("SpiderGris"));
		Click(GameObject.Find("Enemigo"));
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("Enemigo"));
		var pared = GameObject.Find("Pared");
		Click(pared);
		Engine.Run(0.1f);
		// Y 110 is just above the ignored strip and below the centre, so the ray from 1.6 up meets
		// the floor; the test expects that decal without a parent, unlike the wall's.
		Click(new Vector3(400, 110, 0));
		Engine.Run(0.1f);
		var calcos = Llamados("DecalHit(Clone)");
		Assert.Equal(2, calcos.Count);
		Assert.Equal(pared.transform, calcos[0].transform.parent);
		Assert.Null(calcos[1].transform.parent);
	}

	[Fact]
	public void ElArcoCargaUnaFlechaYLaClavaEnLoQueToca() {
		Carga("encasa");
		Elige("BotonArco");
		var zombie = GameObject.Find("zombie");
		Input.mousePosition = Camera.main.WorldToScreenPoint(zombie.transform.position);
		// The press alone clones the loaded arrow; after the release the fired arrow ends as a
		// child of the zombie.
		Engine.Frame(press: true);
		Assert.Single(Llamados("SoloFlecha(Clone)"));
		var dicho = Oye(() => {
			Engine.Frame(release: true);
			Engine.Run(0.5f);
		});
		Assert.Empty(Llamados("SoloFlecha(Clone)"));
		Assert.Equal(zombie.transform, Llamados("Flecha(Clone)").Single().transform.parent);
		Assert.Contains("sound Quejido", dicho);
		Assert.Contains("animation hit on zombie", dicho);
		var pared = GameObject.Find("Pared");
		Assert.Contains("sound Golpe", Oye(() => {
			Click(pared);
			Engine.Run(0.5f);
		}));
		Assert.Equal(pared.transform, Llamados("Flecha(Clone)")[1].transform.parent);
	}

	[Fact]
	public void ElLanzallamasQuemaAlZombieDosSegundos() {
		Carga("encasa");
		Elige("BotonLanzaLLamas");
		var llamas = GameObject.Find("LLamas").GetComponent<ParticleSystem>();
		Assert.Contains("animation burn on zombie", Oye(() => {
			Click(GameObject.Find("zombie"));
			Engine.Run(1.9f);
		}));
		// Still emitting about 1.9 s after the click, off 0.2 s later.
		Assert.True(llamas.enableEmission);
		Engine.Run(0.2f);
		Assert.False(llamas.enableEmission);
	}

	[Fact]
	public void ElFogonazoSeQuitaCuandoParanSusParticulas() {
		Carga("encasa");
		Click(new Vector3(400, 470, 0));
		// The flash clone exists right after the click; its particles, 0.1 s and not looping, stop
		// well inside the 0.2 s run next.
		Assert.Single(Llamados("Fuego(Clone)"));
		Engine.Run(0.2f);
		Assert.Empty(Llamados("Fuego(Clone)"));
	}

	[Fact]
	public void ElTopeDeCalaverasSubeCada20PuntosYPasadoEl9VuelveA6() {
		Carga("cementerio");
		Camera.main.SendMessage("CalaveraTocada", 20);
		// 20 points raise the cap from 3 to 4; 140 in all, as the test's name puts it, goes past 9
		// and back to 6.
		Engine.Run(4);
		Assert.Equal(4, Calaveras().Count);
		for (int i = 0; i < 6; i++)
			Camera.main.SendMessage("CalaveraTocada", 20);
		Engine.Run(3);
		Assert.Equal(6, Calaveras().Count);
	}

	[Fact]
	public void EntreDisparosPasan5Centesimas() {
		Carga("cementerio");
		Input.mousePosition = new Vector3(400, 150, 0);
		var dicho = Oye(() => {
			// At 30 frames a second a frame is about 0.033 s, so these three frames hold one shot
			// and a fourth, past the 0.05 s named in the test, allows another.
			Engine.Frame(press: true);
			Engine.Frame(release: true);
			Engine.Frame(release: true);
		});
		Assert.Single(dicho.Split('\n'), l => l == "sound DisparoSilenciado");
		Assert.Contains("DisparoSilenciado", Oye(() => Engine.Frame(release: true)));
	}
}
