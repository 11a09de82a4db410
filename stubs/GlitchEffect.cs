// Stand-in for the camera's glitch image effect, which can't be had here: it renders nothing, and
// the title screen only switches it off.
public class GlitchEffect : UnityEngine.MonoBehaviour {}
