/*
 * Handles the bubble's collisions. Hitting the son or the daughter destroys that child, costs one
 * life and 10 points, and plays the hit sound.
 */
using UnityEngine;

public class blubble : MonoBehaviour
{
    private GameObject son, daughter;
    private Gamemanager gm;
    public AudioSource urto;

    void Start()
    {
        gm = GameObject.Find("Main Camera").GetComponent<Gamemanager>();
        daughter = GameObject.Find("daug");
        son = GameObject.Find("son");
        urto = GetComponent<AudioSource>();
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.name == "son")
        {
            Destroy(son);
            gm.live-=1;
            // The score is floored at zero. For example, 25 becomes 15, but 7 becomes 0.
            if(gm.currscore >= 10)
            {
                gm.currscore -= 10;
            }
            else
            {
                gm.currscore = 0;
            }
            urto.Play();
        }
        else if (other.name == "daug")
        {

            Destroy(daughter);
            gm.live -= 1;
            if(gm.currscore >= 10)
            {
                gm.currscore -= 10;
            }
            else
            {
                gm.currscore = 0;
            }
            urto.Play();

        }
        // Lives start at 3 and each child hit removes one, so the family can only end the game
        // once both children are gone.
        if (gm.live == 1 && other.name == "family")
        {
            gm.live = 0;
            urto.Play();
        }
    }
}
