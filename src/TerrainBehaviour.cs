using UnityEngine;

/// <summary>
/// Behaviour for terrain.
/// </summary>
public class TerrainBehaviour : MonoBehaviour 
{
    #region Unity Methods
    /// <summary>
    /// Use this for initialization.
    /// </summary>
	void Start ()
    {
	}
	
    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
	}
    #endregion
}
