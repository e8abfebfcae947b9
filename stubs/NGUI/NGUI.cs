// Stand-in for NGUI (Tasharen's UI kit for Unity): the widgets hold their values (UILabel.text,
// UISprite.spriteName, UIInput.value, UIToggle.value, UISlider.value, ...) and deliver events as NGUI does:
// a click reaches the object's scripts as OnClick(), UIEventListener turns it into onClick, UIButton and
// UIToggle run their EventDelegates. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    Callback m_Callback;
    public bool oneShot;

    public EventDelegate(Callback call) { m_Callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        // SendMessage calls methodName on every script of target's GameObject and logs an error if
        // none has it, while NGUI invokes the method on target alone.
        m_Callback = () => { if (target != null) target.SendMessage(methodName); };
    }
    public bool isValid { get { return m_Callback != null; } }
    public void Execute() { if (m_Callback != null) m_Callback(); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev) { list.Add(ev); }
    public static void Set(List<EventDelegate> list, Callback callback) { list.Clear(); Add(list, callback); }
    public static bool Remove(List<EventDelegate> list, Callback callback) { return list.RemoveAll(d => d.m_Callback == callback) > 0; }
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d == null) continue;
            d.Execute();
            if (d.oneShot) list.Remove(d);
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public object parameter;
    public VoidDelegate onClick, onDoubleClick, onSubmit, onDragStart, onDragEnd;
    public BoolDelegate onPress, onHover, onSelect;
    public VectorDelegate onDrag;

    /// <summary>
    /// Only clicks, double clicks and presses are forwarded here; onSubmit, onDragStart, onDragEnd,
    /// onHover, onSelect and onDrag are never called, whereas NGUI raises each from its matching
    /// event.
    /// </summary>
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }
}

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public enum UIWidgetPivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100, height = 100, depth;
    public UIWidgetPivot pivot;
    public virtual void MakePixelPerfect() { }
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public UIFont bitmapFont;
    public int fontSize = 20;
    public bool supportEncoding = true;
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public void ProcessText() { }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    public UIAtlas atlas;
    public float fillAmount = 1;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
}
public class UIFont : MonoBehaviour { }

public class UIPanel : UIRect
{
    public int depth;
    public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720, manualWidth = 1280;
    /// <summary>
    /// This is always manualHeight here; NGUI's activeHeight depends on the scaling style and the
    /// screen size.
    /// </summary>
    public int activeHeight { get { return manualHeight; } }
}

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// Nothing here sets these fields, so they stay null unless code assigns them; NGUI's UICamera
    /// updates them as input arrives.
    /// </summary>
    public static GameObject hoveredObject;
    public static Camera currentCamera;
    public static GameObject selectedObject;
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;
    public string normalSprite;
    public static UIButton current;
    void OnClick()
    {
        if (!isEnabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public static List<UIToggle> list = new List<UIToggle>();
    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public UIWidget activeSprite;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }
    public bool isChecked { get { return value; } set { this.value = value; } }

    void Awake() { list.Add(this); }
    void OnDestroy() { list.Remove(this); }
    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }
    void OnClick() { if (enabled) value = !value; }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group && t.mStarted && t.mIsActive) t.Set(false);
        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1 : 0;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }

    public static UIToggle GetActiveToggle(int group) { return list.FirstOrDefault(t => t.group == group && t.value); }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public UILabel label;
    public int characterLimit;
    public string defaultText = "";
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            // characterLimit and defaultText are not applied here: the label shows the raw value,
            // whereas NGUI cuts the value to the limit and shows defaultText when it is empty.
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            UIInput prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
    public string text { get { return value; } set { this.value = value; } }
    public bool isSelected;
    /// <summary>Enter pressed: onSubmit runs.</summary>
    public void Submit()
    {
        UIInput prev = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = prev;
    }
}

public class UIProgressBar : UIWidget
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue;
    public float value
    {
        get { return mValue; }
        set
        {
            value = Mathf.Clamp01(value);
            if (mValue == value) return;
            mValue = value;
            UIProgressBar prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
    public float sliderValue { get { return value; } set { this.value = value; } }

    /// <summary>As NGUI's: the first onChange runs when the bar starts.</summary>
    protected virtual void Start()
    {
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}

public class UISlider : UIProgressBar { }

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement;
    public float cellWidth = 200, cellHeight = 200;
    public int maxPerLine;
    public bool sorting, hideInactive = true, repositionNow;
    public bool sorted { get { return sorting; } set { sorting = value; } }

    /// <summary>Orders the children: by name when sorted, then lays them out in cells.</summary>
    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0, pos = maxPerLine > 0 ? i % maxPerLine : i;
            list[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * pos, -cellHeight * line, 0) : new Vector3(cellWidth * line, -cellHeight * pos, 0);
            list[i].SetSiblingIndex(i);
        }
    }
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        if (sorting) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }
}

public class UITable : UIGrid { }

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// These three do nothing here; in NGUI they move the scroll view's content.
    /// </summary>
    public void ResetPosition() { }
    public void UpdatePosition() { }
    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;
    readonly List<string> m_Paragraphs = new List<string>();
    public void Add(string text)
    {
        m_Paragraphs.Add(text);
        while (m_Paragraphs.Count > paragraphHistory) m_Paragraphs.RemoveAt(0);
        if (textLabel != null) textLabel.text = string.Join("\n", m_Paragraphs);
    }
    public void Clear() { m_Paragraphs.Clear(); if (textLabel != null) textLabel.text = ""; }
}

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    public bool isPlaying { get { return enabled; } }
    /// <summary>
    /// Play and Pause only toggle the component and no frame ever changes, whereas NGUI steps
    /// through the sprites named with namePrefix at framesPerSecond.
    /// </summary>
    public void Play() { enabled = true; }
    public void Pause() { enabled = false; }
    public void ResetToBeginning() { }
}

public class UIDragDropItem : MonoBehaviour
{
    protected virtual void Start() { }
    protected virtual void Update() { }
    protected virtual void OnDragDropStart() { }
    protected virtual void OnDragDropRelease(GameObject surface) { }
    // the drag as UICamera delivers it: its start, the moves, and the release on the object under the touch
    protected virtual void OnDragStart() { OnDragDropStart(); }
    protected virtual void OnDrag(Vector2 delta) { transform.localPosition += (Vector3)delta; }
    protected virtual void OnDragEnd() { OnDragDropRelease(UICamera.hoveredObject); }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f, delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>
    /// These only enable the component: no value animates and onFinished never runs, unlike NGUI,
    /// which tweens over duration and then runs onFinished.
    /// </summary>
    public void PlayForward() { enabled = true; }
    public void PlayReverse() { enabled = true; }
    public void ResetToBeginning() { }
    public void Play(bool forward) { enabled = true; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    /// <summary>
    /// Sets the alpha at once and runs onFinished right away, whereas NGUI fades over duration and
    /// runs onFinished at the end.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        t.duration = duration; t.to = alpha;
        UIRect r = go.GetComponent<UIRect>();
        if (r != null) r.alpha = alpha;
        EventDelegate.Execute(t.onFinished);
        return t;
    }
}

public static class NGUITools
{
    /// <summary>A new child of parent, a copy of prefab (or empty), as NGUI makes it.</summary>
    public static GameObject AddChild(GameObject parent) { return AddChild(parent, (GameObject)null); }
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? (GameObject)UnityEngine.Object.Instantiate(prefab) : new GameObject();
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
    public static T AddChild<T>(GameObject parent) where T : Component { return AddChild(parent).AddComponent<T>(); }
    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj == null) return;
        // as NGUI: a GameObject or Transform leaves its parent at once, and its GameObject goes
        GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
        if (go != null) { go.transform.parent = null; UnityEngine.Object.Destroy(go); }
        else UnityEngine.Object.Destroy(obj);
    }
    public static void DestroyImmediate(UnityEngine.Object obj) { UnityEngine.Object.DestroyImmediate(obj); }
    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static void SetActive(GameObject go, bool state, bool compatibilityMode) { SetActive(go, state); }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
    public static bool GetActive(Behaviour mb) { return mb != null && mb.isActiveAndEnabled; }
    /// <summary>
    /// These three do nothing here; NGUI's SetChildLayer sets the layer on every child, and
    /// BringForward raises the object's widget depths.
    /// </summary>
    public static void MarkParentAsChanged(GameObject go) { }
    public static void SetChildLayer(Transform t, int layer) { }
    public static void BringForward(GameObject go) { }
    /// <summary>
    /// Nothing plays and null is returned here; NGUI plays the clip through an AudioSource and
    /// returns that source.
    /// </summary>
    public static AudioSource PlaySound(AudioClip clip) { return null; }
    public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }
    public static T FindInParents<T>(GameObject go) where T : Component { return go == null ? null : go.GetComponentInParent<T>(); }
    public static void DestroyChildren(Transform t) { foreach (Transform c in t) Destroy(c.gameObject); }
}
