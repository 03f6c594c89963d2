// The start's helpers for building scenes and prefabs in their plainest working form: objects,
// buttons, blank placeholder art, and Fill, which gives each unset public field a new child
// object of its type, as Unity's saved data would.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

static class Build
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.SetActiveQuiet(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>A button: a UISprite, a BoxCollider and a ButtonClick that sends its id to the target.</summary>
    public static UISprite Button(string name, Transform parent, int id, Component target, bool colliderOff = false, bool hidden = false)
    {
        var go = Obj(name, parent, !hidden);
        var sprite = go.AddComponent<UISprite>();
        go.AddComponent<BoxCollider>().enabled = !colliderOff;
        var click = go.AddComponent<ButtonClick>();
        click.id = id;
        click.target = target == null ? null : target.transform;
        return sprite;
    }

    /// <summary>Buttons with ids 0, 1, 2... in the order of their names.</summary>
    public static UISprite[] Buttons(Transform parent, Component target, params string[] names)
    {
        var buttons = new UISprite[names.Length];
        for (int i = 0; i < names.Length; i++) buttons[i] = Button(names[i], parent, i, target);
        return buttons;
    }

    public static Texture2D Blank(string name = "blank")
    {
        return new Texture2D(4, 4, TextureFormat.RGB24, false) { name = name };
    }

    /// <summary>Gives every unset public field of holder (and every empty array element) a new child of parent.</summary>
    public static void Fill(object holder, Transform parent)
    {
        for (var t = holder.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                object value = f.GetValue(holder);
                if (value is Array array)
                {
                    var element = array.GetType().GetElementType();
                    for (int i = 0; i < array.Length; i++)
                        if (IsUnset(array.GetValue(i))) array.SetValue(Part(element, f.Name + i, parent), i);
                        else if (IsPlain(element)) Fill(array.GetValue(i), parent);
                }
                else if (IsUnset(value) && !f.FieldType.IsValueType && f.FieldType != typeof(string) && !typeof(IList).IsAssignableFrom(f.FieldType))
                    f.SetValue(holder, Part(f.FieldType, f.Name, parent));
                else if (IsPlain(f.FieldType)) Fill(value, parent);
            }
        }
    }

    static bool IsUnset(object value) { return value == null || (value is UnityEngine.Object o && !o); }
    static bool IsPlain(Type type) { return type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false); }

    static object Part(Type type, string name, Transform parent)
    {
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        if (typeof(Texture).IsAssignableFrom(type)) return Blank(name);
        if (type == typeof(GameObject)) return Obj(name, parent);
        if (type == typeof(Transform)) return Obj(name, parent).transform;
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (type == typeof(UITweener)) type = typeof(TweenAlpha);
            else if (type == typeof(UIWidget)) type = typeof(UISprite);
            else if (type == typeof(Collider)) type = typeof(BoxCollider);
            return Obj(name, parent).AddComponent(type);
        }
        if (IsPlain(type))
        {
            var plain = Activator.CreateInstance(type);
            Fill(plain, parent);
            return plain;
        }
        return null;
    }
}
