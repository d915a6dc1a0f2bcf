// The host's part of Unity's input: it turns the typed commands into pointer events, clicks, drags
// and messages on the scene's objects, and lists what the scene shows.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static GameObject hovered;

    /// <summary>The object of that name, an active one before an inactive one.</summary>
    public static GameObject Find(string name) =>
        UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject)
            .Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

    /// <summary>Pointer down and up, then the button's click when it is active and interactable.</summary>
    public static void Click(string name)
    {
        GameObject target = Find(name);
        Button button = target?.GetComponent<Button>();
        if (target != null && target.activeInHierarchy)
        {
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
            foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
            if (button != null && button.interactable)
            {
                button.onClick.Invoke();
                return;
            }
        }
        Console.WriteLine(name + " can't be clicked");
    }

    public static void Hover(string name)
    {
        PointerEventData data = new PointerEventData();
        if (hovered != null)
            foreach (IPointerExitHandler handler in hovered.GetComponents<IPointerExitHandler>()) handler.OnPointerExit(data);
        hovered = Find(name);
        foreach (IPointerEnterHandler handler in hovered.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(data);
    }

    /// <summary>Begin drag, one drag onto the target's centre, drop on the target, end drag.</summary>
    public static void Drag(string name, string onto)
    {
        GameObject item = Find(name), target = Find(onto);
        PointerEventData data = new PointerEventData { pointerDrag = item };
        foreach (IBeginDragHandler handler in item.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(data);
        data.delta = Centre(target) - Centre(item);
        foreach (IDragHandler handler in item.GetComponents<IDragHandler>()) handler.OnDrag(data);
        foreach (IDropHandler handler in target.GetComponents<IDropHandler>()) handler.OnDrop(data);
        foreach (IEndDragHandler handler in item.GetComponents<IEndDragHandler>()) handler.OnEndDrag(data);
    }

    static Vector2 Centre(GameObject obj)
    {
        Vector3[] corners = new Vector3[4];
        obj.GetComponent<RectTransform>().GetWorldCorners(corners);
        return new Vector2((corners[0].x + corners[2].x) / 2f, (corners[0].y + corners[2].y) / 2f);
    }

    public static void Send(string name, string method, string argument) => Find(name).SendMessage(method, argument);

    /// <summary>Each active object on one line: name, position, scale, text, sprite, button state.</summary>
    public static void Show()
    {
        foreach (RectTransform rect in UnityEngine.Object.FindObjectsOfType<RectTransform>(false))
        {
            GameObject obj = rect.gameObject;
            string line = obj.name + " " + rect.anchoredPosition + " scale " + rect.localScale;
            TextMeshProUGUI text = obj.GetComponent<TextMeshProUGUI>();
            if (text != null) line += " \"" + text.text?.Replace("\n", " ") + "\"";
            Image image = obj.GetComponent<Image>();
            if (image?.sprite != null) line += " [" + image.sprite.name + "]";
            Button button = obj.GetComponent<Button>();
            if (button != null) line += button.interactable ? " button" : " button (not interactable)";
            Console.WriteLine(line);
        }
    }
}
