/*
 * Aims and fires a weapon model in response to messages. OrientaArma turns it from a target point,
 * and Dispara and DisparaCem spawn a flash and projectile at spawnPoint and nudge the model.
 * Update then eases it back to the local position saved in Start. CargaFlecha keeps one loaded
 * arrow parented to the weapon; Dispara destroys it and launches at half force.
 */
using UnityEngine;

public class rifleasalto : MonoBehaviour
{
    public AudioClip SonidoDisp;

    public AudioClip SonidoDispSil;

    public GameObject Bala;

    public GameObject Fuego;

    public Transform spawnPoint;

    public GameObject SoloFlecha;

    private Vector3 posorig;

    private GameObject flechaCargada;

    public virtual void OrientaArma(Vector3 dest)
    {
        // LookRotation of position minus dest makes the forward axis point away from dest.
        transform.rotation = Quaternion.LookRotation(transform.position - dest);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Debug.Log("ak47:" + other.gameObject.name);
    }

    public virtual void CargaFlecha()
    {
        // Creates an arrow only when none is loaded, so repeated calls keep the same one.
        if (flechaCargada == null)
            flechaCargada = (GameObject) Instantiate(SoloFlecha, spawnPoint.position, spawnPoint.rotation);
        flechaCargada.transform.parent = gameObject.transform;
    }

    public virtual void Dispara(Vector3 dest)
    {
        if (Fuego)
            Instantiate(Fuego, spawnPoint.position, spawnPoint.rotation);
        // Recoil kick; Update's Lerp returns the model toward posorig.
        transform.Translate(-transform.forward*0.015f);
        audio.PlayOneShot(SonidoDisp);
        var go = (GameObject) Instantiate(Bala, spawnPoint.position, spawnPoint.rotation);
        if (flechaCargada)
        {
            Destroy(flechaCargada);
            go.rigidbody.AddForce(spawnPoint.forward*500);
        }
        else
            go.rigidbody.AddForce(spawnPoint.forward*1000);
    }

    public virtual void DisparaCem(Vector3 dest)
    {
        audio.pitch = 1;
        Instantiate(Fuego, spawnPoint.position, spawnPoint.rotation);
        transform.Translate(transform.forward*0.015f);
        audio.PlayOneShot(SonidoDispSil);
        var go = (GameObject) Instantiate(Bala, spawnPoint.position, spawnPoint.rotation);
        // Force 10, far weaker than the 1000 or 500 that Dispara applies.
        go.rigidbody.AddForce(spawnPoint.forward*10);
    }

    public virtual void Start()
    {
        // Captured once as the rest position that Update pulls back toward.
        posorig = transform.localPosition;
    }

    public virtual void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, posorig, Time.deltaTime*4);
    }
}
