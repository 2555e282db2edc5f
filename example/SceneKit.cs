using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a scene file holds, written as code: objects, their components and serialized values.
/// The engine holds back Awake and OnEnable while a scene is built, so every component has its
/// values before its Awake, as in a loaded scene.
/// </summary>
public static class SceneKit
{
    /// <summary>A root object of the scene being built.</summary>
    public static GameObject Root(string name, string tag = null)
    {
        return Obj(name, null, true, tag);
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null)
            go.tag = tag;
        if (parent != null)
            go.transform.SetParent(parent.transform);
        if (!active)
            go.SetActive(false);
        return go;
    }

    /// <summary>Adds a component and sets its serialized fields by name, as the inspector does.</summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T component = go.GetComponent<T>() ?? go.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    public static T Set<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            FieldInfo info = null;
            for (Type type = target.GetType(); type != null && info == null; type = type.BaseType)
                info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (info == null)
                throw new MissingFieldException(target.GetType().Name, field);
            info.SetValue(target, value);
        }
        return target;
    }

    /// <summary>A serializable value with its fields set by name.</summary>
    public static T New<T>(params (string field, object value)[] fields) where T : new()
    {
        return Set(new T(), fields);
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Bar(string name, GameObject parent, float fill = 1f)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick = null, bool active = true)
    {
        Button button = Obj(name, parent, active).AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    public static Slider Slide(string name, GameObject parent, UnityAction<float> onChanged)
    {
        Slider slider = Obj(name, parent).AddComponent<Slider>();
        slider.onValueChanged.AddListener(onChanged);
        return slider;
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static Sprite Blank(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }
}
