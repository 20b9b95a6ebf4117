// The input field of a scene (stands in for TextMeshPro's input field, not the game's): what the player types is
// confirmed into onEndEdit, which the scene wires to a script's method.
using System;
using UnityEngine;

public class InputField : MonoBehaviour
{
    public Action<string> onEndEdit;

    public void EndEdit(string text)
    {
        onEndEdit(text);
    }
}
