/*
 * Tints a SpriteRenderer over time with a coroutine: StartFading fades the current colour to
 * transparent, while StartFadeFromColor goes from the given colour to white.
 */
using System.Collections;
using UnityEngine;

// Fades the sprite of an effect out, or from a colour back to white.
public class FadingScript : MonoBehaviour
{
    private SpriteRenderer _renderer;

    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    public void StartFading(float duration)
    {
        Color color = _renderer.color;
        color.a = 0;
        StartCoroutine(Fade(duration, _renderer.color, color));
    }

    public void StartFadeFromColor(float duration, Color fromColor)
    {
        StartCoroutine(Fade(duration, fromColor, Color.white));
    }

    private IEnumerator Fade(float duration, Color from, Color to)
    {
        float time = 0;
        while (time < duration)
        {
            time += Time.deltaTime;
            // In the last frame time / duration passes 1, and Color.Lerp clamps it, so the end
            // colour is reached exactly.
            _renderer.color = Color.Lerp(from, to, time / duration);
            yield return null;
        }
    }
}
