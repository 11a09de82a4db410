/*
 * Fades or recolours arrays of GameObjects holding a tk2d text mesh or sprite by tweening their
 * color with HOTween. Each element starts after initialDelay + i * delayBetweenItems, and
 * onComplete is attached to the last element that can be tweened, as found by
 * CountUpToLastTweenable. Objects with neither component are skipped but keep their index, so they
 * leave a gap in the stagger. Where an object has both, the text mesh is used.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public static class TweenUtils {
    /// <summary>
    /// Opaque and transparent white, for callers tweening colors.
    /// </summary>
    public static Color WhiteZeroAlpha = new Color(1f, 1f, 1f, 0.0f);
    public static Color WhiteFullAlpha = new Color(1f, 1f, 1f, 1.0f);

    /// <summary>
    /// Sets alpha to zero at once, keeping RGB; there is no tween or delay and nothing to call
    /// back.
    /// </summary>
    public static void InstantlyFadeElementsToZeroAlpha(GameObject[] elementsToFade) {
        for (int i = 0, l = elementsToFade.Length; i < l; ++i) {
            GameObject element = elementsToFade[i];
            tk2dTextMesh textElement = element.GetComponent<tk2dTextMesh>();
            // Both lookups run for every element; the text mesh wins when present.
            tk2dBaseSprite spriteElement = element.GetComponent<tk2dBaseSprite>();
            Color colorToUse;

            if (textElement != null) {
                colorToUse = new Color(
                    textElement.color.r,
                    textElement.color.g,
                    textElement.color.b,
                    0.0f
                );
                textElement.color = colorToUse;
                // Commit() makes the text mesh show the new color.
                textElement.Commit();
            }
            else if (spriteElement != null) {
                colorToUse = new Color(
                    spriteElement.color.r,
                    spriteElement.color.g,
                    spriteElement.color.b,
                    0.0f
                );
                spriteElement.color = colorToUse;
            }
        }
    }

    /// <summary>
    /// Reads HOTween.defEaseType at call time, so a default set earlier, such as the title screen's
    /// EaseInOutQuad, applies.
    /// </summary>
    public static void FadeElementsToZeroAlpha(GameObject[] elementsToTween, float duration, float delayBetweenItems, float initialDelay, bool useIndependentTimeScale, TweenDelegate.TweenCallback onComplete) {
        FadeElementsToZeroAlpha(elementsToTween, duration, HOTween.defEaseType, delayBetweenItems, initialDelay, useIndependentTimeScale, onComplete);
    }

    /// <summary>
    /// Example: initialDelay 0.5 and delayBetweenItems 0.2 start index 3 at 0.5 + 3 * 0.2 = 1.1s.
    /// The target keeps each element's current RGB and only drops alpha.
    /// </summary>
    public static void FadeElementsToZeroAlpha(GameObject[] elementsToTween, float duration, EaseType easing, float delayBetweenItems, float initialDelay, bool useIndependentTimeScale, TweenDelegate.TweenCallback onComplete) {
        for (int i = 0, l = CountUpToLastTweenable(elementsToTween); i < l; ++i) {
            GameObject element = elementsToTween[i];
            tk2dTextMesh textElement = element.GetComponent<tk2dTextMesh>();
            tk2dBaseSprite spriteElement = element.GetComponent<tk2dBaseSprite>();
            Color colorToUse = default(Color);

            // Skipped elements keep their index, so the next tweened one is still delayed by its
            // full index.
            if (textElement == null && spriteElement == null) continue;

            if (textElement != null) {
                colorToUse = new Color(
                textElement.color.r,
                textElement.color.g,
                textElement.color.b,
                0.0f
                );
            }
            else if (spriteElement != null) {
                colorToUse = new Color(
                spriteElement.color.r,
                spriteElement.color.g,
                spriteElement.color.b,
                0.0f
                );
            }

            TweenParms itemTweenParams = new TweenParms()
                                .Prop("color", colorToUse)
                                .Delay(initialDelay + (i * delayBetweenItems))
                                .Ease(easing);
            // Lets the fades run while Time.timeScale is 0, for example during a pause.
            if (useIndependentTimeScale) itemTweenParams.UpdateType(UpdateType.TimeScaleIndependentUpdate);

            // The callback goes only on the last index, the last element with a text mesh or
            // sprite, which starts last and so ends last when all tweens share one duration. An
            // array with no such element starts no tweens and never calls onComplete.
            if (i == l - 1 && onComplete != null) {
                itemTweenParams.OnComplete(onComplete);
            }
            if (textElement != null) {
                // Commit on every update so the text mesh shows each intermediate alpha.
                HOTween.To(textElement, duration, itemTweenParams.OnUpdate(textElement.Commit));
            } 
            else if (spriteElement != null) {
                HOTween.To(spriteElement, duration, itemTweenParams);
            }
        }
    }

    /// <summary>
    /// Default-ease overload, like the one for fading out, with alpha going to 1.
    /// </summary>
    public static void FadeElementsToFullAlpha(GameObject[] elementsToTween, float duration, float delayBetweenItems, float initialDelay, bool useIndependentTimeScale, TweenDelegate.TweenCallback onComplete) {
        FadeElementsToFullAlpha(elementsToTween, duration, HOTween.defEaseType, delayBetweenItems, initialDelay, useIndependentTimeScale, onComplete);
    }

    /// <summary>
    /// Mirror of FadeElementsToZeroAlpha, tweening alpha to 1 and keeping RGB.
    /// </summary>
    public static void FadeElementsToFullAlpha(GameObject[] elementsToTween, float duration, EaseType easing, float delayBetweenItems, float initialDelay, bool useIndependentTimeScale, TweenDelegate.TweenCallback onComplete) {
        for (int i = 0, l = CountUpToLastTweenable(elementsToTween); i < l; ++i) {
            GameObject element = elementsToTween[i];
            tk2dTextMesh textElement = element.GetComponent<tk2dTextMesh>();
            tk2dBaseSprite spriteElement = element.GetComponent<tk2dBaseSprite>();
            Color colorToUse = default(Color);

            if (textElement == null && spriteElement == null) continue;

            if (textElement != null) {
                colorToUse = new Color(
                    textElement.color.r,
                    textElement.color.g,
                    textElement.color.b,
                    1.0f
                );
            }
            else if (spriteElement != null) {
                colorToUse = new Color(
                    spriteElement.color.r,
                    spriteElement.color.g,
                    spriteElement.color.b,
                    1.0f
                );
            }

            TweenParms itemTweenParams = new TweenParms()
                                .Prop("color", colorToUse)
                                .Delay(initialDelay + (i * delayBetweenItems))
                                .Ease(easing);

            if (i == l - 1) {
                if (onComplete != null) {
                    itemTweenParams.OnComplete(onComplete);
                }
            }

            if (useIndependentTimeScale) itemTweenParams.UpdateType(UpdateType.TimeScaleIndependentUpdate);

            if (textElement != null) {
                HOTween.To(textElement, duration, itemTweenParams.OnUpdate(textElement.Commit));
            }
            else if (spriteElement != null) {
                HOTween.To(spriteElement, duration, itemTweenParams);
            }
        }
    }

    /// <summary>
    /// Tweens the whole color, RGB included, to toColour. Unlike the fades, it has no default-ease
    /// overload and no time-scale-independent option.
    /// </summary>
    public static void ColorTweenElements(GameObject[] elementsToTween, Color toColour, float duration, EaseType easing, float delayBetweenItems, float initialDelay, TweenDelegate.TweenCallback onComplete) {
        for (int i = 0, l = CountUpToLastTweenable(elementsToTween); i < l; ++i) {
            GameObject element = elementsToTween[i];
            tk2dTextMesh textElement = element.GetComponent<tk2dTextMesh>();
            tk2dBaseSprite spriteElement = element.GetComponent<tk2dBaseSprite>();

            if (textElement == null && spriteElement == null) continue;

            TweenParms itemTweenParams = new TweenParms()
                                .Prop("color", toColour)
                                .Delay(initialDelay + (i * delayBetweenItems))
                                .Ease(easing);

            if (i == l - 1)
                itemTweenParams.OnComplete(onComplete);

            if (textElement != null) {
                HOTween.To(textElement, duration, itemTweenParams.OnUpdate(textElement.Commit));
            } 
            else if (spriteElement != null) {
                HOTween.To(spriteElement, duration, itemTweenParams);
            }
        }
    }

    /// <summary>
    /// The number of elements up to the last one with a text mesh or sprite, so that the loops
    /// above end on an element that takes the onComplete callback.
    /// </summary>
    private static int CountUpToLastTweenable(GameObject[] elements) {
        int l = elements.Length;
        while (l > 0 && elements[l - 1].GetComponent<tk2dTextMesh>() == null && elements[l - 1].GetComponent<tk2dBaseSprite>() == null) --l;
        return l;
    }
}
