/*
 * Builds scene objects in one call each. Obj creates a named GameObject under an optional parent,
 * at a local position and with an active flag. The other helpers build on Obj, add one component
 * and set one field on it. Spr caches sprites by name, so every use of a name gets the same Sprite
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 搭场景用的小工具：一个物体一行
/// </summary>
public static class Make
{
    /// <summary>
    /// Spr fills this cache lazily and never removes entries, so a name keeps its Sprite for as
    /// long as the static field lives.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>
    /// 空白占位图，按显示的内容命名
    /// </summary>
    public static Sprite Spr(string name)
    {
        Sprite s;
        if (!sprites.TryGetValue(name, out s))
        {
            s = sprites[name] = new Sprite(name);
        }
        return s;
    }

    public static Sprite[] Sprs(params string[] names)
    {
        return names.Select(Spr).ToArray();
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // With no parent the object is a root, which Show lists when it is called without a name.
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        // This is set after parenting, so x and y are relative to the parent; for a root they are
        // world coordinates.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    public static Image Img(string name, GameObject parent, string sprite, bool active = true, float x = 0, float y = 0)
    {
        Image image = Obj(name, parent, active, x, y).AddComponent<Image>();
        image.sprite = Spr(sprite);
        return image;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        Button b = Add<Button>(name, parent, active);
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// 补间默认关闭，由脚本启用
    /// </summary>
    public static T Tween<T>(GameObject go, float duration = 0.3f) where T : XTween
    {
        T t = go.AddComponent<T>();
        t.duration = duration;
        t.enabled = false;
        return t;
    }
}
