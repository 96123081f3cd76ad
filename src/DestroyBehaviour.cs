/*
 * Hands off from the intro to the title screen: Start shows the logo after one frame, and
 * DestroyAction waits three seconds, shows the splash, removes this object and the camera's audio,
 * fades the splash out, then shows the main panel and unpauses.
 */
using UnityEngine;
using System.Collections;

public class DestroyBehaviour : MonoBehaviour {
	public GameObject logo;
	public GameObject touch;
	public GameObject splash;
	public GameObject camera;
	public GameObject typewritter;
	public GameObject typewritterpanel;
	public GameObject mainPanel;
	// Use this for initialization
	IEnumerator Start () {
		// 1 frame 기다린다.
		yield return new WaitForEndOfFrame();
		logo.SetActive(true);
		
	}
	
	void Update () {
		
	}
	public void DestroyAction()
	{
		StartCoroutine(FinishAction());
	}
	IEnumerator FinishAction()
	{
		yield return new WaitForSeconds(3.0f);
		splash.SetActive(true);
		yield return new WaitForEndOfFrame();
		// Destruction is queued three seconds out; deactivating this object below does not cancel
		// it.
		Destroy(gameObject,3.0f);
		
		logo.SetActive(false);
		GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
		Destroy(GameObject.Find("Main Camera").GetComponent<AudioSource>());
		gameObject.SetActive(false);
		
		//불필요한 메모리를 정리한다.
		Resources.UnloadUnusedAssets();

		// The splash fades from opaque to clear over three seconds.
		splash.AddComponent<TweenAlpha>();
		splash.GetComponent<TweenAlpha>().from = 1;
		splash.GetComponent<TweenAlpha>().to = 0;
		splash.GetComponent<TweenAlpha>().duration = 3;
		
		typewritter.SetActive(false);
		typewritterpanel.SetActive(false);
		mainPanel.SetActive(true);
		//메인 타이틀 화면으로 넘어간다.
		
		//게임을 멈추는 플래그를 해제시킨다.
		GlobalInfo.MainGameInfo.pauseFlag = false;
		
		//터치 입력을 활성화한다.
		touch.SetActive(true);
	}
}
