// Stand-in for 2D Toolkit (tk2d), which can't be had here. Nothing is drawn: each type keeps the
// state that the scripts set and read, and the host can click a tk2dUIItem.
using System;
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	/// <summary>The visible area in world units, one a pixel: the screen's size, centred on the camera.</summary>
	public Rect ScreenExtents => new Rect(transform.position.x - Screen.width / 2f, transform.position.y - Screen.height / 2f, Screen.width, Screen.height);
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class tk2dSprite : tk2dBaseSprite {}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Color color = new Color(1f, 1f, 1f, 1f);

	public void Commit () {}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	/// <summary>tk2d's UI only sees enabled colliders, so a click reaches OnClick only while the collider is on.</summary>
	public void Click ()
	{
		if (collider != null && collider.enabled) OnClick?.Invoke();
	}
}

public class tk2dSpriteCollectionData {}
