// Stand-in for the EZ GUI / sprite plug-in: buttons that invoke a method by name, toggles, scroll lists, sliders, panels and frame-animated sprites.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A named sprite clip: frame count, frames per second and extra cycles (-1 loops for ever).</summary>
[Serializable]
public class SpriteAnimation
{
	public string name = "";
	public int frameCount = 1;
	public float framerate = 10f;
	public int loopCycles;
	internal float position;
	public SpriteAnimation() { }
	public SpriteAnimation(string name, int frameCount, float framerate, int loopCycles = 0)
	{
		this.name = name; this.frameCount = frameCount; this.framerate = framerate; this.loopCycles = loopCycles;
	}
	public float GetLength() { return framerate > 0 ? frameCount / framerate : 0f; }
	public float GetDuration() { return loopCycles < 0 ? -1f : GetLength() * (loopCycles + 1); }
	public int GetCurPosition() { return Mathf.Clamp((int)position, 0, frameCount - 1); }
}

public class PackedSprite : MonoBehaviour
{
	public SpriteAnimation[] animations = new SpriteAnimation[0];
	public Color color = Color.white;
	int current = -1, cycles;
	bool playing, paused, reverse;
	readonly SpriteAnimation still = new SpriteAnimation("", 1, 0);

	public int CurAnimIndex { get { return current; } }
	public SpriteAnimation GetCurAnim() { return current >= 0 ? animations[current] : still; }
	public SpriteAnimation GetAnim(string name) { return animations.FirstOrDefault(a => a.name == name); }
	/// <summary>A clip of one frame is a still pose: it does not animate.</summary>
	public bool IsAnimating() { return playing; }
	public void SetColor(Color c) { color = c; }

	public void PlayAnim(int index) { PlayAnim(index, 0); }
	public void PlayAnim(int index, int frame)
	{
		if (index < 0 || index >= animations.Length) return;
		current = index; cycles = 0; playing = animations[index].frameCount > 1; paused = false; reverse = false;
		animations[index].position = frame;
	}
	public void PlayAnim(string name) { PlayAnim(Array.FindIndex(animations, a => a.name == name), 0); }
	public void PlayAnimInReverse(string name)
	{
		int i = Array.FindIndex(animations, a => a.name == name);
		if (i < 0) return;
		PlayAnim(i, 0);
		reverse = true;
		animations[i].position = animations[i].frameCount - 0.001f;
	}
	public void StopAnim() { playing = false; if (current >= 0) animations[current].position = 0; }
	public void PauseAnim() { paused = true; }
	public void UnpauseAnim() { paused = false; }
	public void RevertToStatic() { playing = false; current = -1; }

	void Update()
	{
		if (!playing || paused || current < 0) return;
		var a = animations[current];
		// Only the clip's frame position advances here, and no frame is ever drawn, unlike the
		// plug-in's PackedSprite, which shows each frame of its packed sprite sheet on its mesh as
		// the clip plays.
		a.position += (reverse ? -1 : 1) * a.framerate * Time.deltaTime;
		if (a.position >= 0 && a.position < a.frameCount) return;
		cycles++;
		if (a.loopCycles >= 0 && cycles > a.loopCycles)
		{
			playing = false;
			a.position = reverse ? 0 : a.frameCount - 1;
		}
		else a.position = reverse ? a.frameCount - 0.001f : a.position % a.frameCount;
	}
}

public interface IUIListObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
}

public class UIButton : MonoBehaviour
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public AudioSource soundOnClick;
	public bool controlIsEnabled = true;
	public SpriteAnimation[] animations = { new SpriteAnimation("Normal", 1, 1), new SpriteAnimation("Over", 1, 1), new SpriteAnimation("Active", 1, 1), new SpriteAnimation("Disabled", 1, 1) };
	public CONTROL_STATE controlState { get; private set; }

	public void SetControlState(CONTROL_STATE state) { controlState = state; }

	/// <summary>A press and release on the button: invokes its method by name unless input is blocked or the button is off.</summary>
	public virtual bool Tap()
	{
		if (UIManager.instance.blockInput || !controlIsEnabled || controlState == CONTROL_STATE.DISABLED) return false;
		if (soundOnClick != null) soundOnClick.Play();
		if (scriptWithMethodToInvoke != null && methodToInvoke != "") scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
		return true;
	}
}

public class UIStateToggleBtn : UIButton
{
	public int StateNum { get; private set; }
	public void SetState(int s) { StateNum = s; }
	public override bool Tap()
	{
		if (UIManager.instance.blockInput || !controlIsEnabled) return false;
		StateNum = (StateNum + 1) % 2;
		return base.Tap();
	}
}

public class UIListItem : UIButton, IUIListObject { }
public class UIListButton : UIListItem { }

public class UIScrollList : MonoBehaviour
{
	public float itemSpacing = 1f, viewableWidth = 1f;
	readonly List<IUIListObject> items = new List<IUIListObject>();
	float scroll;
	public float ScrollPosition { get { return scroll; } }
	public void ScrollListTo(float pos) { scroll = Mathf.Clamp01(pos); Layout(); }

	/// <summary>Rows side by side from the list's start; at 1 the last row ends at the end of the viewable width.</summary>
	void Layout()
	{
		float shift = scroll * Mathf.Max(0, items.Count * itemSpacing - viewableWidth);
		for (int i = 0; i < items.Count; i++) items[i].transform.localPosition = new Vector3((i + 0.5f) * itemSpacing - shift, 0, 0);
	}

	public IUIListObject CreateItem(GameObject prefab, string text)
	{
		var go = (GameObject)Instantiate(prefab);
		go.name = prefab.name + " " + items.Count;
		go.transform.SetParentLocal(transform);
		var item = go.GetComponent<UIListItem>();
		items.Add(item);
		Layout();
		return item;
	}

	public void RemoveItem(int index, bool destroy)
	{
		if (index < 0 || index >= items.Count) return;
		var item = items[index];
		items.RemoveAt(index);
		if (destroy) Destroy(item.gameObject);
		Layout();
	}
}

public class UISlider : MonoBehaviour
{
	public float Value;
}

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE { BringInForward, BringInBack, SHOW, HIDE, SEMI_SHOW, DismissForward, DismissBack }
}

[Serializable]
public class TransitionParams { public float duration = 0.5f; }
[Serializable]
public class PanelTransition { public TransitionParams[] animParams = { new TransitionParams() }; }
[Serializable]
public class PanelTransitions
{
	public PanelTransition[] list = Enumerable.Range(0, 7).Select(i => new PanelTransition()).ToArray();
}

/// <summary>No drawing here: a transition has nothing to show.</summary>
public class UIPanel : MonoBehaviour
{
	public PanelTransitions transitions = new PanelTransitions();
	/// <summary>
	/// The body is empty, so a transition neither moves nor shows the panel and finishes at once;
	/// in the EZ GUI plug-in, a panel transition animates the panel over its set duration.
	/// </summary>
	public void StartTransition(UIPanelManager.SHOW_MODE mode) { }
}

/// <summary>The scene's input gate; made on first use where a scene holds none.</summary>
public class UIManager : MonoBehaviour
{
	static UIManager live;
	public bool blockInput;
	public static UIManager instance
	{
		get
		{
			if (!live) live = FindObjectOfType<UIManager>() ?? new GameObject("UIManager").AddComponent<UIManager>();
			return live;
		}
	}
}
