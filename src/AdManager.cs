/*
 * Wraps Unity Ads as a scene-persistent singleton that shows ads and rewards each finished one
 * with 50 gold, up to ten rewards per day. Awake restores the day's reward count from the
 * "adsunity" preference, then keeps the first instance across scene loads and destroys later ones.
 * ShowAd starts an ad, and AdCallbackhandler updates the count, the player's gold and child UI
 * objects. updatecoin refreshes the gold label after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System;

public class AdManager : MonoBehaviour
{
    [SerializeField]
    private string gameID = "YOUR_UNITY_ADS_GAME_ID";
    #region Singleton

    static AdManager mInstance = null;

    /// <summary>
    /// Falls back to a scene search when accessed before any Awake has set the instance.
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<AdManager>();
            }
            return mInstance;
        }
    }

    #endregion
    void Awake()
    {
        Advertisement.Initialize(gameID, false);
        player = FindObjectOfType<Player>();
        // The preference holds year, month and day joined without padding, then a colon and the
        // count of rewarded ads that day; a missing value or a different day resets the count to 0
        // and rewrites it with the current day.
        string ads = PlayerPrefs.GetString("adsunity", string.Empty);
        if (ads.Equals(string.Empty))
        {
            numbercalladsunity = 0;
            string p = System.DateTime.Now.Year + string.Empty +
                System.DateTime.Now.Month + string.Empty +
                System.DateTime.Now.Day + ":" + 0;
            PlayerPrefs.SetString("adsunity", p);
        }
        else
        {
            string date = System.DateTime.Now.Year + string.Empty +
                System.DateTime.Now.Month + string.Empty + System.DateTime.Now.Day;
            if (date.Equals(ads.Split(':')[0]))
            {
                numbercalladsunity = int.Parse(ads.Split(':')[1]);
            }
            else
            {
                numbercalladsunity = 0;
                string p = System.DateTime.Now.Year + string.Empty +
                    System.DateTime.Now.Month + string.Empty + System.DateTime.Now.Day + ":" + 0;
                PlayerPrefs.SetString("adsunity", p);
            }
        }


        // A later AdManager destroys its own object here, after it has already run the preference
        // logic above.
        if (mInstance)
        {
            Destroy(gameObject);
        }
        else
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    Player player;
    private float timecallshowinter;
    public void ShowAd(string zone = "")
    {
        // An empty zone becomes null so Advertisement uses its default placement; nothing is shown
        // if that placement isn't ready.
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Unity Ads Finished");
                // Rewards stop after ten finished ads in a day; the stored count is rewritten with
                // today's date each time.
                if (numbercalladsunity < 10)
                {
                    numbercalladsunity++;

                    string p = System.DateTime.Now.Year + string.Empty +
                        System.DateTime.Now.Month + string.Empty +
                        System.DateTime.Now.Day + ":" + numbercalladsunity;
                    PlayerPrefs.SetString("adsunity", p);
                    // At the tenth reward the first entry under child 6 is hidden and its grid
                    // repositioned; these indices depend on the order of this object's children.
                    if (FindObjectOfType<AdManager>().numbercalladsunity >= 10)
                    {
                        gameObject.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.SetActive(false);
                        gameObject.transform.GetChild(6).GetChild(0).GetComponent<UIGrid>().repositionNow = true;
                        gameObject.transform.GetChild(6).GetChild(0).GetComponent<UIGrid>().Reposition();
                    }
                    player.gold += 50;
                    player.SavePlayerData();
                    // Shows the +50 gold popup from child 5 and plays its animation; updatecoin
                    // writes the new total to the label 0.55 seconds later.
                    GameObject objgold = gameObject.transform.GetChild(5).GetChild(1).gameObject;
                    objgold.transform.GetChild(0).GetComponent<UILabel>().text = "+ 50";
                    objgold.SetActive(true);
                    objgold.GetComponent<Animator>().Play("anicalladdgold");
                    StartCoroutine(updatecoin());
                }



                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    IEnumerator updatecoin()
    {
        yield return new WaitForSeconds(0.55f);
        gameObject.transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = player.gold.ToString();
    }
    IEnumerator WaitForAd()
    {
        // Freezes game time until the ad stops showing, then restores the captured scale rather
        // than 1; the first yield lets a frame pass before isShowing is polled.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }

    public int numbercalladsunity;
}
