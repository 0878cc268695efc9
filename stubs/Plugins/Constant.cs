// Stand-in for the ad/channel SDK bridge: each call prints what was asked. It shows no ad and never
// rewards by itself; only a test's own call invokes videoRewarded.
using UnityEngine;
using UnityEngine.Events;

public class Constant
{
    public static Constant instance = new Constant();
    public UnityEvent videoRewarded = new UnityEvent();

    public void openInsertOP(int type) => Debug.Log("Constant.openInsertOP(" + type + ")");
    public void openVideo() => Debug.Log("Constant.openVideo()");
    public void exit() => Debug.Log("Constant.exit()");
    public void jumpGame() => Debug.Log("Constant.jumpGame()");
    public void clickYS() => Debug.Log("Constant.clickYS()");
}
