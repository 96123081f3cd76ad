// Stand-in for the Amplify Motion blur effect: a camera component that is only switched on and off.
using UnityEngine;

public class AmplifyMotionEffect : MonoBehaviour { }
