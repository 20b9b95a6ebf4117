// Part of the start (not the game): builds the UI objects of the scenes in code, as the editor's scene files hold them.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Ui
{
    // A UI object of that size under the parent (or a root when parent is null).
    public static GameObject Object(string name, Transform parent, float width = 100, float height = 30)
    {
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent);
        ((RectTransform)gameObject.transform).sizeDelta = new Vector2(width, height);
        return gameObject;
    }

    public static TMP_Text Text(string name, Transform parent, string text = "")
    {
        TMP_Text tmpText = Object(name, parent).AddComponent<TextMeshProUGUI>();
        tmpText.text = text;
        return tmpText;
    }

    public static Image Image(string name, Transform parent)
    {
        return Object(name, parent).AddComponent<Image>();
    }

    // A button with an image and a label "<name>Text", wired as the inspector would.
    public static Button Button(string name, Transform parent, string label, UnityAction onClick)
    {
        Image image = Image(name, parent);
        Text(name + "Text", image.transform, label);
        Button button = image.gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // The images of a dwarf's picture, named as DetailsDwarfBase, DwarfItem, UIRecruit and UIEnemy look them up.
    public static void DwarfParts(Transform parent)
    {
        foreach (string part in new[] { "Offhand", "WeaponOffhand", "Body", "Face", "Helmet", "Mainhand", "WeaponMainhand", "Shoulders", "Shield" })
        {
            Image(part, parent);
        }
    }
}
