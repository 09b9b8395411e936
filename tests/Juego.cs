using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Juego {
	[Fact]
	public void FlyWingsBarreLaEscalaDeLasAlas() {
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
}
