using UnityEngine;

/// <summary>
/// Behaviour to display and setup splash animation/image.
/// </summary>
public class SplashBehaviour : MonoBehaviour
{
    #region Public Properties
    public Texture2D splashImage;
    #endregion
	
    #region Unity Methods
    /// <summary>
    /// Use this for initialization.
    /// </summary>
	void Start()
    {
        // Reads 0 when the key has never been saved.
        GlobalInfo.MainGameInfo.maxLevelIndex = PlayerPrefs.GetInt("MaxLevelIndex");
	}

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
	}

    /// <summary>
    /// Raises the GU event.
    /// </summary>
    void OnGUI()
    {
        //display splash image and load the next scene.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.splashImage);
        // Loads build index 1 once the splash image has been drawn on screen.
        if (Event.current.type == EventType.Repaint)
        {
            Application.LoadLevel(1);
        }
    }
    #endregion
}
