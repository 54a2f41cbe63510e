/*
 * Runs a level's gameplay UI. Start counts the level's stones, hooks listeners onto the pause,
 * power-loss, game-over, level-up and stone-collected events from EventManager, and then sets up
 * the level. Other scripts raise these events through the static instance, so collecting the last
 * stone leads to level up and losing power leads to game over. Button handlers fire the robot's
 * animator triggers, run the stone-conversion timer, pause and resume play, and change scene,
 * setting Time.timeScale back to 1 because the end panels and pause freeze it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : EventManager
{
    [Header("Robot Player")] public GameObject Player;
    public Image PlayerPower;

    public GameObject RobotCamera, RobotUI;

    /// <summary>
    /// Set in Awake by the first UIManager only; later instances leave it unchanged.
    /// </summary>
    public static UIManager instance;

    /// <summary>
    /// True from the kick press handler until the matching release handler.
    /// </summary>
    [HideInInspector] public bool KickPressed;

    [HideInInspector] public bool PunchPressed;

    [Header("Objective Messages")] public string[] Objectives;

    [Header("UI Pannels")] public GameObject GameOverPanel;
    public GameObject LevelupPanel;

    public Text InstructionText;

    public bl_MiniMap biMini;
    public GamePlayManager GpManager;
    public GameObject MiniMap;
    public GameObject ConvertBtn;

    /// <summary>
    /// Zero-based index of the current level into the level setup and Objectives arrays.
    /// </summary>
    int levelIndex;

    public GameObject Timer;

    /// <summary>
    /// Stones still to collect; it starts at the level's stone count and drops by one for each
    /// collection event.
    /// </summary>
    int stones;

    /// <summary>
    /// False while the player is converted to stone; it is set true when the conversion timer runs
    /// out, which ends TimerConvertBtn's restart loop.
    /// </summary>
    bool _convertCheck;

    
     #region Unity Event Management System

    private void Start()
    {
        // CurrentLevel is 1-based, so level 1 maps to index 0.
        levelIndex = GameManager.Instance.CurrentLevel - 1;
        stones =GamePlayManager.Instance.GamePlayLevelSetup[levelIndex].Stones.Length;

        OnGamePauseEvent.AddListener(delegate
        {
            Time.timeScale = 0;
        }
        );
        OnPlayerPowerLossEvent.AddListener(delegate
        {
            // Each hit removes 0.1 of the bar, and game over fires once the fill is at or below
            // 0.1, before the bar is fully empty.
            PlayerPower.fillAmount -= 0.1f;
            if (PlayerPower.fillAmount <= 0.1)
            {
                Debug.Log("GameOver");
                OnGameOverEvent.Invoke();
            }

            }
        );
        OnGameOverEvent.AddListener(delegate
        {
            MiniMap.SetActive(false);
            GameOverPanel.SetActive(true);
            SoundManager.Instance.PauseBackGround(AudioClipsSource.Instance._BackGroundMusicGP);
            SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._LevelFailed);
            Time.timeScale = 0;
            MidatixMonetization.instance.ShowInterstitialMediation();
        }
       );

        OnLevelUpEvent.AddListener(delegate
        {
            // Taking the max keeps the saved highest completed level from going down when an
            // earlier level is replayed.
            GameManager.Instance.LevelCompleted = Mathf.Max(PlayerPrefs.GetInt("LevelCompleted"), GameManager.Instance.CurrentLevel);
            PlayerPrefs.SetInt("LevelCompleted", GameManager.Instance.LevelCompleted);
            SoundManager.Instance.PauseBackGround(AudioClipsSource.Instance._BackGroundMusicGP);
            SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._LevelPass);
            Time.timeScale = 0;
            MiniMap.SetActive(false);
            LevelupPanel.SetActive(true);
            // On level 10 the first child of the panel's first child is hidden.
            if (GameManager.Instance.CurrentLevel == 10)
            {
                LevelupPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            
            MidatixMonetization.instance.ShowInterstitialMediation();

            
        }
       );

        OnStoneCollectedEvent.AddListener(delegate
        {
            stones--;
            // Level up fires only on the collection that brings the count to exactly zero.
            if (stones == 0)
            {
                OnLevelUpEvent.Invoke();
            }

        }
      );

        SoundManager.Instance.StopbackGroundMusic();
        // Objectives must hold at least as many entries as there are levels, since it is indexed
        // by levelIndex.
        InstructionText.text = Objectives[levelIndex];
        GpManager.LevelSetup();
        MiniMap.SetActive(false);
        MidatixMonetization.instance.showBannerAd();
    }

    #endregion

    #region Main Functions Area

    public void LevelUp()
    {
        OnLevelUpEvent.Invoke();
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    #endregion

    #region Control Section 
    public void RobotPunchPressed()
    {
        Player.GetComponent<Animator>().SetTrigger("Punch");
        PunchPressed = true;

    }

    public void RobotPunchUnpressed()
    {
        PunchPressed = false;
    }

    public void RobotKickPressed()
    {
        Player.GetComponent<Animator>().SetTrigger("Kick");
        KickPressed = true;
    }

    public void RobotKickUnPressed()
    {
        KickPressed = false;

    }

    /// <summary>
    /// Resets the button's fill image to full so TimerConvertBtn can drain it, and disables the
    /// button until that timer ends.
    /// </summary>
    public void ConvertPress()
    {
      _convertCheck = false;
      Player.GetComponent<PlayerManager>().Convert2Stone();
      ConvertBtn.GetComponent<Button>().enabled = false;
      ConvertBtn.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
    }

    /// <summary>
    /// Each pass waits 0.00083 seconds of scaled time, lowers the fill by 0.00083, and restarts
    /// itself while _convertCheck is false; at a fill of 0.01 or less it converts back to man and
    /// re-enables the button. WaitForSeconds resumes at most once a frame, so from a full bar about
    /// 1190 passes take roughly 20 seconds at 60 frames per second, and the timer halts while time
    /// is frozen.
    /// </summary>
    public IEnumerator TimerConvertBtn()
    {
        yield return new WaitForSeconds(0.00083f);
        ConvertBtn.transform.GetChild(0).GetComponent<Image>().fillAmount -= 0.00083f;
        if(ConvertBtn.transform.GetChild(0).GetComponent<Image>().fillAmount <= 0.01f)
        {
            _convertCheck = true;
            Player.GetComponent<PlayerManager>().Convert2Man();
            ConvertBtn.GetComponent<Button>().enabled = true;


        }

        if (!_convertCheck)
        {
            StartCoroutine(TimerConvertBtn());
        }

    }

    public void RobotJump()
    {
        Player.GetComponent<Animator>().SetTrigger("JumpTrigger");
        // In stone form a jump also turns the player's effects on.
        if (Player.GetComponent<PlayerManager>().Converted2Stone)
        {
            Player.GetComponent<PlayerManager>().TurnOnOffEffects(true);
        }
        
    }
    #endregion

    #region Panels Section 
    public  GameObject PausePanel;


    public void PauseClick()
    {

        OnGamePauseEvent.Invoke();
        PausePanel.SetActive(true);
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
        // SetUpdate(true) runs the tween on unscaled time, because the pause listener has just set
        // timeScale to 0.
        PausePanel.transform.GetChild(0).DOScale(1, .5f).SetUpdate(true).SetEase(Ease.OutBounce);
        MidatixMonetization.instance.ShowInterstitialMediation();

    }

    public void LevelUpNext()
    {
        // Unfreezes time, which the level-up listener set to 0, before leaving the scene.
        Time.timeScale = 1;
        GameManager.Instance.ChangeScene("LevelSelection");
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
        SoundManager.Instance.PlayBackgroundMusic(AudioClipsSource.Instance._BackGroundMusicMainMenu);
    }


    public void setting()
    {
        Time.timeScale = 0;
    }


    public void ResumeGame()
    {
        MiniMap.SetActive(false);
        // Time is restored first so the closing tween, which runs on scaled time, can play; the
        // minimap comes back only after the shrink finishes.
        Time.timeScale = 1;
        PausePanel.transform.GetChild(0).DOScale(0, .5f).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            PausePanel.SetActive(false);
            MiniMap.SetActive(true);
        });

    }

    public void ButtonClickSound() {
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
    }

    public void HomePressed()
    {
        GameManager.Instance.ChangeScene("MainMenu");
        Time.timeScale = 1;
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);

    }

    public void RestartLevel()
    {
        GameManager.Instance.ChangeScene("Loading");
        Time.timeScale = 1;
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);

    }

    public void RobotHit()
    {
        OnPlayerPowerLossEvent.Invoke();
    }

    public void ObjectiveOKButton()
    {
        SoundManager.Instance.MusicEnabled = true;

        SoundManager.Instance.PlayBackgroundMusic(AudioClipsSource.Instance._BackGroundMusicGP);
        MiniMap.SetActive(true);
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance._ButtonPressed);
        Timer.SetActive(true);
    }

    public void ControlSelections()
    {
        Time.timeScale = 0;
    }
    #endregion


}
