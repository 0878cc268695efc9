/*
 * Drives the main menu scene, where UI button handlers switch the menu, level, shop, loading and
 * reward panels on and off. The level list enables buttons from stored progress, and LevelSelect
 * saves the chosen level to PlayerPrefs under LevelToPlay. StartGame never sets that key itself,
 * so it loads the Game scene asynchronously with whatever level PlayGame's selection last stored.
 * Each frame, Update moves AudioListener volume around a loop of about one minute and refreshes
 * the AK47 reward button and its text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EasyMobile;


public class Menu : MonoBehaviour {

	public  float timer;
	public  Slider slidermenu;
	/// <summary>
	/// Set in Start to the Menu that started most recently, giving other scripts a static handle to
	/// it.
	/// </summary>
	public static Menu instance;
	public GameObject menuScreen, exitScreen, levelScreen, shopScreen;
	public GameObject levelScreenContent;
	public Text levelDescriptionText;
	public GameObject loadingScreen;
	public GameObject rewardScreen;

	public GameObject rewardLevelScreen;

	public Slider slider;
	public Text progressText;
	public ScrollRectFocus scrollRectFocus;
	/// <summary>
	/// Keeps the typing coroutine's handle so typeMyMessage can stop it when it finishes.
	/// </summary>
	Coroutine printTextCoroutine;
	AudioSource audio;
	public GameObject aK47Button;
	public Text rewardedVideoText;

	void Start()
	{
		instance = this;
		menuScreen.SetActive(true);
		exitScreen.SetActive(false);
		levelScreen.SetActive(false);
		loadingScreen.SetActive(false);
		shopScreen.SetActive(false);
		rewardScreen.SetActive(false);
		AudioListener.volume=0.2f;
		audio = GetComponent<AudioSource>();
		// The flag is stored as an int, and Convert.ToBoolean treats any nonzero value as true.
		if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.AK47RewardedButton,0)))
		{
			aK47Button.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		// Volume follows the band the timer is in: 12 s gives 0.4 and 32 s gives 1. Between 60 and
		// 61 s, volume drops to 0 and the timer resets, so volume stays at 0 until the timer
		// reaches 1 s again.
		timer += Time.deltaTime;
		if (timer >= 1 && timer <= 5) 		{
			AudioListener.volume = 0.2f;
		}

		else if (timer >= 5 && timer <= 10) 		{
			AudioListener.volume = 0.3f;
		}

		else if (timer >= 10 && timer <= 15) 		{
			AudioListener.volume = 0.4f;
		}

		else if (timer >= 15 && timer <= 20) 		{
			AudioListener.volume = 0.5f;
		}

		else if (timer >= 20 && timer <= 25) 		{
			AudioListener.volume = 0.6f;
		}

		else if (timer >= 25 && timer <= 30) 		{
			AudioListener.volume = 0.8f;
		}

		else if (timer >= 30 && timer <= 35) 		{
			AudioListener.volume = 1f;
		}

		else if (timer >= 35 && timer <= 42) 		{
			AudioListener.volume = 0.8f;
		}

		else if (timer >= 42 && timer <= 50) 		{
			AudioListener.volume = 0.6f;
		}

		else if (timer >= 50 && timer <= 52) 		{
			AudioListener.volume = 0.5f;
		}

		else if (timer >= 52 && timer <= 60) 		{
			AudioListener.volume = 0.3f;
		}
		else if (timer >= 60 && timer <= 61) 		{
			AudioListener.volume = 0.0f;  timer=0;  
		}
		if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.AK47RewardedButton,0)))
		{
			aK47Button.gameObject.SetActive(false);
		}
		// The text is rebuilt every frame from the stored count, which defaults to 0.
		rewardedVideoText.text="Watch "+PlayerPrefs.GetInt(StaticKey.Rewarded_Video_AK47)+" more video";

	}

    public void continuerewardvudeo()
    {	          
       menuScreen.SetActive(true);	       
	   levelScreen.SetActive(false);     
    }

	/// <summary>
	/// Calls a static exit method of a Java class through AndroidJavaClass, while Yes and No handle
	/// the in-game exit panel.
	/// </summary>
	public void ExitScreen()
	{
		AndroidJavaClass jclass;
		jclass = new AndroidJavaClass("com.unity.www.MainActivity");
		jclass.CallStatic("exit");
	}
	public void ShopScreen()
	{
		shopScreen.SetActive(true);
	}
	public void Yes()
	{
		Application.Quit();
	}
	public void No()
	{
		menuScreen.SetActive(true);
		exitScreen.SetActive(false);
	}
	public void Back()
	{
		levelScreen.SetActive(false);
		shopScreen.SetActive(false);
		menuScreen.SetActive(true);
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
    }

	/// <summary>
	/// Reached from the main menu, and also from RewardLevelScreenClose.
	/// </summary>
	public void PlayGame()
	{
		levelScreen.SetActive(true);
		menuScreen.SetActive(false);
		UnlockLevelInLevelMenu();
		LevelSelect();
		Debug.Log("插屏 选关");
		openInsert();
        Constant.instance.openInsertOP(6);
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
	}
	
	
	public void StartGame()
	{
		loadingScreen.gameObject.SetActive(true);
		levelScreen.gameObject.SetActive(false);
		StartCoroutine(LoadAsynchronously("Game"));
		Debug.Log("banner 开始游戏");
		Constant.instance.openInsertOP(4);
		openBanner();
	}
	
	IEnumerator LoadAsynchronously(string sceneName)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
		while (!operation.isDone) 
		{
			// Advances by 11 per frame until loading completes, and the Slider clamps the value at
			// its maximum.
			slidermenu.value += 11f;
			yield return null;
		}
	}
	
	//Unlock Level on Menu Screen
	public void UnlockLevelInLevelMenu()
	{
		// Every button is disabled first, then the first completed+1 are enabled. With 3 levels
		// completed, children 0 to 3 become interactable, so the content needs at least that many
		// children.
		for(int i=0; i<levelScreenContent.transform.childCount; i++)
		{
			levelScreenContent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = false;
		}
		for(int i=0; i<PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser,0)+1; i++)
		{
			levelScreenContent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
		}
	}

	
	public void RewardScreenClose()
	{
		rewardScreen.gameObject.SetActive(false);
	}
	public void RewardLevelScreenClose()
	{
		PlayGame();
		rewardLevelScreen.gameObject.SetActive(false);
	}
	
	public void LevelSelect()
	{
		String levelIndex;
		// After a level button click, that button is the selected object, and its GameObject name
		// is used as the level index.
		if (EventSystem.current && EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.tag == "Level No") 
		{
			levelIndex = EventSystem.current.currentSelectedGameObject.name;
		}	
		else
		{
			// Without a click, the stored count (default 1) is formatted to two digits, so 7
			// becomes "07". That text is matched to the child with the same name, and the scroll
			// view snaps to it.
			levelIndex = PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser,1).ToString("00");
			RectTransform rectTransformLevel = levelScreenContent.transform.Find(levelIndex).gameObject.GetComponent<RectTransform>();
			scrollRectFocus.SnapTo(rectTransformLevel);
		}
		PlayerPrefs.SetString(StaticKey.LevelToPlay, levelIndex);
		// The name converts to a number, and subtracting one gives the zero-based index, so "05"
		// reads level entry 4.
		String levelDescription = GameData.instance.getSelectedLevelInformation((Convert.ToInt32(levelIndex))-1).getLevelDescription();
		
		// Stops every coroutine on this Menu before starting a new one, including an earlier
		// typing run and any running scene load.
		StopAllCoroutines();
		printTextCoroutine = StartCoroutine(typeMyMessage(levelDescription, true));	
	}

	/// <summary>
	/// Types one character every 0.05 s and plays the audio source for each, so a 40-character
	/// description takes about 2 s.
	/// </summary>
	IEnumerator typeMyMessage(string _message, bool isLocked)
	{
		levelDescriptionText.text = string.Empty;
		foreach(char n in _message)
		{
			levelDescriptionText.text	+= n;
			audio.Play();
			yield return new WaitForSeconds(0.05f);
		}
		StopCoroutine(printTextCoroutine);
	}  
	public void MoreGame()
	{
		Application.OpenURL("https://play.google.com/store/search?q=evritia&c=apps");
	}
	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.evritia.modern.combat.gunstrike.shooting.game");
		
	}

	public void ThreeRewardedAdForAK47()
	{
		
	}

	public void ShowUnityRewardedAd()
    {

    }

	public void openInsert()
	{
		
	}

	public void openBanner()
	{
	
	}
}
