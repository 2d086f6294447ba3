using UnityEngine;

/// <summary>
/// Fruit that advances through ripeness stages on a timer; clicking it adds the score for its
/// current stage, and it removes itself after the last stage.
/// </summary>
public class Apple_Scoring : MonoBehaviour
{
    private float lifetime;
    private int state;
    
    
    [SerializeField]
    private int[] stateTimes;
    [SerializeField]
    private Sprite[] appleImages;
    [SerializeField]
    // score number based on stage apple is at, lvl1 is apple collect score.
    private int[] scoring;
    
    private AudioSource appleNoise;

    // Start is called before the first frame update
    void Start()
    {
        appleNoise = GameObject.Find("appleNoise").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        lifetime += Time.deltaTime;

        // stateTimes holds cumulative thresholds against total lifetime, so they must increase;
        // with {2,5}, stage 1 begins after 2 seconds.
        if(lifetime > stateTimes[state])
        {
            state++;

            // The bounds check comes before the sprite lookup, so appleImages needs at least as
            // many entries as stateTimes.
            if(state >= stateTimes.Length)
            {
                Destroy(gameObject);
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = appleImages[state];
            }

        }
    }
     private void OnMouseDown()
     {
        appleNoise.Play();
        // scoring is indexed by stage and needs one entry per entry in stateTimes.
        ScoreManager.score += scoring[state];
        Destroy(this.gameObject);
     }
}
