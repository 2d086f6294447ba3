using UnityEngine;

public class worm_scoring : MonoBehaviour
{
    private float lifetime;
    
    [SerializeField]
    private float stateTime;
    [SerializeField]
    private int scoring;

    // controls sound to worm being clicked. 
    private AudioSource wormNoise;
    private AudioSource chewNoise;

    // Start is called before the first frame update
    void Start()
    {
        //Loads in the worm and chewn sounds.
         wormNoise = GameObject.Find("wormNoise").GetComponent<AudioSource>();
         chewNoise = GameObject.Find("chewNoise").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        lifetime += Time.deltaTime;

        // A pest nobody clicks applies scoring once and then removes itself, so scoring should be
        // negative if it is meant to take points.
        if(lifetime > stateTime)
        {
            Pick();
        }
    }


    private void Pick()
    {
        chewNoise.Play();
        ScoreManager.score += scoring;
        Destroy(this.gameObject);
    }


     private void OnMouseDown()
     {
        wormNoise.Play();
        Destroy(this.gameObject);
     }
}
