// The start, which does Unity's part: small helpers that make the objects the scenes and prefabs hold.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Build
{
    // An object under parent (or at the root) at local (x, y), with its tag and layer.
    public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, string layer = null) =>
        Setup(new GameObject(name), parent, x, y, tag, layer);

    public static GameObject Prefab(string name, string tag = null, string layer = null) => Setup(Assets.Prefab(name), null, 0, 0, tag, layer);

    /// <summary>
    /// Shared by Go and Prefab. Parent, tag and layer are applied only when not null, but the local
    /// position is always written, so a prefab made through Prefab ends at (0, 0, 0).
    /// </summary>
    static GameObject Setup(GameObject go, Transform parent, float x, float y, string tag, string layer)
    {
        // Passing false keeps the object's local values instead of holding its world position, so
        // the (x, y) written next is measured from the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        // The layer is looked up by name. Game.Start defines the layer names before it builds any
        // assets, so the lookup finds them.
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    // Placeholder art and sounds: blank, named.
    public static SpriteRenderer Art(this GameObject go, string sprite)
    {
        var r = go.AddComponent<SpriteRenderer>();
        // The sprite has no pixels, only the given name. Sprites are therefore told apart by name
        // alone, which is what Game's show command prints for images.
        r.sprite = new Sprite { name = sprite };
        return r;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };
    public static Material Mat(string name) => new Material { name = name };

    public static void Box(this GameObject go, float w, float h, bool trigger = false)
    {
        var c = go.AddComponent<BoxCollider2D>();
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
    }

    public static void Circle(this GameObject go, float radius, bool trigger = false)
    {
        var c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
    }

    /// <summary>
    /// Gravity is set to zero so bodies in the 2D plane move only when scripts move them and never
    /// fall.
    /// </summary>
    public static void Body(this GameObject go) => go.AddComponent<Rigidbody2D>().gravityScale = 0;

    // A copy of a prefab placed in the scene under its own name, as a scene holds it.
    public static GameObject Place(GameObject prefab, Transform parent, float x, float y, string name = null)
    {
        // The name is reset after instantiating. This lets the copy be found by the prefab's name,
        // or the given one, rather than by a clone name.
        var go = Object.Instantiate(prefab, parent);
        go.name = name ?? prefab.name;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // UI
    public static GameObject Panel(Transform parent, string name, bool active = false)
    {
        var go = Go(name, parent);
        // Panels are inactive unless active is true. The Open and Close listeners switch them
        // later.
        go.SetActive(active);
        return go;
    }

    public static Text Txt(Transform parent, string name, string text = "")
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(Transform parent, string name) => Go(name, parent).AddComponent<Image>();
    public static InputField Input(Transform parent, string name) => Go(name, parent).AddComponent<InputField>();

    public static Button Btn(Transform parent, string name, params UnityAction[] onClick)
    {
        var b = Go(name, parent).AddComponent<Button>();
        // Listeners are added, and run on a click, in the order given. For example, Close(a)
        // followed by Open(b) hides a before showing b.
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return b;
    }

    // The persistent listeners a scene gives a button that switches panels: GameObject.SetActive.
    public static UnityAction Open(GameObject panel) => () => panel.SetActive(true);
    public static UnityAction Close(GameObject panel) => () => panel.SetActive(false);

    public static void Slide(Transform parent, string name, float min, float max, UnityAction<float> onChange)
    {
        // Only the range and one listener are set. The value stays at whatever Slider starts with
        // until something changes it.
        var s = Go(name, parent).AddComponent<Slider>();
        s.minValue = min;
        s.maxValue = max;
        s.onValueChanged.AddListener(onChange);
    }

    public static void Check(Transform parent, string name, UnityAction<bool> onChange) =>
        Go(name, parent).AddComponent<Toggle>().onValueChanged.AddListener(onChange);
}
