/*
 * Runs the title screen. It starts the title music, hides every text and logo element, then fades
 * them in stage by stage with HOTween, each stage started from the previous one's completion
 * callback. Once the instructions text is visible, its button collider is enabled and the text
 * pulses. A click kills every tween and fades everything out; when the last logo fade ends, the
 * next scene loads. Text meshes are committed on every tween update because tk2d only rebuilds
 * them on Commit().
 */
using UnityEngine;

public class TitleScreenSceneController : MonoBehaviour {
    [SerializeField]
    private tk2dTextMesh TitleText;
    [SerializeField]
    private tk2dTextMesh CreditsAuthorsText;
    [SerializeField]
    private tk2dTextMesh CreditsMusicText;
    [SerializeField]
    private tk2dTextMesh InstructionsText;
    [SerializeField]
    private GlitchEffect CameraGlitch;
    [SerializeField]
    private GameObject TitleAndLogoHolder;
    [SerializeField]
    private tk2dSprite LogoBody;
    [SerializeField]
    private tk2dSprite LogoStars;
    /// <summary>
    /// Assigning these replaces any tint with white, so only alpha varies.
    /// </summary>
    private Color WhiteZeroAlpha = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    private Color WhiteFullAlpha = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Durations in seconds. fadeUpTime also serves the credits; buttonPulseTime serves both the
    /// instructions fade and its pulse.
    /// </summary>
    private float driftTime = 3.0f;
    private float fadeUpTime = 3.0f;
    private float fadeDownTime = 2.0f;
    private float buttonPulseTime = 1.0f;
    private Holoville.HOTween.EaseType titleTextMoveEase = Holoville.HOTween.EaseType.EaseInOutSine;
    /// <summary>
    /// This is a world position, since the tween animates Transform.position.
    /// </summary>
    private Vector3 titleTextFinalPosition = new Vector3(0f, 190f, 0f);

    // Use this for initialization
    void Start () {
        Messenger<string>.Broadcast(AudioEventNames.PlayMusic.ToString(), MusicFilesInResources.TitleScreenMusic);
        // Sets the global default ease for later tweens without their own Ease, including the
        // TweenUtils overloads that read HOTween.defEaseType.
        Holoville.HOTween.HOTween.defEaseType = Holoville.HOTween.EaseType.EaseInOutQuad;

        CameraFade.StartAlphaFade(Color.black, true, 0.1f);
        // Text meshes show a new color only after Commit(); sprites need none, which is why only
        // the text tweens commit in OnUpdate.
        TitleText.color = WhiteZeroAlpha;
        TitleText.Commit();
        CreditsAuthorsText.color = WhiteZeroAlpha;
        CreditsAuthorsText.Commit();
        CreditsMusicText.color = WhiteZeroAlpha;
        CreditsMusicText.Commit();
        InstructionsText.color = WhiteZeroAlpha;
        InstructionsText.Commit();
        LogoBody.color = WhiteZeroAlpha;
        LogoStars.color = WhiteZeroAlpha;
        CameraGlitch.enabled = false;
        FadeInTitleText();
    }

    private void FadeInTitleText() {
        // Appended tweens play one after another: title 3s, logo body 3s, stars 3s, then a 3s
        // drift, so FadeInAllOtherText starts 12s in.
        Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms()
                                                                                .OnComplete(FadeInAllOtherText)
        );
        sequence.Append(Holoville.HOTween.HOTween.To(TitleText, fadeUpTime, new Holoville.HOTween.TweenParms()
                                                        .Prop("color", WhiteFullAlpha)
                                                        .OnUpdate(delegate() {
                                                            TitleText.Commit();
                                                        })
        ));
        sequence.Append(Holoville.HOTween.HOTween.To(LogoBody, fadeUpTime, new Holoville.HOTween.TweenParms()
                                                        .Prop("color", WhiteFullAlpha)
        ));
        sequence.Append(Holoville.HOTween.HOTween.To(LogoStars, fadeUpTime, new Holoville.HOTween.TweenParms()
                                                        .Prop("color", WhiteFullAlpha)
        ));
        sequence.Append(Holoville.HOTween.HOTween.To(TitleAndLogoHolder.transform, driftTime, new Holoville.HOTween.TweenParms()
                                                        .Prop("position", titleTextFinalPosition)
                                                        .Ease(titleTextMoveEase)
        ));
        sequence.Play();
    }

    /// <summary>
    /// Counted from the end of the sequence, the credits fade in from 1s to 4s and the instructions
    /// from 4s to 5s. The instructions therefore finish last and trigger AllTextShowingCallback.
    /// </summary>
    private void FadeInAllOtherText() {
        Holoville.HOTween.HOTween.To(CreditsAuthorsText, fadeUpTime, new Holoville.HOTween.TweenParms()
                                     .Prop("color", WhiteFullAlpha)
                                     .OnUpdate(delegate() {
                                        CreditsAuthorsText.Commit();
                                     }).Delay(1.0f)
        );
        Holoville.HOTween.HOTween.To(CreditsMusicText, fadeUpTime, new Holoville.HOTween.TweenParms()
                                        .Prop("color", WhiteFullAlpha)
                                        .OnUpdate(delegate() {
                                            CreditsMusicText.Commit();
                                        }).Delay(1.0f)
        );
        Holoville.HOTween.HOTween.To(InstructionsText, buttonPulseTime, new Holoville.HOTween.TweenParms()
                                                        .Prop("color", WhiteFullAlpha)
                                                        .OnUpdate(delegate() {
                                                            InstructionsText.Commit();
                                                        }).Delay(4.0f)
                                                        .OnComplete(AllTextShowingCallback)
        );
    }

    private void AllTextShowingCallback() {
        // InstructionsText must carry a TitleScreenStartButton; the button becomes clickable only
        // once all text is shown.
        InstructionsText.GetComponent<TitleScreenStartButton>().EnableCollider();
        // Loops(-1, Yoyo) fades to transparent over 1s and back again, forever, until
        // FadeOutAllText kills it.
        Holoville.HOTween.HOTween.To(InstructionsText, buttonPulseTime, new Holoville.HOTween.TweenParms()
                                    .Prop("color", WhiteZeroAlpha)
                                    .OnUpdate(delegate() {
                                        InstructionsText.Commit();
                                    })
                                    .Loops(-1, Holoville.HOTween.LoopType.Yoyo)
        );
    }

    /// <summary>
    /// Called by TitleScreenStartButton when clicked.
    /// </summary>
    public void OnStartButtonClicked() {
        FadeOutAllText();
    }

    private void FadeOutAllText() {
        // Kill() with no target stops every HOTween tween, including the endless pulse and any
        // fade-in still running, which would otherwise fight the fade-outs.
        Holoville.HOTween.HOTween.Kill();
        // Timeline from the click: instructions fade from 0 to 1s, credits from 1 to 3s, and title
        // and logo from 2 to 4s.
        Holoville.HOTween.HOTween.To(InstructionsText, buttonPulseTime, new Holoville.HOTween.TweenParms()
                                    .Prop("color", WhiteZeroAlpha)
                                    .OnUpdate(delegate() {
                                        InstructionsText.Commit();
                                    })
        );
        Holoville.HOTween.HOTween.To(TitleText, fadeDownTime, new Holoville.HOTween.TweenParms()
                                     .Prop("color", WhiteZeroAlpha)
                                     .OnUpdate(delegate() {
                                        TitleText.Commit();
                                     }).Delay(2.0f)
        );
        Holoville.HOTween.HOTween.To(LogoBody, fadeDownTime, new Holoville.HOTween.TweenParms()
                                        .Prop("color", WhiteZeroAlpha)
                                        .Delay(2.0f)
        );
        // LogoStars ends together with the title and logo body at 4s, the last moment of the
        // fade-out, so its completion loads the next scene.
        Holoville.HOTween.HOTween.To(LogoStars, fadeDownTime, new Holoville.HOTween.TweenParms()
                                        .Prop("color", WhiteZeroAlpha)
                                        .Delay(2.0f)
                                        .OnComplete(EndScene)
        );
        Holoville.HOTween.HOTween.To(CreditsAuthorsText, fadeDownTime, new Holoville.HOTween.TweenParms()
                                        .Prop("color", WhiteZeroAlpha)
                                        .OnUpdate(delegate() {
                                            CreditsAuthorsText.Commit();
                                        }).Delay(1.0f)
        );
        Holoville.HOTween.HOTween.To(CreditsMusicText, fadeDownTime, new Holoville.HOTween.TweenParms()
                                        .Prop("color", WhiteZeroAlpha)
                                        .OnUpdate(delegate() {
                                            CreditsMusicText.Commit();
                                        }).Delay(1.0f)
        );
    }

    /// <summary>
    /// Players who have already completed the game go straight to the game scene; others see the
    /// instructions first.
    /// </summary>
    private void EndScene() {
        if (SessionData.HasAlreadyCompletedGame ) {
            Application.LoadLevel("game");
        }
        else {
            Application.LoadLevel("instructions");
        }
    }
}
