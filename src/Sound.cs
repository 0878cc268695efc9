/*
 * The label's own text holds the on/off state. InputPauseSound swaps the label between its two
 * values, and Update applies it every frame: the off label deactivates both sound objects and
 * clears ChangeSound, and the on label restores them. Any other text leaves everything unchanged.
 * _sound points to the last instance started.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound : MonoBehaviour
{
    public GameObject BgSound;
    public Text SoundText;
    public GameObject PauseSound;
    public bool ChangeSound;

    public static Sound _sound;
    void Start()
    {
        _sound = this;
        SoundText.text = "音量：开";
    }
    public void InputPauseSound()
    {
        if (SoundText.text == "音量：关")
        {
            SoundText.text = "音量：开";
        }
        else if (SoundText.text == "音量：开")
        {
            SoundText.text = "音量：关";
        }
    }

    void Update()
    {
        if (SoundText.text == "音量：关")
        {
            ChangeSound = false;
            BgSound.SetActive(false);
            PauseSound.SetActive(false);
        }
        else if (SoundText.text == "音量：开")
        {
            ChangeSound = true;
            BgSound.SetActive(true);
            PauseSound.SetActive(true);
        }
    }
}
