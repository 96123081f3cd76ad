// Stand-in for the touch controller package: it reports the axes and the button presses and
// releases that the host gives it, each for one frame.
using System.Collections.Generic;
using UnityEngine;

public class TouchZone { }

public class TouchController : MonoBehaviour
{
	Dictionary<string, float> axes = new Dictionary<string, float>();
	HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();

	public float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
	public bool GetButtonDown(string name) => pressed.Contains(name);
	public bool GetButtonUp(string name) => released.Contains(name);

	/// <summary>The host's input for the next frame.</summary>
	public void SetAxis(string name, float value) => axes[name] = value;
	public void PressButton(string name) => pressed.Add(name);
	public void ReleaseButton(string name) => released.Add(name);

	void LateUpdate()
	{
		axes.Clear();
		pressed.Clear();
		released.Clear();
	}
}
