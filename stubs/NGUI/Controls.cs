// Stand-in for NGUI's controls: value widgets firing onChange, and UIButtonMessage.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    readonly MonoBehaviour target;
    readonly string methodName;

    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
            if (d.target != null)
                d.target.GetType().GetMethod(d.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(d.target, null);
    }
}

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get => mValue;
        set
        {
            value = Math.Clamp(value, 0f, 1f);
            if (mValue == value) return;
            mValue = value;
            if (gameObject.activeInHierarchy) EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public UILabel textLabel; // shows the chosen entry
    string mValue;
    bool firing;

    // A handler that sets the value again (SelectLevelUI.openDifficultychang) does not fire it anew.
    public string value
    {
        get => mValue;
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (textLabel != null) textLabel.text = value;
            if (firing) return;
            firing = true;
            try { EventDelegate.Execute(onChange); }
            finally { firing = false; }
        }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    /// <summary>
    /// Only click, press and release reach Send here. NGUI's UIButtonMessage also sends for hover
    /// and double click, so the OnMouseOver, OnMouseOut and OnDoubleClick triggers never fire in
    /// this stub.
    /// </summary>
    void OnClick() { if (trigger == Trigger.OnClick) Send(); }

    void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

    // The engine's SendMessage drops the argument for a receiver that takes none.
    void Send()
    {
        if (!string.IsNullOrEmpty(functionName)) (target != null ? target : gameObject).SendMessage(functionName, gameObject);
    }
}
