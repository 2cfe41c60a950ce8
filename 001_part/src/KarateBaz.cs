/*
 * Runs one fly-catching match as a state machine driven by the static state field, Unity callbacks
 * and delegate calls from the dialogs, flies and stick. Start builds the scene once and launch
 * shows the instructions; dismissing them brings in the HUD, whose tween completion starts the
 * first round. Each round raises levelNum and spawns that many flies plus levelNum/5 ladybugs, and
 * Update counts the timer down only in InRound. Touching every fly runs the stick's catch
 * animation and then the next round; a ladybug or a timeout leads through youLose to the results
 * dialog.
 */
using UnityEngine;
using System.Collections;

public class KarateBaz : MonoBehaviour, ExitButtonDelegate, ExitConfermationDelegate, FlyDelegate, InstructionsDelegate, ResultsDelegate, StickDelegate, SvegliaConfermationDelegate {

    /// <summary>
    /// launch and restartMatch store this minus one because startNextRound increments levelNum
    /// before using it, so 1 makes the first round level 1.
    /// </summary>
    public int debugInitialLevel = 1;

    private const float ROUND_TIME = 5;
    
    /// <summary>
    /// Static so Instructions and Results can ignore taps when their screen isn't the active one;
    /// Update counts time only in InRound.
    /// </summary>
    public static KarateBazState state = KarateBazState.InInstructionsScreen;
	
    //scene elements
    private Camera mainCamera;
	private AudioSource backgroundAudioSource;
    private Background background;
    private Results results;
    private ExitConfirmation exitConfirmation;
    private SvegliaConfirmation svegliaConfirmation;
    private TextMesh levelText;
    private GameObject hudTop;
    private GameObject hudBottom;
    private ExitButton exitButton;
    private CatchText catchText;
    private TextMesh timerTextMesh;
    //scene elements

    private Stick stick;

    //gameplay variables
    private int levelNum;
    private int catchCount;
    private int flyTouchedCount;
    
    private bool ladybugCatched;
    private float lastCatchTime;
    private float lastComboTime;
    private float passedTime;
    private float timeAvailable;
    /// <summary>
    /// Seconds left over from the last cleared round, added to the next round's allowance; reset to
    /// 0 on a new match.
    /// </summary>
    private float bonusTime;
    private bool hurryUpMode;

    private FlyMaker flyMaker;
    private ArrayList flyList;
    //gameplay variables
    
    #region Audio
    public AudioClip[] audioFeedbackPositivi;
    public AudioClip[] audioFeedbackNegativi;
    public AudioClip[] audioFeedbackNegativi_short;
    public AudioClip[] audioCombo;
    public AudioClip[] audioIntro;
    public AudioClip[] audioKaratekid;
    public AudioClip[] audioWin;
    public AudioClip[] audioLose;
    public AudioClip[] audioStartGame;
    public AudioClip[] audioEndGame;
    public AudioClip[] audioFlyCatch;
    public AudioClip[] audioLadybugCatch;
    public AudioClip[] audioStickCatch;
	public AudioClip audioBackground;
    #endregion

    /**
     * InstructionsDelegate
     */
    void InstructionsDelegate.instructionsDismessed () {
        // The first round starts later, in showHudCompleted, once the HUD tween ends.
        showHud();
        playRandomAudio(audioKaratekid);
        playRandomAudio(audioStartGame);
    }

    /**
     * FlyDelegate
     */
    void FlyDelegate.flyTouched (Fly fly) {
        switch (fly.type) {
            case FlyType.fly:
                flyTouchedAction(fly);
                break;
            case FlyType.ladybug:
                ladybugTouchedAction(fly);
                break;
        }
    }

    /**
     * StickDelegate
     */
    void StickDelegate.stickAnimationFlyPicked (Fly fly) {
        background.pickedFlyAt(fly.transform.position);
        // catchCount totals the flies picked in every round of a match and is reset only by launch
        // and restartMatch.
        catchCount++;
        setCatchCount(catchCount);
        playRandomAudio(audioStickCatch);
    }
    
    void StickDelegate.stickAnimationEnded () {
        startNextRound();
    }
    
    void StickDelegate.stickBreakAnimationReachedCenter () {
        playRandomAudio(audioFeedbackNegativi_short);
    }
    
    void StickDelegate.stickBreakAnimationEnded () {
        StartCoroutine(youLose());
    }

    /**
     * ResultDelegate
     */
    void ResultsDelegate.replayButtonPressed () {
        restartMatch();
    }
    
    void ResultsDelegate.exitButtonPressed () {
        exitGame();
    }
    
    /**
     * ExitButtonDelegate
     */
    void ExitButtonDelegate.exitButtonPressed () {
        StartCoroutine(showExitConfirmation());
    }
    
    /**
     * SvegliaConfermationDelegate
     */
    void SvegliaConfermationDelegate.svegliaReceived () {
		// sveglia swapped in a one-shot clip at full volume; this puts back the looping background
		// at half volume before play resumes.
		backgroundAudioSource.clip = audioBackground;
        backgroundAudioSource.loop = true;
		backgroundAudioSource.volume = 0.5f;
        backgroundAudioSource.Play();
        resume();
    }
    
    /**
     * ExitConfermationDelegate
     */
    void ExitConfermationDelegate.confirmedExit (bool confirm) {
        if (confirm) {
            exitGame();
        }
        else {
            resume();
        }
    }
    
    private void Start () {
        if (FlurryController.instance != null) {
            // The timed event opened here is closed in OnDestroy and restarted by restartMatch.
            FlurryController.instance.StartLogTimedEvent("Partita Karate Baz");
        }
        // prepare must run before launch, since launch's instructions and audio use the delegates
        // and the camera it creates.
        prepare();
        LevelLoader.LoadLevelComplete();
        launch();
    }
    
    private void OnDestroy () {
        if (FlurryController.instance != null) {
            FlurryController.instance.EndLogTimedEvent("Partita Karate Baz");
        }
    }
    
    /**
     * One time event
     */
    private void prepare () {
        //add collision manager
        this.gameObject.AddComponent(typeof(FingerManager));

        //main camera
        float devCamY =
            MobileUtils.DeviceName() == "iPad" ? 1.15f :
            MobileUtils.DeviceName() == "iPhone" ? 1.3f :
            MobileUtils.DeviceName() == "Android" ? 1.15f : -5;
            
        // devCamY is -5 when DeviceName returns none of the three names. The camera sits at that
        // height looking straight down (90° about X), so the field lies in the x/z plane.
        GameObject camGO = new GameObject();
        mainCamera = (Camera)camGO.AddComponent(typeof(Camera));
        mainCamera.name = "mainCamera";
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, devCamY, 0);
        mainCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);
        // playRandomAudio plays its clips at this camera's position, where the listener is.
        camGO.AddComponent (typeof (AudioListener));
        
        //background
        background = new Background();
        
        //background audio source
        backgroundAudioSource = (AudioSource)camGO.AddComponent(typeof(AudioSource));
        backgroundAudioSource.clip = audioBackground;
        backgroundAudioSource.loop = true;
		backgroundAudioSource.volume = 0.5f;
        backgroundAudioSource.Play();

        //results dialog
        GameObject resultsGO = (GameObject)Instantiate(Resources.Load("results"));
        // Results and the two confirmation components are added at runtime and report back through
        // the delegate_ field, which is set to this object.
        results = (Results)resultsGO.AddComponent(typeof(Results));
        results.delegate_ = this;
        
        //level number
        GameObject levelTextGO = (GameObject)Instantiate(Resources.Load("levelText"));
        levelText = (TextMesh)levelTextGO.GetComponent(typeof(TextMesh));
        
        //exit confirmation
        GameObject exitConfirmationGO = (GameObject)Instantiate(Resources.Load("exitConfirmation"));
        exitConfirmationGO.SetActiveRecursively(false);
        exitConfirmation = (ExitConfirmation)exitConfirmationGO.AddComponent(typeof(ExitConfirmation));
        exitConfirmation.delegate_ = this;
        
        //sveglia confirmation
        GameObject svegliaConfirmationGO = (GameObject)Instantiate(Resources.Load("svegliaConfirmation"));
        svegliaConfirmationGO.SetActiveRecursively(false);
        svegliaConfirmation = (SvegliaConfirmation)svegliaConfirmationGO.AddComponent(typeof(SvegliaConfirmation));
        svegliaConfirmation.delegate_ = this;

        //flyMaker
        flyMaker = new FlyMaker(this);

        //stick
        stick = new Stick(this);
    }
    
    /**
     * Ogni volta che il bambino inizia una partita
     */
    private void launch () {
        levelNum = debugInitialLevel - 1;
        catchCount = 0;
        passedTime = 0;
        bonusTime = 0;
        ladybugCatched = false;
        flyList = new ArrayList();
        showInstructions();
        playRandomAudio(audioIntro);
    }
    
    /**
     * Premendo il tasto di replay sul riquadro del risultato
     */
    private void restartMatch () {
        if (FlurryController.instance != null) {
            FlurryController.instance.EndLogTimedEvent("Partita Karate Baz");
            FlurryController.instance.StartLogTimedEvent("Partita Karate Baz");
        }
        //set gameplay data and restart a game
        levelNum = debugInitialLevel - 1;
        // Restart reuses the HUD that showHud built, so it resets the catch text and timer
        // directly and starts the round without the intro tween; timerTextMesh must already exist.
        catchCount = 0;
        bonusTime = 0;
        ladybugCatched = false;
        setCatchCount(catchCount);
        setTimer(ROUND_TIME);
        // youLose hid the timer before the results appeared, so it is shown again here.
        timerTextMesh.gameObject.active = true;
        playRandomAudio(audioKaratekid);
        playRandomAudio(audioStartGame);
        startNextRound();
    }
    
    private void showInstructions () {
        state = KarateBazState.InInstructionsScreen;
        GameObject instructionsGO = (GameObject)Instantiate(Resources.Load("instructions"));
        Instructions instructions = (Instructions)instructionsGO.AddComponent(typeof(Instructions));
        instructions.delegate_ = this;
        instructions.show();
    }
    
    private void showHud () {
        // The timer doesn't run outside InRound, so the HUD intro takes no round time.
        state = KarateBazState.InHudIntro;
        
        hudTop = (GameObject)Instantiate(Resources.Load("hudTop"));
        
        hudBottom = (GameObject)Instantiate(Resources.Load("hudBottom"));
        
        GameObject exitButtonGO = (GameObject)Instantiate(Resources.Load("exitButton"));
        // Parenting to the HUD bars makes the button, the catch text and the timer move with the
        // bars' tweens.
        exitButtonGO.transform.parent = hudBottom.transform;
        exitButton = (ExitButton)exitButtonGO.AddComponent(typeof(ExitButton));
        exitButton.delegate_ = this;
        
        GameObject catchTextGO = (GameObject)Instantiate(Resources.Load("catchText"));
        catchTextGO.transform.parent = hudBottom.transform;
        catchText = (CatchText)catchTextGO.GetComponent(typeof(CatchText));
        setCatchCount(catchCount);
        
        GameObject timerGO = (GameObject)Instantiate(Resources.Load("timerText"));
        timerGO.transform.parent = hudTop.transform;
        timerTextMesh = (TextMesh)timerGO.GetComponent(typeof(TextMesh));
        setTimer(ROUND_TIME);
        
        Hashtable hudTopAnimArgs = new Hashtable();
        hudTopAnimArgs.Add("time", 2);
        hudTopAnimArgs.Add("position", hudTop.transform.localPosition + new Vector3(0,0,0.5f));
        // MoveFrom jumps the bar 0.5 units along z from where it was placed and slides it back
        // over 2 s; the bottom bar comes from the opposite side.
        iTween.MoveFrom(hudTop, hudTopAnimArgs);
        
        Hashtable hudBottomAnimArgs = new Hashtable();
        hudBottomAnimArgs.Add("time", 2);
        hudBottomAnimArgs.Add("position", hudBottom.transform.localPosition + new Vector3(0,0,-0.5f));
        // Both tweens last 2 s, so only the bottom one needs the callback that starts the first
        // round.
        hudBottomAnimArgs.Add("oncomplete", "showHudCompleted");
        hudBottomAnimArgs.Add("oncompletetarget", this.gameObject);

        iTween.MoveFrom(hudBottom, hudBottomAnimArgs);
    }
    
    private void showHudCompleted () {
        startNextRound();
    }
    
    /**
     * Eventi di un round
     */
    private void startNextRound () {
        state = KarateBazState.InRound;
        
        //aggiorno il livello
        levelNum++;
        // levelNum counts the rounds of the match and is also the number of flies spawned.
        levelText.text = levelNum.ToString();
        levelText.animation.Play("levelTextFadeInOut");
        
        //distruggo eventualmente le mosche residue
        destroyEveryFly();

        //metto a posto le varibili di gioco
        flyTouchedCount = 0;
        // Clearing passedTime restarts the countdown; bonusTime stays as allFlyTouched set it.
        passedTime = 0;
        hurryUpMode = false;
        
        for (int i = 0; i < levelNum; i++) {
            spawnFly(i, FlyType.fly);
        }
        
        // Integer division gives no ladybug up to level 4, one for levels 5-9 and two for levels
        // 10-14; each ladybug uses slot 0.
        for (int i = 0; i < levelNum / 5; i++) {
            spawnFly(0, FlyType.ladybug);
        }
    }
    
    private void spawnFly (int flyNum, FlyType type) {
        Fly fly = flyMaker.makeFly(type);
        fly.enterField(levelNum, flyNum);
        flyList.Add(fly);
    }
    
    private void setTimer (float time) {
        timerTextMesh.text = time.ToString("F1");
    }
    
    private void setCatchCount (int n) {
        catchText.nextNum = n;
        catchText.animation.Play("catchTextBounce");
    }
    
    private void flyTouchedAction (Fly fly) {
        flyTouchedCount++;
        
        //se sei tutte le mosche
        if (flyTouchedCount == levelNum) {
            allFlyTouched();
        }
        else {
            // A combo needs this touch within 0.1 s of the last one and more than 2 s since the
            // last combo; otherwise the plain sound plays only if no combo played in the last 2 s.
            // For example, with the last combo at 7, touches at 10.00 and 10.05 give a combo, and
            // a touch at 10.5 then plays nothing.
            if (Time.time - lastCatchTime < 0.1f && Time.time - lastComboTime > 2) {
                playRandomAudio(audioCombo); //play combo audio
                lastComboTime = Time.time;
            }
            else if (lastComboTime + 2 < Time.time) {
                playRandomAudio(audioFlyCatch);
            }
            lastCatchTime = Time.time;
        }
    }
    
    private void ladybugTouchedAction (Fly fly) {
        //animation with stick, then youLose
        ladybugCatched = true;
        stopEveryFly();
        // The stick's break callbacks then play the short negative sound and start youLose.
        startStickBreakAnimation(fly);
        playRandomAudio(audioLadybugCatch);
    }
    
    private void startStickBreakAnimation (Fly fly) {
        state = KarateBazState.InStickAnimation;
        stick.breakAnimation(fly.transform.position);
    }
    
    private void roundTimeOut () {
        playRandomAudio(audioFeedbackNegativi);
        // youLose sets state to InResultsScreen before its first yield, so Update won't call this
        // again on the next frame.
        StartCoroutine (youLose());
    }
    
    private void allFlyTouched () {
        state = KarateBazState.InStickAnimation;
        // The time still left becomes the next round's bonus: clearing a 5 + 1.5 s round with 2 s
        // left gives the next round 7 s.
        bonusTime = timeAvailable;
        
        playRandomAudio(audioFeedbackPositivi);
        stopEveryFly();
        startStickAnimation();
    }
    
    private void showHighlightOnNonTouchedFly () {
        foreach (Fly fly in flyList) {
            if (fly.type != FlyType.ladybug && !fly.touched) {
                fly.showHighlight();
            }
        }
    }
    
    private void startStickAnimation () {
        // The stick walks the whole list itself, skips ladybugs, and reports each pick and the end
        // through StickDelegate.
        stick.catchFly(flyList);
    }
    
    private IEnumerator youLose () {
        playRandomAudio(audioEndGame);
        state = KarateBazState.InResultsScreen;
        stopEveryFly();
        yield return new WaitForSeconds(2);
        timerTextMesh.gameObject.active = false;
        showResults();
    }
    
    private void stopEveryFly () {
        foreach (Fly fly in flyList) {
            fly.slowDown();
        }
    }
    
    private void destroyEveryFly () {
        foreach (Fly fly in flyList) {
            Destroy(fly.gameObject);
        }
        flyList.Clear();
    }
    
    private void showResults () {
        pauseAllFly();
        // levelNum is the level of the lost round. Without a ladybug, a level above 6 plays the
        // win sound. Results are Result0 below 4, Result1 for 4-7 and Result2 from 8, and always
        // Result0 after a ladybug.
        playRandomAudio(ladybugCatched ? audioLose : (levelNum > 6 ? audioWin : audioLose));
        results.show(ladybugCatched ? ResultClass.Result0 : (levelNum < 4 ? ResultClass.Result0 : (levelNum < 8 ? ResultClass.Result1 : ResultClass.Result2)));
        
        //flurry log score
        if (FlurryController.instance != null) {
            FlurryController.instance.LogLivelloKarate(levelNum);
        }
    }
    
    public IEnumerator sveglia (string name) {
        // Acts only during a round. It pauses the flies and leaves InRound, which stops the timer,
        // and plays the named clip from audio/BAZSveglia once at full volume. After 0.6 s it shows
        // the confirmation, whose svegliaReceived resumes play.
        if (state == KarateBazState.InRound) {
            state = KarateBazState.InSveglia;
            pauseAllFly();
            backgroundAudioSource.clip = Resources.Load("audio/BAZSveglia/" + name) as AudioClip;
            backgroundAudioSource.loop = false;
            backgroundAudioSource.volume = 1.0f;
            backgroundAudioSource.Play();
            yield return new WaitForSeconds(0.6f);
            svegliaConfirmation.show();
        }
    }
    
    /**
     * exit confirmation
     */
    private IEnumerator showExitConfirmation () {
            // The state change stops the countdown in Update while the dialog is up; resume sets
            // InRound again and keeps passedTime.
            state = KarateBazState.InExitConfirmation;
            pauseAllFly();
            yield return new WaitForSeconds(0.6f);
            exitConfirmation.show();
    }
    
    private void pauseAllFly () {
        foreach (Fly fly in flyList) {
            fly.pause();
        }
    }
    
    private void resumeAllFly () {
        foreach (Fly fly in flyList) {
            fly.resume();
        }
    }
    
    private void resume () {
        resumeAllFly();
        state = KarateBazState.InRound;
    }
    
    private void exitGame () {
        LevelLoader.LoadLevelAsyncWithLoadingScreen("Base");
    }
    
    private void playRandomAudio (AudioClip[] pool) {
        // Random.Range with int arguments excludes the upper bound, giving 0 to Length-1; with an
        // empty array the index is 0 and pool[0] throws.
        int index = Random.Range(0, pool.Length);
        AudioSource.PlayClipAtPoint(pool[index], mainCamera.transform.position);
    }
    
    private void Update () {
        if (state == KarateBazState.InRound) {
            passedTime += Time.deltaTime;
            timeAvailable = ROUND_TIME + bonusTime - passedTime;
            // Hurry-up fires once per round when less than 3 s remain (ROUND_TIME - 2), whatever
            // the bonus; with a 2 s bonus that happens after 4 s.
            if (!hurryUpMode && timeAvailable < ROUND_TIME - 2) {
                hurryUpMode = true;
                showHighlightOnNonTouchedFly();
            }
            if (timeAvailable > 0)
                setTimer(timeAvailable);
            else {
                setTimer(0);
                roundTimeOut();
            }
        }
    }
}
