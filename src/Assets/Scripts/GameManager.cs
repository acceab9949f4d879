/*
 * Shared game controller, reached through the static instance. It runs the pre-match countdown,
 * shakes the camera on request and shows the result. Start saves the camera's resting position and
 * begins the countdown. Update then counts countDownTimer down from 4, updating the text and
 * playing one sound per step. Once the timer passes zero, HideCountDown enables the ray manager
 * and the spinning plate. Player and AI scripts call PlayerWin when a character runs out of lives,
 * and Restart loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    public static GameManager instance;
    public float gameTime;
    public Text playerWinText;
    public Text countDownText;

    public GameObject button;

    public bool vsIA;

    public AnimationCurve animationCurve;
    private Vector3 cameraPosition;
    public bool shaking;
    private float shakingTime;

    private bool countDown;
    private float countDownTimer = 4;

    public GameObject RayoManager;
    public GiroPlato giroPlatoScript;

    public int NumOfPlayers;

    public bool threeTrue = true, twoTrue = true, oneTrue = true, goTrue = true;

    public bool gameFinished;

    private void Awake()
    {
        // The first instance becomes the shared one, and any later copy destroys its whole
        // GameObject.
        if (instance == null)
        {
            instance = this;

        }
        else
        {
            Destroy(this.gameObject);
        }

        TheAudioManager.instance.PlayMusicInGame();
    }
    private void Start()
    {
        cameraPosition = Camera.main.transform.position;
        CuentaAtras();

        threeTrue = true;
        twoTrue = true;
        oneTrue = true;
        goTrue = true;

        // The build index is read as the player count: PlayerWin treats 1 as a match against the
        // CPU and 2 as two players.
        NumOfPlayers = SceneManager.GetActiveScene().buildIndex;
    }

    private void Update()
    {
        gameTime += Time.deltaTime;

        if (shaking)
        {
            shakingTime += Time.deltaTime;

            // The offset is a random unit direction times 0.2 times the curve value at the elapsed
            // shake time. It is always measured from the position saved in Start, so the jitter
            // doesn't accumulate.
            Camera.main.transform.position = cameraPosition + Random.insideUnitSphere.normalized * 0.2f * animationCurve.Evaluate(shakingTime);
        }

        if(countDown)
        {
            // The timer starts at 4, so the first second shows empty text. For example, at 2.5 the
            // < 3 branch shows 3, and below 0 the text shows Go!
            countDownTimer -= Time.deltaTime;

            if(countDownTimer < 0)
            {
                countDownText.text = "Go!";

                Invoke("HideCountDown", 1);

                // Each step's sound plays once: it waits while the sfx source is busy, and its
                // flag is cleared only when the clip starts.
                if(!TheAudioManager.instance.sfx.isPlaying && goTrue)
                {
                    TheAudioManager.instance.PlayCounterGo();
                    goTrue = false;
                }
            }
            else if (countDownTimer < 1)
            {
                countDownText.text = 1.ToString();

                if (!TheAudioManager.instance.sfx.isPlaying && oneTrue)
                {
                    TheAudioManager.instance.PlayCounterNumber();
                    oneTrue = false;
                }
            }
            else if (countDownTimer < 2)
            {
                countDownText.text = 2.ToString();

                if (!TheAudioManager.instance.sfx.isPlaying && twoTrue)
                {
                    TheAudioManager.instance.PlayCounterNumber();
                    twoTrue = false;
                }
            }
            else if (countDownTimer < 3)
            {
                countDownText.text = 3.ToString();

                if (!TheAudioManager.instance.sfx.isPlaying && threeTrue)
                {
                    TheAudioManager.instance.PlayCounterNumber();
                    threeTrue = false;
                }
            }

        }
        
    }

    public void PlayerWin(int playerWhoDie) //Desde el script del player/ia cuando se muera, llama a esta función
    {
        // Only the first death counts, so later calls leave the shown result unchanged.
        if(!gameFinished) //Comprueba que se ha hecho una vez sólo
        {
            button.SetActive(true);
            gameFinished = true;
            playerWinText.enabled = true;

            if (NumOfPlayers == 2) //En función del número del jugador que haya muerto (1 o 2), se activa su mensaje.
            {
                if (playerWhoDie == 1)
                {
                    playerWinText.text = "Player 2 wins!";
                }
                else if (playerWhoDie == 2)
                {
                    playerWinText.text = "Player 1 wins!";
                }
            }
            else if (NumOfPlayers == 1)
            {
                if (playerWhoDie == 1)
                {
                    playerWinText.text = "Player CPU wins!";
                }
                else if (playerWhoDie == 2)
                {
                    playerWinText.text = "Player 1 wins!";
                }
            }
            else
            {
                // Any other player count, such as index 0, gives the generic loss text.
                playerWinText.text = "You lose!";
            }
        }
    }

    public void Restart()
    {
        if (TheAudioManager.instance.sfxLongElectricity.isPlaying)
        {
            TheAudioManager.instance.sfxLongElectricity.Stop();
        }

            SceneManager.LoadScene(0);
    }

    public void ShakeCamera()
    {
        shaking = true;
        shakingTime = 0;
        // A shake lasts 0.4 seconds; calling this again resets shakingTime, so the curve replays
        // from its start.
        Invoke("StopShake", 0.4f);
    }

    public void StopShake()
    {
        shaking = false;
    }

    public void CuentaAtras()
    {
        countDown = true;
        countDownText.enabled = true;
        countDownText.text = string.Empty;
    }

    public void HideCountDown()
    {
        countDown = false;
        countDownText.enabled = false;
        RayoManager.SetActive(true);
        giroPlatoScript.enabled = true;
    }
}
