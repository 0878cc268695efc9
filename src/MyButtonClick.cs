using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyButtonClick : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
        
    }
    //后退按钮
    public void onExitClick() {
        Constant.instance. exit();
    }

    //暂是关闭游戏
    public void onJumpGameClick() {
      Constant.instance.jumpGame();
    }
    //游戏胜利后点击退回关卡
    public void onYSClick() {
        Constant.instance.clickYS();
    }
    //点击立即解锁时点击
    public void onUnlockNext() {

        // Clearing first keeps only this handler, so repeated taps don't stack listeners that
        // would each add one to the completed count when the video ends.
        Constant.instance.videoRewarded.RemoveAllListeners();
            Constant.instance.videoRewarded.AddListener(()=>
            {
           
                    // The count starts at 0 when the key is unset and stops where the last level is unlocked.
                    PlayerPrefs.SetInt(StaticKey.LevelCompleteByUser, Mathf.Min(PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser, 0) + 1, Menu.instance.levelScreenContent.transform.childCount - 1));//设置玩家通关数
                    GameObject.Find("Menu").GetComponent<Menu>().UnlockLevelInLevelMenu();//解锁关卡
              

            });
        // Play only after the listener is attached so the reward callback is in place.
        Constant.instance.openVideo();//播放视频

    }
}
