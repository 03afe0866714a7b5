using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scene 0 built in code as its scene file would hold it, and the host's physics of a frame.
public static class Scene
{
    public static void Build()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        Gamemanager gm = cam.AddComponent<Gamemanager>();
        gm.ScoreT = new GameObject("score").AddComponent<Text>();
        gm.Gover = new GameObject("gameover").AddComponent<Text>();
        gm.Gover.text = "Game Over\nClick to Restart";
        Body("family", 0, 0).tag = "Player";
        Body("son", 2, -2);
        Body("daug", -2, -2);
        Body("shark", 8, 0);
        Body("bubble", -10, 0).AddComponent<AudioSource>().gameObject.AddComponent<blubble>();
        for (int i = 0; i < 3; i++)
        {
            Body("jelly" + i, 4 * i - 4, 6 + 3 * i).AddComponent<AudioSource>().gameObject.AddComponent<jellyfish>();
        }
        new GameObject("container");
        Menu menu = new GameObject("Canvas").AddComponent<Menu>();
        menu.papa = new GameObject("papa");
        menu.mama = new GameObject("mama");
        menu.grandmama = new GameObject("grandmama");
        menu.grandpapa = new GameObject("grandpapa");
    }

    static GameObject Body(string name, float x, float y)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y);
        o.AddComponent<Collider2D>();
        return o;
    }

    // Gravity moves each jellyfish down at 2 units a second of game time, then the engine steps.
    public static void Frame()
    {
        foreach (GameObject o in Host.Live().Where(o => o.GetComponent<jellyfish>()))
        {
            o.transform.position.y -= 2 * Time.deltaTime;
        }
        Host.Step();
    }
}
