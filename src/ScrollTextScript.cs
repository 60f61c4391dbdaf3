using UnityEngine;

/// <summary>
/// Counts a TextMesh's whole number up or down. Scroll starts (or restarts) the count on the text's
/// object: after delay, it runs from `from` to `to` over duration with the click sound, and ends on
/// `to`.
/// </summary>
public class ScrollTextScript : MonoBehaviour
{
	TextMesh textMesh;
	AudioSource clickSound;
	int from, to;
	float duration, delay, elapsed;
	bool scrolling;

	internal static void Scroll(TextMesh text, int from, int to, float duration, float delay, AudioSource sound)
	{
		ScrollTextScript scroll = text.GetComponent<ScrollTextScript>();
		if (scroll == null)
			scroll = text.gameObject.AddComponent<ScrollTextScript>();
		scroll.textMesh = text;
		scroll.clickSound = sound;
		scroll.from = from;
		scroll.to = to;
		scroll.duration = duration;
		scroll.delay = delay;
		scroll.elapsed = 0;
		scroll.scrolling = true;
	}

	void Update()
	{
		if (!scrolling)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float t = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1;
		string shown = (t >= 1 ? to : (int)Mathf.Lerp(from, to, t)).ToString();
		if (shown != textMesh.text)
		{
			textMesh.text = shown;
			if (clickSound)
				clickSound.Play();
		}
		if (t >= 1)
			scrolling = false;
	}
}
