/*
 * Handles a jellyfish pickup. When a "Player"-tagged collider touches it, the score rises by one
 * and the jellyfish respawns higher up with a random size.
 */
using UnityEngine;

public class jellyfish : MonoBehaviour
{
    private Gamemanager Gm;
    public AudioSource eat;

    void Start()
    {
        Gm = GameObject.Find("Main Camera").GetComponent<Gamemanager>();
        eat = GetComponent<AudioSource>();
    }

    void Update()
    {
        // When it drops below -4 uncaught, one point is lost, never below zero, and it reappears
        // at y = 5.
        if (transform.position.y <= -4)
        {
            if(Gm.currscore > 0)
            {
                Gm.currscore--;
            }
            transform.position = new Vector3(transform.position.x, 5);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            Gm.currscore++;
            // The uniform scale runs from 0.5 to 2, and the new height from 5 to 15.
            float scale = Random.Range(.5f, 2f);
            transform.position = new Vector3(transform.position.x, Random.Range(5f,15f));
            transform.localScale = new Vector3 (scale, scale, 1);
            eat.Play();
        }
    }
}
