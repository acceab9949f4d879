using UnityEngine;

public class RayoManager : MonoBehaviour
{
    public GameObject[] raysPrefabs;

    public bool awaken;

    public float timerForLevel;

    private void Awake()
    {
        awaken = true;
    }


    // Update is called once per frame
    void Update()
    {
        // The first wave is created on the first Update after Awake, and only once.
        if(awaken)
        {
            CreateWave();
            awaken = false;
        }
    }

    public void CreateWave()
    {
        //Elegir rayo random, instanciar rndPrefab, empieza (dura x), termina rayo (dura x), empieza el otro

        int rand = SelectAttack();

        // An empty slot re-rolls through Invoke, so the chain of waves continues. If every slot is
        // empty, it keeps retrying.
        if(raysPrefabs[rand] != null) //Si no está vacío, ese rayo se creará
        {
            Instantiate(raysPrefabs[rand], transform);
            TheAudioManager.instance.PlayElectricity();
        }
        else
        {
            Invoke("CreateWave", 0f);
        }
    }

    public int SelectAttack()
    {
        // The integer upper bound is exclusive, so any index of raysPrefabs can be chosen.
        return Random.Range(0, raysPrefabs.Length);
    }
}
