/*
 * Runs a timed shooting stage. Each frame it slides this object along negative z, spawns skull
 * prefabs while under a cap, shows the score and hides the red damage overlay. Mouse input becomes
 * raycasts that aim and fire weapon objects found by name. CalaveraTocada, CalaveraMuerta and
 * ReciboDolor adjust the shared counters iPuntos, ContaCalaveras and MaxCalaveras. Once z passes
 * -19.5, FinalEtapa scores the stage one time and adds it to the stored "puntos" total, and
 * ReiniciaNivel resets the counters and shows the weapon again after two seconds.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class raycamcementerio : MonoBehaviour
{
    private bool Pulsado;

    private int ObjetoActual = 2;

    private RaycastHit hit;

    /// <summary>
    /// Time.time of the last shot, or zero when ready; Update clears it 0.05 s after a shot, so a
    /// release inside that window fires nothing.
    /// </summary>
    private float TDisp;

    public GameObject Calavera;

    public GameObject Calavera2;

    public Text Puntos;

    private int ContaCalaveras;

    private int iPuntos;

    private bool FinEtapa;

    /// <summary>
    /// Cap on live skulls; it starts at 3 here, but ReiniciaNivel sets it to 4.
    /// </summary>
    private int MaxCalaveras = 3;

    private int TotalCreadas;

    public GameObject CartelIni;

    private Vector3 PosicionInicial;

    public GameObject PanelInfo;

    public Text TotalSkulls;

    public Text TotalKills;

    public AudioClip Beep;

    private float TiempoUp = 2;

    public GameObject Fusil;

    public GameObject Loading;

    public GameObject Canvasnormal;

    public GameObject PantallaRoja;

    /// <summary>
    /// Time.time when the red overlay was shown; Update hides the overlay about 0.1 s later.
    /// </summary>
    private float TiempoRoja;

    public AudioClip Queja;

    public virtual void Start()
    {
        iPuntos = 0;
        CartelIni.SetActive(true);
        PanelInfo.SetActive(false);
        PosicionInicial = transform.position;
        Canvasnormal.SetActive(true);
        Loading.SetActive(false);
    }

    public virtual void ReiniciaNivel()
    {
        audio.PlayOneShot(Beep);
        transform.position = PosicionInicial;
        MaxCalaveras = 4;
        TotalCreadas = 0;
        iPuntos = 0;
        ContaCalaveras = 0;
        CartelIni.SetActive(true);
        PanelInfo.SetActive(false);
        FinEtapa = false;
        TiempoUp = 2;
        // Fusil, hidden by FinalEtapa, comes back only after MuestraArma's two-second wait.
        StartCoroutine(MuestraArma());
    }

    public virtual void ReciboDolor()
    {
        TiempoRoja = Time.time;
        PantallaRoja.SetActive(true);
        audio.PlayOneShot(Queja);
        // Each hit costs two points, clamped at zero: a score of 1 drops to 0, not -1.
        iPuntos -= 2;
        if (iPuntos < 0)
            iPuntos = 0;
    }

    public virtual IEnumerator MuestraArma()
    {
        yield return new WaitForSeconds(2);
        Fusil.SetActive(true);
    }

    public virtual void CalaveraMuerta()
    {
        // Clamped so an extra death report cannot drive the count negative and let more skulls
        // spawn than MaxCalaveras allows.
        ContaCalaveras--;
        if (ContaCalaveras < 0)
            ContaCalaveras = 0;
    }

    public virtual void CalaveraTocada(int valor)
    {
        iPuntos += valor;
        // Tested after adding, so only totals that land exactly on a multiple of 20 raise the cap:
        // 18 + 2 = 20 raises it, 19 + 2 = 21 does not. Above 9 the cap falls back to 6.
        if (iPuntos%20 == 0)
        {
            MaxCalaveras++;
            if (MaxCalaveras > 9)
                MaxCalaveras = 6;
        }
    }

    public virtual void FinalEtapa()
    {
        // Update calls this every frame once past the end, so this flag makes the tally run once.
        if (FinEtapa)
            return;
        FinEtapa = true;
        TotalSkulls.text = TotalCreadas.ToString();
        PanelInfo.SetActive(true);
        Fusil.SetActive(false);
        // Points count double, minus skulls created beyond the points total: 10 points with 14
        // created gives 20 - 4 = 16.
        var puntosEtapa = iPuntos*2 - (TotalCreadas - iPuntos);
        if (puntosEtapa < 0)
            puntosEtapa = 0;
        TotalKills.text = puntosEtapa.ToString();
        // GetInt returns 0 when the key is absent, so the first stage starts from zero.
        var acumulados = PlayerPrefs.GetInt("puntos");
        acumulados += puntosEtapa;
        PlayerPrefs.SetInt("puntos", acumulados);
        PlayerPrefs.Save();
    }

    public virtual void Salir()
    {
        StartCoroutine(SalYa());
    }

    public virtual IEnumerator SalYa()
    {
        Canvasnormal.SetActive(false);
        Loading.SetActive(true);
        audio.PlayOneShot(Beep);
        yield return new WaitForSeconds(0.2f);
        if (GameObject.Find("publicidadadmob"))
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
        Application.LoadLevel("encasa");
    }

    public virtual void Update()
    {
        if (PantallaRoja.active && TiempoRoja > 0 && Time.time - TiempoRoja > 0.1f)
        {
            TiempoRoja = 0;
            PantallaRoja.SetActive(false);
        }
        // Moves 0.1 units per second toward -z until the stage ends.
        if (transform.position.z >= -19.5f)
        {
            var posicion = transform.position;
            posicion.z -= Time.deltaTime*0.1f;
            transform.position = posicion;
        }
        else
            FinalEtapa();
        Puntos.text = iPuntos.ToString();
        if (Input.GetKeyDown(KeyCode.Escape))
            Salir();
        if (TDisp > 0 && Time.time - TDisp > 0.05f)
            TDisp = 0;
        // Spawning is open only during whole seconds divisible by 3 after the first two (3.0–3.99,
        // 6.0–6.99, …), and within a window it can spawn on every frame until the cap is reached.
        if (Time.timeSinceLevelLoad > 2 &&
            Mathf.FloorToInt(Time.timeSinceLevelLoad)%3 == 0 &&
            !FinEtapa)
        {
            if (CartelIni.active)
                CartelIni.SetActive(false);
            // Stops spawning half a unit before the -19.5 end point.
            if (ContaCalaveras < MaxCalaveras)
                if (transform.position.z > -19)
                {
                    // Range(0, 13) yields 0 to 12, so 10 of 13 rolls spawn Calavera and 3 of 13
                    // spawn Calavera2.
                    if (UnityEngine.Random.Range(0, 13) > 2)
                        Instantiate(Calavera);
                    else
                        Instantiate(Calavera2);
                    ContaCalaveras++;
                    TotalCreadas++;
                }
        }
        // While the button is held, each weapon found by name turns toward the hit point, up to 10
        // units away.
        if (Pulsado && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10))
        {
            if (GameObject.Find("M4A1"))
                GameObject.Find("M4A1").GetComponent("rifleasalto").SendMessage("OrientaArma", hit.point);
            if (GameObject.Find("LanzaLLamas"))
                GameObject.Find("LanzaLLamas").GetComponent("lanzallamas").SendMessage("OrientaArma", hit.point);
            if (GameObject.Find("Ak-47"))
                GameObject.Find("Ak-47").GetComponent("rifleasalto").SendMessage("OrientaArma", hit.point);
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Presses in the bottom fifth are ignored; on a 1080-pixel-high screen that is below
            // 216.
            if (Input.mousePosition.y < Screen.height/5)
                return;
            Pulsado = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Cleared before the bottom-strip check so aiming stops even when the release lands in
            // that strip.
            Pulsado = false;
            if (Input.mousePosition.y < Screen.height/5)
                return;
            if (TDisp == 0 && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10))
            {
                if (GameObject.Find("M4A1"))
                    GameObject.Find("M4A1").GetComponent("rifleasalto").SendMessage("DisparaCem", hit.point);
                if (GameObject.Find("Ak-47"))
                    GameObject.Find("Ak-47").GetComponent("rifleasalto").SendMessage("DisparaCem", hit.point);
                TDisp = Time.time;
            }
        }
    }
}
