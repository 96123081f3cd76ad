// Stand-in for the NGUI widgets the scripts use (UISprite, UILabel, UISlider, TweenAlpha): they keep
// the values the scripts set and draw nothing; TweenAlpha fades the alpha of the widget on its object.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class UISprite : UIWidget
{
	public float fillAmount = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class TweenAlpha : MonoBehaviour
{
	public float from = 1, to = 1, duration = 1;
	float elapsed;

	void Update()
	{
		elapsed += Time.deltaTime;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color.a = Mathf.Lerp(from, to, elapsed / duration);
	}
}
