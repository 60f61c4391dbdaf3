// Stand-in for the EZ GUI plug-in: the UI manager that turns a tap into a control's call, buttons,
// list items, state toggles, panels, scroll lists, sliders and packed sprites with timed clips.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public enum POINTER_TYPE { MOUSE, TOUCHPAD, AUTO_TOUCHPAD, RAY, MOUSE_AND_RAY, TOUCHPAD_AND_RAY }

	public static UIManager instance;
	public bool blockInput;
	public POINTER_TYPE pointerType;
	/// <summary>The cameras whose controls take taps, the nearest control under the finger first.</summary>
	public Camera[] uiCameras = new Camera[0];
	UIControl pressed;

	void Awake() { instance = this; }

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
			pressed = blockInput ? null : ControlAt(Input.mousePosition);
		if (Input.GetMouseButtonUp(0))
		{
			var control = pressed;
			pressed = null;
			if (control && !blockInput && ControlAt(Input.mousePosition) == control) control.Tap();
		}
	}

	UIControl ControlAt(Vector3 screenPoint)
	{
		foreach (var cam in uiCameras.Where(c => c && c.enabled && c.gameObject.activeInHierarchy).OrderByDescending(c => c.depth))
			if (Physics.Raycast(cam.ScreenPointToRay(screenPoint), out RaycastHit hit))
				return hit.collider.GetComponent<UIControl>();
		return null;
	}
}

/// <summary>A tappable control: a tap plays soundOnClick and calls methodToInvoke on scriptWithMethodToInvoke.</summary>
public class UIControl : MonoBehaviour
{
	public AudioSource soundOnClick;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public string text = "";

	internal virtual void Tap()
	{
		if (soundOnClick) soundOnClick.Play();
		if (scriptWithMethodToInvoke && methodToInvoke != "" && !Engine.Call(scriptWithMethodToInvoke, methodToInvoke, null))
			Debug.LogError(name + ": " + scriptWithMethodToInvoke.GetType().Name + " has no method " + methodToInvoke);
	}
}

public class UIButton : UIControl
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	[SerializeField] CONTROL_STATE state;
	public CONTROL_STATE controlState => state;
	public void SetControlState(CONTROL_STATE s) => state = s;

	internal override void Tap()
	{
		if (state != CONTROL_STATE.DISABLED) base.Tap();
	}
}

public class UIListItem : UIButton
{
	public Camera renderCamera;
}

public class UIListButton : UIListItem { }

/// <summary>A tap moves to the next state before the method is called.</summary>
public class UIStateToggleBtn : UIControl
{
	public int stateCount = 2;
	[SerializeField] int state;
	public int StateNum => state;
	public void SetState(int s) => state = s;

	internal override void Tap()
	{
		state = (state + 1) % stateCount;
		base.Tap();
	}
}

public static class UIPanelManager
{
	public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack, SHOW, HIDE, DIE }
}

/// <summary>Shown or hidden by its last transition; a hidden panel is switched off, so its controls take no taps.
/// Which transitions hide follows the scripts' own comments: HIDE, DismissBack and BringInBack (the faders' fade-out).</summary>
public class UIPanel : MonoBehaviour
{
	public bool shown = true;

	public void StartTransition(UIPanelManager.SHOW_MODE mode)
	{
		shown = mode != UIPanelManager.SHOW_MODE.HIDE && mode != UIPanelManager.SHOW_MODE.BringInBack && mode != UIPanelManager.SHOW_MODE.DismissBack;
		gameObject.SetActive(shown);
	}
}

/// <summary>Lays its items out in a row, itemSpacing apart; all of them stay in view, and the scroll position is kept as a value.</summary>
public class UIScrollList : MonoBehaviour
{
	public float itemSpacing = 1;
	readonly List<GameObject> items = new List<GameObject>();
	float scrollPosition;

	public float ScrollPosition => scrollPosition;
	public int Count => items.Count;
	public void ScrollListTo(float position) => scrollPosition = Mathf.Clamp01(position);

	public UIListItem CreateItem(GameObject prefab, string text)
	{
		var go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		items.Add(go);
		Layout();
		var item = go.GetComponent<UIListItem>();
		if (item) item.text = text;
		return item;
	}

	public void RemoveItem(int index, bool destroy)
	{
		var go = items[index];
		items.RemoveAt(index);
		if (destroy) Destroy(go);
		Layout();
	}

	void Layout()
	{
		for (int i = 0; i < items.Count; i++) items[i].transform.localPosition = new Vector3(i * itemSpacing, 0, 0);
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float value;
	public float Value { get => value; set => this.value = Mathf.Clamp01(value); }
}

/// <summary>A named clip of frameCount frames at framerate frames a second; loopCycles -1 loops until changed,
/// 0 plays once; loopReverse plays there and back.</summary>
[Serializable]
public class UVAnimation
{
	public string name;
	public int frameCount = 1;
	public float framerate = 15;
	public int loopCycles;
	public bool loopReverse;
	internal int frame;

	public UVAnimation() { }
	public UVAnimation(string name, int frameCount, float framerate) { this.name = name; this.frameCount = frameCount; this.framerate = framerate; }

	public float GetDuration() => frameCount / framerate * (loopReverse ? 2 : 1);
	public int GetCurPosition() => frame;
}

[RequireComponent(typeof(Renderer))]
public class PackedSprite : MonoBehaviour
{
	public UVAnimation[] animations = new UVAnimation[0];
	[SerializeField] int current = -1;
	bool animating, paused, reversed;
	int step = 1, cyclesDone;
	float timer;

	public UVAnimation GetAnim(string name) => animations.FirstOrDefault(a => a.name == name);
	public UVAnimation GetCurAnim() => current >= 0 ? animations[current] : null;
	public bool IsAnimating() => animating && !paused;
	public void PauseAnim() => paused = true;
	public void UnpauseAnim() => paused = false;
	/// <summary>For the host's show: the clip is held by PauseAnim.</summary>
	public bool IsPaused() => paused;
	/// <summary>Stops the clip; the sprite shows its static frame.</summary>
	public void RevertToStatic() { animating = false; current = -1; }

	public void PlayAnim(int index) => Play(index, 0, 1);
	public void PlayAnim(int index, int frame) => Play(index, frame, 1);
	public void PlayAnim(string name) => Play(IndexOf(name), 0, 1);
	public void PlayAnimInReverse(string name)
	{
		int index = IndexOf(name);
		Play(index, index >= 0 ? animations[index].frameCount - 1 : 0, -1);
	}

	int IndexOf(string name)
	{
		int index = Array.FindIndex(animations, a => a.name == name);
		if (index < 0) Debug.LogError(this.name + " has no animation named " + name);
		return index;
	}

	void Play(int index, int frame, int direction)
	{
		if (index < 0) return;
		if (index >= animations.Length) { Debug.LogError(name + " has no animation " + index); return; }
		current = index;
		var anim = animations[index];
		anim.frame = Mathf.Clamp(frame, 0, anim.frameCount - 1);
		step = direction;
		reversed = false;
		cyclesDone = 0;
		timer = 0;
		animating = true;
		paused = false;
	}

	void Update()
	{
		if (!animating || paused) return;
		var anim = animations[current];
		timer += Time.deltaTime;
		while (animating && anim.framerate > 0 && timer >= 1 / anim.framerate)
		{
			timer -= 1 / anim.framerate;
			Step(anim);
		}
	}

	void Step(UVAnimation anim)
	{
		int next = anim.frame + step;
		if (next >= 0 && next < anim.frameCount) { anim.frame = next; return; }
		if (anim.loopReverse && !reversed && anim.frameCount > 1)
		{
			reversed = true;
			step = -step;
			anim.frame += step;
			return;
		}
		if (anim.loopCycles == -1 || cyclesDone < anim.loopCycles)
		{
			cyclesDone++;
			if (reversed) { reversed = false; step = -step; anim.frame += step; }
			else anim.frame = step > 0 ? 0 : anim.frameCount - 1;
			return;
		}
		animating = false;
	}
}
