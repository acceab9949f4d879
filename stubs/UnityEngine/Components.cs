// Stand-in for the Unity engine: the built-in components, doing just enough of their work.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
}

public enum ForceMode
{
    Impulse
}

public enum RigidbodyConstraints
{
    None
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public RigidbodyConstraints constraints;

    public void AddForce(Vector3 force, ForceMode mode)
    {
        velocity += force;
    }

    public void MovePosition(Vector3 position)
    {
        transform.position = position;
    }

    public void MoveRotation(Quaternion rotation)
    {
        transform.rotation = rotation;
    }

    /// <summary>
    /// Bodies here fall at 9.81 per second squared and stop at y = 0 as if on a floor, which in
    /// Unity only a collider underneath would do.
    /// </summary>
    private void FixedUpdate()
    {
        velocity.y -= 9.81f * Time.deltaTime;
        Vector3 position = transform.position + velocity * Time.deltaTime;

        if (position.y < 0)
        {
            position.y = 0;
            velocity.y = 0;
        }

        transform.position = position;
    }
}

public class Collider : Component
{
    public bool enabled = true;
}

// Plays one clip of clipLength seconds at speed; at its end it calls clipEndEvent on the object's scripts, once.
public class Animator : Behaviour
{
    public float speed = 1;
    public float clipLength;
    public string clipEndEvent;
    private readonly Dictionary<string, bool> parameters = new();
    private float clipTime;

    public void SetBool(string name, bool value)
    {
        parameters[name] = value;
    }

    public void SetTrigger(string name)
    {
        parameters[name] = true;
    }

    public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

    private void Update()
    {
        bool playing = clipTime < clipLength;
        clipTime += Time.deltaTime * speed;

        if (playing && clipTime >= clipLength && clipEndEvent != null)
        {
            gameObject.SendMessage(clipEndEvent);
        }
    }
}

public class LineRenderer : Component
{
    public float widthMultiplier = 1;
    public Color startColor = Color.white, endColor = Color.white;
    private Vector3[] positions = new Vector3[0];

    public int numPositions
    {
        get => positions.Length;
        set => Array.Resize(ref positions, value);
    }

    public void SetPosition(int index, Vector3 position)
    {
        positions[index] = position;
    }

    public Vector3 GetPosition(int index) => positions[index];
}

public class ParticleSystem : Component
{
    private float rate = 10;

    public EmissionModule emission => new EmissionModule { system = this };

    public struct EmissionModule
    {
        internal ParticleSystem system;

        public float rateOverTime
        {
            get => system.rate;
            set => system.rate = value;
        }
    }
}

public class AudioClip : Object
{
    public float length { get; private set; }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    private bool playing;
    private float startTime;

    public bool isPlaying => playing && (loop || Time.time < startTime + clip.length);

    /// <summary>
    /// Play and Stop print the clip name to the console, which Unity's AudioSource does not; the
    /// tests match these lines.
    /// </summary>
    public void Play()
    {
        playing = true;
        startTime = Time.time;
        Debug.Log("Sound plays: " + clip.name);
    }

    public void Stop()
    {
        playing = false;
        Debug.Log("Sound stops: " + clip.name);
    }
}
