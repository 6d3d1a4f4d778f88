// Stand-in for 2D Toolkit (tk2d), a paid Unity asset that cannot be had here: the members the game's
// scripts call, and the methods (Press, Release, Click) through which the host delivers the player's taps.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color;
	public int spriteId;
	// Not tk2d API: the names of the sprite collection, as the scene gives them.
	public string[] spriteNames = new string[0];

	public int GetSpriteIdByName(string name)
	{
		return Array.IndexOf(spriteNames, name);
	}

	internal override void Added()
	{
		gameObject.AddComponent<Renderer>();
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	// Not tk2d API: the text on screen, which changes only on Commit.
	public string shown;

	public void Commit()
	{
		shown = text;
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	public void Press()
	{
		if (enabled && ButtonDownEvent != null)
		{
			ButtonDownEvent(this);
		}
	}

	public void Release()
	{
		if (enabled && ButtonUpEvent != null)
		{
			ButtonUpEvent(this);
		}
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	public void Click()
	{
		if (OnClick != null)
		{
			OnClick();
		}
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public GameObject onStateGO;
	public GameObject offStateGO;
	public event Action<tk2dUIToggleButton> OnToggle;
	bool isOn;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			isOn = value;
			if (onStateGO != null)
			{
				onStateGO.SetActive(isOn);
			}
			if (offStateGO != null)
			{
				offStateGO.SetActive(!isOn);
			}
		}
	}

	public void Click()
	{
		if (!enabled)
		{
			return;
		}
		IsOn = !IsOn;
		if (OnToggle != null)
		{
			OnToggle(this);
		}
	}
}

public class tk2dUIManager : MonoBehaviour
{
}
