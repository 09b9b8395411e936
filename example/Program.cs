// The start: plays the engine's part on the stand-in (stubs/). It loads "encasa" and takes a player's
// commands from standard input, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

const string uso="commands: wait S | press X Y | release X Y | click X Y | escape | send OBJECT METHOD | toggle NAME on|off | show";
Escenas.Registra();
Engine.Load("encasa");
Engine.Frame();
string linea;
while((linea=Console.ReadLine())!=null){
	var p=linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(p.Length==0)
		continue;
	float N(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
	try{
		switch(p[0]){
			case "wait": Engine.Run(N(1)); break;
			case "press": Raton(N(1), N(2)); Engine.Frame(press: true); break;
			case "release": Raton(N(1), N(2)); Engine.Frame(release: true); break;
			case "click": Raton(N(1), N(2)); Engine.Frame(press: true); Engine.Frame(release: true); break;
			case "escape": Engine.Frame(escape: true); break;
			case "send": Busca(string.Join(" ", p[1..^1]))?.SendMessage(p[^1]); Engine.Frame(); break;
			case "toggle":
				var t=Busca(p[1])?.GetComponent<Toggle>();
				if(t)
					t.isOn=p[2]=="on";
				Engine.Frame();
				break;
			case "show": Muestra(); break;
			default: Console.WriteLine(uso); break;
		}
	}
	catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException){
		Console.WriteLine(uso);
	}
}

static void Raton(float x, float y){
	Input.mousePosition=new Vector3(x, y, 0);
}

static GameObject Busca(string nombre){
	var g=GameObject.Find(nombre);
	if(!g)
		Console.WriteLine("no active object " + nombre);
	return g;
}

// Each active object with its tag, its position and, where the camera sees it, its screen point;
// then the value of its Text, Image, Toggle, muted AudioSource and emitting ParticleSystem.
static void Muestra(){
	var camara=Camera.main;
	foreach(var g in Engine.scene.Where(g => g.activeInHierarchy)){
		var s=g.name + " [" + g.tag + "] " + g.transform.position;
		var v=camara.WorldToScreenPoint(g.transform.position);
		if(v.z>0 && v.x>=0 && v.x<=Screen.width && v.y>=0 && v.y<=Screen.height)
			s+=$" screen {v.x:0} {v.y:0}";
		if(g.GetComponent<Text>() is Text t)
			s+=" text \"" + t.text + "\"";
		if(g.GetComponent<Image>() is Image i)
			s+=" sprite " + i.sprite?.name;
		if(g.GetComponent<Toggle>() is Toggle o)
			s+=o.isOn ? " on" : " off";
		if(g.GetComponent<AudioSource>() is AudioSource a && a.mute)
			s+=" muted";
		if(g.GetComponent<ParticleSystem>() is ParticleSystem ps && ps.enableEmission && !ps.isStopped)
			s+=" emitting";
		Console.WriteLine(s);
	}
}
