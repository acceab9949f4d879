/*
 * Controls one ray created under RayoManager. Awake freezes its animator and disables its
 * colliders. Update then fades every child LineRenderer in along fadeInCurve. After 3 seconds it
 * enables the colliders, sets the lines to full white and starts the animator at a random speed
 * between minDifficulty and maxDifficulty. EndAnimation schedules DestroyThis after timeInterval;
 * that call asks RayoManager for the next wave before destroying this ray, so rays follow one
 * another.
 */
using UnityEngine;

public class RayBehaviour : MonoBehaviour
{
    public Animator animator;
    public RayoManager rm;

    public AnimationCurve fadeInCurve;

    public float timeInterval;
    public float minDifficulty, maxDifficulty;

    public float fadeInTimer;

    void Awake()
    {
        timeInterval = 1;

        // The parent must carry a RayoManager, since CreateWave instantiates rays as its children.
        rm = transform.parent.GetComponent<RayoManager>();

        animator = gameObject.GetComponent<Animator>();

        animator.speed = 0;

        fadeInTimer = 0;

        Collider[] colliders = GetComponentsInChildren<Collider>(); //Para desactivar los colliders del rayo y que no de error (espera a que empiece).

        foreach (Collider collider in colliders)
        {
            collider.enabled= false;
        }

    }

    void Update()
    {
        // A speed of 0 marks the ray as still fading, and setting a nonzero speed ends this
        // branch.
        if(animator.speed == 0)
        {
            fadeInTimer += Time.deltaTime;

            LineRenderer[] renderers = GetComponentsInChildren<LineRenderer>();

            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].startColor = new Color(1, 1, 1, fadeInCurve.Evaluate(fadeInTimer));
                renderers[i].endColor = new Color(1, 1, 1, fadeInCurve.Evaluate(fadeInTimer));
            }
            
            if(fadeInTimer > 3)
            {
                Collider[] colliders = GetComponentsInChildren<Collider>();
    
                for (int i = 0; i < colliders.Length; i++)
                {
                    colliders[i].enabled = true;
                }

                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].startColor = Color.white;
                    renderers[i].endColor = Color.white;
                }

                animator.speed = Random.Range(minDifficulty, maxDifficulty);
                TheAudioManager.instance.PlayLongElectricity();
            }
        }

    }

    public void EndAnimation()
    {
        // Objects tagged rayoprueba don't schedule their own removal here.
        if(!gameObject.CompareTag("rayoprueba"))
        {
            Invoke("DestroyThis", timeInterval);
        }
    }

    public void DestroyThis()
    {
        rm.CreateWave();
        TheAudioManager.instance.sfxLongElectricity.Stop();
        Destroy(gameObject);
    }



}
