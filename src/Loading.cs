/*
 * Splash-scene script. On start it calls Constant.instance.openInsertOP(4), waits waitForSecond
 * seconds, then calls openInsertOP(0) and openInsertOP(1) and loads the Menu scene synchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Loading : MonoBehaviour
{
	public  bool forward;
	public  Slider loadingfill;
	public  float waitForSecond;
    public RectTransform rectComponent;
	bool up;

	void Start()
	{
		up=true;
        Constant.instance.openInsertOP(4);
		StartCoroutine("LoadScene", "Menu");

	}
	


	void Update()
	{
		
		// Adds 5 every frame, and the Slider clamps the value at its maximum.
		loadingfill.value += 5f;
	}


	private IEnumerator LoadScene(string sceneName)
	{

		yield return new WaitForSeconds(waitForSecond);

        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
        SceneManager.LoadScene(sceneName);
	}
}
