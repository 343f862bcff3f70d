/*
 * Singleton game driver that spawns the player and starts background audio at Start, times the
 * round, and builds the game-over screen. Escape quits at any time. While playing, Update adds up
 * the seconds survived; after game over, Enter or Return loads the Splash level. Blackhole calls
 * GameOver once its health is gone and also changes highscore directly as particles are eaten.
 */
using UnityEngine;

public class Main : Singleton<Main>
{
    public enum Scene
    {
        menu,
        game
    }

    public Mg_Player mgPlayer;
    public Mg_Audio mgAudio;
    public GameObject gCamera;
    ScreenOverlay overlay;
    /// <summary>
    /// Stops growing once gameOver is set, so it holds the survival time shown on the end screen.
    /// </summary>
    public float timePlayedThisLevel = 0f;
    /// <summary>
    /// Mismatched particles subtract 2 each, so this can drop below zero.
    /// </summary>
    public float highscore = 0f;
    bool gameOver = false;

	void Awake () {
        mgPlayer = Singleton<Mg_Player>.Instance;
        Screen.showCursor = false;
	}

    void Start()
    {
        StartCoroutine(mgPlayer.Spawn_R(Vector3.zero, Vector3.up, true));
        mgAudio.Play("Background", 1, 1, true);
    }
	
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (!gameOver)
        {
            timePlayedThisLevel += Time.deltaTime;
        } else
        {
            if (Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return))
            {
                Application.LoadLevel("Splash");
            }
        }
	}

    public void GameOver(float totalTimePlayed, int highScore)
    {
        // Blackhole keeps calling this every frame after its health runs out; this guard builds
        // the end screen only once.
        if (gameOver) return;
        overlay = gCamera.GetComponentInChildren<ScreenOverlay>();
        overlay.intensity = 2f;
        GameObject go = new GameObject("Gameover!");
        go.AddComponent("TextMesh");
        TextMesh tm = go.GetComponent<TextMesh>();
        tm.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        tm.renderer.sharedMaterial = tm.font.material;
        tm.fontSize = 120;
        tm.text = "GAME OVER!";
        // Minus half the text's world width is used directly as the world x, and only the y of the
        // screen conversion is kept. That y sits at 1/1.1, about 91 percent, of the screen height.
        float moveToRight = (-tm.renderer.bounds.size.x / 2f);
        Vector3 objPos = Singleton<Mg_Camera>.Instance.mainCamera.ScreenToWorldPoint(new Vector3(moveToRight, Screen.height / 1.1f));
        go.transform.position = new Vector3(moveToRight, objPos.y);

        GameObject go2 = new GameObject("Highscore!");
        go2.AddComponent("TextMesh");
        TextMesh tm2 = go2.GetComponent<TextMesh>();
        tm2.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        tm2.renderer.sharedMaterial = tm2.font.material;
        tm2.fontSize = 90;
        // The int cast truncates toward zero, so 12.9 shows as 12 and -3.5 as -3.
        tm2.text = "Highscore: " + (int)highscore;
        float go2MoveToRight = (-tm2.renderer.bounds.size.x / 2f);
        Vector3 go2Pos = Singleton<Mg_Camera>.Instance.mainCamera.ScreenToWorldPoint(new Vector3(go2MoveToRight, Screen.height / 3f));
        go2.transform.position = new Vector3(go2MoveToRight, go2Pos.y);

        GameObject go3 = new GameObject("TimeElapsed");
        go3.AddComponent("TextMesh");
        TextMesh tm3 = go3.GetComponent<TextMesh>();
        tm3.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        tm3.renderer.sharedMaterial = tm3.font.material;
        tm3.fontSize = 90;
        tm3.text = "Survived: " + (int)timePlayedThisLevel + "s";
        float go3MoveToRight = (-tm3.renderer.bounds.size.x / 2f);
        Vector3 go3Pos = Singleton<Mg_Camera>.Instance.mainCamera.ScreenToWorldPoint(new Vector3(go3MoveToRight, Screen.height / 4f));
        go3.transform.position = new Vector3(go3MoveToRight, go3Pos.y);

        // Set last, so Update starts accepting Enter to restart only after the screen exists.
        gameOver = true;
    }

}
