// Stand-in for the Unity engine: objects, components and their hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;
    public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroy acts at once, removing the object and all its children from the scene list, where
    /// Unity waits until the end of the frame; passing a component fails the cast to GameObject,
    /// while Unity would remove just that component.
    /// </summary>
    public static void Destroy(Object obj)
    {
        foreach (GameObject go in Engine.Hierarchy((GameObject)obj))
        {
            go.destroyed = true;
            go.components.ForEach(component => component.destroyed = true);
            Engine.objects.Remove(go);
        }
    }

    public static void DontDestroyOnLoad(Object target)
    {
        ((GameObject)target).keepOnLoad = true;
    }

    // Copies the hierarchy and public fields; those that point inside the original point to the copy.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        Dictionary<Object, Object> copies = new();

        foreach (GameObject go in Engine.Hierarchy(original))
        {
            GameObject copy = new GameObject(go == original ? go.name + "(Clone)" : go.name) { tag = go.tag, activeSelf = go.activeSelf };
            copies[go] = copy;
            copies[go.transform] = copy.transform;
            go.components.Skip(1).ToList().ForEach(component => copies[component] = copy.AddComponent(component.GetType()));
        }

        foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
        {
            foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = field.GetValue(pair.Key);
                field.SetValue(pair.Value, value is Object obj && copies.ContainsKey(obj) ? copies[obj] : value);
            }
        }

        GameObject root = (GameObject)copies[original];
        root.transform.parent = parent;
        Engine.Wake();
        return root;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal readonly List<Component> components = new();
    internal bool keepOnLoad;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; internal set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(go => go.CompareTag(tag) && go.activeInHierarchy).ToArray();

    public bool CompareTag(string tag) => this.tag == tag;

    public void SetActive(bool value)
    {
        activeSelf = value;

        if (value)
        {
            Engine.Wake();
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        Component component = (Component)Activator.CreateInstance(componentType);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    /// <summary>
    /// With no method of that name nothing happens, where Unity's default SendMessage logs an error
    /// for a missing receiver.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
        {
            Engine.Call(behaviour, methodName, value);
        }
    }
}

public class Component : Object
{
    internal bool awake, started;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

    /// <summary>
    /// Includes inactive children and the object itself; Unity's default skips inactive ones.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => Engine.Hierarchy(gameObject).SelectMany(go => go.GetComponents<T>()).ToArray();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time)
    {
        Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public static void print(object message)
    {
        Debug.Log(message);
    }
}

// Positions are world positions: a child does not follow its parent.
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Transform parent;

    public Vector3 forward => rotation * Vector3.forward;

    public void Rotate(Vector3 eulers)
    {
        rotation = rotation * Quaternion.Euler(eulers);
    }

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    public bool IsChildOf(Transform parent) => (object)this == parent || (object)this.parent != null && this.parent.IsChildOf(parent);
}
