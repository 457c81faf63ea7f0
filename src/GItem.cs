/*
 * Uses the three items whose counts are kept in PlayerPrefs. Item 1 adds 10 s through
 * GGameManager.TimeAdd; items 2 and 3 each set a flag on the cannon's GBallGenerate for 10 s. Both
 * classes are on the same GameObject, and a count goes down only when the item takes effect.
 */
using UnityEngine;
using System.Collections;

public class GItem : MonoBehaviour {

    public UILabel item01;
    public UILabel item02;
    public UILabel item03;
    public GameObject cannon;
    public AudioSource sound;

	void Start () {
        sound = gameObject.AddComponent<AudioSource>();
        sound.clip = (AudioClip)Resources.Load("Sound/Item_Use");
	}

    public void Init() {
        Display();
    }

    /// <summary>
    /// An unknown name, or a count of zero or less, does nothing.
    /// </summary>
    public void ItemCliced(string itemName)
    { 
        if(itemName == "Item_01"){
            if (PlayerPrefs.GetInt("Item01") > 0)
            {
                UseItem(1);
            }
            else
            {
                return; 
            }
        }
        else if(itemName == "Item_02")
        {
            if (PlayerPrefs.GetInt("Item02") > 0)
            {
                UseItem(2);
            }
            else
            {
                return;
            }
        }
        else if(itemName == "Item_03")
        {
            if (PlayerPrefs.GetInt("Item03") > 0)
            {
                UseItem(3);
            }
            else
            {
                return;
            }
        }
    }

    void PlaySound()
    {
        string soundCheck = PlayerPrefs.GetString("SoundOnOff");

        if (soundCheck == "On")
        {
            sound.Play();
        }
    }

    void UseItem(int itemIndex) {
        if (itemIndex == 1)
        {
            // The item is spent only when the countdown accepts the extra time.
            if (AddTime())
            { 
                PlaySound();
                PlayerPrefs.SetInt("Item01", PlayerPrefs.GetInt("Item01") - 1);
            }
        }
        else if (itemIndex == 2)
        {
            // Refused outside play, so the item is not spent.
            if (gameObject.GetComponent<GGameManager>().isPlaying == false)
            {
                return;
            }
            PlaySound();
            // Started by name, so StopCoroutine("StartPowerUp") cancels the running timer. Using it
            // again within 10 s starts the 10 s over.
            StopCoroutine("StartPowerUp");
            StartCoroutine("StartPowerUp");
            PlayerPrefs.SetInt("Item02", PlayerPrefs.GetInt("Item02") - 1);
        }
        else if (itemIndex == 3)
        {
            if (gameObject.GetComponent<GGameManager>().isPlaying == false)
            {
                return;
            }
            PlaySound();
            // Restarted by name in the same way as the power-up, so using it again starts the full
            // 10 s over.
            StopCoroutine("StartSpeedUp");
            StartCoroutine("StartSpeedUp");
            PlayerPrefs.SetInt("Item03", PlayerPrefs.GetInt("Item03") - 1);
        }
        // Refreshes the labels even when nothing was spent.
        Display();
    }

    IEnumerator StartPowerUp() {
        cannon.GetComponent<GBallGenerate>().isPowerUp = true;
        yield return new WaitForSeconds(10f);
        cannon.GetComponent<GBallGenerate>().isPowerUp = false;
    }

    IEnumerator StartSpeedUp()
    {
        cannon.GetComponent<GBallGenerate>().isSpeedUp = true;
        yield return new WaitForSeconds(10f);
        cannon.GetComponent<GBallGenerate>().isSpeedUp = false;
    }

    bool AddTime() {
        return gameObject.GetComponent<GGameManager>().TimeAdd(10);
    }

    /// <summary>
    /// A missing key reads as 0.
    /// </summary>
    void Display() {
        item01.text = PlayerPrefs.GetInt("Item01").ToString();
        item02.text = PlayerPrefs.GetInt("Item02").ToString();
        item03.text = PlayerPrefs.GetInt("Item03").ToString();
    }
}
