/*
 * Runs a two-player Photon match: each client shows a random letter, adds a point for pressing it
 * and takes one for any other letter key, and sends its total to all clients through buffered
 * RPCs. Start resets per-match state and runs a 3-2-1 countdown that unlocks input and begins a
 * repeating event loop, in which the next letters come only from W, A, S and D and a combo earns
 * strikes. Space spends a strike for 10 points and freezes the opponent's input for two seconds
 * via ChangeVariable. CheckScores ends the match at a host-minus-player gap of 50, and two restart
 * clicks rerun Start.
 */
using System.Collections;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnlineGameManager : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Target pool for normal play; a press counts only when KeyCode.ToString() equals the target
    /// exactly, so each entry must be a KeyCode name such as "A".
    /// </summary>
    public string[] letters = new string[] { "A", "B", "C", "D", 
                                           "E", "F", "G", "H", 
                                           "I", "J", "K", "L", 
                                           "M", "N", "O", "P", 
                                           "Q", "R", "S", "T", 
                                           "U", "V", "W", "X", 
                                           "Y", "Z" };

    /// <summary>
    /// Target pool used after each press while wasdEvent is true.
    /// </summary>
    public string[] wasdletters = new string[] { "W", "A", "S", "D" };

    /// <summary>
    /// Cleared when Space spends a strike, and set again once currentCooldown runs down from
    /// cooldownTime to zero.
    /// </summary>
    private bool canStrike = true;
    private float cooldownTime = 3f;
    /// <summary>
    /// Handle to the latest EventAction run, kept so StopEventActionCoroutine can end the loop when
    /// the match is decided.
    /// </summary>
    private Coroutine eventActionCoroutine;

    /// <summary>
    /// Current target letter, compared against the names of keys pressed this frame.
    /// </summary>
    private string randomLetter = "A";
    private System.Random random = new System.Random();
    /// <summary>
    /// Static names shown in the winner text; each client sets its own and sends it with a buffered
    /// RPC so the other client gets it even if it joins later.
    /// </summary>
    public static string HostName = "";
    public static string PlayerName = "";

    /// <summary>
    /// Fetched in Start; every RPC in this class is sent through it.
    /// </summary>
    private PhotonView photonView;
    public ParticleSystem particleSystem;





    public TextMeshProUGUI restartText;
    /// <summary>
    /// Number of restart clicks this client has seen; the match restarts at 2.
    /// </summary>
    private int restartCount = 0;

    public Image СDBar;

    public ParticleSystem particleFontain1;
    public ParticleSystem particleFontain2;

    /// <summary>
    /// Static HostScore minus PlayerScore, read by ScoreBar; while IsHit is true it is overwritten
    /// every frame with a random value.
    /// </summary>
    public static int score = 0;
    /// <summary>
    /// Follows IsHit on every frame.
    /// </summary>
    [SerializeField] public static bool Emitting = false;
    /// <summary>
    /// True for two seconds after the opponent's strike; while set, this client skips win checks,
    /// strike input and letter input.
    /// </summary>
    public bool IsHit = false;
    /// <summary>
    /// Each client only changes its own side (host or player) and broadcasts the full value, so
    /// every client ends up holding both totals.
    /// </summary>
    public int HostScore = 0;
    public int PlayerScore = 0;

    private float currentCooldown = 0f;
    /// <summary>
    /// Net correct presses during the current event round: +1 for a match, -1 for a miss; reset
    /// when each round starts.
    /// </summary>
    public int combocnt = 0;
    private bool IsHost;

    /// <summary>
    /// Cleared in LateUpdate; Update only checks it once before scanning keys.
    /// </summary>
    private bool keyIsPressed = false;
    /// <summary>
    /// Text on this GameObject that shows the countdown, the target letter, or nothing once a
    /// winner is shown.
    /// </summary>
    private Text letter;
    /// <summary>
    /// True before the countdown ends and after a win; gates all input in Update and stops
    /// EventAction from scheduling another round.
    /// </summary>
    public bool Lost = true;
    public bool wasdEvent = false;
    /// <summary>
    /// Static values read by StrikesManager to show the strike counter; ShowStrikes is turned off
    /// when the match ends.
    /// </summary>
    public static int StrikeCount = 0;
    public static bool ShowStrikes = true;

    public Button quitButton;
    public TextMeshProUGUI WinnerText;
    public Button RestartButton;
    public TextMeshProUGUI IventText;






    /// <summary>
    /// Also called again by StartGame on restart, so every per-match field and static is reset
    /// here, not only on scene load.
    /// </summary>
    void Start()
    {

        restartText.enabled = false;
        quitButton.gameObject.SetActive(false);
        RestartButton.gameObject.SetActive(false);
        WinnerText.enabled = false;
        СDBar.enabled = false;

// Without a Photon connection, setup is skipped and the main menu loads.
if (!PhotonNetwork.IsConnected)
{
    PhotonNetwork.Disconnect(); // Disconnect from Photon server
    SceneManager.LoadScene("MainMenu"); // Load the main menu scene
    return;
}

        // The master client is treated as the host; its name and score fill the "host" side, the
        // other client fills the "player" side.
        photonView = GetComponent<PhotonView>();
        if (PhotonNetwork.IsMasterClient)
        {
            IsHost = true;
            HostName = PhotonNetwork.LocalPlayer.NickName;
            // AllBuffered also delivers the call to clients that join the room later, so a late
            // joiner still learns the host's name.
            photonView.RPC("SyncHostName", RpcTarget.AllBuffered, HostName);
        }
        else
        {
            IsHost = false;
            PlayerName = PhotonNetwork.LocalPlayer.NickName;
            photonView.RPC("SyncPlayerName", RpcTarget.AllBuffered, PlayerName);
        }






        // The random letter set here is only seen until the countdown replaces it with "3".
        letter = GetComponent<Text>();
        randomLetter = letters[random.Next(letters.Length)];
        letter.text = randomLetter;








        // Statics keep their values between matches and scene loads, so they are reset explicitly
        // before the countdown.
        score = 0;
        combocnt = 0;
        StrikeCount = 0;
        ShowStrikes = true;
        keyIsPressed = false;
        Lost = true;
        Emitting = false;
        IsHit = false;
        currentCooldown = 0f;
        wasdEvent = false;

        IventText.enabled = false;
        HostScore = 0;
        PlayerScore = 0;
        // Both clients broadcast zeroed totals, so each side is reset on every client.
        photonView.RPC("SyncHostScore", RpcTarget.AllBuffered, HostScore);
        photonView.RPC("SyncPlayerScore", RpcTarget.AllBuffered, PlayerScore);
        restartCount = 0;
        // Broadcasts the zeroed restart count; the restart label itself is hidden earlier in
        // Start.
        photonView.RPC("SyncRestartCount", RpcTarget.AllBuffered, restartCount);





        // Input stays locked (Lost is true) until this countdown finishes.
        StartCoroutine(CountdownAndStart());
    }





    /// <summary>
    /// Shows 3, 2 and 1 one second apart, then the first target letter, plays both fountains, sets
    /// Lost to false to unlock input in Update, and starts the first event round.
    /// </summary>
    private IEnumerator CountdownAndStart()
    {
        letter.text = "3";
        yield return new WaitForSeconds(1f); // Use WaitForSeconds instead of WaitForSecondsRealtime

        letter.text = "2";
        yield return new WaitForSeconds(1f); // Use WaitForSeconds instead of WaitForSecondsRealtime

        letter.text = "1";
        yield return new WaitForSeconds(1f); // Use WaitForSeconds instead of WaitForSecondsRealtime

        randomLetter = letters[random.Next(letters.Length)];
        letter.text = randomLetter;
        particleFontain1.Play();
        particleFontain2.Play();
        Lost = false;

        // Start events, etc.
        eventActionCoroutine = StartCoroutine(EventAction());
        yield return null;
    }


    /// <summary>
    /// One event round lasts about 30 seconds: 18 quiet, 3 of countdown text, 8 of the WASD phase
    /// and 1 showing the finish message, after which it restarts itself while the match is still
    /// running.
    /// </summary>
    private IEnumerator EventAction()
    {
        // Combo is reset here so only presses made during this round's WASD phase count toward its
        // strikes.
        combocnt = 0;
        yield return new WaitForSeconds(18f);
        IventText.enabled = true;
        IventText.text = "Next Ivent in 3...";
        yield return new WaitForSeconds(1f);
        IventText.text = "Next Ivent in 2...";
        yield return new WaitForSeconds(1f);
        IventText.text = "Next Ivent in 1...";
        yield return new WaitForSeconds(1f);
        IventText.text = "Click faster for strikes!";
        particleFontain1.Play();
        particleFontain2.Play();
        // While this flag is true, Update draws each next target from wasdletters and counts
        // combocnt.
        wasdEvent = true;
        yield return new WaitForSeconds(8f);  // Adjust this value as needed
        wasdEvent = false;
        
        // Every full 10 of combo gives one strike, capped at 4: combocnt 27 gives +2, 55 gives +4,
        // and 9 or a negative combo gives none.
        if (combocnt >= 10 && combocnt < 20)
        {
            StrikeCount += 1;
        }
        else if (combocnt >= 20 && combocnt < 30)
        {
            StrikeCount += 2;
        }
        else if (combocnt >= 30 && combocnt < 40)
        {
            StrikeCount += 3;
        }
        else if (combocnt >= 40)
        {
            StrikeCount += 4;
        }
        
        IventText.text = "Ivent finished";
        yield return new WaitForSeconds(1f);
        IventText.enabled = false;

        // If the match ended during this round, no new round is started.
        if (!Lost)
        {
            eventActionCoroutine = StartCoroutine(EventAction());
        }
    }

    /// <summary>
    /// Stops the current event round if one was ever started; CheckScores hides IventText itself
    /// after calling this.
    /// </summary>
    private void StopEventActionCoroutine()
    {
        if (eventActionCoroutine != null)
        {
            StopCoroutine(eventActionCoroutine);
        }
    }




    /// <summary>
    /// On losing the connection, this client leaves the room, rejoins the lobby and loads the Lobby
    /// scene.
    /// </summary>
    public override void OnDisconnected(DisconnectCause cause)
    {
        PhotonNetwork.LeaveRoom(true);
        PhotonNetwork.JoinLobby();
        SceneManager.LoadScene("Lobby");
    }

    /// <summary>
    /// When the opponent leaves and fewer than two players remain, the remaining client also goes
    /// back to the lobby.
    /// </summary>
    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        if (PhotonNetwork.CurrentRoom.PlayerCount < 2)
        {
            // Player left the room
            PhotonNetwork.LeaveRoom(true);
            PhotonNetwork.JoinLobby();
            SceneManager.LoadScene("Lobby");
        }
    }




    private void Update()
    {
        // While frozen by a strike, score gets a random int in [-49, 49] each frame, so ScoreBar
        // jumps around until IsHit clears.
        if (IsHit == true)
        {
            score = Random.Range(-49, 50);
            Emitting = true;
        }
        else if (IsHit == false)
        {
            Emitting = false;
        }



        // Win checks and all input only run while the match is live and this client is not frozen.
        if (Lost == false && IsHit == false)
        {
            // Recomputes score from the two synced totals every frame, replacing any random value
            // left over from IsHit.
            CheckScores();


            // Check for strike input
            if (Input.GetKey(KeyCode.Space) && canStrike == true && StrikeCount > 0)
            {
                // Space is read with GetKey (held), so holding it would spend a strike each frame;
                // the canStrike cooldown limits this to one strike per 3 seconds.
                StrikeCount -= 1;
                if (IsHost == true)
                {
                    HostScore += 10;
                    photonView.RPC("SyncHostScore", RpcTarget.AllBuffered, HostScore);
                }
                else
                {
                    PlayerScore += 10;
                    photonView.RPC("SyncPlayerScore", RpcTarget.AllBuffered, PlayerScore);
                }
                // The freeze goes to the opponent: the host sends it to Others, the guest to the
                // MasterClient, which in a two-player room is the other client either way.
                if (PhotonNetwork.IsMasterClient)
                    photonView.RPC("ChangeVariable", RpcTarget.Others, true);
                else
                    photonView.RPC("ChangeVariable", RpcTarget.MasterClient, true);
                canStrike = false;
                // Starts the 3-second cooldown that the block below counts down.
                currentCooldown = cooldownTime;
            }

            // Cooldown handling
            if (canStrike == false)
            {
                // Bar fill is remaining over total cooldown: after 1.5 of 3 seconds it shows 0.5;
                // it hides and re-enables strikes at zero.
                СDBar.enabled = true;
                currentCooldown -= Time.deltaTime;
                float cooldownProgress = currentCooldown / cooldownTime;
                UpdateCDBar(cooldownProgress);

                if (currentCooldown <= 0f)
                {
                    СDBar.enabled = false;
                    canStrike = true;
                }
            }


            // Skips the letter scan if a press was already recorded this frame.
            if (keyIsPressed == false)
            {
                // Event branch: same scoring as normal play, but it also counts combocnt and draws
                // the next target from W, A, S and D.
                if (wasdEvent == true)
                {
                    // Holding any letter key opens the scan; the loop then looks for any key that
                    // went down this frame.
                    if (Input.GetKey(KeyCode.A) ||
                        Input.GetKey(KeyCode.B) ||
                        Input.GetKey(KeyCode.C) ||
                        Input.GetKey(KeyCode.D) ||
                        Input.GetKey(KeyCode.E) ||
                        Input.GetKey(KeyCode.F) ||
                        Input.GetKey(KeyCode.G) ||
                        Input.GetKey(KeyCode.H) ||
                        Input.GetKey(KeyCode.I) ||
                        Input.GetKey(KeyCode.J) ||
                        Input.GetKey(KeyCode.K) ||
                        Input.GetKey(KeyCode.L) ||
                        Input.GetKey(KeyCode.M) ||
                        Input.GetKey(KeyCode.N) ||
                        Input.GetKey(KeyCode.O) ||
                        Input.GetKey(KeyCode.P) ||
                        Input.GetKey(KeyCode.Q) ||
                        Input.GetKey(KeyCode.R) ||
                        Input.GetKey(KeyCode.S) ||
                        Input.GetKey(KeyCode.T) ||
                        Input.GetKey(KeyCode.U) ||
                        Input.GetKey(KeyCode.V) ||
                        Input.GetKey(KeyCode.W) ||
                        Input.GetKey(KeyCode.X) ||
                        Input.GetKey(KeyCode.Y) ||
                        Input.GetKey(KeyCode.Z))
                    {
                        // Scans every KeyCode; a key matches only when its name equals the target,
                        // for example KeyCode.W and "W".
                        foreach (KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode)))
                        {
                            // Check if the key was pressed this frame
                            if (Input.GetKeyDown(keyCode))
                            {
                                // Check if the pressed key matches the random letter
                                if (keyCode.ToString() == randomLetter)
                                {
                                    keyIsPressed = true;
                                    // A correct press raises the combo and this client's own total
                                    // by 1 and broadcasts the new total.
                                    combocnt += 1;
                                    particleSystem.Play();

                                    if (IsHost == true)
                                    {
                                        HostScore += 1;
                                        photonView.RPC("SyncHostScore", RpcTarget.AllBuffered, HostScore);
                                    }
                                    else
                                    {
                                        PlayerScore += 1;
                                        photonView.RPC("SyncPlayerScore", RpcTarget.AllBuffered, PlayerScore);
                                    }
                                }
                                // Key pressed is not equal to targeted letter
                                else
                                {
                                    keyIsPressed = true;
                                    // A wrong key lowers the combo and this client's total by 1,
                                    // and updates score right away.
                                    combocnt -= 1;
                                    if (IsHost == true)
                                    {
                                        HostScore -= 1;
                                        photonView.RPC("SyncHostScore", RpcTarget.AllBuffered, HostScore);
                                        score = HostScore - PlayerScore;
                                    }
                                    else
                                    {
                                        PlayerScore -= 1;
                                        photonView.RPC("SyncPlayerScore", RpcTarget.AllBuffered, PlayerScore);
                                        score = HostScore - PlayerScore;
                                    }
                                }
                                // A new target is drawn after every counted press, right or wrong.
                                if (letter != null)
                                {
                                    // If the draw equals the letter shown, it draws once more and
                                    // keeps that result; with "W" shown, a repeat still happens
                                    // with chance 1/4 × 1/4 = 1/16.
                                    randomLetter = wasdletters[random.Next(wasdletters.Length)];
                                    if (letter.text == randomLetter)
                                    {
                                        randomLetter = wasdletters[random.Next(wasdletters.Length)];
                                        letter.text = randomLetter;
                                    }
                                    else if (letter.text != randomLetter)
                                    {
                                        letter.text = randomLetter;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Check if any key is held down
                    if (Input.GetKey(KeyCode.A) ||
                        Input.GetKey(KeyCode.B) ||
                        Input.GetKey(KeyCode.C) ||
                        Input.GetKey(KeyCode.D) ||
                        Input.GetKey(KeyCode.E) ||
                        Input.GetKey(KeyCode.F) ||
                        Input.GetKey(KeyCode.G) ||
                        Input.GetKey(KeyCode.H) ||
                        Input.GetKey(KeyCode.I) ||
                        Input.GetKey(KeyCode.J) ||
                        Input.GetKey(KeyCode.K) ||
                        Input.GetKey(KeyCode.L) ||
                        Input.GetKey(KeyCode.M) ||
                        Input.GetKey(KeyCode.N) ||
                        Input.GetKey(KeyCode.O) ||
                        Input.GetKey(KeyCode.P) ||
                        Input.GetKey(KeyCode.Q) ||
                        Input.GetKey(KeyCode.R) ||
                        Input.GetKey(KeyCode.S) ||
                        Input.GetKey(KeyCode.T) ||
                        Input.GetKey(KeyCode.U) ||
                        Input.GetKey(KeyCode.V) ||
                        Input.GetKey(KeyCode.W) ||
                        Input.GetKey(KeyCode.X) ||
                        Input.GetKey(KeyCode.Y) ||
                        Input.GetKey(KeyCode.Z))
                    {
                        // Normal branch: same scan and scoring as above, without combo counting.
                        foreach (KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode)))
                        {
                            // Check if the key was pressed this frame
                            if (Input.GetKeyDown(keyCode))
                            {
                                // Check if the pressed key matches the random letter
                                if (keyCode.ToString() == randomLetter)
                                {
                                    keyIsPressed = true;
                                    particleSystem.Play();

                                    if (IsHost == true)
                                    {
                                        HostScore += 1;
                                        photonView.RPC("SyncHostScore", RpcTarget.AllBuffered, HostScore);
                                    }
                                    else
                                    {
                                        PlayerScore += 1;
                                        photonView.RPC("SyncPlayerScore", RpcTarget.AllBuffered, PlayerScore);
                                    }
                                }
                                // Key pressed is not equal to targeted letter
                                else
                                {
                                    keyIsPressed = true;
                                    if (IsHost == true)
                                    {
                                        HostScore -= 1;
                                        photonView.RPC("SyncHostScore", RpcTarget.AllBuffered, HostScore);
                                        score = HostScore - PlayerScore;
                                    }
                                    else
                                    {
                                        PlayerScore -= 1;
                                        photonView.RPC("SyncPlayerScore", RpcTarget.AllBuffered, PlayerScore);
                                        score = HostScore - PlayerScore;
                                    }
                                }
                                if (letter != null)
                                {
                                    // Same redraw-once rule over 26 letters, so the shown letter
                                    // repeats with chance 1/676.
                                    randomLetter = letters[random.Next(letters.Length)];
                                    if (letter.text == randomLetter)
                                    {
                                        randomLetter = letters[random.Next(letters.Length)];
                                        letter.text = randomLetter;
                                    }
                                    else if (letter.text != randomLetter)
                                    {
                                        letter.text = randomLetter;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Receives remaining over total cooldown time, which falls from 1 toward 0.
    /// </summary>
    void UpdateCDBar(float progress)
    {
        СDBar.fillAmount = progress;
    }

    /// <summary>
    /// Called by the opponent's strike; each call starts its own 2-second timer, so the first timer
    /// to finish clears IsHit even if a second strike arrived in between.
    /// </summary>
    [PunRPC]
    public void ChangeVariable(bool newValue)
    {
        IsHit = newValue;
        StartCoroutine(ChangeIsHitAfterDelay());
    }

    /// <summary>
    /// Overwrites the local copy with the value sent by whichever client scored on the host side.
    /// </summary>
    [PunRPC]
    private void SyncHostScore(int hostScore)
    {
        HostScore = hostScore;
    }

    /// <summary>
    /// Overwrites the local copy with the value sent by the client on the player side.
    /// </summary>
    [PunRPC]
    private void SyncPlayerScore(int playerScore)
    {
        PlayerScore = playerScore;
    }

    /// <summary>
    /// Stores the host's name sent from Start, for the winner text.
    /// </summary>
    [PunRPC]
    private void SyncHostName(string name)
    {
        HostName = name;
    }

    /// <summary>
    /// Stores the guest's name sent from Start, for the winner text.
    /// </summary>
    [PunRPC]
    private void SyncPlayerName(string name)
    {
        PlayerName = name;
    }





    /// <summary>
    /// Runs after every Update, so keyIsPressed is always false when the next frame's Update
    /// begins.
    /// </summary>
    private void LateUpdate()
    {
        // Reset the keyIsPressed flag at the end of the frame
        keyIsPressed = false;
    }

    /// <summary>
    /// Uses scaled time, so the freeze lasts 2 seconds of game time.
    /// </summary>
    private IEnumerator ChangeIsHitAfterDelay()
    {
        yield return new WaitForSeconds(2f); // Adjust the delay time as needed
        IsHit = false;
    }






    /// <summary>
    /// Each client decides the winner from its own synced copies: host 62 and player 12 give 50, a
    /// host win; host 5 and player 55 give -50, a player win.
    /// </summary>
    public void CheckScores()
    {
        score = HostScore - PlayerScore;
        if (score >= 50) // Win condition for the player (Home)
        {
            // Update UI elements or stats for Home player and Away player
            Lost = true;
            // Ends the event loop so no new round starts after the win.
            StopEventActionCoroutine();
            IventText.enabled = false;
            // Clearing the letter and setting Lost stops all further input until restart.
            letter.text = "";
            WinnerText.text = $"Winner: {HostName}";
            WinnerText.enabled = true;

            // Hides the strike counter and shows the restart and quit buttons.
            ShowStrikes = false;
            RestartButton.gameObject.SetActive(true);
            quitButton.gameObject.SetActive(true);
        }
        else if (score <= -50) // Win condition for the other player (Away)
        {
            // Update UI elements or stats for Home player and Away player
            Lost = true;
            // Same shutdown as the host-win branch, naming PlayerName instead.
            StopEventActionCoroutine();
            IventText.enabled = false;
            letter.text = "";
            WinnerText.text = $"Winner: {PlayerName}";
            WinnerText.enabled = true;

            ShowStrikes = false;
            RestartButton.gameObject.SetActive(true);
            quitButton.gameObject.SetActive(true);
        }
    }





    /// <summary>
    /// Each click adds one to the count on every client, so two clicks at the same moment still
    /// make 2. Each client restarts when its count reaches 2.
    /// </summary>
    public void RestartGame()
    {
        // Disable the restart button for the clicking player
        RestartButton.gameObject.SetActive(false);

        // Increment the restart count
        photonView.RPC("AddRestart", RpcTarget.All);
    }

    /// <summary>
    /// Runs on every client for each click, so both keep the same count; at 2 each client calls
    /// StartGame locally.
    /// </summary>
    [PunRPC]
    private void AddRestart()
    {
        // Called as a plain method here, not as an RPC: it updates the count and label on this
        // client only. Host clicks → "Restart? 1/2"; guest clicks → 2, label hidden, match
        // restarts.
        SyncRestartCount(restartCount + 1);

        // Check if both players have pressed the restart button
        if (restartCount >= 2)
        {
            StartGame();
        }
    }

    /// <summary>
    /// Also the target of Start's broadcast of a zeroed count; a count of 0 leaves the label
    /// unchanged.
    /// </summary>
    [PunRPC]
    private void SyncRestartCount(int count)
    {
        restartCount = count;

        // Update UI based on restart count
        if (restartCount > 0)
        {
            restartText.enabled = true;
            restartText.text = $"Restart? {restartCount}/2";
        }

        if (restartCount >= 2)
        {
            restartText.enabled = false;
        }
    }

    /// <summary>
    /// Hides the restart button and reruns Start, which resets state and begins a new countdown.
    /// </summary>
    [PunRPC]
    private void StartGame()
    {
        RestartButton.gameObject.SetActive(false);
        Start();
    }
}
