/*
 * Runs the core game loop and holds the shared score and lives. The scene starts frozen at time
 * scale zero. Once running, the player eases toward the held mouse point, the two children trail
 * it at fixed offsets, the enemy bobs between y 3 and -3, and a bubble is launched leftward at
 * random moments. Other components change `currscore` and `live` directly, and this class reads
 * them every frame for the HUD and the game-over check. At zero lives it freezes time, saves a
 * beaten record and shows one ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Monetization;

public class Gamemanager : MonoBehaviour
{
    private GameObject player, enemy, daughter, son,bubble;
    /// <summary>
    /// `ene_up` picks the enemy's current vertical direction, and `eneshoot` stays true while the
    /// bubble is in flight.
    /// </summary>
    private bool ene_up = true, eneshoot=false;
    /// <summary>
    /// This is a distance per frame and is not multiplied by Time.deltaTime.
    /// </summary>
    private float ene_vel = 0.05f;
    private float pos_shot;
    public int currscore;
    public int live = 3;
    public int Record;
    public Text ScoreT;
    public Text Gover;
    private bool canRestart, testMode = false;
    private bool adShown;
    private string gameId = "YOUR_GAME_ID";
    public string placementId = "LevelComplete";


    void Start()
    {
        Monetization.Initialize(gameId, testMode);
        Gover.enabled = false;
        player = GameObject.Find("family");
        enemy = GameObject.Find("shark");
        bubble = GameObject.Find("bubble");
        daughter = GameObject.Find("daug");
        son = GameObject.Find("son");
        Record = PlayerPrefs.GetInt("record", 0);
        // Menu's click handlers later set the time scale back to 1.
        Time.timeScale = 0;
    }

    void Update()
    {
        // This is 25 world units per second, so at 60 fps it is about 0.42 units per frame.
        float vell = 25 * Time.deltaTime;
        // blubble destroys these objects on a hit, and a destroyed Unity object tests as false, so
        // the follow step is skipped.
        if (son)
        {
            son.transform.position = Vector3.MoveTowards(son.transform.position,new Vector3 (player.transform.position.x + 2, player.transform.position.y - 2), 3* Time.deltaTime);
        }
        if (daughter)
        {
            daughter.transform.position = Vector3.MoveTowards(daughter.transform.position, new Vector3(player.transform.position.x - 2, player.transform.position.y - 2), 1 * Time.deltaTime);

        }
        // A release is required after game over, so a press still held when lives hit zero cannot
        // reload the scene at once.
        if (Input.GetMouseButtonUp(0) && live==0)
        {
            canRestart = true;
        }

        if (Input.GetMouseButton(0))
        {
            if  (live == 0 && canRestart)
            {
                SceneManager.LoadScene(0);
            }

            // The z value is dropped by the two-argument Vector3, so the target lies at z = 0.
            Vector3 objPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
            player.transform.position = Vector3.MoveTowards(player.transform.position, new Vector3(objPosition.x, objPosition.y), vell);
        }
        if (ene_up)
        {
            // MoveTowards stops exactly on the target, so the >= 3 check below is reached and
            // flips direction.
            enemy.transform.position = Vector3.MoveTowards(enemy.transform.position, new Vector3(enemy.transform.position.x, 3), ene_vel);
            if (enemy.transform.position.y >= 3)
            {
                ene_up = false;
            }
        }
        else
        {
            enemy.transform.position = Vector3.MoveTowards(enemy.transform.position, new Vector3(enemy.transform.position.x, -3), ene_vel);
            if(enemy.transform.position.y <= -3)
            {
                ene_up = true;
            }
        }
        if (eneshoot == false)
        {
            // A float between 1 and 35 lands between 2 and 3 about 1 time in 34, so a shot starts
            // on roughly 3% of frames.
            float rand = Random.Range(1f, 35f);
            if (rand < 3 && rand > 2)
            {
                eneshoot = true;
                bubble.transform.position = enemy.transform.position;
            }
        }
        else
        {
            // The speed is drawn again every frame, from 1 to 20 units per second.
            bubble.transform.position = Vector3.MoveTowards(bubble.transform.position, new Vector3(-10, bubble.transform.position.y), Random.Range(1f, 20f) * Time.deltaTime);
        }
        // The bubble is left past x = -9 until the next launch moves it back to the enemy.
        if (bubble.transform.position.x < -9f)
        {
            eneshoot = false;
        }


        ScoreT.text = "Score: "+ currscore+ "\nRecord: "+ Record +"\nLive: "+live;
        if(live == 0)
        {
            // Only PlayerPrefs is updated, so `Record` shows the new value after the scene
            // reloads.
            if (currscore > Record)
            {
                PlayerPrefs.SetInt("record", currscore);
                Gover.text = "New Record!\nClick to Restart";
            }
            Time.timeScale = 0;
            Gover.enabled = true;
            // This block runs every frame while lives are zero, so the flag limits the ad to one
            // per scene load.
            if (!adShown)
            {
                adShown = true;
                ShowAd();
            }
        }
    }

    public void ShowAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, which is 0 here, so the polling keeps
        // running.
        while (!Monetization.IsReady(placementId))
        {
            yield return new WaitForSecondsRealtime(0.25f);
        }

        // The `as` cast gives null for any other content type, and then nothing is shown.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show();
        }
    }
}
