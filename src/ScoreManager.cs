/*
 * Runs a timed round: it counts time down, shows the score and time, and two coroutines spawn
 * apples and worms as children of this object at random points in the same area. The static score
 * is shared with the apple and worm objects, which add to it, and with the end screen, which reads
 * it after the countdown reaches zero and loads that scene. The round starts frozen and only runs
 * once Resume is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreManager : MonoBehaviour
{
    public static int score;

    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text buttonText;
    [SerializeField]
    private GameObject appleTemplate;
    [SerializeField]
    private GameObject wormTemplate;
    public float spawnTime = 1f;
    // Countdown time in seconds
    [SerializeField]
    private float time = 600f;
    // Start is called before the first frame update
    void Start()
    {
        score = 0; // a new round starts from 0
        scoreText.enabled = false;
        timeText.enabled = false;
        // With timeScale at zero, deltaTime is zero, so the countdown and both spawners' scaled
        // waits stand still until Resume.
        Time.timeScale = 0f; //freezes time
        StartCoroutine("spawnApple");
        StartCoroutine("spawnWorm");
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;

        scoreText.text = "Score: " + score;
        timeText.text = "Time: " + (int)time;

        if (time <= 0)
        {
            SceneManager.LoadScene("End Screen");
        }

    }

    public void Resume ()
    {
        scoreText.enabled = true;
        timeText.enabled = true;
        Time.timeScale = 1f; //unfreezes time
    }

    public void Pause ()
    {
        scoreText.enabled = false;
        timeText.enabled = false;
        Time.timeScale = 0f; //freezes time
        buttonText.text = "Resume";
    }

    IEnumerator spawnApple()
    {
        while (time > 0)
        {
            yield return new WaitForSeconds(spawnTime);

            // Random.Range with equal int bounds returns 1, so each tick spawns one apple.
            for (int i = 0; i < (Random.Range(1,1)); i++)
                {
                    Instantiate(appleTemplate,
                    new Vector3(Random.Range(-3f, 3f), Random.Range(-1.3f, 4.3f), 0),
                    Quaternion.identity,
                    this.gameObject.transform);
                }
        }
    }
        IEnumerator spawnWorm()
    {
        // The first worm appears after five seconds of unfrozen play.
        yield return new WaitForSeconds(5);
        while (time > 0)
        {
            yield return new WaitForSeconds(Random.Range(0.8f,3f));

            Instantiate(wormTemplate,
            new Vector3(Random.Range(-3f, 3f), Random.Range(-1.3f, 4.3f), 0),
            Quaternion.identity,
            this.gameObject.transform);
        }
    }
}
